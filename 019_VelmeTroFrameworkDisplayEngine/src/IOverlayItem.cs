using System.Collections.Generic;
using VelmeTro.Framework.DisplayEngine.Drawing;


namespace VelmeTro.Framework.DisplayEngine
{
    /// <summary>
    /// Overlay item interface
    /// </summary>
    public interface IOverlayItem
    {
        /// <summary>
        /// Gets or sets the reference to the default display engine
        /// </summary>
        IDisplayEngine DisplayEngine { get; set; }

        /// <summary>
        /// Gets or sets a value indicating in which coordinate system the overlay is defined.
        /// </summary>
        CoordinateSystems CoordinateSystem { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if this overlay is visible or not.
        /// </summary>
        bool Visible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if mapped or unmapped coordinates will be used 
        /// for the properties on this interface that are defined in double (e.g. VertexCount)
        /// For some overlay items this property is not allowed to the true. Then it will not
        /// be possible to set the property to true.
        /// </summary>
        bool UseMappedCoordinates { get; set; }

        /// <summary>
        /// Brings the implementing items display item(s) to front. Some overlay items consist
        /// of multiple display items.
        /// </summary>
        void BringDisplayItemsToFront();

        /// <summary>
        /// Gets the number of vertices this overlay item consists of.
        /// </summary>
        int VertexCount { get; }

        /// <summary>
        /// Gets or sets user information that is stored in each overlay item. This can be used
        /// to store links between overlay items and image objects.
        /// </summary>
        object UserInfo { get; set; }
    }

    /// <summary>
    /// Overlay item collection. This collection keeps usual order of insertion.
    /// </summary>
    public interface IOverlayItemCollection : IList<IOverlayItem>
    {

        /// <summary>
        /// Make all overlay items visible.
        /// </summary>
        void ShowAll();

        /// <summary>
        /// Make all overlay items invisible.
        /// </summary>
        void HideAll();

        /// <summary>
        /// Put the overlay item to the front
        /// </summary>
        /// <param name="item">Item to put to the front</param>
        void BringToFront(IOverlayItem item);
    }
}
