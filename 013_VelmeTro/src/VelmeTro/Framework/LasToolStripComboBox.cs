using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.Framework;

namespace VelmeTro.Framework
{
    /// <summary>
    /// This class provides a flat comboboxe hosted by a toolstrip. It is suitable to insert at 
    /// the very left position of the menue bar and becomes a used to switch between applications
    /// </summary>
    class LasToolStripComboBox : ToolStripComboBox
    {
        #region variables

        private string product;
        private string company;

        /// <summary>
        /// The padding in pixels used around the icon and text in both measuring and drawing;
        /// MeasureItem and DrawDropDownItem have to agree on it.
        /// </summary>
        private int itemBorder = 10;
        #endregion

        /// <summary>
        /// initializes the demanded attributes to match the LAS design
        /// </summary>
        public LasToolStripComboBox()
        {
            #region maintain flat design
            // DropDownList without free-text editing is needed for the ComboBoxEdit area to be
            // owner-drawn like the list.
            DropDownStyle = ComboBoxStyle.DropDownList;
            FlatStyle = FlatStyle.Flat;
            #endregion
            
            #region set visual attributes
            this.Alignment = ToolStripItemAlignment.Left;
            BackColor = Color.FromArgb(228, 228, 228);
            // This width is also the minimum item width in MeasureItem, so the list is never
            // narrower than the closed box.
            Width = 190;
            #endregion

            #region event handling
            ComboBox.DrawItem += ComboBox_DrawItem;
            ComboBox.MeasureItem += ComboBox_MeasureItem;
            ComboBox.DropDownClosed += ComboBox_DropDownClosed;
            #endregion

            // needed as single event action are called for each pixel changed with mouse over state otherwise
            ComboBox.DrawMode = DrawMode.OwnerDrawVariable;
        }

        #region properties
        /// <summary>
        /// Sets the product name (nx, lds or lmd) to display when no application in the application selector is chosen.
        /// </summary>
        public string Product
        {
            get
            {
                return product;
            }
            set
            {
                product = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Sets the company name of the product name which is displayed when no  appliaction in the 
        /// application selector is chosen.
        /// </summary>
        public string Company
        {
            get
            {
                return company;
            }

            set
            {
                company = value;
                Invalidate();
            }
        }
        #endregion

        #region operations
        /// <summary>
        /// Initiliazes the size attributes of the combobox and its drop down menue which holds the application selector list
        /// </summary>
        /// <param name="sender">the object that triggered the event</param>
        /// <param name="e">the event creates information corresponging to the appropiate dropdown application list item</param>
        void ComboBox_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            // read the data corresponging to the current application selector item
            ApplicationDropdownItem info = Items[e.Index] as ApplicationDropdownItem;
         
            // determine the size of its name by drawing it onto the graphics device
            Font fnt = new Font(Owner.Font.FontFamily, 14);
            // The text is measured at 14 pt while DrawDropDownItem draws at 11 pt, which leaves
            // spare width.
            SizeF stringSize = e.Graphics.MeasureString(info.ApplicationName, fnt);
            // Fonts are GDI resources and are disposed right after measuring, because this runs
            // for every item.
            fnt.Dispose();

            // set the combo boxes height
            e.ItemHeight = itemBorder + info.Icon.Height*2 + itemBorder;
            // Mono sizes the open list as ItemHeight x item count, not by the measured heights
            ComboBox.ItemHeight = e.ItemHeight;

            // set the comboboxes width. To show both cases with and without text, the width of the longest is taken
            e.ItemWidth = Math.Max(Width, itemBorder + info.Icon.Width + itemBorder + (int)stringSize.Width + itemBorder);

            // the above is important for the consecutive application drop down list. Set its width as well
            DropDownWidth = Math.Max(DropDownWidth, e.ItemWidth);
        }

        /// <summary>
        /// Passes the control back to the menue bar
        /// </summary>
        /// <param name="sender">the object that triggered the event</param>
        /// <param name="e">the event creates information</param>
        void ComboBox_DropDownClosed(object sender, EventArgs e)
        {
            // Focus goes back to the menu strip so the closed combo box does not keep keyboard
            // focus.
            Owner.Focus();
        }

        /// <summary>
        /// Add own graphics to the combo box.
        /// </summary>
        /// <param name="sender">the object that triggered the event</param>
        /// <param name="e">the event creates information</param>
        void ComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            //proofs whether the combobox base control is about to be drawn
            bool editor = (e.State & DrawItemState.ComboBoxEdit) != 0;

            // Clears to the state's background first; the edit area and the selected list items
            // are then painted over.
            e.DrawBackground();

            //check if function was called at run-time without an application which is not from the ApplicationSelector list
            // graphics of running application are set by their applcation, not framework. Indexes of selectable items start at 0
            if (e.Index < 0)
            {
                // draw the stub of combobox as well as the drop down menue needs an own embedded drawing routine. otherwise the base control draws it.
                if (editor)
                {
                    // Index -1 in the edit area means nothing is selected; list entries never get
                    // -1, so only the edit area needs this path.
                    DrawInitialTextWhenNoSelectedApp(e);
                }
                // With a -1 index there is no item to read from Items.
                return;
            }

            // record object containing the item information 
            ApplicationDropdownItem sel = Items[e.Index] as ApplicationDropdownItem;

            #region draw text at combobox base control and dropdown menu items
            // intitially determine size of displayed application name
            string displayText = sel.ApplicationName;
            // This font is disposed at the end; DrawDropDownItem disposes it before replacing it
            // through ref.
            Font f = new Font(Owner.Font, FontStyle.Regular);
            SizeF stringSize = e.Graphics.MeasureString(displayText, f);

            // values to determine strings position
            // y-position is equal for the drop down menu items and othe combobox base controls
            float yTextPos = e.Bounds.Y + (e.Bounds.Height - stringSize.Height) / 2.0f;    
            // x-position is set at the left and right border for both cases correspondently
            float xTextPos = e.Bounds.X;                                        
            // Focus draws the list entry underlined and its icon 2 px larger on each side.
            bool focus = (e.State & DrawItemState.Focus) != 0;

            // draw the string on the correct device for combobox base controls and its drop down menu
            if (editor)
            {
                // the item will be shown as selected item of the combobox base control. This way its appearance will proper represent it
                displayText = string.Format("{0} {1}", company, displayText);   // draw a space between the company and the application name.
                // combobox base control is drawn in its solid color at start in order to erase previous state  
                using (SolidBrush backBrush = new SolidBrush(BackColor))
                    e.Graphics.FillRectangle(backBrush, e.Bounds);
            }
            else
            {
                // draw each application drop down menu item in a sophisticated way
                DrawDropDownItem(e, sel, displayText, ref f, ref stringSize, ref yTextPos, ref xTextPos, focus);
            }

            // Grey for the closed box, black for unselected list entries and white for any
            // selected state; the later tests override the earlier ones.
            Color c = Color.FromArgb(165,166,161);
            // draw string in black as the background is not highlighted
            if (!editor)  
                c = Color.Black;
            // because look5 is highlighted white, black text is consequently way off. make shure it visible anyways
            if ((e.State & DrawItemState.Selected) != 0) 
               c = Color.White;

            // actually draw the string 
            using (SolidBrush fontBrush = new SolidBrush(c))
                e.Graphics.DrawString(displayText, f, fontBrush, new RectangleF(xTextPos, yTextPos, e.Bounds.Width, e.Bounds.Height));

            // dispose font
            f.Dispose();
            #endregion
             
        }

        /// <summary>
        /// Draws the drop down list items for the combobox
        /// </summary>
        /// <param name="e">the event creates information</param>
        /// <param name="item">the application which a drop down item will correspond to</param>
        /// <param name="displayText">the text which is displayed for the application in the drop down list</param>
        /// <param name="f">the font for the application name</param>
        /// <param name="stringSize">determines how much space is necessary for the application name</param>
        /// <param name="yTextPos">the y position of the applicatin name for the drop down menu items</param>
        /// <param name="xTextPos">the x position of the applicatin name for the drop down menu items</param>
        /// <param name="focused">a flag to indicate whether a drow down item is focused</param>
        private void DrawDropDownItem(DrawItemEventArgs e, ApplicationDropdownItem item, string displayText, ref Font f, ref SizeF stringSize, ref float yTextPos, ref float xTextPos, bool focused)
        {
            // Example: for bounds of 190 x 52, a 3 px pen in the background colour draws the edge
            // and the fill covers the inner 186 x 48.
            bool selected = (e.State & DrawItemState.Selected) != 0;
            // if this item is selected, add a border to indicate that
            if (selected)
                using (SolidBrush dropdownBrush = new SolidBrush(Color.FromArgb(166, 68, 41)))
                using (Pen backPen = new Pen(BackColor, 3))
                {
                    // make sure it is visible that we are about to draw the highlighted item
                    Rectangle selectedRect = e.Bounds;
                    e.Graphics.DrawRectangle(backPen, selectedRect);
                    selectedRect.Inflate(-2, -2);
                    e.Graphics.FillRectangle(dropdownBrush, selectedRect);
                }

            #region draw picture
            // place the image of the current application and shift application name to the left respectively
            xTextPos += item.Icon.Width + itemBorder*2;
            
            // shift vertical picture position to provide image at vertically centered position
            int yImagePos = e.Bounds.Y + (e.Bounds.Height - item.Icon.Height) / 2;
            
            // collect all data like position, size of image
            Rectangle imageRect = new Rectangle(e.Bounds.X + itemBorder, yImagePos, item.Icon.Width, item.Icon.Height);
            
            // according to the specific item design picture slightly varies its size
            if (focused)
                imageRect.Inflate(2, 2);
            
            // actually draw the picture for application drop down item
            e.Graphics.DrawIcon(item.Icon, imageRect);
            #endregion

            #region regulate fonts depending on item's state
            f.Dispose();
            // underlined application name text in case of focused item
            if (focused)
                f = new Font(Owner.Font.FontFamily, 11, FontStyle.Underline);
            else
                f = new Font(Owner.Font.FontFamily, 11, FontStyle.Regular);
            #endregion

            #region final measurement for text position
            // Measured again with the 11 pt font, so the vertical centring matches the font that
            // is actually drawn.
            stringSize = e.Graphics.MeasureString(displayText, f);
            yTextPos = e.Bounds.Y + (e.Bounds.Height - stringSize.Height) / 2.0f;
            #endregion
        }

        /// <summary>
        /// draw initial text when no application is selected. text changes with variable company and product name
        /// </summary>
        /// <param name="e">the event creates information</param>
        private void DrawInitialTextWhenNoSelectedApp(DrawItemEventArgs e)
        {
            // combobox base control in background color to erase old state
            using (SolidBrush backBrush = new SolidBrush(BackColor))
                e.Graphics.FillRectangle(backBrush, e.Bounds);

            // show product name in initial state of combobox
            string s = (product != null && product.Length > 0) ? product : "";
            // A null or empty product draws an empty string, leaving only the background.
            SizeF stringSize = e.Graphics.MeasureString(s, Owner.Font);
            // determine centered y-position
            float yTextPos = e.Bounds.Y + (e.Bounds.Height - stringSize.Height) / 2.0f;
            // draw text black on grey
            e.Graphics.DrawString(s, Owner.Font, Brushes.Black, new RectangleF(e.Bounds.X, yTextPos, e.Bounds.Width, e.Bounds.Height));
        }

        /// <summary>
        /// initial this in form of center orientation
        /// </summary>
        /// <param name="e">the eventing object</param>
        protected override void OnOwnerChanged(EventArgs e)
        {
            // Takes the owner's height so the combo box fills the bar vertically; an item removed
            // from its owner (as the menu strip is disposed at exit) keeps its size.
            if (Owner != null)
                Size = new Size(Width, Owner.Height);

            // Sizing happens before base.OnOwnerChanged so the item already has its size when the
            // owner-changed event is raised.
            base.OnOwnerChanged(e);
        }
        #endregion
    }
}
