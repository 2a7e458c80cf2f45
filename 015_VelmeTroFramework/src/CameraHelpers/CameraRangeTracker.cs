/*
 * Converts integer slider indices to camera property values and back, and caches each computed
 * value by its index. The base class holds the current property, a range running from 0 to the
 * option count, and a hashtable cache guarded by a lock. ValueFromIndex serves cached values and
 * otherwise calls the virtual GetValueFromIndex, which the gamma, saturation and brightness
 * subclasses override. Assigning Property resets the cache and the range, so it should be set
 * before indices are read or written. Index writes update the property and raise IndexChanged.
 */
using System;
using System.Collections;
using LLM = VelmeTro.HardwareModel;

namespace VelmeTro.Framework.CameraHelpers
{
    internal class CameraRangeTracker : IIndexTracker
    {

        #region Public Methods and Properties
        public CameraRangeTracker()
        {
            map = new Hashtable();
        }

        public double ValueFromIndex(int index)
        {
            double value = 0;
            // The lock covers both the lookup and the Add, so two callers cannot add the same key;
            // Hashtable.Add throws on a duplicate key.
            lock (mapLock)
            {
                //If it contains the index value then pull it from the dictionary
                if (map.Contains(index))
                {
                    value = (double)map[index];
                }
                else
                {
                    // The override runs while mapLock is held, and its result is cached for this
                    // index until the property changes.
                    value = this.GetValueFromIndex(index); //i.e. run the virtual function
                    map.Add(index, value);
                }

            }
            return value;
        }

        protected virtual double GetValueFromIndex(int index)
        {
            object value = 0.0;
            HelperMethods.GetPropertyValueFromIndex(Property, index, ref value);
            return Convert.ToDouble(value);
        }

        public Range Range
        {
            get
            {
                return range;
            }
        }
        #endregion Public Methods and Properties

        #region IIndexTracker Members

        public event IndexTrackerChangedEventHandler IndexChanged;

        public int Index
        {
            get
            {
                // Gives -1 when there is no property, or when it is neither an enum property nor a
                // float value.
                if (Property != null)
                {
                    //get the value of an index if this is a enum property
                    if (Property.GetInfo() is VelmeTro.HardwareModel.PropertyInfoEnum)
                    {
                        return HelperMethods.GetPropertyIndex(Property);
                    }
                    //otherwise we have to search the table to get the corresponding floating value
                    else if (Property.GetValue() is VelmeTro.HardwareModel.PropertyValueFloat)
                    {
                        double value = (double)HelperMethods.GetPropertyValue(Property, 0.0);
                        // A float property has no stored index, so its current value is mapped
                        // back to an index between Range.Min and Range.Max.
                        return GammaScaleConvertor.GammaToIndex(value, this.Range.Min, this.Range.Max);
                    }
                }
                return -1;
            }
            set
            {
                if (Property != null)
                {
                    if (Property.GetInfo() is LLM.PropertyInfoEnum)
                    {
                        HelperMethods.SetPropertyIndex(Property, value);
                        this.OnIndexChanged(value);
                    }
                    else if (Property.GetValue() is LLM.PropertyValueFloat)
                    {
                        // This calls the virtual conversion directly and does not read or fill the
                        // cache.
                        double _value = GetValueFromIndex(value);
                        HelperMethods.SetPropertyValue(Property, _value);
                        // The event is raised only after an enum or float write; any other
                        // property kind is left alone and raises nothing.
                        this.OnIndexChanged(value);
                    }
                }
            }
        }

        public void SetToDefault()
        {
            HelperMethods.SetPropertyToDefault(Property);
            // Index is read again after the reset, so the event carries the index the default
            // value maps to, which may be -1.
            OnIndexChanged(Index);
        }

        public LLM.Property Property
        {
            get
            {
                return property;
            }
            set
            {
                UpdatePropertyInfo(value);
            }
        }

        protected virtual void UpdatePropertyInfo(LLM.Property value)
        {
            property = value;
            lock (mapLock)
            {
                // Cached values belong to the previous property, so the cache is emptied before
                // the new range is set.
                map.Clear();
            }
            if (property != null)
            {
                // The range is built from the option count, so a property with 5 options gives
                // Range(0, 5).
                range = new Range(0, HelperMethods.NumberOfOptions(property));
            }
            else
            {
                range = new Range(0, 0);
            }
        }

        // OnIndexChanged
        //
        private void OnIndexChanged(int index)
        {
            if (IndexChanged != null)
            {
                IndexChanged(this, new IndexTrackerChangedEventArgs(index));
            }
        }
        #endregion IIndexTracker Members

        protected LLM.Property property;
        protected Range range;
        protected Hashtable map;
        private object mapLock = new object();

    }

    /// <summary>
    /// Gamma maps indices to gamma values: enum properties use their option table, and float
    /// properties use a fixed logarithmic curve over 1000 steps.
    /// </summary>
    internal class GammaTracker : CameraRangeTracker
    {
        const int DEFAULT_NUM_GAMMA_OPTIONS = 1000;
        const double DEFAULT_MIN_GAMMA = 0.1;

        protected override double GetValueFromIndex(int index)
        {
            // Returned unchanged, as 0.1, when no property is set.
            double converted = DEFAULT_MIN_GAMMA;

            if (property != null)
            {
                //If this is a property of the Enum type then use the stored table to convert to the enum value
                if (property.GetInfo() is LLM.PropertyInfoEnum)
                {
                    object result = converted;
                    HelperMethods.GetPropertyValueFromIndex(property, index, ref result);
                    converted = Convert.ToDouble(result);
                }
                else
                {
                    //Hard coded 1/1000 logarithmic conversion from index to gamma values
                    converted = (double)(index);
                    // The result is gamma = 10^(2*index/1000 - 1). Index 0 gives 0.1, index 500
                    // gives 1.0 and index 1000 gives 10.0.
                    converted = converted * 2;
                    converted = converted / DEFAULT_NUM_GAMMA_OPTIONS;
                    converted = converted - 1;
                    converted = converted * System.Math.Log(10);
                    converted = System.Math.Exp(converted);

                }
            }
            return converted;
        }

        protected override void UpdatePropertyInfo(LLM.Property value)
        {
            this.property = value;
            map.Clear();

            if (this.property != null)
            {
                // Float gamma gets Range(0, 1000) to match the curve's step count, while enum
                // gamma uses its option count.
                range = new Range(0, NumberGammaOptions);
            }
            else
            {
                range = new Range(0, 0);
            }

        }

        /// <summary>
        /// Calculates the number of gamma options
        /// </summary>
        /// <returns>
        /// If we have a Enum property, return the NumberOfOptions, else we return 
        /// the default defined in DEFAULT_NUM_GAMMA_OPTIONS.
        /// </returns>
        private int NumberGammaOptions
        {
            get 
            {
                int val = DEFAULT_NUM_GAMMA_OPTIONS;
                if (property != null)
                {
                    if (property.GetInfo() is LLM.PropertyInfoEnum)
                    {
                        val = HelperMethods.NumberOfOptions(property);
                    } //else do nothing, keep what we had from before
                }
                return val;
            }
        }
    }

    internal class SaturationTracker : CameraRangeTracker
    { 

        protected override double GetValueFromIndex(int index)
        {
            // Starts as a boxed -1.0 passed by ref to the lookup, unlike the base class, which
            // starts at 0.0.
            object value = -1.0;
            HelperMethods.GetPropertyValueFromIndex(Property, index, ref value);
            return Convert.ToDouble(value);
        }
    }

    internal class BrightnessTracker : CameraRangeTracker
    { 

        protected override double GetValueFromIndex(int index)
        {
            double value = (double)index;
            
            //Determine how far to divide changes
            double range = (double)(HelperMethods.NumberOfOptions(this.Property) - 1);
            range = range / 100.0;

            //Alter the convert if the option is available
            if (range != 0.0)
            {
                value = value / range;
            }
            return value;
        }
    }
}
