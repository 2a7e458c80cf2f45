using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using VelmeTro.GUI;
using VelmeTro.SubControls;

namespace VelmeTro.Framework
{
	/// <summary>
	/// Summary description for ExtendedPagesControl.
	/// </summary>
	public class ExtendedPagesControl : System.Windows.Forms.UserControl
	{
		private VelmeTro.GUI.RALVONOPanel ralvonoPanelTopSpacer;
		/// <summary>
		/// The width of the divider is 5 pixel.
		/// </summary>
		private const int dividerWidth = 5;

		private VelmeTro.GUI.RALVONOPanel ralvonoPanelTabArea;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Gets or sets the height of the spacer panel.
		/// </summary>
		/// <value>The height of the spacer panel.</value>
		internal int SpacerHeight
		{
			get
			{
				return ralvonoPanelTopSpacer.Height;					
			}
			set
			{
				// Because the spacer is docked to the top, changing its height moves the top of
				// the filled tab area.
				ralvonoPanelTopSpacer.Height = value;
			}
		}

		/// <summary>
		/// Insert a new tab page divider in the control
		/// </summary>
		private void InsertTabPageDivider()
		{
			VelmeTro.GUI.RALVONOPanel ralvonoDivider = new VelmeTro.GUI.RALVONOPanel();
			ralvonoPanelTabArea.SuspendLayout();

				this.ralvonoPanelTabArea.Controls.Add(ralvonoDivider);
				// Moving the divider to child index 0 puts it at the front of the docking order.
				// Left-docked controls are laid out from the highest index downward, so the newest
				// control sits furthest right.
				this.ralvonoPanelTabArea.Controls.SetChildIndex(ralvonoDivider, 0);

				ralvonoDivider.Width = dividerWidth;
				ralvonoDivider.Dock = System.Windows.Forms.DockStyle.Left;
			this.ralvonoPanelTabArea.ResumeLayout();
		}


		/// <summary>
		/// Adds the TabPage to a new tab control and then inserts
		/// a new divider panel
		/// </summary>
		/// <param name="tabPage"></param>
		internal void AddTabPage(RALVONOTabPageImaging tabPage)
		{
			// Each page gets its own tab control sized to the page, so the pages line up side by
			// side rather than sharing tabs.
			RALVONOTabControlImaging tabControl = new RALVONOTabControlImaging();

			tabControl.SuspendLayout();

				tabControl.Width = tabPage.Width;
				tabControl.TabPages.Add(tabPage);

				this.ralvonoPanelTabArea.Controls.Add(tabControl);
				this.ralvonoPanelTabArea.Controls.SetChildIndex(tabControl, 0);

				tabControl.Dock = System.Windows.Forms.DockStyle.Left;
			tabControl.ResumeLayout();

			// The divider is added after the tab control, so every tab control is followed by a
			// divider on its right.
			this.InsertTabPageDivider();
		}


		/// <summary>
		/// Find the page with the given title
		/// </summary>
		internal RALVONOTabPageImaging FindTabPage(string pageTitle)
		{
			// Returns the first page whose Text matches exactly and is case-sensitive, or null if
			// none does. Dividers are skipped by the type test.
			RALVONOTabPageImaging page = null;
			
			foreach(Control control in this.ralvonoPanelTabArea.Controls) 
			{
				if(control is RALVONOTabControlImaging)
				{
					RALVONOTabControlImaging controlPage = control as RALVONOTabControlImaging;
					
					if (controlPage != null)
					{
						foreach(RALVONOTabPageImaging pg in controlPage.TabPages)
						{
							if (pg.Text == pageTitle)
							{
								page = pg;
								break;
							}	
						}
						
						if (page != null)
							break;
					}
				}	
			}
			return page;
		}
		public ExtendedPagesControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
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
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ralvonoPanelTopSpacer = new RALVONOPanel();
			ralvonoPanelTabArea = new RALVONOPanel();
			this.SuspendLayout();
			// 
			// ralvonoPanelTopSpacer
			// 
			ralvonoPanelTopSpacer.Dock = DockStyle.Top;
			ralvonoPanelTopSpacer.RALVONOContextMenu = null;
			ralvonoPanelTopSpacer.Location = new Point(0, 0);
			ralvonoPanelTopSpacer.Name = "ralvonoPanelTopSpacer";
			ralvonoPanelTopSpacer.Size = new Size(648, 48);
			ralvonoPanelTopSpacer.TabIndex = 0;
			// 
			// ralvonoPanelTabArea
			// 
			ralvonoPanelTabArea.Dock = DockStyle.Fill;
			ralvonoPanelTabArea.RALVONOContextMenu = null;
			ralvonoPanelTabArea.Location = new Point(0, 48);
			ralvonoPanelTabArea.Name = "ralvonoPanelTabArea";
			ralvonoPanelTabArea.Size = new Size(648, 528);
			ralvonoPanelTabArea.TabIndex = 1;
			// 
			// ExtendedPagesControl
			// 
			this.Controls.Add(ralvonoPanelTabArea);
			this.Controls.Add(ralvonoPanelTopSpacer);
			this.Name = "ExtendedPagesControl";
			this.Size = new System.Drawing.Size(648, 576);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
