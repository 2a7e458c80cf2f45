/*
 * Push button that draws up to two images from an image list over its normal painting, one against
 * each side and centred vertically, after every paint message. BoldFont switches between the font
 * captured on first use and a bold copy of it. Blinking alternates Hide and Show on a timer, and
 * turning it off always leaves the button visible. The timer is stopped, unhooked and disposed
 * when the button is disposed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;
using VelmeTro.Framework.Diagnostics;


namespace VelmeTro.Framework.MicBasicControlGUI
{
	/// <summary>
	/// Push button which can switch to a bold font, draw images at its left and right
	/// side and blink.
	/// </summary>
	public class UtilityBoldRadioButton : RALVONOPushButton
	{
		private const int WM_PAINT = 0x000F;

		/// <summary>
		/// Blink phase: true while the current tick has hidden the button.
		/// </summary>
		private bool _bBlinkON;
		private bool _boldfont;
		private System.Drawing.Font _ftBold;
		private System.Drawing.Font _ftRegular;
		private System.Windows.Forms.ImageList _imgList;
		private bool _bBlink;
		private System.Drawing.Color _origBackground;
		private int _iXOffset = 2;
		private int _imgListIndexLeft = -1;
		private int _imgListIndexRight = -1;
		private int _iBlinkInterval = 1000;
		private System.Drawing.Color _colBlinkBackground = System.Drawing.Color.Red;
		/// <summary>
		/// Hooked in the constructor; it runs only while SetBlinkState has enabled it.
		/// </summary>
		private System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();

		public UtilityBoldRadioButton()
		{
			_timer.Tick += new System.EventHandler(OnTimerTick);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The timer is stopped and unhooked before disposal so that no tick can call Hide
				// or Show on a disposed control.
				_timer.Stop();
				_timer.Tick -= new System.EventHandler(OnTimerTick);
				_timer.Dispose();
			}
			base.Dispose(disposing);
		}

		public bool UserEnableBlink
		{
			get
			{
				return _bBlink;
			}
			set
			{
				_bBlink = value;
				// Interval and background are captured here, so a later change to
				// UserBlinkInterval only applies at the next set of this property.
				SetBlinkState(value);
			}
		}

		public int UserBlinkInterval
		{
			get
			{
				return _iBlinkInterval;
			}
			set
			{
				_iBlinkInterval = value;
			}
		}

		public System.Drawing.Color UserBlinkColor
		{
			get
			{
				return _colBlinkBackground;
			}
			set
			{
				_colBlinkBackground = value;
			}
		}

		public bool BoldFont
		{
			get
			{
				return _boldfont;
			}
			set
			{
				// Fonts are captured lazily on the first set, so the Font at that moment becomes
				// the regular font, and later Font changes are not picked up.
				if (_ftBold == null)
					StoreFonts();

				_boldfont = value;
				if (_boldfont)
					this.Font = _ftBold;
				else
					this.Font = _ftRegular;
			}
		}

		public int UserImageXOffset
		{
			get
			{
				return _iXOffset;
			}
			set
			{
				_iXOffset = value;
			}
		}

		public System.Windows.Forms.ImageList UserImageList
		{
			get
			{
				return _imgList;
			}
			set
			{
				_imgList = value;
			}
		}

		public int UserImageLeftIdx
		{
			get
			{
				return _imgListIndexLeft;
			}
			set
			{
				_imgListIndexLeft = value;
			}
		}

		public int UserImageRightIdx
		{
			get
			{
				return _imgListIndexRight;
			}
			set
			{
				_imgListIndexRight = value;
			}
		}

		private void StoreFonts()
		{
			_ftRegular = this.Font;
			_ftBold = new System.Drawing.Font(this.Font, FontStyle.Bold);
		}

		protected override void WndProc(ref Message m)
		{
			// The base paints the button first; the images are then drawn over the finished
			// surface.
			base.WndProc(ref m);
			// draw the images on top of the painted button
			if (m.Msg == WM_PAINT)
				MyPaintMethod();
		}

		private void MyPaintMethod()
		{
			Graphics g = null;
			g = CreateGraphics();
			try
			{
				if (_imgList != null)
				{
					if (UserImageRightIdx > -1)
					{
						Image imgRight = _imgList.Images[UserImageRightIdx];
						// Right image is inset from the right edge. Example: client width 100,
						// image 16, offset 2 gives x 82; height 24 gives top (24-16)/2 = 4.
						int iLeft = ClientRectangle.Right - imgRight.Width - _iXOffset;
						int iTop = ClientRectangle.Top + (ClientRectangle.Height - imgRight.Height) / 2;
						Rectangle rcRight = new Rectangle(iLeft, iTop, imgRight.Width, imgRight.Height);
						g.DrawImage(imgRight, rcRight, 0, 0, imgRight.Width, imgRight.Height, GraphicsUnit.Pixel);
					}

					if (UserImageLeftIdx > -1)
					{
						Image imgLeft = _imgList.Images[UserImageLeftIdx];
						// Left image starts _iXOffset pixels from the left edge.
						int iLeft = _iXOffset;
						int iTop = ClientRectangle.Top + (ClientRectangle.Height - imgLeft.Height) / 2;
						Rectangle rcLeft = new Rectangle(iLeft, iTop, imgLeft.Width, imgLeft.Height);
						g.DrawImage(imgLeft, rcLeft, 0, 0, imgLeft.Width, imgLeft.Height, GraphicsUnit.Pixel);
					}
				}
				g.Dispose();
			}
			catch (VelmeTro.HardwareModel.Exception hwEx)
			{
				IxleNor.Trace(true, "Exception Message: {0}; Source: {1}; StackTrace: {2}", hwEx.Message, hwEx.Source, hwEx.StackTrace);
			}
			catch (System.Exception ex)
			{
				IxleNor.Trace(true, "Exception Message: {0}; Source: {1}; StackTrace: {2}", ex.Message, ex.Source, ex.StackTrace);
			}
		}

		private void SetBlinkState(bool bState)
		{
			if (bState)
				_origBackground = this.BackColor;

			_timer.Interval = _iBlinkInterval;
			_timer.Enabled = bState;

			// Disabling shows the button and resets the phase, so the next blink starts with a
			// hide.
			if (!bState)
			{
				Show();
				_bBlinkON = false;
			}
		}

		private void InitializeComponent()
		{
			this.Font = VelmeTro.General.FontHelper.GetUnivers57Font(9, FontStyle.Bold);
		}

		private void OnTimerTick(object sender, EventArgs ea)
		{
			// Each tick flips visibility; at the default 1000 ms interval a full off-on cycle
			// takes 2 seconds.
			if (!_bBlinkON)
			{
				Hide();
				_bBlinkON = true;
			}
			else
			{
				Show();
				_bBlinkON = false;
			}
		}
	}
}
