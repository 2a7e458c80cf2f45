/*
 * Wraps the hardware model's property API in get and set helpers that fail quietly. Each overload
 * that takes a Properties container finds the property by id with FindProperty and passes it to
 * the matching Property overload, so a null container or an unknown id means no change, or the
 * caller's default comes back. Reads go ahead only with ReadOnly or ReadWrite access, and writes
 * only with WriteOnly or ReadWrite. Typed values are matched by their runtime class before being
 * cast. Several entry points catch hardware-model exceptions and trace them through IxleNor
 * instead of throwing, and NumberOfOptions drops them without a trace.
 */
using System;
using System.Drawing;
using VelmeTro.Framework.Diagnostics;
using VelmeTro.HardwareModel;

namespace VelmeTro.Framework.CameraHelpers
{
    internal class HelperMethods
    {
        /// <summary>
        /// The private constructor stops the class from being created; every member is static.
        /// </summary>
        private HelperMethods()
        {
        }

        /// <summary>
        /// Does nothing if the container is null or if FindProperty returns null for propId.
        /// </summary>
        public static void SetPropertyToDefault(Properties propertyInterface, int propId)
        {
            if (propertyInterface != null)
            {
                Property prop = propertyInterface.FindProperty(propId);
                if (prop != null)
                {
                    SetPropertyToDefault(prop);
                }
            }
        }

        /// <summary>
        /// Reads the default from the property's info and copies it into the current value object
        /// of the same kind. The else-if chain stops at the first matching type, and a null default
        /// or a default of any other type leaves the property untouched.
        /// </summary>
        public static void SetPropertyToDefault(Property property)
        {
            try
            {
                PropertyValue value = property.GetInfo().GetDefaultValue();
                if (value != null)
                {                    
                    // The current value is cast to the class found for the default; a
                    // hardware-model exception raised here is traced below and not rethrown.
                    if (value is PropertyValueBool)
                    {
                        bool boolValue = ((PropertyValueBool)value).GetValue();
                        ((PropertyValueBool)property.GetValue()).SetValue(boolValue);
                    }
                    else if (value is PropertyValueInt)
                    {
                        int intValue = ((PropertyValueInt)value).GetValue();
                        ((PropertyValueInt)property.GetValue()).SetValue(intValue);
                    }
                    else if (value is PropertyValueFloat)
                    {
                        double doubleValue = ((PropertyValueFloat)value).GetValue();
                        ((PropertyValueFloat)property.GetValue()).SetValue(doubleValue);
                    }
                    else if (value is PropertyValueString)
                    {
                        string stringValue = ((PropertyValueString)value).GetValue();
                        ((PropertyValueString)property.GetValue()).SetValue(stringValue);
                    }
                    else if (value is PropertyValueIndex)
                    {
                        // Index defaults are copied by position with SetIndex, not by the option's
                        // value.
                        int index = ((PropertyValueIndex)value).GetIndex();
                        ((PropertyValueIndex)property.GetValue()).SetIndex(index);
                    }
                    else if (value is PropertyValueFloatRect)
                    {
                        RectangleF rect = ((PropertyValueFloatRect)value).GetValue();
                        ((PropertyValueFloatRect)property.GetValue()).SetValue(rect);
                    }
                }
            }
            catch (VelmeTro.HardwareModel.Exception e)
            {
                IxleNor.Trace(true, e.GetErrorText());
            }  
        }

        /// <summary>
        /// Returns 0 for a null container; a missing id is handled by the Property overload, which
        /// checks for null.
        /// </summary>
        public static int NumberOfOptions(Properties propertiesInterface, int propId)
        {
            if (propertiesInterface != null)
            {
                Property prop = propertiesInterface.FindProperty(propId);
                return NumberOfOptions(prop);
            }
            return 0;
        }

        /// <summary>
        /// Counts the options of an enumerated property. It returns 0 for a null property, for
        /// non-enum info, for an access value other than the three listed, or when the hardware
        /// model throws; that exception is swallowed without a trace. Example: a ReadWrite enum
        /// with 3 options returns 3.
        /// </summary>
        public static int NumberOfOptions(Property prop)
        {
            int numOptions = 0;
            try
            {
                if ((prop != null) && (prop.GetInfo() is PropertyInfoEnum))
                {
                    PropertyInfoEnum propEnum = (PropertyInfoEnum)prop.GetInfo();
                    // The access rights come from the enum info object and are cast to
                    // Property.EAccessRights for the comparison below.
                    Property.EAccessRights access = (Property.EAccessRights)propEnum.GetAccessRights();

                    if (access == Property.EAccessRights.ReadOnly ||
                        access == Property.EAccessRights.WriteOnly ||
                        access == Property.EAccessRights.ReadWrite)
                    {
                        numOptions = propEnum.NumOptions();
                    }
                }
            }
            catch (VelmeTro.HardwareModel.Exception)
            {              
            }

            return numOptions;
        }

        /// <summary>
        /// FindProperty and every call made by the Property overload run inside this try, so a
        /// hardware-model exception from any of them is traced and the call returns normally.
        /// </summary>
        public static void SetPropertyValue(Properties propertyInterface, int propertyID, object value)
        {
            try
            {
                if (propertyInterface != null)
                {
                    Property property = propertyInterface.FindProperty(propertyID);
                    SetPropertyValue(property, value);
                }
            }
            catch (VelmeTro.HardwareModel.Exception e)
            {
                IxleNor.Trace(true, e.GetErrorText());
            }
        }

        /// <summary>
        /// Writes only when access allows writing. value is unboxed to the type that matches the
        /// property's current value, so it must already be that exact type: an int for
        /// PropertyValueInt, a double for PropertyValueFloat. String and index values are not
        /// written here; SetPropertyIndex handles index properties. This overload catches no
        /// exception.
        /// </summary>
        public static void SetPropertyValue(Property property, object value)
        {
            if (property != null)
            {
                Property.EAccessRights access = (Property.EAccessRights)property.GetInfo().GetAccessRights();

                if (access == Property.EAccessRights.WriteOnly ||
                    access == Property.EAccessRights.ReadWrite)
                {
                    if (property.GetValue() is PropertyValueBool)
                    {
                        PropertyValueBool noArgs = (PropertyValueBool)property.GetValue();
                        noArgs.SetValue((bool)value);
                    }

                    if (property.GetValue() is PropertyValueInt)
                    {
                        PropertyValueInt noArgs = (PropertyValueInt)property.GetValue();
                        noArgs.SetValue((int)value);
                    }

                    if (property.GetValue() is PropertyValueFloat)
                    {
                        PropertyValueFloat noArgs = (PropertyValueFloat)property.GetValue();
                        noArgs.SetValue((double)value);
                    }

                    if (property.GetValue() is PropertyValueFloatRect)
                    {
                        PropertyValueFloatRect noArgs = (PropertyValueFloatRect)property.GetValue();
                        noArgs.SetValue((RectangleF)value);
                    }
                }
            }
        }

        /// <summary>
        /// Same shape as the container overload of SetPropertyValue: find the property, pass it on,
        /// and trace any hardware-model exception.
        /// </summary>
        public static void SetPropertyIndex(Properties propertyInterface, int propertyID, int index)
        {
            try
            {
                if (propertyInterface != null)
                {
                    Property property = propertyInterface.FindProperty(propertyID);
                    SetPropertyIndex(property, index);
                }
            }
            catch (VelmeTro.HardwareModel.Exception e)
            {
                IxleNor.Trace(true, e.GetErrorText());
            }
        }

        /// <summary>
        /// Sets the selected option only for a writable index-valued property and an index from 0
        /// to NumberOfOptions minus 1. Example: with 4 options, index 3 is applied, while 4 or -1
        /// is ignored silently.
        /// </summary>
        public static void SetPropertyIndex(Property property, int index)
        {
            if (property != null)
            {
                Property.EAccessRights access = (Property.EAccessRights)property.GetInfo().GetAccessRights();

                if (access == Property.EAccessRights.WriteOnly ||
                    access == Property.EAccessRights.ReadWrite)
                {
                    if ((property.GetValue() is PropertyValueIndex) && (index >= 0) && (index < NumberOfOptions(property)))
                    {
                        PropertyValueIndex selectionIndex = (PropertyValueIndex)property.GetValue();
                        selectionIndex.SetIndex(index);
                    }
                }
            }
        }

        /// <summary>
        /// Starts from defaultValue, so a null container or an unreadable property returns it
        /// unchanged. Index properties come back as their option's value, not as the index.
        /// </summary>
        public static object GetPropertyValue(Properties propertyInterface, int propertyID, object defaultValue)
        {
            object returnVal = defaultValue;

            if (propertyInterface != null)
            {
                Property property = propertyInterface.FindProperty(propertyID);
                returnVal = GetPropertyValue(property, returnVal);
            }

            return returnVal;
        }

        /// <summary>
        /// Returns 0 when the container is null, and otherwise the current index as worked out by
        /// the Property overload.
        /// </summary>
        public static int GetPropertyIndex(Properties propertyInterface, int propertyID)
        {
            int returnVal = 0;

            if (propertyInterface != null)
            {
                Property property = propertyInterface.FindProperty(propertyID);
                returnVal = GetPropertyIndex(property);
            }

            return returnVal;
        }

        /// <summary>
        /// Passes getIndex true with a boxed 0 as the default, so a readable index property yields
        /// its selected position and anything unreadable yields 0. The result is then unboxed to
        /// int.
        /// </summary>
        public static int GetPropertyIndex(Property property) {
            return (int)GetPropertyValue(property, 0, true);
        }

        /// <summary>
        /// Looks up the option at the given index rather than the currently selected one, and falls
        /// back to defaultValue.
        /// </summary>
        public static object GetPropertyValueFromIndex(Properties propertyInterface, int propertyID, int index, object defaultValue)
        {
            object returnVal = defaultValue;

            if (propertyInterface != null)
            {
                Property property = propertyInterface.FindProperty(propertyID);
                GetPropertyValueFromIndex(property, index, ref returnVal);
            }
            return returnVal;
        }

        /// <summary>
        /// For an index property the result is the converted option at index, and without read
        /// access value is left as passed in. Any other kind of property yields its current value
        /// through GetPropertyValue. GetOption has no catch here, so a hardware-model exception
        /// from it reaches the caller.
        /// </summary>
        public static void GetPropertyValueFromIndex(Property property, int index, ref object value)
        {
            if (property != null)
            {
                if (property.GetValue() is PropertyValueIndex)
                {
                    Property.EAccessRights access = (Property.EAccessRights)property.GetInfo().GetAccessRights();
                    if (access == Property.EAccessRights.ReadOnly || access == Property.EAccessRights.ReadWrite)
                    {
                        PropertyValue res = ((PropertyInfoEnum)property.GetInfo()).GetOption(index);
                        value = GetPropertyValue(res, value);
                        return;
                    }
                }
                else
                {
                    value = GetPropertyValue(property, value);
                }

            }
        }

        /// <summary>
        /// Reads the current value, turning an index property into the value of its selected
        /// option.
        /// </summary>
        public static object GetPropertyValue(Property property, object defaultValue)
        {
            return GetPropertyValue(property, defaultValue, false);
        }

        /// <summary>
        /// Returns the current value boxed: a bool, int, double or RectangleF for those kinds. For
        /// index properties it returns either the selected position (getIndex true) or the selected
        /// option converted by the PropertyValue overload. A property without read access, of
        /// another kind such as a string, or that throws a hardware-model exception returns
        /// defaultValue.
        /// </summary>
        public static object GetPropertyValue(Property property, object defaultValue, bool getIndex)
        {
            object returnVal = defaultValue;
            try
            {
                if (property != null)
                {
                    Property.EAccessRights access = (Property.EAccessRights)property.GetInfo().GetAccessRights();

                    if (((access == Property.EAccessRights.ReadOnly)) || ((access == Property.EAccessRights.ReadWrite)))
                    {

                        if (property.GetValue() is PropertyValueBool)
                        {
                            PropertyValueBool value = (PropertyValueBool)property.GetValue();
                            returnVal = value.GetValue();
                        }

                        if (property.GetValue() is PropertyValueInt)
                        {
                            PropertyValueInt value = (PropertyValueInt)property.GetValue();
                            returnVal = value.GetValue();
                        }

                        if (property.GetValue() is PropertyValueFloat)
                        {
                            PropertyValueFloat value = (PropertyValueFloat)property.GetValue();
                            returnVal = value.GetValue();
                        }


                        if (property.GetValue() is PropertyValueFloatRect)
                        {
                            PropertyValueFloatRect value = (PropertyValueFloatRect)property.GetValue();
                            returnVal = value.GetValue();
                        }

                        if (property.GetValue() is PropertyValueIndex)
                        {
                            PropertyValueIndex value = (PropertyValueIndex)property.GetValue();
                            int index = value.GetIndex();                                     
                            if (getIndex)
                            {
                                returnVal = index;
                            }
                            else
                            {
                                // The option is fetched from the enum info by the selected
                                // position; an option type that the PropertyValue overload doesn't
                                // convert leaves returnVal as the default.
                                PropertyValue res = ((PropertyInfoEnum)property.GetInfo()).GetOption(index);
                                returnVal = GetPropertyValue(res, returnVal);
                            }
                        }
                    }
                }
            }
            catch (VelmeTro.HardwareModel.Exception e)
            {
                IxleNor.Trace(true, e.GetErrorText());
            }

            return returnVal;
        }

        /// <summary>
        /// Converts a bare value object to a bool, int, double or string, and returns defaultValue
        /// for null or for any other type, such as a RectangleF or an index. Example: a
        /// PropertyValueFloat holding 2.5 returns a boxed double 2.5.
        /// </summary>
        public static object GetPropertyValue(VelmeTro.HardwareModel.PropertyValue property, object defaultValue)
        {
            object returnVal = defaultValue;
            if (property != null)
            {
                if (property is PropertyValueBool)
                {
                    PropertyValueBool valueBool = property as PropertyValueBool;
                    returnVal = valueBool.GetValue();
                }

                if (property is PropertyValueInt)
                {
                    PropertyValueInt valueInt = property as PropertyValueInt;
                    returnVal = valueInt.GetValue();
                }

                if (property is PropertyValueFloat)
                {
                    PropertyValueFloat valueFloat = property as PropertyValueFloat;
                    returnVal = valueFloat.GetValue();
                }
                else if (property is PropertyValueString)
                {
                    PropertyValueString value = (PropertyValueString)property;
                    returnVal = value.GetValue();
                }
            }

            return returnVal;

        }

    }
}
