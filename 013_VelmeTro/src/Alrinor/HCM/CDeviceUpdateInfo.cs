/*
 * Holds three command steps, named Pre, Main and Post, and each step has an availability flag, a
 * path-argument flag, a working path, a program and an argument. Callers set the public fields
 * directly and query availability through the Has methods.
 */
namespace Alrinor.HCM
{
	/// <summary>
	/// CDeviceUpdateInfo short documentation
	/// </summary>
	public class CDeviceUpdateInfo
	{
		//
		// Member variables
		//
		public bool		m_bPreExecAvailable				= false;
		public bool		m_bPreExecPathArgument			= false;
		public bool		m_bMainExecAvailable			= false;
		public bool		m_bMainExecPathArgument			= false;
		public bool		m_bPostExecAvailable			= false;
		public bool		m_bPostExecPathArgument			= false;
		public string	m_sPreExecWorkPath				= "";
		public string	m_sPreExecProgram				= "";
		public string	m_sPreExecArgument				= "";
		public string	m_sMainExecWorkPath				= "";
		public string	m_sMainExecProgram				= "";
		public string	m_sMainExecArgument				= "";
		public string	m_sPostExecWorkPath				= "";
		public string	m_sPostExecProgram				= "";
		public string	m_sPostExecArgument				= "";

		public CDeviceUpdateInfo ()
		{
		}

		/// <summary>
		/// Each Has method only returns its step's availability flag; the program and path strings
		/// are not checked.
		/// </summary>
		public bool HasPreExec()
		{
			return m_bPreExecAvailable;
		}
		public bool HasMainExec()
		{
			return m_bMainExecAvailable;
		}
		public bool HasPostExec()
		{
			return m_bPostExecAvailable;
		}

	}
}
