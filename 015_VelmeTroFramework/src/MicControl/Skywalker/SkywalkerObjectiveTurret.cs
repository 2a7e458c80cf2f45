/*
 * Exposes the turret's positions and one objective wrapper per position. The constructor takes the
 * turret component from the root and, only when it supports control, reads the position range and
 * the current position and builds the objective list. It then starts auto-update with a change
 * handler that keeps the cached position current. Destroy undoes the subscription and destroys
 * every objective.
 */
using System;
using System.Collections;
using System.Globalization;
using VelmeTro.HardwareModel;

namespace VelmeTro.Framework.MicControl.Skywalker
{
	/// <summary>
	/// Implements HardwareModel-based access to the objective turret.
	/// </summary>
	public class SkywalkerObjectiveTurret : ObjectiveTurret
	{
		private MicComponentBaseClass turretComponent;
		private MicControlBaseClass turret;
		private int maxPosition;
		private int minPosition;
		/// <summary>
		/// False when the component cannot be controlled; then the range stays 0..0 and no
		/// objectives are created.
		/// </summary>
		private bool coded;

		private int currentPosition;
		private ArrayList objectivesList;

		internal SkywalkerObjectiveTurret(MicroscopeBaseClass root)
		{
            if (root != null)
            {
                turretComponent = root.theMainComponents.GetByTID((int) KindOfActors.Magnification);
                if (turretComponent != null)
                {
                    this.coded = turretComponent.SupportsControl;
                    if (this.coded)
                    {
                        turret = turretComponent.theControl;
                        currentPosition = turret.CurrentValue;
                        maxPosition = turret.MaxValue;
                        minPosition = turret.MinValue;

                        // With a range of 1..6, the loop reads items 0 through 5 and creates six
                        // objectives, so list index equals position minus one.
                        objectivesList = new ArrayList(maxPosition-minPosition+1);
                        for (int i=minPosition-1; i<maxPosition; i++)
                        {
                            MicObjectiveClass objective = (MicObjectiveClass)turretComponent.theItems[i];
                            SkywalkerObjective skywalkerObj = new SkywalkerObjective(objective, root);
                            objectivesList.Add(skywalkerObj);
                        }

                        // From here on, position changes arrive through the handler, which updates
                        // currentPosition under the lock.
                        turretComponent.StartAutoUpdate();
                        turret.OnCurrentValueChangedExt += new MicControlBaseClass.CurrentValueChangedExt(turret_OnCurrentValueChangedExt);
                    }
                }
                else
                {
                    throw new HardwareNotSupportedException();
                }
            }
            else
            {
                throw new System.ArgumentException("root must not be null", "root");
            }
        }

		/// <summary>
		/// Called when the microscope is being closed.
		/// </summary>
		public override void Destroy()
		{
			if (this.coded)
			{
				turretComponent.StopAutoUpdate();
				turret.OnCurrentValueChangedExt -= new MicControlBaseClass.CurrentValueChangedExt(turret_OnCurrentValueChangedExt);

				if (objectivesList != null)
				{
					foreach (SkywalkerObjective objective in objectivesList)
					{
						objective.Destroy();
					}
				}
			}
		}

		/// <summary>
		/// The highest position number.
		/// </summary>
		public override int MaxPosition
		{
			get
			{
				return maxPosition;
			}
		}
 
		/// <summary>
		/// The lowest position number.
		/// </summary>
		public override int MinPosition
		{
			get
			{
				return minPosition;
			}
		}


		/// <summary>
		/// The current (1-based) position.
		/// </summary>
		public override int Position
		{
			get
			{
				int returnPosition = 0;
				lock (this)
				{
					returnPosition = currentPosition;
				}
				return returnPosition;
			}
            set
            {
                // Writes only to the hardware; the cached Position changes when the change event
                // comes back.
                turret.CurrentValue = value;
            }
		}

		/// <summary>
		/// Determines the current (1-based) position.
		/// </summary>
		/// <returns>The objective position.</returns>
		public override int ReadPosition()
		{
			// Reads the live control value instead of the cached one.
			if (this.coded)
			{
				return turret.CurrentValue;
			}
			else //return position L (MinPosition-1)
			{
				// When uncoded, minPosition is 0, so this returns -1.
				return MinPosition-1;
			}
		}

		/// <summary>
		/// Provides access to objectives in the turret.
		/// </summary>        
		public override Objective this[int position]
		{
			get
			{
				// Positions outside MinPosition..MaxPosition throw, and so does any position when
				// no list was built.
				if (objectivesList == null || position < MinPosition || position > MaxPosition)
				{
					string message = Resources.GetString("positionOutOfRange") + position.ToString(CultureInfo.CurrentCulture);
					throw new ArgumentOutOfRangeException(message);
				}
                // Position 1 maps to list index 0.
                SkywalkerObjective objective = objectivesList[position-1] as SkywalkerObjective;
                return objective;
			}
		}

		private void turret_OnCurrentValueChangedExt(object sender, int iid, int iNewControlValue)
		{
			// Values outside the known range are dropped without updating the cache or raising the
			// event.
			if (iNewControlValue < minPosition || iNewControlValue > maxPosition)
			{
				return;
			}
			lock (this)
			{
				currentPosition = iNewControlValue; 
			}
			OnPositionChanged(this, new ObjectivesChangedEventArgs(currentPosition));
		}
	}
}
