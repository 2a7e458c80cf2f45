/*
 * Exposes simulator properties, values and info objects through wrapper classes that hold native
 * pointers, along with event sources, autofocus setup and a simple properties window. Properties
 * hands out Property wrappers. A Property's GetValue yields a PropertyValue subclass chosen by the
 * value's kind, and GetInfo yields a PropertyInfo subclass chosen by the info kind. The typed
 * getters and setters read and write the property's SimValue. EventSource stays hooked to the
 * unit's Changed event only while its handler table is non-empty.
 */
using System;
using System.Collections;
using System.Drawing;
using HardwareSim;
using ahm;

namespace VelmeTro.HardwareModel
{
	public partial class Properties
	{
		internal SimProperties Sim { get { unsafe { return Native.Obj<SimProperties>(m_pnogcProperties); } } }
		/// <summary>
		/// A null simulator list becomes a null wrapper. PropertyValueProperties.GetProperties
		/// relies on this.
		/// </summary>
		internal static unsafe Properties Wrap(SimProperties p) { return p == null ? null : new Properties(Native.Ptr<ahm.Properties>(p)); }

		public int NumProperties() { return Sim.List.Count; }
		/// <summary>
		/// Indexes Sim.List directly and builds a fresh wrapper on each call, so two calls return
		/// different objects over the same property.
		/// </summary>
		public unsafe Property GetProperty(int index) { return new Property(Native.Ptr<ahm.Property>(Sim.List[index])); }
		/// <summary>Null when there is no property of that id.</summary>
		public unsafe Property FindProperty(int id)
		{
			SimProperty p = Sim.Find(id);
			return p == null ? null : new Property(Native.Ptr<ahm.Property>(p));
		}
		/// <summary>
		/// Does the same lookup after casting the enum to its integer id.
		/// </summary>
		public Property FindProperty(PID id) { return FindProperty((int)id); }
	}

	public partial class Property
	{
		SimProperty Sim { get { unsafe { return Native.Obj<SimProperty>(m_pnogcProperty); } } }
		public int GetId() { return Sim.Id; }
		/// <summary>The live value: setting it sets the property.</summary>
		public unsafe PropertyValue GetValue()
		{
			// Wraps again when there is no cached wrapper or when the cached one no longer wraps
			// the property's current SimValue. Repeated calls therefore return the same object
			// until Sim.Value is replaced.
			if (m_pPropertyValue == null || !m_pPropertyValue.__IsWrapped(Native.Ptr<ahm.PropertyValue>(Sim.Value)))
			{
				m_pPropertyValue = PropertyValue.__WrapFactory(Native.Ptr<ahm.PropertyValue>(Sim.Value));
			}
			return m_pPropertyValue;
		}
		public unsafe PropertyInfo GetInfo()
		{
			// Unlike GetValue, the info wrapper is built once and kept. It wraps the SimProperty
			// itself, whose InfoKind fixes the class.
			if (m_pPropertyInfo == null)
			{
				m_pPropertyInfo = PropertyInfo.__WrapFactory(Native.Ptr<ahm.PropertyInfo>(Sim));
			}
			return m_pPropertyInfo;
		}
	}

	public partial class PropertyValue
	{
		internal SimValue Sim { get { unsafe { return Native.Obj<SimValue>(m_pPropertyValue.__wrapped()); } } }

		internal unsafe Int32 __wrapped()
		{
			return (Int32)(long)m_pPropertyValue.__wrapped();
		}
		/// <summary>The wrapper class of the value's kind (callers test the exact type).</summary>
		internal static unsafe PropertyValue __WrapFactory(ahm.PropertyValue* pnogcPropertyValue, bool flagClone)
		{
			// Chooses the wrapper class by SimKind. Any kind not listed falls to
			// PropertyValueFloatRect. flagClone is passed to each wrapper unchanged.
			switch (Native.Obj<SimValue>(pnogcPropertyValue).Kind)
			{
				case SimKind.Int: return new PropertyValueInt((ahm.PropertyValueInt*)pnogcPropertyValue, flagClone);
				case SimKind.Float: return new PropertyValueFloat((ahm.PropertyValueFloat*)pnogcPropertyValue, flagClone);
				case SimKind.Bool: return new PropertyValueBool((ahm.PropertyValueBool*)pnogcPropertyValue, flagClone);
				case SimKind.String: return new PropertyValueString((ahm.PropertyValueString*)pnogcPropertyValue, flagClone);
				case SimKind.Index: return new PropertyValueIndex((ahm.PropertyValueIndex*)pnogcPropertyValue, flagClone);
				case SimKind.Array: return new PropertyValueArray((ahm.PropertyValueArray*)pnogcPropertyValue, flagClone);
				case SimKind.Properties: return new PropertyValueProperties((ahm.PropertyValueProperties*)pnogcPropertyValue, flagClone);
				default: return new PropertyValueFloatRect((ahm.PropertyValueFloatRect*)pnogcPropertyValue, flagClone);
			}
		}
	}

	public partial class PropertyValueString
	{
		public string GetValue() { return (string)Sim.V; }
		public void SetValue(string value) { Sim.Set(value); }
	}
	public partial class PropertyValueInt
	{
		/// <summary>
		/// Convert.ToInt32 accepts any convertible stored number. For example, a boxed double 2.6
		/// becomes 3, where a plain unboxing cast would throw.
		/// </summary>
		public int GetValue() { return Convert.ToInt32(Sim.V); }
		public void SetValue(int value) { Sim.Set(value); }
	}
	public partial class PropertyValueFloat
	{
		public double GetValue() { return Convert.ToDouble(Sim.V); }
		public void SetValue(double value) { Sim.Set(value); }
	}
	public partial class PropertyValueBool
	{
		/// <summary>
		/// This is a direct unboxing cast, so a stored value that is not a bool throws
		/// InvalidCastException.
		/// </summary>
		public bool GetValue() { return (bool)Sim.V; }
		public void SetValue(bool value) { Sim.Set(value); }
	}
	public partial class PropertyValueIndex
	{
		/// <summary>
		/// This is an unboxing cast, so the stored value must be a boxed int.
		/// </summary>
		public int GetIndex() { return (int)Sim.V; }
		public void SetIndex(int index) { Sim.Set(index); }
	}
	public partial class PropertyValueFloatRect
	{
		public RectangleF GetValue() { return (RectangleF)Sim.V; }
		public void SetValue(RectangleF value) { Sim.Set(value); }
	}
	public partial class PropertyValueArray
	{
		System.Collections.Generic.List<SimValue> Items { get { return (System.Collections.Generic.List<SimValue>)Sim.V; } }
		public int NumValues() { return Items.Count; }
		public int MinIndex() { return 0; }
		/// <summary>
		/// Indices run from 0 to Count-1. An empty array gives MaxIndex -1, which is below
		/// MinIndex.
		/// </summary>
		public int MaxIndex() { return Items.Count - 1; }
		/// <summary>
		/// Each element is wrapped through the factory according to its own SimKind.
		/// </summary>
		public unsafe PropertyValue GetValue(int index) { return __WrapFactory(Native.Ptr<ahm.PropertyValue>(Items[index])); }
	}
	public partial class PropertyValueProperties
	{
		/// <summary>
		/// A value holding no list yields null through Properties.Wrap.
		/// </summary>
		public Properties GetProperties() { return Properties.Wrap((SimProperties)Sim.V); }
	}

	internal partial class WrappedPropertyValueClone
	{
		/// <summary>A copy of the value that no longer follows the property.</summary>
		static unsafe cm.PropertyValue* clone(ahm.PropertyValue* pnogcPropertyValue, int flags)
		{
			SimValue v = Native.Obj<SimValue>(pnogcPropertyValue);
			// Builds a new SimValue with the same kind and V, so the result is a separate object
			// from the property's live value.
			return Native.Ptr<cm.PropertyValue>(new SimValue(v.Kind, v.V));
		}
		public unsafe ahm.PropertyValue* __wrapped() { return (ahm.PropertyValue*)m_pnogcPropertyValueClone; }
	}

	public partial class PathPropertyValue
	{
		public partial class Item
		{
			internal unsafe Item(ahm.PathItemPropertyValue* pnogcItem) { }
		}
	}

	public partial class PropertyInfo
	{
		internal SimProperty Sim { get { unsafe { return Native.Obj<SimProperty>(m_pnogcPropertyInfo); } } }

		/// <summary>The info class of the property's kind: range, enumeration, rectangle or plain.</summary>
		internal static unsafe PropertyInfo __WrapFactory(ahm.PropertyInfo* p)
		{
			// Any InfoKind other than 1, 2 or 3, including 0, gives the base PropertyInfo, which
			// offers only access rights and the default value.
			switch (Native.Obj<SimProperty>(p).InfoKind)
			{
				case 1: return new PropertyInfoRange((ahm.PropertyInfoRange*)p);
				case 2: return new PropertyInfoEnum((ahm.PropertyInfoEnum*)p);
				case 3: return new PropertyInfoRect((ahm.PropertyInfoRect*)p);
				default: return new PropertyInfo(p);
			}
		}
		/// <summary>One of Property.EAccessRights.</summary>
		public int GetAccessRights() { return Sim.Access; }
		public unsafe PropertyValue GetDefaultValue() { return PropertyValue.__WrapFactoryClone(Native.Ptr<ahm.PropertyValue>(Sim.Default)); }
	}

	public partial class PropertyInfoRange
	{
		public unsafe PropertyValue MinValue() { return PropertyValue.__WrapFactoryClone(Native.Ptr<ahm.PropertyValue>(Sim.Min)); }
		public unsafe PropertyValue MaxValue() { return PropertyValue.__WrapFactoryClone(Native.Ptr<ahm.PropertyValue>(Sim.Max)); }
	}

	public partial class PropertyInfoEnum
	{
		public int NumOptions() { return Sim.Options.Count; }
		public unsafe PropertyValue GetOption(int index) { return PropertyValue.__WrapFactoryClone(Native.Ptr<ahm.PropertyValue>(Sim.Options[index])); }
		/// <summary>For an index value the option is the index; otherwise the option equal to the value.</summary>
		public int GetCurrentOption() { return Sim.Value.Kind == SimKind.Index ? (int)Sim.Value.V : Sim.CurrentOption(); }
		public void SetCurrentOption(int index)
		{
			// For an index value, the option index itself is stored. Otherwise the chosen option's
			// V is copied in; for example, options [10, 20, 40] with index 2 store 40. Only the
			// non-index path reads Options, so only that path can throw on a bad index.
			Sim.Value.Set(Sim.Value.Kind == SimKind.Index ? (object)index : Sim.Options[index].V);
		}
	}

	public partial class EventSource
	{
		internal unsafe EventSource(ahm.EventSource* pnogcEventSource)
		{
			m_pnogcEventSource = pnogcEventSource;
			m_pHashtableEventHandlers = new Hashtable();
		}

		SimUnit Sim { get { unsafe { return Native.Obj<SimUnit>(m_pnogcEventSource); } } }

		/// <summary>The unit's value changes reach the handlers registered here.</summary>
		private void Subscribe2(object pEventHandler)
		{
			RegisterEventHandler(pEventHandler);
			// The count is tested after registering, so Dispatch is hooked onto Sim.Changed only
			// when the table holds exactly one handler. Later handlers share that single hook.
			if (m_pHashtableEventHandlers.Count == 1)
			{
				Sim.Changed += Dispatch;
			}
		}
		private void UnSubscribe2(object pEventHandler)
		{
			UnregisterEventHandler(pEventHandler);
			// Unhooks once the table is empty, so the simulator stops calling Dispatch while
			// nobody listens.
			if (m_pHashtableEventHandlers.Count == 0)
			{
				Sim.Changed -= Dispatch;
			}
		}
		void Dispatch(SimUnit unit, int iid, int value)
		{
			// Wraps the simulator unit as a Unit and forwards the interface id and value to the
			// registered handlers.
			raise_OnValueChangedEvent(Unit.Wrap(unit), iid, value);
		}
		public void Dispose()
		{
			// Unhooks only when handlers remain, matching the hook made for the first handler. It
			// then clears the table and drops all three event delegates.
			if (m_pHashtableEventHandlers.Count > 0)
			{
				Sim.Changed -= Dispatch;
			}
			m_pHashtableEventHandlers.Clear();
			m_pValueChangedEvent = null;
			m_pPropertyChangedEvent = null;
			m_pValueChangedStringEvent = null;
		}
	}

	public partial class Autofocus
	{
		/// <summary>mode: EAutofocusMode flags (1 scans the whole Z range, otherwise near the current plane).</summary>
		public void RunAutofocus(int mode) { unsafe { Native.Obj<SimAutofocus>(m_pnogcAutofocus).Run(mode); } }
	}

	public partial class DCAutofocusInit
	{
		SimAutofocus Sim { get { unsafe { return Native.Obj<SimAutofocus>(m_pnogcDCAutofocusInit); } } }
		/// <summary>
		/// Stores the Unit's simulator object; a null unit clears it.
		/// </summary>
		public void SetMicroscope(Unit pMicroscope) { Sim.Microscope = pMicroscope == null ? null : pMicroscope.Sim; }
		public void SetParametersFileName(string pStrFileName) { Sim.ParametersFile = pStrFileName; }
		public void SetImageSource(Unit pImageSource)
		{
			SimInterface i;
			// Takes the camera behind the unit's interface keyed 8192. A null source, or a unit
			// without that interface, sets no camera.
			Sim.Camera = pImageSource != null && pImageSource.Sim.Ifs.TryGetValue(8192, out i) ? (SimCamera)i.Target : null;
		}
	}

	public partial class PropertiesUI
	{
		System.Windows.Forms.IWin32Window m_pParentWindow;
		public void SetParentWindow(System.Windows.Forms.IWin32Window pParent) { m_pParentWindow = pParent; }
		/// <summary>Shows the unit's properties in a property grid.</summary>
		public void Show()
		{
			unsafe
			{
				// The pointer held by this UI object resolves to a SimCamera, whose unit name
				// becomes the form title.
				SimCamera cam = Native.Obj<SimCamera>(m_pnogcPropertiesUI);
				System.Windows.Forms.Form f = new System.Windows.Forms.Form { Text = cam.Unit.Name, Width = 360, Height = 420 };
				System.Windows.Forms.ListBox list = new System.Windows.Forms.ListBox { Dock = System.Windows.Forms.DockStyle.Fill };
				// Adds one line per property in the form "id: value". The list is a snapshot and
				// does not follow later changes.
				foreach (SimProperty p in cam.Props.List) list.Items.Add(p.Id + ": " + p.Value.V);
				f.Controls.Add(list);
				// Shows the form modeless, owned by the window given to SetParentWindow, or
				// unowned when none was set.
				f.Show(m_pParentWindow);
			}
		}
	}
}
