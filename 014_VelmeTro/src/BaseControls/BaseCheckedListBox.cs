/*
 * Owner-drawn checked list box that paints every row itself. OnDrawItem raises
 * DrawCheckedListBoxItem and then calls DrawListBoxItem. That method fills the row, draws top and
 * bottom lines, adds a check image for checked indices and writes the item text. The colours and
 * row height set in the constructor drive this painting, and the row rectangle uses ItemHeight
 * rather than the height in the event bounds.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;

using VelmeTro.General;

namespace VelmeTro.BaseControls
{
	/// <summary>
	/// Summary description for BaseCheckedListBox.
	/// </summary>
	[ToolboxItem(false)]
	public class BaseCheckedListBox : System.Windows.Forms.CheckedListBox
	{
		public event DrawItemEventHandler DrawCheckedListBoxItem;
		private Color m_ColorSelection;
		private Color m_ColorTextSelection;
		private int m_ItemHeight;

		public BaseCheckedListBox()
		{
			this.ResizeRedraw = true;

			this.DrawMode = DrawMode.OwnerDrawVariable;

			BackColor = RALVONOColor.GrayWhite;
			ForeColor = RALVONOColor.Black;
			this.SelectionColor = RALVONOColor.CoralRed;
			this.SelectionTextColor = RALVONOColor.White;

			this.BorderStyle = BorderStyle.None;
          
			this.m_ItemHeight = 18;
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
		/// Stores the value in m_ItemHeight without passing it to the base control; OnDrawItem uses
		/// it as the painted row height.
		/// </summary>
		public override int ItemHeight
		{
			get
			{
				return m_ItemHeight;
			}
			set
			{
				m_ItemHeight = value;
			}
		}

		/// <summary>
		/// Subscribers run first, and the painting that follows fills the row rectangle over
		/// whatever they drew there.
		/// </summary>
		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			if (DrawCheckedListBoxItem != null)
			{
				DrawCheckedListBoxItem(this, e);
			}

			Graphics g = e.Graphics;
			Rectangle rItem = new  Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, this.ItemHeight);
			// A row counts as highlighted only when Selected is set and NoAccelerator is not.
			bool fItemSelected = ((e.State & DrawItemState.Selected) > 0);
			bool fItemEditSelection = ((e.State & DrawItemState.NoAccelerator) > 0);

			DrawListBoxItem(g, rItem, e.Index, fItemSelected, fItemEditSelection);
		}

		protected void DrawListBoxItem(Graphics g, Rectangle bounds, int Index, bool selected, bool editSel)
		{
			RALVONOColor ResourceColors = new RALVONOColor(Enabled);
			// An index of -1 means there is no item, and nothing is drawn.
			if(Index != -1)
			{
				Image img = ResourceObjects.Instance.Check_Enabled;
				Color textColor = ForeColor;
				Color CheckColor = ResourceColors.GetAgateGray();

				if(selected && !editSel)
				{
					textColor = SelectionTextColor;
					CheckColor = ResourceColors.GetCoralRed();

					img = ResourceObjects.Instance.Check_Over;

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

				if (CheckedIndices.Contains(Index))
				{
					Rectangle r = new Rectangle(bounds.X + 10, bounds.Top, 10, bounds.Height);
					// Centres the check image vertically; for example, an 18-pixel row and a
					// 10-pixel image put it 4 pixels below the top.
					r.Y = r.Y + (bounds.Height - img.Height) / 2;

					// Draw check bitmap

					if(this.Enabled)
						g.DrawImage(img, r.X, r.Y);
					else
						ControlPaint.DrawImageDisabled(g, img, r.X, r.Y, CheckColor);
				}

                //Draw Items to listbox
                string Text = "";
                object item = this.Items[Index];
                if (item is string)
					Text = item.ToString();
				else
					if (DisplayMember != String.Empty)
				{
					// Reads the DisplayMember field or property by reflection; a null value shows
					// as empty text.
					object ret = item.GetType().InvokeMember(DisplayMember, BindingFlags.GetField | BindingFlags.GetProperty, null, item, null);
					Text = (ret != null) ? ret.ToString() : "";
				}
				else
					Text = item.ToString();

				// Text
				Brush textBrush = new SolidBrush(textColor);
				StringFormat stringFormat = new StringFormat();
				stringFormat.LineAlignment = StringAlignment.Center;
				stringFormat.Alignment = StringAlignment.Near;

				// Text starts 26 pixels in, past the check image drawn at 10.
				bounds.X += 26;
				Rectangle t = new Rectangle(bounds.X, bounds.Top, bounds.Width, bounds.Height);

				FontHelper.ApplyTextHints(g);

				// The font is disposed as soon as the string is drawn.
				using(Font f = FontHelper.F02_Medium)
				{
					g.DrawString(Text, f, textBrush, t, stringFormat);
				}
			}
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
	}
}
