/*
 * Hosts a titled panel with a method drop-down, a progress bar and a start button, and exposes
 * them through properties and events so a controller can drive the view. Selecting in the
 * drop-down raises SelectedMethodChanged with the chosen item, and start clicks come straight from
 * the button. Started and Complete move the bar to its ends and switch the panel title between its
 * plain and started forms.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;

using VelmeTro.GUI;

namespace VelmeTro.Framework.AutoFocusing
{
	/// <summary>
	/// The <see cref="AutoFocusControl"/> class is the [default] view-part of the
	/// Auto-Focus plugin. It is a simple panel containing a combo-box to select
	/// auto the AutoFocus method, a progress-bar to show the current progress, a
	/// start/stop button and a title-bar for the panel.
	/// </summary>
	public class AutoFocusControl : UserControl
	{
		private string		m_startedText;
		private string		m_titleText;

		private RALVONOComboBox			m_methods;
		private RALVONOLabel			ralvonoLabel1;
		private RALVONOControlPanel		m_panel;

		private RALVONOButton 			m_start;
		private RALVONOProgressBar		m_progress;

		private System.ComponentModel.Container components = null;

		public AutoFocusControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Reads the same resource set as the designer code, so the base title equals the
			// panel's initial Text and SetTitle can restore it after a run.
			ResourceManager r = new ResourceManager(typeof(AutoFocusControl));
			m_titleText = r.GetString("m_panel.Text");
			m_startedText = r.GetString("m_startedText");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AutoFocusControl));
			this.m_panel = new VelmeTro.GUI.RALVONOControlPanel();
			this.m_progress = new VelmeTro.GUI.RALVONOProgressBar();
			this.m_start = new VelmeTro.GUI.RALVONOButton();
			this.ralvonoLabel1 = new VelmeTro.GUI.RALVONOLabel();
			this.m_methods = new VelmeTro.GUI.RALVONOComboBox();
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
			this.m_panel.BackColor = Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.m_panel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_panel.BackgroundImage")));
			this.m_panel.CaptionLine = true;
			this.m_panel.Controls.Add(this.m_progress);
			this.m_panel.Controls.Add(this.m_start);
			this.m_panel.Controls.Add(this.ralvonoLabel1);
			this.m_panel.Controls.Add(this.m_methods);
			this.m_panel.CornerType = ((VelmeTro.GUI.RoundedCorner)(RoundedCorner.Corner8));
			this.m_panel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_panel.Dock")));
			this.m_panel.Enabled = ((bool)(resources.GetObject("m_panel.Enabled")));
			this.m_panel.ExtendedHeight = 112;
			this.m_panel.Floating = false;
			this.m_panel.FloatingState = false;
			this.m_panel.Font = ((System.Drawing.Font)(resources.GetObject("m_panel.Font")));
			this.m_panel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_panel.ImeMode")));
			this.m_panel.RALVONOContextMenu = null;
			this.m_panel.Location = ((System.Drawing.Point)(resources.GetObject("m_panel.Location")));
			this.m_panel.MdiParent = null;
			this.m_panel.Name = "m_panel";
			this.m_panel.PanelState = VelmeTro.GUI.ControlPanelState.EXTENDED;
			this.m_panel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.ExtendedPanel;
			this.m_panel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_panel.RightToLeft")));
			this.m_panel.ShowInTaskbar = false;
			this.m_panel.Size = ((System.Drawing.Size)(resources.GetObject("m_panel.Size")));
			this.m_panel.Steps = 3;
			this.m_panel.TabIndex = ((int)(resources.GetObject("m_panel.TabIndex")));
			this.m_panel.Text = resources.GetString("m_panel.Text");
			this.m_panel.TopMost = false;
			this.m_panel.Visible = ((bool)(resources.GetObject("m_panel.Visible")));
			// 
			// m_progress
			// 
			this.m_progress.AccessibleDescription = resources.GetString("m_progress.AccessibleDescription");
			this.m_progress.AccessibleName = resources.GetString("m_progress.AccessibleName");
			this.m_progress.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_progress.Anchor")));
			this.m_progress.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_progress.BackgroundImage")));
			this.m_progress.CancelButton = false;
			this.m_progress.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_progress.Dock")));
			this.m_progress.Enabled = ((bool)(resources.GetObject("m_progress.Enabled")));
			this.m_progress.Font = ((System.Drawing.Font)(resources.GetObject("m_progress.Font")));
			this.m_progress.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_progress.ImeMode")));
			this.m_progress.RALVONOContextMenu = null;
			this.m_progress.Location = ((System.Drawing.Point)(resources.GetObject("m_progress.Location")));
			this.m_progress.Maximum = 100;
			this.m_progress.Minimum = 0;
			this.m_progress.Name = "m_progress";
			this.m_progress.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_progress.RightToLeft")));
			this.m_progress.Size = ((System.Drawing.Size)(resources.GetObject("m_progress.Size")));
			this.m_progress.TabIndex = ((int)(resources.GetObject("m_progress.TabIndex")));
			this.m_progress.Text = resources.GetString("m_progress.Text");
			this.m_progress.Visible = ((bool)(resources.GetObject("m_progress.Visible")));
			// 
			// m_start
			// 
			this.m_start.AccessibleDescription = resources.GetString("m_start.AccessibleDescription");
			this.m_start.AccessibleName = resources.GetString("m_start.AccessibleName");
			this.m_start.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_start.Anchor")));
			this.m_start.BackColor = Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.m_start.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_start.Dock")));
			this.m_start.Enabled = ((bool)(resources.GetObject("m_start.Enabled")));
			this.m_start.FixAlignment = true;
			this.m_start.FixButtonSize = VelmeTro.GUI.ButtonSize.FIX_SIZE_2;
			this.m_start.Font = ((System.Drawing.Font)(resources.GetObject("m_start.Font")));
			this.m_start.ForeColor = Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.m_start.Image = ((System.Drawing.Image)(resources.GetObject("m_start.Image")));
			this.m_start.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_start.ImageAlign")));
			this.m_start.ImageIndex = ((int)(resources.GetObject("m_start.ImageIndex")));
			this.m_start.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_start.ImeMode")));
			this.m_start.RALVONOContextMenu = null;
			this.m_start.Location = ((System.Drawing.Point)(resources.GetObject("m_start.Location")));
			this.m_start.Name = "m_start";
			this.m_start.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_start.RightToLeft")));
			this.m_start.SecondTextLine = "";
			this.m_start.Size = ((System.Drawing.Size)(resources.GetObject("m_start.Size")));
			this.m_start.TabIndex = ((int)(resources.GetObject("m_start.TabIndex")));
			this.m_start.Text = resources.GetString("m_start.Text");
			this.m_start.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_start.TextAlign")));
			this.m_start.Valid = false;
			this.m_start.Visible = ((bool)(resources.GetObject("m_start.Visible")));
			// 
			// ralvonoLabel1
			// 
			this.ralvonoLabel1.AccessibleDescription = resources.GetString("ralvonoLabel1.AccessibleDescription");
			this.ralvonoLabel1.AccessibleName = resources.GetString("ralvonoLabel1.AccessibleName");
			this.ralvonoLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ralvonoLabel1.Anchor")));
			this.ralvonoLabel1.AutoSize = ((bool)(resources.GetObject("ralvonoLabel1.AutoSize")));
			this.ralvonoLabel1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ralvonoLabel1.Dock")));
			this.ralvonoLabel1.Enabled = ((bool)(resources.GetObject("ralvonoLabel1.Enabled")));
			this.ralvonoLabel1.Font = ((System.Drawing.Font)(resources.GetObject("ralvonoLabel1.Font")));
			this.ralvonoLabel1.Image = ((System.Drawing.Image)(resources.GetObject("ralvonoLabel1.Image")));
			this.ralvonoLabel1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ralvonoLabel1.ImageAlign")));
			this.ralvonoLabel1.ImageIndex = ((int)(resources.GetObject("ralvonoLabel1.ImageIndex")));
			this.ralvonoLabel1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ralvonoLabel1.ImeMode")));
			this.ralvonoLabel1.RALVONOContextMenu = null;
			this.ralvonoLabel1.Location = ((System.Drawing.Point)(resources.GetObject("ralvonoLabel1.Location")));
			this.ralvonoLabel1.Name = "ralvonoLabel1";
			this.ralvonoLabel1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ralvonoLabel1.RightToLeft")));
			this.ralvonoLabel1.Size = ((System.Drawing.Size)(resources.GetObject("ralvonoLabel1.Size")));
			this.ralvonoLabel1.TabIndex = ((int)(resources.GetObject("ralvonoLabel1.TabIndex")));
			this.ralvonoLabel1.Text = resources.GetString("ralvonoLabel1.Text");
			this.ralvonoLabel1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ralvonoLabel1.TextAlign")));
			this.ralvonoLabel1.Visible = ((bool)(resources.GetObject("ralvonoLabel1.Visible")));
			// 
			// m_methods
			// 
			this.m_methods.AccessibleDescription = resources.GetString("m_methods.AccessibleDescription");
			this.m_methods.AccessibleName = resources.GetString("m_methods.AccessibleName");
			this.m_methods.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_methods.Anchor")));
			this.m_methods.BackColor = Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.m_methods.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_methods.BackgroundImage")));
			this.m_methods.DataSource = null;
			this.m_methods.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_methods.Dock")));
			this.m_methods.Enabled = ((bool)(resources.GetObject("m_methods.Enabled")));
			this.m_methods.Font = ((System.Drawing.Font)(resources.GetObject("m_methods.Font")));
			this.m_methods.ForeColor = Color.White;
			this.m_methods.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_methods.ImeMode")));
			this.m_methods.ItemHeight = 13;
			this.m_methods.RALVONOContextMenu = null;
			this.m_methods.Location = ((System.Drawing.Point)(resources.GetObject("m_methods.Location")));
			this.m_methods.MaxDropDownItem = 6;
			this.m_methods.Name = "m_methods";
			this.m_methods.ReadOnly = true;
			this.m_methods.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_methods.RightToLeft")));
			this.m_methods.SelectedIndex = -1;
			this.m_methods.SelectedItem = null;
			this.m_methods.Size = ((System.Drawing.Size)(resources.GetObject("m_methods.Size")));
			this.m_methods.TabIndex = ((int)(resources.GetObject("m_methods.TabIndex")));
			this.m_methods.Text = resources.GetString("m_methods.Text");
			this.m_methods.Visible = ((bool)(resources.GetObject("m_methods.Visible")));
			this.m_methods.SelectedIndexChanged += new EventHandler(this.methods_SelectedIndexChanged);
			// 
			// AutoFocusControl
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
			this.Name = "AutoFocusControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Load += new System.EventHandler(this.AutoFocusControl_Load);
			this.m_panel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void AutoFocusControl_Load(object sender, System.EventArgs e)
		{
			SetTitle(false);
		}


		/// <summary>
		/// Handlers are attached to the button itself, so they receive the button, not this
		/// control, as sender.
		/// </summary>
		public event System.EventHandler StartClicked
		{
			add
			{
				m_start.Click += value;
			}
			remove
			{
				m_start.Click -= value;
			}
		}

		/// <summary>
		/// Event fired when the method has changed
		/// </summary>
		public event System.EventHandler SelectedMethodChanged;
		
		
		
		public RALVONOControlPanel AFControl
		{
			get 
			{
				return m_panel;
			}
		}
		
		public bool CanStart
		{
			get
			{
				return m_start.Enabled;
			}
			set
			{
				m_start.Enabled = value;
			}
		}

		/// <summary>
		/// The list of known AutoFocusMethod
		/// </summary>
		public IList Methods
		{
			get
			{
				// This is the combo's own item collection, so adding items here fills the
				// drop-down; each item must be an AutoFocusMethod or the cast in
				// OnSelectedMethodChanged throws.
				return m_methods.Items;
			}
		}

		public int SelectedMethodIndex
		{
			get
			{
				return m_methods.SelectedIndex;
			}
			set
			{
				m_methods.SelectedIndex = value;
			}
		}		
		
		public int ProgressMax
		{
			get 
			{
				return m_progress.Maximum;
			}
			set
			{
				m_progress.Maximum = value;
			}
		}
		
		/// <summary>
		/// Wraps instead of stepping past the end: with Maximum 100, a Value of 99 becomes 100 and
		/// the next call resets it to 0.
		/// </summary>
		public void IncrementProgress()
		{
			if (m_progress.Value == m_progress.Maximum)
				m_progress.Value = 0;
			else
				m_progress.Value += 1;
		}
		
		public void Complete()
		{
			m_progress.Value = m_progress.Maximum;
			
			SetTitle(false);
		}
		
		public void Started()
		{
			m_progress.Value = 0;
			
			SetTitle(true);
		}
		
		
		
		#region Private Methods

		private void OnSelectedMethodChanged()
		{
			if (SelectedMethodChanged != null)
				SelectedMethodChanged(this, new MethodEventArgs( (AutoFocusMethod)m_methods.SelectedItem));
		}

		private void methods_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			OnSelectedMethodChanged();
		}

		private void SetTitle(bool started)
		{
			// Joins the two resource strings with one space, e.g. title T and suffix S give "T S".
			if (started)
				AFControl.Text = String.Format(CultureInfo.InvariantCulture, "{0} {1}", TitleText,  StartedText);
			else
				AFControl.Text = TitleText;
		}

		private string TitleText
		{
			get
			{
				return m_titleText;
			}
		}

		private string StartedText
		{
			get
			{
				return m_startedText;
			}
		}
		#endregion
	}
}
