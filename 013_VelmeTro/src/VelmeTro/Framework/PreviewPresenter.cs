/*
 * Lets the user pan a preview region over a source image by dragging in the dialog's picture box,
 * and keeps that region the picture box's size. Recalculations go through CalculateRegion, which
 * centres the box on the image, then ValidateRegion, which clamps it inside the image. A drag is
 * measured between MouseDown and MouseUp; a window resize is flagged in Form_Resize and announced
 * once when it ends.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using VelmeTro.GUI;

namespace VelmeTro.Framework
    {
    /// <summary>
    ///This is the Presenter part of the MVP patter of a Preview Library.
    /// It contains logic and functionality to manage the view and handle the input data coming from both the view and the model.
    /// For detailed information about the use of this library consult the interface instead.
    /// </summary>
    public class PreviewPresenter : AbstractPreviewPresenter
    {
        #region Member Declaration
        private Point originalMousePoint;
        private IPreviewDialog _dialog;
        /// <summary>
        /// Set during a resize of the loaded form and cleared by Form_MouseUp, so the
        /// region-changed event is raised once per resize.
        /// </summary>
        private bool formResized = false;
        private Cursor openedHandCursor;
        private Cursor closedHandCursor;

        #endregion
        
        #region constructor
        /****************** CTOR *************************************/
        public PreviewPresenter(IPreviewDialog view):base(view as IPreviewView)
        {
            // Both cursors are read from resources embedded in the executing assembly under these
            // names.
            using (Stream handOpenedCursor = Assembly.GetExecutingAssembly().GetManifestResourceStream("VelmeTro.Framework.PreviewLibrary.hand_opened.cur"))
            {
                openedHandCursor = new Cursor(handOpenedCursor);
            }

            using (Stream handClosedCursor = Assembly.GetExecutingAssembly().GetManifestResourceStream("VelmeTro.Framework.PreviewLibrary.hand_closed.cur"))
            {
                closedHandCursor = new Cursor(handClosedCursor);
            }
            
            _dialog = view;
            _dialog.PreviewWindow.MouseDown += new MouseEventHandler(previewWindow_MouseDown);
            _dialog.PreviewWindow.MouseUp += new MouseEventHandler(previewWindow_MouseUp);
            _dialog.Form.MouseUp += new MouseEventHandler(Form_MouseUp);
            _dialog.Form.ResizeEnd += new EventHandler(Form_ResizeEnd);
            _dialog.Form.Resize += new EventHandler(Form_Resize);
            _dialog.Form.VisibleChanged += new EventHandler(Form_VisibilityChanged);

            // The open hand is the resting cursor; MouseDown swaps in the closed hand for the
            // drag.
            _dialog.PreviewWindow.Cursor = openedHandCursor;

           }

        #endregion

        #region Properties
        public override System.Drawing.Image SourceImage
        {
            set
            {
                //recalculate the PreviewRegion Size
                Rectangle old = PreviewRegion;
                // The region is recentred for the new image and announced only if it differs from
                // the old one.
                base.SourceImage = value;
                PreviewRegion = ValidateRegion(CalculateRegion());
                if (PreviewRegion != old)
                {
                    OnPreviewRegionChanged(this, EventArgs.Empty);
                }
            }
            get
            {
                return base.SourceImage;
            }
        }

        public override Size SourceImageSize
        {
            get
            {
                return base.SourceImageSize;
            }
            set
            {
                Size old = this.SourceImageSize;
                // Setting the same size does nothing; a new size recentres the region and raises
                // the event even if the rectangle is unchanged.
                if (old != value)
                {
                    base.SourceImageSize = value;
                    PreviewRegion = ValidateRegion(CalculateRegion());
                    OnPreviewRegionChanged(this, EventArgs.Empty);
                }
            }
        }

        public override bool ShowPreview
        {
            get
            {
                return base.ShowPreview;
            }
            set
            {
                // Gives the base presenter a region before showing; with a zero image size
                // CalculateRegion still returns an empty rectangle.
                if (this.PreviewRegion.IsEmpty)
                {
                    this.PreviewRegion = ValidateRegion(CalculateRegion());
                }

                base.ShowPreview = value;
            }
        }
        #endregion

        #region Misc Methods
        private void previewWindow_MouseDown(Object sender, MouseEventArgs e)
        {
            Cursor.Current = closedHandCursor;
            originalMousePoint = new Point(e.X, e.Y);
        }
        
        private void previewWindow_MouseUp(Object sender, MouseEventArgs e)
        {
            if (SourceImage != null || !SourceImageSize.IsEmpty)
            {
                Cursor.Current = openedHandCursor;
                // Start minus end moves the region against the mouse, so the image follows the
                // hand: pressing at (50,50) and releasing at (20,40) shifts the region by (30,10).
                int moveX = originalMousePoint.X - e.X;
                int moveY = originalMousePoint.Y - e.Y;

                Rectangle newRegion = PreviewRegion;
                newRegion.Offset(moveX, moveY);
                this.PreviewRegion = ValidateRegion(newRegion);
                OnPreviewRegionChanged(this, EventArgs.Empty);
            }
        }
        
        private Rectangle ValidateRegion(Rectangle region)
        {
            // Size is clamped before position, so X and Y end at zero or above and X + Width, Y +
            // Height stay within the image. With a 100 by 80 image, (-5, 10, 205, 187) becomes (0,
            // 0, 100, 80): Y drops from 10 because 10 + 80 exceeds 80.
            if (SourceImage != null || !SourceImageSize.IsEmpty)
            {
                if (region.X < 0)
                {
                    region.X = 0;
                }

                if (region.Width > SourceImageSize.Width)
                {
                    region.Width = SourceImageSize.Width;
                }
                if (region.X + region.Width > SourceImageSize.Width)
                {
                    region.X = SourceImageSize.Width - region.Width;
                }

                if (region.Y < 0)
                {
                    region.Y = 0;
                }

                if (region.Height > SourceImageSize.Height)
                {
                    region.Height = SourceImageSize.Height;
                }
                if (region.Y + region.Height > SourceImageSize.Height)
                {
                    region.Y = SourceImageSize.Height - region.Height;
                }

            }
            return region;
        }

        private void Form_MouseUp(Object sender, MouseEventArgs e)
        {
            if (formResized)
            {
                PreviewRegion = ValidateRegion(CalculateRegion());
                OnPreviewRegionChanged(this, EventArgs.Empty);
            }
            formResized = false;
        }

        /// <summary>
        /// Releasing the mouse on the window frame raises no MouseUp on the form, so the end of a
        /// resize announces the region as Form_MouseUp does.
        /// </summary>
        private void Form_ResizeEnd(Object sender, EventArgs e)
        {
            // Form_MouseUp never reads its MouseEventArgs, so null is passed.
            Form_MouseUp(sender, null);
        }

        private void Form_Resize(Object sender, EventArgs e)
        {
            // Resizes raised while the form is built or while OnLoad restores its size are
            // skipped.
            if (_dialog.FormLoaded)
            {
                formResized = true;
                // The region follows the window during resizing but is recentred without an event;
                // the event is raised in Form_ResizeEnd or Form_MouseUp.
                PreviewRegion = ValidateRegion(CalculateRegion());
            }
        }

        private void Form_VisibilityChanged(Object sender, EventArgs e)
        {
            if (_dialog.Form.Visible)
            {
                // Recentres for the current picture box size whenever the dialog appears, without
                // raising the event.
                PreviewRegion = ValidateRegion(CalculateRegion());
            }
        }

        private Rectangle CalculateRegion()
        {
            // With a 300 by 200 image and a 205 by 187 picture box, X = 150 - 102 = 48 and Y = 100
            // - 93 = 7; a box larger than the image gets a negative position that ValidateRegion
            // clamps.
            if (SourceImageSize.Width > 0 && SourceImageSize.Height > 0)
            {
                int regionWidth = _dialog.PreviewWindow.Width;
                int regionX = SourceImageSize.Width / 2 - regionWidth / 2;

                int regionHeight = _dialog.PreviewWindow.Height;
                int regionY = SourceImageSize.Height / 2 - regionHeight / 2;

                Rectangle region = new Rectangle(regionX, regionY, regionWidth, regionHeight);
                return (region);
            }

            return new Rectangle();
        }
        #endregion
    }
}
