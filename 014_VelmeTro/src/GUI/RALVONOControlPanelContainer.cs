/*
 * Stacks RALVONOControlPanel children inside a Panel and keeps them laid out. When a child expands
 * or collapses, with or without animation, the children below it are shifted by the height
 * difference. With AutomaticCollapsing on, other expanded panels are collapsed after an expand
 * finishes until every visible child fits the client height. A child's StartFloating event swaps
 * it for a PanelPlaceHolder with the same ID at the same child index and shows it in a
 * FloatingPanelForm stored in a table keyed by that ID. Closing the form, directly or through a
 * double-click on the placeholder or a release over it, puts the panel back in the placeholder's
 * place. Handlers are attached as children are added and detached as they leave, so each swap
 * rewires events.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using VelmeTro.BaseControls;
using VelmeTro.General;
using VelmeTro.SubControls;

namespace VelmeTro.GUI
{

	/// <summary>
	/// Panel that stacks RALVONOControlPanel children vertically. When a child grows or shrinks,
	/// the children below it move. A panel can float in a FloatingPanelForm while a
	/// PanelPlaceHolder keeps its slot, and it docks back when that form closes.
	/// </summary>
	[
	ToolboxItem( true ),
	ToolboxBitmap( typeof( RALVONOControlPanelContainer ), "RALVONOControlPanelContainer.bmp" )
	]
	public class RALVONOControlPanelContainer: Panel
    {
        #region Private member


        /// <summary>
        /// Backing field for AutomaticCollapsing; false until set, so no panel is collapsed
        /// automatically by default.
        /// </summary>
        private bool    m_bAutomaticCollapsing;

        /// <summary>
        /// Maps a floating panel's ID to its FloatingPanelForm. An entry is added when the panel
        /// starts floating and removed when its form closes. Hashtable.Add throws if the same ID is
        /// already present.
        /// </summary>
        Hashtable       m_ListOfFloatingPanels;

        #endregion


		public RALVONOControlPanelContainer()
        {
            m_ListOfFloatingPanels = new Hashtable();

            // Wiring happens per child in these handlers, so panels added later, including
            // placeholders and re-docked panels, get the same handlers.
            ControlAdded += new ControlEventHandler(RALVONOControlPanelContainer_ControlAdded);
            ControlRemoved += new ControlEventHandler(RALVONOControlPanelContainer_ControlRemoved);
            Font = FontHelper.GetUnivers57Font(8.0f, System.Drawing.FontStyle.Regular);
        }


        #region Event handler methods

        /// <summary>
        /// Subscribes to layout and floating events of each RALVONOControlPanel child. DoubleClick
        /// is only hooked for placeholders, which makes a double-click on a placeholder the way to
        /// dock its floating panel.
        /// </summary>
        private void RALVONOControlPanelContainer_ControlAdded(object sender, ControlEventArgs e)
        {
            if (e.Control is RALVONOControlPanel)
            {
                RALVONOControlPanel panel = (RALVONOControlPanel)e.Control;
                    panel.AnimationChanged += new EventHandler(panel_AnimationChanged);
                    panel.ExtendedChanged += new EventHandler(panel_ExtendedChanged);
                    panel.StartFloating += new System.EventHandler(panel_StartFloating);
                    if (panel is PanelPlaceHolder)
                    {
                        panel.DoubleClick += new EventHandler(panel_DoubleClick);
                    }
                    
                panel.ExpandFinished += new System.EventHandler(panel_ExpandFinished);
            }
        }

        /// <summary>
        /// Runs once a child has finished expanding, so auto-collapsing measures the final layout
        /// and never collapses the panel that just expanded.
        /// </summary>
        private void panel_ExpandFinished(object sender, System.EventArgs e)
        {
            UpdateAutoCollapsing((Control)sender);
        }

        /// <summary>
        /// Mirrors ControlAdded. Removing a newly created delegate works because delegates compare
        /// equal by target and method, so a removed panel no longer moves its siblings.
        /// </summary>
        private void RALVONOControlPanelContainer_ControlRemoved(object sender, ControlEventArgs e)
        {
            if (e.Control is RALVONOControlPanel)
            {
                RALVONOControlPanel panel = (RALVONOControlPanel)e.Control;
                panel.AnimationChanged -= new EventHandler(panel_AnimationChanged);
                panel.ExtendedChanged -= new EventHandler(panel_ExtendedChanged);
                panel.StartFloating -= new System.EventHandler(panel_StartFloating);
        
                if (panel is PanelPlaceHolder)
                {
                    panel.DoubleClick -= new EventHandler(panel_DoubleClick);
                }

                panel.ExpandFinished -= new System.EventHandler(panel_ExpandFinished);
            }
        }

        /// <summary>
        /// Handles a size change only when animation is off, globally or for this panel; animated
        /// changes arrive step by step through panel_AnimationChanged instead. Example:
        /// ExtendedHeight 200 and SmallHeight 24 give +176 when extending and -176 when shrinking.
        /// </summary>
        private void panel_ExtendedChanged(object sender, EventArgs e)
        {
            RALVONOControlPanel panel = (RALVONOControlPanel)sender;
            if (!RALVONOControlPanel.AllowAnimation || !panel.Animation)
            {
                RALVONOControlPanel.ExtendedChangedArgs args = (RALVONOControlPanel.ExtendedChangedArgs)e;            
                int nDifference = 0;
                if (args.IsExtended)
                {            
                    nDifference = args.ExtendedHeight - args.SmallHeight;
                }
                else
                {
                   nDifference = args.SmallHeight - args.ExtendedHeight;
                }
            MoveControls((Control)sender, nDifference);
            }
        }


        /// <summary>
        /// Each animation step reports its own height delta, so the siblings move in step with the
        /// animated panel.
        /// </summary>
        private void panel_AnimationChanged(object sender, EventArgs e)
        {
            RALVONOControlPanel.AnimationArgs args = (RALVONOControlPanel.AnimationArgs)e;
            MoveControls((Control)sender, args.DifferenceHeight) ;
        }

        /// <summary>
        /// Removing the panel from Controls inside AddPlaceHolder detaches its handlers. The
        /// placeholder added in its place gets them, including DoubleClick.
        /// </summary>
        private void panel_StartFloating(object sender, System.EventArgs e)
        {
            RALVONOControlPanel panel = (RALVONOControlPanel)sender;
            panel.FloatingState = true;

            AddPlaceHolder(panel);  

            FloatingPanelForm form = new FloatingPanelForm();
            form.ShowInTaskbar = panel.ShowInTaskbar;
            form.Shadow = false;
            form.Owner = FindForm() ;
            form.TopMost = false;
            form.Capture = true;
            
            // The panel's location is in this container's client coordinates, so converting it
            // puts the form exactly over the slot it left.
            form.Location = PointToScreen(panel.Location);
            form.Size = panel.Size;
            // Doubles the animation step count while floating; DockFloatingPanel halves it again
            // on docking.
            panel.Steps = panel.Steps * 2;
            form.ControlPanel = panel;

            m_ListOfFloatingPanels.Add(panel.ID,form);

            form.Closing +=new System.ComponentModel.CancelEventHandler(form_Closing);
            form.Move += new EventHandler(form_Move);
            form.MouseUp += new MouseEventHandler(form_MouseUp);

            // Keeps the placeholder's caption equal to the floating panel's text.
            panel.TextChanged += new EventHandler(panel_TextChanged);

            form.Show(form.Owner);  
            form.HideShadow();
            panel.FloatingForm = form;            

        }

        /// <summary>
        /// Closing is the single path back into the container: it detaches the form's handlers,
        /// docks the panel and forgets the form.
        /// </summary>
        private void form_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (sender is FloatingPanelForm)
            {
                FloatingPanelForm form = (FloatingPanelForm)sender;
				form.Closing -= new System.ComponentModel.CancelEventHandler(form_Closing);
                form.Move -= new EventHandler(form_Move);
                form.MouseUp -= new MouseEventHandler(form_MouseUp);
               
                RALVONOControlPanel panel = form.ControlPanel;
                DockFloatingPanel(panel);
                m_ListOfFloatingPanels.Remove(panel.ID);
            }

        }

        /// <summary>
        /// Highlights the panel's own placeholder as a dock target while the form's top-left
        /// corner, in container coordinates, lies inside that placeholder. Every other placeholder,
        /// and this one once the corner leaves, is reset to the default colour and not dockable.
        /// </summary>
        private void form_Move(object sender, EventArgs e)
        {
            if (sender is FloatingPanelForm)
            {
                FloatingPanelForm form = (FloatingPanelForm)sender;
				RALVONOControlPanel panel = form.ControlPanel;
                
                foreach (Control control in Controls)
                {
                    if (control is PanelPlaceHolder)	            
                    {
                        PanelPlaceHolder placeHolder = (PanelPlaceHolder)control;

                        Rectangle rect = RectangleToClient(form.Bounds);

                        if (placeHolder.ID == panel.ID)
                        {
                            if (placeHolder.Bounds.Contains(rect.Location))
                            {
                                placeHolder.BackColor = RALVONOColor.B08;
                                placeHolder.IsDockable = true;
                                continue; // set BackColor here and continue the next loop, the "not else" case would set back to default color.
                            }
                        }
                        
                        placeHolder.BackColor = RALVONOColor.B04;
                        placeHolder.IsDockable = false;
                    }
                }
            }
        }

        /// <summary>
        /// Acts on release of a drag, only for the matching placeholder. Released away from the
        /// slot, an expanded collapsible placeholder is collapsed, and anything else is left alone.
        /// Released over the slot, a collapsed placeholder closes the form, which docks the panel;
        /// an expanded one is collapsed.
        /// </summary>
        private void form_MouseUp(object sender, MouseEventArgs e)
        {
            if (sender is FloatingPanelForm)
            {
                FloatingPanelForm form = (FloatingPanelForm)sender;
				RALVONOControlPanel panel = form.ControlPanel;
                
                foreach (Control control in Controls)
                {
                    if (control is PanelPlaceHolder)	            
                    {
                        PanelPlaceHolder placeHolder = (PanelPlaceHolder)control;
                        if (placeHolder.ID == panel.ID)
                        {
                            placeHolder.BackColor = RALVONOColor.B04;
                            if (!placeHolder.IsDockable && placeHolder.PanelStyle == ControlPanelStyle.Collapsible && placeHolder.PanelState != ControlPanelState.Collapsed )
                            {
                                placeHolder.Collapse();
                                break;
                            }
							else if ( placeHolder.IsDockable && placeHolder.PanelState == ControlPanelState.Collapsed )
							{
								form.Close();
								break;
							}
							else if ( !placeHolder.IsDockable )
							{
								break;
							}
							placeHolder.Collapse();
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only placeholders are subscribed here. A lookup by ID finds the floating form, and
        /// closing it docks the panel through form_Closing.
        /// </summary>
        private void panel_DoubleClick(object sender, EventArgs e)
        {
            RALVONOControlPanel panel = (RALVONOControlPanel)sender;
            if (m_ListOfFloatingPanels.ContainsKey(panel.ID))
            {                
                FloatingPanelForm form = (FloatingPanelForm)m_ListOfFloatingPanels[panel.ID];
                form.Close();
            }
        }

        private void panel_TextChanged(object sender, EventArgs e)
        {
            RALVONOControlPanel panel = (RALVONOControlPanel)sender;
            foreach (Control control in Controls)
            {
                if (control is PanelPlaceHolder)	            
                {
                    PanelPlaceHolder placeHolder = (PanelPlaceHolder)control;
                    if (placeHolder.ID == panel.ID)
                    {
                        placeHolder.Text = panel.Text;
                    }
                }
            }
        }


        #endregion


        #region Protected member


        /// <summary>
        /// Shifts each other child whose top is at or below the sender's top by nDifference, but
        /// only if its new top is not above the sender's current bottom. Example: a sender at Y 0
        /// with height 200 and a child at Y 24 shifted by +176 give 200, not above 200, so the
        /// child moves to 200.
        /// </summary>
        private void MoveControls(Control sender, int nDifference )
        {
            foreach (Control control in Controls)
            {
                if (control != sender )
            	{
                    if (control.Location.Y >= sender.Location.Y)
                    {
                        if (control.Location.Y + nDifference >= sender.Location.Y + sender.Size.Height)
                        {
                            control.Location = new Point(control.Location.X, control.Location.Y + nDifference);
                        }
                    }
            	}
            }
        }


        [
        Category("Container"),
		DefaultValue( "" ),
        Browsable( true ),
		Description( "With AutomaticCollapsing, the container tries to collapse unvisible control panels." ),
        ]
        public bool AutomaticCollapsing
        { 
			get
			{
				return m_bAutomaticCollapsing;
			}
			set
			{
				m_bAutomaticCollapsing = value;
			}
        }

		/// <summary>
		/// Collapses one panel per pass until all visible children fit. The loop stops after
		/// Controls.Count passes, even if the children still do not fit.
		/// </summary>
		public void UpdateAutoCollapsing(Control sender)
		{
			if(m_bAutomaticCollapsing)
			{
				for(int i=0; !CheckLocations() && i<Controls.Count; i++)
				{
					DoAutomaticCollapsing(sender);
				}
			}
		}


        /// <summary>
        /// Picks, among the other collapsible, expanded, visible panels, the one whose Bottom is
        /// largest. Ties keep the first in Controls order, and a Bottom of 0 or less is never
        /// picked. When no candidate qualifies, nothing changes.
        /// </summary>
        private void DoAutomaticCollapsing(Control sender)
        {
			ArrayList list=new ArrayList();

            foreach (Control control in Controls)
            {
				if (control is RALVONOControlPanel && control != sender )
				{
					RALVONOControlPanel panel = (RALVONOControlPanel)control;
					if (panel.PanelStyle == ControlPanelStyle.Collapsible && panel.PanelState == ControlPanelState.Expanded && panel.Visible)
					{
						list.Add(panel);
					}
				}
			}

			{
				RALVONOControlPanel collapsingpanel=null;
				int maximumlocation = 0;
				foreach(RALVONOControlPanel pan in list)
				{
					if (pan.Bottom > maximumlocation)
					{
						maximumlocation = pan.Bottom;
						collapsingpanel = pan;
					}
				}
				if (collapsingpanel != null)							
				{
					collapsingpanel.PanelState = ControlPanelState.Collapsed;
				}

			}
        }

		/// <summary>
		/// Returns true when no visible child reaches below the client area, including when there
		/// are no children.
		/// </summary>
		private bool CheckLocations()
        {
            foreach (Control control in Controls)
            {
				// Each visible child's Bottom is compared with this container's client height.
				if (control.Visible && control.Bottom > ClientSize.Height)
                    return false;
            }
            return true;
        }


        /// <summary>
        /// Copies style, state, geometry, text and animation settings so the placeholder keeps the
        /// panel's slot and the children below it stay in place. Reusing the panel's child index
        /// keeps the stacking order.
        /// </summary>
        protected void AddPlaceHolder(RALVONOControlPanel panel)
        {
            PanelPlaceHolder placeHolder = new PanelPlaceHolder(panel.ID);
            placeHolder.PanelStyle = panel.PanelStyle;
			placeHolder.ExtendedHeight = panel.ExtendedHeight;
			placeHolder.PanelState = panel.PanelState;
            placeHolder.Location = panel.Location;
            placeHolder.Size = panel.Size;
            placeHolder.Text = panel.Text;
			placeHolder.Animation=panel.Animation;
            placeHolder.Steps = panel.Steps;

            int index = Controls.GetChildIndex(panel);
            Controls.Remove(panel);
            Controls.Add(placeHolder);
            Controls.SetChildIndex(placeHolder, index);
        }

        /// <summary>
        /// Child locations and sizes are recorded first and restored by position afterwards. This
        /// relies on the panel holding the same children in the same order once it is back in the
        /// container.
        /// </summary>
        private void DockFloatingPanel(RALVONOControlPanel panel)
        {
            ArrayList locations = new ArrayList();
            ArrayList sizes = new ArrayList();

            foreach (Control con in panel.Controls)
            {
                Point p = con.Location;
                Size s = con.Size;
                locations.Add(p);
                sizes.Add(s);
            }
            bool bFound = false;
            foreach (Control control in Controls)
            {
                if (control is PanelPlaceHolder)	            
                {
                    PanelPlaceHolder placeHolder = (PanelPlaceHolder)control;
                    if (placeHolder.ID == panel.ID)
                    {
                        bFound = true;
                        // An expanded panel turns its placeholder expanded before the panel copies
                        // the placeholder's size.
                        if (panel.PanelState == ControlPanelState.Expanded)
                        {
							placeHolder.PanelState = ControlPanelState.Expanded;
                        }
                        panel.Dock = DockStyle.None;
                        panel.FloatingState = false;
                        panel.Location = placeHolder.Location;
                        panel.Size = placeHolder.Size;
                        break;
                    }
                }
            }
            // If no placeholder with this ID exists, the panel is not added back to the container.
            if (bFound)
            {
                foreach (Control control in Controls)
                {

                    if (control is PanelPlaceHolder)	            
                    {
                        PanelPlaceHolder placeHolder = (PanelPlaceHolder)control;
                        if (placeHolder.ID == panel.ID)
                        {
                            int index = Controls.GetChildIndex(placeHolder);
                            Controls.Remove(placeHolder);

                            // The placeholder is disposed once removed; the panel is inserted at
                            // the placeholder's index, which attaches its handlers again through
                            // ControlAdded.
                            placeHolder.Dispose();
							
							panel.Steps = panel.Steps / 2;
							Controls.Add(panel);                            
                            Controls.SetChildIndex(panel, index);

                            int i = 0;
                            foreach (Control c in panel.Controls)
                            {
                                Point p = (Point)locations[i];
                                Size s = (Size)sizes[i];

                                c.Location = p;
                                c.Size = s;
                                i++;
                            }                            
                            // Leaves the loop straight after Controls has been changed.
                            break;
                        }
                    }
                }
            }
        }

        #endregion
    }
 
}
