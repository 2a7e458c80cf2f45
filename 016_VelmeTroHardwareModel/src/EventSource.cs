/*
 * Lets managed code subscribe handlers for three kinds of notifications: integer value changes,
 * property changes and string value changes. Each registered handler is recorded in a hashtable,
 * which rejects duplicates and unknown removals with an exception. The handler is then added to,
 * or removed from, the private event that matches its exact delegate type. The raise_ methods
 * invoke the combined handlers of one event.
 */
namespace VelmeTro.HardwareModel
{
	using global::System;
	using global::System.Collections;
	using global::System.Runtime.CompilerServices;
	using global::System.Runtime.InteropServices;
	using ahm;

	public partial class EventSource : IDisposable
	{
		/// <summary>
		/// Static, so one cache serves every instance; it starts out null.
		/// </summary>
		internal static DelegatesCache theDelegatesCache = null;

		private unsafe EventDispatchingSink* m_pnogcEventSink;

		private unsafe ahm.EventSource* m_pnogcEventSource;

		/// <summary>
		/// Maps each registered handler to an int; RegisterEventHandler stores 1, and
		/// FindEventHandler returns the stored value or -1.
		/// </summary>
		private Hashtable m_pHashtableEventHandlers;

		private ValueChangedEventHandler m_pValueChangedEvent;

		private PropertyChangedEventHandler m_pPropertyChangedEvent;

		private ValueChangedStringEventHandler m_pValueChangedStringEvent;

		private int m_delegateId;

		private event ValueChangedEventHandler OnValueChangedEvent
		{
			// Synchronized locks on the instance, so concurrent add and remove calls cannot lose a
			// handler while the delegate is recombined.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_pValueChangedEvent = (ValueChangedEventHandler)Delegate.Combine(m_pValueChangedEvent, value);
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_pValueChangedEvent = (ValueChangedEventHandler)Delegate.Remove(m_pValueChangedEvent, value);
			}
		}

		[SpecialName]
		private void raise_OnValueChangedEvent(Unit pSenderUnit, int iid, int nControlValue)
		{
			// Does nothing when no handler is attached; otherwise every combined handler runs, in
			// the order it was added.
			if (m_pValueChangedEvent != null)
			{
				m_pValueChangedEvent(pSenderUnit, iid, nControlValue);
			}
		}

		private event PropertyChangedEventHandler OnPropertyChangedEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_pPropertyChangedEvent = (PropertyChangedEventHandler)Delegate.Combine(m_pPropertyChangedEvent, value);
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_pPropertyChangedEvent = (PropertyChangedEventHandler)Delegate.Remove(m_pPropertyChangedEvent, value);
			}
		}

		[SpecialName]
		private void raise_OnPropertyChangedEvent(Unit pSenderUnit, PathPropertyValue pPathPropertyValue, PropertyValue pPropertyValue)
		{
			if (m_pPropertyChangedEvent != null)
			{
				m_pPropertyChangedEvent(pSenderUnit, pPathPropertyValue, pPropertyValue);
			}
		}

		private event ValueChangedStringEventHandler OnValueChangedStringEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_pValueChangedStringEvent = (ValueChangedStringEventHandler)Delegate.Combine(m_pValueChangedStringEvent, value);
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_pValueChangedStringEvent = (ValueChangedStringEventHandler)Delegate.Remove(m_pValueChangedStringEvent, value);
			}
		}

		[SpecialName]
		private void raise_OnValueChangedStringEvent(Unit pSenderUnit, int interfaceId, string stringValue)
		{
			if (m_pValueChangedStringEvent != null)
			{
				m_pValueChangedStringEvent(pSenderUnit, interfaceId, stringValue);
			}
		}

		public void Subscribe(ValueChangedEventHandler pEventHandler)
		{
			Subscribe2(pEventHandler);
		}

		public void UnSubscribe(ValueChangedEventHandler pEventHandler)
		{
			UnSubscribe2(pEventHandler);
		}

		/// <summary>
		/// Returns -1 for null or for a handler that is not in the table.
		/// </summary>
		private int FindEventHandler(ValueChangedEventHandler pEventHandler)
		{
			int i;

			if (pEventHandler != null && m_pHashtableEventHandlers.Contains(pEventHandler))
			{
				i = (int)m_pHashtableEventHandlers[pEventHandler];
			}
			else
			{
				i = -1;
			}

			return i;
		}

		private void RegisterEventHandler(object pEventHandler)
		{
			// Checked before anything is added, so a rejected handler leaves both the table and
			// the events unchanged.
			if (pEventHandler == null || m_pHashtableEventHandlers.Contains(pEventHandler))
			{
				throw new Exception(EErrorClass.ERROR_CLASS_GENERAL_ERROR, EErrorCode.ERROR_CODE_PARAMETER_INVALID, "invalid value changed event handler to register");
			}

			m_pHashtableEventHandlers.Add(pEventHandler, 1);

			// Exact type comparison: a handler of any other delegate type is still recorded in the
			// table but joins no event.
			if (pEventHandler.GetType() == typeof(ValueChangedEventHandler))
			{
				OnValueChangedEvent += (ValueChangedEventHandler)pEventHandler;
			}
			else if (pEventHandler.GetType() == typeof(PropertyChangedEventHandler))
			{
				OnPropertyChangedEvent += (PropertyChangedEventHandler)pEventHandler;
			}
			else if (pEventHandler.GetType() == typeof(ValueChangedStringEventHandler))
			{
				OnValueChangedStringEvent += (ValueChangedStringEventHandler)pEventHandler;
			}
		}

		private void UnregisterEventHandler(object pEventHandler)
		{
			// A handler that was already removed fails here, so each registration allows exactly
			// one unregistration.
			if (pEventHandler == null || !m_pHashtableEventHandlers.Contains(pEventHandler))
			{
				throw new Exception(EErrorClass.ERROR_CLASS_GENERAL_ERROR, EErrorCode.ERROR_CODE_PARAMETER_INVALID, "invalid value changed event handler to unregister");
			}

			if (pEventHandler.GetType() == typeof(ValueChangedEventHandler))
			{
				OnValueChangedEvent -= (ValueChangedEventHandler)pEventHandler;
			}
			else if (pEventHandler.GetType() == typeof(PropertyChangedEventHandler))
			{
				OnPropertyChangedEvent -= (PropertyChangedEventHandler)pEventHandler;
			}
			else if (pEventHandler.GetType() == typeof(ValueChangedStringEventHandler))
			{
				OnValueChangedStringEvent -= (ValueChangedStringEventHandler)pEventHandler;
			}

			// Removed from the table only after detaching, so registering the same handler again
			// later succeeds.
			m_pHashtableEventHandlers.Remove(pEventHandler);
		}
		/// <summary>
		/// Handlers receive the sender unit, the iid and the new control value.
		/// </summary>
		public delegate void ValueChangedEventHandler(Unit pSenderUnit, int iid, int nControlValue);

		public delegate void ValueChangedStringEventHandler(Unit pSenderUnit, int interfaceId, string stringValue);

		public delegate void PropertyChangedEventHandler(Unit pSenderUnit, PathPropertyValue pPathPropertyValue, PropertyValue pPropertyValue);
	}
}
