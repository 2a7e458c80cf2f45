namespace VelmeTro.HardwareModel
{
	using global::System;
	using global::System.Collections.Generic;
	using global::System.Runtime.InteropServices;
	using Extensions;

	/// <summary>
	/// Class that encapsulates an extension as well as the extension's min
	/// and max internal identifiers (iid), providing sorting capabilities.
	///
	/// This allows caching the extensions with their respective iid's sorted
	/// in a dictionary using this class as enumerator.
	///
	/// Based on the iid, the extension can then be queried from the cache.
	/// </summary>
	internal class CachedExtension : IComparable
	{
		private IWrapperExtension m_pExt;

		public IWrapperExtension Extension
		{
			get
			{
				return m_pExt;
			}
		}

		public CachedExtension(IWrapperExtension pExt)
		{ m_pExt = pExt; }

		/// <summary>
		/// The argument must be a boxed int iid, not another CachedExtension. The result is 0
		/// inside MinIId..MaxIId inclusive, -1 below the range and 1 above it.
		/// </summary>
		public virtual int CompareTo(Object pObject)
		{
			int nRes;
			int nInternalId = (int)pObject;

			if (nInternalId < m_pExt.MinIId)
			{
				nRes = -1;
			}
			else if (nInternalId > m_pExt.MaxIId)
			{
				nRes = 1;
			}
			else
			{
				nRes = 0;
			}

			return nRes;
		}
	}
}
