/*
 * Paints a preview for an integer image-index property in a property grid. PaintValue finds the
 * first property of the edited object whose type is ImageList or derives from it, reads that list,
 * and draws the image at the property's current index into the preview rectangle. Nothing is drawn
 * without a context, without such a property, for a null list, or for an index outside 0..Count-1.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace VelmeTro.GUI
{
    public class MyImageIndexEditor : UITypeEditor
    {
        public MyImageIndexEditor() : base()
        {
        }

        public override void PaintValue(PaintValueEventArgs e)
        {
            if (e != null && e.Context != null)
            {
                // get a hold of the image list we are connected to
                PropertyDescriptor imageListProperty = null;
                foreach (PropertyDescriptor prop in TypeDescriptor.GetProperties(e.Context.Instance))
                {
                    if (typeof(ImageList).IsAssignableFrom(prop.PropertyType))
                    {
                        imageListProperty = prop;
                        // Only the first matching property is used, in the order TypeDescriptor
                        // returns them; any later ImageList property is ignored.
                        break;
                    }
                }
                {
                    if (imageListProperty != null)
                    {
                        ImageList imageList = (ImageList)imageListProperty.GetValue(e.Context.Instance);
                        int index = (int)e.Value;
                        if (imageList != null && index >= 0 && index < imageList.Images.Count)
                        {
                            // draw the image into the given rectangle using the current index
                            Image img = imageList.Images[index];
                            // The whole source image, from (0,0) at its full pixel size, is scaled
                            // to fill e.Bounds, so its aspect ratio is not kept.
                            e.Graphics.DrawImage(img, e.Bounds, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel);
                        }
                    }
                }
            }
        }
    }
}
