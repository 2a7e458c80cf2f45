using System;

namespace VelmeTro.HardwareModel.ImageSource
{
	/// <summary>
	/// A PerformanceInfo object instance is used to retrieve detailed log
	/// frame information.
	/// </summary>
	public partial class PerformanceInfo
	{
		/// <summary>
		/// Times are whole milliseconds counted from the start of logging; an int overflows after
		/// roughly 24.8 days.
		/// </summary>
		private int m_startTime;
		private int m_endTime;
		private string m_description;

		/// <summary>
		/// Returns the start timestamp of this log event  
		/// [cumulated ms from the very beginning].
		/// </summary>
		/// <returns>start timestamp in milliseconds</returns>
		public int GetStartTime()
		{
			// The value is returned as stored; it is not checked against the end time.
			return m_startTime;
		}

		/// <summary>
		/// Returns the end timestamp of this log event
		/// [cumulated ms from the very beginning].
		/// </summary>
		/// <returns>end timestamp in milliseconds</returns>
		public int GetEndTime()
		{
			return m_endTime;
		}

		/// <summary>
		/// Returns the event description string.
		/// </summary>
		public string GetDescription()
		{
			// May be null if no description was set.
			return m_description;
		}
	}

	/// <summary>
	/// Provides access to internal logging state and results.
	/// </summary>
	public partial class PerformanceLogging
	{
		/// <summary>
		/// Native logging object, shared with callers through GetInnerObject.
		/// </summary>
		private unsafe ahm.PerformanceLogging* m_pnogcPerformanceLogging;

		internal unsafe PerformanceLogging(ahm.PerformanceLogging* pnogcPerformanceLogging)
		{
			m_pnogcPerformanceLogging = pnogcPerformanceLogging;
		}

		// C++/CLI specific code
		public unsafe IntPtr GetInnerObject()
		{
			// Exposes the raw native pointer; the caller must not use it after the native object
			// is gone.
			return new IntPtr(m_pnogcPerformanceLogging);
		}
	}

	public partial class PerformanceLog : IDisposable
	{
		/// <summary>
		/// Untyped native monitor pointer, released by the Dispose path.
		/// </summary>
		unsafe void* m_pnogcMonitor;

		/// <summary>
		/// The function disposes this PerformanceLog object, the managed wrapper of
		/// the native PerformanceMonitor object.
		/// </summary>
		public void Destroy()
		{
			// Suppressing first makes sure the finalizer does not run the same release a second
			// time.
			System.GC.SuppressFinalize(this);
			Dispose(false);
		}
	}
}
