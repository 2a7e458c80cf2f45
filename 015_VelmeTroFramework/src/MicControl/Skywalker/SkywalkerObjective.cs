/*
 * Wraps one objective slot of the turret and derives optical values from it. The constructor reads
 * the slot's magnification, finds the first PortExt unit and starts auto-update on the zoom and
 * aperture components. Their change handlers cache the zoom and iris values and raise the
 * depth-of-field change. NumericalAperture combines magnification, zoom and iris through fitted
 * formulas. DepthOfField combines that aperture with the image source's pixel size and the total
 * magnification read on each call through the ports unit. Destroy must run before the instance is
 * dropped, because it is the only place the component subscriptions are removed.
 */
using System;
using System.Globalization;

using VelmeTro.Framework.Diagnostics;
using VelmeTro.HardwareModel;

namespace VelmeTro.Framework.MicControl.Skywalker
{
	/// <summary>
	/// Captures information about the objectives from the Hardware Model and updates the information when it changes.
	/// </summary>
	public class SkywalkerObjective : Objective
	{
		#region Consts
		/// <summary>
		/// Wavelength in microns, used only in the first (wave-optics) term of DepthOfField.
		/// </summary>
		const double LightWavelength = 0.55;  //microns in the retina
        // minimum size of the magnification for an objective slot to contain an objective and not an empty
        const double minMagnification = 0.01; 
		#endregion

		#region Members
                
        /// <summary>
        /// Set only when the slot is empty; for a fitted objective it stays null.
        /// </summary>
        private string description;
		private double magnification;
		private bool empty;
        private MicroscopeBaseClass root;
        MicComponentBaseClass zoomComponent;
        MicComponentBaseClass irisComponent;
        // TL4: determining magnification ports
        private double zoomValue;
        /// <summary>
        /// First unit of type PortExt found under the root; stays null if there is none, which
        /// makes TotalMagCMount return -1.
        /// </summary>
        private HardwareModel.Unit portsUnit;
        /// <summary>
        /// Control value of the ports unit, written in TotalMagCMount to request the total
        /// magnification before the properties are read back.
        /// </summary>
        private HardwareModel.BasicControlValue portsBcv;
        /// <summary>
        /// Default used when no aperture component exists; otherwise replaced by the converted
        /// control value.
        /// </summary>
        private double irisAperture = 9.0;
		#endregion
		
		#region Initialization and termination

		/// <summary>
		/// Initializes a new instance of the <see cref="SkywalkerObjective"/> class.
		/// </summary>
		/// <param name="objective">Current objective</param>
		public SkywalkerObjective(MicObjectiveClass objective, MicroscopeBaseClass root)
		{
            this.root = root;
			if (objective != null)
			{
				double valueMagnification;
		        // The hardware string is parsed with the invariant culture, so a decimal point is
		        // read the same way on every machine.
		        if (double.TryParse(objective.Magnification, NumberStyles.Any,
		            CultureInfo.InvariantCulture, out valueMagnification))
		        {
		            // The raw value is in thousandths: "10000" gives 10.0.
		            magnification = valueMagnification / 1000;
		        }
		        else
		        {
		            // An unparsable value becomes 0, which falls below minMagnification and marks
		            // the slot empty.
		            magnification = 0;
		        }

                // For example, a stored magnification of "5" gives 0.005, which is below 0.01 and
                // counts as empty.
                if (magnification < minMagnification)
                {
                    empty = true;
                }
                if (empty)
                {
                    this.description = "Empty";
                }

                // determine Total Magnification Ports
                HardwareModel.Units units = root.theUnit.GetUnits();
                // With no unit list, the ports, zoom and aperture lookups are all skipped, so zoom
                // stays 0 and the iris keeps its default.
                if (units != null)
                {
                    // Stops at the first PortExt unit; any later ones are ignored.
                    for (int i =0, numUnits = units.NumUnits(); i<numUnits; i++)
                    {
                        HardwareModel.Unit unit = units.GetUnit(i);
                        int unitTypeTID = unit.GetUnitType().ExposedTypeId();

                        if (unitTypeTID == (int)KindOfUnits.PortExt)
                        {
                            this.portsUnit = unit;
                        }
                        if (this.portsUnit != null)
                        {
                            break;
                        }
                    }

                    // Subscribing here ties the objective to the zoom component; Destroy removes
                    // the handler and stops auto-update.
                    zoomComponent = root.theMainComponents.GetByTID((int)KindOfActors.Zoom);
                    if (zoomComponent != null)
                    {
                        zoomComponent.StartAutoUpdate();
                        zoomComponent.theControl.OnCurrentValueChanged += new MicControlBaseClass.CurrentValueChanged(this.zoom_OnCurrentValueChanged);
                        // The control value is in thousandths, so 2500 becomes a zoom of 2.5.
                        this.zoomValue = zoomComponent.theControl.CurrentValue / 1000.0;
                    }

                    irisComponent = root.theMainComponents.GetByTID((int)KindOfActors.Aperture);
                    if (irisComponent != null)
                    {
                        irisComponent.StartAutoUpdate();
                        irisComponent.theControl.OnCurrentValueChanged += new MicControlBaseClass.CurrentValueChanged(this.iris_OnCurrentValueChanged);
                        // Linear map from control value to aperture: 0 gives 0.25 and 800 gives
                        // 7.25.
                        this.irisAperture = irisComponent.theControl.CurrentValue * 7.0 / 800.0 + 0.25; // TL4
                    }

                    if (this.portsUnit != null)
                    {
                        HardwareModel.Interfaces interfaces = this.portsUnit.GetInterfaces();
                        if (interfaces != null)
                        {
                            // Only the interface's object is kept, and only if it is a
                            // BasicControlValue.
                            HardwareModel.Interface iface = interfaces.FindInterface(0x00000100);
                            if (iface != null)
                            {
                                this.portsBcv = iface.GetObject() as HardwareModel.BasicControlValue;
                            }
                        }
                    }

                } // TL4 computing magnification ports

			}
			else
			{
				// The message is traced before the exception is thrown.
				string message = "objective parameter must not be null";
				IxleNor.Trace(true, message);
				// A null objective is rejected with a NullReferenceException carrying this
				// message, not with an ArgumentException.
				throw new System.NullReferenceException(message);
			}
		}

		/// <summary>
		/// Called when the microscope is destroyed.
		/// </summary>
		public void Destroy()
		{
            // A new delegate instance removes the handler because delegates compare equal by
            // target and method.
            if (zoomComponent != null)
            {
                zoomComponent.StopAutoUpdate();
                zoomComponent.theControl.OnCurrentValueChanged -= new MicControlBaseClass.CurrentValueChanged(zoom_OnCurrentValueChanged);
            }
            if (irisComponent != null)
            {
                irisComponent.StopAutoUpdate();
                irisComponent.theControl.OnCurrentValueChanged -= new MicControlBaseClass.CurrentValueChanged(iris_OnCurrentValueChanged);
            }

            // Clearing the references prevents a later TotalMagCMount call from querying the ports
            // unit.
            this.zoomComponent = null;
            this.irisComponent = null;
            this.portsUnit = null;
            this.portsBcv = null;
        }
		#endregion
		
		#region Public methods, Properties

		/// <summary>
		/// The descriptive label of the objective.
		/// </summary>
		public override string Description
		{
			get
			{
				return this.description;
			}
		}
		
		/// <summary>
		/// The magnification of the objective.
		/// </summary>
		public override double Magnification
		{
			get
			{
				return this.magnification;
			}
		}

		/// <summary>
		/// Whether the objective is empty.
		/// </summary>
		public override bool Empty
		{
			get
			{
				return this.empty;
			}
		}

		/// <summary>
		///  The numerical aperture of the objective multplied by the condenser index.
		/// </summary>
		public override double NumericalAperture
		{
			get
			{
                double objectiveMag = Magnification;
                double zoom = ZoomValue;
                double aperture = IrisAperture;

                // Fourth-order polynomial in zoom; at zoom 1.0 it gives about 0.02816.
                double Amin = 1.6e-3 + 28.5e-3 * zoom - 1.96e-3 * zoom * zoom + 2.1e-5 * zoom * zoom * zoom + 2.222e-6 * zoom * zoom * zoom * zoom;
                
                // The name test ignores case, so any stand name containing "apo" switches to the
                // second set of coefficients.
                if (this.root.MicroscopeName != null && this.root.MicroscopeName.ToUpper().IndexOf("APO") >= 0)
                {
                    Amin = 1.28e-3 + 28.5e-3 * zoom - 2.45e-3 * zoom * zoom + 32.8e-6 * zoom * zoom * zoom + 4.34e-6 * zoom * zoom * zoom * zoom;
                }
                // With the default aperture of 9.0 and zoom 1.0, the divisor is about 7.7656 and
                // Amax is about 1.159.
                double Amax = aperture / (7.74 + 0.0257 * zoom - 0.000143 * zoom * zoom);

                // With magnification 1.0 and zoom 1.0, this gives about 0.02816 × 1 × 1.159,
                // roughly 0.0326.
                double NA = Amin  * objectiveMag * Amax;
                return NA;
			}
		}

		/// <summary>
		///  The calculated depth of field of the current objective at its current zoom position.
		/// </summary>
		public override double DepthOfField
		{
			get
			{
				double dof = -1;
				// Returns -1 when no image source is set.
				if (MicControlModel.ImageSource != null)
				{
					double objectiveNA = NumericalAperture;
					double pixelSize = MicControlModel.ImageSource.CapturePixelSize.Width;
					double totalMag = TotalMagCMount;

                    // The first term depends only on the aperture; the second scales the pixel
                    // width down by the total magnification. A totalMag of -1 from a failed lookup
                    // enters the formula unchanged.
                    dof = LightWavelength/(2 * objectiveNA * objectiveNA) + Math.Sqrt(2) * pixelSize / (totalMag * objectiveNA);
				}

				return dof;
			}
		}
		
        #endregion

        private void zoom_OnCurrentValueChanged (object sender, int iNewControlValue)
        {
            this.zoomValue = iNewControlValue/1000.0;
            OnDepthOfFieldChanged();
        }

        private void iris_OnCurrentValueChanged (object sender, int iNewControlValue)
        {
            this.irisAperture = iNewControlValue * 7.0 / 800.0 + 0.25; // TL4
            OnDepthOfFieldChanged();
        }

		/// <summary>
		///  The calculated total magnification of the C mount output for the current objective, zoom, and tube lens positions.
		/// </summary>
		private double TotalMagCMount
		{
			get
            {
                // Stays -1 whenever any step of the lookup below finds nothing.
                double totalMag = -1;

                //TL4: query 19 for currently installed magnification changeport
                if (this.portsBcv != null)
                {
                    // fetch Identification
                    int query19Ordinal = 0x00000002; // with queryId 19 is subject with intent fetch
                    // The ordinal is written before reading, so each call performs a fresh query
                    // on the ports unit.
                    this.portsBcv.SetControlValue(query19Ordinal);
                    // now fetch the requested value
                    if (this.portsUnit != null)
                    {
                        HardwareModel.Interfaces interfaces = this.portsUnit.GetInterfaces();
                        HardwareModel.Properties props = null;
                        if (interfaces != null)
                        {
                            // Linear search for the properties interface; only the first match is
                            // used.
                            for (int i = 0; i < interfaces.NumInterfaces(); i++)
                            {
                                HardwareModel.Interface iface = interfaces.GetInterface(i);
                                if (iface.GetInterfaceId() == 0x00000104)
                                {
                                    props = iface.GetObject() as HardwareModel.Properties;
                                    break;
                                }
                            }
                        }

                        if (props != null)
                        {
                            int retrievedTMIdent = 0x1500; // Retrieved tag
                            // The property holds a nested property set, which is unpacked only if
                            // its value is of type PropertyValueProperties.
                            HardwareModel.Property retrieved = props.FindProperty(retrievedTMIdent);

                            if (retrieved != null)
                            {
                                HardwareModel.PropertyValue pv = retrieved.GetValue();
                                if (pv.GetType() == typeof(HardwareModel.PropertyValueProperties))
                                {
                                    HardwareModel.Properties retrievedProps = ((HardwareModel.PropertyValueProperties) pv).GetProperties();
                                    if (retrievedProps != null)
                                    {
                                        // Now select total magnification property
                                        int selectedTMIdent = 0x00001003; 
                                        HardwareModel.Property selected = retrievedProps.FindProperty(selectedTMIdent);
                                        if (selected != null)
                                        {
                                            pv = selected.GetValue();
                                            // The value can be a string or a float. A string is
                                            // read in thousandths like the objective
                                            // magnification, while a float is used as is.
                                            if (pv.GetType() == typeof(HardwareModel.PropertyValueString))
                                            {
                                                string retrievedLabel = ((HardwareModel.PropertyValueString)pv).GetValue();
                                                try
                                                {
                                                    double retrievedLabelNumeric = System.Convert.ToDouble(retrievedLabel);
                                                    totalMag = retrievedLabelNumeric / 1000;
                                                }
                                                catch (FormatException)
                                                {
                                                }
                                            }
                                            else if (pv.GetType() == typeof(HardwareModel.PropertyValueFloat))
                                            {
                                                // A float value is taken directly, without the
                                                // division by 1000.
                                                totalMag = ((HardwareModel.PropertyValueFloat)pv).GetValue();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return totalMag;
            }
		}

        private double IrisAperture
        {
            get
            {
                return this.irisAperture;
            }
        }

        private double ZoomValue
        {
            get
            {
                return this.zoomValue;
            }
        }
	}
}
