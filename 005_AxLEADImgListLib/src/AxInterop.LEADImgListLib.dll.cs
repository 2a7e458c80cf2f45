/*
 * Turns calls arriving through the LEADImgListLib._LEADImgListEvents interface into .NET events
 * raised on an AxLEADImgList control. The multicaster is built around its owning control and has
 * one public virtual method per event. Each method packs its arguments into a small holder object,
 * or a new blank System.EventArgs when there are none. It then passes that object to the matching
 * Raise method on the owner, with the owner itself as sender. The holder classes are plain records
 * with public fields set by their constructors, and the delegates at the end give handler
 * signatures pairing an object sender with each holder type.
 */
namespace AxLEADImgListLib { // namespace AxLEADImgListLib.

   /// <summary>
   /// Carries the item index reported for a selection; the value is passed through unchanged, so
   /// any range or base is whatever the caller supplied.
   /// </summary>
   public class _LEADImgListEvents_ItemSelectedEvent { public _LEADImgListEvents_ItemSelectedEvent(int nIndex) {this.nIndex = nIndex;} public int nIndex; }

   /// <summary>
   /// Key code and shift state are kept as the short values received, with no translation into .NET
   /// key types.
   /// </summary>
   public class _LEADImgListEvents_KeyDownEvent { public _LEADImgListEvents_KeyDownEvent(short keyCode, short shift) {this.keyCode = keyCode;this.shift = shift;} public short keyCode; public short shift; }

   public class _LEADImgListEvents_KeyPressEvent { public _LEADImgListEvents_KeyPressEvent(short keyAscii) {this.keyAscii = keyAscii;} public short keyAscii; }

   public class _LEADImgListEvents_KeyUpEvent { public _LEADImgListEvents_KeyUpEvent(short keyCode, short shift) {this.keyCode = keyCode;this.shift = shift;} public short keyCode; public short shift; }

   /// <summary>
   /// Pointer position arrives here as float x and y, while the drag events further down take int
   /// coordinates, so handlers shared across both must convert.
   /// </summary>
   public class _LEADImgListEvents_MouseMoveEvent { public _LEADImgListEvents_MouseMoveEvent(short button, short shift, float x, float y) {this.button = button;this.shift = shift;this.x = x;this.y = y;} public short button; public short shift; public float x; public float y; }

   public class _LEADImgListEvents_MouseDownEvent { public _LEADImgListEvents_MouseDownEvent(short button, short shift, float x, float y) {this.button = button;this.shift = shift;this.x = x;this.y = y;} public short button; public short shift; public float x; public float y; }

   public class _LEADImgListEvents_MouseUpEvent { public _LEADImgListEvents_MouseUpEvent(short button, short shift, float x, float y) {this.button = button;this.shift = shift;this.x = x;this.y = y;} public short button; public short shift; public float x; public float y; }

   public class _LEADImgListEvents_ItemUnSelectedEvent { public _LEADImgListEvents_ItemUnSelectedEvent(int nIndex) {this.nIndex = nIndex;} public int nIndex; }

   /// <summary>
   /// Holds two rectangles as left, top, right and bottom floats, one for the item and one for its
   /// background, plus an int device-context handle, all copied straight from the arguments.
   /// </summary>
   public class _LEADImgListEvents_OwnerDrawItemEvent { public _LEADImgListEvents_OwnerDrawItemEvent(int nIndex, int hDC, float itemLeft, float itemTop, float itemRight, float itemBottom, float itemBackLeft, float itemBackTop, float itemBackRight, float itemBackBottom) {this.nIndex = nIndex;this.hDC = hDC;this.itemLeft = itemLeft;this.itemTop = itemTop;this.itemRight = itemRight;this.itemBottom = itemBottom;this.itemBackLeft = itemBackLeft;this.itemBackTop = itemBackTop;this.itemBackRight = itemBackRight;this.itemBackBottom = itemBackBottom;} public int nIndex; public int hDC; public float itemLeft; public float itemTop; public float itemRight; public float itemBottom; public float itemBackLeft; public float itemBackTop; public float itemBackRight; public float itemBackBottom; }

   /// <summary>
   /// Pairs an operation code with a value; their meanings are not interpreted here.
   /// </summary>
   public class _LEADImgListEvents_DBStatusEvent { public _LEADImgListEvents_DBStatusEvent(short nOperation, int lValue) {this.nOperation = nOperation;this.lValue = lValue;} public short nOperation; public int lValue; }

   /// <summary>
   /// The dropped name is stored as given, including null if that is what arrives.
   /// </summary>
   public class _LEADImgListEvents_OLEDropFileEvent { public _LEADImgListEvents_OLEDropFileEvent(string pszName) {this.pszName = pszName;} public string pszName; }

	/// <summary>
	/// With ClassInterfaceType.None no class interface is generated, so COM callers reach this
	/// object only through the interfaces it implements.
	/// </summary>
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class AxLEADImgListEventMulticaster : LEADImgListLib._LEADImgListEvents {
		/// <summary>
		/// Owner whose Raise methods receive every event; it is set once in the constructor and not
		/// checked, so a null owner makes each event method throw NullReferenceException when
		/// called.
		/// </summary>
		AxLEADImgList parent;
		public AxLEADImgListEventMulticaster(AxLEADImgList parent) {
			this.parent = parent;
		}


		/// <summary>
		/// Each call allocates a fresh holder, so handlers never share state between events; edits
		/// a handler makes to its public fields are not read back after the Raise call returns.
		/// </summary>
		public virtual void ItemSelected(int nIndex) {
			_LEADImgListEvents_ItemSelectedEvent e = 
				new _LEADImgListEvents_ItemSelectedEvent(nIndex);

			parent.RaiseOnItemSelected(parent, e);
		}

		/// <summary>
		/// Events without data still create a new EventArgs per call and pass the owner, not the
		/// multicaster, as sender.
		/// </summary>
		public virtual void Resize() {
			System.EventArgs e = new System.EventArgs();

			parent.RaiseOnResizeEvent(parent, e);
		}

		public virtual void Click() {
			System.EventArgs e = new System.EventArgs();

			parent.RaiseOnClickEvent(parent, e);
		}

		public virtual void DblClick() {
			System.EventArgs e = new System.EventArgs();

			parent.RaiseOnDblClick(parent, e);
		}

		public virtual void KeyDown(short keyCode, short shift) {
			_LEADImgListEvents_KeyDownEvent e = 
				new _LEADImgListEvents_KeyDownEvent(keyCode, shift);

			parent.RaiseOnKeyDownEvent(parent, e);
		}

		public virtual void KeyPress(short keyAscii) {
			_LEADImgListEvents_KeyPressEvent e = 
				new _LEADImgListEvents_KeyPressEvent(keyAscii);

			parent.RaiseOnKeyPressEvent(parent, e);
		}

		public virtual void KeyUp(short keyCode, short shift) {
			_LEADImgListEvents_KeyUpEvent e = 
				new _LEADImgListEvents_KeyUpEvent(keyCode, shift);

			parent.RaiseOnKeyUpEvent(parent, e);
		}

		public virtual void MouseMove(short button, short shift, float x, float y) {
			_LEADImgListEvents_MouseMoveEvent e = 
				new _LEADImgListEvents_MouseMoveEvent(button, shift, x, y);

			parent.RaiseOnMouseMoveEvent(parent, e);
		}

		public virtual void MouseDown(short button, short shift, float x, float y) {
			_LEADImgListEvents_MouseDownEvent e = 
				new _LEADImgListEvents_MouseDownEvent(button, shift, x, y);

			parent.RaiseOnMouseDownEvent(parent, e);
		}

		public virtual void MouseUp(short button, short shift, float x, float y) {
			_LEADImgListEvents_MouseUpEvent e = 
				new _LEADImgListEvents_MouseUpEvent(button, shift, x, y);

			parent.RaiseOnMouseUpEvent(parent, e);
		}

		public virtual void Scroll() {
			System.EventArgs e = new System.EventArgs();

			parent.RaiseOnScroll(parent, e);
		}

		public virtual void ItemUnSelected(int nIndex) {
			_LEADImgListEvents_ItemUnSelectedEvent e = 
				new _LEADImgListEvents_ItemUnSelectedEvent(nIndex);

			parent.RaiseOnItemUnSelected(parent, e);
		}

		/// <summary>
		/// All ten arguments are copied in order into the holder, so reordering the constructor
		/// parameters would silently swap rectangle edges without any compile error, since they are
		/// all floats after hDC.
		/// </summary>
		public virtual void OwnerDrawItem(int nIndex, int hDC, float itemLeft, float itemTop, float itemRight, float itemBottom, float itemBackLeft, float itemBackTop, float itemBackRight, float itemBackBottom) {
			_LEADImgListEvents_OwnerDrawItemEvent e = 
				new _LEADImgListEvents_OwnerDrawItemEvent(nIndex, hDC, itemLeft, itemTop, itemRight, itemBottom, itemBackLeft, itemBackTop, itemBackRight, itemBackBottom);

			parent.RaiseOnOwnerDrawItem(parent, e);
		}

		public virtual void DBStatus(short nOperation, int lValue) {
			_LEADImgListEvents_DBStatusEvent e = 
				new _LEADImgListEvents_DBStatusEvent(nOperation, lValue);

			parent.RaiseOnDBStatus(parent, e);
		}

		/// <summary>
		/// The name is forwarded without checks, so null or empty values reach handlers unchanged.
		/// </summary>
		public virtual void OLEDropFile(string pszName) {
			_LEADImgListEvents_OLEDropFileEvent e = 
				new _LEADImgListEvents_OLEDropFileEvent(pszName);

			parent.RaiseOnOLEDropFile(parent, e);
		}

		/// <summary>
		/// Drag start, completion and drag-over use int coordinates, unlike the float pair on the
		/// mouse events, and each builds its own holder type before raising.
		/// </summary>
		public virtual void OLEStartDrag(short button, short shift, int x, int y) {
			_LEADImgListEvents_OLEStartDragEvent e = 
				new _LEADImgListEvents_OLEStartDragEvent(button, shift, x, y);

			parent.RaiseOnOLEStartDrag(parent, e);
		}

		public virtual void OLECompleteDrag(short button, short shift, int x, int y) {
			_LEADImgListEvents_OLECompleteDragEvent e = 
				new _LEADImgListEvents_OLECompleteDragEvent(button, shift, x, y);

			parent.RaiseOnOLECompleteDrag(parent, e);
		}

		public virtual void OLEDragOver(short button, short shift, int x, int y) {
			_LEADImgListEvents_OLEDragOverEvent e = 
				new _LEADImgListEvents_OLEDragOverEvent(button, shift, x, y);

			parent.RaiseOnOLEDragOver(parent, e);
		}

		/// <summary>
		/// Takes no arguments, so like Resize, Click, DblClick and Scroll it raises with an empty
		/// EventArgs.
		/// </summary>
		public virtual void OLEGiveFeedback() {
			System.EventArgs e = new System.EventArgs();

			parent.RaiseOnOLEGiveFeedback(parent, e);
		}
	}

   /// <summary>
   /// Handler signatures for events that carry data; each takes the sender as object, which the
   /// multicaster always sets to the owning control.
   /// </summary>
   public delegate void _LEADImgListEvents_DBStatusEventHandler(object sender, _LEADImgListEvents_DBStatusEvent e);
   public delegate void _LEADImgListEvents_ItemSelectedEventHandler(object sender, _LEADImgListEvents_ItemSelectedEvent e);
   public delegate void _LEADImgListEvents_ItemUnSelectedEventHandler(object sender, _LEADImgListEvents_ItemUnSelectedEvent e);
   public delegate void _LEADImgListEvents_KeyDownEventHandler(object sender, _LEADImgListEvents_KeyDownEvent e);
   public delegate void _LEADImgListEvents_KeyPressEventHandler(object sender, _LEADImgListEvents_KeyPressEvent e);
   public delegate void _LEADImgListEvents_KeyUpEventHandler(object sender, _LEADImgListEvents_KeyUpEvent e);
   public delegate void _LEADImgListEvents_MouseDownEventHandler(object sender, _LEADImgListEvents_MouseDownEvent e);
   public delegate void _LEADImgListEvents_MouseMoveEventHandler(object sender, _LEADImgListEvents_MouseMoveEvent e);
   public delegate void _LEADImgListEvents_MouseUpEventHandler(object sender, _LEADImgListEvents_MouseUpEvent e);
   public delegate void _LEADImgListEvents_OLECompleteDragEventHandler(object sender, _LEADImgListEvents_OLECompleteDragEvent e);
   public delegate void _LEADImgListEvents_OLEDragOverEventHandler(object sender, _LEADImgListEvents_OLEDragOverEvent e);
   public delegate void _LEADImgListEvents_OLEDropFileEventHandler(object sender, _LEADImgListEvents_OLEDropFileEvent e);
   public delegate void _LEADImgListEvents_OLEStartDragEventHandler(object sender, _LEADImgListEvents_OLEStartDragEvent e);
   public delegate void _LEADImgListEvents_OwnerDrawItemEventHandler(object sender, _LEADImgListEvents_OwnerDrawItemEvent e);

} // namespace AxLEADImgListLib.
