/*
 * A round selector control lets the user choose one of several RotaryItem child controls, which it
 * spaces evenly around a circle, by dragging a knob, clicking an item, clicking the knob or
 * pressing the arrow keys. setDimensions sizes the knob and icon circles from the control's width
 * and height, and it recreates an offscreen bitmap that OnPaint draws into before copying it to
 * the screen. Every route to a new selection goes through the SelectedIndex setter. That setter
 * wraps the value into the item range, refuses items whose State is false, repaints and raises
 * ValueChanged. Collection events attach and lay out items on insert and detach them on removal.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using VelmeTro.General;
using VelmeTro.Drawing;
using VelmeTro.Collections;
using VelmeTro.SubControls;

namespace VelmeTro.GUI
{
	/// <summary>
	/// Summary description for RALVONORotarySwitch.
	/// </summary>
	[ToolboxItem(true)]
	public class RALVONORotarySwitch : Control
	{
		private KnobDesign m_Design;
		private RotaryItemCollection	m_Items;
		public int Test;
		public int Test1;

		/// <summary>
		/// Always kept in 0..Count-1 by the SelectedIndex setter; it is not reset when items are
		/// removed.
		/// </summary>
		private int _SelectedIndex;
		/// <summary>
		/// True while a left press that began inside rKnob is held, and while an arrow key is down;
		/// OnMouseMove only tracks the pointer while it is set.
		/// </summary>
		public bool isKnobRotating;
		private Rectangle rKnob;
		private Rectangle rIconCircle;
		private Point pKnob;
		private Rectangle rScale;

		private RALVONOContextMenu m_ContextMenu;

		/// <summary>
		/// Backbuffer for OnPaint; setDimensions replaces it on each resize, so OnPaint relies on a
		/// resize having run first.
		/// </summary>
		Image OffScreenImage;
		Graphics gOffScreen;

		
		// for Value Changed
		public event ValueChangedEventHandler ValueChanged;
        // for Value Changed
		protected virtual void OnSelectedIndexChanged(Object sender) 
		{  
			// Invocation occurs only if there are listeners
			if (ValueChanged != null) 
			{ 
				// Passes only the sender; handlers read SelectedIndex themselves to get the new
				// value.
				ValueChanged(sender); 
			}
		}
        
        #region Attribute Initialisierungen
		string				_sText = "";
		Color				_colArrow = Color.Red;
		/// <summary>
		/// Inset in pixels of the icon circle from the control's top-left corner; see
		/// setDimensions.
		/// </summary>
		int					m_IconPos = 20;
		/// <summary>
		/// Inset in pixels of the knob circle; the knob is smaller than the icon circle while this
		/// is larger than m_IconPos.
		/// </summary>
		int					m_KnobPos = 40;
        #endregion

		/// <summary>
		/// Constructor of the RALVONORotarySwitch class
		/// </summary>
		public RALVONORotarySwitch()
		{
			  this.ResizeRedraw = true;

			  //control should be redrawn, whenever the parent is resized.
            SetStyle(ControlStyles.UserPaint |
              ControlStyles.AllPaintingInWmPaint | 
              ControlStyles.DoubleBuffer,
              true);

			//control should be transparent
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			  this.Font                 = FontHelper.GetUnivers57Font(10f, FontStyle.Regular);
			  m_Design						= KnobDesign.Black;


			  m_Items						= new RotaryItemCollection();
			  m_Items.Inserted			+=new VelmeTro.Collections.CollectionWithEvents.CollectionChange(m_Items_Inserted);
			  m_Items.Removing			+=new VelmeTro.Collections.CollectionWithEvents.CollectionChange(m_Items_Removing);

		}

		/// <summary>
		/// Ressource management
		/// </summary>
		/// <param name="disposing">indicates, whether the managed and unmanaged resources should be disposed.</param>
		protected override void Dispose(bool disposing) 
		{
			if(disposing)
			{
				// Releases the offscreen graphics and bitmap that setDimensions created.
				if(gOffScreen != null) gOffScreen.Dispose();
				if(OffScreenImage != null) OffScreenImage.Dispose();
			}

			base.Dispose( disposing );
		}
		
		#region Events
		
		/// <summary>
		/// Inserting one item changes the angular spacing of all items, so every item is placed
		/// again. Each item is centred on its point from getIconPosition and made a child of this
		/// control.
		/// </summary>
		private void m_Items_Inserted(int index, object value)
		{

			if(RotaryItems.Count > 0)
			{
				int i = 0;
				foreach(RotaryItem itm in m_Items)
				{
					Point pos = getIconPosition(i);
					itm.Location = new Point(pos.X - itm.Width/2, pos.Y - itm.Height/2);
					itm.Parent = this;
					itm.MouseUp += new MouseEventHandler(item_MouseUp);
					itm.Resize += new EventHandler(item_Resize);
					Invalidate();
					Update();
					i++;
				}


			}
		}

		private void item_MouseUp(object sender, MouseEventArgs e)
		{
			RotaryItem itm = (RotaryItem)sender;
			if(RotaryItems.Count > 0)
			{
				int i = 0;
				foreach(RotaryItem _itm in m_Items)
				{
					if(_itm == itm)
					{
						SelectedIndex = i;
						return;
					}
					i++;
				}
			}	
		}
		private void item_Resize(object sender, EventArgs e)
		{
			setDimensions();
		}

		/// <summary>
		/// Runs before the item leaves the list, so m_Items[index] is still the outgoing item. The
		/// others are laid out for the Count-1 slots that will remain: j skips the removed index.
		/// For example, removing index 1 of 4 puts old items 0, 2 and 3 at 0, 120 and 240 degrees.
		/// </summary>
		private void m_Items_Removing(int index, object value)
		{
			RotaryItem itm = m_Items[index];
			// A new delegate for the same method and target compares equal, so this removes the
			// handler added on insert.
			itm.MouseUp -= new MouseEventHandler(item_MouseUp);
			itm.Resize -= new EventHandler(item_Resize);
			itm.Parent = null;
			int remaining = m_Items.Count - 1;
			int j = 0;
			for(int k = 0; k < m_Items.Count; k++)
			{
				if(k == index) continue;
				RotaryItem other = m_Items[k];
				Point pos = getIconPosition(j, remaining);
				other.Location = new Point(pos.X - other.Width/2, pos.Y - other.Height/2);
				j++;
			}
			Invalidate();
		}

		/// <summary>
		/// Copying the parent's colour makes the square corners outside the knob blend with the
		/// parent, both here and when the parent's colour changes.
		/// </summary>
		protected override void  OnParentChanged(EventArgs e)
		{
			base.OnParentChanged (e);
			if(this.Parent != null)
				this.BackColor = this.Parent.BackColor;
		}

		protected override void OnParentBackColorChanged(EventArgs e)
		{
			base.OnParentBackColorChanged (e);
			if(this.Parent != null)
				this.BackColor = this.Parent.BackColor;
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			int sizew = 0;
			int sizeh = 0;
			SolidBrush	sfntBrush	= new SolidBrush(RALVONOColor.B05);

			Graphics g = e.Graphics;
			
			// The whole frame is built off screen and copied in one DrawImage, which is why
			// OnPaintBackground paints nothing.
			gOffScreen.Clear(this.BackColor);

			gOffScreen.SmoothingMode = SmoothingMode.AntiAlias;
			// Set the colors (other ones if disabled).
			Color clrShadow	=	RALVONOColor.B05;
			Color clrNorm	=	RALVONOColor.B01;
			Color clrLight	=	RALVONOColor.B04;
			Color clrDark	=	RALVONOColor.B07;
            Color clrDarker = RALVONOColor.L_05;
			// A disabled control swaps in a muted palette for the Black design and the indicator
			// dot.
			if (!this.Enabled)
			{
                clrShadow = RALVONOColor.B13;
				clrNorm	=	RALVONOColor.B14;
				clrLight	=	RALVONOColor.B12;
				clrDark	=	RALVONOColor.L_11;
				clrDarker	=	RALVONOColor.L_06;
			}

			Rectangle r = rKnob;
			r.Inflate(new Size(1,1));

			//zeichnen nach Design
			if(Design == KnobDesign.Bauhaus)
			{

				LinearGradientBrush brush = new LinearGradientBrush(rKnob,Draw.getLightColor(RALVONOColor.White,80),Draw.getDarkColor(RALVONOColor.AgateGray,20), LinearGradientMode.BackwardDiagonal);
				LinearGradientBrush brush1 = new LinearGradientBrush(rKnob,Draw.getLightColor(RALVONOColor.White,80),Draw.getDarkColor(RALVONOColor.AgateGray,20), LinearGradientMode.ForwardDiagonal);

				gOffScreen.FillEllipse(brush,	rKnob);
				Rectangle r1 = rKnob;
				r1.Inflate(-(int)(rKnob.Width*0.03),-(int)(rKnob.Width*0.03));
				gOffScreen.FillEllipse(brush1,r1);

				Point p = this.getKnobPosition();
				// The 6x6 inset dot marks the selected direction; getKnobPosition gives its
				// centre.
				Draw.DrawInsetCircle(ref gOffScreen,new Rectangle(p.X-3,p.Y-3,6,6),new Pen(this.BackColor),clrDark);
			}

			if(Design == KnobDesign.Black)
			{

				Brush knobBrush = new SolidBrush(clrShadow);
				Pen knobPen = new Pen(clrNorm,2);
				Pen knobInnerPen = new Pen(clrLight);
				gOffScreen.FillEllipse(knobBrush,	rKnob);
				gOffScreen.DrawEllipse(knobPen,	rKnob);

				Rectangle r1 = rKnob;
				// Inner ring inset by 15% of the knob width, e.g. 18 px on a 120 px knob.
				r1.Inflate(-(int)(rKnob.Width*0.15),-(int)(rKnob.Width*0.15));
				gOffScreen.DrawEllipse(knobInnerPen,r1);
				
				Point p = this.getKnobPosition();
				Draw.DrawInsetCircle(ref gOffScreen,new Rectangle(p.X-3,p.Y-3,6,6),new Pen(this.BackColor),clrDark);
			}

			//text
			if(this.InnerText != "")
			{
				FontHelper.ApplyTextHints(gOffScreen);
                using (Font fnt = FontHelper.F02_Medium)
                {
                    SizeF textsize = gOffScreen.MeasureString(this.InnerText, fnt);
                    // Centres the text inside rKnob. A 120 px knob with text 40 px wide gives
                    // (120-40)/2 = 40, then the text is drawn one extra pixel right and down.
                    sizew = ((int)(rKnob.Width - textsize.Width)) / 2;
                    sizeh = ((int)(rKnob.Height - textsize.Height)) / 2;
                    gOffScreen.DrawString(this.InnerText, fnt, sfntBrush, new PointF(sizew + rKnob.Left + 1, sizeh + rKnob.Top + 1));
                }
			}

			if(RotaryItems.Count > 0)
			{
				foreach(RotaryItem itm in RotaryItems)
				{
					// The items are child controls and are not part of the offscreen image, so
					// they are repainted separately.
					itm.Invalidate();
					itm.Update();
				}

			}
			g.DrawImage(OffScreenImage,0,0);
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left)
			{
				this.Focus();
				this.Refresh();
				// Only a press on the knob square starts dragging; presses elsewhere just take
				// focus.
				if(Draw.isPointinRectangle(new Point(e.X,e.Y), rKnob))
					this.isKnobRotating = true;
			}
		}

		/// <summary>
		/// make pressing the arrow keys possible
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		protected override bool IsInputKey(Keys key)
		{
			// Arrow keys normally move focus between controls; claiming them here sends them to
			// OnKeyDown.
			switch (key)
			{
				case Keys.Left:
				case Keys.Up:
				case Keys.Right:
				case Keys.Down:
					return true; // true means that this key will be sent to the Control
				default:
					return base.IsInputKey(key); // else do default key processing
			}
		}



		protected override void OnMouseUp(MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left)
			{
				this.isKnobRotating = false;
				// A release over the knob selects the slot nearest the release angle, which also
				// makes a single click on the knob select.
				if(Draw.isPointinRectangle(new Point(e.X,e.Y), rKnob))
					SelectedIndex = getValueFromPosition(new Point(e.X,e.Y));
				this.Cursor = Cursors.Default;
			}

			if( e.Button == MouseButtons.Right)
			{
				if ( m_ContextMenu != null )
				{
					m_ContextMenu.Show(this,new Point( e.X, e.Y ));
				}
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if(this.isKnobRotating == true)
			{
				Cursor = Cursors.Hand;
				Point p = new Point(e.X,e.Y);
				int nValue = getValueFromPosition(p);
				SelectedIndex = nValue;
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			// Forces a square control. A width/height mismatch copies the width, and that
			// assignment re-enters OnResize with matching sides.
			if(this.Size.Width > this.Size.Height || this.Size.Width < this.Size.Height)
				this.Size = new Size(this.Size.Width,this.Size.Width);
			if(this.Size.Height > this.Size.Width || this.Size.Height < this.Size.Width)
				this.Size = new Size(this.Size.Height,this.Size.Height);

			this.setDimensions();

			if(RotaryItems.Count > 0)
			{
				int i = 0;
				foreach(RotaryItem itm in m_Items)
				{
					Point pos = getIconPosition(i);
					itm.Location = new Point(pos.X - itm.Width/2, pos.Y - itm.Height/2);
					Invalidate();
					Update();
					i++;
				}


			}

			this.Refresh();
		}

		/// <summary>
		/// Up/Right step forward and Down/Left step back. The setter wraps, so stepping past the
		/// last item returns to index 0. A step onto an item with State false is ignored and the
		/// selection stays put.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// if pressed key is an arrow key
			if ( (e.KeyCode == Keys.Up) || (e.KeyCode == Keys.Right) )
			{
				this.isKnobRotating = true;
				this.SelectedIndex += 1;
				this.Refresh();
			}
				// if pressed key is an arrow key
			else if ( (e.KeyCode == Keys.Down) || (e.KeyCode == Keys.Left) )
			{
				isKnobRotating = true;
				this.SelectedIndex -= 1;
				this.Refresh();
			}
			else
			{
				// other keys are not used
				this.isKnobRotating = false;
			}
		}
		protected override void OnKeyUp(KeyEventArgs e)
		{
			this.isKnobRotating = false;
		}

		#endregion
		#region Subroutines
		private void setDimensions()
		{
			// Uses the shorter side; a zero size returns early and keeps the old rectangles and
			// buffer.
			int Dim = Width;
			if(Width > Height) Dim = Height; 
			if(Dim == 0) return;
			
			// With a 200 px control, m_KnobPos 40 and m_IconPos 20, rKnob is (40,40,120,120),
			// rIconCircle is (20,20,160,160) and pKnob is (100,100).
			rKnob			= new Rectangle(m_KnobPos,m_KnobPos,Dim - m_KnobPos*2,Dim - m_KnobPos*2);
			rIconCircle		= new Rectangle(m_IconPos,m_IconPos,Dim - m_IconPos*2,Dim - m_IconPos*2);
			rScale = new Rectangle(2,2,Dim-2,Dim-2);
			pKnob			= new Point(rKnob.X + rKnob.Width / 2,rKnob.Y + rKnob.Height / 2);

            if(gOffScreen != null) gOffScreen.Dispose();
            if(OffScreenImage != null) OffScreenImage.Dispose();
            OffScreenImage	= new Bitmap(this.Width,this.Height);
			gOffScreen = Graphics.FromImage(OffScreenImage);

		}

		private Point getIconPosition(int index)
		{
			return getIconPosition(index, RotaryItems.Count);
		}

		/// <summary>
		/// The position of icon index when count icons share the circle.
		/// </summary>
		private Point getIconPosition(int index, int count)
		{
			// The integer division happens before the conversion to double, so angles are whole
			// degrees. Index 1 of 3 gives 120, index 1 of 7 gives 51. Zero degrees points right,
			// and because screen Y grows downward the angles run clockwise.
			double fAngle = (360*index)/count;
			fAngle = (fAngle*Math.PI) / 180;  
			Point _p = new Point();
			_p.X = rIconCircle.X + rIconCircle.Width/2 + (int)(Math.Cos(fAngle)*(rIconCircle.Width/2));
			_p.Y = rIconCircle.Y + rIconCircle.Height/2 + (int)(Math.Sin(fAngle)*(rIconCircle.Height/2));
			return _p;
		}

		private Point getKnobPosition()
		{
			Point p = new Point(0,0);
			if(m_Items.Count == 0) 
				return p;
			// Uses the same angle as getIconPosition, so the dot points toward the selected item's
			// icon. The dot sits at half the knob width minus 10%: 60-12 = 48 px from the centre
			// on a 120 px knob.
			double fAngle = (360*SelectedIndex)/this.RotaryItems.Count;
			fAngle = (fAngle*Math.PI) / 180;  
			p.X = (int)(Math.Cos(fAngle)*((rKnob.Width)/2 - (int)(rKnob.Width*0.1))+rKnob.X+rKnob.Width/2);
			p.Y = (int)(Math.Sin(fAngle)*((rKnob.Width)/2 - (int)(rKnob.Width*0.1))+rKnob.Y+rKnob.Height/2);

			return p;
		}

		/// <summary>
		/// Converts a point to a slot index using the same clockwise, right-pointing zero as
		/// getIconPosition.
		/// </summary>
		private int getValueFromPosition(Point p)
		{
			int x = p.X - (this.rKnob.X + this.rKnob.Width/2);
			int y = p.Y - (this.rKnob.Y + this.rKnob.Height/2);

			double fAngle = Math.Atan2(y,x);
			fAngle = fAngle * 180 / Math.PI;
			// Atan2 returns -180..180; negative angles are moved to 180..360 so that the full
			// circle maps to 0..Count.
			if(fAngle < 0.0)
				fAngle = 360 - Math.Abs(fAngle);
			
			double value = fAngle * this.RotaryItems.Count / 360;

			// Convert.ToInt32 rounds to the nearest slot. Near 360 degrees this yields Count, e.g.
			// 350 degrees with 4 items gives 3.89, rounded to 4, which the SelectedIndex setter
			// wraps to 0.
			return System.Convert.ToInt32(value);
		}

		#endregion
		#region PropertyContextMenu Funktionen
		[Browsable(false),
			EditorBrowsable(EditorBrowsableState.Never),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new System.Windows.Forms.ContextMenu ContextMenu
		{
			get
			{
				// The inherited menu is hidden from the designer and from code; only
				// RALVONOContextMenu is shown, on right-click.
				return null;
			}
		}

		[Category("Knob Properties"),
		Browsable(true),
		Description("Sets or gets the item collection of the rotaryswitch."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RotaryItemCollection RotaryItems
		{
			get
			{return this.m_Items;}
			set
			{
				// Replacing the collection does not move the Inserted/Removing handlers to the new
				// collection, and it does not re-parent the items.
				this.m_Items = value;
				Invalidate(); Update();
			}
		}

		[Category("Knob Properties"),
		Browsable(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		Description("Shows a text inside the Knob area.")]
		public string InnerText
		{
			get
			{return _sText;}
			set
			{
				_sText			= value;
				Invalidate(); Update();
			}
		}

		[Category("Knob Properties"),
		Browsable(true),
		Description("Position of the outer icon circle. Distance in pixel from top/left corner of the control."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int IconPosition
		{
			get
			{
				return this.m_IconPos;
			}
			set
			{
				// Rebuilds the rectangles and then moves every item onto the resized icon circle.
				this.m_IconPos = value;
				this.setDimensions();
				if(RotaryItems.Count > 0)
				{
					int i = 0;
					foreach(RotaryItem itm in m_Items)
					{
						Point pos = getIconPosition(i);
						itm.Location = new Point(pos.X - itm.Width/2, pos.Y - itm.Height/2);
						Invalidate();
						Update();
						i++;
					}


				}				this.Refresh();
			}
		}

		[Category("Knob Properties"),
		Browsable(true),
		Description("Position of the inner knob circle. Distance in pixel from top/left corner of the control."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int KnobPosition
		{
			get
			{ return m_KnobPos;}
			set
			{
				m_KnobPos = value;
				// Only the knob rectangle depends on this value, so the items stay where they are.
				setDimensions();
				this.Refresh();

				
			}
		}

		[Category("Knob Properties"),
		Browsable(true),
		Description("Selected Index of the rotary switch."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int SelectedIndex
		{
			get
			{return _SelectedIndex;}
			set
			{
				// With no items there is nothing to select, so the value is ignored.
				if(m_Items.Count == 0) return;
				int oldIndex = _SelectedIndex;
				// The modulo plus the negative correction wrap any integer into range: -1 with 4
				// items gives -1, then 3; 5 gives 1.
				int itemrealcount = value % this.RotaryItems.Count;
				if(itemrealcount < 0) itemrealcount += this.RotaryItems.Count;
				RotaryItem item = m_Items[itemrealcount];
				// ValueChanged fires only when the index actually changes to an item whose State
				// is true.
				if(oldIndex != itemrealcount && item.State == true)
				{
					_SelectedIndex = itemrealcount;
					this.Refresh();
					this.OnSelectedIndexChanged(this);
				}
			}
		}


		/// <summary>
		/// bestimmt das Design des Knobs (ob Bauhaus oder RALVONO-Design)
		/// </summary>
		[Category("Knob Properties"),
		Browsable(true),
		Description("Current Value of knob control."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public KnobDesign Design
		{
			get
			{return m_Design;}
			set
			{
				m_Design = value;
				Refresh();
			}
		}


		/// <summary>
		/// Gets or sets the associated context menu.
		/// </summary>
		/// <value>
		/// The context menu associated with the form.
		/// </value>
		/// <returns>
		/// The ContextMenu for the form. The default is null.
		/// </returns>
		[Category ("Behavior"),
		DefaultValue(""),
		Browsable( false ),
		Description("Gets or sets the RALVONOContextMenu associated with the control.")]
		public RALVONOContextMenu RALVONOContextMenu
		{
			get
			{
				return m_ContextMenu;
			}

			set
			{
				m_ContextMenu = value;
			}
		}

		#endregion

	}
}
