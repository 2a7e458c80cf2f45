using System;
using System.Threading;
using System.Collections.Specialized;

namespace VelmeTro.Framework.MicControl.Discovery
{
	/// <summary>
	/// Implements the Shutter abstract class for a Coded component.
	/// </summary>
	internal class DiscoveryShutter : Shutter, IAsyncShutter
	{
		private ShutterComponentType shutterComponentType;
		private MicComponentBaseClass shutterComponent;
		private MicControlBaseClass shutter;

		private bool coded;
		private bool motorised;

		private DiscoveryShutter()
		{}

		private const int SHUTTER_OPEN = 1;
		private const int SHUTTER_CLOSED = 0;

		// Memoize shutter objects
		private static HybridDictionary _shutters = null;

		#region Private Methods

		private static object m_lock = new object();

		//Create a new Shutter object from the MicroscopeBaseClass object
		//passed in
		internal static DiscoveryShutter Create(MicroscopeBaseClass root, ShutterComponentType componentType) 
		{
			// The lock keeps two threads from creating and adding the same shutter type at once.
			lock (m_lock)
			{
				if (root == null) 
				{
					return null;
				}

				//Check if memoize object exists if not create object
				if (_shutters == null) 
				{
					_shutters = new HybridDictionary();					
				}

				Type shutterType = (componentType == null) ? typeof(ShutterComponentTypeILAxis) : componentType.GetType();

				//If object exist then return it, otherwise create a new shutter object
				if (_shutters.Contains(shutterType)) 
				{
					return _shutters[shutterType] as DiscoveryShutter;
				} 
				else 
				{
					DiscoveryShutter s = new DiscoveryShutter();
					if (!s.Initialise(root, componentType)) 
					{
						// A failed set-up is cached as null, so later calls for that type also get
						// null until Destroy clears the cache.
						s = null;
					}
					_shutters.Add(shutterType, s);
					return s;
				}
			}
		}

		private bool Initialise(MicroscopeBaseClass root, ShutterComponentType componentType)
		{
			// If no componentType is defined explicit then we will initialise always an ILAxisShutter.
			// We don't want to inherit ShutterComponentTypeILAxis class because this will lead to
			// compiler errors on legacy applications.

			if (componentType == null)
			{
				shutterComponentType = new ShutterComponentTypeILAxis();				
			}
			else
			{
				shutterComponentType = componentType;
			}

			MicComponentBaseClass illuminator;
			// Only the TL axis type selects the transmitted light path; any other type uses the
			// reflected path.
			if (shutterComponentType.GetType() == typeof (ShutterComponentTypeTLAxis))
			{
				illuminator = root.theMainComponents.GetByTID(4102);
				if (illuminator != null)
				{
					shutterComponent = illuminator.theSubComponents.GetByTID(4133);
				}
			}
			else 
			{
				illuminator = root.theMainComponents.GetByTID(4103);
				if (illuminator != null)
				{
					shutterComponent = illuminator.theSubComponents.GetByTID(4134);
				}
			}

			if (shutterComponent != null)
			{
				coded = shutterComponent.SupportsControl;
				motorised = shutterComponent.IsMotorized;

				if (coded)
				{
					shutter = shutterComponent.theControl;
				}

				// The handler is attached through theControl, which only a coded shutter has.
				if (coded)
				{
					shutterComponent.StartAutoUpdate();
					shutterComponent.theControl.OnCurrentValueChanged += new MicControlBaseClass.CurrentValueChanged(theControl_OnCurrentValueChanged);
				}
			}
			
			// Success needs the control as well, which State and SetShutterStateAsync act on.
			return shutter != null;
		}

		private void theControl_OnCurrentValueChanged(object sender, int newControlValue)
		{
			Shutter.ShutterState shutterState = Shutter.ShutterState.Closed;
			lock (shutterComponent)
			{
				if (newControlValue == SHUTTER_OPEN)
				{
					shutterState = Shutter.ShutterState.Open;
				}
			}

			// Any value other than open, including out-of-range values, is reported as closed.
			OnStateChanged(this, new ShutterStateChangedEventArgs(shutterState));
		}

		#endregion
		#region Overrides

		/// <summary>
		/// Destroy.
		/// </summary>
		public override void Destroy()
		{
			if ((coded | motorised) && shutterComponent != null)
			{
				shutterComponent.StopAutoUpdate();

				shutterComponent.theControl.OnCurrentValueChanged -=new MicControlBaseClass.CurrentValueChanged(theControl_OnCurrentValueChanged);
			}

			// Destroying one shutter clears the cache for every type, so later Create calls build
			// new objects.
			lock (m_lock)
			{
				if (_shutters != null) 
				{
					_shutters.Clear();
					_shutters = null;
				}
			}
		}

		/// <summary>
		/// Get or set the shutter state.
		/// </summary>
		public override Shutter.ShutterState State 
		{
			get 
			{
				int currentValue = shutter.CurrentValue;
				return (shutter.CurrentValue == SHUTTER_OPEN) ? Shutter.ShutterState.Open : Shutter.ShutterState.Closed;
			}
			set
			{
				if (value == Shutter.ShutterState.Open)
				{
					shutter.CurrentValue = SHUTTER_OPEN;
				}
				else
				{
					shutter.CurrentValue = SHUTTER_CLOSED;
				}
			}
		}

		/// <summary>
		/// Runs the hardware write on the thread pool when more than two worker threads are free;
		/// otherwise it blocks the caller.
		/// </summary>
		public void SetShutterStateAsync(ShutterState state)
		{
			bool openShutter = state == Shutter.ShutterState.Open;
			int worker, year;
			ThreadPool.GetAvailableThreads(out worker, out year);
			if (worker > 2)
			{
				ThreadPool.QueueUserWorkItem(new WaitCallback(ThreadProc), openShutter);
			}
			else
			{
				ThreadProc(openShutter);
			}
		}

		void ThreadProc(object openShutter)
		{
			if ((bool)openShutter)
				shutter.CurrentValue = SHUTTER_OPEN;
			else
				shutter.CurrentValue = SHUTTER_CLOSED;

		}

		public override IMcmComponentType ComponentType
		{
			get { return shutterComponentType; }
		}
		#endregion
	}
}
