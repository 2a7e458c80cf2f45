using System;
using System.Threading;

namespace VelmeTro.Framework.AutoFocusing
{
	/// <summary>
	/// The <see cref="AutoFocusController"/> class is the Model-part of the Auto-Focus
	/// plugin. Implementing AutoFocusMethod(s) can operate asynchronously, which is required to
	/// maintain responsive GUI(s).
	/// </summary>
	public class AutoFocusController
	{
		/// <summary>
		/// The running flag and stop flag are volatile because the background thread writes and
		/// reads them while the UI thread polls.
		/// </summary>
		AutoFocusMethod m_selected;

		// --- cancel related
		volatile bool	m_isRunning;
		/// <summary>
		/// Starts as true so that the flag reads as stopped until an asynchronous run has started.
		/// </summary>
		volatile bool	m_stopAsync = true;

		public AutoFocusController ()
		{
		}

		public AutoFocusMethod SelectedMethod
		{
			get
			{
				return m_selected;
			}
			set
			{
				m_selected = value;
			}
		}
		
		public bool CanStart
		{
			get
			{
				return (null!=SelectedMethod) && !IsRunning;
			}
		}
		
		public bool CanStop
		{
			get
			{
				// Only asynchronous methods can be stopped; a synchronous run blocks the caller
				// until it ends.
				return (null!=SelectedMethod) && SelectedMethod.IsAsynchronous && IsRunning;
			}
		}
		
		public bool CanPause
		{
			get
			{
				return false;
			}
		}
		
		public bool CanResume
		{
			get
			{
				return false;
			}
		}
		
		public bool IsRunning
		{
			get
			{
				return m_isRunning;
			}
		}

		public void Start()	// --- throws Exception
		{
			if (!CanStart)
				throw new InvalidOperationException("AutoFocusController.CannotStart");

			// The flag is set before either path runs so that CanStart is already false during a
			// synchronous run.
			m_isRunning = true;
			if(SelectedMethod.IsAsynchronous)
				AsyncStart();
			else
				SyncStart();
		}

		public void Stop() // --- throws Exception
		{
			if (!CanStop)
				throw new InvalidOperationException("AutoFocusController.CannotStop");

			// --- This will trigger the thread and the [potentially] running Focus to exit/return...
			StopAsync = true;
		}

		public void Pause()	// --- throws Exception
		{
			if (!CanPause)
				throw new InvalidOperationException("AutoFocusController.CannotPause");
		}

		public void Resume()// --- throws Exception
		{
			if (!CanResume)
				throw new InvalidOperationException("AutoFocusController.CannotResume");
		}





		/// <summary>
		/// Runs on the caller's thread until Step returns false. An exception from Step leaves
		/// m_isRunning true, so CanStart stays false.
		/// </summary>
		private void SyncStart()
		{
			while (SelectedMethod.Step()) 
			{}

			m_isRunning = false;
		}

		private void AsyncStart()
		{
			Thread thread = new Thread(new ThreadStart(AsyncThread));
			thread.Name = "AutoFocusController:" + SelectedMethod.Name;
			thread.IsBackground = true;		// Thread should be ended when the program exit!

			// Must be cleared before the thread starts, or the loop would see the old true value
			// and exit at once.
			StopAsync = false;
			thread.Start();
		}
		private void AsyncThread()
		{
			// The stop request is checked once per step, so a Step already in progress still
			// completes before the thread exits.
			while (!StopAsync)
			{
				if (!SelectedMethod.Step())
					break;
			}

			// Cleared on the worker thread, so IsRunning becomes false asynchronously after Stop
			// is called.
			m_isRunning = false;
		}
		
		private bool StopAsync
		{
			get
			{
				return m_stopAsync;
			}
			set
			{
				m_stopAsync = value;
			}
		}
	}
}
