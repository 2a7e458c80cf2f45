/*
 * Declares a managed view of a dual COM interface to a native viewer control, so .NET code can set
 * its colour, angle, calibration, magnification and mode values and draw, move, rotate, resize or
 * hit-test a reticule and a preview on window handles or device contexts. The runtime's COM
 * interop supplies the member bodies, and callers get an instance by casting a COM object that
 * answers QueryInterface for the interface GUID. Declaration order is binding: each member takes
 * the next vtable slot after the reserved gap, so members must not be reordered, inserted or
 * removed.
 */
namespace SVGControl
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using stdole;
    
    
    /// <summary>
    /// The GUID is the interface ID used in QueryInterface, and the dual flag lets calls bind early
    /// through the vtable while the DispIds still serve late-bound IDispatch callers.
    /// </summary>
    [ComImport]
    [Guid("45D11265-975F-4311-8BD1-8F1E2410DAB9")]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface SVGViewerCtrl___v1
    {
        /// <summary>
        /// The runtime treats a SpecialName member with this name pattern as reserved vtable slots
        /// rather than a callable method, so the members below start at the native slot positions;
        /// removing it would send every call to the wrong slot.
        /// </summary>
        [SpecialName]
        void _VtblGap7_482();
        
        /// <summary>
        /// Unlike the paired get_/set_ methods below, this property's setter takes its value by
        /// value rather than by reference.
        /// </summary>
        [DispId(1073938443)]
        double mdTextAngle
        {
            [DispId(1073938443)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1073938443)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// Enum values cross the boundary as their underlying integers, so the members of
        /// eCOLOURTYPE must keep the numbering the native control expects.
        /// </summary>
        [DispId(1745027080)]
        eCOLOURTYPE ColourType
        {
            [DispId(1745027080)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1745027080)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In]
            set;
        }
        
        [DispId(1745027079)]
        VBRUN.ColorConstants DefinedColour
        {
            [DispId(1745027079)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1745027079)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// The setter is declared before the getter here, while other pairs below put the getter
        /// first; each order mirrors the native slot layout and must be kept.
        /// </summary>
        [DispId(1745027078)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_MouseMode([In] [Out] ref MouseModes value);
        
        /// <summary>
        /// Returns the current mode as a MouseModes value straight from the native control.
        /// </summary>
        [DispId(1745027078)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        MouseModes get_MouseMode();
        
        /// <summary>
        /// The getter comes first for this pair, the reverse of MouseMode above.
        /// </summary>
        [DispId(1745027077)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool get_ReticuleSelected();
        
        /// <summary>
        /// The value goes by reference, so the caller's variable is passed by address and may be
        /// written back on return.
        /// </summary>
        [DispId(1745027077)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_ReticuleSelected([In] [Out] ref bool value);
        
        [DispId(1745027076)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        double get_Angle();
        
        [DispId(1745027076)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_Angle([In] [Out] ref double value);
        
        /// <summary>
        /// A plain method with its own DispId, separate from the Calibration property pair that
        /// follows.
        /// </summary>
        [DispId(1610809353)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        double SVGCalibration();
        
        [DispId(1745027075)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_Calibration([In] [Out] ref double value);
        
        [DispId(1745027075)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        double get_Calibration();
        
        /// <summary>
        /// Like the other set_ methods, this takes a ref argument, so a literal cannot be passed
        /// directly and a local variable is needed.
        /// </summary>
        [DispId(1745027074)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_ImageServer([In] [Out] ref int value);
        
        [DispId(1745027074)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int get_ImageServer();
        
        /// <summary>
        /// Write-only: no getter is declared, so the image cannot be read back through this
        /// interface, and the argument is marshaled as an IDispatch pointer, so it must be a
        /// COM-visible object.
        /// </summary>
        [DispId(1745027073)]
        object LipImage
        {
            [DispId(1745027073)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In]
            [param: MarshalAs(UnmanagedType.IDispatch)]
            set;
        }
        
        [DispId(1745027072)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_LiveMode([In] [Out] ref bool value);
        
        [DispId(1745027072)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool get_LiveMode();
        
        /// <summary>
        /// The SVG file goes across as an interface pointer by reference, and the window handle is
        /// passed as a 32-bit integer.
        /// </summary>
        [DispId(1610809354)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int DisplayReticule([In] [Out] [MarshalAs(UnmanagedType.Interface)] ref CSVGFile svgFile, [In] [Out] ref int hWnd);
        
        /// <summary>
        /// Same inputs as DisplayReticule but drawn onto a device context handle instead of a
        /// window.
        /// </summary>
        [DispId(1610809355)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int DisplayReticuleOnDC([In] [Out] [MarshalAs(UnmanagedType.Interface)] ref CSVGFile svgFile, [In] [Out] ref int hdc);
        
        [DispId(1610809356)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ClearReticule();
        
        /// <summary>
        /// The window-handle form; RotateReticule1 below takes a device context with the same four
        /// single-precision coordinates.
        /// </summary>
        [DispId(1610809360)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void RotateReticule([In] [Out] ref int hWnd, [In] [Out] ref float xPos, [In] [Out] ref float yPos, [In] [Out] ref float xOrigin, [In] [Out] ref float yOrigin);
        
        [DispId(1610809361)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void RotateReticule1([In] [Out] ref int hdc, [In] [Out] ref float xPos, [In] [Out] ref float yPos, [In] [Out] ref float xOrigin, [In] [Out] ref float yOrigin);
        
        /// <summary>
        /// The window-handle form of the move; MoveReticule1 below takes a device context instead.
        /// </summary>
        [DispId(1610809365)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void MoveReticule([In] [Out] ref int hWnd, [In] [Out] ref float lXpos, [In] [Out] ref float lYpos);
        
        [DispId(1610809366)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void MoveReticule1([In] [Out] ref int hdc, [In] [Out] ref float lXpos, [In] [Out] ref float lYpos);
        
        /// <summary>
        /// Takes a device context and a second handle by reference and returns an integer result.
        /// </summary>
        [DispId(1610809371)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int SetOldObject([In] [Out] ref int hdc, [In] [Out] ref int hOriginal);
        
        /// <summary>
        /// Returns a Handles enum value for the point given, so its numbering must match the native
        /// control's.
        /// </summary>
        [DispId(1610809372)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        Handles HitTestReticule([In] [Out] ref float X, [In] [Out] ref float Y);
        
        [DispId(1610809373)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool DrawSelectionHandles([In] [Out] ref int hdc);
        
        /// <summary>
        /// UnmanagedType.Struct on an object parameter marshals it as a VARIANT, and the
        /// SVGTRANSLATE struct must keep the native field layout to cross by reference.
        /// </summary>
        [DispId(1610809374)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void MoveElement([In] [MarshalAs(UnmanagedType.Struct)] [Out] ref object anElement, [In] [Out] ref SVGTRANSLATE aTranslate);
        
        /// <summary>
        /// Same VARIANT marshaling as MoveElement, with an SVGROTATE struct whose layout must match
        /// the native one.
        /// </summary>
        [DispId(1610809375)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void RotateElement([In] [MarshalAs(UnmanagedType.Struct)] [Out] ref object anElement, [In] [Out] ref SVGROTATE aRotate);
        
        [DispId(1610809376)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void InvalidateRegion([In] [Out] ref int hWnd);
        
        /// <summary>
        /// Takes a device context handle and the same four coordinate values as the rotate methods.
        /// </summary>
        [DispId(1610809377)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ResizeReticule([In] [Out] ref int hdc, [In] [Out] ref float xPos, [In] [Out] ref float yPos, [In] [Out] ref float xOrigin, [In] [Out] ref float yOrigin);
        
        [DispId(1610809378)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void DrawTEST([In] [Out] ref int hdc);
        
        /// <summary>
        /// The preview colour and its type are separate settings, mirroring the ColourType and
        /// DefinedColour pair above.
        /// </summary>
        [DispId(1745027109)]
        VBRUN.ColorConstants PreviewColour
        {
            [DispId(1745027109)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1745027109)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In]
            set;
        }
        
        [DispId(1745027108)]
        eCOLOURTYPE PreviewColourType
        {
            [DispId(1745027108)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(1745027108)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// Read-only: only a getter is declared, so the scale is reported by the control and cannot
        /// be set here.
        /// </summary>
        [DispId(1745027107)]
        SVGSCALE PreviewScale
        {
            [DispId(1745027107)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        /// <summary>
        /// Every argument is passed by reference, including the width and height, so plain local
        /// variables must be supplied.
        /// </summary>
        [DispId(1610809382)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void DisplayPreview([In] [Out] [MarshalAs(UnmanagedType.Interface)] ref CSVGFile svgFile, [In] [Out] ref int hdc, [In] [Out] ref int lPreviewWidth, [In] [Out] ref int lPreviewHeight);
        
        /// <summary>
        /// The value is passed by reference as a 32-bit integer, the same pattern as ImageServer.
        /// </summary>
        [DispId(1745027111)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_PeripheralServer([In] [Out] ref int value);
        
        [DispId(1745027111)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int get_PeripheralServer();
        
        /// <summary>
        /// Magnification and MagnificationBase are independent properties, each with its own DispId
        /// and ref-taking setter.
        /// </summary>
        [DispId(1745027113)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_MagnificationBase([In] [Out] ref double value);
        
        [DispId(1745027113)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        double get_MagnificationBase();
        
        [DispId(1745027112)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_Magnification([In] [Out] ref double value);
        
        /// <summary>
        /// Last declared member, so it occupies the final vtable slot in this layout.
        /// </summary>
        [DispId(1745027112)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        double get_Magnification();
    }
}
