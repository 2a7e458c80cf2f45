/*
 * Builds a grid of ColorBox swatches from Rows and Columns and tracks one picked color. Setting
 * either dimension rebuilds the grid with all swatches white. AddColor then fills the swatches in
 * round-robin order. Clicking a swatch stores its color, clears the others' selection and raises
 * this control's Click.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;

namespace VelmeTro.SubControls
{
	/// <summary>
	/// Summary description for ColorPickerTablet.
	/// </summary>
	[ToolboxItem(false)]
	public class ColorPickerTablet : Control {
		//
		private int m_Rows;
		private int m_Columns;
		// ArrayList holding ColorBox objects
		private ArrayList m_ColorBoxes;
		private Color m_Color;
		// index for "selected" color
		private int m_SelectedIndex;
		// index to add colors to
		private int m_AddedIndex;

		public ColorPickerTablet() : base () {
			ResizeRedraw = true;
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			m_Rows = 0;
			m_Columns = 0;
			m_SelectedIndex = 0;
			m_AddedIndex = 0;
			m_ColorBoxes = new ArrayList();
		}



		private void ClickHandler(object sender, EventArgs e) {
			ColorBox source = (ColorBox)sender;
			m_Color = source.Color;
			// The next AddColor overwrites the clicked swatch, because the add position follows
			// the click.
			m_SelectedIndex = m_AddedIndex = m_ColorBoxes.IndexOf(source);
			foreach (ColorBox colorbox in m_ColorBoxes) {
				if (colorbox == source) {
					continue;
				} else {
					colorbox.Selected = false;
				}
			}

			OnClick(e);
			Invalidate();
			Update();
		}

		public void UpdateBoxes() {
			// rebuilding the panel
			Controls.Clear();
			m_ColorBoxes.Clear();
			m_AddedIndex = 0;

			int X = 0;
			int Y = 0;
			int count = 1;
			for (int i=0; i<(m_Rows*m_Columns); i++) {
				ColorBox component = new ColorBox(Color.White);
				component.Location = new Point(X, Y);
				component.Size = new Size(22, 19);
				component.Click += new EventHandler(ClickHandler);
				Controls.Add(component);
				m_ColorBoxes.Add(component);
				X += component.Width;
				// Wraps after m_Columns boxes. Example with 3 columns: boxes land at X 0, 22 and
				// 44 on row Y 0, then the fourth starts at X 0, Y 19.
				if (count == m_Columns) {
					X = 0;
					Y += component.Height;
					count = 0;
				}
				count++;
			}
		}

		public void AddColor (Color color) {

			// Needs at least one swatch, so Rows and Columns must both be positive; with an empty
			// list this indexer throws.
			ColorBox temp = (ColorBox)m_ColorBoxes[m_AddedIndex];
			temp.Color = color;
			m_AddedIndex++;
			// round-robin
			if (m_AddedIndex >= m_ColorBoxes.Count) {
				m_AddedIndex = 0;
			}
		}


		public int Rows {
			get {
				return m_Rows;
			}
			set {
				m_Rows = value;
				UpdateBoxes();
			}
		}

		public int Columns {
			get {
				return m_Columns;
			}
			set {
				m_Columns = value;
				UpdateBoxes();
			}
		}

		public Color Color {
			get {
				return m_Color;
			}
		}
	}
}
