/*
 * Pairs an id and a name with a hardware defined-control-value object, and routes every read and
 * write of Value to that object. Hardware exceptions are traced and not rethrown. A failed read
 * therefore shows up as -1, and a failed write gives the caller no sign.
 */
using System;
using System.Diagnostics;

using VelmeTro.Framework;
using VelmeTro.Framework.Diagnostics;

namespace VelmeTro.Framework
{
    /// <summary>
    /// MicDefinedControlValueClass
    /// </summary>
    public class MicDefinedControlValueClass
    {
        protected HardwareModel.DefinedControlValue _theDCV = null;
        protected int _theID = -1;
        protected int _theValue = -1;
        protected string _theName = "";

        public MicDefinedControlValueClass(int id, string sName, HardwareModel.DefinedControlValue dcv)
        {
            _theDCV = dcv;
            _theName = sName;
            _theID = id;
        }
        public int Value
        {
            get { return GetValue(); }
            set { SetValue(value); }
        }
        public string Name
        {
            get { return _theName; }
        }
        public int ID
        {
            get { return _theID; }
        }
        protected int GetValue()
        {
            try
            {
                // Nothing is cached: each get of Value asks the hardware object again.
                return (_theDCV.GetDefinedValue());
            }
            catch (HardwareModel.Exception ee)
            {
                IxleNor.Trace(true, "Exception Message: {0};\n Source: {1};\n StackTrace: {2}", ee.GetErrorText(), ee.Source, ee.StackTrace);
                // After a hardware exception the getter returns -1, so Value never passes that
                // exception on to callers.
                return -1;
            }
        }
        protected void SetValue(int iNewValue)
        {
            try
            {
                // A hardware exception here is only traced, so the setter returns normally whether
                // or not the value was applied.
                _theDCV.SetDefinedValue(iNewValue);
            }
            catch (HardwareModel.Exception ee)
            {
                IxleNor.Trace(true, "Exception Message: {0};\n Source: {1};\n StackTrace: {2}", ee.GetErrorText(), ee.Source, ee.StackTrace);
            }
        }
    }
}
