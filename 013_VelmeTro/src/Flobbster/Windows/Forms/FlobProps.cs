/*
 * Declares the delegate signature for events that carry PropertySpecEventArgs.
 */
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Flobbster.Windows.Forms
{
	public delegate void PropertySpecEventHandler(object sender, PropertySpecEventArgs e);
}
