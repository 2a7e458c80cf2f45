using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using VelmeTro.GUI;

namespace VelmeTro.ApplicationWizard
{
	/// <summary>
	/// Summary description for BasePage.
	/// </summary>
	public class BasePage : System.Windows.Forms.UserControl
	{
		protected RALVONOLabel m_Title;
		protected RALVONOLabel m_Description;

		private System.ComponentModel.Container components = null;
		protected int m_stepNumber;
		protected RALVONOWizardControl m_Owner;
		protected StepOverviewItem m_overviewEntry = new StepOverviewItem();
		protected bool m_showInContentsPage = true;
		/// <summary>
		/// New pages start disabled until a caller clears this flag.
		/// </summary>
		protected bool m_disabled = true;
		protected string m_overviewTitle = "";
		protected string m_overviewDescription = "";
		protected string m_stepTitle = "";
		protected string m_nextStep = "";

		public BasePage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The overview entry is built here but never added to this page's Controls. Whoever
			// shows the contents page places it, and these values are only its starting bounds.
			m_overviewEntry.Location = new System.Drawing.Point(48,50);
			m_overviewEntry.Name = "m_overviewEntry";
			m_overviewEntry.Size = new System.Drawing.Size(376, 120);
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
			this.m_Title = new RALVONOLabel();
			this.m_Description = new RALVONOLabel();

			this.SuspendLayout ();

			// 
			// m_Title
			// 			
			this.m_Title.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)); 
			this.m_Title.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F); 
			this.m_Title.RALVONOContextMenu = null;
			this.m_Title.Location = new System.Drawing.Point(11, 8);
			this.m_Title.Name = "m_Title";
			this.m_Title.TabIndex = 0;
			this.m_Title.Text = "Wizard Title :  Step N";
			this.m_Title.Size = new System.Drawing.Size(800, 20);
			
			// 
			// m_Description
			// 
			this.m_Description.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)); 
			this.m_Description.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);			
			this.m_Description.RALVONOContextMenu = null;
			this.m_Description.Location = new System.Drawing.Point(11, 36);
			this.m_Description.Name = "m_Description";
			this.m_Description.TabIndex = 1;
			this.m_Description.Text = "This is the nth step of this wizard here you will...";
			this.m_Description.Size = new System.Drawing.Size(800,24);

			// 
			// BasePage
			//
			this.Controls.Add(this.m_Description);
			this.Controls.Add(this.m_Title);

			this.Name = "BasePage";
			this.Size = new System.Drawing.Size(800, 548);
			this.ResumeLayout(false);		
		}
		#endregion

		/// <summary>
		///  Set/Get Step Number;
		/// </summary>
		public int StepNumber
		{
			set
			{
				m_stepNumber = value;
				// The overview entry numbers steps one lower than the page, so step 1 shows as 0
				// in the contents overview.
				m_overviewEntry.StepNumber = value-1;
			}
			get
			{
				return m_stepNumber;
			}
		}

		/// <summary>
		///  Set/Get Overview Title;
		/// </summary>
		public string OverviewTitle
		{
			set
			{
				// The field and the overview entry are kept in step. Assigning only the field
				// would leave the contents page showing the old text.
				m_overviewTitle = value;
				m_overviewEntry.Title = value; 
			}
			get
			{
				return m_overviewTitle;
			}
		}

		/// <summary>
		///  Set/Get Overview Description
		/// </summary>
		public string OverviewDescription
		{
			set
			{
				m_overviewDescription = value;
				m_overviewEntry.Description = value;
			}
			get
			{
				return m_overviewDescription;
			}
		}

		/// <summary>
		///  Set/Get Overview Image
		/// </summary>
		public System.Drawing.Image OverviewImage
		{
			set
			{
				// No separate field holds the image, so the overview entry is its only store.
				m_overviewEntry.StepImage = value;
			}
			get
			{
				return m_overviewEntry.StepImage;
			}
		}

		/// <summary>
		///  Set/Get Step Title
		/// </summary>
		public string StepTitle
		{
			set
			{
				m_stepTitle = value;
			}
			get
			{
				return m_stepTitle;
			}
		}

		/// <summary>
		///  Set/Get Title
		/// </summary>
		public string Title
		{
			set
			{
				m_Title.Text = value;
			}
			get
			{
				return m_Title.Text;
			}
		}

		/// <summary>
		///  Set/Get Description
		/// </summary>
		public string Description
		{
			set
			{
				m_Description.Text = value;
			}
			get
			{
				return m_Description.Text;
			}
		}

		/// <summary>
		///  Set/Get Contents Page Location
		/// </summary>
		public Point OverViewLocation
		{
			set
			{
				m_overviewEntry.Location = value;
			}
			get
			{
				return m_overviewEntry.Location;
			}
		}

		/// <summary>
		///  Set/Get Contents Object
		/// </summary>
		public StepOverviewItem ContentsEntry
		{
			// Exposes the live entry, so changes made through it also change what this page's
			// overview shows.
			get
			{
				return m_overviewEntry;
			}
		}

		/// <summary>
		///  Set/Get ShowInContentsPage
		/// </summary>
		public bool ShowInContentsPage
		{
			set
			{
				m_showInContentsPage = value;
			}
			get
			{
				return m_showInContentsPage;
			}
		}

		/// <summary>
		///  Get Parent Wizard
		/// </summary>
		public RALVONOWizardControl ParentWizard
		{
			get
			{
				// Assumes the page is hosted one level below the wizard, inside an intermediate
				// container. The cast throws if the grandparent is not a RALVONOWizardControl,
				// and a null grandparent is returned as null.
				if ( this.Parent != null )
					return (RALVONOWizardControl) this.Parent.Parent;
				else
					return null;
			}
		}

		/// <summary>
		///  Step wich sould be displayed by default after this step complete
		/// </summary>
		public string NextStep
		{
			set
			{
				m_nextStep = value;
			}

			get
			{
				return m_nextStep;
			}
		}

		public bool Disabled
		{
			set
			{
				m_disabled = value;
			}
			get
			{
				return m_disabled;
			}
		}

		/// <summary>
		/// Empty hooks for derived steps. The base page performs no work on enter, exit, close or
		/// layout.
		/// </summary>
		public virtual void OnExitStep()
		{
		}

		public virtual void OnShowStep()
		{
		}

		public virtual void OnClosing()
		{
		}

		public virtual void CalculatePositions()
		{
		}

		/// <summary>
		/// Leaving e.Cancel untouched lets the step change go ahead, and the closing handler below
		/// behaves the same way.
		/// </summary>
		public virtual void ConfirmStepChange(Object sender, System.ComponentModel.CancelEventArgs e)
		{  
		}

		public virtual void ConfirmStepClosing(Object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		/// <summary>
		/// Gets or sets the owner wizard control.
		/// </summary>
		/// <value>The owner.</value>
		public RALVONOWizardControl Owner
		{
			get
			{
				return m_Owner;
			}
			set
			{
				m_Owner = value;
			}
		}

	}
}
