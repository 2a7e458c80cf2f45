namespace VelmeTro.Framework.DisplayEngine
{
    /// <summary>
    /// Overlay designers can be created by the user with relatively little effort.
    /// One can either inherit from OverlayDesignerBase or OverlayDesignerBaseEx to
    /// inherit already existing designer functionality. Alternatively one can simply
    /// implement this interface and (after attaching it to an overlay object) get a
    /// very powerful design support. The designer is connected to the overlay object
    /// as it controls the behavior of the object.
    /// 
    /// The framework ships with a default overlay designer called TransformableOverlayDesigner
    /// which combines to a large degree the functionality of the former OverlayDesignerBaseEx
    /// and the old TransFormRoiDesigner with differential movements. It is used by default
    /// for overlay items and can be overridden by deriving a specialized version form it and
    /// adding it to the vector overlay manager designer prototype collection.
    /// 
    /// A non edit mode designer is always attached to any such overlay.
    /// 
    /// Only selected overlays will also get an edit mode designer attached.
    /// 
    /// The complete state decribed by the StatesOverlayDesignerState flags enumeration is:
    /// 
    /// Normal:
    /// !Edit &amp;&amp; !Selected &amp;&amp; !MouseOver &amp;&amp; !HasFocus
    /// 
    /// Special states (ordered by priority - a design can react to more
    /// than one state):
    /// Edit:
    /// Edit &amp;&amp; Selected &amp;&amp; !MouseOver &amp;&amp; !HasFocus
    /// (not used for non-edit designers!)
    /// HasFocus:
    /// Edit &amp;&amp; Selected &amp;&amp; !MouseOver &amp;&amp; HasFocus
    /// (not used for non-edit designers!)
    /// MouseOver:
    /// ( (!Edit &amp;&amp; !Selected) || (Edit &amp;&amp; Selected) ) &amp;&amp; MouseOver
    /// (!Edit includes the case !Selected!)
    /// </summary>
    public interface IOverlayDesigner : IMouseEventConsumer
    {
        /// <summary>
        /// Gets or sets the overlay object this designer is attached to.
        /// </summary>
        IDesignableOverlayItem Overlay { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if this overlay is positionable
        /// within the designer edit object.
        /// </summary>
        bool PositioningEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if this overlay is sizeable
        /// within the designer edit object.
        /// </summary>
        bool SizingEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if this overlay can be rotated
        /// within the designer edit object.
        /// </summary>
        bool RotationEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if this overlay is constrained to
        /// the coordinate limits of the coordinate system.
        /// </summary>
        bool ConstrainToCoordinateLimits { get; set; }
    }
}
