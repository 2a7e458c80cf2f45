/*
 * Wraps an ActiveX control as a Windows Forms control, so .NET code can set its properties, call
 * its methods and receive its events. AxHost drives the lifetime. AttachInterfaces stores the COM
 * control's interface in ocx, CreateSink connects an event-sink object built around this wrapper
 * to the control's connection point, and DetachSink closes that connection. Every wrapped property
 * and method except Font reads through ocx and throws InvalidActiveXStateException while ocx is
 * null. The internal RaiseOn methods forward to the public events, and the small classes at the
 * end carry each event's argument values as public fields.
 */
namespace AxSVGControl
{
	/// <summary>
	/// DefaultEvent makes ClickEvent the event a form designer wires up when the control is
	/// double-clicked at design time, and the Clsid attribute names the COM class AxHost
	/// instantiates.
	/// </summary>
	[System.ComponentModel.DefaultEvent("ClickEvent")]
	[System.Windows.Forms.AxHost.ClsidAttribute("{34db0136-be76-11d6-a880-0090275bd48a}")]
	[System.ComponentModel.DesignTimeVisible(true)]
	public class AxSVGParserCtrl : System.Windows.Forms.AxHost
	{
		/// <summary>
		/// Interface of the live COM control, set in AttachInterfaces. While it is null, the
		/// wrapped properties and methods throw InvalidActiveXStateException and Font falls back to
		/// the base value.
		/// </summary>
		private SVGControl._SVGParserCtrl ocx;

		/// <summary>
		/// Sink object passed to the control's connection point in CreateSink, constructed with a
		/// reference to this wrapper.
		/// </summary>
		private AxSVGParserCtrlEventMulticaster eventMulticaster;

		/// <summary>
		/// Handle on the event connection made in CreateSink; DetachSink calls Disconnect on it.
		/// </summary>
		private System.Windows.Forms.AxHost.ConnectionPointCookie cookie;

		/// <summary>
		/// Hidden serialization keeps the designer from writing this property into generated
		/// initialization code. The COM side carries the color as an unsigned OLE color, so the
		/// getter converts with GetColorFromOleColor and the setter with GetOleColorFromColor.
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		[System.Runtime.InteropServices.DispId(1745027084)]
		[System.Runtime.InteropServices.ComAliasName("System.UInt32")]
		public virtual System.Drawing.Color CtlBackColor
		{
			get
			{
				// Same guard in every wrapped member: the exception names the member and whether
				// it was a get, a set or a method call, so an access before the control is
				// attached can be traced to its source.
				if ( (this.ocx == null) )
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CtlBackColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return System.Windows.Forms.AxHost.GetColorFromOleColor(this.ocx.BackColor);
			}
			set
			{
				if ( (this.ocx == null) )
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CtlBackColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.BackColor = System.Windows.Forms.AxHost.GetOleColorFromColor(value);
			}
		}

		/// <summary>
		/// Foreground counterpart of CtlBackColor, with the same OLE color conversion in both
		/// directions and the same null guard.
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		[System.Runtime.InteropServices.ComAliasName("System.UInt32")]
		[System.Runtime.InteropServices.DispId(1745027083)]
		public virtual System.Drawing.Color CtlForeColor
		{
			get
			{
				if ( (this.ocx == null) )
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CtlForeColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return System.Windows.Forms.AxHost.GetColorFromOleColor(this.ocx.ForeColor);
			}
			set
			{
				if ( (this.ocx == null) )
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CtlForeColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.ForeColor = System.Windows.Forms.AxHost.GetOleColorFromColor(value);
			}
		}

		/// <summary>
		/// Reads and writes the COM control's own Enabled flag, kept apart from the Enabled
		/// property inherited from the Forms control.
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		[System.Runtime.InteropServices.DispId(1745027082)]
		public virtual bool CtlEnabled
		{
			get
			{
				if ( (this.ocx == null) )
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CtlEnabled", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.Enabled;
			}
			set
			{
				if ( (this.ocx == null) )
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CtlEnabled", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.Enabled = value;
			}
		}

		/// <summary>
		/// Unlike the other properties, Font never throws when ocx is null: the getter falls back
		/// to base.Font. Browsable(true) keeps it visible in the property grid.
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		[System.Runtime.InteropServices.ComAliasName("stdole.StdFont")]
		[System.Runtime.InteropServices.DispId(-512)]
		[System.ComponentModel.Browsable(true)]
		public override System.Drawing.Font Font
		{
			get
			{
				// PropsValid must also be true before the COM control is asked; otherwise the font
				// held by the base control is returned.
				if ( ((this.ocx != null) 
							&& this.PropsValid()) )
				{
					return System.Windows.Forms.AxHost.GetFontFromIFont(this.ocx.Font);
				}
				return base.Font;
			}
			set
			{
				// Stored on the base control first, so the getter can return this value while ocx
				// is null or PropsValid is false.
				base.Font = value;
				if ( (this.ocx != null) )
				{
					// Sends the font to the COM control as an IFont, cast to the StdFont type its
					// interface takes.
					this.ocx.Font = ((stdole.StdFont)(System.Windows.Forms.AxHost.GetIFontFromFont(value)));
				}
			}
		}

		/// <summary>
		/// Forwarded as a short with no range check in the wrapper, so any value reaches the COM
		/// control as given.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1745027081)]
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		public virtual short BackStyle
		{
			get
			{
				if ( (this.ocx == null) )
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BackStyle", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.BackStyle;
			}
			set
			{
				if ( (this.ocx == null) )
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BackStyle", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.BackStyle = value;
			}
		}

		/// <summary>
		/// Same short pass-through as BackStyle, with no checks beyond the null guard.
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		[System.Runtime.InteropServices.DispId(1745027080)]
		public virtual short BorderStyle
		{
			get
			{
				if ( (this.ocx == null) )
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BorderStyle", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.BorderStyle;
			}
			set
			{
				if ( (this.ocx == null) )
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BorderStyle", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.BorderStyle = value;
			}
		}

		/// <summary>
		/// Typed with the VBRUN OLEDragConstants enum, so callers choose from that enum rather than
		/// from the Forms drag-and-drop types.
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		[System.Runtime.InteropServices.DispId(1745027079)]
		public virtual VBRUN.OLEDragConstants OLEDragMode
		{
			get
			{
				if ( (this.ocx == null) )
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("OLEDragMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.OLEDragMode;
			}
			set
			{
				if ( (this.ocx == null) )
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("OLEDragMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.OLEDragMode = value;
			}
		}

		/// <summary>
		/// Uses the VBRUN OLEDropConstants enum in the same way OLEDragMode uses its enum.
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		[System.Runtime.InteropServices.DispId(1745027078)]
		public virtual VBRUN.OLEDropConstants OLEDropMode
		{
			get
			{
				if ( (this.ocx == null) )
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("OLEDropMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.OLEDropMode;
			}
			set
			{
				if ( (this.ocx == null) )
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("OLEDropMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.OLEDropMode = value;
			}
		}

		/// <summary>
		/// Plain string pass-through. No path or emptiness check happens here.
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		[System.Runtime.InteropServices.DispId(1745027077)]
		public virtual string InitDir
		{
			get
			{
				if ( (this.ocx == null) )
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InitDir", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.InitDir;
			}
			set
			{
				if ( (this.ocx == null) )
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InitDir", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.InitDir = value;
			}
		}

		/// <summary>
		/// Like InitDir, a string read and written directly on the COM control without validation
		/// in the wrapper.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1745027076)]
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		public virtual string DefaultExt
		{
			get
			{
				if ( (this.ocx == null) )
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DefaultExt", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.DefaultExt;
			}
			set
			{
				if ( (this.ocx == null) )
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DefaultExt", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.DefaultExt = value;
			}
		}

		/// <summary>
		/// Boolean read and written directly on the COM control.
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		[System.Runtime.InteropServices.DispId(1745027075)]
		public virtual bool CancelError
		{
			get
			{
				if ( (this.ocx == null) )
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CancelError", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.CancelError;
			}
			set
			{
				if ( (this.ocx == null) )
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CancelError", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.CancelError = value;
			}
		}

		/// <summary>
		/// The three Show flags that follow are boolean pass-throughs, each with the same null
		/// guard.
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		[System.Runtime.InteropServices.DispId(1745027074)]
		public virtual bool ShowTree
		{
			get
			{
				if ( (this.ocx == null) )
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ShowTree", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.ShowTree;
			}
			set
			{
				if ( (this.ocx == null) )
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ShowTree", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.ShowTree = value;
			}
		}

		[System.Runtime.InteropServices.DispId(1745027073)]
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		public virtual bool ShowLabel
		{
			get
			{
				if ( (this.ocx == null) )
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ShowLabel", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.ShowLabel;
			}
			set
			{
				if ( (this.ocx == null) )
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ShowLabel", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.ShowLabel = value;
			}
		}

		[System.Runtime.InteropServices.DispId(1745027072)]
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		public virtual bool ShowBrowseBtn
		{
			get
			{
				if ( (this.ocx == null) )
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ShowBrowseBtn", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.ShowBrowseBtn;
			}
			set
			{
				if ( (this.ocx == null) )
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ShowBrowseBtn", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.ShowBrowseBtn = value;
			}
		}

		/// <summary>
		/// Change and HideEvent carry plain EventArgs with no extra data. RaiseOnChange and
		/// RaiseOnHideEvent invoke them.
		/// </summary>
		public new event System.EventHandler Change;

		public new event System.EventHandler HideEvent;

		/// <summary>
		/// Events that carry data use delegate types named after each event, paired with the
		/// argument classes at the end of this namespace.
		/// </summary>
		public event AxSVGControl.__SVGParserCtrl_HitTestEventHandler HitTest;

		public event AxSVGControl.__SVGParserCtrl_NodeClickEventHandler NodeClick;

		public event AxSVGControl.__SVGParserCtrl_OLEStartDragEventHandler OLEStartDrag;

		public event AxSVGControl.__SVGParserCtrl_OLESetDataEventHandler OLESetData;

		public event AxSVGControl.__SVGParserCtrl_OLEGiveFeedbackEventHandler OLEGiveFeedback;

		public event AxSVGControl.__SVGParserCtrl_OLEDragOverEventHandler OLEDragOver;

		public event AxSVGControl.__SVGParserCtrl_OLEDragDropEventHandler OLEDragDrop;

		public event AxSVGControl.__SVGParserCtrl_OLECompleteDragEventHandler OLECompleteDrag;

		/// <summary>
		/// The Event suffix keeps these apart from the inherited Control events MouseUp, MouseMove,
		/// MouseDown, KeyUp, KeyPress and KeyDown. Those use Forms argument types, while these use
		/// the argument classes below.
		/// </summary>
		public event AxSVGControl.__SVGParserCtrl_MouseUpEventHandler MouseUpEvent;

		public event AxSVGControl.__SVGParserCtrl_MouseMoveEventHandler MouseMoveEvent;

		public event AxSVGControl.__SVGParserCtrl_MouseDownEventHandler MouseDownEvent;

		public event AxSVGControl.__SVGParserCtrl_KeyUpEventHandler KeyUpEvent;

		public event AxSVGControl.__SVGParserCtrl_KeyPressEventHandler KeyPressEvent;

		public event AxSVGControl.__SVGParserCtrl_KeyDownEventHandler KeyDownEvent;

		public event System.EventHandler DblClick;

		/// <summary>
		/// Named apart from the inherited Click event, and set as the class's DefaultEvent.
		/// </summary>
		public event System.EventHandler ClickEvent;

		/// <summary>
		/// Passes the same class id as the Clsid attribute. AxHost uses it to create the COM
		/// control, and ocx is set only once AttachInterfaces has run.
		/// </summary>
		public AxSVGParserCtrl() : 
				base("34db0136-be76-11d6-a880-0090275bd48a")
		{
		}

		/// <summary>
		/// svgFile is passed by reference, so the COM call may leave a different object in the
		/// caller's variable. The bool result comes straight from the control.
		/// </summary>
		public virtual bool ReadSVGFile(string sSVGFileName, ref SVGControl.CSVGFile svgFile)
		{
			if ( (this.ocx == null) )
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ReadSVGFile", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return this.ocx.ReadSVGFile(sSVGFileName, ref svgFile);
		}

		/// <summary>
		/// The file name goes by reference, so after the call the caller's string variable holds
		/// whatever the control left in it.
		/// </summary>
		public virtual void SetSVGFileName(ref string sSVGFile)
		{
			if ( (this.ocx == null) )
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetSVGFileName", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			this.ocx.SetSVGFileName(ref sSVGFile);
		}

		/// <summary>
		/// Starts the COM control's own OLE drag operation and takes no arguments.
		/// </summary>
		public virtual void OLEDrag()
		{
			if ( (this.ocx == null) )
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("OLEDrag", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			this.ocx.OLEDrag();
		}

		/// <summary>
		/// The ref argument lets the control hand an object back through the caller's variable. The
		/// same null guard applies as for the other methods.
		/// </summary>
		public virtual void ShowOpen([System.Runtime.InteropServices.Optional] ref SVGControl.CSVGFile svgFile) {
			if ( (this.ocx == null) )
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ShowOpen", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			this.ocx.ShowOpen(ref svgFile);
		}

		/// <summary>
		/// Calls the COM control's Refresh, not the inherited Control.Refresh that repaints the
		/// host window. The Ctl prefix keeps the two apart.
		/// </summary>
		public virtual void CtlRefresh()
		{
			if ( (this.ocx == null) )
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CtlRefresh", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			this.ocx.Refresh();
		}

		/// <summary>
		/// Builds the multicaster around this wrapper and connects it to the control for the
		/// __SVGParserCtrl event interface. The cookie is kept so DetachSink can disconnect later.
		/// ocx is passed as the event source, so this depends on AttachInterfaces having set it
		/// first.
		/// </summary>
		protected override void CreateSink()
		{
			try
			{
				this.eventMulticaster = new AxSVGControl.AxSVGParserCtrlEventMulticaster(this);
				this.cookie = new System.Windows.Forms.AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(SVGControl.__SVGParserCtrl));
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// Ends the connection made in CreateSink through the saved cookie.
		/// </summary>
		protected override void DetachSink()
		{
			try
			{
				this.cookie.Disconnect();
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// Casts the object returned by GetOcx to the control's interface and stores it. If the
		/// cast throws, ocx is not assigned, and the members that check it throw
		/// InvalidActiveXStateException.
		/// </summary>
		protected override void AttachInterfaces()
		{
			try
			{
				this.ocx = ((SVGControl._SVGParserCtrl)(this.GetOcx()));
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// Each RaiseOn method is internal, so only code in this assembly can fire the public
		/// events. The null check makes the call do nothing when no handler is attached.
		/// </summary>
		internal void RaiseOnChange(object sender, System.EventArgs e)
		{
			if ( (this.Change != null) )
			{
				this.Change(sender, e);
			}
		}

		internal void RaiseOnHideEvent(object sender, System.EventArgs e)
		{
			if ( (this.HideEvent != null) )
			{
				this.HideEvent(sender, e);
			}
		}

		/// <summary>
		/// The argument object is handed to every handler as is, so each handler sees any field
		/// values changed by earlier handlers.
		/// </summary>
		internal void RaiseOnHitTest(object sender, AxSVGControl.__SVGParserCtrl_HitTestEvent e)
		{
			if ( (this.HitTest != null) )
			{
				this.HitTest(sender, e);
			}
		}

		internal void RaiseOnNodeClick(object sender, AxSVGControl.__SVGParserCtrl_NodeClickEvent e)
		{
			if ( (this.NodeClick != null) )
			{
				this.NodeClick(sender, e);
			}
		}

		/// <summary>
		/// Drag-related raise methods follow the same pattern: forward sender and argument object
		/// unchanged, or do nothing with no subscribers.
		/// </summary>
		internal void RaiseOnOLEStartDrag(object sender, AxSVGControl.__SVGParserCtrl_OLEStartDragEvent e)
		{
			if ( (this.OLEStartDrag != null) )
			{
				this.OLEStartDrag(sender, e);
			}
		}

		internal void RaiseOnOLESetData(object sender, AxSVGControl.__SVGParserCtrl_OLESetDataEvent e)
		{
			if ( (this.OLESetData != null) )
			{
				this.OLESetData(sender, e);
			}
		}

		internal void RaiseOnOLEGiveFeedback(object sender, AxSVGControl.__SVGParserCtrl_OLEGiveFeedbackEvent e)
		{
			if ( (this.OLEGiveFeedback != null) )
			{
				this.OLEGiveFeedback(sender, e);
			}
		}

		internal void RaiseOnOLEDragOver(object sender, AxSVGControl.__SVGParserCtrl_OLEDragOverEvent e)
		{
			if ( (this.OLEDragOver != null) )
			{
				this.OLEDragOver(sender, e);
			}
		}

		internal void RaiseOnOLEDragDrop(object sender, AxSVGControl.__SVGParserCtrl_OLEDragDropEvent e)
		{
			if ( (this.OLEDragDrop != null) )
			{
				this.OLEDragDrop(sender, e);
			}
		}

		internal void RaiseOnOLECompleteDrag(object sender, AxSVGControl.__SVGParserCtrl_OLECompleteDragEvent e)
		{
			if ( (this.OLECompleteDrag != null) )
			{
				this.OLECompleteDrag(sender, e);
			}
		}

		/// <summary>
		/// Mouse and key raise methods below forward the COM-style argument classes, not the Forms
		/// MouseEventArgs or KeyEventArgs.
		/// </summary>
		internal void RaiseOnMouseUpEvent(object sender, AxSVGControl.__SVGParserCtrl_MouseUpEvent e)
		{
			if ( (this.MouseUpEvent != null) )
			{
				this.MouseUpEvent(sender, e);
			}
		}

		internal void RaiseOnMouseMoveEvent(object sender, AxSVGControl.__SVGParserCtrl_MouseMoveEvent e)
		{
			if ( (this.MouseMoveEvent != null) )
			{
				this.MouseMoveEvent(sender, e);
			}
		}

		internal void RaiseOnMouseDownEvent(object sender, AxSVGControl.__SVGParserCtrl_MouseDownEvent e)
		{
			if ( (this.MouseDownEvent != null) )
			{
				this.MouseDownEvent(sender, e);
			}
		}

		internal void RaiseOnKeyUpEvent(object sender, AxSVGControl.__SVGParserCtrl_KeyUpEvent e)
		{
			if ( (this.KeyUpEvent != null) )
			{
				this.KeyUpEvent(sender, e);
			}
		}

		internal void RaiseOnKeyPressEvent(object sender, AxSVGControl.__SVGParserCtrl_KeyPressEvent e)
		{
			if ( (this.KeyPressEvent != null) )
			{
				this.KeyPressEvent(sender, e);
			}
		}

		internal void RaiseOnKeyDownEvent(object sender, AxSVGControl.__SVGParserCtrl_KeyDownEvent e)
		{
			if ( (this.KeyDownEvent != null) )
			{
				this.KeyDownEvent(sender, e);
			}
		}

		internal void RaiseOnDblClick(object sender, System.EventArgs e)
		{
			if ( (this.DblClick != null) )
			{
				this.DblClick(sender, e);
			}
		}

		/// <summary>
		/// Fires ClickEvent, the event the designer chooses by default for this control.
		/// </summary>
		internal void RaiseOnClickEvent(object sender, System.EventArgs e)
		{
			if ( (this.ClickEvent != null) )
			{
				this.ClickEvent(sender, e);
			}
		}
	}

	/// <summary>
	/// Holds a position and a short result value for HitTest handlers. All three are public mutable
	/// fields set once by the constructor.
	/// </summary>
	public class __SVGParserCtrl_HitTestEvent
	{
		public float x;

		public float y;

		public short hitResult;

		public __SVGParserCtrl_HitTestEvent(float x, float y, short hitResult)
		{
			this.x = x;
			this.y = y;
			this.hitResult = hitResult;
		}
	}

	/// <summary>
	/// Carries a single MSComctlLib Node for NodeClick handlers.
	/// </summary>
	public class __SVGParserCtrl_NodeClickEvent
	{
		public MSComctlLib.Node node;

		public __SVGParserCtrl_NodeClickEvent(MSComctlLib.Node node)
		{
			this.node = node;
		}
	}

	/// <summary>
	/// Pairs a VBRUN DataObject with an int allowedEffects value for OLEStartDrag handlers.
	/// </summary>
	public class __SVGParserCtrl_OLEStartDragEvent
	{
		public VBRUN.DataObject data;

		public int allowedEffects;

		public __SVGParserCtrl_OLEStartDragEvent(VBRUN.DataObject data, int allowedEffects)
		{
			this.data = data;
			this.allowedEffects = allowedEffects;
		}
	}

	/// <summary>
	/// Holds the data object and a short dataFormat for OLESetData handlers.
	/// </summary>
	public class __SVGParserCtrl_OLESetDataEvent
	{
		public VBRUN.DataObject data;

		public short dataFormat;

		public __SVGParserCtrl_OLESetDataEvent(VBRUN.DataObject data, short dataFormat)
		{
			this.data = data;
			this.dataFormat = dataFormat;
		}
	}

	/// <summary>
	/// Holds an int effect and a defaultCursors flag for OLEGiveFeedback handlers.
	/// </summary>
	public class __SVGParserCtrl_OLEGiveFeedbackEvent
	{
		public int effect;

		public bool defaultCursors;

		public __SVGParserCtrl_OLEGiveFeedbackEvent(int effect, bool defaultCursors)
		{
			this.effect = effect;
			this.defaultCursors = defaultCursors;
		}
	}

	/// <summary>
	/// The largest argument set: data object, effect, button, shift, x, y and a short state, copied
	/// field by field in the constructor.
	/// </summary>
	public class __SVGParserCtrl_OLEDragOverEvent
	{
		public VBRUN.DataObject data;

		public int effect;

		public short button;

		public short shift;

		public float x;

		public float y;

		public short state;

		public __SVGParserCtrl_OLEDragOverEvent(VBRUN.DataObject data, int effect, short button, short shift, float x, float y, short state)
		{
			this.data = data;
			this.effect = effect;
			this.button = button;
			this.shift = shift;
			this.x = x;
			this.y = y;
			this.state = state;
		}
	}

	/// <summary>
	/// Same fields as the drag-over arguments except state.
	/// </summary>
	public class __SVGParserCtrl_OLEDragDropEvent
	{
		public VBRUN.DataObject data;

		public int effect;

		public short button;

		public short shift;

		public float x;

		public float y;

		public __SVGParserCtrl_OLEDragDropEvent(VBRUN.DataObject data, int effect, short button, short shift, float x, float y)
		{
			this.data = data;
			this.effect = effect;
			this.button = button;
			this.shift = shift;
			this.x = x;
			this.y = y;
		}
	}

	/// <summary>
	/// Carries only the final int effect for OLECompleteDrag handlers.
	/// </summary>
	public class __SVGParserCtrl_OLECompleteDragEvent
	{
		public int effect;

		public __SVGParserCtrl_OLECompleteDragEvent(int effect)
		{
			this.effect = effect;
		}
	}

	/// <summary>
	/// Button, shift and position for MouseUpEvent. The MouseMove and MouseDown classes have the
	/// same layout.
	/// </summary>
	public class __SVGParserCtrl_MouseUpEvent
	{
		public short button;

		public short shift;

		public float x;

		public float y;

		public __SVGParserCtrl_MouseUpEvent(short button, short shift, float x, float y)
		{
			this.button = button;
			this.shift = shift;
			this.x = x;
			this.y = y;
		}
	}

	/// <summary>
	/// Same four fields as the mouse-up arguments, used for MouseMoveEvent.
	/// </summary>
	public class __SVGParserCtrl_MouseMoveEvent
	{
		public short button;

		public short shift;

		public float x;

		public float y;

		public __SVGParserCtrl_MouseMoveEvent(short button, short shift, float x, float y)
		{
			this.button = button;
			this.shift = shift;
			this.x = x;
			this.y = y;
		}
	}

	/// <summary>
	/// Same four fields again, used for MouseDownEvent.
	/// </summary>
	public class __SVGParserCtrl_MouseDownEvent
	{
		public short button;

		public short shift;

		public float x;

		public float y;

		public __SVGParserCtrl_MouseDownEvent(short button, short shift, float x, float y)
		{
			this.button = button;
			this.shift = shift;
			this.x = x;
			this.y = y;
		}
	}

	/// <summary>
	/// Key code and shift state as shorts for KeyUpEvent. The KeyDown class has the same shape.
	/// </summary>
	public class __SVGParserCtrl_KeyUpEvent
	{
		public short keyCode;

		public short shift;

		public __SVGParserCtrl_KeyUpEvent(short keyCode, short shift)
		{
			this.keyCode = keyCode;
			this.shift = shift;
		}
	}

	/// <summary>
	/// Carries one short keyAscii value and no shift state, unlike the KeyUp and KeyDown classes.
	/// </summary>
	public class __SVGParserCtrl_KeyPressEvent
	{
		public short keyAscii;

		public __SVGParserCtrl_KeyPressEvent(short keyAscii)
		{
			this.keyAscii = keyAscii;
		}
	}

	/// <summary>
	/// Same keyCode and shift pair as the KeyUp class, used for KeyDownEvent.
	/// </summary>
	public class __SVGParserCtrl_KeyDownEvent
	{
		public short keyCode;

		public short shift;

		public __SVGParserCtrl_KeyDownEvent(short keyCode, short shift)
		{
			this.keyCode = keyCode;
			this.shift = shift;
		}
	}
}
