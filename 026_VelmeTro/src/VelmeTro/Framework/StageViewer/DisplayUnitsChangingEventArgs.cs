/*
 * Event data for a pending change of display units, carrying the current and the new unit. Because
 * it is a CancelEventArgs, a handler can set Cancel to stop the change.
 */
using System.Resources;
using System.ComponentModel;
using VelmeTro.Framework.Utilities;

namespace VelmeTro.Framework.StageViewer
{
    public class DisplayUnitsChangingEventArgs : CancelEventArgs
    {
        private StageUIControl.MeasurementUnit _currentUnits;
        private StageUIControl.MeasurementUnit _newUnits;

        public DisplayUnitsChangingEventArgs(StageUIControl.MeasurementUnit currentUnits, StageUIControl.MeasurementUnit newUnits)
        {
            _currentUnits = currentUnits;
            _newUnits = newUnits;
        }

        public StageUIControl.MeasurementUnit CurrentUnits
        {
            get { return _currentUnits; }
        }

        public string CurrentUnitsString
        {
            get {

                // Returns the same fixed string whatever CurrentUnits holds; NewUnitsString does
                // the same for NewUnits.
                return "\x00b5m";
            }       
        }

        public StageUIControl.MeasurementUnit NewUnits
        {
            get { return _newUnits;}
        }

        public string NewUnitsString
        {
            get {
                return "\x00b5m";
                
            }
        }
    }
}
