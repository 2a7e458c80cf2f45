/*
 * Shows a borderless, topmost popup window tied to a parent control, and closes it when the user
 * interacts elsewhere. The constructor hooks mouse-down, focus, move, resize and closing events on
 * the parent's form. It hooks the same events on the active MDI container when there is one.
 * Dispose removes the same subscriptions. A mouse-down closes the popup at once, while the other
 * events close it only once Start is true. WndProc keeps the popup from taking activation and
 * closes it when it loses focus.
 */
namespace VelmeTro.BaseControls
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
    using VelmeTro.Win32;

	[ToolboxItem(false)]
	public class BasePopupForm : Form
	{
		private const int WS_EX_TOPMOST = 0x00000008;
		private const int WA_CLICKACTIVE = 2;
		private const int WM_SETFOCUS = 0x0007;
		private const int WM_KILLFOCUS = 0x0008;
		private const int WM_ACTIVATEAPP = 0x001C;

		private Container components = null;
		/// <summary>
		/// Gates the lost-focus, move, resize and closing handlers; while false, those events leave
		/// the popup open.
		/// </summary>
		private bool m_Start = false;
		private Control m_Parent;
		private Form m_ParentForm;
		private Form m_MdiParent;

		public BasePopupForm()
		{
			InitializeComponent();
		}

		public BasePopupForm(Control parent)
		{

			InitializeComponent();

			m_Parent = parent;
			m_ParentForm = m_Parent.FindForm();
			// The MDI container is found through Form.ActiveForm, so it is hooked only if it is
			// the active form when the popup is constructed.
			if((Form.ActiveForm != null) && (Form.ActiveForm.IsMdiContainer))
			{
				m_MdiParent = Form.ActiveForm;

				m_MdiParent.LostFocus += new EventHandler(this.ParentLostFocus);
				m_MdiParent.MouseDown += new MouseEventHandler(this.ParentFormMouseClick);
				m_MdiParent.Move += new EventHandler(this.ParentFormMoved);
				m_MdiParent.Resize += new EventHandler(this.ParentFormResized);
				m_MdiParent.Closing += new CancelEventHandler(this.ParentFormClosing);
			}

			m_ParentForm.LostFocus += new EventHandler(this.ParentLostFocus);
			m_ParentForm.MouseDown += new MouseEventHandler(this.ParentFormMouseClick);
			m_ParentForm.Move += new EventHandler(this.ParentFormMoved);
			m_ParentForm.Resize += new EventHandler(this.ParentFormResized);
			m_ParentForm.Closing += new CancelEventHandler(this.ParentFormClosing);

			// The parent's immediate container gets only a MouseDown hook. It is skipped when it
			// is the form itself so the same handler is not subscribed twice.
			if(!ReferenceEquals(this.m_Parent.Parent, this.m_ParentForm))
			{
				this.m_Parent.Parent.MouseDown += new MouseEventHandler(this.ParentFormMouseClick);
			}
		}

		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				// Removing with new delegate instances works because delegates compare equal by
				// target and method. The checks mirror the constructor so each hook added there is
				// removed.
				if(this.m_Parent != null)
				{
					this.m_ParentForm.LostFocus -= new EventHandler(this.ParentLostFocus);
					this.m_ParentForm.MouseDown -= new MouseEventHandler(this.ParentFormMouseClick);
					this.m_ParentForm.Move -= new EventHandler(this.ParentFormMoved);
					this.m_ParentForm.Resize -= new EventHandler(this.ParentFormResized);
					this.m_ParentForm.Closing -= new CancelEventHandler(this.ParentFormClosing);

					if(!ReferenceEquals(this.m_Parent.Parent, this.m_ParentForm))
					{
						this.m_Parent.Parent.MouseDown -= new MouseEventHandler(this.ParentFormMouseClick);
					}
				}
				
				if(this.m_MdiParent != null)
				{
					this.m_MdiParent.LostFocus -= new EventHandler(this.ParentLostFocus);
					this.m_MdiParent.MouseDown -= new MouseEventHandler(this.ParentFormMouseClick);
					this.m_MdiParent.Move -= new EventHandler(this.ParentFormMoved);
					this.m_MdiParent.Resize -= new EventHandler(this.ParentFormResized);
					this.m_MdiParent.Closing -= new CancelEventHandler(this.ParentFormClosing);
				}

				if(components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.Blue;
			this.ClientSize = new System.Drawing.Size(120, 96);
			this.ControlBox = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BasePopupForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.TransparencyKey = System.Drawing.Color.Blue;
		}

		/// <summary>
		/// Closes regardless of Start, unlike the other parent handlers.
		/// </summary>
		private void ParentFormMouseClick(object sender, MouseEventArgs e)
		{
			this.Close();
		}

		private void ParentLostFocus(object sender, EventArgs e)
		{
			if(this.m_Start == true)
			{
				this.Close();
			}
		}

		private void ParentFormMoved(object sender, EventArgs e)
		{
			if(this.m_Start == true)
			{
				this.Close();
			}
		}

		private void ParentFormResized(object sender, EventArgs e)
		{
			if(this.m_Start == true)
			{
				this.Close();
			}
		}

		private void ParentFormClosing(object sender, CancelEventArgs e)
		{
			if(this.m_Start == true)
			{
				this.Close();
			}
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams result = base.CreateParams;
				// WS_EX_TOPMOST keeps the popup above non-topmost windows.
				result.ExStyle |= WS_EX_TOPMOST;
				return result;
			}
		}

		protected override void WndProc(ref Message m)
		{
			switch(m.Msg)
			{
				case(Constants.WM_ACTIVATE):
				{
					// The low word of WParam holds the activation type. WA_CLICKACTIVE means a
					// mouse click activated the popup, which closes it, while other activation
					// types leave it open.
					int loWord = Tools.LoWord((int) m.WParam);
					switch(loWord)
					{
						case(WA_CLICKACTIVE):
						{
							this.Close();
							break;
						}

						default:
						{
							break;
						}
					}
					break;
				}

				case(Constants.WM_MOUSEACTIVATE):
				{
					// MA_NOACTIVATE lets a click reach the popup without activating it, so the
					// parent form stays the active window.
					m.Result = (IntPtr) Constants.MA_NOACTIVATE;
					break;
				}

				case(WM_KILLFOCUS):
				{
					// Losing keyboard focus closes the popup without passing the message to the
					// base form.
					this.Close();
					break;
				}

				case(WM_SETFOCUS):
				{
					base.WndProc(ref m);
					break;
				}

				// WM_ACTIVATEAPP is swallowed rather than passed to the base form.
				case(WM_ACTIVATEAPP):
				{
					break;
				}

				default:
				{
					base.WndProc(ref m);
					break;
				}
			}
		}

		public bool Start
		{
			get 
			{
				return this.m_Start;
			}

			set 
			{
				this.m_Start = value;
			}
		}
	}
}
