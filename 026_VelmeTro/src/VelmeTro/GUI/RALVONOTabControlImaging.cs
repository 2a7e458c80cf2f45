using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using VelmeTro.Collections;
using VelmeTro.SubControls;

namespace VelmeTro.GUI
{
	/// <summary>
	/// Default TabControl
	/// </summary>
	public class RALVONOTabControlImaging : RALVONOTabControl
	{
		/// <summary>
		/// Windows message value for a left mouse button press; only this message is checked when
		/// tab changes to disabled pages are blocked.
		/// </summary>
		const int WM_MOUSEDOWN = 0x0201;

		//UT-448 : Operator can change active tab by mouse while tab is disabled.
		// The tab control can switch tabs by clicking mouse on corresponding tab button.
		// This property indicates should it be allowed for disabled tabs.
		private bool allowDisabledTabsChange = true;

		private RALVONOTabControlImagingCollection mTabPages;

		/// <summary>
		/// Is called automatically whenever a new item is inserted into the
		/// collection.
		/// </summary>
		/// <param name="index">
		/// The position which the inserted item has as the point in time when the
		/// inserted event occurs. This is not necessarily the same as the index
		/// value that was passed to the <see cref="CollectionBase.List.Insert" />
		/// method.
		/// </param>
		/// <param name="sender">The inserted item.</param>
		/// <remarks>
		/// This method is called after an item has been inserted into a
		/// <see cref="CollectionWithEvents" />.
		/// </remarks>
		protected void OnInserted(int index, object sender)
		{
			// An insert before the end would otherwise leave Controls in a different order from
			// the collection, and tab index i must match TabPages[i] for the hit test below.
			// Rebuilding keeps both orders the same.
			if (index < Controls.Count)
			{
				Controls.Clear();
				for (int i=0; i<mTabPages.Count; i++)
				{
					Controls.Add(mTabPages[i]);
				}
			}
			else if (!Controls.Contains(mTabPages[index]))
			{
				Controls.Add(mTabPages[index]);
			}
		}

		/// <summary>
		/// Is called automatically whenever an item is removed from the
		/// collection.
		/// </summary>
		/// <param name="index">
		/// The position which the removed item has as the point in time when the
		/// removed event occurs. This is not necessarily the same as the index
		/// value that was passed to the <see cref="CollectionBase.List.Remove" />
		/// method.
		/// </param>
		/// <param name="value">The removed item.</param>
		/// <remarks>
		/// This method is called after the item has been removed from the
		/// <see cref="CollectionWithEvents" />.
		/// </remarks>
		private void Removed(int index, object value)
		{
			// A removed item that is not a RALVONOTabPageImaging becomes null here, and Contains
			// then fails, so nothing is removed.
			RALVONOTabPageImaging t = value as RALVONOTabPageImaging;
			if (Controls.Contains(t))
			{
				Controls.Remove(t);
			}
		}

		/// <summary>
		/// Gets or Sets the tab pages for this tab control
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(true)]
		[CategoryAttribute("Behavior")]
		[Description("The collection of toolbar buttons that make up this toolbar.")]
		public new RALVONOTabControlImagingCollection TabPages
		{
			get
			{
				return mTabPages;
			}
			set
			{
				mTabPages = value;
			}
		}

		/// <summary>
		/// Returns the current tab page
		/// </summary>
		public new RALVONOTabPageImaging ActivePage
		{
			get
			{
				return (RALVONOTabPageImaging)SelectedTab;
			}
		}

		/// <summary>
		/// If false the user will not be able to select disabled tab pages.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[CategoryAttribute("Behavior")]
		[Description("If false the user will not be able to select disabled tab pages.")]
		public bool AllowDisabledTabsChange
		{
			get { return allowDisabledTabsChange; }
			set { allowDisabledTabsChange = value; }
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public RALVONOTabControlImaging()
		{
			mTabPages = new RALVONOTabControlImagingCollection();
			mTabPages.Inserted += new CollectionWithEvents.CollectionChange(OnInserted);
			mTabPages.Removed += new CollectionWithEvents.CollectionChange(Removed);
		}

		/// <summary>
		/// Overridden to disable tabs behavior when necessary
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			// When disabled tabs may be selected, every message goes straight to the base class.
			if (!allowDisabledTabsChange && m.Msg == WM_MOUSEDOWN)
			{
				// LParam packs the client x in its low 16 bits and y in its high 16 bits, and
				// Point(int) splits them. For example, 0x00140032 gives x = 50 and y = 20.
				Point pt = new Point(m.LParam.ToInt32());
				RALVONOTabPageImaging tabPage = GetTabPageAtPoint(pt);
				// Clicks outside any tab, or on an enabled page, go through unchanged. Returning
				// without calling the base class swallows the press, so the selection never
				// changes.
				if (tabPage != null && !tabPage.Enabled)
				{ // Cancel the command if the tab was disabled.
					return;
				}
			}
			base.WndProc(ref m);
		}

		private RALVONOTabPageImaging GetTabPageAtPoint(Point pt)
		{
			// Tab rectangles are indexed in display order, and the result is looked up in TabPages
			// by the same index.
			for (int i = 0; i <= TabCount - 1; i++)
			{
				if (GetTabRect(i).Contains(pt.X, pt.Y))
				{
					return TabPages[i];
				}
			}
			return null;
		}
	}
}
