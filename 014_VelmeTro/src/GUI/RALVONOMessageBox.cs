/*
 * Builds and shows a modal message box whose size follows its text, optional icon and button row,
 * and returns the DialogResult of the button pressed. The constructor lays out the label, sets one
 * button per answer of the MessageBoxButtons value and marks the default and cancel buttons; Show
 * then maps any result that no button offers back onto an offered one. All the shorter Show
 * overloads forward to the six-argument one with no owner, no icon, the first button as default or
 * an empty caption as needed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.General;

namespace VelmeTro.GUI
{
	/// <summary>
	/// The skinned message box: a RALVONOForm with an icon, the text and one RALVONOButton per
	/// answer (texts from ResourceObjects); Show returns the answer chosen, Cancel (or the only
	/// button's answer) when the box is closed otherwise.
	/// </summary>
	public class RALVONOMessageBox : RALVONOForm
	{
		private const int Gap = 12;
		private const int ButtonWidth = 80;

		private readonly MessageBoxIcon m_Icon;

		private RALVONOMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			// m_Icon must be set before IconImage is read below, because the layout leaves room
			// for an icon only when IconImage is not null.
			m_Icon = icon;
			Shadow = true;
			Resizeable = false;
			MinimizeButton = false;
			MaximizeButton = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = string.IsNullOrEmpty(caption) ? ResourceObjects.Instance.S_MessageBox_Caption : caption;

			// Text starts at 12 without an icon, or at 56 with a 32-pixel icon and its gap.
			int left = Gap + (IconImage != null ? 32 + Gap : 0);
			Label label = new Label();
			label.AutoSize = true;
			label.MaximumSize = new Size(400, 0);
			label.BackColor = Color.Transparent;
			label.Font = FontHelper.F02_Medium;
			label.Text = text;
			// The preferred size is taken with the same 400-pixel limit as MaximumSize, so long
			// text wraps and its measured height counts the wrapped lines.
			Size textSize = label.GetPreferredSize(new Size(400, 0));
			label.Location = new Point(left, m_CaptionHeight + Gap);
			Controls.Add(label);

			DialogResult[] results = ResultsOf(buttons);
			// The buttons sit below whichever is taller, the text or the 32-pixel icon.
			int top = m_CaptionHeight + Gap + Math.Max(textSize.Height, IconImage != null ? 32 : 0) + Gap;
			// The box is wide enough for either the text or the button row; three buttons need 12
			// + 3 × 92 = 288 pixels.
			int width = Math.Max(left + textSize.Width + Gap, Gap + results.Length * (ButtonWidth + Gap));
			ClientSize = new Size(Math.Max(width, MinWidth), top + 25 + Gap);
			// Buttons are right-aligned, each 80 wide and followed by a 12-pixel gap, so the last
			// one ends 12 pixels from the right edge.
			int x = ClientSize.Width - results.Length * (ButtonWidth + Gap);
			for (int i = 0; i < results.Length; i++, x += ButtonWidth + Gap)
			{
				RALVONOButton button = new RALVONOButton();
				button.Text = TextOf(results[i]);
				button.DialogResult = results[i];
				button.Location = new Point(x, top);
				button.Width = ButtonWidth;
				Controls.Add(button);
				// MessageBoxDefaultButton values step by 0x100 (Button1 = 0, Button2 = 0x100,
				// Button3 = 0x200), so the division gives the button index 0, 1 or 2.
				if (i == (int)defaultButton / 0x100)
					AcceptButton = button;
				// Escape answers Cancel, or the only button when there is just one.
				if (results[i] == DialogResult.Cancel || results.Length == 1)
					CancelButton = button;
			}
			m_Buttons = results;
		}

		private readonly DialogResult[] m_Buttons;

		private Image IconImage
		{
			get
			{
				switch (m_Icon)
				{
					case MessageBoxIcon.Error: return SystemIcons.Error.ToBitmap();
					case MessageBoxIcon.Question: return SystemIcons.Question.ToBitmap();
					case MessageBoxIcon.Warning: return SystemIcons.Warning.ToBitmap();
					case MessageBoxIcon.Information: return SystemIcons.Information.ToBitmap();
				}
				return null;
			}
		}

		private static DialogResult[] ResultsOf(MessageBoxButtons buttons)
		{
			switch (buttons)
			{
				case MessageBoxButtons.OKCancel: return new DialogResult[] { DialogResult.OK, DialogResult.Cancel };
				case MessageBoxButtons.AbortRetryIgnore: return new DialogResult[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
				case MessageBoxButtons.YesNoCancel: return new DialogResult[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
				case MessageBoxButtons.YesNo: return new DialogResult[] { DialogResult.Yes, DialogResult.No };
				case MessageBoxButtons.RetryCancel: return new DialogResult[] { DialogResult.Retry, DialogResult.Cancel };
			}
			return new DialogResult[] { DialogResult.OK };
		}

		private static string TextOf(DialogResult result)
		{
			ResourceObjects res = ResourceObjects.Instance;
			switch (result)
			{
				case DialogResult.Cancel: return res.S_Cancel;
				case DialogResult.Abort: return res.S_Abort;
				case DialogResult.Retry: return res.S_Retry;
				case DialogResult.Ignore: return res.S_Ignore;
				case DialogResult.Yes: return res.S_Yes;
				case DialogResult.No: return res.S_No;
			}
			return res.S_OK;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Image icon = IconImage;
			if (icon != null)
				e.Graphics.DrawImage(icon, Gap, m_CaptionHeight + Gap, 32, 32);
		}

		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			using (RALVONOMessageBox box = new RALVONOMessageBox(text, caption, buttons, icon, defaultButton))
			{
				// CenterParent needs an owner, so an ownerless box is centred on the screen
				// instead.
				if (owner == null)
					box.StartPosition = FormStartPosition.CenterScreen;
				DialogResult result = box.ShowDialog(owner);
				// A close that no button caused, such as the caption close, returns a result the
				// box does not offer; it becomes the single button's answer or Cancel.
				if (Array.IndexOf(box.m_Buttons, result) < 0)
					result = box.m_Buttons.Length == 1 ? box.m_Buttons[0] : DialogResult.Cancel;
				return result;
			}
		}

		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return Show(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
		}

		public static DialogResult Show(IWin32Window owner, string text, string caption)
		{
			return Show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
		}

		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			return Show(null, text, caption, buttons, icon, defaultButton);
		}

		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return Show(null, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
		}

		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
		{
			return Show(null, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
		}

		public static DialogResult Show(string text, string caption)
		{
			return Show(null, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
		}

		public static DialogResult Show(string text)
		{
			return Show(null, text, null, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
		}
	}
}
