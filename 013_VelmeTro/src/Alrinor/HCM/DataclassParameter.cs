using System;
using System.Xml;
using System.Collections;

namespace Alrinor.HCM
{	
	/// <summary>
	/// Datenklasse, welche die notwendigen Strukturen für die Verwaltung eines Nodes "parameters"
	/// aufweisen. 
	/// In der Klasse werden alle konstituierenden Elemente zusammengehalten. 
	/// Grundlage für eine tiefere Strukturierung der XML-Config-Files, die über Zweige verfügt welche 
	/// selbst wieder Abzweigungen haben. 
	/// </summary>
	public class DataclassParameter
	{
		private string m_sNodeName = "";							// in Config zu benutzender Node zum Aufbau von Parametern
		private ArrayList m_alAttributeNames = new ArrayList();		// enthält alle Attributnamen dieses Parameternodes
		private ArrayList m_alValues = new ArrayList();				// enthält alle Attributvalues dieses Parameternodes
		// der Node zum Bilden von Unterzweigen. NodeName ist hier von sekundärer Bedeutung
		public DataclassParameter.Subunits theSubunits = new DataclassParameter.Subunits();

		/// <summary>
		/// Klasse DataclassUnit kann auf SubUnits zugreifen
		/// diese befinden sich direkt nach den Parameter-Nodes
		/// und beinhalten natürlich alle Unterinformationen, die ihnen das Leben schwerer machen 
		/// ;-)
		/// </summary>
		public class Subunits
		{
			protected ArrayList m_alUnits = new ArrayList();

			/// <summary>
			/// Zugriffsklasse auf Parametersubnodes 
			/// </summary>
			public object this[int idx] 
			{
				get
				{
					if (idx > -1 && idx < m_alUnits.Count) {
						return m_alUnits[idx];
					}
					else {
						return null;
					}
				} // get

				set
				{
					if (idx > -1 && idx < m_alUnits.Count) {
						m_alUnits[idx] = value;
					}
					else if (idx == m_alUnits.Count) {
						m_alUnits.Add (value);
					}
				}
			}
			public int Count
			{
				get { return m_alUnits.Count; } 
			}
			public void Add (DataclassUnit subunit)
			{
				m_alUnits.Add (subunit); 
			}

			/// <summary>
			/// Methode übernimmt die Speicherung der enthaltenen Unitinformation
			/// in den Konfigurationsdatensatz. 
			/// Vorausetzung dazu ist die Gültigkeit des uebergebenen XML-Schreib-Objektes.
			/// 
			/// Die Methode wird rekursiv aufgerufen, damit sich die Speicherung für die 
			/// unteren zu erstellenden Subnodes, die sich hinter/unter den Node "parameters" befinden
			/// in den Tiefe der Stackframe fortsetzen kann.
			/// </summary>
			/// <returns></returns>
			public bool Save (XmlTextWriter xmlwriter, CSingletonManager sm)
			{
				int i = 0;						// for-Zähler
				int cntUnits = 0;				// Anzahl der in der Liste enthaltenen DataclassUnits
				bool bResult = true;			// Endeergebnis wird hier mitgeführt
				bool bUnitsResult = false;		// DataclassUnit übergibt Status 

				cntUnits = m_alUnits.Count;
				// Each subunit receives the same manager, so singleton and interface values
				// resolve the same way at every depth.
				for (i = 0; i < cntUnits; i++)
				{
					bUnitsResult = ((DataclassUnit)m_alUnits[i]).Save (xmlwriter, sm);
					if (bUnitsResult == false)
						bResult = false;
				}// ~for

				return bResult;
			}// Save
		}// Subunits

		public DataclassParameter()
		{
		}
		/// <summary>
		/// Im ArrayList befinden sich abwechselnd Name/Value-Pairs
		/// </summary>
		/// <param name="strNodeName"></param>
		/// <param name="al"></param>
		public DataclassParameter(string strNodeName, ArrayList al)
		{
			int i = 0;
			int cntal = 0;

			NodeName = strNodeName;
			cntal = al.Count;
			// The list alternates name and value: ["port","COM1","rate","9600"] gives two
			// attributes. An odd count reads past the end on the last value and throws.
			for (i = 0; i < cntal; i +=2) 
			{
				m_alAttributeNames.Add (al[i].ToString());
				m_alValues.Add (al[i + 1].ToString());
			}
		}
		/// <summary>
		/// NodeName für den zu benutzenden Elementenamen des Sub-Nodes im "parameters"-Node<br>
		/// ist für die Klasse Subunits vernünftigerweise noch mit vorhanden. Dieser Name ist jedoch unerheblich.		
		/// </summary>
		public string NodeName
		{
			get { return m_sNodeName; } 
			set { m_sNodeName = value; }
		}

		/// <summary>
		/// Methode dient dem Zugriff der Unit-Klasse auf die Liste aller Attributnamen
		/// </summary>
		public ArrayList alAttributeNames
		{
			get { return m_alAttributeNames; }
			set	{ m_alAttributeNames = value; }
		}

		/// <summary>
		/// Methode dient dem Zugriff der Unit-Klasse auf die Liste aller Attributwerte
		/// </summary>
		public ArrayList alValues
		{
			get { return m_alValues; }
			set	{ m_alValues = value; }
		}

		/// <summary>
		/// Methode wird vom Unit-Objekt intern rekursiv aufgerufen. Dazu muss ein Verweis
		/// auf ein gültiges Schreibobjekt gegeben werden.
		/// </summary>
		/// <returns>true - falls Operation erfolgreich<br>false -falls Fehlerzustand</returns>
		public bool Save (XmlTextWriter xmlwriter, CSingletonManager sm)
		{
			// sm must not be null whenever a value contains "singleton" or "interface".
			// DataclassUnit calls this only when its manager is set.
			int i = 0;
			int cntAttributes = 0;
			int iPos = -1;
			int iPos2 = -1;
			string strOrigValue = "";
			string strValue = "";

			if (this.NodeName != "")
			{
				// wurde ein NodeName mitgegeben, so handelt es sich um einen auszugebenden Node 
				// im Node "parameters". Der Node ist vorerst flach, so daß nur die in den Listen
				// enthaltenen Attributwerte in den Node eingebettet werden können. 
			

				cntAttributes = m_alAttributeNames.Count;
				// Names and values are parallel lists. Every name index needs a value at the same
				// index, and both lists can be replaced separately through their setters.
				xmlwriter.WriteStartElement (NodeName);
				for (i = 0; i < cntAttributes; i++)
				{
					// A value containing "singleton" anywhere is passed whole as a singleton ID.
					// An unknown ID yields an empty attribute.
					strOrigValue = alValues[i].ToString();
					iPos = strOrigValue.IndexOf ("singleton");
					if (iPos > -1)
						strValue = sm.GetValueBySingletonID (strOrigValue);
					else
						strValue = strOrigValue;
					// The interface check runs after the singleton check, so a value containing
					// both words ends up as the manager's current interface.
					iPos2 = strOrigValue.IndexOf ("interface");
					if (iPos2 > -1)
						strValue = sm.m_strInterface;
					xmlwriter.WriteAttributeString (alAttributeNames[i].ToString(), strValue);
				}// ~for 
				xmlwriter.WriteEndElement(); // NodeName 

			}// if NodeName != ""
			else {
				// ohne Nodename werden die enthaltenen Subunits gespeichert
				return this.theSubunits.Save (xmlwriter, sm);
			}
			// The node branch reports success here; the subunit branch returns its own result.
			return true;
		}
	}//DataclassParameter end
}
