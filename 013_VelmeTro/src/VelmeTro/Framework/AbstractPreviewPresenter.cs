using System;
using System.Drawing;

namespace VelmeTro.Framework
{
    /// <summary>
    /// The presenter part of the preview library without its dialog logic: keeps the source image, its size
    /// and the previewed region, and passes the preview image and visibility to the view.
    /// </summary>
    public abstract class AbstractPreviewPresenter : IPreview
    {
        protected AbstractPreviewPresenter(IPreviewView view)
        {
            this.view = view;
        }

        public event EventHandler PreviewRegionChanged;

        public virtual bool ShowPreview
        {
            get { return view.Visible; }
            set { view.Visible = value; }
        }

        /// <summary>
        /// Setting an image also takes its size as the source image size.
        /// </summary>
        public virtual Image SourceImage
        {
            get { return sourceImage; }
            set
            {
                sourceImage = value;
                if (value != null)
                {
                    sourceImageSize = value.Size;
                }
            }
        }

        public virtual Size SourceImageSize
        {
            get { return sourceImageSize; }
            set { sourceImageSize = value; }
        }

        public Image PreviewImage
        {
            get { return view.PreviewImage; }
            set { view.PreviewImage = value; }
        }

        public Rectangle PreviewRegion
        {
            get { return previewRegion; }
            set { previewRegion = value; }
        }

        protected void OnPreviewRegionChanged(object sender, EventArgs e)
        {
            if (PreviewRegionChanged != null)
            {
                PreviewRegionChanged(sender, e);
            }
        }

        private readonly IPreviewView view;
        private Image sourceImage;
        private Size sourceImageSize;
        private Rectangle previewRegion;
    }
}
