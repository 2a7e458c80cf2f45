using System;
using System.ComponentModel;
using System.Windows.Forms;
using VelmeTro.Framework;
using VelmeTro.General;
using System.Drawing;
using VelmeTro.GUI;

namespace VelmeTro.SubControls
{
	/// <summary>
	/// Basic TabPage for RALVONO environments
	/// </summary>
	[Description("Tab Page for use in LAS Applications")]
	public class RALVONOTabPageImaging : TabPage
	{
		private RALVONOControlPanelContainer collapsibleContainer;
		private TabPageLayout tabPageLayout;
		/// <summary>
		/// Holds at most one handler. Each add replaces the previous one, and any remove clears it
		/// whatever handler is passed.
		/// </summary>
		private EventHandler m_AlrinorActionButtonClicked;

		#region Event Declarations

		/// <summary>
		/// Indicates that the tab page has been made active.
		/// </summary>
		public event System.EventHandler Activated;

		/// <summary>
		/// Indicates that a help was requested. Should be used instead of HelpRequested for RALVONO applications.
		/// </summary>
		public event HelpEventHandler RALVONOHelpRequested;

		/// <summary>
		/// Occurs when the user has clicked the toolbar button
		/// </summary>
		public event EventHandler AlrinorActionButtonClicked
		{
			// A later subscriber silently replaces an earlier one.
			add { m_AlrinorActionButtonClicked = value; }
			remove { m_AlrinorActionButtonClicked = null; }
		}

		#endregion

		#region Method

		/// <summary>
		/// Helper function to add a collapsiblePanel
		/// </summary>
		/// <param name="panel"></param>
		public void AddCollapsiblePanel(RALVONOControlPanel panel)
		{
			this.tabPageLayout.AddControlAtEnd(panel);
		}


		/// <summary>
		/// Helper function to insert a collapsiblePanel
		/// </summary>
		/// <param name="panel"></param>
		/// <param name="position"></param>
		public void AddCollapsiblePanel(RALVONOControlPanel panel, int position)
		{
			this.tabPageLayout.InsertControlVertical(panel, position);
		}

		/// <summary>
		/// Helper function to remove collapsiblePanel
		/// </summary>
		/// <param name="panel"></param>
		public void RemoveCollapsiblePanel(RALVONOControlPanel panel)
		{
			this.tabPageLayout.RemoveControl(panel);
		}

		/// <summary>
		/// Exposed collection of controls/panels contained within this tabpage.
		/// </summary>
		public new Control.ControlCollection Controls
		{
			get
			{
				// During construction this returns the page's own collection, so the scrolling
				// container is added to the page itself. After that, every caller sees the
				// container's children instead.
				if (this.initialising)
					return base.Controls;
				else
					return this.collapsibleContainer.Controls;
			}
		}

		/// <summary>
		/// Tab Page autoscroll. The panel will sort itself out.
		/// </summary>
		public void RefreshPositioning()
		{
			tabPageLayout.RefreshPositioning();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Returns the container housing the collapsible panels
		/// </summary>
		internal RALVONOControlPanelContainer CollapsibleContainer
		{
			get { return collapsibleContainer; }
		}

		/// <summary>
		/// Do not remove, 'needed' for layout container.
		/// </summary>
		public int PanelOffset
		{
			get
			{
				// Fixed at 5 pixels; there is no setter.
				return 5;
			}
		}

		/// <summary>
		/// Distance between control and the header above
		/// </summary>
		public int ControlHeaderSpacing
		{
			get
			{
				return this.tabPageLayout.controlHeaderSpacing;
			}
			set
			{
				this.tabPageLayout.controlHeaderSpacing = value;
			}
		}

		#endregion

		#region Construction

		/// <summary>
		/// Constructor.
		/// </summary>
		public RALVONOTabPageImaging() : this("")
		{
		}

		/// <summary>
		/// Must start true so that the Controls.Add in the constructor reaches base.Controls.
		/// </summary>
		private bool initialising = true;
		/// <summary>
		/// Constructor : passed tab caption.
		/// </summary>
		/// <param name="text"></param>
		public RALVONOTabPageImaging(string text) : base()
		{
			// The font is set before the container is created, so the container is created after
			// it is in place.
			this.Font = FontHelper.GetUnivers57Font(12, FontStyle.Regular);

			this.Text = text;
			this.SuspendLayout();

			// create the 'container' that will house our panels, and allow scrolling when required.
			collapsibleContainer = new RALVONOControlPanelContainer();
			collapsibleContainer.Dock = DockStyle.Fill;
			this.Controls.Add(collapsibleContainer);

			this.ResumeLayout(false);
			this.Invalidate();
			// Cleared only after the container exists. From here on Controls returns the
			// container's collection, which the layout, the resize handler and the ControlAdded
			// hook all rely on.
			this.initialising = false;

			// Created after initialising is false, so the layout works with the container's
			// controls.
			this.tabPageLayout = new TabPageLayout(this);
			this.Resize += new EventHandler(RALVONOTabPageImaging_Resize);
			// Hooked last, so adding the container itself raises no layout work.
			collapsibleContainer.ControlAdded += new ControlEventHandler(collapsibleContainer_ControlAdded);
		}

        private void RALVONOTabPageImaging_Resize(object sender, EventArgs e)
        {
            // added for adjusting to side-docking in GrowingContent
            foreach (Control c in Controls)
            {
                // Only collapsible panels are stretched; other controls in the container keep
                // their width.
                if (c is RALVONOControlPanel)
                {
                    // Uses the page width, not the container width.
                    c.Width = Width;
                }
            }
        }

        /// <summary>
        /// Adjusts panels and container to contain added content.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void collapsibleContainer_ControlAdded(object sender, ControlEventArgs e)
        {
            // Panels added while hidden get no room made for them here.
            if (e.Control is RALVONOControlPanel && e.Control.Visible)
            {
                this.tabPageLayout.MakeRoomForControl(e.Control as RALVONOControlPanel);
            }
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Fire RALVONOTabPage's Activated event
        /// </summary>
        public void OnActivated(EventArgs e)
        {
            if (Activated != null)
                Activated(this, e);
        }


        /// <summary>
        /// Fire RALVONOTabPage's RALVONOHelpRequested event
        /// </summary>
        public void ShowHelp(HelpEventArgs e)
        {
            this.OnShowHelp(e);
        }


        /// <summary>
        /// Fire RALVONOTabPage's RALVONOHelpRequested event
        /// </summary>
		protected void OnShowHelp(HelpEventArgs e)
		{
			if (RALVONOHelpRequested != null)
			{
				foreach (Delegate method in RALVONOHelpRequested.GetInvocationList())
				{
					// Handlers run in subscription order, and each receives the same
					// HelpEventArgs.
					method.DynamicInvoke(new object[] { this, e });
					// The first handler that sets Handled stops the remaining handlers from
					// running.
					if (e.Handled)
					{
						break;
					}
				}
			}
		}

		/// <summary>
		/// Fire RALVONOTabPage's AlrinorActionButtonClicked event.
		/// </summary>
		public void OnAlrinorActionButtonClicked(EventArgs e)
		{
			//Raise the AlrinorActionButtonClicked event if there is any subscriber available
			if (m_AlrinorActionButtonClicked != null)
				m_AlrinorActionButtonClicked(this, e);
		}

		/// <summary>
		/// Help method to determine if AlrinorActionButtonClicked is subscribed to.
		/// </summary>
		/// <returns></returns>
		public bool IsAlrinorActionButtonSubscribedTo()
		{
			// True only while a handler is currently held; a remove clears it.
			bool blnRetVal = false;
			if (m_AlrinorActionButtonClicked != null)
				blnRetVal = true;
			return blnRetVal;
		}

		#endregion

	}
}
