/*
 * Pairs a control panel with the workflow topic that owns it and keeps these pairs in a typed list
 * built on CollectionBase. The wrapped panel can be replaced, but the topic is fixed at
 * construction. The typed members forward to the untyped List, whose validation hook admits only
 * wrapper objects. The extra Remove and Contains overloads find entries by the wrapped panel
 * rather than by the wrapper.
 */
using System;
using System.Collections;

using VelmeTro.GUI;
using System.Collections.Generic;

namespace VelmeTro.Framework
{
	public class RALVONOFloatingPanel
	{
        public RALVONOFloatingPanel(RALVONOControlPanel panel, WorkflowTopic topic)
		{
            this.panel = panel;
            this.ownerTopic = topic;
		}

		RALVONOControlPanel panel;
        WorkflowTopic ownerTopic;

		/// <summary>
		/// Replacing the panel changes what the panel-based Remove and Contains overloads will
		/// match.
		/// </summary>
		public RALVONOControlPanel Panel
		{
			get { 
				return panel; 
			}
            set
            {
                panel = value;
            }
		}

        public WorkflowTopic OwnerTopic
        {
            get
            {
                return ownerTopic;
            }
        }
	}
	
    public class RALVONOFloatingPanelCollection : CollectionBase
    {
		public RALVONOFloatingPanel this[int index]
        {
            get 
			{
                return((RALVONOFloatingPanel)List[index]);
            }
            set 
			{
                List[index] = value;
            }
        }

		public int Add(RALVONOFloatingPanel value)
        {
            return(List.Add(value));
        }

		public int IndexOf(RALVONOFloatingPanel value)
        {
            return(List.IndexOf(value));
        }

		public void Insert(int index, RALVONOFloatingPanel value)
        {
            List.Insert(index, value);
        }

		public void Remove(RALVONOFloatingPanel value)
        {
            List.Remove(value);
        }

		/// <summary>
		/// Removes only the first wrapper whose panel is the same reference. The break is needed
		/// because changing List while enumerating it would invalidate the enumerator on its next
		/// step. Nothing happens when no wrapper matches.
		/// </summary>
		public void Remove(RALVONOControlPanel value)
		{
			foreach ( RALVONOFloatingPanel floatingPanel in List )
			{
				if ( floatingPanel.Panel == value )
				{
					Remove(floatingPanel);
					break;
				}
			}
		}

		public bool Contains(RALVONOFloatingPanel value)
        {
            return(List.Contains(value));
        }

		/// <summary>
		/// Compares panels by reference across the wrappers, which differs from
		/// Contains(RALVONOFloatingPanel), since that one compares the wrappers themselves.
		/// </summary>
		public bool Contains(RALVONOControlPanel value)
		{
			bool ret = false;
			foreach ( RALVONOFloatingPanel floatingPanel in List )
			{
				if ( floatingPanel.Panel == value )
				{
					ret = true;
					break;
				}
			}

			return (ret);
		}

		/// <summary>
		/// Runs on Add, Insert and indexer set, so the untyped List can only ever hold
		/// RALVONOFloatingPanel items. A null value is rejected as well.
		/// </summary>
		protected override void OnValidate(Object value)
        {
            if (!(value is RALVONOFloatingPanel))
                throw new ArgumentException("value must be of type RALVONOFloatingPanel.", "value");
        }
    }
}
