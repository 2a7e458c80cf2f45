using System;
using System.Collections;

namespace Alrinor.HCM
{
	/// <summary>
	/// Object dass einer besonderen Umständen einer Konfiguration entspricht<br>
	/// name	Name der Konfig<br>
	///	user	User in der Konfig<br>
	///	application  Anwendung in der Konfig<br>
	/// </summary>
	public class CConfig 	
	{
		public CConfig (ArrayList objArrayList)
		{
			// Exactly three entries are expected, in the order name, user, application. Any other
			// count keeps all three fields at "?".
			if (objArrayList.Count == 3 )
			{
				m_sName				= objArrayList[0].ToString();
				m_sUser				= objArrayList[1].ToString();
				m_sApplication		= objArrayList[2].ToString();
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
				m_sName = value;
			} 
		}

		public string User
		{
			get 
			{ 
				return m_sUser; 
			}
			set 
			{
				m_sUser = value;
			} 
		}
		
		public string Application
		{
			get 
			{ 
				return m_sApplication; 
			}
			set 
			{
				m_sApplication = value;
			} 
		}

		private string m_sName = "?";
		private string m_sUser = "?";
		private string m_sApplication = "?";

	}

	/// <summary>
	/// Der CConfigManager wird instanziiert und erhält eine vom CDL.dll-Modul erstellte
	/// Liste von Objekten der Klasse CConfig. Diese können dann mittels Property-Zugriff von
	/// einer anderen Klasse aus verwendet werden. An dieser Stelle werden sie aber nur zur Verfügung
	/// gestellt.
	/// </summary>
	public class CConfigManager
	{
		public CConfigManager()
		{
			m_alConfigs = new ArrayList();
		}

		public void Create(System.Collections.ArrayList objArrayList)
		{
			// The config is added even when its list had the wrong length, so Count includes such
			// "?" entries.
			CConfig object1 = new CConfig (objArrayList);
			m_alConfigs.Add (object1);
		} 

		/// <summary>
		///	Anzahl der registrierten Konfigurationen
		/// </summary>
		public long Count
		{
			get
			{
				return m_alConfigs.Count;
			}
		}

		/// <summary>
		/// Einen Komfigurations-Objekt anhand des in der Liste befindlichen Index zu beziehen
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public CConfig GetConfig (int index)
		{
			if (index < m_alConfigs.Count)
				return (CConfig)m_alConfigs[index]; 
			return null;
		}    

		private ArrayList m_alConfigs;
	}
}
