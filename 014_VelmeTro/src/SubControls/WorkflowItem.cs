/*
 * Holds the state of one step on the workflow bar: its text, an ID, and the active, disabled and
 * attention flags. Setting the text or any flag refreshes the owning bar when m_Control is set;
 * setting the ID does not. The public regions and the label rectangle hold the item's geometry.
 * m_RegionClick is the area the designer repaints when the item changes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using VelmeTro.GUI;

namespace VelmeTro.SubControls
{
	[ToolboxItem(false)]
	public class WorkflowItem : System.ComponentModel.Component
	{
		private string m_Text;
		private object m_ID;
		private bool m_Active;
		private bool m_Disabled;
		private bool m_Attention;
		/// <summary>
		/// Position exposed read-only through Index; it is written directly, not through a
		/// property.
		/// </summary>
		public int m_Index;
		public bool m_MouseOver;
	
		// Region to describe key segments
		public Region m_RegionTop;
		public Region m_RegionActiveTop;
		public Region m_RegionBottom;
		public Rectangle m_LabelRectangle;
		public System.Drawing.Region m_RegionClick;
		/// <summary>
		/// Owning bar. While it is null, the property setters only store the value and nothing is
		/// redrawn.
		/// </summary>
		internal RALVONOWorkflowBar m_Control;
		private System.ComponentModel.Container components;

		public WorkflowItem()
		{
			InitializeComponent();

			// Text starts empty rather than null; Active keeps its default of false.
			this.m_Text = "";
			this.m_Disabled = false;
			this.m_Attention = false;
		}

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
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		#region Property methods
		[Bindable(true),Category("Item Properties"), Description("Text of the workflow item.")]
		public string Text
		{
			get {return this.m_Text; }
			set 
			{
				this.m_Text = value; 
				if(m_Control!=null)
					this.m_Control.Refresh();
			}
		}

		[Category("Item Properties"), Description("Attention state of the workflow item.")]
		[Bindable(true)]
		public bool Attention
		{
			get {return this.m_Attention; }
			set
			{
				this.m_Attention = value; 
				if(m_Control!=null)
					this.m_Control.Refresh();
			}
		}

		[Category("Item Properties"), Bindable(true), Description("Set the disable state of the workflow item.")]
		public bool Disabled
		{
			get {return this.m_Disabled; }
			set 
			{
				this.m_Disabled = value; 
				if(m_Control!=null)
					this.m_Control.Refresh();
			}
		}

		[Category("Item Properties")]
		[Bindable(true)]
		[Description("ID of the item.")]
		public object ID
		{
			get {return this.m_ID;}
			// Unlike the other setters, this one does not refresh the bar.
			set {m_ID = value;}
		}

		[Category("Item Properties"), Description("Activation state of the item.")]
		[Bindable(true)]
		public bool Active
		{
			get { return this.m_Active; }
			set 
			{
				this.m_Active = value; 
				if(this.m_Control!=null)
                    this.m_Control.Refresh();
			}
		}
		
		public int Index
		{
			get {return this.m_Index;}
		}
		#endregion
	}
}
