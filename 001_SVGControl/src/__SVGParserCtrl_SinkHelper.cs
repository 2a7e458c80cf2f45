/*
 * Receives the control's COM events (change, hide, hit test, node click, OLE drag and drop, mouse,
 * key and click) and forwards each to its matching delegate field. Every method checks only its
 * own delegate and does nothing when it is null, so a helper with just one delegate set ignores
 * all other events. Arguments passed by ref reach the handler by reference, so values it changes,
 * such as Effect or KeyAscii, go back to the caller. The constructor starts the cookie at 0 with
 * all delegates null.
 */
using System.Runtime.InteropServices;

namespace SVGControl
{
	[ClassInterface(ClassInterfaceType.None)]
	internal sealed class __SVGParserCtrl_SinkHelper : __SVGParserCtrl
	{
		/// <summary>
		/// Holds a registration cookie; it stays 0 until a value returned by Advise is stored here.
		/// </summary>
		public int m_dwCookie;
        /// <summary>
        /// One delegate per event; a field left null makes the matching event a no-op.
        /// </summary>
        public __SVGParserCtrl_ChangeEventHandler m_ChangeDelegate;
        public __SVGParserCtrl_HideEventHandler m_HideDelegate;
        public __SVGParserCtrl_HitTestEventHandler m_HitTestDelegate;
        public __SVGParserCtrl_NodeClickEventHandler m_NodeClickDelegate;
        public __SVGParserCtrl_OLEStartDragEventHandler m_OLEStartDragDelegate;
        public __SVGParserCtrl_OLESetDataEventHandler m_OLESetDataDelegate;
        public __SVGParserCtrl_OLEGiveFeedbackEventHandler m_OLEGiveFeedbackDelegate;
        public __SVGParserCtrl_OLEDragOverEventHandler m_OLEDragOverDelegate;
        public __SVGParserCtrl_OLEDragDropEventHandler m_OLEDragDropDelegate;
        public __SVGParserCtrl_OLECompleteDragEventHandler m_OLECompleteDragDelegate;
        public __SVGParserCtrl_MouseUpEventHandler m_MouseUpDelegate;
        public __SVGParserCtrl_MouseMoveEventHandler m_MouseMoveDelegate;
        public __SVGParserCtrl_MouseDownEventHandler m_MouseDownDelegate;
        public __SVGParserCtrl_KeyUpEventHandler m_KeyUpDelegate;
        public __SVGParserCtrl_KeyPressEventHandler m_KeyPressDelegate;
        public __SVGParserCtrl_KeyDownEventHandler m_KeyDownDelegate;
        public __SVGParserCtrl_DblClickEventHandler m_DblClickDelegate;
        public __SVGParserCtrl_ClickEventHandler m_ClickDelegate;

		public void Change()
		{
			if ((object) m_ChangeDelegate != null)
			{
				m_ChangeDelegate();
			}
		}

		public void Hide()
		{
			if ((object) m_HideDelegate != null)
			{
				m_HideDelegate();
			}
		}

		/// <summary>
		/// The coordinates and ElementType are passed by ref, so whatever the handler writes into
		/// them goes back to the sender.
		/// </summary>
		public void HitTest(ref float X, ref float Y, ref short ElementType)
		{
			if ((object) m_HitTestDelegate != null)
			{
				m_HitTestDelegate(ref X, ref Y, ref ElementType);
			}
		}

		/// <summary>
		/// The node object is passed through as received, with no ref, so the handler cannot
		/// replace it.
		/// </summary>
		public void NodeClick(MSComctlLib.Node nodClick)
		{
			if ((object) m_NodeClickDelegate != null)
			{
				m_NodeClickDelegate(nodClick);
			}
		}

		/// <summary>
		/// The handler may change Data and AllowedEffects, and those values go back to the caller.
		/// </summary>
		public void OLEStartDrag(ref VBRUN.DataObject Data, ref int AllowedEffects)
		{
			if ((object) m_OLEStartDragDelegate != null)
			{
				m_OLEStartDragDelegate(ref Data, ref AllowedEffects);
			}
		}

		public void OLESetData(ref VBRUN.DataObject Data, ref short DataFormat)
		{
			if ((object) m_OLESetDataDelegate != null)
			{
				m_OLESetDataDelegate(ref Data, ref DataFormat);
			}
		}

		/// <summary>
		/// Effect and DefaultCursors as set by the handler go back to the caller.
		/// </summary>
		public void OLEGiveFeedback(ref int Effect, ref bool DefaultCursors)
		{
			if ((object) m_OLEGiveFeedbackDelegate != null)
			{
				m_OLEGiveFeedbackDelegate(ref Effect, ref DefaultCursors);
			}
		}

		/// <summary>
		/// All seven values, including State, are passed by ref, so any handler changes go back to
		/// the caller.
		/// </summary>
		public void OLEDragOver(ref VBRUN.DataObject Data, ref int Effect, ref short Button, ref short Shift, ref float X, ref float Y, ref short State)
		{
			if ((object) m_OLEDragOverDelegate != null)
			{
				m_OLEDragOverDelegate(ref Data, ref Effect, ref Button, ref Shift, ref X, ref Y, ref State);
			}
		}

		public void OLEDragDrop(ref VBRUN.DataObject Data, ref int Effect, ref short Button, ref short Shift, ref float X, ref float Y)
		{
			if ((object) m_OLEDragDropDelegate != null)
			{
				m_OLEDragDropDelegate(ref Data, ref Effect, ref Button, ref Shift, ref X, ref Y);
			}
		}

		public void OLECompleteDrag(ref int Effect)
		{
			if ((object) m_OLECompleteDragDelegate != null)
			{
				m_OLECompleteDragDelegate(ref Effect);
			}
		}

		/// <summary>
		/// The three mouse methods share one parameter layout but each forwards only to its own
		/// delegate.
		/// </summary>
		public void MouseUp(ref short Button, ref short Shift, ref float X, ref float Y)
		{
			if ((object) m_MouseUpDelegate != null)
			{
				m_MouseUpDelegate(ref Button, ref Shift, ref X, ref Y);
			}
		}

		public void MouseMove(ref short Button, ref short Shift, ref float X, ref float Y)
		{
			if ((object) m_MouseMoveDelegate != null)
			{
				m_MouseMoveDelegate(ref Button, ref Shift, ref X, ref Y);
			}
		}

		public void MouseDown(ref short Button, ref short Shift, ref float X, ref float Y)
		{
			if ((object) m_MouseDownDelegate != null)
			{
				m_MouseDownDelegate(ref Button, ref Shift, ref X, ref Y);
			}
		}

		public void KeyUp(ref short KeyCode, ref short Shift)
		{
			if ((object) m_KeyUpDelegate != null)
			{
				m_KeyUpDelegate(ref KeyCode, ref Shift);
			}
		}

		/// <summary>
		/// Only KeyAscii is passed; a value the handler writes into it goes back to the caller.
		/// </summary>
		public void KeyPress(ref short KeyAscii)
		{
			if ((object) m_KeyPressDelegate != null)
			{
				m_KeyPressDelegate(ref KeyAscii);
			}
		}

		public void KeyDown(ref short KeyCode, ref short Shift)
		{
			if ((object) m_KeyDownDelegate != null)
			{
				m_KeyDownDelegate(ref KeyCode, ref Shift);
			}
		}

		public void DblClick()
		{
			if ((object) m_DblClickDelegate != null)
			{
				m_DblClickDelegate();
			}
		}

		public void Click()
		{
			if ((object) m_ClickDelegate != null)
			{
				m_ClickDelegate();
			}
		}
	/// <summary>
	/// Sets every field to its default; these assignments match what the runtime would already give
	/// a new instance.
	/// </summary>
	internal __SVGParserCtrl_SinkHelper()
	{
		m_dwCookie = 0;
        m_ChangeDelegate = null;
        m_HideDelegate = null;
        m_HitTestDelegate = null;
        m_NodeClickDelegate = null;
        m_OLEStartDragDelegate = null;
        m_OLESetDataDelegate = null;
        m_OLEGiveFeedbackDelegate = null;
        m_OLEDragOverDelegate = null;
        m_OLEDragDropDelegate = null;
        m_OLECompleteDragDelegate = null;
        m_MouseUpDelegate = null;
        m_MouseMoveDelegate = null;
        m_MouseDownDelegate = null;
        m_KeyUpDelegate = null;
        m_KeyPressDelegate = null;
        m_KeyDownDelegate = null;
        m_DblClickDelegate = null;
        m_ClickDelegate = null;
	}
	}
}
