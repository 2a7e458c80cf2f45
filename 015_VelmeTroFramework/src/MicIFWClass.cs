/*
 * Wraps one filter-wheel entry of the native component and exposes its filter name. The
 * constructor stores the position and the property indexer, then reads the cached properties once.
 * Update asks the indexer to refresh from the device and reads again, so FilterName reflects the
 * last read.
 */
using System;
using VelmeTro.HardwareModel;
using VelmeTro.Framework.Diagnostics;

namespace VelmeTro.Framework
{
	/// <summary>
	/// Stellvertreter-Klasse zu dem Filter-Wheel-Objekt des nativen Comps. 
	/// </summary>
	public class MicIFWClass : MicItemBaseClass
	{
		#region Data members

		protected string	_sFilterName				= "?";

		#endregion

		#region Construction

		/// <param name="iPos">Positionsnummer des FWs.</param>
		/// <param name="cpi">Native Objekt-Repräsentation.</param>
		public MicIFWClass(int iPos, ComponentPropertyIndexer cpi)
		{
			theTraceSwitcher = new System.Diagnostics.TraceSwitch("MicFCubeClass", "The Alrinor 'MicIFWClass' Tracer") ;
			
			IxleNor.Enter( theTraceSwitcher.TraceVerbose, "MicIFWClass.MicIFWClass()");
			IxleNor.Trace( theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Models/HWModelWrp/MicItemClass.cs 42    10/03/05 11:19 dev-user $");

			_iPosition					= iPos;
			_CPI						= cpi;

			// Passing false skips the native refresh, so construction only reads what the indexer
			// already holds.
			ReadInitialSettings( false);

			IxleNor.Leave( theTraceSwitcher.TraceVerbose, "MicIFWClass.MicIFWClass()");
		}

		#endregion

		#region Operations

		/// <summary>
		/// Liesst nur die initialen Eigenschaften aus.
		/// </summary>
		protected override void ReadInitialSettings( bool bNativeRead)
		{
			MicPropertyBaseClass		main	= null;
			MicPropertyBaseClass		entry	= null;

			if ( _CPI != null)
			{
				if ( bNativeRead == true)
				{
					_CPI.Update();
				}

				main = _CPI[0];

				// The name is only looked up when the first entry is a property container.
				// Otherwise, or when the name entry is absent, _sFilterName keeps its previous
				// value, which is "?" before any successful read.
				if ( _CPI[0].Type == PROPTYPEID.PROP_TYPE_PROPERTIES)
				{
					main	= _CPI[0];
					entry = main.theProperties.FindByPID( MICPROPID.PROP_IFW_FILTER_NAME);
					if ( entry != null)
					{
						_sFilterName = entry.ValueString;
					}
				}
			}
		}

		/// <summary>
		/// Macht ein update der aktuellen Einstellungen.
		/// </summary>
		public override void Update()
		{
			ReadInitialSettings( true);
		}

		#endregion

		#region Properties

		public string FilterName
		{
			get
			{
				return _sFilterName;
			}
		}

		#endregion			
	}
}
