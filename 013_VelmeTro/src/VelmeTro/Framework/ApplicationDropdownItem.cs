using System;
using System.Drawing;
using VelmeTro.Framework.LASMenuStripInternal;

namespace VelmeTro.Framework
{
    /// <summary>
    /// An item that can be added to the combo box drop down list.
    /// </summary>
    public class ApplicationDropdownItem : IApplicationDropdownItem
    {
        /// <summary>
        /// These fields are set only by the constructors; there are no setters.
        /// </summary>
        private string appName;
        private string toolTip;
        private Icon icon;

        /// <summary>
        /// On mouse down event getter
        /// </summary>
        event EventHandler Click;

        /// <summary>
        /// Gets the application name.
        /// </summary>
        public string ApplicationName
        {
            get { return appName; }
        }

        /// <summary>
        /// Gets the tool tip.
        /// </summary>
        public string ToolTip
        {
            get { return toolTip; }
        }

        /// <summary>
        /// Gets the icon for the application.
        /// </summary>
        public Icon Icon
        {
            get 
            {
                // Without an icon, the embedded default icon is loaded once and cached. Drawing
                // and measuring use Icon.Width and Icon.Height, so this getter must never return
                // null.
                if(icon == null)
                {
                    using (System.IO.Stream iconStream =
                        System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("VelmeTro.Framework.Resources.defaultThumb.ico"))
                    {
                        // The Icon is built inside the using block, so it must be fully read
                        // before the stream is disposed.
                        icon = new Icon(iconStream);
                    }
                }

                return icon; 
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationDropdownItem"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="tooltip">The tool tip text.</param>
        /// <param name="image">The image to display with the name.</param>
        /// <param name="onClick">Adds event handler to internal event.</param>
        public ApplicationDropdownItem(string name, string tooltip, Icon image, EventHandler onClick)
        {
            appName = name;
            toolTip = tooltip;

            icon = image;

            // A null handler leaves the item with no action, and selecting it then does nothing.
            if (onClick != null)
                Click += onClick;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationDropdownItem"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public ApplicationDropdownItem(string name)
            : this(name, "", null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationDropdownItem"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="tooltip">The tool tip text.</param>
        public ApplicationDropdownItem(string name, string tooltip)
            : this(name, tooltip, null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationDropdownItem"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="tooltip">The tool tip text.</param>
        /// <param name="image">The image to display with the name.</param>
        public ApplicationDropdownItem(string name, string tooltip, Icon image)
            : this(name, tooltip, image, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationDropdownItem"/> class.
        /// Adds event handler to own onclik event. 
        /// </summary>
        /// <param name="name">The name to display for this application.</param>
        /// <param name="onClick">Adds event handler to internal event.</param>
        public ApplicationDropdownItem(string name, EventHandler onClick)
            : this(name, "", null, onClick)
        {
            
        }

        #region onclick implementation for interface IApplicationDropdownItem
        /// <summary>
        /// Interface implementation for dropdown onclick event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void IApplicationDropdownItem.OnClick(object sender, EventArgs e)
        {
            // Raised only from LasMenuStrip through the interface; since Click is private, the
            // handlers can only be supplied through the constructor.
            if (Click != null)
                Click(sender, e);
        }
        #endregion
    }
}
