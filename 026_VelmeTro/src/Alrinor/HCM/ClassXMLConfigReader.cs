#region Using directives
using System;
using System.Collections;
using System.IO;
using System.Diagnostics;
using System.Xml;

using VelmeTro.GUI;
#endregion

namespace Alrinor.HCM
{
	/// <summary>
	/// Reads device core and configuration data from XML files.
	/// </summary>
	public class ClassXMLConfigReader
	{
		/// <summary>
		/// Constructs the reader and makes sure trace output goes to the console.
		/// </summary>
		public ClassXMLConfigReader()
		{
			// Adds a console listener only when none are configured, so existing listeners are
			// left alone; Indent then applies globally to all later trace output.
			if (Trace.Listeners.Count == 0)
			{
				Trace.Listeners.Add(new TextWriterTraceListener(Console.Out));
				Trace.AutoFlush = true;
				Trace.Indent();
			}
		}

		/// <summary>
		/// Function to get the device core xml node with the submitted name
		/// </summary>
		/// <param name="xmle">The device core node from which to get the node</param>
		/// <param name="strSection">The name of the device core node</param>
		/// <param name="strProperty">The name of the submitted xml node</param>
		/// <returns>The XmlNode with the submitted name</returns>
		public XmlElement GetDeviceCoreNode(XmlElement xmle, string strSection, string strProperty)
		{
			XmlElement device = xmle;
			XmlElement section = null;
			XmlElement property = null;

			// If the given element already carries the section name it is used directly instead of
			// searching below it.
			if (device.Name != strSection)
			{
				section = FindSubNode(device, strSection);
			}
			else section = device;
			if (section != null)
			{
				// Equal section and property names mean the section itself is the requested node.
				if(strSection != strProperty )
				{
					property = FindSubNode(section, strProperty);
				}
				else property = section;
			}
			else return section;
			return property;

		}

		/// <summary>
		/// Function to get the device core xml node with the submitted name
		/// </summary>
		/// <param name="strDeviceConfigFile">The file with the device core xml data</param>
		/// <param name="strSection">The name of the device core node</param>
		/// <param name="strProperty">The name of the submitted xml node</param>
		/// <returns>The XmlElement with the submitted name</returns>
		public XmlElement GetDeviceCoreNode(string strDeviceConfigFile, string strSection, string strProperty)
		{
			// A missing file yields null rather than an exception.
			FileInfo fInfo = new FileInfo(strDeviceConfigFile);
			if (!fInfo.Exists)
			{
				return null;
			}

			// read the xml foundation file 
			XmlTextReader XmlText = new XmlTextReader(strDeviceConfigFile);
			XmlDocument XmlDoc = new XmlDocument();
			XmlText.WhitespaceHandling = WhitespaceHandling.None;
			// A null resolver stops external DTDs and entities from being fetched while reading.
			XmlText.XmlResolver = null;
			XmlText.MoveToContent();
			try
			{
				// A load failure is shown in a message box and null is returned.
				XmlDoc.Load(XmlText);
			}
			catch (Exception e)
			{
				RALVONOMessageBox.Show(e.ToString());
				XmlText.Close();
				return null;
			}

			// The reader is closed once the document is in memory; the file is not touched
			// afterwards.
			XmlElement device = XmlDoc.DocumentElement;
			XmlText.Close();
			XmlElement section = null;
			XmlElement property = null;

			if (device.Name != strSection)
			{
				section = FindSubNode(device, strSection);
			}
			else section = device;
			if (section != null)
			{
				if(strSection != strProperty )
				{
					property = FindSubNode(section, strProperty);
				}
				else property = section;
			}
			else return section;
			return property;
		}


		/// <summary>
		/// Function to get all attribute-name-value-pairs
		/// </summary>
		/// <param name="node">The node to get the attributes from</param>
		/// <returns>All attribute-name-value-pairs in an ArrayList</returns>
		public ArrayList GetNodeAttributes(XmlNode node)
		{
			XmlNode n = node;
			ArrayList NodeAttr=new ArrayList();

			int i=0;
			int n2=0;

			// The result alternates name and value: [name1, value1, name2, value2, ...].
			if (n.Attributes.Count > 0)
			{
				n2 = n.Attributes.Count;
				i = 0;
				while (i < n2)
				{
					NodeAttr.Add(n.Attributes[i].Name);
					NodeAttr.Add(n.Attributes[i].Value);
					i++;
				}
			}
			
			return NodeAttr;
			
		}

		/// <summary>
		/// Function to get specific information from the device core file
		/// </summary>
		/// <param name="strDeviceConfigFile">The file to get the informtion from</param>
		/// <param name="strSection">The section of the file to get the information from</param>
		/// <param name="strProperty">The property field to read the information from</param>
		/// <returns>An ArrayList with the information</returns>
		public ArrayList GetDeviceCoreProperty(string strDeviceConfigFile, string strSection, string strProperty)
		{
			
			ArrayList subnode = new ArrayList();
			int i=0;
			
			FileInfo fInfo = new FileInfo(strDeviceConfigFile);
			if (!fInfo.Exists)
			{
				return subnode;
			}

			// read the xml foundation file 
			XmlTextReader XmlText = new XmlTextReader(strDeviceConfigFile);
			XmlDocument XmlDoc = new XmlDocument();
			XmlText.WhitespaceHandling = WhitespaceHandling.None;
			XmlText.XmlResolver = null;
			XmlText.MoveToContent();
			try
			{
				XmlDoc.Load(XmlText);
			}
			catch (Exception e)
			{
				RALVONOMessageBox.Show(e.ToString());
				XmlText.Close();
				return subnode;
			}

			XmlElement device = XmlDoc.DocumentElement;
			XmlElement section = null;
			XmlElement property = null;

			if (device.Name != strSection)
			{
				section = FindSubNode(device, strSection);
			}
			else section = device;
			if (section != null)
			{
				if(strSection != strProperty )
				{
					property = FindSubNode(section, strProperty);
				}
				else property = section;
			}
			else return subnode;

			// Walks a chain: each step searches below the current property (and its next sibling)
			// for the same name, so repeated or nested elements are collected in document order.
			while (property != null)
			{

				if (property.HasAttributes)
				{
					ArrayList list = new ArrayList();
					// "*" matches any element; with "*" or "**" each entry starts with the element
					// name, and "**" also interleaves attribute names before their values.
					if(strProperty == "*" || strProperty == "**")
					{
						list.Add( property.Name );
					}

					i=0;
					while ( i<property.Attributes.Count )
					{
						if(strProperty == "**")
						{
							list.Add( property.Attributes.Item( i ).Name.ToString() );
						}
						list.Add( property.Attributes.Item(i).Value.ToString() );
						i++;
					}

					// Elements with attributes add an ArrayList; elements without attributes add
					// their inner text as a string, so callers must check entry types.
					subnode.Add( list );
				}
				else
				{
					// Empty elements and comments add nothing but the walk continues.
					if ( !property.IsEmpty && property.NodeType != XmlNodeType.Comment )
					{
						subnode.Add( property.InnerText.ToString() ); 
						Trace.WriteLine( property.InnerText.ToString() );
					}
				}
				section = FindSubNode(property, strProperty);
				property = section;

			}

			// This reader is closed only on the normal path; an exception in between leaves the
			// file open.
			XmlText.Close();
			return subnode;
		}


		/// <summary>
		/// Function to read specific information from configuration files
		/// </summary>
		/// <param name="strConfigFile">The configuration file to read from</param>
		/// <param name="strSection">The section of the configuration file to read from</param>
		/// <param name="strAttribute">The attribute of the configuration file to read from</param>
		/// <param name="strValue">The value of the configuration file to read from</param>
		/// <param name="strProperty">The property of the configuration file to read from</param>
		/// <returns>An ArrayList with the information</returns>
		public ArrayList GetConfigProperty(string strConfigFile, string strSection, string strAttribute, string strValue, string strProperty)
		{
			
			ArrayList subnode = new ArrayList();
			int i=0;
			
			FileInfo fInfo = new FileInfo(strConfigFile);
			if (!fInfo.Exists)
			{
				return subnode;
			}

			// read the xml foundation file 
			XmlTextReader XmlText = new XmlTextReader(strConfigFile);
			XmlDocument XmlDoc = new XmlDocument();
			XmlText.WhitespaceHandling = WhitespaceHandling.None;
			XmlText.XmlResolver = null;
			XmlText.MoveToContent();
			try
			{
				XmlDoc.Load(XmlText);
			}
			catch (Exception e)
			{
				RALVONOMessageBox.Show(e.ToString());
				XmlText.Close();
				return subnode;
			}

			XmlElement device = XmlDoc.DocumentElement;

			XmlElement section = null;
			XmlElement property = null;

		
			// The section is the first element found with the section name and the given
			// attribute value anywhere below the root.
			section = FindSubNodeWithAttribute(device, strSection, strAttribute, strValue);
			
			if (section != null)
			{
				// Unlike GetDeviceCoreProperty, the property is always searched beneath the
				// section, even when names match.
				property = FindSubNode(section, strProperty);
			}
			else
			{
				return subnode;
			}

			while (property != null)
			{
				if (property.HasAttributes)
				{
					ArrayList list = new ArrayList();
					if(strProperty == "*" || strProperty == "**")
					{
						list.Add( property.Name );
					}


					i=0;
					while ( i<property.Attributes.Count )
					{
						if(strProperty == "**")
						{
							list.Add( property.Attributes.Item( i ).Name.ToString() );
						}
						list.Add(property.Attributes.Item(i).Value.ToString());
						i++;
					}
					
					subnode.Add( list );
				}
				else
				{
					if ( !property.IsEmpty && property.NodeType != XmlNodeType.Comment )
					{
						subnode.Add( property.InnerText.ToString() ); 
						Trace.WriteLine( property.InnerText.ToString() );
					}
				}

				section = FindSubNode(property, strProperty);
				property = section;

			}
			
			XmlText.Close();
			return subnode;
		}


		/// <summary>
		/// A function to find a node with a specified node name
		/// </summary>
		/// <param name="xmle">the node to search the subnodes</param>
		/// <param name="strNodeName">the name of the node to search for</param>
		/// <returns>the found xmlnode object (or null)</returns>
		private static XmlElement FindSubNode(XmlElement xmle, string strNodeName)
		{
			
			XmlElement returnNode = null;
			
			int i=0;
			int j=0;
			
			if (xmle.HasChildNodes)
			{
				j = xmle.ChildNodes.Count;
				for (i=0; i<j; i++)
				{
					// Depth-first: the first matching non-comment child wins, and a non-matching
					// child is searched recursively before moving on to the next child.
					if (xmle.ChildNodes[i].Name == strNodeName || strNodeName == "*" || strNodeName == "**")
					{
						if ( xmle.ChildNodes[i].NodeType == XmlNodeType.Element )
						{
							// Only element children are taken, so the cast is safe.
							returnNode=( XmlElement )xmle.ChildNodes[i];
							return returnNode;
						}
					}
    
					if (xmle.ChildNodes[i].HasChildNodes)
					{
						returnNode = FindSubNode( ( XmlElement ) xmle.ChildNodes[i], strNodeName );
					}
    
					if (returnNode != null)
					{
						return returnNode;
					}
				}    
			}
			// Only after the whole subtree finds nothing is the immediate next sibling checked,
			// and only that one sibling, not its children.
			if ( xmle.NextSibling != null )
			{
				if (xmle.NextSibling.Name == strNodeName || strNodeName == "*" || strNodeName == "**")
				{
					returnNode=( XmlElement )xmle.NextSibling;
				}
			}

			return returnNode;
		}

		/// <summary>
		/// A function to find a node with a specified node name
		/// </summary>
		/// <param name="xmle">the node to search the subnodes</param>
		/// <param name="strNodeName">the name of the node to search for</param>
		/// <param name="strAttribute">the name of the node's attribute</param>
		/// <param name="strValue">the value of the node's attribute</param>
		/// <returns>the found xmlnode object (or null)</returns>
		public XmlElement FindSubNodeWithAttribute(XmlElement xmle, string strNodeName, string strAttribute, string strValue)
		{
			
			XmlElement returnNode=null;
			
			int i=0;
			int j=0;
			
			if (xmle.HasChildNodes)
			{
				j = xmle.ChildNodes.Count;
				for (i=0; i<j; i++)
				{
					if (xmle.ChildNodes[i].Name == strNodeName || strNodeName == "*" || strNodeName == "**")
					{
						if ( xmle.ChildNodes[i].NodeType != XmlNodeType.Comment )
						{
							returnNode=( XmlElement )xmle.ChildNodes[i];
							if (returnNode.GetAttribute(strAttribute) == strValue)
							{
								return returnNode;
							}
							returnNode = null;
						}
					}
    
					if (xmle.ChildNodes[i].HasChildNodes)
					{
						// The recursion applies the same attribute criteria at deeper levels.
						returnNode = FindSubNodeWithAttribute( ( XmlElement ) xmle.ChildNodes[i], strNodeName, strAttribute, strValue );
					}
    
					if (returnNode != null)
					{
						return returnNode;
					}
				}    
			}
			if ( xmle.NextSibling != null )
			{
				if (xmle.NextSibling.Name == strNodeName || strNodeName == "*" || strNodeName == "**")
				{
					returnNode=( XmlElement )xmle.NextSibling;
					if (returnNode.GetAttribute(strAttribute) != strValue)
					{
						returnNode = null;
					}
				}
			}

			return returnNode;
		}
	}
}
