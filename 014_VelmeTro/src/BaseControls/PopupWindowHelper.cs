using System;
using System.Drawing;
using System.Windows.Forms;

namespace VelmeTro.BaseControls
{
	/// <summary>Data of the PopupClosed event: the popup that was closed.</summary>
	public class PopupClosedEventArgs : EventArgs
	{
		private readonly Form popup;

		public PopupClosedEventArgs(Form popup)
		{
			this.popup = popup;
		}

		public Form Popup
		{
			get { return popup; }
		}
	}

	/// <summary>Data of the PopupCancel event: where the mouse was pressed; set Cancel to keep the popup open.</summary>
	public class PopupCancelEventArgs : EventArgs
	{
		private readonly Form popup;
		private readonly Point cursorLocation;
		private bool cancel;

		public PopupCancelEventArgs(Form popup, Point cursorLocation)
		{
			this.popup = popup;
			this.cursorLocation = cursorLocation;
		}

		public Form Popup
		{
			get { return popup; }
		}

		/// <summary>The mouse position in screen coordinates.</summary>
		public Point CursorLocation
		{
			get { return cursorLocation; }
		}

		public bool Cancel
		{
			get { return cancel; }
			set { cancel = value; }
		}
	}

	/// <summary>
	/// Shows a form as a drop-down popup of its owner form: a mouse press outside the popup or the
	/// Escape key offers to cancel it (PopupCancel) and then closes it (PopupClosed), as does the
	/// owner losing activation.
	/// </summary>
	public class PopupWindowHelper : NativeWindow
	{
		private const int WM_KEYDOWN = 0x0100;
		private const int WM_LBUTTONDOWN = 0x0201;
		private const int WM_RBUTTONDOWN = 0x0204;
		private const int WM_MBUTTONDOWN = 0x0207;
		private const int WM_NCLBUTTONDOWN = 0x00A1;
		private const int WM_NCRBUTTONDOWN = 0x00A4;
		private const int WM_ACTIVATEAPP = 0x001C;

		public event PopupClosedEventHandler PopupClosed;
		public event PopupCancelEventHandler PopupCancel;

		private Form popup;
		private MessageFilter filter;

		/// <summary>
		/// Synthesizes a key press: bVk is the virtual key, dwFlags 2 marks the release. Escape
		/// cancels the open popup of the active helper.
		/// </summary>
		public static void keybd_event(byte bVk, byte bScan, uint dwFlags, uint dwExtraInfo)
		{
			if ((dwFlags & 0x2) == 0 && bVk == 0x1B && MessageFilter.Active != null)
				MessageFilter.Active.Helper.CancelPopup(Cursor.Position);
		}

		public void ShowPopup(Form owner, Form popup, Point location)
		{
			this.popup = popup;
			popup.StartPosition = FormStartPosition.Manual;
			popup.Location = location;
			popup.Owner = owner;
			popup.Closed += new EventHandler(popup_Closed);
			filter = new MessageFilter(this);
			Application.AddMessageFilter(filter);
			MessageFilter.Active = filter;
			popup.Show();
		}

		public void ClosePopup()
		{
			if (popup != null)
				popup.Close();
		}

		private void popup_Closed(object sender, EventArgs e)
		{
			Form closed = popup;
			popup = null;
			if (filter != null)
			{
				Application.RemoveMessageFilter(filter);
				if (MessageFilter.Active == filter)
					MessageFilter.Active = null;
				filter = null;
			}
			if (closed != null && PopupClosed != null)
				PopupClosed(this, new PopupClosedEventArgs(closed));
		}

		/// <summary>Raises PopupCancel and closes the popup unless a handler cancels.</summary>
		private void CancelPopup(Point cursorLocation)
		{
			if (popup == null)
				return;
			PopupCancelEventArgs e = new PopupCancelEventArgs(popup, cursorLocation);
			if (PopupCancel != null)
				PopupCancel(this, e);
			if (!e.Cancel)
				ClosePopup();
		}

		protected override void WndProc(ref Message m)
		{
			if (m.Msg == WM_ACTIVATEAPP && m.WParam == IntPtr.Zero && popup != null)
				CancelPopup(Cursor.Position);
			base.WndProc(ref m);
		}

		private class MessageFilter : IMessageFilter
		{
			internal static MessageFilter Active;
			internal readonly PopupWindowHelper Helper;

			internal MessageFilter(PopupWindowHelper helper)
			{
				Helper = helper;
			}

			public bool PreFilterMessage(ref Message m)
			{
				Form popup = Helper.popup;
				if (popup == null)
					return false;
				switch (m.Msg)
				{
					case WM_LBUTTONDOWN:
					case WM_RBUTTONDOWN:
					case WM_MBUTTONDOWN:
					case WM_NCLBUTTONDOWN:
					case WM_NCRBUTTONDOWN:
						Control target = Control.FromChildHandle(m.HWnd);
						if (target == null || target.FindForm() != popup)
							Helper.CancelPopup(Cursor.Position);
						break;
					case WM_KEYDOWN:
						if ((Keys)(int)m.WParam == Keys.Escape)
						{
							Helper.CancelPopup(Cursor.Position);
							return true;
						}
						break;
				}
				return false;
			}
		}
	}
}
