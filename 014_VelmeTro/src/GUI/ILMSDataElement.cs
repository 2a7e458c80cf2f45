using System;
using System.Drawing;

namespace VelmeTro.GUI
{
	/// <summary>
	/// Defines the interface for an element of the dataelement Array
	/// </summary>
	public interface ILMSDataElement
	{
		/// <summary>
		/// Gets and Sets the rowindex of the element
		/// </summary>		
		int RowIndex					{ get; set; }
		/// <summary>
		/// Gets and Sets the columnindex of the element
		/// </summary>		
		int ColumnIndex					{ get; set; }
		/// <summary>
		/// Gets and Sets the headerindex of the element
		/// </summary>		
		int HeaderIndex					{ get; set; }
		/// <summary>
		/// Gets and Sets the celltext of the element
		/// </summary>		
		string CellText					{ get; set; } // cell content
		/// <summary>
		/// Gets and Sets the backcolora of the element
		/// </summary>		
		Color ColorBack					{ get; set; }
		/// <summary>
		/// Gets and Sets the cellcolor of the element
		/// </summary>		
		Color ColorText					{ get; set; }
		/// <summary>
		/// Gets and Sets the headercolor of the element
		/// </summary>		
		Color ColorHeader				{ get; set; }
		/// <summary>
		/// Gets a boolean value, if the element is part of the header.
		/// </summary>		
		bool IsHeaderElement			{ get; }
		/// <summary>
		/// Gets and Sets the visibility of the tooltip
		/// </summary>		
		bool UseTooltip					{ get; set; }
	}
}
