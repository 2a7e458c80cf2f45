/*
 * Captioned panel that hosts a microscope control, fixed at 250 pixels wide and 30 pixels taller
 * than the hosted control, with the control centred horizontally 25 pixels from the top. Activate,
 * Deactivate and EnableControl are forwarded to the hosted control when it is set. A separate
 * internal control receives only the host location. Layout changes recompute the same geometry and
 * raise OnInternalLayoutChanged, and the favorites and configuration events are re-raised with
 * this panel as the sender.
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
	/// Summary description for MicBasicControlGUIContainerDoubleClass.
	/// </summary>
	public class MicBasicControlGUIContainerDoubleClass : RALVONOControlPanel
	{
        /// <summary>
        /// Set only through InternalMicControl; it is distinct from _theMicCtrl and only receives
        /// the host location.
        /// </summary>
        private VelmeTro.Framework.MicBasicControlGUI.MicBasicControlNewGUIClass _InternalControl=null;
		protected VelmeTro.Framework.MicBasicControlGUI.MicBasicControlNewGUIClass _theMicCtrl;
		
		
		/// <summary>
		/// micctrl must not be null, since Initialize reads its size. The font is set after layout
		/// because Initialize sizes from the control, not from text.
		/// </summary>
		public MicBasicControlGUIContainerDoubleClass(string sCaption, VelmeTro.Framework.MicBasicControlGUI.MicBasicControlNewGUIClass micctrl)
		{
		  	_theMicCtrl = micctrl;
			this.Text = sCaption;
			Initialize();
			this.Font = VelmeTro.General.FontHelper.GetUnivers57Font(9, FontStyle.Regular);
				
		}

		public VelmeTro.Framework.MicBasicControlGUI.MicBasicControlNewGUIClass InternalMicControl
		{
			get
			{
				return _InternalControl;	
			}

			set
			{
				_InternalControl = value;	
			}
		}
	
		public void SetHostLocation(System.Drawing.Point ptLocation)
		{
			if(_InternalControl != null)
			{
				_InternalControl.HostLocation = ptLocation;		
			}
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

		/// <summary>
		/// Takes a string rather than EventArgs, so it is meant for a delegate carrying the new
		/// caption text.
		/// </summary>
		public void OnUpdateCaption(object sender, string sCaptionText)
		{
			this.Text = sCaptionText;	
		}
		public event System.EventHandler OnAddToFavorites;

		public void HandleAddToFavorites(object sender, EventArgs ea)
		{
		    	if (OnAddToFavorites != null)
		        	OnAddToFavorites (this,null);
		}

		public event System.EventHandler OnHardwareConfigurationChanged;
		
		public event System.EventHandler OnInternalLayoutChanged;
		
		/// <summary>
		/// Write-only trigger: assigning any value, true or false, raises
		/// OnHardwareConfigurationChanged.
		/// </summary>
		public bool ConfigurationChanged
		{
		    	set
		    	{
				if(OnHardwareConfigurationChanged != null)
			    		OnHardwareConfigurationChanged(this,null);
		    	}
		}

		public void HandleInternalControlLayoutChanged(object sender, EventArgs ea)
		{
			int iWidth = 0;
			int iLeftOffset = 0;
			// Adapt the size of the container to the size of the compact microscope control
			if(_theMicCtrl != null)
			{
				// Example: a control 200 wide and 100 high gives a 250x130 panel and a left offset
				// of (250-200)/2 = 25.
				this.Size = new Size(250,  _theMicCtrl.Height + 30);
                _theMicCtrl.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);

                iWidth      = _theMicCtrl.Width;
                iLeftOffset = (Width - iWidth) / 2;
                _theMicCtrl.Location = new Point(iLeftOffset, 25);
                // Repaints before the owner is notified, so listeners see the final layout.
                this.Refresh();

				if(OnInternalLayoutChanged != null)
					OnInternalLayoutChanged( this, null);
			}				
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
		}
		#endregion

		protected void Initialize()
		{
			// Adapt the size of the container to the size of the compact microscope control
			int iWidth = 0;
			int iLeftOffset = 0;

			// Same geometry as HandleInternalControlLayoutChanged, except that the control is also
			// added here; a control wider than 250 gets a negative offset.
			this.Size = new Size(250,  _theMicCtrl.Height + 30);
            _theMicCtrl.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);

            iWidth      = _theMicCtrl.Width;
            iLeftOffset = (Width - iWidth) / 2;
            _theMicCtrl.Location = new Point(iLeftOffset, 25);
			this.Controls.Add(_theMicCtrl);
            		
		}

	}
}
