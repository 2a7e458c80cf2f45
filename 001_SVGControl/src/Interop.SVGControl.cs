/*
 * Declares the COM interface through which managed code drives a native viewer control. It exposes
 * display state such as angles, colours, calibration, magnification, live mode and two integer
 * server values. It also asks the control to draw, move, rotate, resize, hit-test and clear a
 * reticule on a window handle or device context, to transform elements and to render a preview.
 * Calls go straight to the COM object's vtable in declaration order, while the DispId on each
 * member names the same member for late-bound IDispatch calls. Most arguments are ref with In and
 * Out, so the native side may write new values back into the caller's variables.
 */
namespace SVGControl
{
    
    
    /// <summary>
    /// ComImport means the runtime supplies no body for any member and forwards every call to the
    /// COM object. The GUID must match the native interface ID, or the cast to this type fails.
    /// TypeLibType 16 is the FHidden flag of TypeLibTypeFlags, so type-library browsers hide the
    /// interface.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("34DB014F-BE76-11D6-A880-0090275BD48A")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(16)]
    public interface SVGViewerCtrl___v0
    {
        
        /// <summary>
        /// The _VtblGap name tells the runtime to reserve the vtable slots given in its suffix
        /// without exposing callable methods. That places every member below at the slot the native
        /// object uses. Removing, moving or adding any member above or below shifts the later
        /// slots, and calls then land on the wrong native function.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        void _VtblGap7_482();
        
        /// <summary>
        /// Plain read-write properties like this one take their setter value by copy. The repeated
        /// DispId on each accessor keeps property-style IDispatch calls bound to the same member as
        /// the vtable calls.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1073938443)]
        double mdTextAngle
        {
            [System.Runtime.InteropServices.DispIdAttribute(1073938443)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(1073938443)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Both accessors carry the same DispId as the property, so a late-bound get or put
        /// resolves to one member. The value is the eCOLOURTYPE enum, which crosses to the native
        /// side as its underlying integer.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027080)]
        SVGControl.eCOLOURTYPE ColourType
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027080)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(1745027080)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// The type is the colour enum from the VBRUN library, so a value set here is an OLE colour
        /// constant rather than a .NET Color.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027079)]
        VBRUN.ColorConstants DefinedColour
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027079)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(1745027079)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// This accessor pair is written as two SpecialName methods rather than a C# property
        /// because the setter takes its value by ref, which a property setter cannot declare.
        /// Callers must call set_MouseMode(ref mode) and get_MouseMode() directly, and the control
        /// may change the variable passed in. The setter comes before the getter here, and that
        /// order is part of the vtable layout.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027078)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        void set_MouseMode([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref SVGControl.MouseModes p0);

        /// <summary>
        /// Shares DispId 1745027078 with set_MouseMode, so late-bound callers see a single
        /// MouseMode property.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027078)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        SVGControl.MouseModes get_MouseMode();
        
        /// <summary>
        /// In this pair the getter comes first while most other pairs put the setter first. Each
        /// pair keeps its own order because it fixes vtable positions, so the pairs must not be
        /// normalised to one order.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027077)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        bool get_ReticuleSelected();

        [System.Runtime.InteropServices.DispIdAttribute(1745027077)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        void set_ReticuleSelected([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Boolean p0);
        
        /// <summary>
        /// Angle has the getter-then-setter order of ReticuleSelected. set_Angle takes a Double by
        /// ref, so a literal must first go into a local variable.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027076)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        double get_Angle();

        [System.Runtime.InteropServices.DispIdAttribute(1745027076)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        void set_Angle([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Double p0);
        
        /// <summary>
        /// This is an ordinary method with its own DispId, separate from the Calibration accessors
        /// below it. A call here is a separate member from reading get_Calibration.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809353)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        double SVGCalibration();
        
        [System.Runtime.InteropServices.DispIdAttribute(1745027075)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        void set_Calibration([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Double p0);

        [System.Runtime.InteropServices.DispIdAttribute(1745027075)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        double get_Calibration();
        
        /// <summary>
        /// The server value crosses as a 32-bit Int32 and is passed by ref, so the caller's
        /// variable may come back changed.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027074)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        void set_ImageServer([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Int32 p0);

        [System.Runtime.InteropServices.DispIdAttribute(1745027074)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        int get_ImageServer();
        
        /// <summary>
        /// Set-only property. The MarshalAs IDispatch attribute means the assigned object is handed
        /// to the control as an IDispatch pointer, so it must be something the runtime can expose
        /// to COM that way.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027073)]
        object LipImage
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027073)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            set;
        }
        
        /// <summary>
        /// The bool crosses by ref, and the native side may overwrite it. The matching getter
        /// follows directly, in the setter-then-getter order.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027072)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        void set_LiveMode([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref bool p0);
        
        [System.Runtime.InteropServices.DispIdAttribute(1745027072)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        bool get_LiveMode();
        
        /// <summary>
        /// Takes the file object marshalled as a COM interface pointer and a window handle as
        /// Int32, both by ref, and returns an int. A caller holding an IntPtr window handle
        /// converts it to Int32 before the call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809354)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int DisplayReticule([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ref SVGControl.CSVGFile svgFile, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Int32 hWnd);
        
        /// <summary>
        /// Same shape as DisplayReticule, except the second argument is a device-context handle
        /// instead of a window handle. Both have their own DispIds and vtable slots.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809355)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int DisplayReticuleOnDC([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ref SVGControl.CSVGFile svgFile, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Int32 hdc);
        
        /// <summary>
        /// Takes no arguments, so it acts only on state the control already holds from earlier
        /// calls.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809356)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ClearReticule();
        
        /// <summary>
        /// Passes a window handle, a position and an origin, all by ref, as Single coordinates. The
        /// control may write back any of the four coordinates or the handle.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809360)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void RotateReticule([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Int32 hWnd, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Single xPos, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Single yPos, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Single xOrigin, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Single yOrigin);
        
        /// <summary>
        /// Same parameter layout as RotateReticule, but the first argument is a device-context
        /// handle. Picking the wrong one of the pair sends an hdc where an hWnd is expected,
        /// because both are plain Int32.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809361)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void RotateReticule1([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Int32 hdc, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Single xPos, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Single yPos, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Single xOrigin, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Single yOrigin);
        
        /// <summary>
        /// Moves using a window handle plus an x and y Single by ref. The 1-suffixed variant below
        /// takes a device context in the same position.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809365)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void MoveReticule([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Int32 hWnd, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Single lXpos, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Single lYpos);
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809366)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void MoveReticule1([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Int32 hdc, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Single lXpos, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Single lYpos);
        
        /// <summary>
        /// Both handles are Int32 by ref and the result is an int. The meaning of the returned
        /// value comes from the native control.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809371)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int SetOldObject([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Int32 hdc, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Int32 hOriginal);
        
        /// <summary>
        /// Hit-tests the Single point X, Y against the reticule and returns a value of the Handles
        /// enum. Both coordinates are ref, so the caller's variables may be adjusted by the
        /// control.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809372)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        SVGControl.Handles HitTestReticule([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Single X, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Single Y);
        
        /// <summary>
        /// Draws onto the device context given by hdc and reports the outcome as a bool.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809373)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool DrawSelectionHandles([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Int32 hdc);
        
        /// <summary>
        /// The element travels as a VARIANT because of UnmanagedType.Struct on an object parameter.
        /// The SVGTRANSLATE struct is passed by reference, so the control may rewrite both the
        /// element and the translation.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809374)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void MoveElement([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object anElement, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref SVGControl.SVGTRANSLATE aTranslate);
        
        /// <summary>
        /// Mirrors MoveElement with an SVGROTATE struct in place of the translation, marshalled the
        /// same way.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809375)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void RotateElement([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object anElement, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref SVGControl.SVGROTATE aRotate);
        
        /// <summary>
        /// Takes only a window handle by ref and returns nothing.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809376)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void InvalidateRegion([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Int32 hWnd);
        
        /// <summary>
        /// Unlike the Rotate and Move pairs, resizing has a single entry point, and it takes a
        /// device-context handle plus a position and an origin as Single values.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809377)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ResizeReticule([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Int32 hdc, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Single xPos, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Single yPos, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Single xOrigin, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Single yOrigin);
        
        /// <summary>
        /// Takes a device-context handle by ref and returns nothing.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809378)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void DrawTEST([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Int32 hdc);
        
        /// <summary>
        /// This and the two properties below configure the preview drawn by DisplayPreview and use
        /// the same colour enums as DefinedColour and ColourType.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027109)]
        VBRUN.ColorConstants PreviewColour
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027109)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(1745027109)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1745027108)]
        SVGControl.eCOLOURTYPE PreviewColourType
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027108)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(1745027108)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Read-only: there is no setter, so the SVGSCALE struct can only be read back from the
        /// control.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027107)]
        SVGControl.SVGSCALE PreviewScale
        {
            [System.Runtime.InteropServices.DispIdAttribute(1745027107)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Draws the file onto a device context at the given width and height, all passed by ref.
        /// Callers therefore need the width and height in local Int32 variables, and the control
        /// may write new values into them.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809382)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void DisplayPreview([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ref SVGControl.CSVGFile svgFile, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Int32 hdc, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Int32 lPreviewWidth, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Int32 lPreviewHeight);
        
        /// <summary>
        /// Follows the same ref-setter pattern as set_ImageServer, with its own DispId pair.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027111)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        void set_PeripheralServer([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Int32 p0);

        [System.Runtime.InteropServices.DispIdAttribute(1745027111)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        int get_PeripheralServer();
        
        /// <summary>
        /// MagnificationBase and Magnification are separate DispId pairs, each a by-ref Double
        /// setter followed by its getter.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027113)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        void set_MagnificationBase([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Double p0);

        [System.Runtime.InteropServices.DispIdAttribute(1745027113)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        double get_MagnificationBase();
        
        [System.Runtime.InteropServices.DispIdAttribute(1745027112)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        void set_Magnification([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Double p0);
        
        /// <summary>
        /// Last declared member, and therefore the last vtable slot this interface maps. New
        /// members would only be valid after this one if the native object really has those slots.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027112)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        double get_Magnification();
    }
}
