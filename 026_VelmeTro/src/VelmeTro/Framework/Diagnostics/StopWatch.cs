/*
 * Times code with the Windows high-resolution performance counter through kernel32, reading the
 * frequency once at construction. Start resets the markers and records the start count, and Stop
 * or TraceStop records the end count that Ticks and Seconds measure. Split returns the seconds
 * since the previous split, or since Start, and moves the marker; each Trace writes one such split
 * with a message.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace VelmeTro.Framework.Diagnostics
{
	[System.Security.SuppressUnmanagedCodeSecurity ]
	public class StopWatch
	{
		[DllImport("kernel32" )]
		private static extern bool QueryPerformanceCounter(ref long lpPerformanceCount );

		[DllImport("kernel32")]
		private static extern bool QueryPerformanceFrequency(ref long lpFrequency);

		private long m_startTime;
		private long m_stopTime;
		private long m_splitTime;
		private long m_frequency;
		private int m_splitPoint;
		private string m_name = "";
		private TraceSwitch m_ts = null;

		public StopWatch(string traceSwitchName) : this()
		{
			m_ts = new TraceSwitch(traceSwitchName, "");
		}

		public StopWatch()
		{
			QueryPerformanceFrequency(ref m_frequency );
		}

		public void Start(string name)
		{
			m_name = name;
			Start();
		}

		public void Start()
		{
			if ((m_name == null) || (m_name == ""))
				m_name = this.GetType().Name;
			m_stopTime = 0;
			m_startTime = 0;
			m_splitTime = 0;
			m_splitPoint = 0;
			QueryPerformanceCounter(ref m_startTime);
		}

		public void Stop()
		{
			QueryPerformanceCounter(ref m_stopTime);
		}

		public double Split
		{
			get
			{
				// A zero frequency means no counter is available, signalled by −1.
				if (m_frequency == 0)
					return -1;

				if (m_splitTime == 0)
					m_splitTime = m_startTime;

				long dAfterCount = 0;
				QueryPerformanceCounter(ref dAfterCount);

				double dElapsed = (double)(dAfterCount - m_splitTime)/(double)m_frequency;

				m_splitTime = dAfterCount;

				return dElapsed;
			}
		}

		public void TraceStop(string message)
		{
			QueryPerformanceCounter(ref m_stopTime );
			Trace(message);
		}

		public void Trace()
		{
			m_splitPoint++;
			Trace(m_name + "@" + m_splitPoint);
		}

		public void Trace(string msg)
		{
			// Writes only when no switch was given or the switch is not Off; reading Split here
			// advances the split marker.
			if ((m_ts == null) || (m_ts.Level != TraceLevel.Off))
				System.Diagnostics.Trace.WriteLine(string.Format("{0:f4}:{1}", Split, msg ), m_name );
		}

		public long Ticks
		{
			get 
			{ 
				// Reads 0 until an end count has been recorded.
				if (m_stopTime == 0)
					return 0;
				return m_stopTime - m_startTime; 
			}
		}

		public double Seconds
		{
			get
			{
				if (m_frequency == 0)
					return -1;

				if (m_stopTime == 0)
					return 0;

				return (double)(m_stopTime - m_startTime)/(double)m_frequency;
			}
		}
	}
}
