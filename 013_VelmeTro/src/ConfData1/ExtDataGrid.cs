using System;
using System.Windows.Forms;
using System.Drawing;
using VelmeTro.Framework.Diagnostics;

namespace ConfData1
{
	/// <summary>
	/// Erweiterung der Datagrid-Klasse um ein Feature, welches verhindert
	/// daß die Zelle selektiert wird ohne, daß der User dies wollte
	/// </summary>
	public class ExtDataGrid : DataGrid
	{
		/// <summary>
		/// This holds the row selected by the last cell click. As an int field it starts at 0, so
		/// until SetOldRow runs, clicking another row first unselects row 0.
		/// </summary>
		protected int oldSelRow;

		/// <summary>
		/// Forgets the remembered row, so the next cell click unselects nothing.
		/// </summary>
		public void SetOldRow (int iNo)
		{
			oldSelRow = -1;
		}
		protected override void OnMouseMove (MouseEventArgs e)
		{
			DataGrid.HitTestInfo hti = this.HitTest (new Point(e.X, e.Y));
			if (hti.Type == DataGrid.HitTestType.ColumnResize || hti.Type == DataGrid.HitTestType.Cell)
				// Mouse-Bewegungen innerhalb der Zelle sollen systemseits nicht unterstützt werden - somit treat-as-handeld
				return;
			base.OnMouseMove (e);
		}
		protected override void OnMouseDown (MouseEventArgs e)
		{
			DataGrid.HitTestInfo hti = this.HitTest (new Point(e.X, e.Y));
			if (hti.Type == DataGrid.HitTestType.ColumnResize)
				// Columne größer ziehen oder dünner machen - mag der User selbst
				return;
			if (hti.Type == DataGrid.HitTestType.Cell) 
			{
				// nur innerhalb von Zellen ist Handeln angesagt
				this.CurrentCell = new DataGridCell (hti.Row, hti.Column);
				// Only one row stays selected at a time. A failing UnSelect is only traced, so the
				// clicked row is still selected.
				if (oldSelRow > -1 && oldSelRow != hti.Row)
				{
					try
					{
						UnSelect (oldSelRow);
					}
					catch(Exception exc) 
					{
						IxleNor.Trace (true, "Error in OnMouseDown.  Message{0}", exc.Message);
					}
				}

				Select (hti.Row);
				oldSelRow = hti.Row;
			} 
			else 
			{
				Console.WriteLine ("Datagrid MouseDown -> Type: {0}", hti.Type.ToString());
				base.OnMouseDown(e);
			}
		}
		/// <summary>
		/// Not calling the base methods suppresses the KeyDown, KeyPress and KeyUp events and the
		/// grid's handling done in these methods.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
		}
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
		}
		protected override void OnKeyUp(KeyEventArgs e)
		{
		}
	}
}
