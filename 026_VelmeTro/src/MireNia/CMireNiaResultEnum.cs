using System;
using System.Web.Services;
using System.Xml.Serialization;
using System.Collections;
using System.Xml;

namespace MireNia
{
	/// <summary>
	/// Holds one parsed search result set as parallel lists, one entry per SearchResults node, all
	/// indexed alike; Next() walks them in XML order.
	/// </summary>
	public class CMireNiaResultEnum
	{
		private int m_nIndex;
		//
		//	Members
		//
		private CMireNiaResult	m_cResult = new CMireNiaResult();
		private ArrayList m_cRanks = new ArrayList();
		private ArrayList m_cTitles = new ArrayList();
		private ArrayList m_cURLs = new ArrayList();
		private ArrayList m_cSummaries = new ArrayList();
		private ArrayList m_cTypes = new ArrayList();
		private ArrayList m_cImages = new ArrayList();
		private ArrayList m_cFrames = new ArrayList();


		public CMireNiaResultEnum()
		{
			// -1 means "before the first item", so the first Next() lands on index 0.
			m_nIndex = -1;
		}


		//
		//	Get the enumerator ready to iterate over a new result set.
		//	
		//	Result is always true (meaning that the enumerator was prepared successfully)
		//
		public bool Reset()
		{
			m_nIndex = -1;
			return true;
		}

		//
		//	Get the next item in the result set. The item is returned in a 
		//	CMireNiaresult object.  When there are no more items,
		//	Next() returns null ;o)
		//

		public CMireNiaResult Next()
		{
			// Advance first, then test; on running past the end the index steps back so it stays
			// at Count-1 and later calls keep returning null.
			m_nIndex++;
			if (m_nIndex < m_cRanks.Count)
			{
				// Ranks are stored as boxed ints, so this parses the int's text back into an int.
				m_cResult.m_nRank = Int32.Parse(m_cRanks[m_nIndex].ToString());
				m_cResult.m_strTitle = m_cTitles[m_nIndex].ToString();
				m_cResult.m_strURL = m_cURLs[m_nIndex].ToString();
				m_cResult.m_strSummary = m_cSummaries[m_nIndex].ToString();
				m_cResult.m_strType = m_cTypes[m_nIndex].ToString();
				m_cResult.m_strImage = m_cImages[m_nIndex].ToString();
				m_cResult.m_strFrame = m_cFrames[m_nIndex].ToString();
				return m_cResult;
			}
			m_nIndex--;
			return null;
		}



		//
		//	Set the data (result set) to a new XML string
		//
		public bool SetData(String strXML)
		{
			//
			//	Clear everything
			//
			m_cRanks.Clear();
			m_cTitles.Clear();
			m_cURLs.Clear();
			m_cSummaries.Clear();
			m_cTypes.Clear();
			m_cImages.Clear();
			m_cFrames.Clear();

			XmlDocument cXMLDoc = new XmlDocument();
			cXMLDoc.XmlResolver = null;
			// The reply is wrapped in a Data root so text holding several top-level elements still
			// loads as one document; malformed XML throws XmlException here.
			cXMLDoc.LoadXml("<Data>" + strXML + "</Data>");

			// Matches SearchResults exactly three levels below the Data wrapper, e.g.
			// Data/x/y/SearchResults; results at any other depth are skipped.
			XmlNodeList cNodeList = cXMLDoc.SelectNodes("/*/*/*/SearchResults");	
			for (int n = 0, count = cNodeList.Count; n < count; n++)
			{
				XmlNode node = cNodeList.Item(n);

                // Every child element must be present, or SelectSingleNode returns null and
                // InnerText throws; a non-numeric Rank throws FormatException.
                string rankNode = node.SelectSingleNode("Rank").InnerText;
                m_cRanks.Add(int.Parse(rankNode));

				string image = node.SelectSingleNode("Image").InnerText;
				m_cImages.Add(image);

				string type = node.SelectSingleNode("Type").InnerText;
				m_cTypes.Add(type);

				string frame = node.SelectSingleNode("Frame").InnerText;
				m_cFrames.Add(frame);

				string url = node.SelectSingleNode("URL").InnerText;
				m_cURLs.Add(url);

				string summary = node.SelectSingleNode("Summary").InnerText;
				m_cSummaries.Add(summary);

                string strTitle = node.SelectSingleNode("Title").InnerText;
				m_cTitles.Add(strTitle);
			}
			return true;
		}
	}
}
