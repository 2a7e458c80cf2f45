/*
 * Provides a narrow vertical strip of annotation tool buttons that forwards each button click to a
 * public event. Callers build the buttons with the Add methods, which create and wire a button and
 * put it in the caller's list; the click handlers and layout code then work on m_ToolBar.Buttons.
 * A click first updates the checked states through UpdateSelection and then raises the matching
 * event, with this panel as sender and null arguments. The Remove methods and ClearAll detach the
 * handlers, and SetToolBarSize, also run on every resize, makes the panel as tall as its single
 * column of buttons.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace VelmeTro.GUI
{
	[ToolboxItem(true)]
	public class RALVONOAnnotationButtons : VelmeTro.Drawing.RALVONOBufferedPanel
	{
		// public members
		public bool EnableAllButtons = false;

		/// <summary>
		/// Child toolbar that holds the displayed buttons; UpdateSelection, ClearAll and
		/// SetToolBarSize read or change its Buttons collection.
		/// </summary>
		protected RALVONOToolBar m_ToolBar;

		/// <summary>
		/// Each field holds the button made by the latest call to its Add method, and the matching
		/// Remove method detaches the handler from that button only.
		/// </summary>
		protected SubControls.ToolBarBtn BtnAnnEdit;
		protected SubControls.ToolBarBtn BtnAnnErase;
		protected SubControls.ToolBarBtn BtnAnnGroup;
		protected SubControls.ToolBarBtn BtnAnnArrow;
		protected SubControls.ToolBarBtn BtnAnnText;
		protected SubControls.ToolBarBtn BtnAnnScalebar;
		protected SubControls.ToolBarBtn BtnAnnSelectAll;
		protected SubControls.ToolBarBtn BtnAnnUngroup;

		/// <summary>
		/// Subscribers get this panel as sender and null arguments, never an AnnButtonEventArgs
		/// instance.
		/// </summary>
		public event BtnEventhandler EditBtnEvent;
		public event BtnEventhandler ArrowBtnEvent;
		public event BtnEventhandler TextBtnEvent;
		public event BtnEventhandler EraseBtnEvent;
		public event BtnEventhandler GroupBtnEvent;
		public event BtnEventhandler UngroupBtnEvent;
		public event BtnEventhandler SelectAllBtnEvent;
		public event BtnEventhandler ScalebarBtnEvent;
		// Constructor/Destructor
		public RALVONOAnnotationButtons()
		{
			Name = "RALVONOAnnotationButtons";
			BackColor = Color.Transparent;
			// initialize toolbar
			m_ToolBar = new RALVONOToolBar();
			Controls.Add(m_ToolBar);
			// The panel width stays 40 from here, because SetToolBarSize changes only the height.
			Width = 40;
		}

		// add standard buttons
		public void AddEditButton(ref System.Collections.ArrayList ButtonList)
		{
			// The new button goes only into ButtonList, so UpdateSelection and SetToolBarSize see
			// it only once it is also in m_ToolBar.Buttons. A second call replaces BtnAnnEdit, and
			// the earlier button keeps its Click handler.
			BtnAnnEdit = new VelmeTro.SubControls.ToolBarBtn();
			BtnAnnEdit.CheckState = false;
			BtnAnnEdit.Font = new Font("Microsoft Sans Serif", 8);
			BtnAnnEdit.ForeColor = Color.FromArgb(255, 255, 255);
			BtnAnnEdit.Image = VelmeTro.General.ResourceObjects.Instance.ROI_BUTTON_SELECT;
			BtnAnnEdit.Name = "BtnAnnEdit";
			// A PushButton takes part in the one-checked-at-a-time rule in UpdateSelection; the
			// ToggleButton style used by SelectAll, Erase, Group and Ungroup does not.
			BtnAnnEdit.Style = VelmeTro.SubControls.ToolBarBtnStyle.PushButton;
			BtnAnnEdit.Click += new System.EventHandler(this.BtnAnnEdit_Click);
			ButtonList.Add(BtnAnnEdit);
		}
		public void AddSelectAllButton(ref System.Collections.ArrayList ButtonList)
		{
			BtnAnnSelectAll = new VelmeTro.SubControls.ToolBarBtn();
			BtnAnnSelectAll.CheckState = false;
			BtnAnnSelectAll.Font = new Font("Microsoft Sans Serif", 8);
			BtnAnnSelectAll.ForeColor = Color.FromArgb(255, 255, 255);
			BtnAnnSelectAll.Image = VelmeTro.General.ResourceObjects.Instance.ROI_BUTTON_SELECT_ALL;
			BtnAnnSelectAll.Name = "BtnAnnSelectAll";
			BtnAnnSelectAll.Style = VelmeTro.SubControls.ToolBarBtnStyle.ToggleButton;
			BtnAnnSelectAll.Click += new System.EventHandler(this.BtnAnnSelectAll_Click);
			ButtonList.Add(BtnAnnSelectAll);
		}
		public void AddEraseButton(ref System.Collections.ArrayList ButtonList)
		{
			BtnAnnErase = new VelmeTro.SubControls.ToolBarBtn();
			BtnAnnErase.CheckState = false;
			BtnAnnErase.Font = new Font("Microsoft Sans Serif", 8);
			BtnAnnErase.ForeColor = Color.FromArgb(255, 255, 255);
			BtnAnnErase.Image = VelmeTro.General.ResourceObjects.Instance.ROI_BUTTON_ERASE;
			BtnAnnErase.Style = VelmeTro.SubControls.ToolBarBtnStyle.ToggleButton;
			BtnAnnErase.Click += new System.EventHandler(this.BtnAnnErase_Click);
			ButtonList.Add(BtnAnnErase);
		}

		public void AddGroupButton(ref System.Collections.ArrayList ButtonList)
		{
			BtnAnnGroup = new VelmeTro.SubControls.ToolBarBtn();
			BtnAnnGroup.CheckState = false;
			BtnAnnGroup.Font = new Font("Microsoft Sans Serif", 8);
			BtnAnnGroup.ForeColor = Color.FromArgb(255, 255, 255);
			BtnAnnGroup.Image = VelmeTro.General.ResourceObjects.Instance.ROI_BUTTON_GROUP;
			BtnAnnGroup.Name = "BtnAnnGroup";
			BtnAnnGroup.Style = VelmeTro.SubControls.ToolBarBtnStyle.ToggleButton;
			BtnAnnGroup.Click += new System.EventHandler(this.BtnAnnGroup_Click);
			ButtonList.Add(BtnAnnGroup);
		}

		public void AddUngroupButton(ref System.Collections.ArrayList ButtonList)
		{
			BtnAnnUngroup = new VelmeTro.SubControls.ToolBarBtn();
			BtnAnnUngroup.CheckState = false;
			BtnAnnUngroup.Font = new Font("Microsoft Sans Serif", 8);
			BtnAnnUngroup.ForeColor = Color.FromArgb(255, 255, 255);
			BtnAnnUngroup.Image = VelmeTro.General.ResourceObjects.Instance.ROI_BUTTON_UNGROUP;
			BtnAnnUngroup.Name = "BtnAnnUngroup";
			BtnAnnUngroup.Style = VelmeTro.SubControls.ToolBarBtnStyle.ToggleButton;
			BtnAnnUngroup.Click += new System.EventHandler(this.BtnAnnUngroup_Click);
			ButtonList.Add(BtnAnnUngroup);
		}

		public void AddArrowButton(ref System.Collections.ArrayList ButtonList)
		{
			// The field, image and Name differ here, but the click is still routed to
			// BtnAnnArrow_Click and ArrowBtnEvent.
			BtnAnnArrow = new VelmeTro.SubControls.ToolBarBtn();
			BtnAnnArrow.CheckState = false;
			BtnAnnArrow.Font = new Font("Microsoft Sans Serif", 8);
			BtnAnnArrow.ForeColor = Color.FromArgb(255, 255, 255);
			BtnAnnArrow.Image = VelmeTro.General.ResourceObjects.Instance.ROI_BUTTON_RECT;
			BtnAnnArrow.Name = "BtnAnnRect";
			BtnAnnArrow.Style = VelmeTro.SubControls.ToolBarBtnStyle.PushButton;
			BtnAnnArrow.Click += new System.EventHandler(this.BtnAnnArrow_Click);
			ButtonList.Add(BtnAnnArrow);
		}

		public void AddTextButton(ref System.Collections.ArrayList ButtonList)
		{
			BtnAnnText = new VelmeTro.SubControls.ToolBarBtn();
			BtnAnnText.CheckState = false;
			BtnAnnText.Font = new Font("Microsoft Sans Serif", 8);
			BtnAnnText.ForeColor = Color.FromArgb(255, 255, 255);
			BtnAnnText.Image = VelmeTro.General.ResourceObjects.Instance.ROI_BUTTON_ELLIPSIS;
			BtnAnnText.Name = "BtnAnnText";
			BtnAnnText.Style = VelmeTro.SubControls.ToolBarBtnStyle.PushButton;
			BtnAnnText.Click += new System.EventHandler(this.BtnAnnText_Click);
			ButtonList.Add(BtnAnnText);
		}

		public void AddScalebarButton(ref System.Collections.ArrayList ButtonList)
		{
			BtnAnnScalebar = new VelmeTro.SubControls.ToolBarBtn();
			BtnAnnScalebar.CheckState = false;
			BtnAnnScalebar.Font = new Font("Microsoft Sans Serif", 8);
			BtnAnnScalebar.ForeColor = Color.FromArgb(255, 255, 255);
			BtnAnnScalebar.Image = VelmeTro.General.ResourceObjects.Instance.ROI_BUTTON_SCALEBAR;
			BtnAnnScalebar.Name = "BtnAnnScalebar";
			BtnAnnScalebar.Style = VelmeTro.SubControls.ToolBarBtnStyle.PushButton;
			BtnAnnScalebar.Click += new System.EventHandler(this.BtnAnnScalebar_Click);
			ButtonList.Add(BtnAnnScalebar);
		}
	
		// removes standard buttons
		public void RemoveEditButton()
		{
			// The null check lets this run before AddEditButton without throwing. A freshly
			// created delegate can remove the handler because delegates compare equal by target
			// and method.
			if (BtnAnnEdit!=null)
			{
				BtnAnnEdit.Click -= new System.EventHandler(this.BtnAnnEdit_Click);
			}
		}
		public void RemoveSelectAllButton()
		{
			if (BtnAnnSelectAll!=null)
			{
				BtnAnnSelectAll.Click -= new System.EventHandler(this.BtnAnnSelectAll_Click);
			}
		}
		public void RemoveGroupButton()
		{
			if (BtnAnnGroup!=null)
			{
				BtnAnnGroup.Click -= new System.EventHandler(this.BtnAnnGroup_Click);
			}

		}
		public void RemoveUngroupButton()
		{
			if (BtnAnnUngroup!=null)
			{
				BtnAnnUngroup.Click -= new System.EventHandler(this.BtnAnnUngroup_Click);
			}

		}
		public void RemoveEraseButton()
		{
			if (BtnAnnErase!=null)
			{
				BtnAnnErase.Click -= new System.EventHandler(this.BtnAnnErase_Click);
			}

		}
		public void RemoveArrowButton()
		{
			if (BtnAnnArrow!=null)
			{
				BtnAnnArrow.Click -= new System.EventHandler(this.BtnAnnArrow_Click);
			}

		}
		public void RemoveTextButton()
		{
			if (BtnAnnText!=null)
			{
				BtnAnnText.Click -= new System.EventHandler(this.BtnAnnText_Click);
			}
		}
		public void RemoveScalebarButton()
		{
			if (BtnAnnScalebar!=null)
			{
				BtnAnnScalebar.Click -= new System.EventHandler(this.BtnAnnScalebar_Click);
			}

		}
		// clear all
		public void ClearAll()
		{
			// Handlers are detached before the toolbar list is emptied. The buttons themselves are
			// not disposed.
			RemoveEditButton();
			RemoveSelectAllButton();
			RemoveEraseButton();
			RemoveGroupButton();
			RemoveUngroupButton();
			RemoveScalebarButton();
			RemoveTextButton();
			m_ToolBar.Buttons.Clear();
			// With no buttons left the toolbar, and so the panel, gets height 0.
			SetToolBarSize();
		}
		// button events		
		private void BtnAnnEdit_Click(object sender, System.EventArgs e)
		{		
			VelmeTro.SubControls.ToolBarBtn button;
			button = (VelmeTro.SubControls.ToolBarBtn)sender;			
			// Push-style handlers check their own button before UpdateSelection, so the clicked
			// tool stays checked while the other push buttons are cleared.
			button.CheckState = true;
			UpdateSelection(button);
			if (EditBtnEvent != null)
			{
				EditBtnEvent((object)this, null);
			}
		}

		private void BtnAnnSelectAll_Click(object sender, System.EventArgs e)
		{
			VelmeTro.SubControls.ToolBarBtn button;
			button = (VelmeTro.SubControls.ToolBarBtn)sender;
			UpdateSelection(button);
			if (SelectAllBtnEvent != null)
			{
				SelectAllBtnEvent((object)this, null);
			}

		}
		private void BtnAnnErase_Click(object sender, System.EventArgs e)
		{
			VelmeTro.SubControls.ToolBarBtn button;
			button = (VelmeTro.SubControls.ToolBarBtn)sender;
			UpdateSelection(button);
			if (EraseBtnEvent != null)
			{
				EraseBtnEvent((object)this, null);
			}

		}
		private void BtnAnnGroup_Click(object sender, System.EventArgs e)
		{
			VelmeTro.SubControls.ToolBarBtn button;
			button = (VelmeTro.SubControls.ToolBarBtn)sender;
			UpdateSelection(button);
			if (GroupBtnEvent != null)
			{
				GroupBtnEvent((object)this, null);
			}
		}
		private void BtnAnnUngroup_Click(object sender, System.EventArgs e)
		{
			VelmeTro.SubControls.ToolBarBtn button;
			button = (VelmeTro.SubControls.ToolBarBtn)sender;
			UpdateSelection(button);
			if (UngroupBtnEvent != null)
			{
				UngroupBtnEvent((object)this, null);
			}

		}
		private void BtnAnnScalebar_Click(object sender, System.EventArgs e)
		{
			VelmeTro.SubControls.ToolBarBtn button;
			button = (VelmeTro.SubControls.ToolBarBtn)sender;
			button.CheckState = true;
			UpdateSelection(button);
			if (ScalebarBtnEvent != null)
			{
				ScalebarBtnEvent((object)this, null);
			}
		}
		private void BtnAnnText_Click(object sender, System.EventArgs e)
		{		
			VelmeTro.SubControls.ToolBarBtn button;
			button = (VelmeTro.SubControls.ToolBarBtn)sender;			
			button.CheckState = true;
			UpdateSelection(button);
			if (TextBtnEvent != null)
			{
				TextBtnEvent((object)this, null);
			}
		}
		private void BtnAnnArrow_Click(object sender, System.EventArgs e)
		{		
			VelmeTro.SubControls.ToolBarBtn button;
			button = (VelmeTro.SubControls.ToolBarBtn)sender;			
			button.CheckState = true;
			UpdateSelection(button);
			if (ArrowBtnEvent != null)
			{
				ArrowBtnEvent((object)this, null);
			}
		}
		// updates button checked state
		private void UpdateSelection(VelmeTro.SubControls.ToolBarBtn button)
		{
			// The cast in the loop means every item in m_ToolBar.Buttons must be a ToolBarBtn, or
			// the loop throws InvalidCastException.
			foreach (VelmeTro.SubControls.ToolBarBtn element in m_ToolBar.Buttons)
			{
				// Only a push-button click unchecks the others, and only other push buttons.
				// Example: with Edit checked, clicking Text leaves Text checked and Edit cleared,
				// while clicking Erase leaves Edit checked.
				if (!element.Equals(button) && element.Style == VelmeTro.SubControls.ToolBarBtnStyle.PushButton && button.Style == VelmeTro.SubControls.ToolBarBtnStyle.PushButton)
				{
					element.CheckState = false;
				}
			}
		}
		/// <summary>
		/// Lets subclasses select a tool in code with the same exclusivity as a click but without
		/// raising any event; a null button is ignored.
		/// </summary>
		protected void SetButtonChecked(VelmeTro.SubControls.ToolBarBtn button)
		{
			if (button != null)
			{
				button.CheckState = true;
				UpdateSelection(button);
			}
		}

		// set toolbar size
		protected void SetToolBarSize()
		{
			// Lays the buttons out as one column of 37-pixel squares. Example: 4 buttons give a 37
			// by 148 toolbar, and the panel becomes 40 by 148.
			m_ToolBar.Location = new Point(0, 0);
			m_ToolBar.Rows = m_ToolBar.Buttons.Count;
			m_ToolBar.Columns = 1;
			m_ToolBar.Size = new System.Drawing.Size(37, m_ToolBar.Buttons.Count * 37);
			// Setting Size can raise OnResize again, which calls back here; the second pass
			// computes the same size, so the recursion stops.
			Size = new Size(Width, m_ToolBar.Height);
		}
	

		/// <summary>
		/// Any outside change to the height is undone, because the height is always reset to fit
		/// the button column.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			SetToolBarSize ();
		}

		// EventHandler Class
		public class AnnButtonEventArgs : System.EventArgs
		{
			public AnnButtonEventArgs()
			{
			}
		}
		// Event Handlers
		public delegate void BtnEventhandler(object sender, AnnButtonEventArgs e);
	}
	
}
// END
