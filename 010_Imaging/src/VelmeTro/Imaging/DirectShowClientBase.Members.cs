using System;
using dsm;

namespace VelmeTro.Imaging
{
	public partial class DirectShowClientBase
	{
		/// <summary>
		/// Creates the DirectShow manager and the event marshaller that hands its frames to this client.
		/// </summary>
		protected unsafe DirectShowClientBase()
		{
			m_pnogcEventMarshaller = DirectShowManager.CreateClientHolder(this);
			m_pnogcManager = DirectShowManager.Create(this);
		}

		/// <summary>
		/// Releases the DirectShow manager and the event marshaller; afterwards the instance counts as disposed.
		/// </summary>
		protected unsafe virtual void Dispose(bool disposing)
		{
			if (m_pnogcManager != null)
			{
				DirectShowManager.Destroy(m_pnogcManager);
				m_pnogcManager = null;
			}
			if (m_pnogcEventMarshaller != null)
			{
				DirectShowManager.FreeClientHolder(m_pnogcEventMarshaller);
				m_pnogcEventMarshaller = null;
			}
		}
	}
}
