/*
 * Reads and writes LasImage pixel data through an ImageIO instance and saves it in TIF format.
 */
using System;
using System.IO;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Provides serialization and deserialization for a LeadTools image.
    /// </summary>
    public class LasImageIO : ILasObjectIO
    {
        public object Load(Stream source)
        {
            return m_lead.Load(source);
        }
        public void Save(object data, Stream destination)
        {
            LasImage image = data as LasImage;
            if (image == null)
            {
                throw new InvalidOperationException("unknown implementaiton of ILasImage");
            }                        
            // After writing, the stream is cut at its current position, so bytes left over from a
            // longer earlier file are dropped.
            m_lead.Save(image.LeadtoolsImage, destination, ImageIO.SupportedImageFormat.TIF , 16);
            destination.SetLength(destination.Position);
        }

        private ImageIO m_lead = new ImageIO();
    }
}
