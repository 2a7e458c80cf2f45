using System;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;

namespace VelmeTro.Framework
{
	/// <summary>
	/// This class is the abstract definition of a view used within
	/// the client
	/// </summary>
	public abstract class BaseView : BasePlugin, IBaseView
	{
		/// <summary>
		/// The calling assembly is taken so that resources are looked up in the assembly of the
		/// derived view.
		/// </summary>
		public BaseView()
		{
			// set the Assembly
			theAssembly = Assembly.GetCallingAssembly();
		}

		/// <summary>
		/// returns the control for this view
		/// </summary>
		/// <returns>(control) this view</returns>
		public virtual Control GetControl()
		{
			// Views without their own control return null unless this is overridden.
			return null;
		}

		/// <summary>
		/// This method is called when the view is deactivated i.e. has not further
		/// the focus
		/// </summary>
		public virtual void Deactivate()
		{
		}

		/// <summary>
		/// This method is called when the view is activated i.e. has been activated by
		/// the view navigator
		/// </summary>
		public virtual void Activate()
		{
		}

		/// <summary>
		/// Views that are shown with an icon must override this; the base version always throws.
		/// </summary>
		public virtual System.Drawing.Icon GetIcon()
		{
			throw new Exception("Not allowed to be here!");
		}

		public virtual string GetIconName()
		{
			throw new Exception("Not allowed to be here!");
		}
	}
}
