using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using VelmeTro.GUI;
using VelmeTro.General;
using VelmeTro.Drawing;
namespace VelmeTro.GUI
{
	/// <summary>
	/// RALVONOImageToolViewer provides the same functionality as the ImageViewer.
	/// But the toolbars are placed within the active area.
	/// So no part of the area is reserved for toolbars.
	/// All toolbars can be docked in 4 regions: bottom, right, left or top.
	/// Furthermore all toolbars are now hideable
	/// </summary>
	public class RALVONOImageToolViewer : RALVONOPanel
	{
		#region Definitions
		private EnumDisplayMode m_eDisplayMode;

		/// <summary>
		/// panel which hosts the views
		/// </summary>
		protected RALVONOBufferedPanel DisplayAreaPanel;

		/// <summary>
		/// numbers for test of mouseclicks. is this area used or not!
		/// </summary>
		protected Rectangle ToolBarRectBottom;
		
		/// <summary>
		/// numbers for test of mouseclicks. is this area used or not!
		/// </summary>
		protected Rectangle ToolBarRectRight;
		
		/// <summary>
		/// numbers for test of mouseclicks. is this area used or not!
		/// </summary>
		protected Rectangle ToolBarRectLeft;
		
		/// <summary>
		/// "original" contains every control
		/// </summary>
		private Control m_LeftView;
		
		/// <summary>
		/// "preview" contains every control
		/// </summary>
		private Control m_RightView;

		/// <summary>
		/// Radius for design
		/// </summary>
		protected int m_nRadius = 18;

		/// <summary>
		/// space between panel and screen
		/// </summary>
		protected int LeftSpace = 50;

		/// <summary>
		/// space between panel and screen
		/// </summary>
		protected int TopSpace = 32;

		/// <summary>
		/// space between panel and screen
		/// </summary>
		protected int BottomSpace = 32;

		/// <summary>
		/// space between panel and screen
		/// </summary>
		protected int RightSpace = 50;

		/// <summary>
		/// space between each Display
		/// </summary>
		protected int SpaceBetweenDisplays = 10;

		/// <summary>
		/// label for left view
		/// </summary>
		private RALVONOLabel m_LeftViewLabel;

		/// <summary>
		/// label for right view
		/// </summary>
		private RALVONOLabel m_RightViewLabel;
		#endregion

		#region Constructor and Destructor

		/// <summary>
		/// cunstructor which calls initialize
		/// </summary>
		public RALVONOImageToolViewer()
		{
			//
			// Initialisierung
			//
			Initialize();
			// Assigning None runs through the setter, which then calls ResizeDisplays once the
			// panel and labels already exist.
			DisplayMode = EnumDisplayMode.None;
		}
		#endregion
	
		#region Methods
		/// <summary>
		/// Initializes everything
		/// </summary>
		private void Initialize()
		{
			DisplayAreaPanel = new RALVONOBufferedPanel();

			ToolBarRectBottom = new Rectangle(0,0,0,0);
			ToolBarRectRight = new Rectangle(0,0,0,0);
			ToolBarRectLeft = new Rectangle(0,0,0,0);



			//
			// COMPONENTS - setting up views and their containers etc.
			//
			m_LeftView = new RALVONOBufferedUserControl();
			m_RightView = new RALVONOBufferedUserControl();

			//
			// additional labels
			//
			m_LeftViewLabel = new RALVONOLabel();
			// Neither the labels nor the views are added to Controls here; the DisplayMode
			// setter adds each label together with its view.
			m_LeftViewLabel.Text = VelmeTro.General.ResourceObjects.Instance.S_ImageToolViewer_Original;
			m_LeftViewLabel.TextAlign = ContentAlignment.MiddleCenter;
			m_LeftViewLabel.Font = FontHelper.GetUnivers57Font(12, FontStyle.Regular);

			m_RightViewLabel = new RALVONOLabel();
			m_RightViewLabel.Text = VelmeTro.General.ResourceObjects.Instance.S_ImageToolViewer_Preview;
			m_RightViewLabel.TextAlign = ContentAlignment.MiddleCenter;
			m_RightViewLabel.Font = FontHelper.GetUnivers57Font(12, FontStyle.Regular);


			m_LeftView.Paint += new PaintEventHandler(OnPaintLeftView);
			m_RightView.Paint += new PaintEventHandler(OnPaintRightView);
						
			DisplayAreaPanel.Name = "DisplayAreaPanel";
			DisplayAreaPanel.TabIndex = 0;

			this.Controls.Add(DisplayAreaPanel);

		}

		#endregion

		#region Overrides
		/// <summary>
		/// Gets calculated after the parent has been set
		/// </summary>
		/// <param name="e"></param>
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged (e);
			//
			// enable background consistence: transparent color set to parents background color
			//
			if (Parent!=null)
			{
				// Copies the parent's color so that the corners outside the rounded outline blend
				// with it.
				BackColor = Parent.BackColor;
			}
		}

		/// <summary>
		/// gets calculated when the backcolor of the parent of the viewer has changed
		/// </summary>
		/// <param name="e">EventARgs</param>
		protected override void OnParentBackColorChanged(EventArgs e)
		{
			base.OnParentBackColorChanged (e);
			if (Parent != null)
			{
				BackColor = Parent.BackColor;
			}
		}

		/// <summary>
		/// gets calculated when the size of ImageToolViewer was changed
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);
		}

		/// <summary>
		/// OnCreateControl
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl ();

			// These colors depend on Enabled, so the same assignments are repeated in
			// OnEnabledChanged to follow later changes of state.
			RALVONOColor color = new RALVONOColor(Enabled);
			DisplayAreaPanel.BackColor = color.GetBlackBlue();
			m_LeftView.BackColor = color.GetBlack();
			m_RightView.BackColor = color.GetBlack();
			m_LeftViewLabel.BackColor = color.GetBlackBlue();
			m_LeftViewLabel.ForeColor = color.GetWhite();

			m_RightViewLabel.BackColor = color.GetBlackBlue();
			m_RightViewLabel.ForeColor = color.GetWhite();
		}


		/// <summary>
		/// Gets calculated when the enable state changed
		/// </summary>
		/// <param name="e">eventargs</param>
		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged (e);

			RALVONOColor color = new RALVONOColor(Enabled);
			DisplayAreaPanel.BackColor = color.GetBlackBlue();
			m_LeftView.BackColor = color.GetBlack();
			m_RightView.BackColor = color.GetBlack();
			m_LeftViewLabel.BackColor = color.GetBlackBlue();
			m_LeftViewLabel.ForeColor = color.GetWhite();

			m_RightViewLabel.BackColor = color.GetBlackBlue();
			m_RightViewLabel.ForeColor = color.GetWhite();

		}

		/// <summary>
		/// Gets calculated when the size of the control has changed
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected override void OnResize(EventArgs e)
		{
			//
			// calculates the size of the different displays
			//
			base.OnResize (e);
		
			// The display area is inset by the fixed margins; for example, a 400 by 300 viewer
			// gives a 300 by 236 panel at 50, 32.
			Rectangle rect = new Rectangle (this.ClientRectangle.Location, this.ClientRectangle.Size);

			DisplayAreaPanel.Location = new Point(LeftSpace, TopSpace);
			DisplayAreaPanel.Size = new Size(rect.Width - LeftSpace - RightSpace, rect.Height - TopSpace - BottomSpace);
			
			// These rectangles are only computed here and are not used anywhere in this file.
			ToolBarRectBottom.Location = new Point(DisplayAreaPanel.Left, DisplayAreaPanel.Bottom+1);
			ToolBarRectBottom.Size = new Size(DisplayAreaPanel.Width-1, BottomSpace-3);
			ToolBarRectRight.Location = new Point(DisplayAreaPanel.Right+1, DisplayAreaPanel.Top);
			ToolBarRectRight.Size = new Size(RightSpace-1, DisplayAreaPanel.Height-1);
			ToolBarRectLeft.Location = new Point(2, TopSpace);
			ToolBarRectLeft.Size = new Size(LeftSpace-2, DisplayAreaPanel.Height);
			
			// Runs last because view sizes are derived from the DisplayAreaPanel size set above.
			ResizeDisplays();
		}

		/// <summary>
		/// Gets called when the control is repainted.
		/// </summary>
		/// <param name="e">Eventargs</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

			RALVONOColor color = new RALVONOColor(Enabled);

			//
			// draws the round rectangle
			//
			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			Rectangle rect2 = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width , this.ClientRectangle.Height);
			// Fill and outline share one color, so the viewer shows as a solid rounded block with
			// radius m_nRadius; the views and labels are drawn on top of it.
			Draw.OutlinedRoundedRectangle(g, color.GetBlackBlue(), color.GetBlackBlue(), rect2, new Size(m_nRadius,m_nRadius));
		}

		/// <summary>
		/// recalculates the sizes and positions of the displayed views
		/// </summary>
		protected virtual void ResizeDisplays()
		{
			// two constants to make code more readable
			const int nHeaderSpace = 1;
			const int nBorderSpace = 1;
			int nLeftBorder = nBorderSpace;
			int nTopBorder = nHeaderSpace;
			int nRightBorder = nBorderSpace;
			int nBottomBorder = nBorderSpace;

			// is the single view displayed?
			if ((DisplayMode & EnumDisplayMode.eSingleLeft) != 0)
			{
				LeftView.Location = new Point (nLeftBorder, nTopBorder);
				LeftView.Size = new Size (DisplayAreaPanel.Width - nLeftBorder - nRightBorder, DisplayAreaPanel.Height - nTopBorder - nBottomBorder);
				m_LeftViewLabel.Location = new Point (LeftSpace+nLeftBorder, nTopBorder);
				// Labels sit in the top margin, with a height of TopSpace less one border on each
				// side; 32 gives 30.
				m_LeftViewLabel.Size = new Size (LeftView.Width, TopSpace - 2 * nTopBorder);
			}

			if ((DisplayMode & EnumDisplayMode.eSingleRight) != 0)
			{
				RightView.Location = new Point (nLeftBorder, nTopBorder);
				RightView.Size = new Size (DisplayAreaPanel.Width - nLeftBorder - nRightBorder, DisplayAreaPanel.Height - nTopBorder - nBottomBorder);
				m_RightViewLabel.Location = new Point (LeftSpace+nLeftBorder, nTopBorder);
				m_RightViewLabel.Size = new Size (RightView.Width, TopSpace - 2 * nTopBorder);
			}

			if ((DisplayMode & EnumDisplayMode.eDouble) != 0)
			{
				// Two equal halves with a gap between them; a 300-wide panel gives (300 - 1 - 1 -
				// 10) / 2 = 144 each, and any odd pixel is dropped.
				int nTempWidth = (DisplayAreaPanel.Width - nLeftBorder - nRightBorder - SpaceBetweenDisplays) / 2;
				int nTempHeight = DisplayAreaPanel.Height - nTopBorder - nBottomBorder;
				LeftView.Location = new Point (nLeftBorder, nTopBorder);
				LeftView.Size = new Size (nTempWidth, nTempHeight);
				m_LeftViewLabel.Location = new Point (LeftSpace+nLeftBorder, nTopBorder);
				m_LeftViewLabel.Size = new Size (nTempWidth , TopSpace - 2 * nTopBorder);

				// The right view starts after the left view plus the gap, so with the numbers
				// above it starts at 1 + 144 + 10 = 155.
				RightView.Location = new Point (LeftView.Right + SpaceBetweenDisplays, nTopBorder);
				RightView.Size = new Size (nTempWidth, nTempHeight);
				m_RightViewLabel.Location = new Point (LeftSpace+nLeftBorder+nTempWidth+SpaceBetweenDisplays, nTopBorder);
				m_RightViewLabel.Size = new Size (nTempWidth , TopSpace - 2 * nTopBorder);
			}
			DisplayAreaPanel.Refresh();
		}

		/// <summary>
		/// Inits the left view typ
		/// </summary>
		protected virtual void InitializeLeftView()
		{
			if (m_LeftView != null)
			{
				m_LeftView.Paint += new PaintEventHandler(OnPaintLeftView);
			}
		}
		/// <summary>
		/// disposes the left view
		/// </summary>
		protected virtual void DisposeOfLeftView()
		{
			if (m_LeftView != null)
			{
				m_LeftView.Paint -= new PaintEventHandler(OnPaintLeftView);

			}
		}

		/// <summary>
		/// disposes the right view view
		/// </summary>
		protected virtual void DisposeOfRightView()
		{
			if (m_RightView != null)
			{
				m_RightView.Paint -= new PaintEventHandler(OnPaintRightView);
			}
		}

		/// <summary>
		/// Inits the right view typ
		/// </summary>
		protected virtual void InitializeRightView()
		{
			if (m_RightView != null)
			{
				m_RightView.Paint += new PaintEventHandler(OnPaintRightView);
			}
		}

		#endregion
	
		#region Properties

		/// <summary>
		/// Label of left view
		/// </summary>
		[Browsable(true)]
		public string LeftViewLabel
		{
			get{return m_LeftViewLabel.Text;}
			set
			{
				m_LeftViewLabel.Text = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Label of right view
		/// </summary>
		[Browsable(true)]
		public string RightViewLabel
		{
			get{return m_RightViewLabel.Text;}
			set
			{
				m_RightViewLabel.Text = value;
				Invalidate();
			}
		}

		/// <summary>
		/// display mode of views
		/// </summary>
		[Browsable(true)]
		public EnumDisplayMode DisplayMode
		{
			get
			{
				return m_eDisplayMode;
			}
			set
			{			
				//--------------------------------------------------------------------------------------
				// this is done only if the DisplayMode has been changed
				//--------------------------------------------------------------------------------------
				if ((value != EnumDisplayMode.eSingle) && (value != m_eDisplayMode))
				{
					m_eDisplayMode = value;
					switch (m_eDisplayMode)
					{

							// --------||----------------||----------
							//	1   		one-view:
							// --------||----------------||----------
						case EnumDisplayMode.eSingleLeft:

							// if right or double -> close right -> show left
							if (DisplayAreaPanel.Controls.Contains(RightView))
							{
								// Detaching the paint handler before removal keeps OnPaintLeftView
								// and OnPaintRightView attached at most once per added view, since
								// InitializeLeftView and InitializeRightView attach them again.
								DisposeOfRightView();
								DisplayAreaPanel.Controls.Remove(RightView);
								Controls.Remove(m_RightViewLabel);
								
							}
													
							if (!DisplayAreaPanel.Controls.Contains(LeftView))
							{
								// The handler attached in Initialize is never detached before the
								// first switch to a single view, so the first add can leave the
								// handler attached twice.
								InitializeLeftView();
								DisplayAreaPanel.Controls.Add(LeftView);
								Controls.Add(m_LeftViewLabel);
							}
							break;

							// --------||----------------||----------
							//	2   		second-view only:
							// --------||----------------||----------
						case EnumDisplayMode.eSingleRight:
							// if left or double -> close left -> show right
							//
							if (DisplayAreaPanel.Controls.Contains(LeftView))
							{
								DisposeOfLeftView();
								DisplayAreaPanel.Controls.Remove(LeftView);
								Controls.Remove(m_LeftViewLabel);
							}
															
							if (!DisplayAreaPanel.Controls.Contains(RightView))
							{
								InitializeRightView();
								DisplayAreaPanel.Controls.Add(RightView);
								Controls.Add(m_RightViewLabel);
							}
							break;

							// --------||----------------||----------
							//	3   		double:
							// --------||----------------||----------
						case EnumDisplayMode.eDouble:
							// if single and then display double -> show first and add second

							if(!DisplayAreaPanel.Controls.Contains(LeftView))
							{
								// 1st
								InitializeLeftView();
								DisplayAreaPanel.Controls.Add(LeftView);
								Controls.Add(m_LeftViewLabel);
							}
							
							
							// 2nd
							if (!DisplayAreaPanel.Controls.Contains(RightView))
							{
								InitializeRightView();
								DisplayAreaPanel.Controls.Add(RightView);
								Controls.Add(m_RightViewLabel);
							}
							break;

							// --------||----------------||----------
							//	4   		none
							// --------||----------------||----------
						case EnumDisplayMode.None:
							// close first and second
														
							// 1st
							if (DisplayAreaPanel.Controls.Contains(LeftView))
							{
								DisposeOfLeftView();
								DisplayAreaPanel.Controls.Remove(LeftView);
								Controls.Remove(m_LeftViewLabel);
								
							}
							
							// 2nd
							if (DisplayAreaPanel.Controls.Contains(RightView))
							{
								DisposeOfRightView();
								DisplayAreaPanel.Controls.Remove(RightView);
								Controls.Remove(m_RightViewLabel);
							}
							break;
						

						default:
							break;

					} // switch

				} // if display		
				ResizeDisplays();
			}
		}

		/// <summary>
		/// left view
		/// </summary>
		[Browsable(false)]
		public Control LeftView
		{
			get
			{
				return m_LeftView;
			}
			set
			{
				// Setting a view removes and unhooks the old view and adds the new one to the panel
				// only if the current display mode shows it.
				DisposeOfLeftView();
				if (m_LeftView != null)
				{
					DisplayAreaPanel.Controls.Remove(m_LeftView);
				}
				m_LeftView = value;
				if (m_LeftView != null && (DisplayMode & (EnumDisplayMode.eSingleLeft | EnumDisplayMode.eDouble)) != 0)
				{
					InitializeLeftView();
					DisplayAreaPanel.Controls.Add(m_LeftView);
				}
			}
		}

		/// <summary>
		/// right view
		/// </summary>
		[Browsable(false)]
		public Control RightView
		{
			get
			{
				return m_RightView;
			}
			set
			{
				DisposeOfRightView();
				if (m_RightView != null)
				{
					DisplayAreaPanel.Controls.Remove(m_RightView);
				}
				m_RightView = value;
				if (m_RightView != null && (DisplayMode & (EnumDisplayMode.eSingleRight | EnumDisplayMode.eDouble)) != 0)
				{
					InitializeRightView();
					DisplayAreaPanel.Controls.Add (m_RightView);
				}
			}
		}
		#endregion

		#region Events
		/// <summary>
		/// gets called if the size of the viewer has changed
		/// </summary>
		/// <param name="sender">object which sent the event</param>
		/// <param name="e">EventArgs</param>
		private void OnControlSizeChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// gets calculated if the left view is repainted
		/// </summary>
		/// <param name="sender">object which sent the event</param>
		/// <param name="e">Event Args</param>
		private void OnPaintLeftView(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			//
			// Draws the Border of the leftview control
			//
			RALVONOColor color = new RALVONOColor(Enabled);

			Graphics g = e.Graphics;
			Rectangle rect = m_LeftView.ClientRectangle;
			// The width and height are reduced by 1 so that the right and bottom edges of the
			// border fall inside the client area.
			g.DrawRectangle(new Pen(color.GetWhite()), rect.X, rect.Y, rect.Width-1, rect.Height-1);


		}

		/// <summary>
		/// gets calculated if the righthview is repainted
		/// </summary>
		/// <param name="sender">object which sent the event</param>
		/// <param name="e">Event Args</param>
		private void OnPaintRightView(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			RALVONOColor color = new RALVONOColor(Enabled);
			Graphics g = e.Graphics;
			Rectangle rect = m_RightView.ClientRectangle;
			g.DrawRectangle(new Pen(color.GetWhite()), rect.X, rect.Y, rect.Width-1, rect.Height-1);
		}
		#endregion

	}
}
