/*
 * Wraps the native port-state property, a semicolon-separated text, and breaks it into per-port
 * SubState entries. The constructor keeps the property collection found under the first entry of
 * the indexer and parses it once from cached values. Update refreshes from the device first and
 * then parses again. Each parse clears and refills the same SubStateCollection, so references to
 * it stay valid while its entries change.
 */
using System;
using System.Collections;
using VelmeTro.HardwareModel;
using VelmeTro.Framework.Diagnostics;

namespace VelmeTro.Framework
{
	/// <summary>
	/// Stellvertreter-Klasse zu dem COM-Port-Objekt des nativen Comps. 
	/// </summary>
	public class MicPortStateClass : MicItemBaseClass
	{
		#region Data members

		private string				_NativeStateString		= "";
		private SubStateCollection 	_theSubStateCollection 	= new SubStateCollection();

		#endregion

		#region Construction

		/// <param name="iPos">Positionsnummer des COM-Port.</param>
		/// <param name="cpi">Native Objekt-Repräsentation.</param>
		public MicPortStateClass(int iPos, ComponentPropertyIndexer cpi)
		{
			theTraceSwitcher = new System.Diagnostics.TraceSwitch("MicPortStateClass", "The Alrinor 'MicPortStateClass' Tracer") ;
			
			IxleNor.Enter( theTraceSwitcher.TraceVerbose, "MicPortStateClass.MicPortStateClass()");
			IxleNor.Trace( theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Models/HWModelWrp/MicItemClass.cs 42    10/03/05 11:19 dev-user $");

			_iPosition					= iPos;
			// Keeps the nested properties of the first entry, not the indexer itself;
			// ReadInitialSettings reads index 0 of this collection.
			_CPI						= cpi[0].theProperties;

			ReadInitialSettings( false);

			IxleNor.Leave( theTraceSwitcher.TraceVerbose, "MicPortStateClass.MicPortStateClass()");
		}

		#endregion

		#region Operations

		/// <summary>
		/// Liesst nur die initialen Eigenschaften aus.
		/// </summary>
		protected override void ReadInitialSettings( bool bNativeRead)
		{
			const string				sTRENN = ";";
			string[]					arrStates	= null;
			int							ii			= -1;
			int							iAll		= -1;
			char[]						cTrenn		= sTRENN.ToCharArray();

			if ( _CPI != null)
			{
				if ( bNativeRead == true)
				{
					_CPI.Update();
				}

				MicPropertyBaseClass		theMain		= _CPI[0];

				if ( theMain != null)
				{
					_NativeStateString = theMain.ValueString;

					// Empty pieces are skipped, so "1,50;2,80;" yields two entries, not three.
					arrStates 	= theMain.ValueString.Split( cTrenn);
					iAll 			= arrStates.GetLength( 0);

					theSubStates.Clear();

					for ( ii = 0; ii < iAll ; ii++)
					{
						string s = arrStates[ii];

						if ( s != "")
						{
							theSubStates.Add( new SubState( s));
						}
					}
					return;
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

		public string NativeStateString
		{
			get
			{
				return _NativeStateString;
			}
		}

		public SubStateCollection theSubStates
		{
			get
			{
				return _theSubStateCollection;
			}
		}

		#endregion

		#region Helper Classes

		public class SubStateCollection
		{
			protected ArrayList		_alPortStates = new ArrayList();

			public SubState this[int idx]
			{
				get
				{
					// Out-of-range indexes return null instead of throwing.
					if ( idx > -1 && idx < _alPortStates.Count)
					{
						return (SubState) _alPortStates[ idx];
					}
					return null;
				}
			}

			public void Add( SubState sst)
			{
				_alPortStates.Add( sst);
			}

			public void Clear()
			{
				_alPortStates.Clear();
			}

			public int Count
			{
				get
				{
					return _alPortStates.Count;
				}
			}
		}

		public class SubState
		{
			private int		_iPort		= -1;
			private int		_iIntensity	= -1;
			private string	_sState		= "";
			private string	_sIntensity	= "";

			public int Port
			{
				get
				{
					return _iPort;
				}
			}

			public int Intensity
			{
				get
				{
					return _iIntensity;
				}
			}

			public string IntensityString
			{
				get
				{
					return _sIntensity;
				}
			}

			public string State
			{
				get
				{
					return _sState;
				}
			}

			/// <summary>
			/// Expects the form "port,intensity". With any other number of comma parts, Port and
			/// Intensity stay -1 and only State holds the raw text.
			/// </summary>
			public SubState( string state)
			{
				const string				sTRENN		= ",";
				int 						iAll		= -1;
				string						s			= "";
				string[]					arrStates	= null;
				char[]						cTrenn		= sTRENN.ToCharArray();

				_sState = state;

				arrStates 	= state.Split( cTrenn);
				iAll 			= arrStates.GetLength( 0);

				if ( iAll == 2)
				{
					s = arrStates[0];
					try 
					{
						// A non-numeric port is traced and Port stays -1, but the intensity is
						// still parsed.
						_iPort				= Convert.ToInt32( s);
					}
					catch ( System.Exception ex) 
					{
						IxleNor.Trace( true, "Exception Message: {0}; Source: {1}; StackTrace: {2}", ex.Message, ex.Source, ex.StackTrace);
					}

					s = arrStates[1];
					try 
					{
						_sIntensity			= s;
						// Intensity is only converted for texts of at most three characters.
						// Longer texts leave Intensity at -1, though IntensityString still holds
						// them. A non-numeric text such as "OFF" fails conversion, is traced, and
						// also leaves -1.
						if ( s.Length <= 3)
						{
							_iIntensity			= Convert.ToInt32( s);
						}
					}
					catch ( System.Exception ex) 
					{
						IxleNor.Trace( true, "Exception Message: {0}; Source: {1}; StackTrace: {2}", ex.Message, ex.Source, ex.StackTrace);
					}
				}
			}
		}

		#endregion
	}
}
