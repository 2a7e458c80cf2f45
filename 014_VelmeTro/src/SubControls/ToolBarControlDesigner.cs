using System;
using System.Collections;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using VelmeTro.GUI;

namespace VelmeTro.SubControls
{

	public class ToolBarControlDesigner : ControlDesigner
	{
		private RALVONOToolBar MyControl;

		public override void Initialize(System.ComponentModel.IComponent component)
		{
			base.Initialize (component);
			
			// The designer assumes it is attached only to an RALVONOToolBar, and the cast throws
			// for any other component.
			this.MyControl = (RALVONOToolBar)component;


			ISelectionService selSvc = (ISelectionService)GetService( typeof(ISelectionService) );
			IComponentChangeService changeSvc = (IComponentChangeService)GetService
				( typeof(IComponentChangeService) );
			
			//Add the component removing handler. 
			changeSvc.ComponentRemoving += new ComponentEventHandler(OnComponentRemoving); 
			// Add the handler for the selection change.
			selSvc.SelectionChanging += new EventHandler(OnSelectionChanging);
		}


		// Determine if and what component is being removed.
		private void OnComponentRemoving(object sender, ComponentEventArgs e)
		{
			IComponentChangeService changeSvc = (IComponentChangeService)GetService
				(typeof(IComponentChangeService)); 
			//Check to see whether the removing component is the ToolBarBtn we are managing.
			if(e.Component is ToolBarBtn) 
			{
				ToolBarBtn removing = (ToolBarBtn)e.Component; 
				// Removing one button from the design surface also removes it from the toolbar's
				// collection. The change notifications around this let undo and serialization
				// record the edit.
				if (MyControl.Buttons.Contains(removing))
				{
					changeSvc.OnComponentChanging(MyControl, null); 
					MyControl.Buttons.Remove(removing); 
					changeSvc.OnComponentChanged(MyControl, null, null, null); 
				}
			}
			else if(e.Component == MyControl) 
			{
				IDesignerHost host = (IDesignerHost)GetService( typeof(IDesignerHost) );
                // The loop runs backwards because each pass removes from Buttons, so counting
                // forwards would skip entries. Each button is destroyed together with its toolbar
                // so that none is left orphaned in the designer host.
                for (int i = MyControl.Buttons.Count - 1; i >= 0; i--)
				{
					ToolBarBtn removing = MyControl.Buttons[i]; 
					changeSvc.OnComponentChanging(MyControl, null); 
					MyControl.Buttons.Remove(removing); 
					host.DestroyComponent(removing); 
					changeSvc.OnComponentChanged(MyControl, null, null, null); 
				}
			}

		}



		// Causes the group to be selected instead of its children. 
		private void OnSelectionChanging(object sender, EventArgs e)
		{
			ISelectionService selectionService = (ISelectionService)GetService (typeof(ISelectionService)); 

			// A click on a child button redirects the selection to the toolbar, so buttons are
			// edited only through their toolbar.
			foreach (ToolBarBtn tb in MyControl.Buttons)
			{
				if (selectionService.PrimarySelection == tb)
				{
					ArrayList parent = new ArrayList(); 
					parent.Add(MyControl); 
					selectionService.SetSelectedComponents(parent); 
				}
			}
		}

		protected override void Dispose( bool disposing )
		{
			ISelectionService selSvc = (ISelectionService)GetService( typeof(ISelectionService) );
			IComponentChangeService changeSvc = (IComponentChangeService)GetService
				( typeof(IComponentChangeService) );
			//Remove the handler for the removing component service.
			changeSvc.ComponentRemoving -= new ComponentEventHandler(OnComponentRemoving); 
			base.Dispose (disposing);
		}

		// Gets the list of components that are associated with the group.
		public override ICollection AssociatedComponents
		{
			get
			{
				// Returning the button collection makes copy, paste and delete of the toolbar
				// carry its buttons along with it.
				return this.MyControl.Buttons;
			}
		}
	}
}
