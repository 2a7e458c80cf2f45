using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.Framework.DisplayEngine;

namespace VelmeTro.Framework
{
    /// <summary>
    /// This is the scale bar overlay item used for this project.
    /// </summary>
    public class GDIScaleBar : GDIOverlayItem
    {
        #region Modification Events and Event Handling Data

        /// <summary>
        /// Event raised when the rectangle is changed via user interface actions
        /// </summary>
        public event EventHandler BoundingBoxChanged;

        // OnBoundingBoxChanged - fire the BoundingBoxChanged event when appropriate
        //
        protected virtual void OnBoundingBoxChanged(EventArgs e)
        {
            // The event is raised by the BoundingBox setter and by OnMouseUp, so one drag may
            // raise it on every move and again on release even if nothing changed.
            if (BoundingBoxChanged != null) BoundingBoxChanged(this, e);
        }
        #endregion Modification Events and Event Handling Data


        #region Construction/Destruction

        /// <summary>
        /// Empty constructor of data: used by the XML and binary serialisers.
        /// </summary>
        public GDIScaleBar() : this(new RectangleF(25, 25, 50, 50)) { }

        // Constructor, chain the rectangle constructor
        //
        /// <summary>
        /// Constructor which takes the bounding box.
        /// </summary>
        /// <param name="rect">Bounding box of the rectangle being created.</param>
        public GDIScaleBar(RectangleF rect) : 
            
            base()
        {   
            // set default parameters based on current size
            //
            CoordinateSystem = CoordinateSystems.Display;
            // Bounds are kept in local coordinates, and GetDisplayRect maps them to the screen
            // with LocalToDisplay on every paint and hit test.
            UseMappedCoordinates = false;

            // define initial rectangle
            //
            bounds = rect;
        }


        #endregion Construction/Destruction


        #region Public Methods and Properties

        /// <summary>
        /// Gets or sets the scale bar rectangle in local coordinates.
        /// </summary>
        public RectangleF BoundingBox
        {
            get
            {
                return bounds;
            }
            set
            {
                // Equal rectangles are ignored, so repeated mouse moves that settle at a clamped
                // limit do not repaint or raise the event again.
                if (!bounds.Equals(value))
                {
                    bounds = value;
                    Invalidate();
                    OnBoundingBoxChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Sets the scale bar rectangle in local coordinates.
        /// </summary>
        /// <param name="rectangle"></param>
        public void SetBoundingBox(RectangleF rectangle)
        {
            // Unlike the BoundingBox setter this raises no BoundingBoxChanged, so code can move
            // the bar without triggering its own change handlers.
            if (!bounds.Equals(rectangle))
            {
                bounds = rectangle;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets the bounding box normalised to exclude negative width and
        /// height values.
        /// </summary>
        public RectangleF NormalisedBoundingBox
        {
            get
            {
                RectangleF rect = BoundingBox;
                NormaliseRectangle(ref rect);
                return rect;
            }
        }

        /// <summary>
        /// Gets or sets the outline colour used for the scale bar.
        /// </summary>
        public Color OutlineColour
        {
            get
            {
                return outlineColour;
            }
            set
            {
                if (outlineColour != value)
                {
                    outlineColour = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Set and get the actual length of the line
        /// </summary>
        public double ActualLineLength
        {
            get
            {
                return actualLineLength;
            }
            set
            {
                actualLineLength = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Set and get the units of the line length
        /// </summary>
        public string Units
        {
            get
            {
                return units;
            }
            set
            {
                units = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Get and set the end Style
        /// </summary>
        public EndStyle EndStyle
        {
            get
            {
                return endStyle;
            }
            set
            {
                endStyle = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Set and get the Thickness/Outline width of the line
        /// </summary>
        public int LineThickness
        {
            get
            {
                return outlineWidth;
            }
            set
            {
                outlineWidth = value;
                Invalidate();
            }
        }
        
        /// <summary>
        /// Set and get the calibration Setup On or Off
        /// </summary>
        public bool CalibrationSetup
        {
            get
            {
                return calibrationSetup;
            }
            set
            {
                calibrationSetup = value;
            }
        }

        /// <summary>
        /// Set and get the Image Display scaling, so that our scale bar 
        /// is relative to the screen size and the scale of the image displayed
        /// </summary>
        public double ImageDisplayScaling
        {
            get
            {
                return imageDisplayScaling;
            }
            set 
            {
                imageDisplayScaling = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Return the Scaled Screen Length of the Scale Bar
        /// </summary>
        public double ScaledLineLength
        {
            get 
            {
                // The width can be negative in local coordinates, so it is normalised first. For
                // example, a scaling of 0.5 with a width of -80 gives 40, not -40.
                double ScaledLength = imageDisplayScaling * NormalisedBoundingBox.Width;
                return ScaledLength;
            }
        }
        internal CalibrationModel CalModel
        {
            get
            {
                return calibrationModel;
            }
            set
            {
                calibrationModel = value;
            }
        }

        #endregion Public Methods and Properties


        #region Protected Methods and Properties
        
        /// <summary>
        /// Internal method to access the bounding box of the image in local coordinates
        /// normalised to exclude negative width and height values.
        /// </summary>
        /// <returns></returns>
        protected RectangleF GetCoordinateLimits()
        {
            // The unit square is used when mapped coordinates are in use or when no coordinate
            // provider is available.
            RectangleF limits = new RectangleF(0, 0, 1, 1);
            if (!UseMappedCoordinates)
            {
                ICoordinateInfoProvider coordInfoProv = GetCoordinateInfo();
                if (coordInfoProv != null)
                {
                    limits = coordInfoProv.GetMappingRegion(CoordinateSystem);
                }
            }
            NormaliseRectangle(ref limits);
            return limits;
        }

        /// <summary>
        /// Called to enforce the requirement that the rectangle should not extend beyond
        /// the boundaries of the image
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="limits"></param>
        protected void AdjustToLimits(ref RectangleF rect, RectangleF limits)
        {
            // store if normalised version of rect is unlimited
            // record the fact that the width and heights are negative values, if they are
            //
            bool widthNeg = rect.Width < 0;
            bool heightNeg = rect.Height < 0;

            // normalise the rectangle and test for fitting the limits
            //
            NormaliseRectangle(ref rect);

            if (!limits.Contains(rect))
            {
                // only apply inside adjustment length if not in positioning the 
                // image
                //
                bool inside = (editState != EditStates.Position);
                if (rect.X < limits.Left)
                {
                    if (inside) rect.Width -= (limits.Left - rect.X);
                    rect.X = limits.Left;
                }
                if (rect.Y < limits.Top)
                {
                    if (inside) rect.Height -= (limits.Top - rect.Y);
                    rect.Y = limits.Top;
                }
                // The right and bottom checks run after the left and top ones. A rectangle wider
                // than the limits is first pinned left, and then X is pushed back by the right
                // check.
                if (rect.Right > limits.Right)
                {
                    if (inside) rect.Width -= (rect.Right - limits.Right);
                    rect.X = limits.Right - rect.Width;
                }
                if (rect.Bottom > limits.Bottom)
                {
                    if (inside) rect.Height -= (rect.Bottom - limits.Bottom);
                    rect.Y = limits.Bottom - rect.Height;
                }
            }

            // restore the negative width/heights if required
            //
            if (widthNeg)
            {
                // This undoes NormaliseRectangle: X moves to the far edge and the width becomes
                // negative again.
                rect.X += rect.Width;
                rect.Width = -rect.Width;
            }
            if (heightNeg)
            {
                rect.Y += rect.Height;
                rect.Height = -rect.Height;
            }
        }

        /// <summary>
        /// Lengths of 100 or more get 0 decimals, 10 to 99.99 get 1, 1 to 9.99 get 2, and anything
        /// below 1, including zero and negatives, gets 3. For example, 12.345 shows as "12.3".
        /// </summary>
        public static uint NumberOfDecimalPlaces(double scaleBarLength)
        {
            uint decimalPlaces = 0;
            if (scaleBarLength < 100)
            {
                if (scaleBarLength >= 10)
                {
                    decimalPlaces = 1;
                }
                else if (scaleBarLength >= 1)
                {
                    decimalPlaces = 2;
                }
                else
                {
                    decimalPlaces = 3;
                }
            }

            return decimalPlaces;
        }

        private string FormattedSize(double size)
        {
            //the number of decimal places decreases with the size of the scale bar            
            string format = string.Format("F{0}", NumberOfDecimalPlaces(size));
            return size.ToString(format);

        }

        #endregion Protected Methods and Properties
        

        #region Painting

        // Impliment a scale bar drawing method
        //
        protected override void OnPaint(PaintEventArgs pe)
        {
            // get bounding rectangle in display coordinates
            //
            RectangleF displayRect = GetDisplayRect();

            // normalise
            //
            NormaliseRectangle(ref displayRect);

            // get the graphics device 
            //
            Graphics g = pe.Graphics;
            using (SolidBrush outlineBrush = new SolidBrush(outlineColour))
            {
                // create new pen to draw with
                //
                using (Pen pen = new Pen(outlineBrush, outlineWidth))
                {
                    // ok to use large font as only used for testing text size (since small
                    // fields don't have enough pixels available)
                    //
                    using (Font font = new Font("Tahoma", 12))
                    {
                        //
                        // Draw the Extreme Ends of the scale bar
                        //
                        float topofend = DrawEndBars(g, pen);

                        //
                        // Draw the Middle Part of the scale bar
                        //
                        g.DrawLine(pen, displayRect.Left, displayRect.Top + displayRect.Height / 2,
                                displayRect.Right, displayRect.Top + displayRect.Height / 2);

                        //
                        // Create the text from the formatted length and the units
                        // 
                        double scaleBarLength = actualLineLength;
                        // With calibration off, the stored length is treated as units per local
                        // unit and multiplied by the scaled width. With calibration on, it is
                        // shown as it stands.
                        if (!calibrationSetup)
                        {
                            scaleBarLength = this.ScaledLineLength * scaleBarLength;
                        }
                        // The calibration model only swaps the units text for its abbreviation.
                        // Without a model, the raw units string is shown.
                        string text = string.Format("{0} {1}", FormattedSize(scaleBarLength), 
                            calibrationModel != null ? calibrationModel.GetUnitsAbbreviation(units) : units);
                        
                        //
                        // Measure the string size, for modification and adjustment of placement
                        // 
                        textSize = g.MeasureString(text, font);

                        //
                        // Create Position of the txt dependent on the TextSize and the placement of scale bar
                        // 
                        float textY = displayRect.Top + displayRect.Height / 2 - textSize.Height - outlineWidth;
                        // When the text is wider than the bar, it is lifted above the end marks so
                        // it does not overlap the mark lines.
                        if (textSize.Width > displayRect.Width)
                            textY = topofend - textSize.Height;
                        float textX = displayRect.Left + (displayRect.Width - textSize.Width) / 2;
                        textLocation = new PointF(textX, textY);

                        //
                        // Paint the text
                        // 
                        g.DrawString(text, font, outlineBrush, textLocation);
                    }
                }
            }
            // draw grabbing handles if in size 
            // mode
            //
            DrawGrabHandles(g, displayRect);
        }

        // Draw the Scale Bar End Bars
        //
        private float DrawEndBars(Graphics g, Pen pen)
        {
            // The end marks use the unnormalised display rect, so with a negative width the left
            // and right marks are simply swapped.
            RectangleF displayRect = GetDisplayRect();
            
            float centerLine = displayRect.Top + displayRect.Height / 2;
            float topOfEnd = centerLine;
            float bottomOfEnd = centerLine;
            switch (endStyle)
            {
                case EndStyle.Small:
                    // The half-height of each mark is the style constant plus the line width. For
                    // example, Small with width 1 gives 4 pixels above and below the centre line.
                    topOfEnd = centerLine - SMALL - outlineWidth;
                    bottomOfEnd = centerLine + SMALL + outlineWidth;
                    break;
                case EndStyle.Medium:
                    topOfEnd = centerLine - MEDIUM - outlineWidth;
                    bottomOfEnd = centerLine + MEDIUM + outlineWidth;
                    break;
                case EndStyle.Large:
                    topOfEnd = centerLine - LARGE - outlineWidth;
                    bottomOfEnd = centerLine + LARGE + outlineWidth;
                    break;
                case EndStyle.None:
                default:
                    break;
            }

            g.DrawLine(pen, displayRect.Left, topOfEnd, displayRect.Left, bottomOfEnd); //Draw left extreme bar
            g.DrawLine(pen, displayRect.Right, topOfEnd, displayRect.Right, bottomOfEnd);  // draw right extreme bar
        
            // The top of the marks is returned so OnPaint can place wide text above them. With
            // EndStyle.None it is the centre line.
            return topOfEnd;
        }

        #endregion Painting


        #region Mouse Handling

        // Hit Testing - should return true when the point is on top of the overlay item
        // (i.e. an overlay item should try to minimise the area hit)
        //
        protected override bool OnHitTest(MouseEventArgs e)
        {
            // Forget the base class 
            //
            base.OnHitTest(e);

            // determine in local client coordinates
            //
            RectangleF displayRect = GetDisplayRect();

            // normalise rectangle and
            //
            RectangleF normDisplayRect = displayRect;
            NormaliseRectangle(ref normDisplayRect);

            // Find the Grabbing Handles
            //
            RectangleF normDisplayRectOuter = normDisplayRect;
            normDisplayRectOuter.Inflate(grabHandleSize, grabHandleSize);
            normDisplayRectOuter.Offset(-grabHandleSize / 2, -grabHandleSize / 2);

            bool xInOuter = normDisplayRectOuter.Contains(e.X, e.Y);
            return xInOuter;
        }

        // OnMouseEnter - mouse entered the rectangle's hit area
        //
        protected override void OnMouseEnter()
        {
            base.OnMouseEnter();
            EditState = EditStates.Selected;
        }

        // OnMouseLeave - mouse left the rectangle's hit area
        //
        protected override void OnMouseLeave()
        {
            base.OnMouseLeave();
            EditState = EditStates.None;
            SetMouseCursor(System.Windows.Forms.Cursors.Default);
        }

        // OnSetFocus - this overlay item has been selected for 
        // editing (highlighted)
        //
        protected override void OnSetFocus()
        {
            base.OnSetFocus();
            EditState = EditStates.Selected;
        }

        // OnLoseFocus - this overlay item has been deselected
        // for editing (de-highlighted)
        //
        protected override void OnLoseFocus()
        {
            base.OnLoseFocus();
            EditState = EditStates.None;
        }

        // Asking the filter to capture the mouse
        //
        protected override void OnMouseDown(MouseEventArgs e, out bool captureMouse)
        {
            // call the base class
            //
            base.OnMouseDown(e, out captureMouse);
            // The mouse is only captured when a press starts an edit from the Selected state.
            // Other presses leave it uncaptured.
            captureMouse = false;

            // ignore anything but the left mouse button
            //
            if (e.Button == MouseButtons.Left)
            {
                // when selected, a capture photon is simulated
                // to allow us to go into edit mode
                //
                if (editState == EditStates.Selected)
                {
                    // store position of mouse during the mouse down
                    //
                    mouseDownPosition = MouseCoordsToLocal(e);

                    // register the mouse button down offset
                    //
                    mouseDownOffset.X = mouseDownPosition.X - bounds.Location.X;
                    // The grab offset is kept so the bar moves with the point that was grabbed
                    // instead of jumping its corner to the cursor.
                    mouseDownOffset.Y = mouseDownPosition.Y - bounds.Location.Y;

                    // get current mouse position
                    //
                    originalBounds = bounds;

                    // get state and appropriate cursor
                    //
                    EditState = GetPositionSizeMode(e.X, e.Y);
                    SetMouseCursor(EditState);

                    // prepare to capture photons
                    //
                    captureMouse = true;

                    // store the edit limits
                    //
                    editLimits = GetCoordinateLimits();
                }
            }
        }

        // perform the appropriate action depending on the state
        // and the position of the mouse
        //
        protected override void OnMouseMove(MouseEventArgs e, out bool captureMouse)
        {
            // Call the base
            //
            base.OnMouseMove(e, out captureMouse);

            // get the displacement of the mouse cursor from down
            // position if needed
            //
            PointF mP = MouseCoordsToLocal(e);
            float deltaX = mP.X - mouseDownPosition.X;

            // get the current bounding box
            //
            RectangleF agg = bounds;
            bool evaluateIt = false;
            // Only horizontal resizing exists. Height is never changed by dragging.
            switch (EditState)
            {
                case EditStates.Selected:
                    SetMouseCursor(GetPositionSizeMode(e.X, e.Y));
                    break;
                case EditStates.Position:
                    agg.X = mP.X - mouseDownOffset.X;
                    agg.Y = mP.Y - mouseDownOffset.Y;
                    evaluateIt = true;
                    break;
                case EditStates.SizeE:
                    agg.Width = originalBounds.Width + deltaX;                    
                    evaluateIt = true;
                    break;
                case EditStates.SizeW:
                    agg.Width = originalBounds.Width - deltaX;
                    // Dragging west moves the left edge and keeps the right edge fixed. For
                    // example, original X=20 and W=50 with deltaX=-10 gives X=10 and W=60.
                    agg.X = originalBounds.X + deltaX;
                    evaluateIt = true;
                    break;
                case EditStates.None:
                default:
                    break;
            }

            // adjust the new rectangle if we're changing it 
            // to make sure it fits in the image
            //
            if (evaluateIt)
            {
                AdjustToLimits(ref agg, editLimits);
                BoundingBox = agg;
            }
        }

        // We no longer need the mouse capture once we let go of
        // the mouse button
        //
        protected override void OnMouseUp(MouseEventArgs e, out bool releaseMouse)
        {
            // call the base class
            //
            base.OnMouseUp(e, out releaseMouse);

            // release the mouse
            //
            releaseMouse = true;

            // go back to selected mode
            //
            if (editState > EditStates.Selected) EditState = EditStates.Selected;

            // fire modified event
            //
            OnBoundingBoxChanged(new EventArgs());

            // set the cursor to the selected cursor
            //
            SetMouseCursor(EditStates.Selected);
        }


        // Set the cursor depending on the edit state
        //
        private void SetMouseCursor(EditStates state)
        {
            switch (state)
            {
                case EditStates.Position:
                    SetMouseCursor(System.Windows.Forms.Cursors.Hand);
                    break;
                case EditStates.SizeE:
                    SetMouseCursor(System.Windows.Forms.Cursors.SizeWE);
                    break;
                case EditStates.SizeW:
                    SetMouseCursor(System.Windows.Forms.Cursors.SizeWE);
                    break;
                default:
                    SetMouseCursor(System.Windows.Forms.Cursors.Default);
                    break;
            }
        }

        // Get the editing mode depending on the position of the mouse relative
        // to the scale bar
        //
        private EditStates GetPositionSizeMode(int x, int y)
        {
            // default to selected mode
            //
            EditStates state = EditStates.Selected;

            // get equivalent rectangle in display coordinates
            //
            RectangleF displayRect = GetDisplayRect();

            // get the sizing handle rects
            //
            RectangleF[] rectHandle = CreateGrabHandleRects(displayRect);

            bool foundSizingMode = false;
            // Loop indices line up with EditStates by value: HandleType.SizeE is 1 and
            // EditStates.SizeE is also 1. The array slot 0 (Position) is never filled or read.
            // Reordering either enum would break this mapping.
            for (int i = (int)HandleType.SizeE; i < handleCount; i++)
            {
                if (rectHandle[i].Contains(x, y))
                {
                    state = (EditStates)i;
                    foundSizingMode = true;
                }
            }

            // if no sizing mode yet, then see if we're in position mode
            // don't bother normalising (it's unlikely the user will want
            // to reposition a rect with negatives width/height before re-scaling
            // it the right way up! - in fact, if they actually *want* to do 
            // a re-positioning that involved normalisation then they can use
            // one of the sizing options IMHO
            //
            if (!foundSizingMode)
            {
                // get the display rectangle specified by our bounding rectangle
                //
                RectangleF displayRectB = GetDisplayRect();

                // Find the Grabbing Handles
                //
                RectangleF normDisplayRect = displayRectB;
                NormaliseRectangle(ref normDisplayRect);
                normDisplayRect.Inflate(grabHandleSize, grabHandleSize);
                normDisplayRect.Offset(-grabHandleSize / 2, -grabHandleSize / 2);

                bool xInOuter = normDisplayRect.Contains(x, y);

                if (xInOuter)
                {
                    state = EditStates.Position;
                }
            }

            return state;
        }

        // internal method to draw grab handles when in size mode
        //
        private void DrawGrabHandles(Graphics g, RectangleF displayRect)
        {
            // get current mouse position
            //
            if (EditState == EditStates.None) return;
            // While calibration is set up, the handles are hidden during a resize.
            if (calibrationSetup && Resizing) return;

            // create the graphics object
            //
            using (Brush fillB = new SolidBrush(Color.Black))
            {
                // get grab handle sub rectangles
                //
                RectangleF[] rectHandle = CreateGrabHandleRects(displayRect);

                // loop through sizing handles and fill
                //
                for (int i = (int)HandleType.SizeE; i < handleCount; i++)
                {
                    g.FillRectangle(fillB, rectHandle[i]);
                    // The white outline keeps the black handles visible on dark images.
                    System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
                    path.AddRectangle(rectHandle[i]);
                    System.Drawing.Pen pen = new Pen(Color.White);
                    g.DrawPath(pen, path);
                    pen.Dispose();
                    path.Dispose();
                }
            }
        }

        // private method to determine editing state
        //
        private bool Resizing
        {
            get
            {
                bool resizeInProgress = true;
                if (EditState == EditStates.None || EditState == EditStates.Position
                    || EditState == EditStates.Selected)
                {
                    resizeInProgress = false;
                }
                return resizeInProgress;
            }
        }

        // internal method to get grab handle bounding boxes 
        // (for drawing in display coordinates, and position mode
        // hit testing)
        //
        private RectangleF GetGrabHandleRect(HandleType handleType, RectangleF displayRect)
        {
            // start of by defining a rectangle at the origin, width and
            // height equal to whatever the grabbing handle size
            //
            RectangleF normRect = new RectangleF(0, 0, grabHandleSize, grabHandleSize);
            switch (handleType)
            {
                // east sizing handle bounding
                //
                case HandleType.SizeE:
                    // Each handle is centred on the bar's end, at the vertical middle of the bar.
                    normRect.Location = new PointF(displayRect.Right - (grabHandleSize / 2), displayRect.Y + (displayRect.Height - grabHandleSize) / 2);
                    break;
                // west handle
                //
                case HandleType.SizeW:
                    normRect.Location = new PointF(displayRect.X - (grabHandleSize / 2), displayRect.Y + (displayRect.Height - grabHandleSize) / 2);
                    break;
            }
            return normRect;
        }

        // Compute the grab handle rectangles and
        // return as an array
        //
        private RectangleF[] CreateGrabHandleRects(RectangleF displayRect)
        {
            RectangleF[] retRectangles = new RectangleF[3];

            // get grab handles
            //
            for (int i = (int)HandleType.SizeE; i < handleCount; i++)
            {
                retRectangles[i] = GetGrabHandleRect((HandleType)i, displayRect);
            }
            
            return retRectangles;
        }
        #endregion Mouse Handling


        #region Private Methods
        // internal method to get display coordinates of local bounding
        // rectangle
        //
        private RectangleF GetDisplayRect()
        {
            // The names are swapped: Top goes into the X-named variable and Left into the Y-named
            // one. LocalToDisplay is then called with Left and Top in x, y order, and the final
            // rectangle puts them back in place.
            float fromTLLX = bounds.Top;
            float fromTLLY = bounds.Left;
            float fromBRLX = bounds.Right;
            float fromBRLY = bounds.Bottom;
            LocalToDisplay(ref fromTLLY, ref fromTLLX);
            LocalToDisplay(ref fromBRLX, ref fromBRLY);

            // set bounding box in display coordinates
            //
            return new RectangleF(fromTLLY, fromTLLX, fromBRLX - fromTLLY, fromBRLY - fromTLLX);

       }        


        // helper function to normalise a rectangle (i.e width and height 
        // values are made positive)
        //
        private static void NormaliseRectangle(ref RectangleF rect)
        {
            if (rect.Width < 0)
            {
                rect.X += rect.Width;
                rect.Width = -rect.Width;
            }
            if (rect.Height < 0)
            {
                rect.Y += rect.Height;
                rect.Height = -rect.Height;
            }
        }

        // enumerated type that represents possible edit states
        //
        private enum EditStates
        {
            /// <summary>
            /// None is set to -2 so that Selected becomes -1, which leaves SizeE and SizeW at the
            /// same values as HandleType.SizeE and HandleType.SizeW for the casts above.
            /// </summary>
            None = -2,
            Selected,
            Position,
            SizeE,
            SizeW,
        }

        // enumerated type that represents types of grabbing handles
        //
        private enum HandleType
        {
            Position,
            SizeE,
            SizeW,
        }

        // property to change the edit state
        //
        private EditStates EditState
        {
            get { return editState; }
            set
            {
                bool invalidate = (editState != value);
                editState = value;
                if (invalidate) Invalidate();
            }
        }

        #endregion Private Methods


        #region Fields
        // This is my current state - But when the overlay item
        // is first created, we will be in the none state
        //
        private double imageDisplayScaling = 1; 
        private EditStates editState = EditStates.None;

        // 3 constants for the End Bars
        private const int handleCount = 3, SMALL = 3, MEDIUM = 6, LARGE = 10;

        // mouse down offset of mouse coordinates
        //
        private PointF mouseDownOffset = new PointF(0, 0);
        private PointF mouseDownPosition = new PointF(0, 0);
        private Color outlineColour = Color.Yellow;
        private int outlineWidth = 1;
        /// <summary>
        /// Handles are the same size as the large end marks.
        /// </summary>
        private int grabHandleSize = LARGE;
        private EndStyle endStyle = EndStyle.Small;

        // limits used for editing
        private RectangleF editLimits = new RectangleF();

        // bounding box in local coordinates
        //
        private RectangleF bounds = new RectangleF();
        private RectangleF originalBounds = new RectangleF();
        
        // stores whether calibration is on or off 
        //
        private bool calibrationSetup = false;
        private double actualLineLength = 0;
        private string units = "um";

        private CalibrationModel calibrationModel = null;

        // Stores text Size and Location
        private SizeF textSize = new SizeF();
        private PointF textLocation = new PointF();

        #endregion Fields
    }
}
