/*
 * Design-time support for the workflow bar that keeps its WorkflowItems collection in step with
 * the designer. Initialize stores the bar and subscribes to the component change service. Removing
 * an item component drops it from the bar's collection, and removing the bar itself removes and
 * destroys every item. A change to an item repaints that item's click region. Each collection
 * change is wrapped in OnComponentChanging/OnComponentChanged calls on the bar, so the designer
 * records it as a change to the bar.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;

namespace VelmeTro.SubControls
{
	public class WorkflowBarControlDesigner : ControlDesigner
	{
		private VelmeTro.GUI.RALVONOWorkflowBar MyControl;

		public override void Initialize(System.ComponentModel.IComponent component)
		{
			base.Initialize(component);

			// Back Pointer to containing control
			MyControl = (VelmeTro.GUI.RALVONOWorkflowBar) component;

			// Get services.
			ISelectionService mySelectionService = (ISelectionService) GetService(typeof(ISelectionService));

			IComponentChangeService mcs = (IComponentChangeService) GetService(typeof(IComponentChangeService));
			// These handlers fire for every component on the design surface, not only this bar's,
			// so each handler first checks which component is involved.
			mcs.ComponentRemoving += new ComponentEventHandler(OnComponentRemoving);
			mcs.ComponentChanged += new ComponentChangedEventHandler(OnComponentChanged);
		}

		private void OnComponentRemoving(object sender, System.ComponentModel.Design.ComponentEventArgs e)
		{
			IComponentChangeService mcs = (IComponentChangeService) GetService(typeof(IComponentChangeService));
			WorkflowItem myWorkflowItem;

			// Get designer host to destroy the workflow items.
			IDesignerHost dh = (IDesignerHost) GetService(typeof(IDesignerHost));
		
			// Handle the workflow item deletion case, remove the workflow item from the collection.
			if(e.Component is WorkflowItem)
			{
				myWorkflowItem = (WorkflowItem)e.Component;

				// Only items still in the collection are removed, so an item already taken out is
				// not removed or reported twice.
				if(MyControl.WorkflowItems.Contains(myWorkflowItem))
				{
					// Start transaction.
					mcs.OnComponentChanging(MyControl,null);

					MyControl.WorkflowItems.Remove(myWorkflowItem);
						
					mcs.OnComponentChanged(MyControl,null,null,null);	
											
				}
				return;
			}
			else if ((e.Component as VelmeTro.GUI.RALVONOWorkflowBar != null) && (e.Component == MyControl))
			{
				// Runs from the last item to the first so that each removal does not shift the
				// indices still to visit. Each item leaves the collection before DestroyComponent,
				// which raises ComponentRemoving again for it; the Contains check above then skips
				// it.
				for(int i = MyControl.WorkflowItems.Count - 1; i >=0; i--)
				{
					myWorkflowItem = MyControl.WorkflowItems[i];

					mcs.OnComponentChanging(MyControl,null);

					MyControl.WorkflowItems.Remove(myWorkflowItem);

					// Destroy the actual component
					dh.DestroyComponent(myWorkflowItem);

					mcs.OnComponentChanged(MyControl,null,null,null);	
				}
			}
		}

		// Handle the Changed event of the component changed service and redraw the changed workflow item
		private void OnComponentChanged(object sender, System.ComponentModel.Design.ComponentChangedEventArgs e)
		{
			IComponentChangeService mcs = (IComponentChangeService) GetService(typeof(IComponentChangeService));
			IDesignerHost dh = (IDesignerHost) GetService(typeof(IDesignerHost));
			
			if(e.Component is WorkflowItem)
			{
				WorkflowItem myWorkflowItem = (WorkflowItem)e.Component;

				if(MyControl.WorkflowItems.Contains(myWorkflowItem))
				{
					mcs.OnComponentChanging(MyControl, null);
					// Repaints only the changed item's area, taken from its m_RegionClick.
					MyControl.Invalidate(myWorkflowItem.m_RegionClick);
					mcs.OnComponentChanged(MyControl, null, null, null);

				}
			}
			return;
		}

		protected override void Dispose(bool disposing)
		{			
			ISelectionService mySelectionService = (ISelectionService) GetService(typeof(ISelectionService));
			IComponentChangeService mcs = (IComponentChangeService) GetService(typeof(IComponentChangeService));
			// Detaches the removing handler before the designer is disposed.
			mcs.ComponentRemoving -=new ComponentEventHandler(OnComponentRemoving);

			base.Dispose(disposing);
		}

		// Define the collection of workflow items.
		public override System.Collections.ICollection AssociatedComponents
		{
			get
			{
				// Returning the items makes the designer treat them together with the bar, for
				// example when the bar is copied or dragged.
				return MyControl.WorkflowItems;
			}
		}
	}
}
