/*
 * Base user control for a movable panel on the screen. A left-button drag confines the cursor to
 * the parent's display area and moves the control by the pointer's offset from the press point;
 * releasing the button raises OnCtrlPosChanged. TimerEventProcessor hides the control through
 * Pause when it is neither locked nor hovered and the cursor lies outside it, and Pause raises
 * OnPause first. Lock, UnLock and the toolbar text setter also report to the owner through events
 * with null arguments, and the empty virtual methods are hooks for derived controls.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace VelmeTro.Framework.MicBasicControlGUI
{
	/// <summary>
	/// Summary description for MicBasicControlGUIClass.
	/// </summary>
	public class MicBasicControlGUIClass : System.Windows.Forms.UserControl
	{
		public event System.EventHandler OnPause;
		public event System.EventHandler OnLock;
		public event System.EventHandler OnUnLock;
		public event System.EventHandler OnToolbarTextChanged;
        	public event MouseEventHandler  OnCtrlPosChanged;
		
		/// <summary>
		/// True from a left-button press until the left button is released; OnMouseMove only
		/// repositions the control while it is set.
		/// </summary>
		private bool blnMoving;
		/// <summary>
		/// Cursor clip area saved on a left press so OnMouseUp can put it back after the drag.
		/// </summary>
		private System.Drawing.Rectangle _MouseClipRect;
		private System.ComponentModel.IContainer components;
		private bool m_bToolbarHovered;
		private bool m_bLock;
		private bool m_bRunning;
		private MicControlDockingOrientation m_VMicControlDockingStyle;
		private MicControlDockingOrientation m_HMicControlDockingStyle;
		private System.Windows.Forms.ImageList imageList1;

		/// <summary>
		/// Returned by both sToolbarButtonText and GetToolbarText; writing the field directly skips
		/// OnToolbarTextChanged.
		/// </summary>
		public string m_strToolbarButtonText="?";
		public bool b3DBorder = true;
		/// <summary>
		/// Read when the window handle is created, so changing b3DBorder later takes effect only
		/// when the handle is recreated.
		/// </summary>
		protected override System.Windows.Forms.CreateParams CreateParams
		{
			get
			{
				
				CreateParams cp = base.CreateParams;
				
				if (b3DBorder)
				{
					// Bit 0x200 is cleared from the extended style, and bit 0x00800000 ends up set
					// in Style because the clear is followed by a set.
					cp.ExStyle &= ~0x200;
					cp.Style &= ~0x00800000;
					cp.Style |= 0x00800000;
					
				}
				return cp;
			}
		}
		public bool Running
		{
		    get
		    {
			    return m_bRunning;
		    }
		    set
		    {
			    m_bRunning = value;
		    }
		}


		public string sToolbarButtonText
		{
			get
			{
				return m_strToolbarButtonText;

			}

			set
			{
				m_strToolbarButtonText = value ;
				//fire event for owner of this object to customize toolbar
				if ( OnToolbarTextChanged != null )
				    	OnToolbarTextChanged(this, null );

			}

		}

		public bool bToolbarHovered
		{
		    get
		    {
			    return m_bToolbarHovered;
		    }
		    set
		    {
			    m_bToolbarHovered = value;
		    }
		}
		public bool bLock
		{
		    get
		    {
			    return m_bLock;
		    }
		    set
		    {
			    m_bLock = value;
		    }
		}

        
		/// <summary>
		/// Press point in client coordinates; -1 until the first left press.
		/// </summary>
		private int MouseDownX=-1,MouseDownY=-1;
		public bool IsMoving
		{
		    	get
		    	{
				return blnMoving;
		    	}
		}

		/// <summary>
		/// Both IDs stay -1 until the owner assigns them.
		/// </summary>
		private int m_ToolbarButtonID=-1,m_iDockGroupID=-1;
		public int DockGroupID
		{
		    set
		    {
				m_iDockGroupID=value;
		    }

		    get
		    {
				return m_iDockGroupID;
		    }
		}

		public int ToolbarButtonID
		{
		    set
		    {
				m_ToolbarButtonID = value;
		    }

		    get
		    {
				return  m_ToolbarButtonID ;
		    }
		}

		private bool m_bPause=true;
		public MicComponentBaseClass _theMicComponent;

		private MicControlOrientation m_MicControlOrientation = MicControlOrientation.VERTICAL;
		public MicControlOrientation ControlOrientation
		{
		    get
		    {
		        return m_MicControlOrientation;
		    }
		    set
		    {
		        m_MicControlOrientation = value;
		    }
		}
		private bool m_bCaption = true;
		public MicControlDockingOrientation VMicControlDocking
		{
			get
			{
				return m_VMicControlDockingStyle;
			}
			set
			{
				m_VMicControlDockingStyle = value;
			}
		}

		public MicControlDockingOrientation HMicControlDocking
		{
			get
			{
				return m_HMicControlDockingStyle;
			}
			set
			{
				m_HMicControlDockingStyle = value;
			}
		}

		public bool EnableCaption
		{
			get
			{
				return m_bCaption;
			}
			set
			{
				// ShowCaption runs only on a real change and before the field is updated, so an
				// override still sees the old value in m_bCaption.
				if (value != m_bCaption)
				    ShowCaption(value);
				m_bCaption = value;
			}
		}

		
		/// <summary>
		/// Callback for a timer. Locking the control or flagging the toolbar as hovered stops this
		/// automatic pause.
		/// </summary>
		public void TimerEventProcessor(Object myObject, EventArgs myEventArgs)
        {
			bool blnCursorOverControl;
			Point psMousePosition;
            //only pause if not moved clicked to another on the on-screen-display
            if (!bLock && !bToolbarHovered)
            {
				//check if mouse cursor is over the control then we don't want it to pause
				psMousePosition = Cursor.Position;
				// The client rectangle is converted to screen coordinates because Cursor.Position
				// is in screen coordinates.
				blnCursorOverControl = this.RectangleToScreen(this.ClientRectangle).Contains(psMousePosition);
				if(blnCursorOverControl == false)
					Pause();
            }
                		
		}
	

		public MicBasicControlGUIClass()
		{
			InitializeComponent();
		}


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            		this.components = new System.ComponentModel.Container();
            		this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            		// 
            		// imageList1
            		// 
            		this.imageList1.ImageSize = new System.Drawing.Size(11, 11);
            		this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
            		this.Font = VelmeTro.General.FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			// 
            		// MicBasicControlGUIClass
            		// 
			this.Name = "MicBasicControlGUIClass";
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);


		}
		#endregion
		
		
        
        /// <summary>
        /// The owner is notified before the control is hidden, and the hover flag is cleared so
        /// that a later timer tick can pause it again.
        /// </summary>
        public void Pause()
		{
			//tell the main GUI to pause this control			
			if (OnPause != null)
				OnPause(this,null);

			this.Hide();
			m_bToolbarHovered=false;
		}

		public void Resume ()
		{
			this.Show();	
		}
		public void InitTimer()
		{
		}

		public string GetToolbarText()
		{
			return m_strToolbarButtonText;
		}

        /// <summary>
        /// Copies only these five values; dock IDs, orientation and caption state are left
        /// unchanged.
        /// </summary>
        public void CopyGUIStatus(MicBasicControlGUIClass micControl)
        {
            blnMoving = micControl.blnMoving;
            m_bToolbarHovered = micControl.m_bToolbarHovered;
            m_bPause = micControl.m_bPause;
			m_bLock = micControl.m_bLock;
            ToolbarButtonID =    micControl.ToolbarButtonID;
        	
        }

		public System.Drawing.Image GetPinImage()
		{
			System.Drawing.Image theImage;
			// Index 0 holds the pin image and index 1 the unpin image; the indexer throws if the
			// list has fewer entries.
			theImage = imageList1.Images[0];
			return theImage;
		}

		public System.Drawing.Image GetUnPinImage()
		{
			System.Drawing.Image theImage;
			theImage = imageList1.Images[1];
			return theImage;
		}
		
		/// <summary>
		/// TimerEventProcessor reads bLock, so a locked control is never paused automatically.
		/// </summary>
		public virtual void Lock()
		{
			bLock = true;
			if (OnLock != null)
			    OnLock(this,null);
		}

		public virtual void UnLock()
		{
			bLock = false;
			if (OnUnLock != null)
			    OnUnLock(this,null);
		}
        
		/// <summary>
		/// These virtual methods do nothing or return true in this class; derived controls override
		/// them.
		/// </summary>
		public virtual void AttachToMicroscopeComponent(MicComponentBaseClass miccomp)
		{
		}

		public virtual bool Initialise()
		{
			return true;		
		}

		public virtual void Activate()
		{
		}

		public virtual void Deactivate()
		{
		}

		public virtual void ShowCaption(bool bState)
		{
		}

		public virtual void CopyMicData(MicBasicControlGUIClass micControl)
		{
		}
				
	    	public void OnMouseDown(object sender, MouseEventArgs e)
	    	{
			if(e.Button == MouseButtons.Left)
			{
				 _MouseClipRect = Cursor.Clip;
				 // Keeps the cursor inside the parent's display area while dragging; this requires
				 // Parent to be non-null.
				 Cursor.Clip = this.Parent.RectangleToScreen(this.Parent.DisplayRectangle);
				 
				 blnMoving = true;
				 MouseDownX = e.X;
				 MouseDownY = e.Y;
				 this.Focus();
			}
		}
				
	    	public void OnMouseUp(object sender, MouseEventArgs e)
	    	{
			//release cursor capturing, restore to normal cursor behavior
			Cursor.Clip = _MouseClipRect;
			if (e.Button == MouseButtons.Left)
			{
				blnMoving = false;
                		if (OnCtrlPosChanged != null)
                    			OnCtrlPosChanged(this, e);
			}

		}

	    	public void OnMouseMove(object sender, MouseEventArgs e)
	    	{
			Point ptl;
			
			if (blnMoving)
			{
				//get control location
				ptl = this.Location;

                		Point moveToPoint = new Point();
				// Example: Location (100,50), press at X=10, pointer now at X=15 gives X=105. The
				// pointer's client position follows the moved control, so each event adds only the
				// movement since the previous one.
				moveToPoint.X = ptl.X + (e.X - MouseDownX);
				moveToPoint.Y = this.Location.Y + (e.Y - MouseDownY);

				this.Location = moveToPoint;
				
			}
		}


	}
}
