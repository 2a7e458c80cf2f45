/*
 * Hosts an imaging tab control in a filling panel beside a 5-pixel right margin panel, and exposes
 * that tab control to callers. Callers can read or select the active page by its caption text.
 * FindPage searches the tab control's own pages first and, when the Extended flag is set, falls
 * back to the ExtendedPages control.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;

using VelmeTro.GUI;
using VelmeTro.SubControls;
 
namespace VelmeTro.Framework
{
	// base control of the control panel
	public class MainControlPanel : System.Windows.Forms.UserControl
	{
		private RALVONOControlPanelContainer ralvonoCollapsibleContainerLiveView;
		private RALVONOControlPanelContainer ralvonoCollapsibleContainerHidden;
		private RALVONOButton ralvonoButton1;

		/// <summary> 
		/// Die erforderliche Designervariable. 
		/// </summary>
		private System.ComponentModel.Container components = null;

		bool isExtended = false;
		private VelmeTro.GUI.RALVONOPanel ralvonoPanelRightMargin;
		private RALVONOPanel ralvonoPanelTabArea;
		private RALVONOTabControlImaging ralvonoTabControlImaging;
		ExtendedPagesControl extendedPages;

		public MainControlPanel()
		{
			// Dieser Aufruf ist für den Windows Form-Designer erforderlich.
			InitializeComponent();
			// InitializeComponent has created the tab control by now, so it is moved 10 pixels
			// down and made 5 pixels shorter than its designer size.
			TabControl.Top += 10;
			TabControl.Height -= 5;
		}

		private bool isDisposed;
		protected override void Dispose(bool disposing)
		{
			// The flag makes repeated Dispose calls do nothing, including a finalizer run after an
			// explicit Dispose.
			if (!isDisposed)
			{
				if(disposing && components != null) 
					components.Dispose();
				// The tab control is disposed only on the disposing path, so a finalizer run
				// leaves managed objects alone.
				if (disposing)
					TabControl.Dispose();
				base.Dispose(disposing);

				isDisposed = true;
			}
		}
		
		~MainControlPanel()
		{
			Dispose(false);
		}
		#region Designer generated code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.ralvonoButton1 = new VelmeTro.GUI.RALVONOButton();
			this.ralvonoCollapsibleContainerLiveView = new VelmeTro.GUI.RALVONOControlPanelContainer();
			this.ralvonoCollapsibleContainerHidden = new VelmeTro.GUI.RALVONOControlPanelContainer();
			this.ralvonoPanelRightMargin = new VelmeTro.GUI.RALVONOPanel();
			this.ralvonoPanelTabArea = new VelmeTro.GUI.RALVONOPanel();
			this.ralvonoTabControlImaging = new VelmeTro.GUI.RALVONOTabControlImaging();
			this.ralvonoPanelTabArea.SuspendLayout();
			this.SuspendLayout();
			// 
			// ralvonoButton1
			// 
			this.ralvonoButton1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.ralvonoButton1.BackColor = System.Drawing.SystemColors.Control;
			this.ralvonoButton1.FixAlignment = true;
			this.ralvonoButton1.FixButtonSize = VelmeTro.GUI.ButtonSize.Medium;
			this.ralvonoButton1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.ralvonoButton1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.ralvonoButton1.RALVONOContextMenu = null;
			this.ralvonoButton1.Location = new System.Drawing.Point(160, 16);
			this.ralvonoButton1.Name = "ralvonoButton1";
			this.ralvonoButton1.SecondTextLine = "";
			this.ralvonoButton1.Size = new System.Drawing.Size(168, 25);
			this.ralvonoButton1.TabIndex = 0;
			this.ralvonoButton1.Text = "ralvonoButton1";
			this.ralvonoButton1.Valid = false;
			// 
			// ralvonoCollapsibleContainerLiveView
			// 
			this.ralvonoCollapsibleContainerLiveView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ralvonoCollapsibleContainerLiveView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.ralvonoCollapsibleContainerLiveView.Location = new System.Drawing.Point(0, 0);
			this.ralvonoCollapsibleContainerLiveView.Name = "ralvonoCollapsibleContainerLiveView";
			this.ralvonoCollapsibleContainerLiveView.Size = new System.Drawing.Size(352, 407);
			this.ralvonoCollapsibleContainerLiveView.TabIndex = 0;
			// 
			// ralvonoCollapsibleContainerHidden
			// 
			this.ralvonoCollapsibleContainerHidden.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ralvonoCollapsibleContainerHidden.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.ralvonoCollapsibleContainerHidden.Location = new System.Drawing.Point(0, 0);
			this.ralvonoCollapsibleContainerHidden.Name = "ralvonoCollapsibleContainerHidden";
			this.ralvonoCollapsibleContainerHidden.Size = new System.Drawing.Size(352, 407);
			this.ralvonoCollapsibleContainerHidden.TabIndex = 0;
			// 
			// ralvonoPanelRightMargin
			// 
			this.ralvonoPanelRightMargin.Dock = System.Windows.Forms.DockStyle.Right;
			this.ralvonoPanelRightMargin.RALVONOContextMenu = null;
			this.ralvonoPanelRightMargin.Location = new System.Drawing.Point(260, 0);
			this.ralvonoPanelRightMargin.Name = "ralvonoPanelRightMargin";
			this.ralvonoPanelRightMargin.Size = new System.Drawing.Size(5, 582);
			this.ralvonoPanelRightMargin.TabIndex = 0;
			// 
			// ralvonoPanelTabArea
			// 
			this.ralvonoPanelTabArea.Controls.Add(this.ralvonoTabControlImaging);
			this.ralvonoPanelTabArea.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ralvonoPanelTabArea.RALVONOContextMenu = null;
			this.ralvonoPanelTabArea.Location = new System.Drawing.Point(0, 0);
			this.ralvonoPanelTabArea.Name = "ralvonoPanelTabArea";
			this.ralvonoPanelTabArea.Size = new System.Drawing.Size(260, 582);
			this.ralvonoPanelTabArea.TabIndex = 1;
			// 
			// ralvonoTabControlImaging
			// 
			this.ralvonoTabControlImaging.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ralvonoTabControlImaging.ItemSize = new System.Drawing.Size(200, 31);
			this.ralvonoTabControlImaging.RALVONOContextMenu = null;
			this.ralvonoTabControlImaging.Location = new System.Drawing.Point(0, 0);
			this.ralvonoTabControlImaging.Name = "ralvonoTabControlImaging";
			this.ralvonoTabControlImaging.SelectedIndex = 0;
			this.ralvonoTabControlImaging.Size = new System.Drawing.Size(260, 582);
			this.ralvonoTabControlImaging.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.ralvonoTabControlImaging.TabIndex = 0;
			// 
			// MainControlPanel
			// 
			this.Controls.Add(this.ralvonoPanelTabArea);
			this.Controls.Add(this.ralvonoPanelRightMargin);
			this.Name = "MainControlPanel";
			this.Size = new System.Drawing.Size(265, 582);
			this.ralvonoPanelTabArea.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		// Add my properties:
		public bool Extended
		{
			get
			{
				return isExtended;
			}
			set
			{
				isExtended = value;
			}
		}

		public ExtendedPagesControl ExtendedPages
		{
			get
			{
				return extendedPages;
			}
			set
			{
				extendedPages = value;
			}
		}

		public VelmeTro.GUI.RALVONOTabControlImaging TabControl
		{
			get
			{
				return ralvonoTabControlImaging;
			}
		}

		public string ActiveTabPageName
		{
			get
			{
				string activePageName = null;
				// With no active page the getter returns null.
				if (TabControl.ActivePage != null)
					activePageName = TabControl.ActivePage.Text;
				return activePageName;
			}
			set
			{
				// A caption that matches no page leaves the current selection unchanged.
				RALVONOTabPageImaging page = FindPage(value);
				if (page != null)
				{
					TabControl.SelectedTab = page;
				}
			}
		}

		internal RALVONOTabPageImaging FindPage(string textOfPage)
		{
			IEnumerator pageEnum = TabControl.Controls.GetEnumerator();
			pageEnum.Reset();
			bool found = false;
			RALVONOTabPageImaging page = null;

			// Once a page matches, found ends the loop. A non-matching page is reset to null, so a
			// miss returns null.
			while (pageEnum.MoveNext() && !found)
			{
				if (pageEnum.Current is RALVONOTabPageImaging)
				{
					page = (RALVONOTabPageImaging)pageEnum.Current;
					if (page.Text == textOfPage)
					{
						found = true; 
					}
					else
					{
						page = null;
					}
				}
			}

			// Only when nothing matched and Extended is true does the search move to
			// ExtendedPages.
			if (!found && Extended)
				page = ExtendedPages.FindTabPage(textOfPage);

			return page;
		}
	}
}
