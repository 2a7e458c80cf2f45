/*
 * Compact captioned panel that hosts a microscope control, 120 pixels wide and 26 pixels taller
 * than it, with the control centred horizontally 26 pixels from the top. Activate, Deactivate and
 * EnableControl are passed on to the hosted control when it is set, and add-to-favorites requests
 * are re-raised with the panel as sender.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI; 
using VelmeTro.General;


namespace VelmeTro.Framework
{
	/// <summary>
	/// Summary description for MicBasicControlGUIContainerSimpleClass.
	/// </summary>
	public class MicBasicControlGUIContainerSimpleClass : RALVONOControlPanel
	{
		protected VelmeTro.Framework.MicBasicControlGUI.MicBasicControlNewGUIClass _theMicCtrl;
		
		/// <summary>
		/// micctrl must not be null, because Initialize reads its size before any null check
		/// applies.
		/// </summary>
		public MicBasicControlGUIContainerSimpleClass(string sCaption, VelmeTro.Framework.MicBasicControlGUI.MicBasicControlNewGUIClass micctrl) : base()
		{
		  	_theMicCtrl = micctrl;
			this.Text = sCaption;
			Initialize();	
		}

        public void Activate ()
        {
            if(_theMicCtrl != null)
                    _theMicCtrl.Activate();
	   	}
	   	
        public void Deactivate()
	   	{
			if(_theMicCtrl != null)
                    _theMicCtrl.Deactivate();	
		}
		
		public void EnableControl(bool bState)
		{
			if(_theMicCtrl != null)
                    _theMicCtrl.EnableControl(bState);
		}

		public event System.EventHandler OnAddToFavorites;

		public void HandleAddToFavorites(object sender, EventArgs ea)
		{
		    	// The original sender is replaced by this panel so listeners can tell which
		    	// container asked.
		    	if (OnAddToFavorites != null)
		        	OnAddToFavorites (this,null);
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

		protected void Initialize()
		{
			// Adapt the size of the container to the size of the compact microscope control
			int iWidth = 0;
			int iLeftOffset = 0;

            this.Size = new Size(120, _theMicCtrl.Height + 26);
            _theMicCtrl.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);

            iWidth      = _theMicCtrl.Width;
            // Example: a control 100 wide gives (120-100)/2 = 10; a control 140 wide gives -10, so
            // it overhangs both sides.
            iLeftOffset = (Width - iWidth) / 2;
            _theMicCtrl.Location = new Point(iLeftOffset, 26);
			this.Controls.Add(_theMicCtrl);
            		
		}
	}
}
