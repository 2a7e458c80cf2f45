/*
 * Holds toolbar buttons in order through the base class's List. Every removal method here ends in
 * Remove, which disposes the button after taking it out, while Add, AddRange and Insert only store
 * references. The int indexer throws on a bad index; the text indexer returns the first button
 * whose Text matches, or null.
 */
using System;
using VelmeTro.SubControls;
using VelmeTro.GUI;

 
namespace VelmeTro.Collections
{
	/// <summary>
	/// Collection of toolbar buttons.
	/// </summary>
	public class ToolBarBtnCollection : CollectionWithEvents
	{
		public ToolBarBtnCollection( )
		{
 
		}

		public ToolBarBtn Add( ToolBarBtn value ) 
		{
			this.List.Add(value);
			return value;
		}

		public void AddRange( ToolBarBtn [] values  )
		{
			foreach (ToolBarBtn val in values)
			{
				Add(val);
			}
		}

		public void Remove( ToolBarBtn value ) 
		{
			if (List.Contains(value))
			{
				List.Remove(value);
				value.Dispose();
			}
		}

		public void Clear()
		{
			while( List.Count > 0 )
			{
				RemoveAt( 0 );
			}
		}

		public void RemoveAt(int nIndex) 
		{
			ToolBarBtn btn = this[ nIndex ];
			Remove( btn );
		}

		public void Insert(int index, ToolBarBtn value) 
		{
			List.Insert(index, value);
		}

		public bool Contains( ToolBarBtn value ) 
		{
			return( List.Contains(value) );
		}


		public ToolBarBtn this [ int index ] 
		{
			get 
			{
				return List[ index ] as ToolBarBtn;
			}
		}


		public ToolBarBtn this[string text] 
		{
			get 
			{
				foreach( ToolBarBtn btn in List )
				{
					if( btn.Text == text )
					{
						return btn;
					}
				}
				return null;
			}
		}

        public int IndexOf( ToolBarBtn value )
		{
			return List.IndexOf( value );
		}
	}
}
