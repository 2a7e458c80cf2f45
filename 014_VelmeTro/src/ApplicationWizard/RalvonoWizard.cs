/*
 * Lays out the parts of a step wizard. OverviewPage arranges the StepOverviewItem controls it gets
 * from the parent wizard's IOverviewPageData into a grid below its description. Each
 * StepOverviewItem then positions its own frame, image and labels. StepPage is a plain page with
 * its own designer styling. WizardFlowItem holds per-step state and hit regions for a flow bar.
 * WizardItemCollection stores those items and asks its owning IFlowBar to recompute regions and
 * repaint on Add, Insert and Remove.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using VelmeTro.Drawing;
using VelmeTro.Collections;
using VelmeTro.GUI;

namespace VelmeTro.ApplicationWizard
{
	#region OverviewPage

	/// <summary>
	/// A BasePage whose only layout work is placing the overview items; it works with the inherited
	/// m_Title, m_Description and m_overviewEntry controls.
	/// </summary>
	public class OverviewPage : BasePage
	{
		private System.ComponentModel.IContainer components = null;

		public OverviewPage() : base()
		{
			InitializeComponent();

			m_showInContentsPage = false; 
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Call this once the page has its final size and a parent wizard, because the grid and the
		/// item sizes both come from this.Size and m_Description.Bottom. Each item gets its
		/// Location and Size before its own CalculatePositions runs, which depends on them.
		/// </summary>
		public override void CalculatePositions()
		{
			// The cast throws if ParentWizard exists but does not implement IOverviewPageData. A
			// null ParentWizard casts to null, and the method returns without any layout.
			IOverviewPageData WizData = (IOverviewPageData)this.ParentWizard;
			if ( WizData == null )
				return;

			Size pageSize = this.Size;
			// Leaves the height below the description; for example, a 500-pixel page with
			// m_Description.Bottom at 60 leaves 440.
			pageSize.Height -= m_Description.Bottom;

			// Calculate the size of the wizard step overview areas
			int numColumns = 0;
			int numRows = 1;
			if ( (WizData != null) &&(WizData.Items != null) )
			{
				StepOverviewItem[] ItemData = WizData.Items;
				// With up to four items, numColumns becomes the item count and numRows stays 1, so
				// the outer loop makes one line per item. With five to eight, numColumns is 4 and
				// numRows is 2, giving four lines of up to two items. Zero items leaves numColumns
				// at 0 and nothing is placed.
				if ( ItemData.Length <= 4 )
				{
					// one column
					numColumns = ItemData.Length;
				}
				else if ( ItemData.Length <= 8 )
				{
					numColumns = 4;
					numRows = 2;
				}
				else
				{
					// Nine or more items are rejected before any item is moved.
					throw new System.IndexOutOfRangeException("Too many pages in the wizard");
				}

				// For 6 items on an 800 by 440 area, width is 800/2-40 = 360 and height is
				// (440-40)/4 = 100. For 2 items, width is 800-40 = 760 and height is (440-40)/2 =
				// 200.
				int itemWidth = pageSize.Width / numRows - 40;
				int itemHeight = (pageSize.Height - 40) / 4;
				// The Length > 0 test keeps an empty array from dividing by zero. With five to
				// eight items, the quarter height from the line above stays.
				if ( ItemData.Length > 0 && ItemData.Length <= 4 )
					itemHeight = (pageSize.Height - 40) / ItemData.Length;

				// The grid starts 20 pixels in from the left and 20 below the description.
				Point itemLocation = new Point(20, m_Description.Bottom+20);

				for ( int i=0; i < numColumns; i++ )
				{
					for ( int j=0; j < numRows; j++ )
					{
						// Item i goes first on line i, with item i+4 beside it. Six items give
						// lines (0,4), (1,5), (2) and (3); eight give (0,4) through (3,7). Indexes
						// past the end are skipped.
						int index = i + numColumns * j;
						if ( index < ItemData.Length )
						{
							ItemData[index].Location = itemLocation;
							ItemData[index].Size = new Size(itemWidth, itemHeight);
							ItemData[index].CalculatePositions();
							itemLocation.X += itemWidth;
						}
					}

					// After each line, drop by one item height and return to the left margin.
					itemLocation.Y += itemHeight;
					itemLocation.X = 20;
				}
			}
		}

		/// <summary>
		/// Only adjusts the inherited controls. The 44-pixel description height feeds
		/// m_Description.Bottom, which CalculatePositions uses as the top of the item grid.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// m_Title
			// 
			this.m_Title.Name = "m_Title";
			// 
			// m_Description
			// 
			this.m_Description.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_Description.Name = "m_Description";
			this.m_Description.Size = new System.Drawing.Size(776, 44);
			// 
			// m_overviewEntry
			// 
			this.m_overviewEntry.Name = "m_overviewEntry";
			// 
			// OverviewPage
			// 
			this.Name = "OverviewPage";
			this.ResumeLayout(false);
		}

	}
	#endregion

	#region StepOverviewItem
	/// <summary>
	/// Summary description for StepOverviewItem.
	/// </summary>
	public class StepOverviewItem : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Panel that fills the control. The two labels and the image frame are its children, and
		/// the image is a child of the frame.
		/// </summary>
		private RALVONOPanel StepIntroductionPanel;
		private System.Windows.Forms.Label m_Title;
		private System.Windows.Forms.Label m_Description;
		private RALVONOFrameLabel m_ImageFrame;
		private RALVONOPictureBox m_Image;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Public Properties
		public string Title
		{
			get { return m_Title.Text; }
			set	{ m_Title.Text = value; }
		}
		public string Description
		{
			get { return m_Description.Text; }
			set { m_Description.Text = value; }
		}
		/// <summary>
		/// Write-only: the number only appears as the frame caption, so 3 becomes "Step 3".
		/// </summary>
		public int StepNumber
		{
			set { m_ImageFrame.Text = string.Format("Step {0}", value); }
		}
		public Image StepImage
		{
			// The as-cast returns null when the assigned Image is not a Bitmap.
			get { return m_Image.Image as Bitmap; }
			set { m_Image.Image = value; }
		}

		#endregion

		#region Constructor
		public StepOverviewItem()
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();
		}

		#endregion

		#region Dispose
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region CalculatePositions
		/// <summary>
		/// Expects Size to be set first, as OverviewPage.CalculatePositions does. For a panel
		/// client area of 376 by 120, the frame is 108 high and 128 wide, and the labels start at
		/// 138 and are 218 wide.
		/// </summary>
		public virtual void CalculatePositions()
		{
			// Resize the RALVONOPanel (StepIntroductionPanel) to the active size
			this.StepIntroductionPanel.Size = this.ClientSize;

			Size capSize = this.StepIntroductionPanel.ClientSize;

			// Position the frame for the image of the step
			m_ImageFrame.Location = new Point(0, 12);
			m_ImageFrame.Height = this.StepIntroductionPanel.ClientSize.Height - 12;
			// Width follows height plus 20, so the frame stays close to square as items get
			// taller.
			m_ImageFrame.Width = m_ImageFrame.Height + 20;

			// Position the text labels for the step
			m_Title.Left = m_Description.Left = m_ImageFrame.Right + 10;
			m_Title.Width     =  capSize.Width - m_Title.Left - 20;
			m_Description.Width = capSize.Width - m_Description.Left - 20;

			// Position the image of the step
			Rectangle frameCaption = m_ImageFrame.ClientRectangle;
			// Shrinks the frame's client rectangle by 20 on each side horizontally and 40 on each
			// side vertically, so the image is 40 narrower and 80 shorter than that area.
			frameCaption.Inflate(-20, -40);
			m_Image.Size = frameCaption.Size;
			// Centres the image horizontally on the frame's client width and vertically on its
			// full height, adding the frame's own location to both.
			int ix = m_ImageFrame.Location.X + ( m_ImageFrame.ClientSize.Width - m_Image.Size.Width)/2;
			int iy = m_ImageFrame.Location.Y + ( m_ImageFrame.Height - m_Image.Size.Height )/2;
			m_Image.Location = new Point(ix, iy);
			m_Image.BackColor = Color.Azure;
		}
		#endregion
		#region InitializeComponent
		/// <summary>
		/// Designer layout at a default 376 by 120. StretchImage on m_Image lets the picture fill
		/// whatever size CalculatePositions assigns later.
		/// </summary>
		private void InitializeComponent()
		{
			this.StepIntroductionPanel = new RALVONOPanel();
			this.m_Description = new System.Windows.Forms.Label();
			this.m_Title = new System.Windows.Forms.Label();
			this.m_ImageFrame = new RALVONOFrameLabel();
			this.m_Image = new RALVONOPictureBox();
			this.StepIntroductionPanel.SuspendLayout();
			this.m_ImageFrame.SuspendLayout();
			this.SuspendLayout();
			// 
			// StepIntroductionPanel
			// 
			this.StepIntroductionPanel.ControlAlignment = VelmeTro.Drawing.EnumControlAlignment.None;
			this.StepIntroductionPanel.Controls.Add(this.m_Description);
			this.StepIntroductionPanel.Controls.Add(this.m_Title);
			this.StepIntroductionPanel.Controls.Add(this.m_ImageFrame);
			this.StepIntroductionPanel.CornerStyle = VelmeTro.GUI.RALVONOPanel.CornerStyles.Square;
			this.StepIntroductionPanel.RALVONOContextMenu = null;
			this.StepIntroductionPanel.Location = new System.Drawing.Point(0, 0);
			this.StepIntroductionPanel.Name = "StepIntroductionPanel";
			this.StepIntroductionPanel.Size = new System.Drawing.Size(376, 120);
			this.StepIntroductionPanel.TabIndex = 3;
			this.StepIntroductionPanel.XYOffset = new System.Drawing.Point(0, 0);
			// 
			// m_Description
			// 
			this.m_Description.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_Description.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_Description.Location = new System.Drawing.Point(144, 56);
			this.m_Description.Name = "m_Description";
			this.m_Description.Size = new System.Drawing.Size(216, 48);
			this.m_Description.TabIndex = 2;
			this.m_Description.Text = "Step description";
			// 
			// m_Title
			// 
			this.m_Title.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_Title.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_Title.Location = new System.Drawing.Point(144, 24);
			this.m_Title.Name = "m_Title";
			this.m_Title.Size = new System.Drawing.Size(216, 16);
			this.m_Title.TabIndex = 1;
			this.m_Title.Text = "Step Title";
			// 
			// m_ImageFrame
			// 
			this.m_ImageFrame.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.m_ImageFrame.Controls.Add(this.m_Image);
			this.m_ImageFrame.RALVONOContextMenu = null;
			this.m_ImageFrame.Location = new System.Drawing.Point(8, 0);
			this.m_ImageFrame.Name = "m_ImageFrame";
			this.m_ImageFrame.Size = new System.Drawing.Size(360, 112);
			this.m_ImageFrame.TabIndex = 3;
			this.m_ImageFrame.Text = "Step N";
			// 
			// m_Image
			// 
			this.m_Image.RALVONOContextMenu = null;
			this.m_Image.Location = new System.Drawing.Point(16, 24);
			this.m_Image.Name = "m_Image";
			this.m_Image.Size = new System.Drawing.Size(100, 75);
			this.m_Image.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.m_Image.TabIndex = 0;
			this.m_Image.TabStop = false;
			// 
			// StepOverviewItem
			// 
			this.Controls.Add(this.StepIntroductionPanel);
			this.Name = "StepOverviewItem";
			this.Size = new System.Drawing.Size(376, 120);
			this.StepIntroductionPanel.ResumeLayout(false);
			this.m_ImageFrame.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
	#endregion

	#region StepPage
	/// <summary>
	/// Summary description for StepPage.
	/// </summary>
	public class StepPage : BasePage
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public StepPage() : base()
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Only restyles the inherited controls. Unlike OverviewPage, this page has no layout
		/// override and leaves m_showInContentsPage as BasePage sets it.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// m_Title
			// 
			this.m_Title.Name = "m_Title";
			// 
			// m_Description
			// 
			this.m_Description.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_Description.Name = "m_Description";
			this.m_Description.Size = new System.Drawing.Size(800, 28);
			// 
			// m_overviewEntry
			// 
			this.m_overviewEntry.Name = "m_overviewEntry";
			// 
			// StepPage
			// 
			this.Name = "StepPage";
			this.ResumeLayout(false);

		}
	}
	#endregion

	#region WizardFlowItem
	/// <summary>
	/// Summary description for WizardFlowItem.
	/// </summary>
	public class WizardFlowItem : IFlowItem
	{	
		#region WizardFlowItem Declarations
		#region Data Fields
		/// <summary>
		/// Text to show near the flow items.
		/// </summary>
		protected string m_Text;
		/// <summary>
		/// Item is active.
		/// </summary>
		protected bool m_Active;
		/// <summary>
		/// Item is diabled.
		/// </summary>
		protected bool m_Disabled;
		/// <summary>
		/// Indicates that this step is in error state.
		/// </summary>
		protected bool m_Attention;
		/// <summary>
		/// Index of the item in the Item collection.
		/// </summary>
		protected int m_Index;
		
		/// <summary>
		/// The region in top of the item clicked when this item is not active item.
		/// </summary>
		protected Region m_RegionTop;

		/// <summary>
		/// The region in top of the item clicked when this item is active item.
		/// </summary>
		protected Region m_RegionActiveTop;

		/// <summary>
		/// The region in bottom of the item clicked when this item is not active item.
		/// </summary>
		protected Region m_RegionBottom;


		/// <summary>
		/// The rectangle coordinates of the text area.
		/// </summary>
		protected Rectangle m_LabelRectangle;

		/// <summary>
		/// If this region is clicked by user the item will be steped with next item.
		/// </summary>
		protected Region m_RegionClick;

		/// <summary>
		/// Flag is ID mouse is ower the item.
		/// </summary>
		protected bool m_MouseOver = false;

		#endregion
		#endregion

		/// <summary>
		/// Fields keep their defaults: null text and regions, index 0 and every flag false.
		/// </summary>
		public WizardFlowItem()
		{
		}

		#region WizardFlowItem Properties

		#region Text
		public string Text
		{
			get
			{
				return m_Text;
			}
			
			set
			{
				m_Text = value;				
			}
		}
		#endregion
		#region Attention
		public bool Attention
		{
			get
			{
				return m_Attention;
			}
			
			set
			{
				m_Attention = value;				
			}
		}
		#endregion
		#region Active
		/// <summary>
		/// A plain stored flag; setting it does not repaint and does not change Active on other
		/// items.
		/// </summary>
		public bool Active
		{
			get
			{
				return m_Active;
			}
			
			set
			{
				m_Active = value;				
			}
		}
		#endregion
		#region Disabled
		public bool Disabled
		{
			get
			{
				return m_Disabled;
			}
			
			set
			{
				m_Disabled = value;				
			}
		}
		#endregion
		#region Index
		public int Index
		{
			get
			{
				return m_Index;
			}
			
			set
			{
				m_Index = value;				
			}
		}
		#endregion
		#region RegionTop
		/// <summary>
		/// Regions are stored by reference as given; this class never creates, replaces or disposes
		/// them itself.
		/// </summary>
		public Region RegionTop
		{
			get
			{
				return m_RegionTop;
			}
			
			set
			{
				m_RegionTop = value;				
			}
		}
		#endregion
		#region RegionActiveTop
		public Region RegionActiveTop
		{
			get
			{
				return m_RegionActiveTop;
			}
			set
			{
				m_RegionActiveTop = value;
			}
		}
		#endregion
		#region RegionBottom
		public Region RegionBottom
		{
			get
			{
				return m_RegionBottom;
			}
			
			set
			{
				m_RegionBottom = value;				
			}
		}
		#endregion
		#region LabelRectangle
		public Rectangle LabelRectangle
		{
			get
			{
				return m_LabelRectangle;
			}
			
			set
			{
				m_LabelRectangle = value;				
			}
		}
		#endregion
		#region RegionClick
		public Region RegionClick
		{
			get
			{
				return m_RegionClick;
			}
			
			set
			{
				m_RegionClick = value;				
			}
		}
		#endregion
		#region MouseOver
		public bool MouseOver
		{
			get
			{
				return m_MouseOver;
			}
			
			set
			{
				m_MouseOver = value;				
			}
		}
		#endregion
		#endregion
	}
	#endregion

	#region WizardItemCollection
	/// <summary>
	/// Summary description for WizardItemCollection.
	/// </summary>
	public class WizardItemCollection : CollectionWithEvents, IFlowItemCollection
	{
		#region Fields
		/// <summary>
		/// The flow bar that owns these items. Add, Insert and Remove call into it, so it must be
		/// non-null before they run.
		/// </summary>
		private IFlowBar m_Owner;
		#endregion

		#region Constructor
		public WizardItemCollection(IFlowBar owner)
		{
			this.m_Owner = owner;
		}
		#endregion
	
		#region Methods
		/// <summary>
		/// Casts to WizardFlowItem, so reading any other IFlowItem stored through Add or Insert
		/// throws InvalidCastException.
		/// </summary>
		public WizardFlowItem this[int index]
		{
			get
			{
				return (WizardFlowItem)this.List[index];
			}
		}
		public bool Contains(IFlowItem item)
		{
			return List.Contains(item);
		}
		/// <summary>
		/// Regions are recalculated after the item is in the list, so the new item is included, and
		/// then the bar repaints. Returns the item's list position.
		/// </summary>
		public int Add(IFlowItem item)
		{
			int index = List.Add(item);
			this.m_Owner.CalculateItemRegions();
			this.m_Owner.DoInvalidate();			
			return index;
		}
		public void Insert(int index, IFlowItem item)
		{
			List.Insert(index, item);
			this.m_Owner.CalculateItemRegions();
			this.m_Owner.DoInvalidate();
		}
		/// <summary>
		/// Only removes the item from the list; unlike Remove, it does not call
		/// CalculateItemRegions or DoInvalidate on the owner.
		/// </summary>
		public void RemoveAt(int index)
		{
			List.RemoveAt(index);
		}
		public void Remove(IFlowItem item)
		{
			List.Remove(item);
			this.m_Owner.CalculateItemRegions();
			this.m_Owner.DoInvalidate();			
		}
		#endregion

	}
	#endregion
}
