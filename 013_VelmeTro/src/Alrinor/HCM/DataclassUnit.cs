using System;
using System.Collections;
using System.Xml;
using VelmeTro.Framework.Diagnostics;

namespace Alrinor.HCM
{
	/// <summary>
	/// Datenklasse, in der alle Informationen eines Unitstrukturierungselementes der Dach-Hardware/Software-Lösung
	/// enthalten sind.
	/// 
	/// Ein Unit soll ein Softwareobjekt beinhalten, welche die Ansteuerungskapslung für einen 
	/// Kommunikationskanal bzw. einem Parameterblock enthalten kann.
	/// Das Softwaretteil ist immer eine DLL, die diese Methoden zur Verfügung stellt, als ComponentObject <br>
	/// Ein Unit kann nach dem Laden der Konfiguration (Init-Methode) aktiviert werden (Start-Methode) <br>
	/// Ein Unit kann nach Abmeldung des Consumer-User vom Netzwerk wieder deaktiviert werden 
	/// (Stop-Methode)<br><br>
	/// 
	/// ist ein anderes Ansteuerungsmodul eine besonders zu beachtende Konsequenz eines Units
	/// so sollte dann in einem Parameter z.B. eingetragen werden, daß das Unit mit id='xyz'
	/// eine Priorität der Operationsunterstützung erfährt.<br><br>
	/// Ein Unit kann Subunits enthalten und man kann diese wie in einem Pseudobaum untereinander 
	/// so einordnen, daß es einfach nur zu verstehen ist, was da eigentlich passiert<br><br>
	/// Die Reihenfolge des Auftrittes der verschiedenen XML-Objekte ist egal und die Zuordnung wird 
	/// von der zum Verstehen notwendigen Logik abgedeckt.<br>
	/// Zu einem Unit gehören die geschachtelten attributiven Parameter<br>
	/// Units werden abgelegt unter dem node 'units' und hieran engehängt kann der parameters-Node<br>
	/// die Unterstruktur zu dieser Datenstruktur besteht ausschließlich aus dem ParameterNode, der wiederum
	/// beliebig oft Informationsnodes enthalten darf aber nicht muß
	/// alle Parameter werden jedoch in einer DYNAMIC-ArrayList gehäalten somit gibt es hier keine Beschränkungen
	/// für die Anzahl der Parameternodes, die unter einem Node geführt werden können.
	/// </summary>
	public class DataclassUnit
	{
		private string m_sFilepath = "";
		private string m_sHelpfile = "";
		private string m_sImagefile = "";
		private string m_sName = "";
		private string m_sOMICI_ID = "";
		private string m_sDriver = "";
		private string m_sInterface = "";

		/// <summary>
		/// Parameters are written only while this is set. Without it, a unit element carries its
		/// attributes but no parameters.
		/// </summary>
		private CSingletonManager m_sm = null;

		// die Liste dynamisch befüllen, obgleich man im Vorfeld hätte wissen können, welche Nodes
		// alle zu übernehmen sind.
		// Die Informationen, die über TypeAttribute hinausgehen werden in Parameternodes gehalten
		// es gibt eine indizierte Liste für alle Attributnamen. Attributnamen und Werte können dadurch an der selben
		// Listenposition geholt werden
		private ArrayList m_alAttribNames = new ArrayList();
		private ArrayList m_alAttribValues = new ArrayList();

		// Speicherung der untergordneten Datenstruktur <subunits> innerhalb eines <units>-Elements
		public DataclassUnit.SubUnits theSubUnits = new DataclassUnit.SubUnits();
		// Speicherung der untergeordneten Datenstruktur <parameters> innerhalb von <units> oder <subunits>-Node
		public DataclassUnit.Parameters theParameters = new DataclassUnit.Parameters();

		/// <summary>
		/// Methoden, che die Sammlung der im Units-Nodes eingebetteten Subnodes durchführt
		/// </summary>
		public class SubUnits
		{
			protected ArrayList m_alSubUnits = new ArrayList(); 

			/// <summary>
			/// The same rules apply as for the other indexers: Count appends, any other
			/// out-of-range index is ignored on set and gives null on get.
			/// </summary>
			public object this[int idx] 
			{
				get
				{
					if (idx > -1 && idx < m_alSubUnits.Count) {
						return m_alSubUnits[idx];
					}
					else {
						return null;
					}
				} // get

				set
				{
					if (idx > -1 && idx < m_alSubUnits.Count) {
						m_alSubUnits[idx] = value;
					}
					else if (idx == m_alSubUnits.Count) {
						m_alSubUnits.Add (value);
					}
				}
			} // this[]

			/// <summary>
			/// Returns the list index of the added subunit.
			/// </summary>
			public int Add (DataclassUnit subunit)
			{
				return m_alSubUnits.Add (subunit); 
			}

			/// <summary>
			/// Uses the overload without a manager. Each subunit therefore relies on its own
			/// SingletonManager and writes its own Interface into it first.
			/// </summary>
			public bool Save (XmlTextWriter xmlwriter)
			{
				int i = 0;						// for-Zähler
				int cntKonfigs = 0;				// Anzahl der in der Liste enthaltenen DataclassUnits
				bool bResult = true;			// Endeergebnis wird hier mitgeführt
				bool bUnitsResult = false;		// DataclassUnit übergibt Status 

				cntKonfigs = m_alSubUnits.Count;
				for (i = 0; i < cntKonfigs; i++)
				{
					bUnitsResult = ((DataclassUnit)m_alSubUnits[i]).Save (xmlwriter);
					if (bUnitsResult == false)
						bResult = false;
				}// ~for

				return bResult;
			}// Save
		}
		/// <summary>
		/// Methoden, che die Sammlung der im Units-Nodes eingebetteten Parameternodes durchführt
		/// </summary>
		public class Parameters
		{
			protected ArrayList m_alParameters = new ArrayList(); 

			public object this[int idx] 
			{
				get
				{
					if (idx > -1 && idx < m_alParameters.Count) {
						return m_alParameters[idx];
					}
					else {
						return null;
					}
				} // get

				set
				{
					if (idx > -1 && idx < m_alParameters.Count) {
						m_alParameters[idx] = value;
					}
					else if (idx == m_alParameters.Count) {
						m_alParameters.Add (value);
					}
				}
			}
			public int Count
			{
				get { return m_alParameters.Count; } 
			}
			public void Add (DataclassParameter dp)
			{
				m_alParameters.Add (dp); 
			}

			/// <summary>
			/// Methode Save wird vom höheren Node, dem DataclassUnit aufgerufen. Im Node "parameters"
			/// können alle bekannten Informationen mit einbezogen werden 
			/// </summary>
			/// <param name="xmlwriter"></param>
			/// <returns>true - wenn alles erfolgreich verlief, sonst false</returns>
			public bool Save (XmlTextWriter xmlwriter, CSingletonManager sm)
			{
				int i = 0;						// for-Zähler
				int cntParameters = 0;				// Anzahl der in der Liste enthaltenen DataclassUnits
				bool bResult = true;			// Endeergebnis wird hier mitgeführt
				bool bParameterResult = false;		// schlägt eigentlich nie fehl

				cntParameters = m_alParameters.Count;
				// The parameters element is written only when there is at least one parameter, so
				// a unit without parameters gets no empty element.
				if (cntParameters > 0)
					xmlwriter.WriteStartElement ("parameters");
				for (i = 0; i < cntParameters; i++)
				{
					// A parameter with an empty NodeName writes its subunits here, so nested unit
					// elements appear inside parameters.
					bParameterResult = ((DataclassParameter)m_alParameters[i]).Save (xmlwriter, sm);
					if (bParameterResult == false)
						bResult = false;
				}// ~for
				if (cntParameters > 0)
					xmlwriter.WriteEndElement (); //parameters
				return bResult;

			}// Save
		}// Parameters

		/// <summary>
		/// wird der Saveaufruf nicht direkt in diesem Objekt sondern vom untenliegenden subunit gestartet
		/// so würde ohen diese Information, auf welchem Weg jetzt der SM verfügbar gemacht wird ein ungültiger
		/// Speicherungsversuch gestartet
		/// </summary>
		public CSingletonManager SingletonManager
		{
			get { return m_sm; }
			set	{ m_sm = value; }
		}
		public DataclassUnit()
		{
		}
		/// <summary>
		/// Verzeichnis des Units
		/// </summary>
		public string Directory
		{
			get { return m_sFilepath; } 
			set { m_sFilepath = value; }
		}
		/// <summary>
		/// notwendig um den HelpNamen mit dem User in Kontakt zu bringen
		/// </summary>
		public string Helpfile
		{
			get { return m_sHelpfile; } 
			set { m_sHelpfile = value; }
		}
		/// <summary>
		/// notwendig um den Imagenamen mit dem User in Kontakt zu bringen
		/// </summary>
		public string Imagefile
		{
			get { return m_sImagefile; } 
			set { m_sImagefile = value; }
		}
		/// <summary>
		/// notwendig um die Unitmanagement-Kommunikation zu gewährleisten
		/// </summary>
		public string Name
		{
			get { return m_sName; } 
			set { m_sName = value; }
		}
		/// <summary>
		/// notwendig um die Unitmanagement-Kommunikation zu gewährleisten
		/// => 
		/// wird der CDL von außen freigegeben, so kann dieses Attribut berücksichtigt werden
		/// </summary>
		public string OMICI_ID
		{
			get { return m_sOMICI_ID; } 
			set { m_sOMICI_ID = value; }
		}
		/// <summary>
		/// notwendig um die Unitmanagement-Kommunikation zu gewährleisten<br>
		/// Zustand, ob die ausgewiesene DLL funktional ist
		/// </summary>
		public string Driver
		{
			get { return m_sDriver; } 
			set { m_sDriver = value; }
		}

		/// <summary>
		/// stellt sicher, daß alle Standardparameter, die als Attribute config/users/units/unit vorkommen
		/// aufgelistet werden.
		/// </summary>
		public ArrayList alAttributeNames
		{
			// The lists are returned by reference. Adding to one without the other breaks the
			// index pairing that both Save overloads rely on.
			get { return m_alAttribNames; }
		}
		/// <summary>
		/// siehe alAttributeNames
		/// </summary>
		public ArrayList alAttributeValues
		{
			get { return m_alAttribValues; }
		}
		/// <summary>
		/// The one-argument Save copies this into the manager. Parameter values containing
		/// "interface" are then replaced by it.
		/// </summary>
		public string Interface
		{
			get { return m_sInterface; } 
			set { m_sInterface = value; }
		}

		/// <summary>
		/// es wird eine Liste aufgebaut, die anfangs durchlaufen wird
		/// von oben nach unten (ist ein Element in der Liste vom Typ 'ArrayList')
		/// Alle Attributnamen und Values stehen hintereinander in der Liste als Pair
		/// wir legen zuerst aber den ArrayList einfach in der Liste auf die unterste Ebene ab. 
		/// Beim Writen haben wir lediglich die Werte zu nutzen und einen node anzusteuern, der
		/// ja bereits als String in unserer Hierarchie vorliegen wird. 
		/// </summary>
		/// <param name="al">muß elemenweise auf DataclassUnit, sowie "parameters" geprüft werden</param>
		public void CreateParameterList (ArrayList al)
		{
			int i = 0;
			int cntAL = 0;
			cntAL = al.Count;
			// die erste Liste mit den Attributspalten enthält die 
			// ersten name/value-Pairs - wird durchgaleoppt und diese Werte werden in der DAtenklasse
			// vorgehalten - aber dann muß es auch mal reinpassen
			DataclassParameter dp = null;
			for (i = 0; i < cntAL; i++)
			{
				// Only nested ArrayList elements become parameters, each named "param"; other
				// elements are skipped. Each nested list must alternate name and value.
				if (al[i].GetType() == typeof (ArrayList))
				{

					dp = new DataclassParameter ("param", (ArrayList)al[i]);
					this.theParameters.Add(dp);
				}
			}// ~for
		}

		/// <summary>
		/// Weiterschaltung zum ClassXMLConfigReader!
		/// Unverständlich von mir - aber der lebt ja schließlich auch mit den Nodeattributen!
		/// </summary>
		/// <param name="cr"></param>
		/// <param name="node"></param>
		public void AddStandardParameter (ClassXMLConfigReader cr, XmlNode node)
		{
			ArrayList alNodeList = new ArrayList();
			DataclassParameter dp = null;

			// The attribute list from the reader is paired as name, value by DataclassParameter,
			// so it needs an even count.
			alNodeList = cr.GetNodeAttributes (node);
			dp = new DataclassParameter ("param", alNodeList);
			this.theParameters.Add (dp);
		}
		public void AddNamedParameter (string strNodename, ClassXMLConfigReader cr, XmlNode node )
		{
			ArrayList alNodeList = new ArrayList();
			DataclassParameter dp = null;

			alNodeList = cr.GetNodeAttributes (node);
			dp = new DataclassParameter (strNodename, alNodeList);
			this.theParameters.Add (dp);
		}
		public void AddSubunitParameter (DataclassUnit subunit)
		{
			// An empty NodeName makes this parameter's Save write the subunit as a nested unit
			// instead of a flat element.
			DataclassParameter dp = null;
			dp = new DataclassParameter ();
			dp.theSubunits.Add (subunit);
			this.theParameters.Add (dp);
		}

		/// <summary>
		/// Name, OMICI_ID and Driver are picked up only at fixed positions: name from index 1 when
		/// index 0 is "name", id from 3 when index 2 is "id", driver from 5 when index 4 is
		/// "driver". Anything elsewhere stays only in the attribute lists.
		/// </summary>
		public void SetCommonParameters (ArrayList al)
		{
			int i = 0;
			int cntAL = 0;

			cntAL = al.Count;
			// al alternates name and value. An odd count throws on the last value.
			for (i = 0; i < cntAL; i+= 2)
			{
				this.alAttributeNames.Add (al[i].ToString());
				this.alAttributeValues.Add(al[i + 1].ToString());
			} // for

			// Namen zuweisen, falls vorhanden. 
			if (al.Count >= 2 && al[0].ToString() == "name")
				Name = al[1].ToString();
			// Das "id"-Attribut war nicht in der CDL beschrieben - steht aber einfach mit drin.
			if (al.Count >= 4 && al[2].ToString() == "id")
				OMICI_ID = al[3].ToString();
			// Interpretation vorhandener DLLs - der Ordnung wegen. Achtung: Alle Informationen stehen in den Attributlisten schon
			// zur Verfügung. 
			if (al.Count >= 6 && al[4].ToString() == "driver")
				Driver = al[5].ToString();
			
		}

		/// <summary>
		/// Methode übernimmt einen Schreibobjekt und gibt in diesern alle enthaltenen 
		/// Informationen unter den entsprechenden NodeNamen aus. 
		/// Diese Methode wird für den obersten Unit-Node benutzt und für alle untergeordneten SubUnit
		/// Bei den Subunits wird dann die zweite Save-Methode für DataclassUnit mit dem SM aufgerufen,
		/// damit man alle Parameter auswerten kann, die auf Singletons Bezug nehmen. 
		/// </summary>
		/// <param name="xmlwriter"></param>
		/// <returns></returns>
		public bool Save (XmlTextWriter xmlwriter)
		{
			// This is the entry point used by Units and SubUnits. Unlike the other overload, it
			// takes no manager and writes parameters only if SingletonManager was assigned.
			int i = 0;
			int cntAttributes = 0;

			// A unit with an empty Name writes nothing, not even its parameters, and still returns
			// true.
			cntAttributes = this.alAttributeNames.Count;
			// The interface goes into the shared manager before anything is written. Parameters
			// containing "interface" in this unit and in its nested units then resolve to this
			// unit's Interface.
			if (m_sm != null)
				m_sm.m_strInterface = this.Interface; 
			// jeder Node, auch "subunit" benötigen zusätzlich die Angabe des Attributs "name"
			if (this.Name != "")
			{
				// Attributes come from the parallel lists, not from the Name, OMICI_ID or Driver
				// properties. Changing those properties alone does not change the written element.
				xmlwriter.WriteStartElement ("unit");
				// Die einzelnen Attribute des Units-Nodes werden aufgeschrieben
				for (i = 0; i < cntAttributes; i++)
				{
					xmlwriter.WriteAttributeString (this.alAttributeNames[i].ToString(), this.alAttributeValues[i].ToString());
				}
				// in die neu geöffnete Ebene des XML-Codes schreibt nun das parameter-Subobjekt. Alle enthaltenen 
				// Parameter-Nodes sind generisch und werden nacheinander in den xmlstream geworfen
				// Was immer man gerne singeletonguarded hätte für diesen unguarded Zugriffsversuch
				// wird hier nun von der guarded resolve-Methode gerichtet - die benutze ich ja überhaupt erst, wenn
				// ein unguarded robustes Objekt guarded ersetzt werden soll.
				// Also werden die Parameterclasses unter subunits/units geändert - das "parameters"-Objekt wird im Hintergrund nicht gefaßt				
				if (m_sm != null)
					this.theParameters.Save (xmlwriter, m_sm);
				xmlwriter.WriteEndElement();
			}
			return true;
		}

		/// <summary>
		/// Methode übernimmt einen Schreibobjekt und gibt in diesern alle enthaltenen 
		/// Informationen unter den entsprechenden NodeNamen aus. 
		/// Diese Methode wird für den SM-verwaltenden Node unit und alle untergeordneten Nodes genutzt
		/// und dabei dann die zweite Save-Methode für DataclassParameter mit dem SM aufgerufen,
		/// damit man alle Parameter auswerten kann, die auf Singletons Bezug nehmen. 
		/// </summary>
		/// <param name="xmlwriter"></param>
		/// <returns></returns>
		public bool Save (XmlTextWriter xmlwriter, CSingletonManager sm)
		{
			int i = 0;
			int cntAttributes = 0;

			cntAttributes = this.alAttributeNames.Count;

			// The passed manager replaces any manager held so far and stays with the unit, so a
			// later one-argument Save reuses it. This overload leaves the manager's interface
			// value as the enclosing unit set it.
			m_sm = sm;				// gibt die Möglichkeit diesen Wert für die Aufrufe einzumualen

			// jeder Node, auch "subunit" benötigen zusätzlich die Angabe des Attributs "name"
			if (this.Name != "")
			{
				xmlwriter.WriteStartElement ("unit");
				// Die einzelnen Attribute des Units-Nodes werden aufgeschrieben
				for (i = 0; i < cntAttributes; i++)
				{
					xmlwriter.WriteAttributeString (this.alAttributeNames[i].ToString(), this.alAttributeValues[i].ToString());
				}
				// in die neu geöffnete Ebene des XML-Codes schreibt nun das parameter-Subobjekt. Alle enthaltenen 
				// Parameter-Nodes sind generisch und werden nacheinander in den xmlstream geworfen
				// Was immer man gerne singeletonguarded hätte für diesen unguarded Zugriffsversuch
				// wird hier nun von der guarded resolve-Methode gerichtet - die benutze ich ja überhaupt erst, wenn
				// ein unguarded robustes Objekt guarded ersetzt werden soll.
				// Also werden die Parameterclasses unter subunits/units geändert - das "parameters"-Objekt wird im Hintergrund nicht gefaßt
				if (m_sm != null)
					this.theParameters.Save (xmlwriter, m_sm);
				xmlwriter.WriteEndElement();
			}	// eines der Units-Unterobjekten hatte keinen Namen mitbekommen. 
			// Like the other overload, this reports success regardless of what the parameters
			// returned.
			return true;
		}
	}// DataclassUnit
}
