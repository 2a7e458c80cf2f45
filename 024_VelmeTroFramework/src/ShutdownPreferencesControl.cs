/*
 * Hosts one tab page holding a panel with a single checkbox; the tab page is exposed so it can be
 * placed in another container, and AdjustCameraSettingsEnabled reads and writes the checkbox.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;

namespace VelmeTro.Framework
{
    public class ShutdownPreferencesControl : Form
    {
        private IContainer components;

        private TabControl tabControl;

        private TabPage shutdownTabPage;

        private RALVONOControlPanel shutdownSetupPanel;

        private RALVONOCheckBox adjustCameraSettingsCheckBox;

        public ShutdownPreferencesControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads and writes the checkbox directly, with no separately stored state.
        /// </summary>
        public bool AdjustCameraSettingsEnabled
        {
            get
            {
                return adjustCameraSettingsCheckBox.Checked;
            }
            set
            {
                adjustCameraSettingsCheckBox.Checked = value;
            }
        }

        public TabPage ShutdownSettingsTabPage
        {
            get
            {
                return shutdownTabPage;
            }
        }

/// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the panel and the checkbox share one background colour, and the panel
        /// starts extended.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShutdownPreferencesControl));
            this.tabControl = new System.Windows.Forms.TabControl();
            this.shutdownTabPage = new System.Windows.Forms.TabPage();
            this.shutdownSetupPanel = new global::VelmeTro.GUI.RALVONOControlPanel();
            this.adjustCameraSettingsCheckBox = new global::VelmeTro.GUI.RALVONOCheckBox();
            this.tabControl.SuspendLayout();
            this.shutdownTabPage.SuspendLayout();
            this.shutdownSetupPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.shutdownTabPage);
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            // 
            // shutdownTabPage
            // 
            this.shutdownTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.shutdownTabPage.Controls.Add(this.shutdownSetupPanel);
            resources.ApplyResources(this.shutdownTabPage, "shutdownTabPage");
            this.shutdownTabPage.Name = "shutdownTabPage";
            // 
            // shutdownSetupPanel
            // 
            this.shutdownSetupPanel.Animation = true;
            this.shutdownSetupPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211))))
            , ((int)(((byte)(204)))));
            this.shutdownSetupPanel.CaptionAsLink = false;
            this.shutdownSetupPanel.CaptionLine = true;
            this.shutdownSetupPanel.Controls.Add(this.adjustCameraSettingsCheckBox);
            this.shutdownSetupPanel.CornerType = global::VelmeTro.GUI.RoundedCorner.TopLeftTopRight;
            this.shutdownSetupPanel.ExtendedHeight = 277;
            this.shutdownSetupPanel.Floating = false;
            this.shutdownSetupPanel.FloatingState = false;
            resources.ApplyResources(this.shutdownSetupPanel, "shutdownSetupPanel");
            this.shutdownSetupPanel.HelpIcon = false;
            this.shutdownSetupPanel.RALVONOContextMenu = null;
            this.shutdownSetupPanel.MdiParent = null;
            this.shutdownSetupPanel.Name = "shutdownSetupPanel";
            this.shutdownSetupPanel.Opacity = 0D;
            this.shutdownSetupPanel.Owner = null;
            this.shutdownSetupPanel.PanelState = global::VelmeTro.GUI.ControlPanelState.Extended;
            this.shutdownSetupPanel.PanelStyle = global::VelmeTro.GUI.ControlPanelStyle.Section;
            this.shutdownSetupPanel.ShowInTaskbar = false;
            this.shutdownSetupPanel.Steps = 3;
            this.shutdownSetupPanel.TopMost = false;
            this.shutdownSetupPanel.UseBackColor = false;
            // 
            // adjustCameraSettingsCheckBox
            // 
            this.adjustCameraSettingsCheckBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))
            ), ((int)(((byte)(204)))));
            resources.ApplyResources(this.adjustCameraSettingsCheckBox, "adjustCameraSettingsCheckBox");
            this.adjustCameraSettingsCheckBox.ForeColor = System.Drawing.Color.Black;
            this.adjustCameraSettingsCheckBox.RALVONOContextMenu = null;
            this.adjustCameraSettingsCheckBox.Name = "adjustCameraSettingsCheckBox";
            this.adjustCameraSettingsCheckBox.UseVisualStyleBackColor = false;
            // 
            // ShutdownPreferencesControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl);
            this.Name = "ShutdownPreferencesControl";
            this.tabControl.ResumeLayout(false);
            this.shutdownTabPage.ResumeLayout(false);
            this.shutdownSetupPanel.ResumeLayout(false);
            this.shutdownSetupPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
