using System;
using System.Windows.Forms;
using VelmeTro.Framework.Diagnostics;

namespace VelmeTro.Framework
{
	/// <summary>
	/// Wrapper around a VelmeTro.HardwareModel.Unit for displaying the unit in a TreeView
	/// </summary>
	public class MicTreeNodeItem
	{
		#region Member

		protected System.Diagnostics.TraceSwitch theTraceSwitcher;

		protected VelmeTro.HardwareModel.Unit	theHardwareUnit;
		/// <summary>
		/// Zero means "not set", and TheIconType then falls back to the unit type.
		/// </summary>
		protected int									theIconType;
		protected string								theTreeNodeName      = "";


		#endregion

		#region Constructor Destructor
		// Constructor
		public MicTreeNodeItem(VelmeTro.HardwareModel.Unit hardwareUnit)
		{
			this.theTraceSwitcher   = new System.Diagnostics.TraceSwitch("MicTreeNodeItem", "The Alrinor 'MicTreeNodeItem' Tracer");

			IxleNor.Enter(this.theTraceSwitcher.TraceVerbose, "MicTreeNodeItem.MicTreeNodeItem()");
			IxleNor.Trace(this.theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Models/HWModelWrp/MicTreeNodeItem.cs 1     31/10/03 13:40 Roe-m $");
			
			// Store hw unit
			this.theHardwareUnit    = hardwareUnit;

			IxleNor.Leave(this.theTraceSwitcher.TraceVerbose, "MicTreeNodeItem.MicTreeNodeItem()");
		}

		// Constructor
		public MicTreeNodeItem(VelmeTro.HardwareModel.Unit hardwareUnit,string csTreeNodeName, int iIconType)
		{
			this.theTraceSwitcher   = new System.Diagnostics.TraceSwitch("MicTreeNodeItem", "The Alrinor 'MicTreeNodeItem' Tracer");

			IxleNor.Enter(this.theTraceSwitcher.TraceVerbose, "MicTreeNodeItem.MicTreeNodeItem()");
			IxleNor.Trace(this.theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Models/HWModelWrp/MicTreeNodeItem.cs 1     31/10/03 13:40 Roe-m $");
			
			// Store hw unit
			this.theHardwareUnit    = hardwareUnit;
			this.theIconType		= iIconType;
			this.theTreeNodeName	= csTreeNodeName;
			
			// Only the three-argument constructor enforces this; custom icon types must be at
			// least 0x10000, so they cannot clash with hardware type IDs.
			if(0x10000 > theIconType)
				throw new Exception("Please use icon type numbers lager than 0x10000");

			IxleNor.Leave(this.theTraceSwitcher.TraceVerbose, "MicTreeNodeItem.MicTreeNodeItem()");
		}

		#endregion

		#region Property
		public string TheTreeNodeName
		{
			get { return theTreeNodeName; }
		}

		// Use IconType from the given hardware unit type if the IconType is set to invalid
		public int TheIconType
		{
			// Fallback needs a non-null hardware unit.
			get
			{
				// Get the icon type
				int iType = this.theIconType;

				// Icon type not defined
				if(iType == 0)
				{
					// get the hw tyoe
					VelmeTro.HardwareModel.UnitType unittype = theHardwareUnit.GetUnitType();

					// Convert it to the bitmap type
					iType = unittype.ExposedTypeId();
				}

				// return the type
				return iType;
			}
		}

		#endregion

		#region Advanced funcionality

		// Impplicite conversion to the microscop HW unit
		public static implicit operator VelmeTro.HardwareModel.Unit(MicTreeNodeItem d)
		{
			// Throws NullReferenceException when d is null.
			return d.theHardwareUnit;
		}


		#endregion
	}


	// Helper class for the X and Y axis async results
	public class MicXYAxisAsyncResult
	{
		#region Member... 

		public VelmeTro.HardwareModel.AsyncResult theXAsyncResult;
		public VelmeTro.HardwareModel.AsyncResult theYAsyncResult;

		#endregion

		#region Constructor... 

		public MicXYAxisAsyncResult(VelmeTro.HardwareModel.AsyncResult XAsyncResult,VelmeTro.HardwareModel.AsyncResult YAsyncResult)
		{
			// Store X and Y Axsis AsyncResult
			theXAsyncResult = XAsyncResult;
			theYAsyncResult = YAsyncResult;
		}

		#endregion

		#region Public functions

		/// <summary>
		/// Disposes each result that is present; either axis may be null.
		/// </summary>
		public void Dispose()
		{
			if(theXAsyncResult != null)
				theXAsyncResult.Dispose();
			if(theYAsyncResult != null)
				theYAsyncResult.Dispose();
		}

		#endregion
	}
}
