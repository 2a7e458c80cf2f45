using System;

namespace VelmeTro.Framework.MicControl
{
	/// <summary>
	/// An objective in the microscope.
	/// </summary>
	public abstract class Objective
	{

		#region Static and Constant Members

		/// <summary>
		/// the constant number for the light wavelength which equals 0.54 micron.
		/// </summary>
		/// <remarks>Its purpose is to calculate the objective depth of field</remarks>
		private const double LightWavelength = 0.54; //this constant number equals 0.54 micron

		/// <summary>
		/// This constant value indicated the refract index of oil.
		/// </summary>
		/// <remarks>Its parpose is to calculate the objective depth of field.</remarks>
		private const double RefractIndexOil = 1.515;

		/// <summary>
		/// This constant value indicates the refract index of air.
		/// </summary>
		/// <remarks>Its parpose is to calculate the objective depth of field.</remarks>
		private const double RefractIndexAir = 1.0;

		#endregion

		#region Classes and Event Args
		/// <summary>
		/// This enumeration indicates the mode of the current objective
		/// </summary>
		public enum ModeType
		{
			/// <summary>
			/// The current objective works in dry.
			/// </summary>
			Dry,
			/// <summary>
			/// The current objective works in immersion mode.
			/// </summary>
			Immersion,
			/// <summary>
			/// The current objective works in combi mode.
			/// </summary>
			Combi,
			/// <summary>
			/// The current objective works in unknown mode.
			/// </summary>
			Unknown
		};
		#endregion

		#region Events
		/// <summary>
		/// Event that is raised when the setting of the active objective has changed (ie the
		/// DepthOfField Property may have changed).
		/// </summary>
		public static event EventHandler DepthOfFieldChanged;

		/// <summary>
		/// Invokes the DepthOfFieldChanged event.
		/// </summary>
		protected void OnDepthOfFieldChanged()
		{
			// The event is static, and this object is passed as the sender, so subscribers can
			// tell which objective changed.
			if (DepthOfFieldChanged != null)
				DepthOfFieldChanged(this, new EventArgs());
		}
		#endregion

		#region Behaviour

		#endregion

		#region Constants
		/// <summary>
		/// Enumeration constant to represent an unknown working distance.
		/// </summary>
		protected const double UnknownWorkingDistance = -1;

		/// <summary>
		/// Enumeration constant to represent an unknown article number.
		/// </summary>
		protected const string UnknownArticleNo = "";

		/// <summary>
		/// Enumeration constant to represent an unknown numerical aperture.
		/// </summary>
		protected const double UnknownNa = -1;

		/// <summary>
		/// Enumeration constant to represent an unknown Z step width.
		/// </summary>
		protected const int UnknownStepWidth = -1;
		#endregion

		#region Abstract Members

		/// <summary>
		/// Indicates whether the slot for the currently selected objective is empty.
		/// </summary>
		public abstract bool Empty { get; }

		/// <summary>
		/// Gets the physical description of the slot corresponding to the
		/// currently selected objective.
		/// </summary>
		public abstract String Description { get; }

		/// <summary>
		/// Gets the objective's magnification
		/// </summary>
		/// <exception cref="InvalidOperationException">If the object has not
		/// yet been initialized.</exception>
		public abstract double Magnification { get; }

		#endregion

		#region Virtual Members

		/// <summary>
		/// <para>
		///	Gets the objective's article number if available. Otherwise
		///	<see cref="Objective.UnknownArticleNo"/> is returned.
		///	</para>
		/// </summary>
		public virtual String ArticleNo
		{
			get
			{
				return UnknownArticleNo;
			}
		}

		/// <summary>
		/// Gets a value indicating the objective's operation mode.
		/// </summary>
		/// <value>
		/// If the mode doesn't match any of the three supported modes, then the
		/// value <see cref="Objective.ModeType.Unknown"/> is returned.
		/// </value>
		public virtual Objective.ModeType Mode
		{
			get
			{
				return ModeType.Unknown;
			}
		}

		/// <summary>
		/// Gets the objective numerical aperture.
		/// </summary>
		/// <value>
		/// If the aperture is unknown, then
		/// <see cref="Objective.UnknownNa"/> is returned.
		/// </value>
		public virtual double NumericalAperture
		{
			get
			{
				return UnknownNa;
			}
		}

		/// <summary>
		/// Gets the depth of the objective field
		/// </summary>
		/// <remarks>
		/// This class does not fire an 'PropertyChanged' event if the property
		/// changed because the Ah1History mechanism, for example used in the
		/// microscope control GUI, keeps track of the changes already.
		/// </remarks>
		public virtual double DepthOfField
		{
			get
			{
				double depthOfField = 0.0;
				// The refractive index starts at that of air. It is raised to oil only for
				// immersion and combi objectives.
				double refractIndexOil = 1.000;

				// An aperture of zero would divide by zero in the formula below, so a depth of 0
				// is returned instead.
				if (this.NumericalAperture == 0)
					return 0;

				if (this.Mode == ModeType.Immersion || this.Mode == ModeType.Combi)
					refractIndexOil = RefractIndexOil;

				// DOF = λ·√(n² − NA²)/NA². For example, a dry objective with NA 0.5 gives
				// 0.54·√0.75/0.25 ≈ 1.87 µm, and oil with NA 1.4 gives 0.54·√(2.295−1.96)/1.96 ≈
				// 0.16 µm.
				depthOfField = (LightWavelength * Math.Sqrt(Math.Pow(refractIndexOil, 2) - Math.Pow(this.NumericalAperture, 2)) / Math.Pow(this.NumericalAperture, 2));

				return depthOfField;
			}
		}

		/// <summary>
		/// Query the contrast method
		/// </summary>
		/// <param name="method">method name</param>
		/// <returns>True if the method valied</returns>
		public virtual Boolean CompatibleContrastMethod(String method)
		{
			// By default, no contrast method is reported as compatible.
			return false;
		}

		/// <summary>
		/// Z Step Width
		/// </summary>
		public virtual int ZStepWidth
		{
			get
			{
				// -1 marks an unknown step width. Callers must treat negative values as unknown,
				// not as a size.
				return UnknownStepWidth;
			}
		}

		/// <summary>
		/// Working distance
		/// </summary>
		public virtual double WorkingDistance
		{
			get
			{
				return UnknownWorkingDistance;
			}
		}

		#endregion
	}
}
