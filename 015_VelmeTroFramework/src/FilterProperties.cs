/*
 * Reads a filter cube's details out of a hardware-model Property and exposes them as read-only
 * strings. The constructor calls Initialise once, which pulls eight sub-properties through
 * GetPropertyDetails, turning string, int, float or bool values into text and leaving "" for
 * anything missing, of another type or failing. The methods value is a semicolon-separated list
 * that FirstContrastMethod and FirstAvailableContrastMethod split into tokens. Nothing changes
 * after construction.
 */
using System;
using System.Diagnostics;
using VelmeTro.HardwareModel;
using Exception = System.Exception;
using VelmeTro.Framework.Diagnostics;

namespace VelmeTro.Framework
{


	#region FilterCubeProperties
	/// <summary>
	/// This class allows easy access to the properties of a filter cube.
	/// </summary>
	public class FilterProperties {

		#region Variables

		#region Trace
		protected TraceSwitch theTraceSwitcher = null;
		#endregion Trace

		/// <summary>
		/// These "" defaults are what the getters return when the cube has no sub-properties or a
		/// lookup yields nothing.
		/// </summary>
		private string filterName = "";

		private string dazzleProtection = "";
		private string dazzleProtectionMode = "";

		private string methods = "";

		private string minExciterWavelength = "";
		private string maxExciterWavelength = "";
		private string beamsplitterWavelength = "";
		private string minEmitterWavelength = "";

		#endregion Variables

		#region Constructor

		/// <summary>
		/// The cube's value must be a PropertyValueProperties. Any other value type makes the cast
		/// in Initialise throw out of the constructor.
		/// </summary>
		public FilterProperties(Property cube) {

			theTraceSwitcher = new TraceSwitch("FilterProperties", "The Alrinor 'FilterProperties' Tracer");
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "FilterProperties.FilterProperties()");
			IxleNor.Trace(theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Models/HardwareHelper/FilterProperties.cs 7     26/04/04 10:27 Doe-j $");

			Initialise(cube);

			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "FilterProperties.FilterProperties()");
		}

		#endregion Constructor

		#region Properties

		/// <summary> Read only. </summary>
		public string FilterName {
			get {
				return filterName;
			}
		}

		/// <summary> Read only. </summary>
		public string DazzleProtection {
			get {
				return dazzleProtection;
			}
		}

		/// <summary> Read only. </summary>
		public string DazzleProtectionMode {
			get {
				return dazzleProtectionMode;
			}
		}

		/// <summary> Read only. </summary>
		public string Methods {
			get {
				return methods;
			}
		}

		/// <summary>
		/// Returns the first contrast method of the filter.
		/// This is needed cause contrast method is not the same as the stand method.
		/// </summary>
		public string FirstContrastMethod()
		{
			string fcm = "";

			// Results for "A;B" → "A" and "A" → "A". With a leading semicolon, as in ";A", indexOf
			// is 0, neither branch runs and "" is returned.
			if ( methods.Length > 0 )
			{
				int indexOf = 0;
				indexOf = methods.IndexOf (";");
				if ( indexOf > 0 )
				{
					fcm = methods.Substring ( 0, indexOf );
				}
				else if ( indexOf < 0 )
				{
					fcm = methods;
				}
			}
			return fcm;
		}

		/// <summary>
		/// Walks the method tokens in list order and returns the first one that exactly
		/// (case-sensitively) matches one of the first nNumMethods entries of sMethods. Example:
		/// methods "BF;DIC;FL" with sMethods {"FL","DIC"} gives "DIC". Any exception, such as
		/// nNumMethods exceeding the array length, is swallowed and "" is returned.
		/// </summary>
		public string FirstAvailableContrastMethod( int nNumMethods, string[] sMethods )
		{
			string fcm = "";
			bool bFound = false;
			bool bStop = false;
			bool bLastMethod = false;

			// This local copy shadows the field, so trimming tokens off it leaves the field
			// untouched.
			string methods = "";
			string firstToken = "";
			try
			{
				if ( this.methods.Length > 0 )
				{
					methods = this.methods;
					while ( ( false == bStop) && ( false == bFound) )
					{
						int indexOf = 0;
						indexOf = methods.IndexOf(";");
						if(indexOf > 0)
						{
							firstToken = methods.Substring(0, indexOf);
						}
						else
						{
							firstToken = methods;
							bLastMethod = true;
						}
						// An empty token ends the search. This happens with a leading or doubled
						// semicolon, or after a trailing one ("A;" stops once "A" fails).
						if (firstToken.Length > 0)
						{
							for (int i=0;i<nNumMethods;i++)
							{
								if ( sMethods[i] == firstToken)
								{
									fcm = firstToken;
									bFound = true;
									break;
								}
							}
							if ( false == bFound )
							{
								if ( false == bLastMethod)
								{
									// Drops the token just checked and its semicolon: "BF;DIC;FL"
									// becomes "DIC;FL".
									methods = methods.Substring( indexOf+1, methods.Length-indexOf-1 );
								}
								else
								{
									bStop = true;
								}
							}
						}
						else
						{
							bStop = true;
						}
					}
				}
			}
			catch (Exception)
			{
			}
			return fcm;
		}

		/// <summary> Read only. </summary>
		public string MinExciterWavelength {
			get {
				return minExciterWavelength;
			}
		}

		/// <summary> Read only. </summary>
		public string MaxExciterWavelength {
			get {
				return maxExciterWavelength;
			}
		}

		/// <summary> Read only. </summary>
		public string BeamsplitterWavelength {
			get {
				return beamsplitterWavelength;
			}
		}

		/// <summary> Read only. </summary>
		public string MinEmitterWavelength {
			get {
				return minEmitterWavelength;
			}
		}
		#endregion Properties

		#region Implementation

		private void Initialise(Property cube) {
			PropertyValue aValue = cube.GetValue();
			
			Properties specificFilterProperties = ((PropertyValueProperties) aValue).GetProperties();

			// If there are no sub-properties, every field keeps its "" default.
			if (specificFilterProperties != null) {
			
				filterName = GetPropertyDetails(specificFilterProperties, 4355); //filter name
				IxleNor.Trace(true, "filter name read out, {0}", filterName);
				dazzleProtection = GetPropertyDetails(specificFilterProperties, 4356); //dazzle protection
				IxleNor.Trace(true, "dazzleProtection read out, {0}", dazzleProtection);
				dazzleProtectionMode = GetPropertyDetails(specificFilterProperties, 4357); //dazzle protection mode
				IxleNor.Trace(true, "dazzleProtectionMode read out, {0}", dazzleProtectionMode);
				methods = GetPropertyDetails(specificFilterProperties, 4358); //methods
				IxleNor.Trace(true, "methods read out, {0}", methods);
				minExciterWavelength = GetPropertyDetails(specificFilterProperties, 4368); //min exciter wavelength
				IxleNor.Trace(true, "minExciterWavelength read out, {0}", minExciterWavelength);
				maxExciterWavelength = GetPropertyDetails(specificFilterProperties, 4369); //max exciter wavelength
				IxleNor.Trace(true, "maxExciterWavelength read out, {0}", maxExciterWavelength);
				beamsplitterWavelength = GetPropertyDetails(specificFilterProperties, 4370); //beamsplitter wavelength
				IxleNor.Trace(true, "beamsplitterWavelength read out, {0}", beamsplitterWavelength);
				minEmitterWavelength = GetPropertyDetails(specificFilterProperties, 4371); //min emitter wavelength
				IxleNor.Trace(true, "minEmitterWavelength read out, {0}", minEmitterWavelength);
			}
		}
		
		/// <summary>
		/// Returns "" when the index is absent, the value is null, or its type is not one of the
		/// four handled.
		/// </summary>
		private string GetPropertyDetails(Properties specificFilterProperties, int index) {
			string returnValue = "";
			try {
				Property thisProperty = specificFilterProperties.FindProperty(index);
				if (thisProperty != null) {
					PropertyValue thisValue = thisProperty.GetValue();
					if (thisValue !=null) {
						Type aType = thisValue.GetType();
						// Matching is on the exact runtime type, so a value of a derived class is
						// not converted and gives "".
						if ( aType == typeof(PropertyValueString) ) {
							PropertyValueString stringValue = (PropertyValueString) thisValue;
							returnValue = stringValue.GetValue().ToString();
						} else {
							if ( aType == typeof(PropertyValueInt) ) {
								PropertyValueInt intValue = (PropertyValueInt) thisValue;
								returnValue = intValue.GetValue().ToString();
							} else {
								if ( aType == typeof(PropertyValueFloat) ) {
									PropertyValueFloat floatValue = (PropertyValueFloat)thisValue;
									returnValue = floatValue.GetValue().ToString();
								} else {
									if ( aType == typeof(PropertyValueBool) ) {
										PropertyValueBool boolValue = (PropertyValueBool) thisValue;
										returnValue = boolValue.GetValue().ToString();
									}
								}								
							}
						}
					} 
				}
			} catch (Exception ex) { 
				// Failures are traced with the requested index and not rethrown, so one bad entry
				// leaves just that field empty while Initialise goes on reading the rest.
				IxleNor.Trace(true, "Reading filter property {0} failed" , index);
				IxleNor.Trace (true, "ERROR: Message {0}, Stack trace: {1}", ex.Message, ex.StackTrace);
			}
			return returnValue;   
		}
		#endregion Implementation
		
	}

	#endregion FilterCubeProperties
}
