using System;
using System.Drawing;
using System.Windows.Forms;

namespace VelmeTro.Framework
{
    /// <summary>
    /// The preferences dialog: plugins add their tab pages (with a handler called when OK is pressed);
    /// the dialog is opened from the Options menu.
    /// </summary>
    public class PreferencesView : BaseView
    {
        public PreferencesView()
        {
            csName = "PreferencesView";
        }

        public event EventHandler PreferencesAboutToBeShown;
        public event EventHandler OKButtonClick;
        public event EventHandler CancelButtonClick;

        /// <summary>The magnification page added by the application, if any.</summary>
        public IMagnificationPreferencesView MagnificationPreferencesView { get; private set; }

        public void AddTabPage(TabPage page, EventHandler okHandler)
        {
            tabs.TabPages.Add(page);
            OKButtonClick += okHandler;
        }

        public void RemoveTabPage(TabPage page, EventHandler okHandler)
        {
            tabs.TabPages.Remove(page);
            OKButtonClick -= okHandler;
        }

        public void AddMagnificationPage(IMagnificationPreferencesView view, EventHandler okHandler)
        {
            MagnificationPreferencesView = view;
            AddTabPage(view.MagnificationTabPage, okHandler);
        }

        public void RemoveMagnificationPage(IMagnificationPreferencesView view, EventHandler okHandler)
        {
            RemoveTabPage(view.MagnificationTabPage, okHandler);
            MagnificationPreferencesView = null;
        }

        /// <summary>
        /// Puts "Preferences..." into the Options menu.
        /// </summary>
        public override void Activate()
        {
            if (menuItem == null)
            {
                menuItem = new ToolStripMenuItem("Preferences...", null, OnPreferencesClick);
                theFramework.GUIManager.OptionsMenu.DropDownItems.Add(menuItem);
            }
        }

        public override void Deactivate()
        {
            if (menuItem != null)
            {
                theFramework.GUIManager.OptionsMenu.DropDownItems.Remove(menuItem);
                menuItem.Dispose();
                menuItem = null;
            }
        }

        public override void Destroy()
        {
            Deactivate();
            base.Destroy();
        }

        private void OnPreferencesClick(object sender, EventArgs e)
        {
            if (PreferencesAboutToBeShown != null)
            {
                PreferencesAboutToBeShown(this, EventArgs.Empty);
            }
            using (Form dialog = CreateDialog())
            {
                DialogResult result = dialog.ShowDialog(theFramework.GUIManager.GetMainForm());
                dialog.Controls.Remove(tabs);
                EventHandler handler = result == DialogResult.OK ? OKButtonClick : CancelButtonClick;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        private Form CreateDialog()
        {
            Form dialog = new Form();
            dialog.Text = "Preferences";
            dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
            dialog.StartPosition = FormStartPosition.CenterParent;
            dialog.MaximizeBox = false;
            dialog.MinimizeBox = false;
            dialog.ShowInTaskbar = false;
            dialog.ClientSize = new Size(560, 480);
            tabs.SetBounds(8, 8, 544, 424);
            Button ok = new Button();
            ok.SetBounds(376, 442, 84, 28);
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            Button cancel = new Button();
            cancel.SetBounds(468, 442, 84, 28);
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            dialog.AcceptButton = ok;
            dialog.CancelButton = cancel;
            dialog.Controls.AddRange(new Control[] { tabs, ok, cancel });
            return dialog;
        }

        private readonly TabControl tabs = new TabControl();
        private ToolStripMenuItem menuItem;
    }
}
