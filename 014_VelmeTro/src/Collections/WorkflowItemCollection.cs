/*
 * Stores the workflow items of one RALVONOWorkflowBar and keeps each item's m_Control and m_Index
 * in step with its position. Add, RemoveAt and Remove also tell the bar to recalculate item
 * regions and repaint, while Insert leaves that to the collection's Inserted event. Every mutator
 * uses the bar given to the constructor, so it must not be null.
 */
using System;
using VelmeTro.SubControls;

 
namespace VelmeTro.Collections
{
	/// <summary>
	/// Collection of workflow items belonging to a workflow bar.
	/// </summary>
	public class WorkflowItemCollection : CollectionWithEvents
	{
        private GUI.RALVONOWorkflowBar m_WorkflowBar;

        public WorkflowItemCollection(GUI.RALVONOWorkflowBar Control)
        {
            m_WorkflowBar = Control;
        }

		public WorkflowItem this [ int index ] 
		{
			get 
			{
                return (WorkflowItem)List[index];
			}
		}

        public bool Contains(WorkflowItem value)
        {
            return List.Contains(value);
        }

        public int Add(WorkflowItem item)
        {
            int i = 0;
            i = List.Add(item);
            item.m_Control = m_WorkflowBar;
            // List.Add returns the new position; existing items keep their indexes because
            // appending shifts nothing.
            item.m_Index = i;
            m_WorkflowBar.CalculateItemRegions();
            m_WorkflowBar.Invalidate();
            return i;
        }
        public void Insert(int index, WorkflowItem item)
        {
            if (index >= 0 && index <= List.Count)
            {
                List.Insert(index, item);
                item.m_Control = m_WorkflowBar;
                // Renumbers from the bar's own WorkflowItems, which assumes that is this
                // collection. The bar recalculates its regions and repaints on the collection's
                // Inserted event.
                for (int i = 0; i < m_WorkflowBar.WorkflowItems.Count; i++)
                {
                    WorkflowItem wItem = m_WorkflowBar.WorkflowItems[i];
                    wItem.m_Index = i;
                }
            }
        }

        public void RemoveAt(int index)
        {
            if (index >= 0 && index < List.Count)
            {
                List.RemoveAt(index);
                // Items after the removed one shift down, so all are renumbered: removing index 1
                // from A, B, C leaves C with m_Index 1.
                for (int i = 0; i < m_WorkflowBar.WorkflowItems.Count; i++)
                {
                    WorkflowItem wItem = m_WorkflowBar.WorkflowItems[i];
                    wItem.m_Index = i;
                }
                m_WorkflowBar.CalculateItemRegions();
                m_WorkflowBar.Invalidate();
            }
        }

        public void Remove(WorkflowItem item)
        {
            List.Remove(item);
            for (int i = 0; i < m_WorkflowBar.WorkflowItems.Count; i++)
            {
                WorkflowItem wItem = m_WorkflowBar.WorkflowItems[i];
                wItem.m_Index = i;
            }
            m_WorkflowBar.CalculateItemRegions();
            m_WorkflowBar.Invalidate();
        }
    }
}
