using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
namespace VelmeTro.SubControls
{
    /// <summary>
    /// Designer class for RALVONOMainMenu. The main purpose of this designer is to make the designer 
    /// load it's associated components (MenuCommand instances).
    /// </summary>
    public class MenuControlDesigner : ParentControlDesigner {

        /// <summary>
        /// Collections of all objects to be shown in the status area below the form.
        /// We have to override that one since the components are contained by the RALVONOMainMenu and not the Form.
        /// </summary>
        public override System.Collections.ICollection AssociatedComponents
        {
            get
            {
                // Any other control type falls back to the base behaviour, so this designer also
                // works on controls that are not a RALVONOMainMenu.
                if(Control is GUI.RALVONOMainMenu)
                {
                    // simply return the MenuCommands of this RALVONOMainMenu instance
                    return (Control as GUI.RALVONOMainMenu).MenuCommands;
                }
                return base.AssociatedComponents;
            }
        }


        /// <summary>
        /// Returning false hides the design-time grid on this control's surface.
        /// </summary>
        protected override bool DrawGrid
        {
            get
            {
                return false;
            }
        }

    }
}
