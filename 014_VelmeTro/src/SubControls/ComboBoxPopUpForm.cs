/*
 * Shows a borderless, topmost drop-down window holding a ComboListBox that copies the items and
 * binding settings of a given list box. The constructor must call InitializeComponent before
 * touching m_ListBox. It then sizes the form and clips it to a region rounded only at the bottom
 * corners. Hovering moves the list selection, and releasing the mouse raises SelectionChanged with
 * the item's text and index before closing the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.General;

using VelmeTro.Delegates;

using VelmeTro.GUI;

using VelmeTro.Win32;
using System.ComponentModel;

namespace VelmeTro.SubControls
{
	/// <summary>
	/// Summary description for ComboBoxPopUpForm.
	/// </summary>
	[ToolboxItem(false)]
	public class ComboBoxPopUpForm : Form
	{
		//
		#region Fields

		#region Private
		#region Components
		private System.ComponentModel.IContainer components;
		#endregion

		private Control parent;
		private ComboListBox m_ListBox;
		private int m_DropDownWidth;
		#endregion
		#endregion
		
		#region Events
		public event ComboSelectionChangedEventHandler SelectionChanged;
		#endregion
		//
		public ComboBoxPopUpForm(Control parent,
			                     int visibleItems,
			                     string selectedText,
			                     int dropDownWidth,
								 RALVONOListBox listbox,
								 int nRadius) : base () {
			//
			// the dropdown control
			this.parent = parent;
			//
			m_DropDownWidth = dropDownWidth;
			// initialisation
			InitializeComponent();

			// copy the listbox items
			m_ListBox.Items.AddRange(listbox.Items);

			// copy the listbox properties
			m_ListBox.DataSource = listbox.DataSource;
			m_ListBox.DisplayMember = listbox.DisplayMember;
			m_ListBox.ValueMember = listbox.ValueMember;
			//
			m_ListBox.VisibleItems = visibleItems;
            m_ListBox.ComboRadius = nRadius;

			// fonts and cursors
            m_ListBox.Font = FontHelper.GetUnivers57Font(8, FontStyle.Regular);
			m_ListBox.Cursor = Cursors.Hand;
			//
			Width = m_DropDownWidth;
			// Width and Height are set before the region is built, since the region is derived
			// from ClientRectangle.
			Height = m_ListBox.Height;
			//
			int index = m_ListBox.FindStringExact(selectedText);
			if (index > -1)
				m_ListBox.SelectedIndex = index;
			//
            Region r = Regions.RegionOfSpecialRoundedRect(this.ClientRectangle, new Size(nRadius, nRadius), RoundedCorner.Bottom);
			Graphics g = this.CreateGraphics();
			// After SetWindowRgn succeeds, the system owns the region handle returned by GetHrgn.
			WindowsAPI.SetWindowRgn(this.Handle, r.GetHrgn(g), true);
			g.Dispose();
			//
			BackColor = RALVONOColor.SignalGray;
		}
		//
		#region Methods

		#region Protected

		/// <summary>
		/// Clean up any resources being used
		/// </summary>
		protected override void Dispose(bool disposing)  {
			if(disposing) {
				Hide();
				Visible = false;
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Private

		#region Events
		private void m_ListBox_MouseMove(object sender, MouseEventArgs e) {
			//
			int index = m_ListBox.IndexFromPoint(e.X, e.Y);
			// change selection only if a different item is highlighted
			if(m_ListBox.SelectedIndex != index) {
				int nOldSelIndex = m_ListBox.SelectedIndex;
				m_ListBox.SelectedIndex = index;
				// optimization, invalidate only old sel. item
				if(nOldSelIndex != -1) {
					// Only the previously selected item's rectangle is invalidated and repainted
					// immediately, rather than the whole list.
					m_ListBox.Invalidate(m_ListBox.GetItemRectangle(nOldSelIndex), true);
					m_ListBox.Update();
				}
			}
		}

		private void m_ListBox_MouseUp(object sender, MouseEventArgs e) {
			OnSelectionChanged();
			Close();
		}
		
		private void ComboBoxPopUpForm_Resize(object sender, EventArgs e) {
			// Pins the form width to the constructor's dropDownWidth whenever a resize changes it.
			if(Width != m_DropDownWidth)
				Width = m_DropDownWidth;
		}

		/// <summary>
		/// Nothing is raised when no item is selected, so a release over empty space just closes
		/// the form.
		/// </summary>
		private void OnSelectionChanged() {
			//
			if( m_ListBox.SelectedItem != null ) {
				// create
				ComboSelChangedEventArgs c = new ComboSelChangedEventArgs(m_ListBox.Text, m_ListBox.SelectedIndex);
				// call delegate
				if( SelectionChanged != null) {
						SelectionChanged(this, c);
				}
			}
		}
		#endregion

		#region Init
		private void InitializeComponent()
		{
			// listbox widget
			m_ListBox = new ComboListBox();
			//
			SuspendLayout();
			//
			// m_ListBox
			//
			m_ListBox.ColumnWidth = 0;
			m_ListBox.ComboRadius = 18;
			m_ListBox.Dock = DockStyle.Fill;
			m_ListBox.ItemHeight = 18;
			m_ListBox.Location = new Point(0, 0);
			m_ListBox.MultiColumn = false;
			m_ListBox.Name = "m_ListBox";
			m_ListBox.SelectedIndex = -1;
			m_ListBox.SelectedItem = null;
			m_ListBox.SelectedValue = null;
			m_ListBox.SelectionMode = SelectionMode.One;
			m_ListBox.Size = new Size(192, 92);
			m_ListBox.Sorted = false;
			m_ListBox.TabIndex = 0;
			m_ListBox.Text = "comboListBox1";
			m_ListBox.TopIndex = 0;
			m_ListBox.ValueMember = "";
			m_ListBox.VisibleItems = 5;
			//
			// event handlers
			m_ListBox.InternalMouseUp +=new MouseEventHandler(m_ListBox_MouseUp);
			m_ListBox.InternalMouseMove +=new MouseEventHandler(m_ListBox_MouseMove);
			//
			// ComboBoxPopUpForm
			//
			AutoScaleBaseSize = new Size(5, 13);
			BackColor = SystemColors.Control;
			ClientSize = new Size(192, 120);
			ControlBox = false;
			Controls.Add(m_ListBox);
			FormBorderStyle = FormBorderStyle.None;
			Name = "ComboBoxPopUpForm";
			ShowInTaskbar = false;
			TopMost = true;
			//
			// event handler
			Resize +=new EventHandler(ComboBoxPopUpForm_Resize);
			//
			ResumeLayout(false);
		}
		#endregion
		#endregion
		#endregion
		#region Properties

		#region Public

		public object SelectedItem {
			get { return m_ListBox.SelectedItem; }
		}
		public int SelectedIndex {
			get { return m_ListBox.SelectedIndex; }
			set { m_ListBox.SetSelected(value, true); }
		}
		/// <summary>
		/// Returns the control passed to the constructor, not the form's own Control.Parent, which
		/// this property hides.
		/// </summary>
		public Control Parent {
			get { return parent; }
		}
		#endregion
		#endregion
	}
}
