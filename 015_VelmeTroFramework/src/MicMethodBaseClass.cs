/*
 * Describes one contrasting method by name, group and numeric id, and derives a display name and a
 * readable description at construction. The display name drops a "TL-" or "IL-" marker from the
 * name. The description joins a text for the display name with a text for the group. These texts
 * come from the assembly's string resources or, when no resource manager exists, from built-in
 * English text. All values are fixed once the constructor returns.
 */
using System;
using VelmeTro.Framework.Diagnostics;

namespace VelmeTro.Framework
{
	/// <summary>
	/// Stellvertreter-Klasse zu den METHOD-Objekten des nativen Comps.
	/// </summary>
	public class MicMethodBaseClass
	{
		#region Data members

		protected  System.Diagnostics.TraceSwitch		theTraceSwitcher;
		/// <summary>
		/// Reads from the HWModelWrpStrings resources embedded in this assembly.
		/// </summary>
		protected  System.Resources.ResourceManager		theResouceManager;

		protected string								_sName					= "";
		protected string								_sGroup					= "";
		protected string								_sDisplayName			= "";
		protected string								_sDesc					= "";

		protected int									_iID					= -1;

		#endregion

		public MicMethodBaseClass( string sName, string sGroup, int iMethodID)
		{
			theTraceSwitcher			= new System.Diagnostics.TraceSwitch("MicMethodBaseClass", "The Alrinor 'MicMethodBaseClass' Tracer") ;
			theResouceManager			= new System.Resources.ResourceManager( "VelmeTro.Framework.Resources.HWModelWrpStrings", System.Reflection.Assembly.GetExecutingAssembly());

			IxleNor.Enter( theTraceSwitcher.TraceVerbose, "MicMethodBaseClass.MicMethodBaseClass()");
			IxleNor.Trace( theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Models/HWModelWrp/MicMethodBaseClass.cs 4     16/03/05 14:18 dev-user $");

			// Order matters here. GetDisplayName reads _sName, and CalcDescription reads
			// _sDisplayName and _sGroup, so these fields must be set before both calls.
			_iID						= iMethodID; 
			_sName						= sName;
			_sGroup						= sGroup; 
			_sDisplayName				= GetDisplayName( sName);
			_sDesc						= CalcDescription();

			IxleNor.Leave( theTraceSwitcher.TraceVerbose, "MicMethodBaseClass.MicMethodBaseClass()");
		}

		#region Properties

		public string Name 
		{
			get
			{
				return _sName;
			}
		}

		public string DisplayName 
		{
			get
			{
				return _sDisplayName;
			}
		}

		public string Description
		{
			get
			{
				return _sDesc;
			}
		}

		public string GroupName
		{
			get
			{
				return _sGroup;
			}
		}

		public int MethodID
		{
			get
			{
				return _iID;
			}
		}
		#endregion

		/// <summary>
		/// Works on _sName, not on the argument. When the name contains "TL-" or "IL-" anywhere,
		/// the first three characters are removed: "TL-BF" gives "BF" and "IL-FLUO-DIC" gives
		/// "FLUO-DIC". Other names are returned unchanged.
		/// </summary>
		protected string GetDisplayName( string sName)
		{
			string sDispName = "";

			int iPos = _sName.IndexOf("TL-");
			if ( iPos > -1)
			{
				sDispName = _sName.Substring(3, _sName.Length-3);	
			}
			else
			{
				iPos = _sName.IndexOf("IL-");
				if ( iPos > -1)
				{
					sDispName = _sName.Substring(3, _sName.Length-3);	
				}
				else
				{
					sDispName = _sName;
				}
			}

			return sDispName;
		}

		/// <summary>
		/// The method text comes first and the group text is appended to it. A display name not in
		/// the list gives "???", and a group other than TL, IL or C appends nothing.
		/// </summary>
		protected string  CalcDescription()
		{
			string					sResult				= "";

			if ( theResouceManager != null)
			{
				// Resource keys are the display-name codes themselves, so the resources need an
				// entry for each listed code.
				switch( _sDisplayName)
				{
					case "BF":   
						sResult = theResouceManager.GetString("BF");
						break;

					case "DF":   
						sResult = theResouceManager.GetString("DF"); 		
						break;

					case "PH":  
						sResult = theResouceManager.GetString("PH"); 
	 					break;

					case "POL":  
						sResult = theResouceManager.GetString("POL"); 
						break;

					case "DIC":  
						sResult = theResouceManager.GetString("DIC"); 
						break;

					case "IMC":  
						sResult = theResouceManager.GetString("IMC"); 
						break;

					case "FLUO":  
						sResult = theResouceManager.GetString("FLUO"); 	
						break;

					case "BF-BF":  
						sResult = theResouceManager.GetString("BF-BF"); 		
						break;

					case "FLUO-PH":  
						sResult = theResouceManager.GetString("FLUO-PH"); 		
						break;

					case "FLUO-DIC":  
						sResult = theResouceManager.GetString("FLUO-DIC"); 
						break;

					default:  
						sResult = "???"; 
						break;
				}

				switch( _sGroup)
				{
					case "TL":   
						sResult += theResouceManager.GetString("TL");
						break;

					case "IL":   
						sResult += theResouceManager.GetString("IL"); 		
						break;

					case "C":  
						sResult += theResouceManager.GetString("C"); 
	 					break;
				}
			} 
			else
			{
				// Fallback example: display name "BF" with group "TL" yields "Brightfield  --
				// Transmited Light".
				switch( _sDisplayName)
				{
					case "BF":   
						sResult = "Brightfield";
						break;

					case "DF":   
						sResult = "Darkfield"; 		
						break;

					case "PH":  
						sResult = "Phase-Contrast"; 
	 					break;

					case "POL":  
						sResult = "Polarizing-Contrast"; 
						break;

					case "DIC":  
						sResult = "Differential Interference Contrast"; 
						break;

					case "IMC":  
						sResult = "Interference Modulation Contrast"; 
						break;

					case "FLUO":  
						sResult = "Fluorescence"; 	
						break;

					case "BF-BF":  
						sResult = "Brightfield + Brightfield"; 		
						break;

					case "FLUO-PH":  
						sResult = "Fluorescence + Phase-Contrast"; 		
						break;

					case "FLUO-DIC":  
						sResult = "Fluorescence + Differential Interference Contrast"; 
						break;

					default:  
						sResult = "???"; 
						break;
				}

				switch( _sGroup)
				{
					case "TL":   
						sResult += "  --  Transmited Light";
						break;

					case "IL":   
						sResult += "  --  Incident (Reflected) Light"; 		
						break;

					case "C":  
						sResult += "  --  Transmitted and Incident Light"; 
	 					break;
				}
			} 
			return sResult;
		}
	}
}
