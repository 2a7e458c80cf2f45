using System;
using System.Drawing;

namespace VelmeTro.ApplicationWizard
{
	/// <summary>
	/// Interface IFlowItem
	/// </summary>
	public interface IFlowItem
	{
		#region Properties

		/// <summary>
		/// Gets and sets the text for this item
		/// </summary>
		string Text 
		{ 
			get;
			set;
		}

		/// <summary>
		/// Gets and sets the status flag for attentioned Item
		/// </summary>
		bool Attention 
		{
			get;
			set;
		}

		/// <summary>
		/// Gets and sets the status flag for active Item
		/// </summary>
		bool Active 
		{
			// Active, Disabled and Attention are separate flags, so this contract lets an item
			// hold any mix of them.
			get;
			set;
		}

		/// <summary>
		/// Gets and sets the status flag for disabled Item
		/// </summary>
		bool Disabled 
		{
			get;
			set;
		}

		/// <summary>
		/// Gets and sets the index for this item
		/// </summary>
		int Index 
		{
			get;
			set;
		}

		/// <summary>
		/// Gets and sets the region for this item
		/// </summary>
		Region RegionTop 
		{
			// Region holds a native GDI+ handle and implements IDisposable, as do the other Region
			// properties.
			get;
			set;
		}

		/// <summary>
		/// Gets and sets the region for this item
		/// </summary>
		Region RegionActiveTop 
		{ 
			get;
			set;
		}

		/// <summary>
		/// Gets and sets the region for this item
		/// </summary>
		Region RegionBottom 
		{
			get;
			set;
		}

		/// <summary>
		/// Gets and sets the visible bounds for this item
		/// </summary>
		Rectangle LabelRectangle 
		{
			// Rectangle is a struct, so the getter returns a copy; changed fields take effect only
			// when the whole value is set.
			get;
			set;
		}

		/// <summary>
		/// Gets and sets the region for this item clicked mouse button on
		/// </summary>
		Region RegionClick
		{
			get;
			set;
		}

		/// <summary>
		/// Gets and sets the MouseOver status for this item
		/// </summary>
		bool MouseOver 
		{
			get;
			set;
		}

		#endregion
	}
}
