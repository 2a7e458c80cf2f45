/*
 * ListBoxItem carries text and two image indices, and BaseListBox paints its own rows. OnDrawItem
 * lets the base raise DrawItem, then calls DrawListBoxItem. That method fills the row, draws top
 * and bottom lines, gets an image from GetItemImage and writes the text after it. GetItemImage
 * takes images from ImageList when one is set, and otherwise from SystemImageList. A ListBoxItem's
 * own indices take priority over the box-wide ones.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;

using VelmeTro.General;
using VelmeTro.Win32;

namespace VelmeTro.BaseControls
{
	/// <summary>
	/// Plain item whose indices default to -1, meaning no image of its own. ToString returns Text,
	/// so the box shows that text when no DisplayMember is set.
	/// </summary>
	public class ListBoxItem
	{	
		private int m_ImageIndex;		
		private int m_SelectedImageIndex;
		private string m_Text;

		public ListBoxItem()
		{
			m_ImageIndex = -1;
			m_SelectedImageIndex = -1;
		}

		#region Public methods

		public override string ToString()
		{
			return m_Text;
		}

		#endregion

		#region Public properties

		public int ImageIndex
		{
			get { return m_ImageIndex; }
			set { m_ImageIndex = value; }
		}

		public int SelectedImageIndex
		{
			get { return m_SelectedImageIndex; }
			set { m_SelectedImageIndex = value; }
		}

		public String Text
		{
			get { return m_Text; }
			set { m_Text = value; }
		}
		#endregion
	}

	/// <summary>
	/// Summary description for BaseListBox.
	/// </summary>
	[ToolboxItem(false)]
	public class BaseListBox : System.Windows.Forms.ListBox
	{

		private Color m_ColorSelection;
		private Color m_ColorTextSelection;
		

		public BaseListBox()
		{
			this.ResizeRedraw = true;
			
			this.DrawMode = DrawMode.OwnerDrawFixed;
			
			BackColor = RALVONOColor.GrayWhite;
			ForeColor = RALVONOColor.Black;
			this.SelectionColor = RALVONOColor.CoralRed;
			this.SelectionTextColor = RALVONOColor.White;

			this.BorderStyle = BorderStyle.None;
          
			// With OwnerDrawFixed every row takes this height, and DrawListBoxItem also uses it to
			// centre images.
			this.ItemHeight = 18;
		}

		/// <summary>
		/// Read when the window handle is created; clears two style bits from the base parameters.
		/// </summary>
		protected override CreateParams CreateParams
		{
			get
			{			
				CreateParams cp = base.CreateParams;	
				
				cp.Style &= ~0x200000; 
				cp.Style &= ~0x100000; 
			
				return cp;
			}
		}

		/// <summary>
		/// base.OnDrawItem runs first, so DrawItem subscribers draw before this painting covers the
		/// row.
		/// </summary>
		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			base.OnDrawItem(e);
			Graphics g = e.Graphics;
			Rectangle rItem = new  Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height);
			bool fItemSelected = ((e.State & DrawItemState.Selected) > 0);
            bool fItemEditSelection = ((e.State & DrawItemState.NoAccelerator) > 0);

			DrawListBoxItem(g, rItem, e.Index, fItemSelected, fItemEditSelection);
		}

		protected void DrawListBoxItem(Graphics g, Rectangle bounds, int Index, bool selected, bool editSel)
		{
			RALVONOColor ResourceColors = new RALVONOColor(Enabled);
			if(Index != -1)
			{
				Color textColor = ForeColor;

                // The image is chosen before the background is filled, and the selected image is
                // used only when the row is highlighted.
                Image img = GetItemImage(Items[Index], selected && !editSel);

				if(selected && !editSel)
				{
					textColor = SelectionTextColor;

                    g.FillRectangle(new SolidBrush(ResourceColors.GetCoralRed()), bounds);

					g.DrawLine(
						new Pen(ResourceColors.GetColor(RALVONOColor.RedBrown)),
						bounds.X,
						bounds.Top,
						bounds.Right,
						bounds.Top);

					g.DrawLine(
						new Pen(ResourceColors.GetColor(RALVONOColor.RedBrown)),
						bounds.X,
						bounds.Bottom,
						bounds.Right,
						bounds.Bottom);

				}
				else
				{
					g.FillRectangle(new SolidBrush(BackColor), bounds);
					Color c = ResourceColors.GetAgateGray();

					g.DrawLine(new Pen(c), bounds.X, bounds.Top, bounds.Right, bounds.Top);
					g.DrawLine(new Pen(c), bounds.X, bounds.Bottom, bounds.Right, bounds.Bottom);
				}

				// Image
				if (img != null)
				{
					// Centred vertically on ItemHeight; for example, a 16-pixel image in an
					// 18-pixel row sits 1 pixel down. When the control is disabled, the image is
					// drawn greyed.
					if(this.Enabled)
						g.DrawImage(img, bounds.X + 10, bounds.Y + (ItemHeight - img.Size.Height) / 2 );
					else
						ControlPaint.DrawImageDisabled(g, img, bounds.X + 10, bounds.Y + (ItemHeight - img.Size.Height) / 2 , ResourceColors.GetCoralRed());
				}

				// Text
				string Text = "";
				object item = Items[Index];
				if(item is string)
					Text = item.ToString();
				else if(DisplayMember != String.Empty)
				{
					// Reads the DisplayMember field or property by reflection; a null result
					// leaves the text empty.
					object ret = item.GetType().InvokeMember(DisplayMember, BindingFlags.GetField | BindingFlags.GetProperty, null, item, null);
					if(ret != null)
						Text = ret.ToString();
				}
				else
					Text = item.ToString();

				// The text offset is 10 pixels with no image, or 10 plus the image width plus 5
				// with one; a 16-pixel image gives 31.
				int imageOffset = 10;
				if(img != null)
					imageOffset += img.Width + 5;

				Brush textBrush = new SolidBrush(textColor);
				StringFormat stringFormat = new StringFormat();
				stringFormat.LineAlignment = StringAlignment.Center;
				stringFormat.Alignment = StringAlignment.Near;

				bounds.X += imageOffset;
				g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

				Rectangle t = new Rectangle(bounds.X, bounds.Top, bounds.Width, bounds.Height);

				FontHelper.ApplyTextHints(g);

				using(Font f = FontHelper.F02_Medium)
					g.DrawString(Text, f, textBrush, t, stringFormat);
			}
		}

		/// <summary>
		/// Returns null when no list is set or no index fits. With an ImageList, the box-wide
		/// ImageIndex or SelectedImageIndex is tried first, and an in-range index on a ListBoxItem
		/// replaces it; out-of-range values are ignored. Without an ImageList, SystemImageList
		/// supplies only a ListBoxItem's ImageIndex, whether or not the row is selected.
		/// </summary>
		private Image GetItemImage(object item, bool IsSelected)
		{
			Image img = null;

			// One image List in ListBox
			if(m_ImageList != null)
			{
				if(!IsSelected)
					if(m_ImageIndex >= 0 && m_ImageIndex < m_ImageList.Images.Count)
						img = m_ImageList.Images[m_ImageIndex];

				if(IsSelected)
					if(m_SelectedImageIndex >= 0 && m_SelectedImageIndex < ImageList.Images.Count)
						img = m_ImageList.Images[m_SelectedImageIndex];

				// Overrid
				if(item is ListBoxItem)
				{
					ListBoxItem li = (ListBoxItem)item;
					if(!IsSelected)
						if(li.ImageIndex >=0 && li.ImageIndex < m_ImageList.Images.Count)
							img = m_ImageList.Images[li.ImageIndex];

					if(IsSelected)
						if(li.SelectedImageIndex >=0 && li.SelectedImageIndex < m_ImageList.Images.Count)
							img = m_ImageList.Images[li.SelectedImageIndex];
				}
			}
			// Image List from System
			else if(SysImageList != null)
			{
				if(item is ListBoxItem)
				{
					ListBoxItem li = (ListBoxItem)item;
					if(li.ImageIndex >= 0)
					{
						// A new bitmap is made from the icon on every paint.
						Icon ic = SysImageList.Icon(li.ImageIndex);
						img =  ic.ToBitmap();
					}
				}

			}
			return img;
		}

		public Color SelectionColor
		{
			get
			{
				return m_ColorSelection;
			}
			set
			{
				m_ColorSelection = value;
				Invalidate();
			}
		}
		public Color SelectionTextColor
		{
			get
			{
				return m_ColorTextSelection;
			}
			set
			{
				m_ColorTextSelection = value;
				Invalidate();
			}
		}

		private int m_ImageIndex = -1;		
		/// <summary>
		/// Setting it invalidates and calls Update, so the box repaints at once. SelectedImageIndex
		/// and ImageList only take effect on the next repaint.
		/// </summary>
		public int ImageIndex
		{
			get 
			{
				return m_ImageIndex; 
			}
			set 
			{ 
				m_ImageIndex = value; 
				
				Invalidate();

				Update();
			}
		}

		private int m_SelectedImageIndex = -1;
		public int SelectedImageIndex {
			get { return m_SelectedImageIndex; }
			set { m_SelectedImageIndex = value; }
		}

		private ImageList m_ImageList = null;
		public ImageList ImageList
		{
			get 
			{ 
				return m_ImageList; 

			}
			set 
			{ 
				m_ImageList = value; 
			}
		}

        /// <summary>
        /// Used only when ImageList is null; see GetItemImage.
        /// </summary>
        protected SystemImageList SysImageList = null;
        public SystemImageList SystemImageList
        {
            get 
            {
                return this.SysImageList;
            }
            set 
            {
                this.SysImageList = value;

            }
        }
    }
}
