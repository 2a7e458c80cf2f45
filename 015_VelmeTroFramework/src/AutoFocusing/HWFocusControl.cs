/*
 * A user control holding a panel with two radio buttons that choose between local and global
 * focus. Only the local button's CheckedChanged is wired. That handler writes the global button's
 * state into the HardwareAutoFocusSetup behind Setup, then raises SetupChanged with an
 * AutoFocusSetupEventArgs wrapping that setup. Assigning Setup pushes its GlobalFocus back into
 * both buttons.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using VelmeTro.GUI;


namespace VelmeTro.Framework.AutoFocusing
{
    /// <summary>
    /// Control panel for selecting local or global auto focus.
    /// </summary>
    public class HWFocusControl : UserControl, ILMSPanelHost
    {
        private RALVONOControlPanel m_panel;
        private RALVONORadioButton m_local;
        private RALVONORadioButton m_global;
        /// <summary>
        /// Created on first read of Setup when none was assigned, so Setup never returns null.
        /// </summary>
        private HardwareAutoFocusSetup m_setup;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;

        /// <summary>
        /// Constructor
        /// </summary>
        public HWFocusControl()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(HWFocusControl));
            this.m_panel = new VelmeTro.GUI.RALVONOControlPanel();
            this.m_local = new VelmeTro.GUI.RALVONORadioButton();
            this.m_global = new VelmeTro.GUI.RALVONORadioButton();
            this.m_panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panel
            // 
            this.m_panel.AccessibleDescription = resources.GetString("m_panel.AccessibleDescription");
            this.m_panel.AccessibleName = resources.GetString("m_panel.AccessibleName");
            this.m_panel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_panel.Anchor")));
            this.m_panel.Animation = true;
            this.m_panel.AutoScroll = ((bool)(resources.GetObject("m_panel.AutoScroll")));
            this.m_panel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_panel.AutoScrollMargin")));
            this.m_panel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_panel.AutoScrollMinSize")));
            this.m_panel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.m_panel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_panel.BackgroundImage")));
            this.m_panel.CaptionLine = true;
            this.m_panel.Controls.Add(this.m_local);
            this.m_panel.Controls.Add(this.m_global);
            this.m_panel.CornerType = VelmeTro.GUI.RoundedCorner.UpperLeftOnly;
            this.m_panel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_panel.Dock")));
            this.m_panel.Enabled = ((bool)(resources.GetObject("m_panel.Enabled")));
            this.m_panel.ExtendedHeight = 98;
            this.m_panel.Floating = false;
            this.m_panel.FloatingState = false;
            this.m_panel.Font = ((System.Drawing.Font)(resources.GetObject("m_panel.Font")));
            this.m_panel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_panel.ImeMode")));
            this.m_panel.RALVONOContextMenu = null;
            this.m_panel.Location = ((System.Drawing.Point)(resources.GetObject("m_panel.Location")));
            this.m_panel.MdiParent = null;
            this.m_panel.Name = "m_panel";
            this.m_panel.PanelState = VelmeTro.GUI.ControlPanelState.Expanded;
            this.m_panel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Normal;
            this.m_panel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_panel.RightToLeft")));
            this.m_panel.ShowInTaskbar = false;
            this.m_panel.Size = ((System.Drawing.Size)(resources.GetObject("m_panel.Size")));
            this.m_panel.Steps = 3;
            this.m_panel.TabIndex = ((int)(resources.GetObject("m_panel.TabIndex")));
            this.m_panel.Text = resources.GetString("m_panel.Text");
            this.m_panel.TopMost = false;
            this.m_panel.Visible = ((bool)(resources.GetObject("m_panel.Visible")));
            // 
            // m_local
            // 
            this.m_local.AccessibleDescription = resources.GetString("m_local.AccessibleDescription");
            this.m_local.AccessibleName = resources.GetString("m_local.AccessibleName");
            this.m_local.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_local.Anchor")));
            this.m_local.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.m_local.Checked = true;
            this.m_local.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_local.Dock")));
            this.m_local.Enabled = ((bool)(resources.GetObject("m_local.Enabled")));
            this.m_local.Font = ((System.Drawing.Font)(resources.GetObject("m_local.Font")));
            this.m_local.ForeColor = System.Drawing.Color.Black;
            this.m_local.Image = ((System.Drawing.Image)(resources.GetObject("m_local.Image")));
            this.m_local.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_local.ImageAlign")));
            this.m_local.ImageIndex = ((int)(resources.GetObject("m_local.ImageIndex")));
            this.m_local.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_local.ImeMode")));
            this.m_local.RALVONOContextMenu = null;
            this.m_local.Location = ((System.Drawing.Point)(resources.GetObject("m_local.Location")));
            this.m_local.Name = "m_local";
            this.m_local.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_local.RightToLeft")));
            this.m_local.Size = ((System.Drawing.Size)(resources.GetObject("m_local.Size")));
            this.m_local.TabIndex = ((int)(resources.GetObject("m_local.TabIndex")));
            this.m_local.TabStop = true;
            this.m_local.Text = resources.GetString("m_local.Text");
            this.m_local.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_local.TextAlign")));
            this.m_local.Visible = ((bool)(resources.GetObject("m_local.Visible")));
            this.m_local.CheckedChanged += new System.EventHandler(this.checkedChanged);
            // 
            // m_global
            // 
            this.m_global.AccessibleDescription = resources.GetString("m_global.AccessibleDescription");
            this.m_global.AccessibleName = resources.GetString("m_global.AccessibleName");
            this.m_global.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_global.Anchor")));
            this.m_global.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.m_global.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_global.Dock")));
            this.m_global.Enabled = ((bool)(resources.GetObject("m_global.Enabled")));
            this.m_global.Font = ((System.Drawing.Font)(resources.GetObject("m_global.Font")));
            this.m_global.ForeColor = System.Drawing.Color.Black;
            this.m_global.Image = ((System.Drawing.Image)(resources.GetObject("m_global.Image")));
            this.m_global.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_global.ImageAlign")));
            this.m_global.ImageIndex = ((int)(resources.GetObject("m_global.ImageIndex")));
            this.m_global.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_global.ImeMode")));
            this.m_global.RALVONOContextMenu = null;
            this.m_global.Location = ((System.Drawing.Point)(resources.GetObject("m_global.Location")));
            this.m_global.Name = "m_global";
            this.m_global.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_global.RightToLeft")));
            this.m_global.Size = ((System.Drawing.Size)(resources.GetObject("m_global.Size")));
            this.m_global.TabIndex = ((int)(resources.GetObject("m_global.TabIndex")));
            this.m_global.Text = resources.GetString("m_global.Text");
            this.m_global.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_global.TextAlign")));
            this.m_global.Visible = ((bool)(resources.GetObject("m_global.Visible")));
            // 
            // HWFocusControl
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.m_panel);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "HWFocusControl";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.m_panel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Access to current AutoFocus setup
        /// </summary>
        public HardwareAutoFocusSetup Setup
        {
            get 
            { 
                if(m_setup == null)
                {
                    m_setup = new HardwareAutoFocusSetup();
                }
                return m_setup;
            }
            set
            {
                // The setup is stored before the buttons change. Any checkedChanged fired by the
                // button updates therefore writes into this new setup, not the previous one. The
                // value must not be null, since its GlobalFocus is read on the next line.
                m_setup = value; 
                m_global.Checked = m_setup.GlobalFocus;
                m_local.Checked = !m_setup.GlobalFocus;
            }
        }

        /// <summary>
        /// Backing delegate for SetupChanged; the explicit add/remove only combine into and remove
        /// from it.
        /// </summary>
        private EventHandler setupChanged;
        /// <summary>
        /// Event handler for SetupChanged
        /// </summary>
        public event EventHandler SetupChanged
        {
            add 
            {
                setupChanged += value;
            }
            remove 
            {
                setupChanged -= value;
            }
        }
        private void OnSetupChanged()
        {
            // With no subscribers the delegate is null, so nothing is raised.
            if (setupChanged != null)
            {
                setupChanged(this, new AutoFocusSetupEventArgs(Setup));
            }
        }

        /// <summary>
        /// Reads m_global rather than the sender. When the local button is unchecked and the global
        /// one checked, GlobalFocus becomes true. Setup creates a default setup if none exists yet.
        /// </summary>
        private void checkedChanged(object sender, EventArgs e)
        {
            Setup.GlobalFocus = m_global.Checked;
            OnSetupChanged();
        }

        #region ILMSPanelHost Members

        /// <summary>
        /// Access to underlying RALVONOControlPanel.
        /// </summary>
        public VelmeTro.GUI.RALVONOControlPanel Panel
        {
            get
            {
                return m_panel;
            }
        }
        /// <summary>
        /// Access to Title for control panel.
        /// </summary>
        public String Title
        {
            get
            {
                // The title comes from the panel's caption text, which is loaded from resources in
                // InitializeComponent.
                return m_panel.Text;
            }
        }
        /// <summary>
        /// Not implemented
        /// </summary>
        public bool IsGuiLocked
        {
            // Reports false, and the setter discards the value.
            get
            {
                return false;
            }
            set
            {
            }
        }

        #endregion
    }
}
