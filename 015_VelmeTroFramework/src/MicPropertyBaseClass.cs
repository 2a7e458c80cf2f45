/*
 * Wraps one hardware-model Property and caches its current value in a typed field, chosen from the
 * runtime type of the property's value. The constructor reads the info text and the value once
 * through ReadInitialSettings. Nested property sets become child MicPropertyBaseClass objects in a
 * ComponentPropertyIndexer, and arrays are flattened into an ArrayList. Callers read the cached
 * fields and write through the typed setters, which push the value to hardware before updating the
 * cache. Update re-reads values, and hardware exceptions are traced and swallowed rather than
 * thrown.
 */
using System;
using System.Collections;
using VelmeTro.HardwareModel;
using VelmeTro.Framework.Diagnostics;

namespace VelmeTro.Framework
{
	public class MicPropertyBaseClass
	{
		#region trace switcher
		protected System.Diagnostics.TraceSwitch theTraceSwitcher;
		#endregion

		#region protected members
		protected Property _theProperty;
		protected PropertyValue _thePropertyValue;
		protected PROPTYPEID _thePropTypeID;
		protected string     _PropValueString;
		/// <summary>
		/// -1 is what ValueInt returns until an int value is read, and for every property whose
		/// value is not an int.
		/// </summary>
		protected int		 _PropValueInt = -1;
		protected double     _PropValueDouble;
		protected bool		 _PropValueBool;
		/// <summary>
		/// Filled only for array-valued properties: it holds raw scalars, ArrayLists for nested
		/// arrays, and ComponentPropertyIndexers for property sets.
		/// </summary>
		protected ArrayList	 _PropValueArrayList = new ArrayList();
		protected string     _sPropertyInfo = "";
		/// <summary>
		/// Filled only when the value itself is a property set; HasSubProperties reports whether it
		/// holds any entry.
		/// </summary>
		protected ComponentPropertyIndexer _theSubPropertyCollection = new ComponentPropertyIndexer();
		#endregion
		
		#region constructor
		public MicPropertyBaseClass(Property theProperty)
		{
			// Each instance creates its own switch; the entry and exit trace calls below receive
			// its TraceVerbose flag.
			theTraceSwitcher = new System.Diagnostics.TraceSwitch("MicPropertyBaseClass", "The Alrinor 'MicPropertyBaseClass' Tracer");

			IxleNor.Enter(theTraceSwitcher.TraceVerbose,  "MicPropertyBaseClass.MicPropertyBaseClass()", new object[]{}); IxleNor.Trace(theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Models/HWModelWrp/MicPropertyBaseClass.cs 10    27/04/04 11:10 jdoe $", new object[]{});
			_theProperty = theProperty;
			// With a null property nothing is read: ID is -1, Name and Info are empty, and Type
			// keeps its enum default.
			if (_theProperty != null)
			{
				ReadInitialSettings();
			}
			IxleNor.Leave(theTraceSwitcher.TraceVerbose,  "MicPropertyBaseClass.MicPropertyBaseClass()", new object[]{});
		}

		#endregion

		#region accessors for info
		public int ID
		{
			get
			{
				if (_theProperty != null)
				{
					return _theProperty.GetId();
				}
				else
				{
					return -1;
				}
			}
		}

		public string Name
		{
			get
			{
				string sName = "";
				if (_theProperty != null)
				{
					// Converts the ID to its MICPROPID name; an ID with no matching enum member
					// yields its number as text, as Enum.ToString does.
					sName = ((MICPROPID)this.ID).ToString();
				}
				return sName;
			}
		}

		public string Info
		{
			get
			{
				return _sPropertyInfo;
			}
		}

		/// <summary>
		/// Set only in ReadInitialSettings; an unrecognized value type, or a property set whose
		/// GetProperties returns null, leaves the enum default.
		/// </summary>
		public PROPTYPEID Type
		{
			get
			{
				return _thePropTypeID;
			}
		}

		public bool HasSubProperties
		{
			get
			{
				if (_theSubPropertyCollection.Count > 0)
					return true;

				return false;
			}
		}

		#endregion
		#region accessors for property values
		public string ValueString
		{
			get
			{
				return _PropValueString;
			}
			// The cache changes only after SetValue returns, so a hardware exception leaves the
			// old cached value and is traced, not rethrown. The value must be a
			// PropertyValueString, or the cast throws an exception that this catch does not
			// handle.
			set
			{
				try
				{
					((PropertyValueString)_thePropertyValue).SetValue(value);
					this._PropValueString = value;
				}
				catch (VelmeTro.HardwareModel.Exception hwMicException)
				{
					IxleNor.Trace(true, "Exception Message: {0};\n Source: {1};\n StackTrace: {2}",                     
						hwMicException.GetErrorText(),                     
						hwMicException.Source,                     
						hwMicException.StackTrace           );
				}            				
			}
		}

		public int ValueInt
		{
			get
			{
				return _PropValueInt;
			}
			// Same order as ValueString: write to hardware first, then cache on success; requires
			// a PropertyValueInt.
			set
			{
				try
				{
					((PropertyValueInt)_thePropertyValue).SetValue(value);
					this._PropValueInt = value;
				}
				catch (VelmeTro.HardwareModel.Exception hwMicException)
				{
                    IxleNor.Trace(true, "Exception Message: {0};\n Source: {1};\n StackTrace: {2}",                     
                        hwMicException.GetErrorText(),                     
                        hwMicException.Source,                     
                        hwMicException.StackTrace           );
				}            
			}
		}

		public double ValueDouble
		{
			get
			{
				return _PropValueDouble;
			}
			// Requires a PropertyValueFloat; the double is handed on to SetValue and cached only
			// if that call returns normally.
			set
			{
				try
				{
					((PropertyValueFloat)_thePropertyValue).SetValue(value);
					this._PropValueDouble = value;
				}
				catch (VelmeTro.HardwareModel.Exception hwMicException)
				{
                    IxleNor.Trace(true, "Exception Message: {0};\n Source: {1};\n StackTrace: {2}",                     
                        hwMicException.GetErrorText(),                     
                        hwMicException.Source,                     
                        hwMicException.StackTrace           );
				}            
			}
		}
		
		public bool ValueBool
		{
			get
			{
				return _PropValueBool;
			}
			// Requires a PropertyValueBool; as with the other setters, a failure keeps the old
			// cached value.
			set
			{
				try
				{
					((PropertyValueBool)_thePropertyValue).SetValue(value);
					this._PropValueBool = value;
				}
				catch (VelmeTro.HardwareModel.Exception hwMicException)
				{
                    IxleNor.Trace(true, "Exception Message: {0};\n Source: {1};\n StackTrace: {2}",                     
                        hwMicException.GetErrorText(),                     
                        hwMicException.Source,                     
                        hwMicException.StackTrace           );
				}            
			}
		}

		/// <summary>
		/// Returns the list object itself, so changes made by callers alter this object's cache.
		/// </summary>
		public ArrayList ValueArrayList
		{
			get
			{
				return _PropValueArrayList;
			}
		}

		public PropertyValue ValueNative
		{
			get
			{
				return _thePropertyValue;
			}
        }

        public ComponentPropertyIndexer theProperties
        {
            get 
            {
                return _theSubPropertyCollection;
            }
        }
        #endregion

		#region functions
		/// <summary>
		/// Re-reads only the cached value that matches Type; it does not re-detect the type or
		/// rebuild the array or sub-property structure built at construction.
		/// </summary>
		public void Update()
		{
			int idx = 0;
			int iMax = 0;
			try
			{
				switch (this.Type)
				{
					case PROPTYPEID.PROP_TYPE_STRING:
						if (_thePropertyValue != null)
						{
							_PropValueString = ((PropertyValueString)_thePropertyValue).GetValue();
						}						
					break;
					case PROPTYPEID.PROP_TYPE_INT:
						if (_thePropertyValue != null)
						{
							_PropValueInt = ((PropertyValueInt)_thePropertyValue).GetValue();
						}						
					break;
					case PROPTYPEID.PROP_TYPE_BOOL:
						if (_thePropertyValue != null)
						{
							_PropValueBool = ((PropertyValueBool)_thePropertyValue).GetValue();
						}						
					break;
					case PROPTYPEID.PROP_TYPE_FLOAT:
						if (_thePropertyValue != null)
						{
							_PropValueDouble = (double)((PropertyValueFloat)_thePropertyValue).GetValue();
						}						
					break;
					// Recurses: the sub-collection calls Update on each child property, which may
					// descend further.
					case PROPTYPEID.PROP_TYPE_PROPERTIES:
						if (theProperties != null)
						{
							theProperties.Update();
						}
					break;
					// Only elements whose exact runtime type is MicPropertyBaseClass or
					// ComponentPropertyIndexer are refreshed. Raw scalars and nested ArrayLists
					// keep the values captured at construction, while property sets, stored as
					// ComponentPropertyIndexer, are re-read.
					case PROPTYPEID.PROP_TYPE_ARRAY:						
						iMax = _PropValueArrayList.Count;						
						for (idx = 0; idx < iMax; idx++)
						{
							if (_PropValueArrayList[idx].GetType() == typeof(MicPropertyBaseClass))
							{
								((MicPropertyBaseClass)_PropValueArrayList[idx]).Update();
							}
							else if (_PropValueArrayList[idx].GetType() == typeof(ComponentPropertyIndexer))
							{
								((ComponentPropertyIndexer)_PropValueArrayList[idx]).Update();
							}
						}
					break;
					default:
					break;
				}
			}            
			catch (VelmeTro.HardwareModel.Exception hwMicException)            
			{                
				IxleNor.Trace(true, "Exception Message: {0};\n Source: {1};\n StackTrace: {2}",                    
					hwMicException.GetErrorText(),                    
					hwMicException.Source,                    
					hwMicException.StackTrace      );
			}            
			catch (System.Exception exc)            
			{                
				// Catching System.Exception as well means no exception leaves Update; callers get
				// no sign of failure beyond the trace.
				IxleNor.Trace(true, "Exception Message: {0};\n Source: {1};\n StackTrace: {2}",                    
					exc.Message,                    
					exc.Source,                    
					exc.StackTrace       );
			}           
		}

		/// <summary>
		/// Called only from the constructor with a non-null property. Reads the info text first,
		/// then the value, and picks a branch by exact runtime type, so a subclass of one of these
		/// value types matches no branch.
		/// </summary>
		protected void ReadInitialSettings()
		{
			try
			{
				_sPropertyInfo = BuildInfoString(_theProperty.GetInfo());
				_thePropertyValue = _theProperty.GetValue();
				if (_thePropertyValue != null)
				{
					if (_thePropertyValue.GetType() == typeof(PropertyValueString))
					{
						_thePropTypeID = PROPTYPEID.PROP_TYPE_STRING;
						_PropValueString = ((PropertyValueString)_thePropertyValue).GetValue();					
					}
					else if (_thePropertyValue.GetType() == typeof(PropertyValueInt))
					{
						_thePropTypeID = PROPTYPEID.PROP_TYPE_INT;
						_PropValueInt = ((PropertyValueInt)_thePropertyValue).GetValue();					
					}
					else if (_thePropertyValue.GetType() == typeof(PropertyValueFloat))
					{
						_thePropTypeID = PROPTYPEID.PROP_TYPE_FLOAT;
						_PropValueDouble = (double)((PropertyValueFloat)_thePropertyValue).GetValue();					
					}
					else if (_thePropertyValue.GetType() == typeof(PropertyValueBool))
					{
						_thePropTypeID = PROPTYPEID.PROP_TYPE_BOOL;
						_PropValueBool = ((PropertyValueBool)_thePropertyValue).GetValue();					
					}
					else if (_thePropertyValue.GetType() == typeof(PropertyValueArray))
					{
						// Indices run from MinIndex to MaxIndex inclusive; e.g. MinIndex 1 and
						// MaxIndex 3 read three items, appended in order at list positions 0 to 2.
						int idx	= 0;
						int iMin = 0;
						int iMax = 0;
						_thePropTypeID = PROPTYPEID.PROP_TYPE_ARRAY;
						iMin = ((PropertyValueArray)_thePropertyValue).MinIndex();
						iMax = ((PropertyValueArray)_thePropertyValue).MaxIndex();
						for (idx = iMin; idx <= iMax; idx++)
						{
							PropertyValue itemValue = ((PropertyValueArray)_thePropertyValue).GetValue(idx);
							// These are separate ifs, but an item has one exact type, so at most
							// one branch adds it. An item of any other type is dropped, so list
							// positions need not match array indices.
							if (itemValue.GetType() == typeof(PropertyValueString))
							{
								_PropValueArrayList.Add(((PropertyValueString)itemValue).GetValue());
							}
							if (itemValue.GetType() == typeof(PropertyValueInt))
							{
								_PropValueArrayList.Add(((PropertyValueInt)itemValue).GetValue());
							}
							if (itemValue.GetType() == typeof(PropertyValueFloat))
							{
								_PropValueArrayList.Add(((PropertyValueFloat)itemValue).GetValue());
							}
							if (itemValue.GetType() == typeof(PropertyValueBool))
							{
								_PropValueArrayList.Add(((PropertyValueBool)itemValue).GetValue());
							}
							// A nested array is flattened one level into its own ArrayList of
							// scalars; arrays or property sets inside it are skipped.
							if (itemValue.GetType() == typeof(PropertyValueArray))
							{
								int anotherIdx	= 0;
								int anotherMin = 0;
								int anotherMax = 0;
								anotherMin = ((PropertyValueArray)itemValue).MinIndex();
								anotherMax = ((PropertyValueArray)itemValue).MaxIndex();
								System.Collections.ArrayList theList = new ArrayList();
								for (anotherIdx = anotherMin; anotherIdx <= anotherMax; anotherIdx++)
								{
									PropertyValue anotherItemValue = ((PropertyValueArray)itemValue).GetValue(anotherIdx);
									if (anotherItemValue.GetType() == typeof(PropertyValueString))
									{
										theList.Add(((PropertyValueString)anotherItemValue).GetValue());
									}
									if (anotherItemValue.GetType() == typeof(PropertyValueInt))
									{
										theList.Add(((PropertyValueInt)anotherItemValue).GetValue());
									}
									if (anotherItemValue.GetType() == typeof(PropertyValueFloat))
									{
										theList.Add(((PropertyValueFloat)anotherItemValue).GetValue());
									}
									if (anotherItemValue.GetType() == typeof(PropertyValueBool))
									{
										theList.Add(((PropertyValueBool)anotherItemValue).GetValue());
									}
								}
								_PropValueArrayList.Add(theList);
							}
							// Each element property becomes a MicPropertyBaseClass keyed by its ID
							// in a new ComponentPropertyIndexer; if GetProperties returns null,
							// the element is dropped entirely.
							if (itemValue.GetType() == typeof(PropertyValueProperties))
							{
								Properties props = ((PropertyValueProperties)itemValue).GetProperties();
								ComponentPropertyIndexer pbc = new ComponentPropertyIndexer();
								if (props != null)
								{
									int iCount = props.NumProperties();
									for (int idxInner = 0; idxInner < iCount; idxInner++)
									{
										Property prop = props.GetProperty(idxInner);
										if (prop != null)
										{
											MicPropertyBaseClass theProp = new MicPropertyBaseClass(prop);
											pbc.Add(theProp.ID, theProp);
										}
									}
									_PropValueArrayList.Add(pbc);
								}
							}
						}
					}
					else if (_thePropertyValue.GetType() == typeof(PropertyValueProperties))
					{
						// Builds child wrappers recursively through the constructor, keyed by
						// GetId, so nested sets of any depth are read at construction.
						Properties props = ((PropertyValueProperties)_thePropertyValue).GetProperties();
						if (props != null)
						{
							_thePropTypeID = PROPTYPEID.PROP_TYPE_PROPERTIES;
							int	iCount = props.NumProperties();
							for (int idx = 0; idx < iCount; idx++)
							{
								Property prop = props.GetProperty(idx);
								if (prop != null)
								{
									MicPropertyBaseClass theProp = new MicPropertyBaseClass(prop);
									if (theProp != null)
									{
										_theSubPropertyCollection.Add(prop.GetId(), theProp);
									}
								}
							}
						}
					}
				}
			}
			catch (VelmeTro.HardwareModel.Exception my_ex)
			{
				// A hardware exception ends reading at that point: fields already set keep their
				// values and the rest stay at their defaults.
				IxleNor.Trace(true, "Unit: {0}; Message: {1}; Source: {2}; StackTrace: {3}",                     
					this.Name,                    
					my_ex.GetErrorText(),                    
					my_ex.Source,                    
					my_ex.StackTrace);
			}
		}

		/// <summary>
		/// Formats the info by its exact runtime type, and a null info gives "NO INFO"; e.g. a
		/// range of 0 to 100 gives "INFO-RANGE: min:0 max: 100".
		/// </summary>
		protected string BuildInfoString(PropertyInfo info)
		{
			string sInfo = "NO INFO" ;
			if (info != null)
			{
				try
				{
					if (info.GetType() == typeof(PropertyInfoRange))
					{
						PropertyInfoRange infoRange = (PropertyInfoRange)info;
						sInfo = "INFO-RANGE: min:" + Unitizer_ToString(infoRange.MinValue()) + " max: " + Unitizer_ToString(infoRange.MaxValue());
					}
					else if (info.GetType() == typeof(PropertyInfoEnum))
					{
						PropertyInfoEnum infoEnum = (PropertyInfoEnum)info;
						int iNoOptions = infoEnum.NumOptions();
						// Options are numbered by position and separated by commas; e.g. two
						// options a and b give "INFO-ENUM:[0] a, [1] b".
						sInfo = "INFO-ENUM:" ;
						for (int i = 0; i < iNoOptions; i++)
						{
							if (i > 0)
							{
								sInfo += ", ";
							}
							sInfo += "[" + i + "] " + Unitizer_ToString(infoEnum.GetOption(i));
						}
					}
					else if (info.GetType() == typeof(PropertyInfoRect))
					{
						PropertyInfoRect infoRect = (PropertyInfoRect)info;
						sInfo = "INFO-RECT:";
					}
					else if (info.GetType() == typeof(PropertyInfo))
					{
						sInfo = "BASE INFO: ";
						sInfo += " " + Unitizer_GetAccessRightsString((Property.EAccessRights)info.GetAccessRights());
						sInfo += " default: " + Unitizer_ToString(info.GetDefaultValue());
					}
					else
					{
						sInfo = "undefined info type: " + info.GetType();
					}
				}
				catch (VelmeTro.HardwareModel.Exception my_ex)
				{
					// On a hardware exception the text built so far is returned. It is still "NO
					// INFO" if MinValue or MaxValue throws, since the range string is assigned in
					// one step, or a partly built enum list.
					IxleNor.Trace(true, "Unit: {0}; Message: {1}; Source: {2}; StackTrace: {3}",                     
						this.Name,                    
						my_ex.GetErrorText(),                    
						my_ex.Source,                    
						my_ex.StackTrace     );
				}
			}

			return sInfo;
		}

		/// <summary>
		/// Returns "" for null or for value types other than the four scalars, such as arrays.
		/// Numbers use their default ToString, which follows the current culture, and a failed read
		/// returns "Exception: " followed by the error text.
		/// </summary>
		protected string Unitizer_ToString(PropertyValue propertyValue)
		{
			string sRetVal = "";
			if (propertyValue != null)
			{
				try
				{
					if (propertyValue.GetType() == typeof(PropertyValueString))
					{
						sRetVal = ((PropertyValueString)propertyValue).GetValue();
					}
					else if (propertyValue.GetType() == typeof(PropertyValueInt))
					{
						sRetVal = ((PropertyValueInt)propertyValue).GetValue().ToString();
					}
					else if (propertyValue.GetType() == typeof(PropertyValueFloat))
					{
						sRetVal = ((PropertyValueFloat)propertyValue).GetValue().ToString();
					}
					else if (propertyValue.GetType() == typeof(PropertyValueBool))
					{
						sRetVal = ((PropertyValueBool)propertyValue).GetValue().ToString();
					}
				}
				catch (VelmeTro.HardwareModel.Exception hwMicException)
				{
					sRetVal = "Exception: " + hwMicException.GetErrorText();
				}
			}
			return sRetVal;
		}

		/// <summary>
		/// Maps the three known access rights to R, W and RW; any other value gives "UNDEF".
		/// </summary>
		protected string Unitizer_GetAccessRightsString(Property.EAccessRights rights)
		{
			string sRetVal = "UNDEF";

			switch (rights)
			{
				case Property.EAccessRights.PROP_ACCESS_RIGHT_READ:
					sRetVal = "R";
				break;
				case Property.EAccessRights.PROP_ACCESS_RIGHT_WRITE:
					sRetVal = "W";
				break;
				case Property.EAccessRights.PROP_ACCESS_RIGHT_READ_WRITE:
					sRetVal = "RW";
				break;
				default:
				break;
			}

			return sRetVal;
		}
		#endregion
	}
}
