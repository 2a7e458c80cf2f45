using System;
using System.Xml;
using System.IO;
using System.Resources;
using VelmeTro.Framework.Diagnostics;
using System.Collections;
using Alrinor.HCM;

namespace ConfData1
{
	/// <summary>
	/// hier befindet sich die Arbeitsklasse - die Konfigurationssammlung, die enthaltenen und pflegenden Konfigurationen 
	/// und die eigentliche Speicherung sowie die Erzeugung einer den normativen Vorgaben entsprechenden XML-Datei mit 
	/// den CDL-Konfigurationen
	/// </summary>
	public class DataclassConfigurations
	{
		private bool m_bChanged = false;

		/// <summary>
		/// Vorhandene Konfigurationen bilden eine n:1-Beziehung mit der Klasse DataclassConfigurations
		/// alle n Kondifgurationen werden hier gehalten
		/// </summary>
		public DataclassConfigurations.Configs theConfigs = new DataclassConfigurations.Configs();

		/// <summary>
		/// Subclass des gesamten Nodes für alle Konfigurationen
		/// </summary>
		public class Configs
		{
			protected ArrayList m_alConfigs = new ArrayList();
			/// <summary>
			/// This is an exact, case-sensitive comparison of the whole Applications string. The
			/// first match wins, and null means no config matched.
			/// </summary>
			public Alrinor.HCM.DataclassConfig GetFromApplication (string strApplication)
			{
				//Über die Configs im ArrayList geh und spiegel ergebnis raus
				int cntConfigs;
				int i;

				cntConfigs = m_alConfigs.Count;
				for (i = 0; i < cntConfigs; i++) {
					Alrinor.HCM.DataclassConfig obj_Config = (DataclassConfig)m_alConfigs[i];
					if (obj_Config.Applications == strApplication)
					{
						// nur eine gilt
						i = cntConfigs;
						return obj_Config;
					}// if
				}// ~for
				return null;
			}// GetFromApplication
			
			/// <summary>
			/// The comparison is against the decimal text of ID, so "07" or " 7" does not match ID
			/// 7.
			/// </summary>
			public Alrinor.HCM.DataclassConfig GetFromID (string strID)
			{
				//Über die Configs im ArrayList geh und spiegel ergebnis raus
				int cntConfigs;
				int i;

				cntConfigs = m_alConfigs.Count;
				for (i = 0; i < cntConfigs; i++) {
					Alrinor.HCM.DataclassConfig obj_Config = (DataclassConfig)m_alConfigs[i];
					if (obj_Config.ID.ToString() == strID)
					{
						// nur eine gilt
						i = cntConfigs;
						return obj_Config;
					}// if
				}// ~for
				return null;
			}// GetFromID
			

			/// <summary>
			/// Zugriffsskindexer auf konfig. Objekt in Configs (especiell an der Kommunikationsstelle zum Verantwortungsgeber)
			/// </summary>
			public object this[int idx] 
			{
				get
				{
					if (idx > -1 && idx < m_alConfigs.Count) {
						return m_alConfigs[idx];
					}
					else return null;
				} // get

				set
				{
					if (idx > -1 && idx < m_alConfigs.Count) {
						m_alConfigs[idx] = value;
					}
					else if (idx == m_alConfigs.Count) {
						m_alConfigs.Add (value);
					}
				}
			}
			public void Delete (int Index)
			{
				if (Index > -1 && Index < m_alConfigs.Count)
					m_alConfigs.RemoveAt (Index);
			}

			public int Count
			{
				get { return m_alConfigs.Count; }
			}
			/// <summary>
			/// The new config's ID is set to the current count, which is also its new index. With
			/// three configs present, it gets ID 3 and lands at index 3. Any ID set on it before is
			/// overwritten.
			/// </summary>
			public int Add (DataclassConfig cfg)
			{
				int cntIndex = 0;

				cntIndex = m_alConfigs.Count;
				cfg.ID = cntIndex;
				return m_alConfigs.Add (cfg);
			}
			public bool Replace (DataclassConfig cfg)
			{
				return true;
			}
			public bool Save (XmlTextWriter xmlwriter )
			{
				// für jede in der Array-Liste vorhandene Konfiguration wird die Speicherung aufgerufen
				int cntConfig = 0;				// Anzahl der in der Liste enthaltenen DataclassConfigs
				int i = 0;						// for-Zähler
				bool bResult = true;			// Endeergebnis wird hier mitgeführt
				bool bConfigResult = true;

				// IDs are renumbered 0..n-1 before writing. Gaps left by Delete close up, and the
				// ids in the file follow list order.
				this.RenameAllIDs();
				cntConfig = m_alConfigs.Count;
				// A config that reports failure makes the result false, but the remaining configs
				// are still written.
				for (i = 0; i < cntConfig; i++) 
				{
					// eine Konfiguration auszulesen, welches als Bildung eines Singletonnodes zu verstehen ist
				
					bConfigResult = ((DataclassConfig)m_alConfigs[i]).Save(xmlwriter);

					if (bConfigResult == false)
						bResult = false;
				}// ~for

				return bResult;
			}
			/// <summary>
			/// alle Konfigurationsobjekte beziehen ihre Identifikationsnr. aus der ArrayList der Configs
			/// =>
			/// wird ein ganzer Node weggelassen (AUTHORIZATION), so sieht man den Grund drin, in dem in den Lücken Nummernlücken aufgetreten sind.
			/// </summary>
			public void RenameAllIDs ()
			{
				int cntConfigs;
				int i;

				cntConfigs = m_alConfigs.Count;
				for (i = 0; i < cntConfigs; i++) {
					((DataclassConfig)m_alConfigs[i]).ID = i;
				}// ~for
			}// RenameAllIDs
		}// Configs

		public DataclassConfigurations()
		{
		}
		/// <summary>
		/// diese Eigenschaft kann auf Grundlage der Datenbasis die Frage beantworten, ob die Datenbasis
		/// keine Fehler/Veränderungen erfahren hat und somit gespeichert werden darf
		/// wird dieses Speichern nur bei Änderungszustant Changed erlaubt, so wäre eigentlich sichergestellt, daß
		/// die vorhandene Datei noch nutzbar bleibt. Sollte diese die gleiche Formulierung besitzen.
		/// </summary>
		public bool Changed
		{
			get { return m_bChanged; }
			set { m_bChanged = value; }
		}
		/// <summary>
		/// Metrhode sichert eine existierende Datei als Backup, indem der Dateiname mit einem Suffix '.bak' kenntlich
		/// gemacht wird
		/// Existiert eine './bak' - Datei, so wird diese vorher gelöscht.
		/// </summary>
		private void BackupCfgFile (string strFile)
		{
			FileInfo fi = null;
			// The value "?" skips the backup. Save then still deletes and recreates the file, so
			// no .bak is made for it.
			if (strFile != "?")
			{
				fi = new FileInfo (strFile);
				FileInfo fiBak = new FileInfo (strFile + ".bak");
				if (fi.Exists)
				{
					// An older .bak is removed first, because FileInfo.MoveTo throws if the target
					// already exists. Only one backup generation is kept.
					if (fiBak.Exists)
						fiBak.Delete();
					fi.MoveTo (strFile + ".bak");
				}
			}
		}
		/// <summary>
		/// Methode dient dazu, eine bei Ersetzung oder ähnlichem unnötige Datei
		/// vollständig zu beseitigen
		/// </summary>
		/// <param name="strFile"></param>
		private void DeleteCfgFile (string strFile)
		{
			FileInfo fi = null;
			fi = new FileInfo (strFile);
			if (fi.Exists)
				fi.Delete();
		}
		/// <summary>
		/// Methode schafft den Platz für die neue XML-Konfigurationsdatei
		/// </summary>
		/// <param name="strFile"></param>
		private void CreateCfgFile (string strFile)
		{
			FileInfo fi = null;
			FileStream fs = null;
			fi = new FileInfo (strFile);
			fs = fi.Create();
			fs.Close();
		}
		/// <summary>
		/// Methode verankert vorhandene Beschreibungsdaten in der Datei. Dabei spielen 
		/// auch die RALVONO-spezifischen Informationen eine Rolle. 
		/// </summary>
		/// <param name="strFile"></param>
		private XmlTextWriter WriteHeaderInfo (string strFile)
		{
			XmlTextWriter xmlwriter = null;

			// A null encoding makes XmlTextWriter write UTF-8, which matches the declaration
			// written next.
			xmlwriter = new XmlTextWriter (strFile, null);
			xmlwriter.Formatting = Formatting.Indented;
			xmlwriter.WriteProcessingInstruction ("xml", "version=\"1.0\" encoding=\"UTF-8\"");
			xmlwriter.WriteComment ("(c) 2003 Contoso Optics Ltd.");
			xmlwriter.WriteComment ("Last change - " + DateTime.Today.ToShortDateString());
			return xmlwriter;
		}


		/// <summary>
		/// in einem Kopfdatensatz müßten die Unterscheidungsmerkmale gespeichert werden
		/// die Datei erhält einen Namen, welcher als StringParameter übergeben wird.
		/// Es handelt sich natürlich noch immer um die CDL, wo eine Speicherung überhaupt erst erfolgreich
		/// erfolgen kann, wenn der Kopfinhalt in Ordnung ist.
		/// </summary>
		/// <param name="strFile"></param>
		/// <returns></returns>
		public bool Save (string strFile)
		{
			bool bResult = false;
			
			// Order matters here. The backup moves the file away, so the delete normally finds
			// nothing; it only acts when the backup step was skipped. The empty file is created
			// before the writer opens it.
			BackupCfgFile (strFile);
			DeleteCfgFile (strFile);

			CreateCfgFile (strFile);
			XmlTextWriter xmlwriter = WriteHeaderInfo(strFile); 
			xmlwriter.WriteStartElement ("configurations"); 
			bResult = this.theConfigs.Save (xmlwriter);
			// WriteFullEndElement keeps an explicit end tag even when no config was written.
			xmlwriter.WriteFullEndElement ();
			// Close releases the file. A false result means at least one config reported failure,
			// yet every config was still written.
			xmlwriter.Close();
			return bResult;
		}




	}//DataclassConfigurations end
}
