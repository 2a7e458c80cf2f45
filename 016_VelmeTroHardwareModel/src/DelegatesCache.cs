/*
 * Keeps callback delegates in a list and hands out each list index as an id, so native code can
 * later name a callback by number. Ids stay stable because unregistering sets a slot to null
 * rather than removing it, and later registrations refill those slots first.
 */
namespace VelmeTro.HardwareModel
{
	using global::System;
	using global::System.Collections;
	using global::System.Runtime.InteropServices;
	using ahm;

	internal unsafe delegate void DelegateEvent(ahm.Unit* pnogcSenderUnit, ahm.Event* pnogcEvent);


	/// <summary>
	/// Class to store delegates passed from C++ to C# and call them back.
	/// </summary>
	internal class DelegatesCache
	{
		/// <summary>
		/// Counts unregistrations not yet refilled; it only decides whether RegisterDelegate scans
		/// for a null slot before appending.
		/// </summary>
		private int m_nGaps;

		private ArrayList m_pDelegates;

		public DelegatesCache()
		{
			m_pDelegates = new ArrayList();
			m_nGaps = 0;
		}

		public int RegisterDelegate(DelegateEvent pDelegate)
		{
			int nRes;

			if (pDelegate == null)
			{
				nRes = -1;
			}
			else
			{
				if (m_nGaps > 0)
				{
					// Example: slots [A,B,C] and UnregisterDelegate(1) give [A,null,C] with one
					// gap; the next registration returns 1 and the count drops to 0.
					for (int i = 0; i < m_pDelegates.Count; i++)
					{
						if (m_pDelegates[i] == null)
						{
							m_pDelegates[i] = pDelegate;
							m_nGaps--;
							nRes = i;

							return nRes;
						}
					}
				}

				// Reached when no null slot was found, so the count is reset before appending at
				// the end.
				m_nGaps = 0;
				m_pDelegates.Add(pDelegate);
				nRes = m_pDelegates.Count - 1;
			}

			return nRes;
		}

		public unsafe void DoDelegate(int delegateId,
									  ahm.Unit* pnogcSenderUnit,
									  ahm.Event* pnogcEvent)
		{
			DelegateEvent pDelegate = null;

			// Ids outside 0..Count-1 are ignored without error.
			if (delegateId >= 0 && delegateId < m_pDelegates.Count)
			{
				pDelegate = (DelegateEvent)m_pDelegates[delegateId];
				pDelegate(pnogcSenderUnit, pnogcEvent);
			}
		}

		public void UnregisterDelegate(int delegateId)
		{
			if (delegateId >= 0 && delegateId < m_pDelegates.Count)
			{
				m_pDelegates[delegateId] = null;
				m_nGaps++;
			}
		}
	}
}
