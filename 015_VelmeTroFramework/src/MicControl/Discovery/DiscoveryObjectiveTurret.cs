using System;
using System.Collections;
using System.Globalization;

namespace VelmeTro.Framework.MicControl.Discovery
{
	/// <summary>
	/// Implements the ObjectiveTurret abstract class for a Coded component.
	/// </summary>
	public class DiscoveryObjectiveTurret : ObjectiveTurret
	{
		#region Constructors

		/// <summary>
		/// Create a new ObjectiveTurret object from the MicroscopeBaseClass object
		/// passed in.
		/// </summary>
		/// <param name="root">The root of the microscope object hierarchy that contains the objective turret data.</param>
		internal DiscoveryObjectiveTurret(MicroscopeBaseClass root)
		{
			if (root == null)
			{
				throw new ArgumentException("root must not be null", "root");
			}

			// The turret is looked up by a fixed type ID; if it is missing or has no control, the
			// instance stays uncoded with no objectives.
			turretComponent = root.theMainComponents.GetByTID(4100);

            if (turretComponent != null)
            {
                coded = turretComponent.SupportsControl;

                if (coded)
                {

                    turret = turretComponent.theControl;

                    currentPosition = turret.CurrentValue;
                    maxPosition = turret.MaxValue;
                    minPosition = turret.MinValue;

                    // Capacity is one entry per slot; positions are 1-based while items are
                    // 0-based, so slot minPosition maps to index minPosition - 1.
                    objectivesList = new ArrayList(maxPosition - minPosition + 1);

                    for (int i = minPosition - 1; i < maxPosition; i++)
                    {
                        MicObjectiveClass objective = (MicObjectiveClass)turretComponent.theItems[i];

                        DiscoveryObjective newObjective = new DiscoveryObjective(objective);

                        objectivesList.Add(newObjective);
                    }

                    // Auto update must run before the change handler is attached, so hardware
                    // moves reach currentPosition.
                    turretComponent.StartAutoUpdate();
                    turret.OnCurrentValueChangedExt += new MicControlBaseClass.CurrentValueChangedExt(turret_OnCurrentValueChangedExt);
                }
            }
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Destroy.
		/// </summary>
		public override void Destroy()
		{
			if (coded)
			{
				turretComponent.StopAutoUpdate();

				// Removing a new delegate instance works because delegate equality compares target
				// and method.
				turret.OnCurrentValueChangedExt -= new MicControlBaseClass.CurrentValueChangedExt(turret_OnCurrentValueChangedExt);
			}
		}

		/// <summary>
		/// Maximum position.
		/// </summary>
		public override int MaxPosition {get{return maxPosition;}}

		/// <summary>
		/// Minimum position.
		/// </summary>
		public override int MinPosition {get{return minPosition;}}

		/// <summary>
		/// Get/set the current position.
		/// </summary>
		public override int Position 
		{
			get 
			{ 
				int result = 0;

				// Locked because the hardware callback writes currentPosition from another thread.
				lock (this)
				{
					result = currentPosition;
				}

				return result;
			}

			// Only starts the move; Position keeps the old value until the change callback reports
			// the new slot. A turret that is not coded has no control and cannot be moved.
			set {if (coded) turret.CurrentValue = value;}
		}

        /// <summary>
		/// Get the current position.
		/// </summary>
		public override int ReadPosition()
		{
			int iPosition;

			// With no coded turret this returns one below MinPosition as a "no position" marker.
			if (coded)
				iPosition = turret.CurrentValue;
			else
				iPosition = MinPosition - 1;
				
			return iPosition;
		}

		/// <summary>
		/// Get Objective object for given position.
		/// </summary>
		public override Objective this[int position] 
		{
			get 
			{
				if (objectivesList == null || position <  MinPosition || position > MaxPosition)
				{
					string message = Resources.GetString("positionOutOfRange") + position.ToString(CultureInfo.CurrentCulture);
					throw new ArgumentOutOfRangeException(message);
				}

				// Indexed as position - 1, which assumes the list starts at slot 1.
				return objectivesList[position - 1] as DiscoveryObjective;
			}
		}

		#endregion

		#region Event Handling Methods

		private void turret_OnCurrentValueChangedExt(object sender, int iid, int iNewControlValue)
		{
			// Values outside the slot range, such as between-slot readings, are ignored and raise
			// no event.
			if (iNewControlValue >= minPosition && iNewControlValue <= maxPosition)
			{
				lock (this)
				{
					currentPosition = iNewControlValue;
				}

				OnPositionChanged(this, new ObjectivesChangedEventArgs(currentPosition));
			}
		}

		#endregion

		#region Local Fields

		private MicComponentBaseClass turretComponent;
		private MicControlBaseClass turret;

		private int maxPosition;
		private int minPosition;

		private bool coded;
		private int currentPosition;

		private ArrayList objectivesList;

		#endregion
	}
}
