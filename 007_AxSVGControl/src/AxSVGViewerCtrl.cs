/*
 * Hosts the SVG viewer ActiveX control in Windows Forms and exposes its properties and methods as
 * .NET members. AxHost creates the COM object from the class id given to the base constructor and
 * then calls AttachInterfaces, which caches the typed interface in ocx. CreateSink then connects
 * an AxSVGViewerCtrlEventMulticaster to the control's __SVGViewerCtrl connection point, and
 * DetachSink disconnects it. Every public property accessor and every public method except the
 * constructor first tests ocx. When ocx is null it throws InvalidActiveXStateException naming
 * itself and the kind of access; otherwise it forwards straight to the COM object.
 */
namespace AxSVGControl
{
    using SVGControl;
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using VBRUN;

    [DesignTimeVisible(true), AxHost.ClsidAttribute("{34db0150-be76-11d6-a880-0090275bd48a}")]
    public class AxSVGViewerCtrl : AxHost
    {
        /// <summary>
        /// The typed COM interface set in AttachInterfaces. It is null before the object is
        /// attached or if the cast failed.
        /// </summary>
        private _SVGViewerCtrl ocx;
        /// <summary>
        /// The event sink handed to the connection point. A new one is made each time CreateSink
        /// runs.
        /// </summary>
        private AxSVGViewerCtrlEventMulticaster eventMulticaster;
        /// <summary>
        /// The connection from CreateSink, which DetachSink uses to disconnect. It stays null if
        /// connecting threw.
        /// </summary>
        private ConnectionPointCookie cookie;

        /// <summary>
        /// The string is the same class id as in the ClsidAttribute above; AxHost uses it to create
        /// the COM object.
        /// </summary>
        public AxSVGViewerCtrl() : base("34db0150-be76-11d6-a880-0090275bd48a")
        {
        }

        /// <summary>
        /// Hidden serialization keeps the designer from writing this value into form code, so it
        /// must be set at run time once the control exists.
        /// </summary>
        [DispId(0x4003000b), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual double mdTextAngle
        {
            get
            {
                // The getter and setter pass different ActiveXInvokeKind values, so the exception
                // says whether a read or a write was attempted.
                if (this.ocx == null)
                {
                    throw new InvalidActiveXStateException("mdTextAngle", ActiveXInvokeKind.PropertyGet);
                }
                // This reads the value from the live COM object on each call; nothing is cached in
                // the wrapper.
                return this.ocx.mdTextAngle;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new InvalidActiveXStateException("mdTextAngle", ActiveXInvokeKind.PropertySet);
                }
                this.ocx.mdTextAngle = value;
            }
        }

        /// <summary>
        /// eCOLOURTYPE and the other SVGControl types pass through unchanged between caller and COM
        /// object.
        /// </summary>
        [DispId(0x68030008), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual eCOLOURTYPE ColourType
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new InvalidActiveXStateException("ColourType", ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.ColourType;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new InvalidActiveXStateException("ColourType", ActiveXInvokeKind.PropertySet);
                }
                this.ocx.ColourType = value;
            }
        }

        /// <summary>
        /// Uses VBRUN.ColorConstants rather than System.Drawing.Color, so callers must supply
        /// values of that enumeration.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(0x68030007)]
        public virtual VBRUN.ColorConstants DefinedColour
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new InvalidActiveXStateException("DefinedColour", ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.DefinedColour;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new InvalidActiveXStateException("DefinedColour", ActiveXInvokeKind.PropertySet);
                }
                this.ocx.DefinedColour = value;
            }
        }

        /// <summary>
        /// Set-only: there is no getter. Browsable(false) also keeps it out of the property grid,
        /// and the value goes to the COM object as an untyped object.
        /// </summary>
        [Browsable(false), DispId(0x68030001), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual object LipImage
        {
            set
            {
                if (this.ocx == null)
                {
                    throw new InvalidActiveXStateException("LipImage", ActiveXInvokeKind.PropertySet);
                }
                this.ocx.LipImage = value;
            }
        }

        /// <summary>
        /// The three Preview members form a separate set of colour and scale settings next to
        /// ColourType and DefinedColour.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(0x68030025)]
        public virtual VBRUN.ColorConstants PreviewColour
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new InvalidActiveXStateException("PreviewColour", ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.PreviewColour;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new InvalidActiveXStateException("PreviewColour", ActiveXInvokeKind.PropertySet);
                }
                this.ocx.PreviewColour = value;
            }
        }

        [DispId(0x68030024), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual eCOLOURTYPE PreviewColourType
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new InvalidActiveXStateException("PreviewColourType", ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.PreviewColourType;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new InvalidActiveXStateException("PreviewColourType", ActiveXInvokeKind.PropertySet);
                }
                this.ocx.PreviewColourType = value;
            }
        }

        /// <summary>
        /// Get-only: no setter is exposed, so the scale can be read here but not changed.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(0x68030023)]
        public virtual SVGSCALE PreviewScale
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new InvalidActiveXStateException("PreviewScale", ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.PreviewScale;
            }
        }

        /// <summary>
        /// Reads a COM property but reports MethodInvoke in the exception, because the wrapper
        /// exposes it as a method rather than a property.
        /// </summary>
        public virtual double get_Magnification()
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("get_Magnification", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.Magnification;
        }

        public virtual double get_MagnificationBase()
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("get_MagnificationBase", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.MagnificationBase;
        }

        /// <summary>
        /// Returns the COM property's value as an int, as the interface declares it.
        /// </summary>
        public virtual int get_PeripheralServer()
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("get_PeripheralServer", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.PeripheralServer;
        }

        /// <summary>
        /// All four arguments are ref, so the COM call can write new values back into the caller's
        /// variables, including replacing svgFile.
        /// </summary>
        public virtual void DisplayPreview(ref CSVGFile svgFile, ref int hdc, ref int lPreviewWidth, ref int lPreviewHeight)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("DisplayPreview", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DisplayPreview(ref svgFile, ref hdc, ref lPreviewWidth, ref lPreviewHeight);
        }

        /// <summary>
        /// hdc is passed by ref, so the caller's variable may change after the call.
        /// </summary>
        public virtual void DrawTEST(ref int hdc)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("DrawTEST", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DrawTEST(ref hdc);
        }

        /// <summary>
        /// The position and origin values are passed by ref; the COM method may update them in
        /// place.
        /// </summary>
        public virtual void ResizeReticule(ref int hdc, ref float xPos, ref float yPos, ref float xOrigin, ref float yOrigin)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("ResizeReticule", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ResizeReticule(ref hdc, ref xPos, ref yPos, ref xOrigin, ref yOrigin);
        }

        public virtual void InvalidateRegion(ref int hWnd)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("InvalidateRegion", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.InvalidateRegion(ref hWnd);
        }

        /// <summary>
        /// anElement is an untyped object passed by ref, so the COM method may hand back a
        /// different object; aRotate is passed by ref as well.
        /// </summary>
        public virtual void RotateElement(ref object anElement, ref SVGROTATE aRotate)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("RotateElement", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.RotateElement(ref anElement, ref aRotate);
        }

        /// <summary>
        /// This has the same shape as RotateElement, with an SVGTRANSLATE in place of the rotation.
        /// </summary>
        public virtual void MoveElement(ref object anElement, ref SVGTRANSLATE aTranslate)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("MoveElement", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.MoveElement(ref anElement, ref aTranslate);
        }

        /// <summary>
        /// The bool result comes straight from the COM method; the wrapper adds no meaning to it.
        /// </summary>
        public virtual bool DrawSelectionHandles(ref int hdc)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("DrawSelectionHandles", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.DrawSelectionHandles(ref hdc);
        }

        /// <summary>
        /// x and y are ref, so the coordinates the caller passed may be changed by the hit test as
        /// well as the returned Handles value.
        /// </summary>
        public virtual Handles HitTestReticule(ref float x, ref float y)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("HitTestReticule", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.HitTestReticule(ref x, ref y);
        }

        /// <summary>
        /// The int result is passed through unchanged from the COM method.
        /// </summary>
        public virtual int SetOldObject(ref int hdc, ref int hOriginal)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("SetOldObject", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.SetOldObject(ref hdc, ref hOriginal);
        }

        /// <summary>
        /// This takes the same arguments as MoveReticule except the first, which is named hdc here
        /// and hWnd there. Each forwards to its own COM method.
        /// </summary>
        public virtual void MoveReticule1(ref int hdc, ref float lXpos, ref float lYpos)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("MoveReticule1", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.MoveReticule1(ref hdc, ref lXpos, ref lYpos);
        }

        public virtual void MoveReticule(ref int hWnd, ref float lXpos, ref float lYpos)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("MoveReticule", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.MoveReticule(ref hWnd, ref lXpos, ref lYpos);
        }

        /// <summary>
        /// This pairs with RotateReticule in the same way MoveReticule1 pairs with MoveReticule:
        /// hdc here, hWnd there.
        /// </summary>
        public virtual void RotateReticule1(ref int hdc, ref float xPos, ref float yPos, ref float xOrigin, ref float yOrigin)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("RotateReticule1", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.RotateReticule1(ref hdc, ref xPos, ref yPos, ref xOrigin, ref yOrigin);
        }

        public virtual void RotateReticule(ref int hWnd, ref float xPos, ref float yPos, ref float xOrigin, ref float yOrigin)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("RotateReticule", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.RotateReticule(ref hWnd, ref xPos, ref yPos, ref xOrigin, ref yOrigin);
        }

        /// <summary>
        /// Takes no arguments, but it still throws if called before the COM object is attached.
        /// </summary>
        public virtual void ClearReticule()
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("ClearReticule", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ClearReticule();
        }

        /// <summary>
        /// This pairs with DisplayReticule: the second argument is hdc here and hWnd there, and
        /// both return the COM method's int.
        /// </summary>
        public virtual int DisplayReticuleOnDC(ref CSVGFile svgFile, ref int hdc)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("DisplayReticuleOnDC", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.DisplayReticuleOnDC(ref svgFile, ref hdc);
        }

        public virtual int DisplayReticule(ref CSVGFile svgFile, ref int hWnd)
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("DisplayReticule", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.DisplayReticule(ref svgFile, ref hWnd);
        }

        public virtual bool get_LiveMode()
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("get_LiveMode", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.LiveMode;
        }

        public virtual int get_ImageServer()
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("get_ImageServer", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.ImageServer;
        }

        public virtual double get_Calibration()
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("get_Calibration", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.Calibration;
        }

        /// <summary>
        /// Unlike get_Calibration, this calls a COM method rather than reading a property, and the
        /// exception names it accordingly.
        /// </summary>
        public virtual double SVGCalibration()
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("SVGCalibration", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.SVGCalibration();
        }

        public virtual double get_Angle()
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("get_Angle", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.Angle;
        }

        public virtual bool get_ReticuleSelected()
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("get_ReticuleSelected", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.ReticuleSelected;
        }

        /// <summary>
        /// MouseModes is returned as the COM object reports it.
        /// </summary>
        public virtual MouseModes get_MouseMode()
        {
            if (this.ocx == null)
            {
                throw new InvalidActiveXStateException("get_MouseMode", ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.MouseMode;
        }

        /// <summary>
        /// Builds a multicaster with this wrapper as parent, then ConnectionPointCookie connects it
        /// to the __SVGViewerCtrl connection point of ocx. Any exception is caught and discarded. A
        /// failed connection leaves the control usable but without events, and cookie is not
        /// assigned.
        /// </summary>
        protected override void CreateSink()
        {
            try
            {
                this.eventMulticaster = new AxSVGViewerCtrlEventMulticaster(this);
                this.cookie = new ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(__SVGViewerCtrl));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Disconnects the connection made in CreateSink. If CreateSink never set cookie, the
        /// resulting exception is caught here, so teardown still continues.
        /// </summary>
        protected override void DetachSink()
        {
            try
            {
                this.cookie.Disconnect();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// GetOcx returns the created COM object. The cast throws if that object does not provide
        /// _SVGViewerCtrl; the catch then leaves ocx null, so later members throw
        /// InvalidActiveXStateException instead.
        /// </summary>
        protected override void AttachInterfaces()
        {
            try
            {
                this.ocx = (_SVGViewerCtrl) this.GetOcx();
            }
            catch (Exception)
            {
            }
        }
    }
}
