using System;
using System.Xml;
using System.Collections;
using VelmeTro.Framework.Diagnostics;

namespace Alrinor.HCM
{
	/// <summary>
	/// in dieser Klasse wird eine zu speichernde/speicherbare Konfiguration abgebildet
	/// sowie Methoden zur Speicherung zur Verfügung gestellt	
	/// </summary>
	public class DataclassConfig
	{
		/// <summary>
		/// Changed chooses how Save writes this config: true rebuilds the content from theUnits,
		/// false writes InnerXML back as it is.
		/// </summary>
		private bool m_bChanged = false;
		private int m_ID = -1;
		private string m_sUser = "";
		private string m_sApp = "";
		private string m_sName = "";
		private string m_sInnerXML = "";

		// neben den Units wird der InnerXML-Textblock als Datenstruktur angeboten
		public DataclassConfig.Units theUnits = new DataclassConfig.Units();

		/// <summary>
		/// SubNode Klase verwaltet alle auf der unteren Ebene aufrufbaren Units,
		/// vom Typ DataclassUnit, die einer Konfiguration entsprechen. 
		/// </summary>
		public class Units
		{
			protected ArrayList m_alUnits = new ArrayList(); 
			/// <summary>
			/// Setting at an index equal to Count appends. Setting at any other index outside the
			/// list is ignored without error, and reading there returns null.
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
			public void Add (DataclassUnit unit)
			{
				m_alUnits.Add (unit); 
			}

			/// <summary>
			/// Methode übernimmt die Speicherung der enthaltenen Unitinformation
			/// in den Konfigurationsdatensatz. 
			/// Vorausetzung dazu ist die Gültigkeit des uebergebenen XML-Schreib-Objektes.
			/// 
			/// Die Methode wird rekursiv aufgerufen, damit sich die Speicherung für die 
			/// unteren zu erstellenden Subnodes tiefer als der Schreibtiefe der Stackframe fortsetzen kann.
			/// </summary>
			/// <returns></returns>
			public bool Save (XmlTextWriter xmlwriter)
			{
				int i = 0;						// for-Zähler
				int cntUnits = 0;				// Anzahl der in der Liste enthaltenen DataclassUnits
				bool bResult = true;			// Endeergebnis wird hier mitgeführt
				bool bUnitsResult = false;		// DataclassUnit übergibt Status 

				// Units are saved through the overload without a singleton manager, so a unit
				// writes its parameters only if its SingletonManager was assigned beforehand. A
				// unit that reports failure does not stop the loop, and the rest are still
				// written.
				cntUnits = m_alUnits.Count;
				// das erste Unit wird bei der Speicherung übergangen
				for (i = 1; i < cntUnits; i++)
				{
					bUnitsResult = ((DataclassUnit)m_alUnits[i]).Save (xmlwriter);
					if (bUnitsResult == false)
						bResult = false;
				}// ~for

				return bResult;
			}// Save
		}// Units

		public DataclassConfig ()
		{
		}

		/// <summary>
		/// Aus der Liste wird ein Datensatz bezogen
		/// 0..ID	(str - in int)	Identifikationsstring in Form eines Zahlenwertes<br>
		/// 1..NAME	(str)			Beschreibender Name für die Konfiguration<br>
		/// 2..USER	(str)			Anwendername, für den diese Konfiguration hinterlegt ist<br>
		/// 3..APP	(str)			Anwenderapplikationsname<br>
		/// </summary>
		/// <param name="al"></param>
		public void SetData (ArrayList al)
		{
			// Missing trailing entries leave the earlier values in place. Entry 0 must be numeric
			// text, because Convert.ToInt32 throws a FormatException otherwise.
			if (al.Count > 0)
				this.ID = System.Convert.ToInt32 (al[0].ToString()); 
			if (al.Count > 1)
				this.Name = al[1].ToString();
			if (al.Count > 2)
				this.Users = al[2].ToString();
			if (al.Count > 3)
				this.Applications = al[3].ToString();
			
		}

		/// <summary>
		/// Identifikationsdaten für die aktuell geführten Datenbasis 
		/// Werte werden aus einem einzelnen Datensatz bezogen. 
		/// </summary>
		public int ID
		{
			get { return m_ID; }
			set { m_ID = value; } 
		}
		/// <summary>
		/// In der Liste aktuell enthaltene Konfigurationen
		/// Property enthält in einem (z.Z.) String-Objekt alle Usernamen
		/// die von dieser Konfiguration berührt sein sollen
		/// </summary>
		public string Users
		{
			get { return m_sUser; } 
			set { m_sUser = value; }
		}
		/// <summary>
		/// In der Liste aktuell enthaltene Konfigurationen
		/// Property enthält in einem (z.Z.) String-Objekt alle Applikationsnamen
		/// die von dieser Konfiguration berührt sein sollen
		/// </summary>
		public string Applications
		{
			get { return m_sApp; } 
			set { m_sApp = value; }
		}
		/// <summary>
		/// Benennung der aktuell im Zugriff stehenden NodeListe
		/// </summary>
		public string Name
		{
			get { return m_sName; } 
			set { m_sName = value; }
		}
		/// <summary>
		/// Gesamter Innextext angehängt an das Node
		/// </summary>
		public string InnerXML
		{
			get { return m_sInnerXML; } 
			set { m_sInnerXML = value; }
		}
		/// <summary>
		/// im Vorfeld der Speicherung muss festgestellt werden, ob der interne Informationszustand
		/// bereits einer Änderung erfahren hat
		/// </summary>
		public bool Changed
		{
			get { return m_bChanged; } 
			set { m_bChanged = value; }
		}

		/// <summary>
		/// Speicherung wenn Änderung vorhanden, anderenfalls bleiben die Werte außen vor und werden einfach in die Datei zurückgeschrieben
		/// </summary>
		/// <param name="xmlwriter"></param>
		/// <returns></returns>
		public bool Save (XmlTextWriter xmlwriter)
		{ 
			// Both paths write the same four config attributes. Only the element content differs.
			if (this.Changed == true) {
				xmlwriter.WriteStartElement ("config");
				xmlwriter.WriteAttributeString ("id", this.ID.ToString());
				xmlwriter.WriteAttributeString ("name", this.Name);
				xmlwriter.WriteAttributeString ("users", this.Users);
				xmlwriter.WriteAttributeString ("applications", this.Applications);
				this.theUnits.Save (xmlwriter);
				xmlwriter.WriteEndElement ();
				// Flushing after each config pushes it to the file before the next config is
				// written.
				xmlwriter.Flush();
				return true;
			}
			else {
				return this.SaveInnerXML (xmlwriter);
			}
		}

		public bool SaveInnerXML (XmlTextWriter xmlwriter)
		{ 
			xmlwriter.WriteStartElement ("config");
			xmlwriter.WriteAttributeString ("id", this.ID.ToString());
			xmlwriter.WriteAttributeString ("name", this.Name);
			xmlwriter.WriteAttributeString ("users", this.Users);
			xmlwriter.WriteAttributeString ("applications", this.Applications);
			// WriteRaw does no escaping, so InnerXML must be a well-formed fragment or the whole
			// file becomes malformed.
			xmlwriter.WriteRaw (this.InnerXML);
			xmlwriter.WriteEndElement ();
			xmlwriter.Flush();
			return true;
		}
	}// DataclassConfig end
}
