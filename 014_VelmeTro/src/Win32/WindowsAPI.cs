using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using VelmeTro.GUI;

namespace VelmeTro.Win32
{
	/// <summary>
	/// Window messages, device contexts, regions and system colours of the controls' own windows,
	/// done through Windows Forms so that they work on every platform the controls run on.
	/// </summary>
	public class WindowsAPI
	{
		public const int WM_PAINT = 0x000F;
		public const int WM_VSCROLL = 0x0115;
		public const int WM_MOUSEMOVE = 0x0200;
		public const int WM_LBUTTONDOWN = 0x0201;
		public const int WM_LBUTTONUP = 0x0202;
		public const int WM_LBUTTONDBLCLK = 0x0203;
		public const int WM_RBUTTONDOWN = 0x0204;
		public const int MK_LBUTTON = 0x0001;
		public const int VK_RETURN = 0x0D;
		public const int COLOR_HIGHLIGHT = 13;
		public const int COLOR_HIGHLIGHTTEXT = 14;

		private static readonly MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
		private static readonly Dictionary<IntPtr, Graphics> windowDCs = new Dictionary<IntPtr, Graphics>();

		/// <summary>Delivers the message to the window procedure of the control owning hWnd.</summary>
		public static int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam)
		{
			Control control = Control.FromHandle(hWnd);
			if (control == null)
				return 0;
			object[] args = { Message.Create(hWnd, msg, (IntPtr)wParam, (IntPtr)lParam) };
			wndProc.Invoke(control, args);
			return ((Message)args[0]).Result.ToInt32();
		}

		/// <summary>Queues the message for the window procedure of the control owning hWnd.</summary>
		public static bool PostMessage(IntPtr hWnd, int msg, int wParam, int lParam)
		{
			Control control = Control.FromHandle(hWnd);
			if (control == null || !control.IsHandleCreated)
				return false;
			control.BeginInvoke(new MethodInvoker(delegate { SendMessage(hWnd, msg, wParam, lParam); }));
			return true;
		}

		public static IntPtr GetWindowDC(IntPtr hWnd)
		{
			Graphics g = Graphics.FromHwnd(hWnd);
			IntPtr hdc = g.GetHdc();
			lock (windowDCs)
				windowDCs[hdc] = g;
			return hdc;
		}

		public static int ReleaseDC(IntPtr hWnd, IntPtr hDC)
		{
			Graphics g;
			lock (windowDCs)
			{
				if (!windowDCs.TryGetValue(hDC, out g))
					return 0;
				windowDCs.Remove(hDC);
			}
			g.ReleaseHdc(hDC);
			g.Dispose();
			return 1;
		}

		public static bool GetWindowRect(IntPtr hWnd, ref RECT rect)
		{
			Control control = Control.FromHandle(hWnd);
			if (control == null)
				return false;
			Rectangle r = control.Parent == null ? control.Bounds : control.Parent.RectangleToScreen(control.Bounds);
			rect.left = r.Left; rect.top = r.Top; rect.right = r.Right; rect.bottom = r.Bottom;
			return true;
		}

		public static int SetWindowRgn(IntPtr hWnd, IntPtr hRgn, bool bRedraw)
		{
			Control control = Control.FromHandle(hWnd);
			if (control == null)
				return 0;
			control.Region = hRgn == IntPtr.Zero ? null : Region.FromHrgn(hRgn);
			if (bRedraw)
				control.Invalidate();
			return 1;
		}

		public static int GetSysColor(int nIndex)
		{
			switch (nIndex)
			{
				case COLOR_HIGHLIGHT: return ColorTranslator.ToWin32(SystemColors.Highlight);
				case COLOR_HIGHLIGHTTEXT: return ColorTranslator.ToWin32(SystemColors.HighlightText);
			}
			return 0;
		}

		/// <summary>The window that currently has the input focus, or zero.</summary>
		public static IntPtr GetSafeHwnd()
		{
			Form form = Form.ActiveForm;
			return form != null ? form.Handle : IntPtr.Zero;
		}
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct RECT
	{
		public int left;
		public int top;
		public int right;
		public int bottom;
	}

	/// <summary>Word packing and window captures.</summary>
	public class Tools
	{
		public static int MAKEWPARAM(int low, int high)
		{
			return (low & 0xFFFF) | (high << 16);
		}

		public static int LoWord(int value)
		{
			return (short)(value & 0xFFFF);
		}

		public static int HiWord(int value)
		{
			return (short)((value >> 16) & 0xFFFF);
		}

		/// <summary>Copies what the control shows into the bitmap (its size limits the copy).</summary>
		public static void CaptureWindow(Control control, ref Bitmap bitmap)
		{
			control.DrawToBitmap(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
		}

		/// <summary>Copies the panel with its children into the bitmap; children without handles yet are drawn after creating them.</summary>
		public static void CaptureControlPanel(RALVONOControlPanel panel, ref Bitmap bitmap, bool controlsAreCreated)
		{
			if (!controlsAreCreated)
				panel.CreateControl();
			CaptureWindow(panel, ref bitmap);
		}
	}

	public class Constants
	{
		public const int WM_ACTIVATE = 0x0006;
		public const int WM_MOUSEACTIVATE = 0x0021;
		public const int MA_NOACTIVATE = 3;
	}

	public enum Msgs
	{
		WM_HSCROLL = 0x0114,
		WM_VSCROLL = 0x0115
	}

	public enum Messages
	{
		WM_NCHITTEST = 0x0084
	}
}

namespace VelmeTro.GUI
{
	public class WinMessages
	{
		public const int WM_KEYDOWN = 0x0100;
	}
}
