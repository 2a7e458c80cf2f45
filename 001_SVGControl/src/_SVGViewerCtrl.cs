/*
 * Declares the managed view of a COM viewer control's dual interface, so .NET code can call an
 * existing COM object through its vtable or through IDispatch. Properties hold the mouse mode,
 * calibration, angle, magnification and server numbers. The methods draw, move, rotate, resize and
 * hit-test a reticule against a window handle or a device context. Window and DC handles cross the
 * boundary as 32-bit unsigned values passed by reference, and CSVGFile objects cross as interface
 * pointers.
 */
namespace SVGControl {
    using System;
    using System.Runtime.InteropServices;
    
    [Guid("5334A5EC-65D9-493A-9E85-909FA8E72600")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public partial interface _SVGViewerCtrl {
        
        [DispId(1745027078)]
        MouseModes MouseMode { [param: In] [param: Out] set; get; }
        
        /// <summary>
        /// VariantBool marshals the setter's value as a COM VARIANT_BOOL, which is -1 for true and
        /// 0 for false, instead of a 4-byte Win32 BOOL.
        /// </summary>
        [DispId(1745027077)]
        bool ReticuleSelected { get; [param: In] [param: Out] [param: MarshalAs(UnmanagedType.VariantBool)] set; }
        
        [DispId(1745027076)]
        double Angle { get; [param: In] [param: Out] [param: MarshalAs(UnmanagedType.R8)] set; }
        
        [DispId(1610809353)]
        double SVGCalibration();
        
        [DispId(1745027075)]
        double Calibration { [param: In] [param: Out] [param: MarshalAs(UnmanagedType.R8)] set; get; }
        
        [DispId(1745027074)]
        int ImageServer { [param: In] [param: Out] [param: MarshalAs(UnmanagedType.I4)] set; get; }
        
        [DispId(1745027072)]
        bool LiveMode { [param: In] [param: Out] [param: MarshalAs(UnmanagedType.VariantBool)] set; get; }
        
        /// <summary>
        /// Both arguments are [In][Out] ref, so the callee may overwrite the caller's CSVGFile
        /// reference and handle variable. The method is not PreserveSig, so a failing HRESULT is
        /// thrown as a COMException and the int is the method's own return value.
        /// </summary>
        [DispId(1610809354)]
        int DisplayReticule([In] [Out] [MarshalAs(UnmanagedType.Interface)] ref CSVGFile svgFile, [In] [Out] [MarshalAs(UnmanagedType.U4)] ref int hWnd);
        
        [DispId(1610809355)]
        int DisplayReticuleOnDC([In] [Out] [MarshalAs(UnmanagedType.Interface)] ref CSVGFile svgFile, [In] [Out] [MarshalAs(UnmanagedType.U4)] ref int hdc);
        
        [DispId(1610809356)]
        void ClearReticule();
        
        [DispId(1610809360)]
        void RotateReticule([In] [Out] [MarshalAs(UnmanagedType.U4)] ref int hWnd, [In] [Out] [MarshalAs(UnmanagedType.R4)] ref float xPos, [In] [Out] [MarshalAs(UnmanagedType.R4)] ref float yPos, [In] [Out] [MarshalAs(UnmanagedType.R4)] ref float xOrigin, [In] [Out] [MarshalAs(UnmanagedType.R4)] ref float yOrigin);
        
        [DispId(1610809361)]
        void RotateReticule1([In] [Out] [MarshalAs(UnmanagedType.U4)] ref int hdc, [In] [Out] [MarshalAs(UnmanagedType.R4)] ref float xPos, [In] [Out] [MarshalAs(UnmanagedType.R4)] ref float yPos, [In] [Out] [MarshalAs(UnmanagedType.R4)] ref float xOrigin, [In] [Out] [MarshalAs(UnmanagedType.R4)] ref float yOrigin);
        
        [DispId(1610809365)]
        void MoveReticule([In] [Out] [MarshalAs(UnmanagedType.U4)] ref int hWnd, [In] [Out] [MarshalAs(UnmanagedType.R4)] ref float lXpos, [In] [Out] [MarshalAs(UnmanagedType.R4)] ref float lYpos);
        
        [DispId(1610809366)]
        void MoveReticule1([In] [Out] [MarshalAs(UnmanagedType.U4)] ref int hdc, [In] [Out] [MarshalAs(UnmanagedType.R4)] ref float lXpos, [In] [Out] [MarshalAs(UnmanagedType.R4)] ref float lYpos);
        
        /// <summary>
        /// The return is a 32-bit unsigned value held in an int, so any result above int.MaxValue
        /// appears negative in managed code.
        /// </summary>
        [DispId(1610809371)]
        [return: MarshalAs(UnmanagedType.U4)]
        int SetOldObject([In] [Out] [MarshalAs(UnmanagedType.U4)] ref int hdc, [In] [Out] [MarshalAs(UnmanagedType.U4)] ref int hOriginal);
        
        [DispId(1610809372)]
        Handles HitTestReticule([In] [Out] [MarshalAs(UnmanagedType.R4)] ref float X, [In] [Out] [MarshalAs(UnmanagedType.R4)] ref float Y);
        
        [DispId(1610809373)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool DrawSelectionHandles([In] [Out] [MarshalAs(UnmanagedType.U4)] ref int hdc);
        
        /// <summary>
        /// UnmanagedType.Struct marshals anElement as a COM VARIANT. The SVGTRANSLATE struct goes
        /// by reference in both directions, so any changes the callee makes are visible to the
        /// caller afterwards.
        /// </summary>
        [DispId(1610809374)]
        void MoveElement([In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object anElement, [In] [Out] ref SVGTRANSLATE aTranslate);
        
        [DispId(1610809375)]
        void RotateElement([In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object anElement, [In] [Out] ref SVGROTATE aRotate);
        
        [DispId(1610809376)]
        void InvalidateRegion([In] [Out] [MarshalAs(UnmanagedType.U4)] ref int hWnd);
        
        [DispId(1610809377)]
        void ResizeReticule([In] [Out] [MarshalAs(UnmanagedType.U4)] ref int hdc, [In] [Out] [MarshalAs(UnmanagedType.R4)] ref float xPos, [In] [Out] [MarshalAs(UnmanagedType.R4)] ref float yPos, [In] [Out] [MarshalAs(UnmanagedType.R4)] ref float xOrigin, [In] [Out] [MarshalAs(UnmanagedType.R4)] ref float yOrigin);
        
        [DispId(1610809378)]
        void DrawTEST([In] [Out] [MarshalAs(UnmanagedType.U4)] ref int hdc);
        
        /// <summary>
        /// The preview width and height are U4 by reference, so a negative int such as -1 reaches
        /// the callee as 4294967295.
        /// </summary>
        [DispId(1610809382)]
        void DisplayPreview([In] [Out] [MarshalAs(UnmanagedType.Interface)] ref CSVGFile svgFile, [In] [Out] [MarshalAs(UnmanagedType.U4)] ref int hdc, [In] [Out] [MarshalAs(UnmanagedType.U4)] ref int lPreviewWidth, [In] [Out] [MarshalAs(UnmanagedType.U4)] ref int lPreviewHeight);
        
        [DispId(1745027111)]
        int PeripheralServer { [param: In] [param: Out] [param: MarshalAs(UnmanagedType.I4)] set; get; }
        
        [DispId(1745027113)]
        double MagnificationBase { [param: In] [param: Out] [param: MarshalAs(UnmanagedType.R8)] set; get; }
        
        [DispId(1745027112)]
        double Magnification { [param: In] [param: Out] [param: MarshalAs(UnmanagedType.R8)] set; get; }
    }
}
