// Stand-in for the LEADTOOLS Raster View ActiveX control (AxLTRASTERVIEWLib.AxLEADRasterView, an AxHost around
// a COM control that cannot run here). A plain Control that paints its bitmap with zoom, fit, scroll bars,
// rubber band, magnifier and pan window, and raises its events through the interop's event sink
// (006's AxLEADRasterViewEventMulticaster). Called members only. The stored OcxState (licence) is ignored.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Leadtools;
using LTRASTERLib;
using LTRASTERVIEWLib;

namespace AxLTRASTERVIEWLib
{
    /// <summary>What the annotation container draws and handles on the view (image coordinates).</summary>
    internal interface IRasterViewOverlay
    {
        void Paint(Graphics g);
        bool MouseDown(MouseButtons button, PointF p, float tolerance);
        void MouseMove(PointF p);
        void MouseUp(PointF p);
        void KeyDown(Keys key);
    }

    public class AxLEADRasterView : Control, ISupportInitialize
    {
        /// <summary>Scroll bar state as the control reports it (Pos runs from Min to Max).</summary>
        public class ScrollInfo
        {
            readonly AxLEADRasterView _owner;
            readonly ScrollBar _bar;
            internal ScrollInfo(AxLEADRasterView owner, ScrollBar bar) { _owner = owner; _bar = bar; }
            public int Min { get { return 0; } }
            public int Max { get { return Math.Max(0, _bar.Maximum - _bar.LargeChange + 1); } }
            public int Page { get { return _bar.LargeChange; } }
            public bool Visible { get { return _bar.Visible; } }
            /// <summary>The bar's thickness.</summary>
            public float Width { get { return _bar is VScrollBar ? _bar.Width : _bar.Height; } }
            public int Pos
            {
                get { return _bar.Value; }
                set { _bar.Value = Math.Max(0, Math.Min(Max, value)); _owner.Invalidate(); }
            }
        }

        readonly AxLEADRasterViewEventMulticaster _sink;
        readonly HScrollBar _hBar = new HScrollBar { Visible = false };
        readonly VScrollBar _vBar = new VScrollBar { Visible = false };
        readonly ScrollInfo _hInfo, _vInfo;
        PaintSizeModeConstants _paintSizeMode;
        float _zoomFactor = 100;
        internal IRasterViewOverlay Overlay;
        bool _overlayDrag, _rubberDrag, _rubberUp, _panDrag;
        PointF _dragStart;
        Form _panWindow;
        float _magWidth, _magHeight, _magZoom;
        PointF _magPos;
        bool _magShown;

        public AxLEADRasterView()
        {
            _sink = new AxLEADRasterViewEventMulticaster(this);
            _hInfo = new ScrollInfo(this, _hBar);
            _vInfo = new ScrollInfo(this, _vBar);
            Raster = new LEADRaster();
            Raster.Changed += (s, e) => { UpdateLayout(); Invalidate(); if (_panWindow != null) _panWindow.Invalidate(); };
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.Selectable, true);
            _hBar.Scroll += (s, e) => { Invalidate(); _sink.Scroll(); };
            _vBar.Scroll += (s, e) => { Invalidate(); _sink.Scroll(); };
            Controls.Add(_hBar);
            Controls.Add(_vBar);
            PanWinWidth = PanWinHeight = 200;
        }

        /// <summary>
        /// Both do nothing here. AxHost, by contrast, defers creating the ActiveX control until
        /// EndInit.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
        public AxHost.State OcxState { get; set; }
        /// <summary>
        /// Returns this stub control itself, whereas AxHost.GetOcx returns the wrapped COM object.
        /// </summary>
        public object GetOcx() { return this; }

        public LEADRaster Raster { get; private set; }
        public ScrollInfo HScrollInfo { get { return _hInfo; } }
        public ScrollInfo VScrollInfo { get { return _vInfo; } }

        public PaintSizeModeConstants PaintSizeMode
        {
            get { return _paintSizeMode; }
            set { _paintSizeMode = value; UpdateLayout(); Invalidate(); }
        }

        /// <summary>Percent of the actual size, used in sizeScaleFactor mode.</summary>
        public float PaintZoomFactor
        {
            get { return _zoomFactor; }
            set { _zoomFactor = value; UpdateLayout(); Invalidate(); }
        }

        public bool CenterImage { get; set; }
        public bool EnableScroll { get; set; }
        /// <summary>
        /// DoubleBuffer, AutoSetRects, Appearance, BorderStyle, EnableKeyboard, ScaleMode,
        /// MagGlassFlags and EnableMagGlassEvent are only stored. Nothing in this stub reads them,
        /// whereas the control applies them.
        /// </summary>
        public int DoubleBuffer { get; set; }
        public bool AutoSetRects { get; set; }
        public bool AutoPan { get; set; }
        public short Appearance { get; set; }
        public short BorderStyle { get; set; }
        public bool EnableKeyboard { get; set; }
        public RasterScaleModeConstants ScaleMode { get; set; }
        public bool PanWinSysMenu { get; set; }
        public float PanWinWidth { get; set; }
        public float PanWinHeight { get; set; }
        public int MagGlassFlags { get; set; }
        public bool EnableMagGlassEvent { get; set; }

        Size Viewport
        {
            get
            {
                return new Size(ClientSize.Width - (_vBar.Visible ? _vBar.Width : 0), ClientSize.Height - (_hBar.Visible ? _hBar.Height : 0));
            }
        }

        public float ScaleWidth { get { return Viewport.Width; } }
        public float ScaleHeight { get { return Viewport.Height; } }

        RasterImage Image { get { return Raster.Image; } }

        float Zoom
        {
            get
            {
                RasterImage image = Image;
                if (image == null) return 1;
                switch (_paintSizeMode)
                {
                    case PaintSizeModeConstants.sizeBestFit:
                        return Math.Min((float)ClientSize.Width / image.Width, (float)ClientSize.Height / image.Height);
                    case PaintSizeModeConstants.sizeScaleFactor:
                        return _zoomFactor / 100;
                    default:
                        return 1;
                }
            }
        }

        /// <summary>Where the image is painted, in window coordinates.</summary>
        public float DstWidth { get { return Image == null ? 0 : Image.Width * Zoom; } }
        public float DstHeight { get { return Image == null ? 0 : Image.Height * Zoom; } }
        public float DstLeft { get { return DstWidth < Viewport.Width && CenterImage ? (Viewport.Width - DstWidth) / 2 : -_hBar.Value; } }
        public float DstTop { get { return DstHeight < Viewport.Height && CenterImage ? (Viewport.Height - DstHeight) / 2 : -_vBar.Value; } }

        /// <summary>Shows the scroll bars the zoomed image needs and keeps their ranges.</summary>
        void UpdateLayout()
        {
            bool h = false, v = false;
            for (int i = 0; i < 2; i++)
            {
                h = EnableScroll && DstWidth > ClientSize.Width - (v ? _vBar.Width : 0);
                v = EnableScroll && DstHeight > ClientSize.Height - (h ? _hBar.Height : 0);
            }
            _hBar.Visible = h;
            _vBar.Visible = v;
            _hBar.SetBounds(0, ClientSize.Height - _hBar.Height, Viewport.Width, _hBar.Height);
            _vBar.SetBounds(ClientSize.Width - _vBar.Width, 0, _vBar.Width, Viewport.Height);
            SetRange(_hBar, DstWidth, Viewport.Width);
            SetRange(_vBar, DstHeight, Viewport.Height);
        }

        static void SetRange(ScrollBar bar, float total, int page)
        {
            bar.Maximum = Math.Max(0, (int)total - 1);
            bar.LargeChange = Math.Max(1, page);
            bar.SmallChange = Math.Max(1, page / 10);
            bar.Value = Math.Max(0, Math.Min(bar.Value, Math.Max(0, bar.Maximum - bar.LargeChange + 1)));
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateLayout();
            Invalidate();
        }

        Matrix ImageToWindow()
        {
            var m = new Matrix();
            m.Translate(DstLeft, DstTop);
            m.Scale(Zoom, Zoom);
            return m;
        }

        PointF ToImage(PointF p) { return new PointF((p.X - DstLeft) / Zoom, (p.Y - DstTop) / Zoom); }

        /// <summary>
        /// The ActiveX window does not clip sibling windows laid over it, so it shows through a window that paints
        /// nothing of its own (004's MouseEventInterceptor); X clips them, so the view paints into those windows too.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            PaintView(e.Graphics);
            if (_panWindow != null) _panWindow.Invalidate();
            if (Parent == null) return;
            foreach (Control above in Parent.Controls)
            {
                if (above == this) break;
                if (!above.Visible || !above.Bounds.IntersectsWith(Bounds)) continue;
                using (Graphics g = above.CreateGraphics())
                {
                    g.TranslateTransform(Left - above.Left, Top - above.Top);
                    PaintView(g);
                }
            }
        }

        void PaintView(Graphics g)
        {
            g.Clear(BackColor);
            RasterImage image = Image;
            if (image == null) return;
            g.InterpolationMode = Zoom < 1 ? InterpolationMode.HighQualityBilinear : InterpolationMode.NearestNeighbor;
            g.DrawImage(image.Bitmap, new RectangleF(DstLeft, DstTop, DstWidth, DstHeight));
            if (Overlay != null)
            {
                GraphicsState state = g.Save();
                g.Transform = ImageToWindow();
                Overlay.Paint(g);
                g.Restore(state);
            }
            if (RubberBandVisible)
            {
                float l = Math.Min(RubberBandLeft, RubberBandLeft + RubberBandWidth);
                float t = _rubberDrag && _rubberUp ? RubberBandTop - RubberBandHeight : RubberBandTop;
                using (var pen = new Pen(Color.White) { DashStyle = DashStyle.Dash })
                    g.DrawRectangle(pen, l, t, Math.Abs(RubberBandWidth), Math.Abs(RubberBandHeight));
            }
            if (_magShown && HasMagGlass) PaintMagGlass(g, image);
        }

        #region Rubber band

        public float RubberBandLeft { get; set; }
        public float RubberBandTop { get; set; }
        public float RubberBandWidth { get; set; }
        public float RubberBandHeight { get; set; }
        public bool AutoRubberBand { get; set; }

        public bool RubberBandVisible
        {
            get { return _rubberBandVisible; }
            set { _rubberBandVisible = value; Invalidate(); }
        }
        bool _rubberBandVisible;

        public void SetRubberBandRect(float left, float top, float width, float height)
        {
            RubberBandLeft = left; RubberBandTop = top; RubberBandWidth = width; RubberBandHeight = height;
            Invalidate();
        }

        #endregion

        #region Mouse and keyboard

        static short Button(MouseButtons b) { return (short)(b == MouseButtons.Left ? 1 : b == MouseButtons.Right ? 2 : 0); }

        static short Shift(Keys k)
        {
            return (short)(((k & Keys.Shift) != 0 ? 1 : 0) | ((k & Keys.Control) != 0 ? 2 : 0) | ((k & Keys.Alt) != 0 ? 4 : 0));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            _dragStart = e.Location;
            if (Image != null && e.Button == MouseButtons.Left)
            {
                _overlayDrag = Overlay != null && Overlay.MouseDown(e.Button, ToImage(e.Location), 5 / Zoom);
                _rubberDrag = !_overlayDrag && AutoRubberBand;
                _panDrag = !_overlayDrag && !_rubberDrag && AutoPan;
                if (_rubberDrag) SetRubberBandRect(e.X, e.Y, 0, 0);
            }
            _sink.MouseDown(Button(e.Button), Shift(ModifierKeys), e.X, e.Y);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_overlayDrag) Overlay.MouseMove(ToImage(e.Location));
            if (_rubberDrag)
            {
                RubberBandWidth = e.X - _dragStart.X;
                RubberBandHeight = Math.Abs(e.Y - _dragStart.Y);
                _rubberUp = e.Y < _dragStart.Y;
                RubberBandTop = _dragStart.Y;
                RubberBandVisible = true;
            }
            if (_panDrag)
            {
                _hInfo.Pos -= (int)(e.X - _dragStart.X);
                _vInfo.Pos -= (int)(e.Y - _dragStart.Y);
                _dragStart = e.Location;
                _sink.Scroll();
            }
            _sink.MouseMove(Button(e.Button), Shift(ModifierKeys), e.X, e.Y);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (_overlayDrag) Overlay.MouseUp(ToImage(e.Location));
            bool rubberBand = _rubberDrag;
            _overlayDrag = _rubberDrag = _panDrag = false;
            if (rubberBand) _sink.RubberBand();
            _sink.MouseUp(Button(e.Button), Shift(ModifierKeys), e.X, e.Y);
        }

        protected override bool IsInputKey(Keys keyData) { return true; }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (Overlay != null) Overlay.KeyDown(e.KeyData);
            _sink.KeyDown((short)e.KeyCode, Shift(e.Modifiers));
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            _sink.KeyUp((short)e.KeyCode, Shift(e.Modifiers));
        }

        #endregion

        public void ForceRepaint()
        {
            Invalidate();
            Update();
        }

        #region Magnifying glass

        public bool HasMagGlass { get; private set; }

        /// <summary>zoom is a percentage; the glass shows the image under its centre.</summary>
        public void StartMagGlass(float width, float height, int zoom, int penColor, int backColor, bool ellipse,
            float borderSize, bool border3D, CrosshairConstants crosshair, bool ignoreRegion, bool zoomFromCenter)
        {
            // Only the width, the height and the zoom are kept. The colours, ellipse shape,
            // border, crosshair, region and centre arguments are ignored, so the glass is always a
            // plain rectangle with a black frame.
            _magWidth = width; _magHeight = height; _magZoom = zoom / 100f;
            HasMagGlass = true;
        }

        public void StopMagGlass() { HasMagGlass = false; _magShown = false; Invalidate(); }
        public void ShowMagGlass(bool show) { _magShown = show; Invalidate(); }
        public void SetMagGlassPos(float x, float y) { _magPos = new PointF(x, y); Invalidate(); }

        void PaintMagGlass(Graphics g, RasterImage image)
        {
            var glass = new RectangleF(_magPos.X - _magWidth / 2, _magPos.Y - _magHeight / 2, _magWidth, _magHeight);
            PointF c = ToImage(_magPos);
            float w = _magWidth / (Zoom * _magZoom), h = _magHeight / (Zoom * _magZoom);
            g.DrawImage(image.Bitmap, glass, new RectangleF(c.X - w / 2, c.Y - h / 2, w, h), GraphicsUnit.Pixel);
            g.DrawRectangle(Pens.Black, glass.X, glass.Y, glass.Width, glass.Height);
        }

        #endregion

        #region Pan window

        /// <summary>A small window with the whole image and the visible part framed; dragging in it scrolls the view.</summary>
        public void ShowPanWin(bool show)
        {
            if (!show)
            {
                if (_panWindow != null) _panWindow.Dispose();
                _panWindow = null;
                return;
            }
            if (_panWindow != null) return;
            _panWindow = new Form
            {
                FormBorderStyle = PanWinSysMenu ? FormBorderStyle.FixedToolWindow : FormBorderStyle.SizableToolWindow,
                ShowInTaskbar = false, StartPosition = FormStartPosition.Manual, Text = string.Empty,
                ClientSize = new Size((int)PanWinWidth, (int)PanWinHeight), Owner = FindForm()
            };
            _panWindow.Location = PointToScreen(Point.Empty);
            _panWindow.Paint += PanWindow_Paint;
            MouseEventHandler move = (s, e) => { if (e.Button == MouseButtons.Left) PanTo(e.Location); };
            _panWindow.MouseDown += move;
            _panWindow.MouseMove += move;
            _panWindow.Show();
        }

        float PanScale
        {
            get { return Image == null ? 1 : Math.Min(_panWindow.ClientSize.Width / (float)Image.Width, _panWindow.ClientSize.Height / (float)Image.Height); }
        }

        void PanWindow_Paint(object sender, PaintEventArgs e)
        {
            RasterImage image = Image;
            if (image == null) return;
            float s = PanScale;
            e.Graphics.DrawImage(image.Bitmap, 0, 0, image.Width * s, image.Height * s);
            PointF tl = ToImage(PointF.Empty);
            e.Graphics.DrawRectangle(Pens.Red, tl.X * s, tl.Y * s, Viewport.Width / Zoom * s, Viewport.Height / Zoom * s);
        }

        void PanTo(Point p)
        {
            _hInfo.Pos = (int)(p.X / PanScale * Zoom - Viewport.Width / 2);
            _vInfo.Pos = (int)(p.Y / PanScale * Zoom - Viewport.Height / 2);
            _panWindow.Invalidate();
            _sink.Scroll();
        }

        #endregion

        #region Events raised through the event sink

        public event _LEADRasterViewEvents_MouseDownEventHandler MouseDownEvent;
        public event _LEADRasterViewEvents_MouseMoveEventHandler MouseMoveEvent;
        public event _LEADRasterViewEvents_MouseUpEventHandler MouseUpEvent;
        public event _LEADRasterViewEvents_KeyDownEventHandler KeyDownEvent;
        public event _LEADRasterViewEvents_KeyUpEventHandler KeyUpEvent;
        public event EventHandler RubberBand;
        public new event EventHandler Scroll;

        public void RaiseOnMouseDownEvent(_LEADRasterViewEvents_MouseDownEvent e) { RaiseOnMouseDownEvent(this, e); }
        public void RaiseOnMouseUpEvent(_LEADRasterViewEvents_MouseUpEvent e) { RaiseOnMouseUpEvent(this, e); }
        public void RaiseOnMouseDownEvent(object sender, _LEADRasterViewEvents_MouseDownEvent e) { if (MouseDownEvent != null) MouseDownEvent(sender, e); }
        public void RaiseOnMouseMoveEvent(object sender, _LEADRasterViewEvents_MouseMoveEvent e) { if (MouseMoveEvent != null) MouseMoveEvent(sender, e); }
        public void RaiseOnMouseUpEvent(object sender, _LEADRasterViewEvents_MouseUpEvent e) { if (MouseUpEvent != null) MouseUpEvent(sender, e); }
        public void RaiseOnKeyDownEvent(object sender, _LEADRasterViewEvents_KeyDownEvent e) { if (KeyDownEvent != null) KeyDownEvent(sender, e); }
        public void RaiseOnKeyUpEvent(object sender, _LEADRasterViewEvents_KeyUpEvent e) { if (KeyUpEvent != null) KeyUpEvent(sender, e); }
        public void RaiseOnRubberBand(object sender, EventArgs e) { if (RubberBand != null) RubberBand(sender, e); }
        public void RaiseOnScroll(object sender, EventArgs e) { if (Scroll != null) Scroll(sender, e); }

        // The sink's other callbacks have no subscribers in this program.
        public void RaiseOnOLEGiveFeedback(object sender, EventArgs e) { }
        /// <summary>
        /// These bodies are empty, like the one above, so nothing is raised. An AxHost wrapper's
        /// RaiseOn methods fire the matching event instead.
        /// </summary>
        public void RaiseOnMagGlassOwnerDraw(object sender, _LEADRasterViewEvents_MagGlassOwnerDrawEvent e) { }
        public void RaiseOnMouseWheelEvent(object sender, _LEADRasterViewEvents_MouseWheelEvent e) { }
        public void RaiseOnChange(object sender, _LEADRasterViewEvents_ChangeEvent e) { }
        public void RaiseOnRgnChange(object sender, EventArgs e) { }
        public void RaiseOnClickEvent(object sender, EventArgs e) { }
        public void RaiseOnDblClick(object sender, EventArgs e) { }
        public void RaiseOnPaintEvent(object sender, _LEADRasterViewEvents_PaintEvent e) { }
        public void RaiseOnPaintNotification(object sender, _LEADRasterViewEvents_PaintNotificationEvent e) { }
        public void RaiseOnProgressStatus(object sender, _LEADRasterViewEvents_ProgressStatusEvent e) { }
        public void RaiseOnAnimate(object sender, _LEADRasterViewEvents_AnimateEvent e) { }
        public void RaiseOnZoomInDone(object sender, _LEADRasterViewEvents_ZoomInDoneEvent e) { }
        public void RaiseOnPanWin(object sender, _LEADRasterViewEvents_PanWinEvent e) { }
        public void RaiseOnKeyPressEvent(object sender, _LEADRasterViewEvents_KeyPressEvent e) { }
        public void RaiseOnResizeEvent(object sender, EventArgs e) { }
        public void RaiseOnOleDropFile(object sender, _LEADRasterViewEvents_OleDropFileEvent e) { }
        public void RaiseOnLtAnnEvent(object sender, _LEADRasterViewEvents_LtAnnEventEvent e) { }
        public void RaiseOnLtAnnHypLink(object sender, _LEADRasterViewEvents_LtAnnHypLinkEvent e) { }
        public void RaiseOnMagGlassExt(object sender, _LEADRasterViewEvents_MagGlassExtEvent e) { }
        public void RaiseOnMagGlassCursor(object sender, EventArgs e) { }
        public void RaiseOnMouseMove2(object sender, _LEADRasterViewEvents_MouseMove2Event e) { }
        public void RaiseOnMouseDown2(object sender, _LEADRasterViewEvents_MouseDown2Event e) { }
        public void RaiseOnMouseUp2(object sender, _LEADRasterViewEvents_MouseUp2Event e) { }
        public void RaiseOnPreScroll(object sender, EventArgs e) { }
        public void RaiseOnMagGlassExt2(object sender, _LEADRasterViewEvents_MagGlassExt2Event e) { }
        public void RaiseOnOLEStartDrag(object sender, _LEADRasterViewEvents_OLEStartDragEvent e) { }
        public void RaiseOnOLECompleteDrag(object sender, _LEADRasterViewEvents_OLECompleteDragEvent e) { }
        public void RaiseOnOLEDragOver(object sender, _LEADRasterViewEvents_OLEDragOverEvent e) { }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing) { ShowPanWin(false); Raster.Bitmap = 0; }
            base.Dispose(disposing);
        }
    }
}
