/*
 * Grid column that turns an edit request into a row selection: it unselects the row it last
 * selected and selects the new one.
 */
using System.Windows.Forms;
using System.Drawing;

namespace ConfData1
{
	/// <summary>
	/// Summary description for DataGridNoActiveCellColumn.
	/// </summary>
	public class DataGridNoActiveCellColumn : DataGridTextBoxColumn
	{
		private int SelectedRow = -1;
		/// <summary>
		/// base.Edit is never called, so no cell editor opens.
		/// </summary>
		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
		{
			if (SelectedRow > -1 && SelectedRow < source.List.Count + 1)
			{
				this.DataGridTableStyle.DataGrid.UnSelect (SelectedRow);
			}
			SelectedRow = rowNum;
			DataGridTableStyle.DataGrid.Select (SelectedRow);
		} // Edit
	} // DataGridNoActiveCellColumn
}
