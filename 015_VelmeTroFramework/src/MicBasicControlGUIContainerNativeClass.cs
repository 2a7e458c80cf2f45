using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI; 
using VelmeTro.General;


namespace VelmeTro.Framework
{
	/// <summary>
	/// Summary description for MicBasicControlGUIContainerNativeClass.
	/// </summary>
	public class MicBasicControlGUIContainerNativeClass : RALVONOControlPanel
	{
        protected System.Windows.Forms.Control _theCtrl;
		
		/// <summary>
		/// ctrl must not be null, because Initialize reads its size.
		/// </summary>
		public MicBasicControlGUIContainerNativeClass(string sCaption, System.Windows.Forms.Control ctrl) : base()
		{
		  	_theCtrl = ctrl;
			this.Text = sCaption;
			Initialize();
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			CloseBtnBox.Location = new System.Drawing.Point(17, 17);
            CloseBtnBox.Name = "CloseBtnBox";
			this.Font = VelmeTro.General.FontHelper.GetUnivers57Font(9, FontStyle.Bold);
		}
		#endregion

        public System.Windows.Forms.Control MainControl
        {
            get { return _theCtrl; }
        }                
    
        public event System.EventHandler OnHardwareConfigurationChanged;
	
		/// <summary>
		/// The property is write-only. Any assigned value raises OnHardwareConfigurationChanged.
		/// </summary>
		public bool ConfigurationChanged
		{
		    set
		    {
				if(OnHardwareConfigurationChanged != null)
			    	OnHardwareConfigurationChanged(this,null);
		    }
		}

		protected void Initialize()
		{
				
			// Adapt the size of the container to the size of the controlor form	
			int iLeftOffset = 0;

			// The container is 10 wider and 30 taller than the control, giving a 5 margin on each
			// side and 25 above. Example: a 300x200 control gives a 310x230 container with the
			// control at (5,25).
			this.Size = new Size(_theCtrl.Width + 10,  _theCtrl.Height + 30);
            _theCtrl.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);

            iLeftOffset = (Width - _theCtrl.Width) / 2;
            _theCtrl.Location = new Point(iLeftOffset, 25);
			this.Controls.Add(_theCtrl);
            		
		}

	}
}
