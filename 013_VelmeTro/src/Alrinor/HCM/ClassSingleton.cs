/*
 * Turns rows of eight string fields into CSingleton settings and keeps them in a CSingletonManager
 * list. For the types "list" and "boolean", the constructor splits the range string into parallel
 * value and description lists, then sets Result to the description of the current value. The
 * manager finds settings by position, by Name or by Id, and GetValueBySingletonID maps a Result
 * back to its stored value.
 */
using System;
using System.Collections;

namespace Alrinor.HCM
{
	/// <summary>
	/// The synopsis of all available singletons.
	/// </summary>
	public class CSingleton
	{
		public CSingleton(ArrayList objArrayList)
		{
            string strPart;
            string strPart2;
			string[] splitAll = null;
			string[] splitSeg = null;

            // A row with any count other than exactly eight leaves every field at its "?" default
            // and both range lists null.
            if (objArrayList.Count < 8)
            {
                return;
            }

			if (objArrayList.Count == 8)
			{
				m_sID			= objArrayList[0].ToString();
				m_sGroup		= objArrayList[1].ToString();
				m_sName			= objArrayList[2].ToString();
				m_sDesc			= objArrayList[3].ToString();
				m_sType			= objArrayList[4].ToString();
				m_sRange		= objArrayList[5].ToString();
				m_sValue		= objArrayList[6].ToString();
				m_sHelpTopic	= objArrayList[7].ToString();
				m_bChanged		= false;
			}
			else
				return;
	
			// Range values and description
			m_alRangeDesc = new ArrayList();
			m_alRangeValue = new ArrayList();
			// The range is a run of bracketed segments, each either "value;description" or just
			// "value". Example: "[0;Off][1;On]" splits on '[' into "", "0;Off]" and "1;On]"; the
			// empty part is skipped and ']' is trimmed, so the lists become {0,1} and {Off,On}.
			if (m_sType == "list" || m_sType == "boolean")
			{
				splitAll = m_sRange.Split (new Char[] {'['});
				for (int i = 0; i < splitAll.GetLength (0); i++)
				{
                    strPart = splitAll[i];
                    if (strPart != "")
                    {
					    strPart2 = strPart.TrimEnd (new Char [] {']'});
					    splitSeg = strPart2.Split (new Char [] {';'});
					    // Segments with more than one ';' fit neither case and are dropped, so the
					    // two lists always stay the same length.
					    if (splitSeg.GetLength (0) == 2)
					    {
						    m_alRangeValue.Add (splitSeg [0]);
						    m_alRangeDesc.Add (splitSeg [1]);
					    }
					    else if (splitSeg.GetLength (0) == 1)
					    {
						    m_alRangeValue.Add (splitSeg [0]);
						    m_alRangeDesc.Add (splitSeg [0]);
					    }
                    }
				}
				// With Value "1" in the example, the index is 1 and Result becomes "On". A value
				// not found in the range falls back to the first entry.
				m_iValueIdx = m_alRangeValue.IndexOf (m_sValue);
				if (m_iValueIdx < 0)
					m_iValueIdx = 0;	// Default
				Result = m_alRangeDesc[m_iValueIdx].ToString();
			}
		}

		public string Id
		{
			get 
			{ 
				return m_sID; 
			}
			set 
			{
				m_sID = value.ToString();
			} 
		}

		public string Group
		{
			get 
			{ 
				return m_sGroup; 
			}
			set 
			{
				m_sGroup = value.ToString();
			} 
		}

		public string Name
		{
			get 
			{ 
				return m_sName; 
			}
			set 
			{
				m_sName = value.ToString();
			} 
		}

		public string Description
		{
			get 
			{ 
				return m_sDesc; 
			}
			set 
			{
				m_sDesc = value.ToString();
			} 
		}

		public string Type
		{
			get 
			{ 
				return m_sType; 
			}
			set 
			{
				m_sType = value.ToString();
			} 
		}

		public int ValueIdx
		{
			get 
			{ 
				return m_iValueIdx; 
			}
			set
			{
				m_iValueIdx = value;
			} 
		}

		public bool Changed
		{
			get 
			{ 
				return m_bChanged; 
			}
			set 
			{
				m_bChanged = value;
			} 
		}

		public string HelpTopic
		{
			get 
			{ 
				return m_sHelpTopic; 
			}
			set 
			{
				m_sHelpTopic = value.ToString();
			} 
		}

		public System.Collections.ArrayList RangeValues
		{
			get
			{
				return m_alRangeValue;
			}
		}

		public System.Collections.ArrayList RangeDesc
		{
			get
			{
				return m_alRangeDesc;
			}
		}

		public string Result
		{
			get 
			{
				return m_sResult;
			}
			set
			{
				m_sResult = value.ToString();
			}
		}

		private bool			m_bChanged;
		private ArrayList		m_alRangeValue;
		private ArrayList		m_alRangeDesc;
		private string			m_sResult				= "";
		private string			m_sID					= "?";
		private string			m_sGroup				= "?";
		private string			m_sName					= "?";
		private string			m_sDesc					= "?";
		private string			m_sType					= "?";
		private string			m_sRange				= "?";
		private string			m_sValue				= "?";
		private string			m_sHelpTopic			= "?";
		private int				m_iValueIdx				= -1;
	}


	/// <summary>
	/// Summary description for CSingletonManager.
	/// </summary>
	public class CSingletonManager
	{
		public CSingletonManager()
		{
			m_alSingletons = new ArrayList();
		}

		/// <summary>
		/// Appends even when the row did not have eight fields, so the list can hold settings with
		/// "?" defaults; duplicates are not checked.
		/// </summary>
		public void Create(System.Collections.ArrayList objArrayList)
		{
			CSingleton object1 = new CSingleton (objArrayList);
			m_alSingletons.Add (object1);
		} 

		/// <summary>
		///	Anzahl der vorhandenen Singletons
		/// </summary>
		public long Count
		{
			get
			{
				return m_alSingletons.Count;
			}
		}

		public string Device
		{
			get 
			{ 
				return m_sDevice; 
			}
			set 
			{
				m_sDevice = value.ToString();
			} 
		}

		/// <summary>
		/// DataclassUnit.Save sets this from its Interface, and DataclassParameter.Save writes it
		/// in place of any attribute value containing "interface".
		/// </summary>
		public string m_strInterface	= "";

		public void Add (CSingleton singleton)
		{
			m_alSingletons.Add (singleton);
		}

		/// <summary>
		/// Singleton über dessen Listenpositions-Index auswählen
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public CSingleton GetSingleton (int index)
		{
			// An index at or past Count gives null.
			if (index < m_alSingletons.Count)
				return (CSingleton)m_alSingletons[index]; 
			return null;
		}    
		/// <summary>
		/// Singleton über den Namen verfügbar machen
		/// </summary>
		/// <param name="sName"></param>
		/// <returns></returns>
		public CSingleton GetSingleton (string sName)
		{
			int i = 0;
			for (i = 0; i < m_alSingletons.Count; i++)
			{
				// Exact, case-sensitive match; the first setting with that Name wins.
				if (((CSingleton)m_alSingletons[i]).Name == sName)
					return (CSingleton)m_alSingletons[i]; 
			}
			return null;
		}
		/// <summary>
		/// Singleton array durchsuchen und Wert passend zum Singleton Namen ausgeben
		/// über den Result-Wert im Singleton kann der Wert bezogen werden - es gibt somit
		/// eine Verbindung, die als Zuordnung im Speicher einer XML-Parameterdatei enthalten ist
		/// über diese Methode bezieht man dann auch den gewünschten Datenwert
		/// </summary>
		/// <param name="sSID"></param>
		/// <returns></returns>
		public string GetValueBySingletonID (string sSID)
		{
			string strResult = "";
			int i = 0;
			int max = 0;
			int idx = -1;
			CSingleton singleton = null;

			max = m_alSingletons.Count;
			for (i = 0; i < max; i++) {
				if (((CSingleton)m_alSingletons[i]).Id == sSID)
				{
					singleton = (CSingleton)m_alSingletons[i];
					// Result holds a description, so its position in RangeDesc picks the stored
					// value; with Result "On" in the example this returns "1". If descriptions
					// repeat, the first one's value is used.
					idx = singleton.RangeDesc.IndexOf (singleton.Result);
					if (idx > -1)
						strResult = singleton.RangeValues[idx].ToString();
					// Setting i to max ends the loop after the first matching Id. No match, or a
					// Result absent from RangeDesc, leaves the empty string.
					i = max;
				}	
			} 
			return strResult;
		}

		private ArrayList m_alSingletons;
		private string m_sDevice = "";
	}
}
