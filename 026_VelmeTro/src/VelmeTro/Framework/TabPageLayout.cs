using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using VelmeTro.SubControls;

namespace VelmeTro.Framework
{
    /// <summary>
    /// This class contains GUI methods for managing the docking and floating of RALVONOContolPanels within a particular RALVONOTabPageImaging object
    /// </summary>
    public class TabPageLayout
    {           
        #region Private/Internal variables

        /// <summary>
        /// Vertical gap in pixels between stacked controls.
        /// </summary>
        internal const int offset = 5;
        private RALVONOTabPageImaging tabPage;

        internal int controlHeaderSpacing;

        private GUI.RALVONOControlPanel lastDockedFloatingPanel;
        private Boolean isDirty;

        #endregion

        #region Constructor/destructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="tabPage">The tab page whose layout is managed</param>
        public TabPageLayout(RALVONOTabPageImaging tabPage)
        {
            this.tabPage = tabPage;
            // Activated lets a panel docked while the page was hidden get room once the page is
            // shown.
            tabPage.Activated += new EventHandler(tabPage_Activated);
            InitialisePageLayout();
        }

        #endregion

        #region AddControls

        /// <summary>
        /// Add the control by appending it to the end of the controls collection
        /// </summary>
        internal Boolean AddControlAtEnd(Control control)
        {
            tabPage.Controls.Add(control);


            GUI.RALVONOControlPanel controlPanel = control as GUI.RALVONOControlPanel;
            ConfigurePanel(controlPanel);
            return true;
        }


        /// <summary>
        /// Add the control at the position given within the control collection of this tab page
        /// </summary>
        /// <param name="control">The control to add</param>
        /// <param name="position">The position within the verical layout for this RALVONOControlPanel</param>
        internal Boolean InsertControlVertical(Control control, Int32 position)
        {
            // Add always appends, then SetChildIndex moves the control to position. A position
            // past the end leaves it appended. The child index is the stacking order used by
            // RefreshPositioning.
            if (tabPage.Controls.Count > position)
            {
                tabPage.Controls.Add(control);
                tabPage.Controls.SetChildIndex(control, position);
            }
            else
            {
                tabPage.Controls.Add(control);
            }


            GUI.RALVONOControlPanel controlPanel = control as GUI.RALVONOControlPanel;
            ConfigurePanel(controlPanel);
            return true;
        }

        #endregion

        #region RemoveControl

        /// <summary>
        /// Removes the specified control from this RALVONOTabPageImaging object.
        /// </summary>
        /// <param name="control">Control to remove.</param>
        internal void RemoveControl(Control control)
        {
            if (tabPage.Controls.Contains(control))
            {
                tabPage.Controls.Remove(control);

                GUI.RALVONOControlPanel controlPanel = control as GUI.RALVONOControlPanel;
                //Remove Event Handlers
                if (controlPanel != null)
                {
                    controlPanel.ExtendedChanged -= OnControlExpandedChanged;
                    controlPanel.FloatingStateChanged -= controlPanel_FloatingStateChanged;
                }
             
                // Closes the gap left by the removed control.
                RefreshPositioning();
            }
        }

        #endregion

        #region RefreshPositioning

        /// <summary>
        /// Non-panel controls are only repositioned. Panels also get their expand and float
        /// handlers.
        /// </summary>
        void ConfigurePanel(GUI.RALVONOControlPanel controlPanel)
        {
            if (controlPanel != null)
            {
                controlPanel.ExtendedChanged += OnControlExpandedChanged;
                controlPanel.FloatingStateChanged += controlPanel_FloatingStateChanged;
            }

            RefreshPositioning();
        }


        /// <summary>
        /// Refresh positioning for all control panels within this RALVONOTabPageImaging object.
        /// </summary>
       internal void RefreshPositioning()
        {
            // Stacks every control top to bottom in collection order, each stretched to the page
            // width and separated by offset. Suspending layout keeps each move from starting its
            // own layout pass.
            tabPage.SuspendLayout();
            Point currentLocation = new Point(0, controlHeaderSpacing + 10);
            int iLargestWidth = tabPage.Width;

            Control currentControl;
            foreach (object control in tabPage.Controls)
            {
                currentControl = control as Control;
                if (currentControl != null)
                {
                    currentControl.Top = currentLocation.Y;
                    currentControl.Left = currentLocation.X;
                    currentControl.Width = iLargestWidth;

                    // Example: with controlHeaderSpacing 0, a 40-pixel control placed at 10 puts
                    // the next one at 55.
                    currentLocation.Y = currentControl.Location.Y + currentControl.Height + offset;

                    //Reset the x co_ordinate
                    currentLocation.X = 0;
                }
            }
            tabPage.ResumeLayout();
        }

        #endregion
      
        #region Initialise the layout determined by current preferences
       
        /// <summary>
       /// Get the page layout for this RALVONOTabPageImaging object, determine approriate handlers
       /// and set up the position of each RALVONOControlPanel.
        /// </summary>
        private void InitialisePageLayout()
        {
            // The Resize handler is attached only when the page has no controls at construction.
            if (tabPage.Controls.Count == 0)
            {
                //Handlers
                tabPage.Resize += new EventHandler(page_Resize);

                //Load the current ordering
                LoadCurrentPageOrdering();
            }
        }

        #endregion
        
        #region LoadCurrentPageOrdering
        /// <summary>
        /// Apply the current ordering to this RALVONOTabPageImaging object.
        /// </summary>
        internal void LoadCurrentPageOrdering()
        {
            RefreshPositioning();
        }
       
        #endregion
       
        
        #region Handler for if the tabpage size changes
        /// <summary>
        /// Refresh the positioning of the panels when the tab page is resized.
        /// </summary>
        private void page_Resize(object sender, EventArgs e)
        {
            RALVONOTabPageImaging page = sender as RALVONOTabPageImaging;

                    if (page != null)
                    {                        
                        RefreshPositioning();
                    }
        }

        #endregion

        #region OnControlExpandedChanged
        /// <summary>
        /// When a control is expanded, make sure that there is room for the control otherwise we need to collapse some of the other controls
        /// </summary>
        /// <param name="sender">The RALVONOControlPanel that has been changed</param>
        internal void OnControlExpandedChanged(object sender, EventArgs e)
        {
            GUI.RALVONOControlPanel panel = sender as GUI.RALVONOControlPanel;
            
            if (panel != null && panel.PanelState == GUI.ControlPanelState.Extended)
                MakeRoomForControl(panel);
        }
        #endregion
        
        #region MakeRoomForControl
        /// <summary>
        /// This method is used to collapse some of the RALVONOControlPanels so we ca fit our control in.
        /// A collapse will only be carried out where the RALVONOControlPanel is in a a collapsible state.
        /// </summary>
        /// <param name="controlPanel">This is the panel to add</param>
        internal Boolean MakeRoomForControl(GUI.RALVONOControlPanel controlPanel)
        {
            // Returns true if the panels fit within the page height with controlPanel counted at
            // its extended height. Otherwise it collapses other panels from the bottom of the
            // stack upward until they fit, and returns false if they never do.
            tabPage.SuspendLayout();
            Boolean ret = false;

            //Work out the total of the heights of all of the controls
            //But one that is expanded is counted as unexpanded to work of the height when it really is expanded... but is not yet

            int tabControls = tabPage.Controls.Count;
            int totalHeight = tabPage.Height;
            int controlHeights = 5;

            // Controls that are not panels are counted by their height like any other.
            // Hidden panels other than the target add only the 5-pixel gap. Example: a
            // page 400 high, a target extended to 150 and two others at 100 give 5+155+105+105 =
            // 370, so nothing collapses.
            foreach (Control control in tabPage.Controls)
            {
                if (control == controlPanel)
                    controlHeights += controlPanel.ExtendedHeight;
                else if (control.Visible)
                    controlHeights += control.Height;

                controlHeights += offset;
            }

            if (controlHeights < totalHeight)
                ret = true;


            else
            {
                {
                    //Work through the controls backwards, collapsing necessarily
                    GUI.RALVONOControlPanel control;

                    for (int i = tabControls - 1; i >= 0; i--)
                    {
                        //We have to collpase the other controls
                        control = tabPage.Controls[i] as GUI.RALVONOControlPanel;

                        // The target itself, panels already collapsed and Fixed panels are never
                        // collapsed.
                        if (control != null
                            && !control.Equals(controlPanel)
                            && control.PanelState != GUI.ControlPanelState.Collapsed
                            && control.PanelStyle != GUI.ControlPanelStyle.Fixed)

                        {
                            control.Collapse();
                            Int32 controlTotalHeight = 0;
                            // Re-measures after each collapse. This pass allows a 10-pixel gap per
                            // visible panel and skips hidden panels entirely.
                            foreach (Control panel in tabPage.Controls)
                            {
                                if (panel.Visible)
                                {
                                    if (panel != controlPanel)
                                        controlTotalHeight += panel.Height;
                                    else
                                        controlTotalHeight += controlPanel.ExtendedHeight;

                                    controlTotalHeight += offset * 2;
                                }
                            }
                            if (controlTotalHeight < totalHeight)
                            {
                                //All fits in!
                                ret = true;
                                break;
                            }
                        }
                    }
                }
            }
            tabPage.ResumeLayout();

            return ret;
        }
        #endregion
      
        #region Floating

        private void controlPanel_FloatingStateChanged(object sender, EventArgs e)
        {
            GUI.RALVONOControlPanel panel = sender as GUI.RALVONOControlPanel;
            // Remembers only a panel docked back while this page is hidden, and only the latest
            // one. Making room waits for the next activation.
            if (!panel.FloatingState && !tabPage.Visible)
            {
                lastDockedFloatingPanel = panel;
                isDirty = true;
            }
        }

        private void tabPage_Activated(object sender, EventArgs e)
        {
            // isDirty limits this to once per docking, not once per activation.
            if (lastDockedFloatingPanel != null && isDirty)
            {
                MakeRoomForControl(lastDockedFloatingPanel);

                isDirty = false;
            }
        }

        #endregion

    }
}
