/*
 * Wraps a hardware alternating-control object whose units are alternatives, one of them active,
 * and exposes the active unit as an integer type id. The constructor fetches the control and its
 * unit list once from the given interface. Reading CurrentValue maps the active unit to its
 * exposed type id. Writing it activates the first unit whose type matches the id. Hardware
 * value-change callbacks come in through InternalOnValueChangedEvent and are passed on as
 * OnCurrentValueChanged only after EnableNotification has been set to true.
 */
using System;
using System.Diagnostics;

using VelmeTro.Framework;
using VelmeTro.Framework.Diagnostics;

namespace VelmeTro.Framework
{
    public class MicILAxisAlternatingControlBaseClass
    {
        protected TraceSwitch theTraceSwitcher = null;

        public delegate void CurrentValueChanged(object sender, Int32 iNewControlValue);
        protected HardwareModel.Units _theAlternatingUnits = null;
        protected HardwareModel.AlternatingControlUnits _theAlternatingControl = null;
        private HardwareModel.Interface _theAlternateControlInterface = null;
        private string _sName = null;
        /// <summary>
        /// Stays false until EnableNotification sets it, so incoming change callbacks are dropped
        /// until then.
        /// </summary>
        private bool _bEnableNotification = false;

        public MicILAxisAlternatingControlBaseClass(HardwareModel.Interface alterInterface, string name)
        {
            theTraceSwitcher = new TraceSwitch("MicILAxisAlternatingControlBaseClass", "The Alrinor 'MicILAxisAlternatingControlBaseClass' Tracer");
            _sName = name;
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "MicILAxisAlternatingControlBaseClass.MicILAxisAlternatingControlBaseClass()");
            IxleNor.Trace(theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Models/HWModelWrp/MicILAxisAlternatingControlBaseClass.cs 2     22/09/04 17:26 Devuser-a $");

            _theAlternateControlInterface = alterInterface;

            ReadInitialSettings();

            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "MicILAxisAlternatingControlBaseClass.MicILAxisAlternatingControlBaseClass()");
        }
        public event CurrentValueChanged OnCurrentValueChanged;
        /// <summary>
        /// The sender unit and iid are ignored. Only nControlValue is passed on, with this wrapper
        /// as the sender.
        /// </summary>
        public void InternalOnValueChangedEvent(HardwareModel.Unit senderUnit, int iid, int nControlValue)
        {
            if (_bEnableNotification == true)
            {
                if (OnCurrentValueChanged != null)
                {
                    OnCurrentValueChanged(this, nControlValue);
                }
            }
        }
        public int CurrentValue
        {
            get
            {
                try
                {
                    // With no control object the getter returns -1, but after a hardware exception
                    // it returns 0. Callers see two different values for "no current unit".
                    if (_theAlternatingControl != null)
                    {
                        HardwareModel.Unit curUnit = _theAlternatingControl.GetActiveUnit();
                        return (GetTIDFromUnit(curUnit));
                    }
                    else
                        return -1;
                }
                catch (HardwareModel.Exception ee)
                {
                    IxleNor.Trace(true, "Unit: {0}; Message: {1}; Source: {2}; StackTrace: {3}", _sName, ee.GetErrorText(), ee.Source, ee.StackTrace);
                    return 0;
                }
            }
            set
            {
                try
                {
                    if (_theAlternatingControl != null)
                    {
                        // An id that matches no unit leaves the active unit unchanged and writes
                        // no trace message.
                        HardwareModel.Unit curUnit = GetUnitFromTID(value);
                        if (curUnit != null)
                        {
                            _theAlternatingControl.ActivateUnit(curUnit);
                        }
                    }
                }
                catch (HardwareModel.Exception ee)
                {
                    IxleNor.Trace(true, "Unit: {0}; Message: {1}; Source: {2}; StackTrace: {3}", _sName, ee.GetErrorText(), ee.Source, ee.StackTrace);
                }
            }
        }
        public bool EnableNotification
        {
            set
            {
                _bEnableNotification = value;
            }
        }

        #region Protected Members
        protected void ReadInitialSettings()
        {
            if (_theAlternateControlInterface != null)
            {
                try
                {
                    // Hardware exceptions are caught here, so a failed lookup leaves both fields
                    // null and the constructor still completes. CurrentValue then reads -1 and
                    // writes nothing.
                    _theAlternatingControl = (HardwareModel.AlternatingControlUnits)_theAlternateControlInterface.GetObject();
                    if (_theAlternatingControl != null)
                    {
                        _theAlternatingUnits = _theAlternatingControl.GetAlternatingUnits();
                    }
                }
                catch (HardwareModel.Exception ee)
                {
                    IxleNor.Trace(true, "Exception Message: {0};\n Source: {1};\n StackTrace: {2}", ee.GetErrorText(), ee.Source, ee.StackTrace);
                }
            }
        }
        private Int32 GetTIDFromUnit(HardwareModel.Unit curUnit)
        {
            Int32 iID = -1;
            // Returns the exposed id of the unit's type, or -1 when the unit has no type.
            HardwareModel.UnitType curType = curUnit.GetUnitType();
            if (curType != null)
            {
                iID = curType.ExposedTypeId();
            }
            return (iID);
        }
        /// <summary>
        /// Linear search over _theAlternatingUnits, which ReadInitialSettings must have filled. The
        /// first unit whose type answers IsA for the id is returned, so order matters when several
        /// types match. Returns null when none matches.
        /// </summary>
        private HardwareModel.Unit GetUnitFromTID(Int32 iID)
        {
            Int32 i = -1;
            Int32 iUnits = -1;

            iUnits = _theAlternatingUnits.NumUnits();
            for (i = 0; i < iUnits; i++)
            {
                HardwareModel.UnitType curType = _theAlternatingUnits.GetUnit(i).GetUnitType();
                if (curType != null)
                {
                    if (curType.IsA(iID) == true)
                    {
                        return (_theAlternatingUnits.GetUnit(i));
                    }
                }
            }
            return (null);
        }
        #endregion Protected Members

        /// <summary>
        /// Has an empty body, so hooking it to an event has no effect.
        /// </summary>
        public void ManualControlValueUpdate(Object sender, EventArgs ea)
        {
        }
    }
}
