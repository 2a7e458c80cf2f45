/*
 * Holds one memory slot: the imaging method id and the objective and IL turret positions stored in
 * it, each read as an integer from the slot's property indexer. The constructor reads them once
 * from the indexer as it was given. Update asks the indexer to refresh first and then reads them
 * again.
 */
using System;
using System.Diagnostics;

using VelmeTro.Framework;
using VelmeTro.Framework.Diagnostics;

namespace VelmeTro.Framework
{
    /// <summary>
    /// MicMemSlotClass
    /// </summary>
    public class MicMemSlotClass : MicItemBaseClass
    {
        /// <summary>
        /// All three values stay -1 when there is no indexer or the property is absent. A later
        /// read that lacks the property keeps the previous value.
        /// </summary>
        protected Int32 _iObjectivePos = -1;
        protected Int32 _iMethodID = -1;
        protected Int32 _iILTurretPos = -1;

        public MicMemSlotClass(Int32 iPos, ComponentPropertyIndexer cpi)
        {
            theTraceSwitcher = new TraceSwitch("MicMemSlotClass", "The Alrinor 'MicMemSlotClass' Tracer");
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "MicMemSlotClass.MicMemSlotClass()");
            IxleNor.Trace(theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Models/HWModelWrp/MicItemClass.cs 42    10/03/05 11:19 Devuser-a $");

            _iPosition = iPos;
            _CPI = cpi;
            // Must follow the _CPI assignment, because the read does nothing while the indexer is
            // null.
            ReadInitialSettings(false);

            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "MicMemSlotClass.MicMemSlotClass()");
        }
        protected override void ReadInitialSettings(bool bNativeRead)
        {
            MicPropertyBaseClass cpp = null;

            if (_CPI != null)
            {
                if (bNativeRead == true)
                {
                    // Only Update passes true; the constructor relies on the indexer's current
                    // contents.
                    _CPI.Update();
                }
                // Each value is looked up on its own, so a missing property does not stop the
                // others from being read.
                cpp = _CPI.GetByPID((Int32)Properties.ILMemorySlotImagingMethodNo);
                if (cpp != null)
                {
                    _iMethodID = cpp.ValueInt;
                }

                cpp = _CPI.GetByPID((Int32)Properties.ILMemorySlotObjectiveSlot);
                if (cpp != null)
                {
                    _iObjectivePos = cpp.ValueInt;
                }

                cpp = _CPI.GetByPID((Int32)Properties.ILMemorySlotIlTurretSlot);
                if (cpp != null)
                {
                    _iILTurretPos = cpp.ValueInt;
                }
            }
        }
        public override void Update()
        {
            ReadInitialSettings(true);
        }
        public Int32 ObjectivePos
        {
            get
            {
                return (_iObjectivePos);
            }
        }
        public Int32 ILTurretPos
        {
            get
            {
                return (_iILTurretPos);
            }
        }
        public Int32 MethodID
        {
            get
            {
                return (_iMethodID);
            }
        }
    }
}
