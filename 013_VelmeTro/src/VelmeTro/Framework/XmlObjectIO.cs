/*
 * Serialises objects of the type given at construction to and from XML with XmlSerializer.
 * FileSystemArchive uses it for the RootMetadata array stored under the "GroupInfo" key.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace VelmeTro.Framework
{
	public class XmlObjectIO : ILasObjectIO
	{
            private Type m_type;
            
            public XmlObjectIO(Type type)
            {
                  m_type = type;
            }

            #region ILasObjectIO Members

            /// <summary>
            /// The source stream is disposed when loading ends, so callers cannot reuse it. XML
            /// that does not match the type makes Deserialize throw InvalidOperationException.
            /// </summary>
            public object Load(Stream source)
            {
                  if (source == null)
                  {
                        throw new ArgumentNullException("source");
                  } 
                  
                  XmlSerializer ser = new XmlSerializer(m_type);
                  using (source)
                  {
                        using (XmlTextReader reader = new XmlTextReader(source))
                        {
                              // With no resolver and DTDs prohibited, no external resources are
                              // fetched, and a document containing a DTD raises XmlException.
                              reader.XmlResolver = null;
                              reader.DtdProcessing = DtdProcessing.Prohibit;
                              return ser.Deserialize(reader);
                        } 
                  }
            }

            public void Save(object data, Stream destination)
            {
                  if (destination == null)
                  {
                        throw new ArgumentNullException("destination");
                  }
                  if (data == null)
                  {
                        throw new ArgumentNullException("data");
                  } 
                  
                  XmlSerializer ser = new XmlSerializer(m_type);            
                  // Like Load, this disposes the destination stream. The output is indented and
                  // written with ASCII encoding.
                  using (destination)
                  {
                        using (XmlTextWriter writer = new XmlTextWriter(destination, System.Text.Encoding.ASCII))
                        {
                              writer.Formatting = Formatting.Indented;
                              ser.Serialize(writer, data);                        
                              destination.SetLength(destination.Position);
                        }
                  }
            }

            #endregion
	}
}
