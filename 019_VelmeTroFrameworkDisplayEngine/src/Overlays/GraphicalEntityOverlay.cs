using System;
using VelmeTro.Framework.DisplayEngine.Drawing;

namespace VelmeTro.Framework.DisplayEngine.Overlays
{
    /// <summary>
    /// <para>
    /// An overlay that represents a <see cref="GraphicalEntity" />-derived graphic.<br />
    /// Examples of such overlays are:
    /// </para>
    /// <list type="bullet">
    ///     <item><description><see cref="PolylineOverlay" /> represents polyline</description></item>
    /// </list>
    /// </summary>
    /// <typeparam name="TGraphic">Type of the graphical entity represented by the overlay</typeparam>
    public class GraphicalEntityOverlay<TGraphic> : InteractiveOverlay where TGraphic : GraphicalEntity, new()
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="coordinateSystem">Coordinate system in which to draw the graphic</param>
        public GraphicalEntityOverlay(CoordinateSystems coordinateSystem)
        {
            // This goes through the virtual CoordinateSystem override, which stores the value on
            // the renderer.
            CoordinateSystem = coordinateSystem;
        }

        /// <summary>
        /// Gets or sets the graphic that is represented by this object.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">value == null</exception>
        public virtual TGraphic Graphic
        {
            get { return _renderer.Graphic; }
            protected set
            {
                // The renderer must always hold a graphic, so null is rejected here instead of
                // failing later during drawing.
                if (value == null) throw new ArgumentNullException("value");
                _renderer.Graphic = value;
            }
        }

        /// <summary>
        /// Refreshes (redraws) the overlay.
        /// </summary>
        public void Refresh()
        {
            _renderer.Refresh();
        }


        /// <summary>
        /// <para>Overridden. Gets the coordinate system used to display this item.</para>
        /// <para>Any graphical entity overlay can be assigned to one of the coordinate systems
        /// given by the <see cref="CoordinateSystems" /> enumeration.</para>
        /// </summary>
        public override CoordinateSystems CoordinateSystem
        {
            get { return _renderer.DrawingCoords; }
            set { _renderer.DrawingCoords = value; }
        }


        #region [Protected methods]

        /// <summary>
        /// <para>Brings the entities (i.e. representation of the graphical entity), that represent the display primitive, to 
        /// the front of the display list. In the display list, an entity appearing at the front is drawn on top of all 
        /// the other entities.</para>
        /// </summary>
        protected override void BringDisplayItemsToFront()
        {
            // Before the overlay is attached to an engine there is no display list to reorder, so
            // the call does nothing.
            if (DisplayEngine != null)
                DisplayEngine.DisplayList.BringToFront(_renderer);
        }


        /// <summary>
        /// <para>Publish assembled display items (associated with the display primitive) within the display list.</para>
        /// </summary>
        protected override void PublishDisplayItems(IDisplayEngine displayEngine)
        {
            // The Contains check keeps the renderer from being added twice when visibility and
            // engine changes both publish it.
            if ((displayEngine != null) &&
                (!displayEngine.DisplayList.Contains(_renderer)))
                displayEngine.DisplayList.Add(_renderer);
        }

        /// <summary>
        /// <para>Revoke assembled display items (associated with the display primitive) from the display list.</para>
        /// </summary>
        protected override void RevokeDisplayItems(IDisplayEngine displayEngine)
        {
            if (displayEngine != null)
            {
                // The interaction ends before removal, so a behaviour that is still drawing does
                // not keep working on an overlay that is no longer shown.
                EndInteraction();
                displayEngine.DisplayList.Remove(_renderer);
            }
        }

        #endregion

        #region [Public methods]

        /// <summary>
        /// <para>Gets the transformation used to compute the scaling of
        /// the graphical entities.</para>
        /// </summary>
        /// <returns>Transform used to compute scaling of the graphical
        /// entities</returns>
        public CoordinateTransformContext GetSizeTransform()
        {
            // Without an engine the renderer gets a null coordinate provider and has to cope
            // without display information.
            if (this.DisplayEngine == null)
            {
                return _renderer.GetSizeTransform(null);
            }
            else
            {
                // A failed cast leaves provider null, which is the same case as having no engine.
                ICoordinateInfoProvider provider = this.DisplayEngine.GetService(typeof(ICoordinateInfoProvider)) as ICoordinateInfoProvider;
                return _renderer.GetSizeTransform(provider);
            }
        }

      
        /// <summary>
        /// <para>Gets or sets scaling transform provider for the graphical entities.</para>
        /// </summary>
        /// <remarks>
        /// <para>
        /// This transform provider is used to scale the graphical entities, which are instances 
        /// of classes inheriting from <see cref="GraphicalEntity" /> class.
        /// </para>
        /// <para>The provider receives an <see cref="ICoordinateInfoProvider" /> and returns
        /// the transform to use.</para>
        /// </remarks>
        public TransformCallback SizeScalingProvider
        {
            get { return _renderer.SizeScalingProvider; }
            set { _renderer.SizeScalingProvider = value; }
        }

        #endregion

        #region [Private fields]

        /// <summary>
        /// A fresh TGraphic is created per overlay, so Graphic is never null, even before a
        /// subclass sets one.
        /// </summary>
        private GraphicalEntityRenderer<TGraphic> _renderer = new GraphicalEntityRenderer<TGraphic>(new TGraphic());

        #endregion
    }
}
