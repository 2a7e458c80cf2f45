using System;
using System.Windows.Forms;
using System.Collections;

// RALVONO Namespaces
using VelmeTro.HardwareModel;
using VelmeTro.Framework.Diagnostics;

namespace VelmeTro.Framework
{
	/// <summary>
	/// Summary description for MicILShearingClass.
	/// </summary>
	public class MicILShearingClass
	{
		#region Member

		protected System.Diagnostics.TraceSwitch theTraceSwitcher;

		// Interface to the microscope
		private Interface			_ifShearing;

		#endregion

		#region Constructor Destructor
		/// <summary>
		/// Trace switch and messages reuse the MicShearingClass names, so both classes are
		/// controlled by one switch.
		/// </summary>
		public MicILShearingClass(	Interface			ifShearing,
									ComponentPropertyIndexer	theProperties) // properties for update function
		{
			// Setup the debug switcher
			this.theTraceSwitcher					= new System.Diagnostics.TraceSwitch("MicShearingClass", "The Alrinor 'MicShearingClass' Tracer");

			IxleNor.Enter(this.theTraceSwitcher.TraceVerbose, "MicShearingClass.MicShearingClass()");
			IxleNor.Trace(this.theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Models/HWModelWrp/MicShearingClass.cs 2     7/03/05 16:44 Doe-j $");

			this._ifShearing			= ifShearing;

			this.Initialize();

			IxleNor.Leave(this.theTraceSwitcher.TraceVerbose, "MicShearingClass.MicShearingClass()");
		}
		#endregion

		#region Initializer

		private void Initialize()
		{
		}


		#endregion

		#region shearing specific functions

		/// <summary>
		/// Returns null when there is no interface or table or the table has zero entries. The
		/// caller must check for null.
		/// </summary>
		public	MicShearingTable GetMicShearingTable(int iObjectivePos)
		{
			// Defaults
			int iPos = -1;
			int iNumEntries = 0;
			MicShearingTable msRet = null;

			// Get the shearing interface
			if(this._ifShearing != null)
			{
				MicroscopeShearing microscopeShearing= (MicroscopeShearing)this._ifShearing.GetObject();
				
				// Get the interface
				if(microscopeShearing != null)
				{
					// get the list of shearing entries for this objective
					ShearingTable shearingTable = microscopeShearing.GetObjectiveShearing(iObjectivePos);

					// Check shearing table
					if(shearingTable != null)
					{
						// Get the number of shearing settings
						iNumEntries = shearingTable.NumEntries();

						// At least we have one entry
						if(iNumEntries > 0)
						{
							// setup the return array
							msRet = new MicShearingTable();

							// Run over all
							for (iPos = 0; iPos < iNumEntries; iPos++)
							{
								// add entry to the list
								ShearingEntry shearingEntry = shearingTable.GetEntry(iPos);
								// Positions are read into the item at once, before the table is
								// disposed.
								msRet.Add(shearingEntry);
							}
						}
						// release COM object
						shearingTable.Dispose();
					}
				}
			}

			return msRet;
		}

		// for simple methods like a one position changer only
		public	MicShearingTable GetSimpleMicShearingTable(	int iCondensorTurretPos,
															int	iDICTurretPos)
		{
			// setup the return array
			MicShearingTable msRet	= new MicShearingTable();

			// setup the first and only shearing entry
			MicShearingItem micShearingItem	= new MicShearingItem(	iCondensorTurretPos,
																	iDICTurretPos);
			// Add it to the list
			msRet.Add(micShearingItem);

			// return it as it is
			return msRet;
		}


		/// <summary>
		/// _ifShearing is not null-checked here.
		/// </summary>
		public void	ActivateItem(int iPos)
		{
			// Get the microscope shearing interface
			MicroscopeShearing microscopeShearing = (MicroscopeShearing)this._ifShearing.GetObject();
			if(microscopeShearing != null)
			{
				// activate the shearing depending on the note condition
				microscopeShearing.ActivateShearing(iPos);
			}
		}

		/// <summary>
		/// Returns -1 when the shearing object is unavailable.
		/// </summary>
		public int GetActiveItem()
		{
			// Defaults
			int iPos = -1;

			// Get the microscope shearing interface
			MicroscopeShearing microscopeShearing = (MicroscopeShearing)this._ifShearing.GetObject();
			if(microscopeShearing != null)
			{
				// Get the current shearing
				iPos = microscopeShearing.GetActiveShearing();
			}

            return iPos;
		}


		#endregion

		#region MicShearingItem-Class

		// Separate class which allows more flexibility
		public class MicShearingItem
		{
			#region MemberDeclaration

			private ShearingEntry _theShearingEntry;
		
			private int			_iCondenserTurretPos = -1;
			private int			_iDICTurretPos = -1;


			public int CondenserTurretPos
			{
				get {return this._iCondenserTurretPos;}
			}
			public int DICTurretPos
			{
				get {return this._iDICTurretPos;}
			}

			#endregion

			#region Constructor

			// Constructor for MicShearingControlClass ShearingEntry
			public MicShearingItem(ShearingEntry theShearingEntry)
			{
				// store entry
				this._theShearingEntry = theShearingEntry;

				// setup the local variables
				this.Initialize();
			}

			// Constructor
			public MicShearingItem(int iCondensorTurretPos,int iDICTurretPos)
			{
				this._iCondenserTurretPos = iCondensorTurretPos;
				this._iDICTurretPos = iDICTurretPos;
			}

			#endregion

			#region Initializer

			/// <summary>
			/// Reads the condenser position with key 4104 and the DIC position with key 4105.
			/// </summary>
			private void Initialize()
			{
			// Get the Condenser position
			this._iCondenserTurretPos = this._theShearingEntry.GetPosition(4104); 

			// Get the DIC position
			this._iDICTurretPos = this._theShearingEntry.GetPosition(4105); 
			}

			#endregion
		}

		#endregion

		#region MicShearingTable-Class

		// Separate class which allows more flexibility
		public class MicShearingTable
		{
			#region MemberDeclaration

			private ArrayList		_alShearingItems;


			#endregion

			#region Constructor

			// Constructor
			public MicShearingTable()
			{
				// Init Array
				_alShearingItems = new ArrayList();
			}

			#endregion

			#region Indexer

			public MicShearingItem this 
				[int idx]
			{
				get
				{
					// An index outside 0..Count-1 yields null.
					if((idx >= 0 && (idx < this._alShearingItems.Count)))
						return (MicShearingItem)this._alShearingItems[idx];
					else
						return null;
				}
				
			}

			public int	Count
			{
				get{return this._alShearingItems.Count;}
			}

			#endregion

			#region PublicFunc

			// Add a shearing item
			public void Add(ShearingEntry theShearingEntry)
			{
				// Construct item
				MicShearingItem micShearingItem = new MicShearingItem(theShearingEntry);

				// Store it on the list
				this._alShearingItems.Add(micShearingItem);
			}

			public void Add(MicShearingItem theShearingItem)
			{
				// Store it on the list
				this._alShearingItems.Add(theShearingItem);
			}



			#endregion
		}

		#endregion
	}
}
