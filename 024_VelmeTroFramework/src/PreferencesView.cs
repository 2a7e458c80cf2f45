using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace VelmeTro.Framework
{
	/// <summary>
	/// The Preferences plug-in. Other plug-ins create it by name and add their preference pages to
	/// it; Activate puts "Preferences..." into the Options menu, which shows all added pages in one
	/// dialog. Each page's OK handler is hooked to OKButtonClick, raised when the dialog closes with
	/// OK; Cancel raises CancelButtonClick. PreferencesAboutToBeShown is raised before the dialog
	/// opens, so the owners can load the current values into their pages.
	/// </summary>
	public class PreferencesView : BaseView
	{
		public event EventHandler PreferencesAboutToBeShown;
		public event EventHandler OKButtonClick;
		public event EventHandler CancelButtonClick;

		private readonly ResourceManager _resourceManager;
		private readonly List<TabPage> _pages = new List<TabPage>();
		private IMagnificationPreferencesView _magnificationView;
		private ToolStripMenuItem _menuItem;

		public PreferencesView()
		{
			csName = typeof(PreferencesView).Name;
			_resourceManager = new ResourceManager("VelmeTro.Framework.PreferencesViewStrings", Assembly.GetExecutingAssembly());
		}

		/// <summary>
		/// The magnification page added with AddMagnificationPage, or null.
		/// </summary>
		public IMagnificationPreferencesView MagnificationPreferencesView
		{
			get { return _magnificationView; }
		}

		public void AddTabPage(TabPage page, EventHandler okHandler)
		{
			if (!_pages.Contains(page))
			{
				_pages.Add(page);
			}
			OKButtonClick += okHandler;
		}

		public void RemoveTabPage(TabPage page, EventHandler okHandler)
		{
			_pages.Remove(page);
			OKButtonClick -= okHandler;
		}

		public void AddMagnificationPage(IMagnificationPreferencesView view, EventHandler okHandler)
		{
			_magnificationView = view;
			AddTabPage(view.MagnificationTabPage, okHandler);
		}

		public void RemoveMagnificationPage(IMagnificationPreferencesView view, EventHandler okHandler)
		{
			RemoveTabPage(view.MagnificationTabPage, okHandler);
			if (_magnificationView == view)
			{
				_magnificationView = null;
			}
		}

		public override void Activate()
		{
			if (_menuItem == null)
			{
				_menuItem = new ToolStripMenuItem(_resourceManager.GetString("MenuEntry"), null, OnPreferencesMenuItemClick);
				theFramework.GUIManager.OptionsMenu.DropDownItems.Add(_menuItem);
			}
		}

		public override void Deactivate()
		{
			if (_menuItem != null)
			{
				theFramework.GUIManager.OptionsMenu.DropDownItems.Remove(_menuItem);
				_menuItem.Dispose();
				_menuItem = null;
			}
		}

		private void OnPreferencesMenuItemClick(object sender, EventArgs e)
		{
			if (PreferencesAboutToBeShown != null)
			{
				PreferencesAboutToBeShown(this, EventArgs.Empty);
			}

			// Shown modeless: while it is open the user places the calibration distance line on the
			// live viewer (the live annotation disables its own panel meanwhile).
			Form dialog = new Form();
			{
				TabControl tabControl = new TabControl();
				tabControl.Dock = DockStyle.Fill;

				Button okButton = new Button();
				okButton.Text = _resourceManager.GetString("OK");
				okButton.DialogResult = DialogResult.OK;
				Button cancelButton = new Button();
				cancelButton.Text = _resourceManager.GetString("Cancel");
				cancelButton.DialogResult = DialogResult.Cancel;
				FlowLayoutPanel buttons = new FlowLayoutPanel();
				buttons.FlowDirection = FlowDirection.RightToLeft;
				buttons.Dock = DockStyle.Bottom;
				buttons.Height = okButton.Height + 12;
				buttons.Controls.Add(cancelButton);
				buttons.Controls.Add(okButton);

				dialog.Text = _resourceManager.GetString("Title");
				dialog.ClientSize = new System.Drawing.Size(520, 440);
				dialog.StartPosition = FormStartPosition.CenterParent;
				dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
				dialog.MinimizeBox = false;
				dialog.MaximizeBox = false;
				dialog.ShowInTaskbar = false;
				dialog.AcceptButton = okButton;
				dialog.CancelButton = cancelButton;
				dialog.Controls.Add(tabControl);
				dialog.Controls.Add(buttons);

				okButton.Click += delegate { dialog.Close(); };
				cancelButton.Click += delegate { dialog.Close(); };
				dialog.FormClosing += delegate
				{
					// The pages belong to their owners: take them out before the dialog is disposed.
					tabControl.TabPages.Clear();
					((ToolStripItem)sender).Enabled = true;

					EventHandler handler = (dialog.DialogResult == DialogResult.OK) ? OKButtonClick : CancelButtonClick;
					if (handler != null)
					{
						handler(this, EventArgs.Empty);
					}
				};

				((ToolStripItem)sender).Enabled = false;
				dialog.Show(theFramework.GUIManager.GetMainForm());
				// The pages go in once the dialog has its window: a page that already has one (shown
				// before) is only placed into a tab control whose window exists, else it stays hidden.
				tabControl.TabPages.AddRange(_pages.ToArray());
			}
		}
	}
}
