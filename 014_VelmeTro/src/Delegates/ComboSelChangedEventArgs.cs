/*
 * Event data for a combo box selection change: the selected value text and an index, fixed in the
 * constructor and read through getters.
 */
using System;

namespace VelmeTro.Delegates
{
	public class ComboSelChangedEventArgs : EventArgs 
	{
		private string m_SelectedValue;
		private int	m_SelectedIndex;

		public ComboSelChangedEventArgs(string selectedValue, int selectedIndex)
		{
			m_SelectedValue = selectedValue;
			m_SelectedIndex = selectedIndex;
		}

		public string Value 
        {
			get { return m_SelectedValue; }
		}

		public int Index 
        {
			get { return m_SelectedIndex; }
		}
	}
}
