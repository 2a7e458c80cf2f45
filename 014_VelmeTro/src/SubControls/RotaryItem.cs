using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using VelmeTro.GUI;
using VelmeTro.General;

namespace VelmeTro.SubControls
{
    /// <summary>
    /// Control Represents One Selectable Item in a RotarySwitch
    /// </summary>
    [ToolboxItem(false)]
    public class RotaryItem : System.Windows.Forms.Control
    {
        #region constructor

        public RotaryItem()
        {
            // Activate double buffering
            ResizeRedraw = true;
            // Painting everything in WM_PAINT into a double buffer avoids flicker when redrawing.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            // This allows BackColor to be set to a transparent colour.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // set default Fotn
            Font = FontHelper.GetUnivers57Font(7.0f, FontStyle.Regular);
            Cursor = Cursors.Hand;
            // Items start enabled, matching the hand cursor set above.
            m_bState = true;
        }
        #endregion

        #region protected Methods
        /// <summary>
        /// Handles Mouse Up message
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            // Disabled items swallow the event, so MouseUp subscribers only hear from enabled
            // items.
            if (State == true)
            {
                base.OnMouseUp (e);
            }
        }
        /// <summary>
        /// Handles the painting of the Rotary Item
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;
            Rectangle client = ClientRectangle;

            FontHelper.ApplyTextHints(g);
            // Draw Icon or picture
            using (Font t_txtFont = FontHelper.F02_Medium)
            {
                // The width is measured in the caption font and only used to centre the caption
                // under an icon.
                SizeF t_stringSize = g.MeasureString(Text, t_txtFont);
                if (Icon != null)
                {
                    if (this.State == true)
                    {
                        // Centred horizontally, e.g. client width 40 and icon width 16 give x =
                        // 12. The caption starts 3 pixels below the icon height, leaving a gap
                        // under the icon drawn at y 1.
                        g.DrawImage(Icon, (client.Width - Icon.Width) / 2, client.Y+1, Icon.Width, Icon.Height);
                        g.DrawString(Text, t_txtFont, Brushes.Black, (client.Width - t_stringSize.Width) / 2, client.Y + 3 + Icon.Height);
                    }
                    else
                    {
                        // Draws the icon greyed out against the item's BackColor.
                        ControlPaint.DrawImageDisabled(g, Icon, (client.Width - Icon.Width) / 2, client.Y + 1, this.BackColor);
                        g.DrawString(Text, t_txtFont, Brushes.Gray, (client.Width - t_stringSize.Width) / 2, client.Y + 3 + Icon.Height);
                    }
                }
                else
                {
                    // Draw Text, no Icon specified
                    if (State == true)
                    {
                        g.DrawString(Text, t_txtFont, Brushes.Black, client.X + 1, client.Y + 1);
                    }
                    else
                    {
                        g.DrawString(Text, t_txtFont, Brushes.Gray, client.X + 1, client.Y + 1);
                    }
                }
            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// Recalculates the size of the rotary item, so that
        /// all content is visible
        /// </summary>
        private void RecalcSize()
        {
            // Arrange elements

            int icw = Width;
            int ich = Height;
            SizeF t_stringSize;
            // Reading Handle creates the window handle if it does not exist yet. The Graphics is
            // disposed straight after measuring.
            using (Graphics g = Graphics.FromHwnd(this.Handle))
            using (Font t_txtFont = FontHelper.F02_Medium)
            {
                t_stringSize = g.MeasureString(this.Text, t_txtFont);
            }

            // having icon ?
            if (Icon != null)
            {
                // Width depends on the wider of text and icon
                if (t_stringSize.Width > Icon.Width)
                {
                    // Rounding up half a pixel plus a 2 pixel margin, e.g. text 37.4 wide gives
                    // 37.9, which rounds to 38, plus 2 gives 40.
                    icw = Convert.ToInt32((t_stringSize.Width + 0.5f)) + 2;
                }
                else
                {
                    icw = Icon.Width + 2;
                }
                // Icon, 2 pixel gap, text, 2 pixel margin, e.g. icon 16 and text 13.2 high give 16
                // + 2 + 14 + 2 = 34.
                ich = Icon.Height + 2 + (Convert.ToInt32((t_stringSize.Height + 0.5f))) + 2;
            }
            else
            {
                // No Icon, so width and height depend only on Text
                icw = Convert.ToInt32((t_stringSize.Width + 0.5f)) + 2;
                ich = Convert.ToInt32((t_stringSize.Height + 0.5f)) + 2;
            }
            // Because ResizeRedraw is set, changing the size also repaints the item.
            Size = new Size(icw, ich);
        }
        #endregion
        #region Class Properties
        /// <summary>
        /// Text for the rotary item
        /// </summary>
        [Category("Item Properties"),
        Description("Text of the rotary item."),
        Browsable(true)]
        public string Text
        {
            set
            {
                m_Text = value;
                // Recalculate the size we need, in respect to our new text
                RecalcSize();
                // m_Control stays null until the item belongs to a switch. Once it does, the
                // switch is repainted so it reflects the new size.
                if (m_Control != null)
                {
                    m_Control.Refresh();
                }
            }
            get { return (m_Text); }
        }

        /// <summary>
        /// Icon for the rotary item. If no icon specified, only Text is displayed
        /// </summary>
        [Category("Item Properties"),
        Description("Icon of the rotary item."),
        Browsable(true)]
        public System.Drawing.Image Icon
        {
            set
            {
                m_Icon = value;
                // Recalc Size, so that we fit enough space for icon
                RecalcSize();
                if (m_Control != null)
                {
                    m_Control.Refresh();
                }
            }
            get { return (m_Icon); }
        }
        [Category("Item Properties"),
        Description("State of the rotary item (Enable/Disable)."),
        Browsable(true)]
        public bool State
        {
            set 
            {
                m_bState = value;
                if (m_bState == true)
                {
                    this.Cursor = Cursors.Hand;
                }
                else
                {
                    this.Cursor = Cursors.Default;
                }
                if (m_Control != null)
                {
                    m_Control.Refresh();
                }
                // Invalidate followed by Update repaints at once, so the black or grey caption
                // changes immediately.
                Invalidate();
                Update();
            }
            get { return (m_bState); }
        }
        #endregion
        #region Class Members
        /// <summary>
        /// Default Icon for the rotary item
        /// </summary>
        private Image m_Icon;
        /// <summary>
        /// Text to be displayed with the rotary item
        /// </summary>
        private String m_Text;
        /// <summary>
        /// true if rotation item is enabled
        /// </summary>
        private bool m_bState;
        /// <summary>
        /// Rotary Control that holds this Rotary Item
        /// </summary>
        internal RALVONORotarySwitch m_Control;
        #endregion

    }

    /// <summary>
    /// Design-Time support for Rotary Items
    /// </summary>
    public class RotaryItemControlDesigner:ControlDesigner
    {

        // The designer's associated control 
        private RALVONORotarySwitch MyControl;

        // Methods
        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            // The cast throws InvalidCastException if this designer is attached to anything other
            // than a RALVONORotarySwitch.
            MyControl = (RALVONORotarySwitch)component;

            ISelectionService selectionService =
                (ISelectionService)GetService(typeof(ISelectionService));

            // We make use of services provided by IComponentChangeService
            // to subscribe to the component's events.
            IComponentChangeService changeService =
                (IComponentChangeService)GetService(
                typeof(IComponentChangeService));
            // This handler must be removed again in Dispose, otherwise the change service keeps
            // calling into a disposed designer.
            changeService.ComponentRemoving +=
                new ComponentEventHandler(OnComponentRemoving);
        }
        
        private void OnComponentRemoving(object sender,
            ComponentEventArgs e)
        {
            IComponentChangeService changeService =
                (IComponentChangeService)GetService(
                typeof(IComponentChangeService));

            IDesignerHost host =
                (IDesignerHost)GetService(typeof(IDesignerHost));

            // This code deletes a Rotary item when the user right-clicks
            // the Rotary item and selects Delete.
            if (e.Component is RotaryItem)
            {
                RotaryItem myItem = (RotaryItem)e.Component;

                // ComponentRemoving fires for every component removed on the design surface, so
                // items that do not belong to this switch are ignored.
                if(MyControl.RotaryItems.Contains(myItem) == true)
                {
                    changeService.OnComponentChanging(MyControl, null);
                    MyControl.RotaryItems.Remove(myItem);
                    changeService.OnComponentChanged(MyControl, null, null, null);
                }
            }
            // This code deletes Rotary Control including all items that were
            // added to the Control.
            else if (e.Component == MyControl)
            {
                // Walk backwards so that removing an item does not shift the indexes still to be
                // visited. Each removal is wrapped in OnComponentChanging/OnComponentChanged so
                // the designer records the change to the switch, and DestroyComponent then removes
                // the item from the design container.
                for (int i = MyControl.RotaryItems.Count - 1; i >= 0; i--)
                {
                    RotaryItem myItem = MyControl.RotaryItems[i];
                    changeService.OnComponentChanging(MyControl, null);
                    MyControl.RotaryItems.Remove(myItem);
                    host.DestroyComponent (myItem);
                    changeService.OnComponentChanged(MyControl, null, null, null);
                }
            }
        }
        
        protected override void Dispose(bool disposing)
        {
            ISelectionService selectionService =
                (ISelectionService)GetService(typeof(ISelectionService));
            IComponentChangeService changeService =
                (IComponentChangeService)GetService(typeof(IComponentChangeService));
            // A new delegate with the same target and method compares equal, so this removes the
            // handler added in Initialize.
            changeService.ComponentRemoving -=
                new ComponentEventHandler(OnComponentRemoving);
            base.Dispose(disposing);
        }
        // The rotary items belonging to the control, so that they are
        // copied and deleted together with it at design time.
        public override System.Collections.ICollection AssociatedComponents
        {
            get { return MyControl.RotaryItems;}
        }

    }//class RotaryItemControlDesigner




}
