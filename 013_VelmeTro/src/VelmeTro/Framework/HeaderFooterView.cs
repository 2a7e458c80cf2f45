/*
 * A dialog for editing the left, centre and right parts of a header or footer, inserting
 * predefined field markup into those boxes and asking the caller to choose a font. The caller must
 * call SetPredefinedFields before any field button is clicked, because that is where the pop-up
 * menu the buttons show gets created. Clicking a field button records which text box the next
 * field goes into; choosing a menu item then splices that field's markup into that box. The dialog
 * does not pick a font itself: it raises SelectFont, and the caller sends back the text to show
 * through ShowFontDescription. HeaderView and FooterView differ only in the window title they
 * load.
 */
namespace VelmeTro.Framework
{
   using System;
   using System.ComponentModel;
   using System.Drawing;
   using System.Windows.Forms;
   using VelmeTro.Framework.ViewPrinter;
   using VelmeTro.GUI;
   using VelmeTro.SubControls;

   /// <summary>
   /// Dialog for defining header/footer text.
   /// </summary>
   public class HeaderFooterView : RALVONOForm, IHeaderFooterView
   {
      #region Event Stuff
      /// <summary>
      /// Raised by the font button with an empty EventArgs; nothing else happens on that click.
      /// </summary>
      public event SelectFontEventHandler SelectFont;
      /// <summary>
      /// Raised from OnFormClosing with the same args object, before the base class runs its own
      /// closing logic.
      /// </summary>
      public event FormClosingEventHandler Closing;

      #endregion
      /// <summary>
      /// Null until SetPredefinedFields runs, and the three field-button handlers call Show on it
      /// without a null check.
      /// </summary>
      private RALVONOContextMenu availableFields;

      /// <summary>
      /// The text box the next chosen field is inserted into. It stays null until one of the field
      /// buttons is clicked, and while it is null a menu choice changes nothing.
      /// </summary>
      private TextBox currentText;

      private System.ComponentModel.IContainer components;

      #region controls

      private TextBox _leftTextDefinition;
      private Label _definitionLabel;
      private RALVONOButton _selectFont;
      private TextBox _fontDescription;
      private Label _fontLabel;
      private RALVONOButton _ok;
      private RALVONOButton _cancel;
      private Label ralvonoLabel1;
      private TextBox _centreTextDefinition;
      private Label ralvonoLabel2;
      private TextBox _rightTextDefinition;
      private RALVONOButton leftFieldBtn;
      private RALVONOButton centreFieldBtn;
      private RALVONOButton rightFieldBtn;
      #endregion

      /// <summary>
      /// Constructor.
      /// </summary>
      public HeaderFooterView()
      {
         InitializeComponent();

         // With the title-bar buttons and the control box off, the dialog is closed through OK or
         // Cancel, which are also the Enter and Escape buttons.
         MaximizeButton = false;
         MinimizeButton = false;
         CloseButton = false;
      }

      /// <summary>
      /// Display the current font being used for header/footer
      /// </summary>
      public void ShowFontDescription(string description)
      {
         this._fontDescription.Text = description;
      }

      /// <summary>
      /// This will get validated predefined fields that
      /// can be placed in the header.
      /// </summary>
      public void SetPredefinedFields(Field[] fieldNames)
      {
         if(this.availableFields == null)
         {
            this.availableFields = new RALVONOContextMenu();
         }
         this.availableFields.AllowLayeredShadow = false;
         // Clearing lets repeated calls replace the field list instead of appending to it. A null
         // array throws in the foreach.
         this.availableFields.MenuCommands.Clear();
         foreach(Field field in fieldNames)
         {
            MenuCommand cmd = new MenuCommand();
            cmd.Text = field.ToString();
            // The Field is kept in Tag so cmd_Click can read its MarkUp later.
            cmd.Tag = field;
            cmd.Click += new EventHandler(cmd_Click);
            this.availableFields.MenuCommands.Add(cmd);
         }
      }

      public string LeftJustifiedText
      {
         get
         {
            return this._leftTextDefinition.Text;
         }
         set
         {
            this._leftTextDefinition.Text = value;
         }
      }

      public string RightJustifiedText
      {
         get
         {
            return this._rightTextDefinition.Text;
         }
         set
         {
            this._rightTextDefinition.Text = value;
         }
      }

      public string CentreJustifiedText
      {
         get
         {
            return this._centreTextDefinition.Text;
         }
         set
         {
            this._centreTextDefinition.Text = value;
         }
      }

      // -----------------------------------------------------------------
      /// <summary>
      /// Called to load all strings
      /// </summary>
      protected virtual void LoadResourceStrings()
      {
      }

      // -----------------------------------------------------------------
      /// <summary>
      /// Raise SelectFont event.
      /// </summary>
      private void _selectFont_Click(object sender, System.EventArgs e)
      {
         if(this.SelectFont != null)
         {
            this.SelectFont(this, new System.EventArgs());
         }
      }

      private void leftFieldBtn_Click(object sender, EventArgs e)
      {
         this.currentText = this._leftTextDefinition;
         // Opens the field menu at the button's top-right corner, in form coordinates.
         this.availableFields.Show(this, new System.Drawing.Point(this.leftFieldBtn.Right, this.leftFieldBtn.Top));
      }

      private void centreFieldBtn_Click(object sender, EventArgs e)
      {
         this.currentText = this._centreTextDefinition;
         this.availableFields.Show(this, new System.Drawing.Point(this.centreFieldBtn.Right, this.centreFieldBtn.Top));
      }

      private void rightFieldBtn_Click(object sender, EventArgs e)
      {
         this.currentText = this._rightTextDefinition;
         this.availableFields.Show(this, new System.Drawing.Point(this.rightFieldBtn.Right, this.rightFieldBtn.Top));
      }

      private void cmd_Click(object sender, EventArgs e)
      {
         if(sender is MenuCommand)
         {
            // If the Tag holds no Field, field is null and reading MarkUp below throws.
            Field field = ((MenuCommand)sender).Tag as Field;
            if(this.currentText != null)
            {
               string str = this.currentText.Text;
               // A selection is replaced by the markup. For example, with the text "Total N" and
               // "N" selected (start 6, length 1), markup "{m}" gives "Total " after Remove and
               // then "Total {m}" after Insert. With no selection, the markup is inserted at the
               // caret, so an empty box ends up holding just the markup.
               if(this.currentText.SelectionLength > 0)
               {
                  str = this.currentText.Text.Remove(this.currentText.SelectionStart, this.currentText.SelectionLength).Insert(this.currentText.SelectionStart, field.MarkUp);
               }
               else
               {
                  str = this.currentText.Text.Insert(this.currentText.SelectionStart, field.MarkUp);
               }

               this.currentText.Text = str;
            }
         }
      }

      /// <summary>
      /// Raise the Closing event.
      /// </summary>
      /// <param name="e"></param>
      protected override void OnFormClosing(FormClosingEventArgs e)
      {
         // Subscribers see the args first, so if one sets Cancel, the base handling receives the
         // same value.
         if(this.Closing != null)
         {
            this.Closing(this, e);
         }
         base.OnFormClosing(e);
      }

      protected override void Dispose(bool disposing)
      {
         if(disposing && (this.components != null))
         {
            this.components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Sizes, positions and captions come from the form's resources through ApplyResources. _ok
      /// and _cancel carry DialogResult values, so a modal show returns OK or Cancel. The field
      /// buttons are left out of tab order.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HeaderFooterView));
         this._leftTextDefinition = new TextBox();
         this._definitionLabel = new Label();
         this._selectFont = new RALVONOButton();
         this._fontDescription = new TextBox();
         this._fontLabel = new Label();
         this._ok = new RALVONOButton();
         this._cancel = new RALVONOButton();
         this.ralvonoLabel1 = new Label();
         this._centreTextDefinition = new TextBox();
         this.ralvonoLabel2 = new Label();
         this._rightTextDefinition = new TextBox();
         this.leftFieldBtn = new RALVONOButton();
         this.centreFieldBtn = new RALVONOButton();
         this.rightFieldBtn = new RALVONOButton();
         ((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).BeginInit();
         this.SuspendLayout();
         //
         // MinimizeBtnBox
         //
         resources.ApplyResources(this.MinimizeBtnBox, "MinimizeBtnBox");
         //
         // MaximizeBtnBox
         //
         resources.ApplyResources(this.MaximizeBtnBox, "MaximizeBtnBox");
         //
         // CloseBtnBox
         //
         resources.ApplyResources(this.CloseBtnBox, "CloseBtnBox");
         //
         // _leftTextDefinition
         //
         resources.ApplyResources(this._leftTextDefinition, "_leftTextDefinition");
         this._leftTextDefinition.BackColor = System.Drawing.Color.White;
         this._leftTextDefinition.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         this._leftTextDefinition.ForeColor = System.Drawing.Color.Black;
         this._leftTextDefinition.Name = "_leftTextDefinition";
         //
         // _definitionLabel
         //
         resources.ApplyResources(this._definitionLabel, "_definitionLabel");
         this._definitionLabel.Name = "_definitionLabel";
         //
         // _selectFont
         //
         resources.ApplyResources(this._selectFont, "_selectFont");
         this._selectFont.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
         this._selectFont.CornerType = VelmeTro.GUI.RoundedCorner.All;
         this._selectFont.FixAlignment = true;
         this._selectFont.FixButtonSize = VelmeTro.GUI.ButtonSize.Normal;
         this._selectFont.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
         this._selectFont.RALVONOContextMenu = null;
         this._selectFont.Name = "_selectFont";
         this._selectFont.SecondTextLine = "";
         this._selectFont.UseVisualStyleBackColor = false;
         this._selectFont.Valid = false;
         this._selectFont.Click += new EventHandler(_selectFont_Click);
         //
         // _fontDescription
         //
         resources.ApplyResources(this._fontDescription, "_fontDescription");
         this._fontDescription.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
         this._fontDescription.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         this._fontDescription.ForeColor = System.Drawing.Color.Black;
         this._fontDescription.Name = "_fontDescription";
         this._fontDescription.ReadOnly = true;
         this._fontDescription.TabStop = false;
         //
         // _fontLabel
         //
         resources.ApplyResources(this._fontLabel, "_fontLabel");
         this._fontLabel.Name = "_fontLabel";
         //
         // _ok
         //
         resources.ApplyResources(this._ok, "_ok");
         this._ok.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
         this._ok.CornerType = VelmeTro.GUI.RoundedCorner.All;
         this._ok.DialogResult = DialogResult.OK;
         this._ok.FixAlignment = true;
         this._ok.FixButtonSize = VelmeTro.GUI.ButtonSize.Normal;
         this._ok.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
         this._ok.RALVONOContextMenu = null;
         this._ok.Name = "_ok";
         this._ok.SecondTextLine = "";
         this._ok.UseVisualStyleBackColor = false;
         this._ok.Valid = false;
         //
         // _cancel
         //
         resources.ApplyResources(this._cancel, "_cancel");
         this._cancel.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
         this._cancel.CornerType = VelmeTro.GUI.RoundedCorner.All;
         this._cancel.DialogResult = DialogResult.Cancel;
         this._cancel.FixAlignment = true;
         this._cancel.FixButtonSize = VelmeTro.GUI.ButtonSize.Normal;
         this._cancel.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
         this._cancel.RALVONOContextMenu = null;
         this._cancel.Name = "_cancel";
         this._cancel.SecondTextLine = "";
         this._cancel.UseVisualStyleBackColor = false;
         this._cancel.Valid = false;
         //
         // ralvonoLabel1
         //
         resources.ApplyResources(this.ralvonoLabel1, "ralvonoLabel1");
         this.ralvonoLabel1.Name = "ralvonoLabel1";
         //
         // _centreTextDefinition
         //
         resources.ApplyResources(this._centreTextDefinition, "_centreTextDefinition");
         this._centreTextDefinition.BackColor = System.Drawing.Color.White;
         this._centreTextDefinition.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         this._centreTextDefinition.ForeColor = System.Drawing.Color.Black;
         this._centreTextDefinition.Name = "_centreTextDefinition";
         //
         // ralvonoLabel2
         //
         resources.ApplyResources(this.ralvonoLabel2, "ralvonoLabel2");
         this.ralvonoLabel2.Name = "ralvonoLabel2";
         //
         // _rightTextDefinition
         //
         resources.ApplyResources(this._rightTextDefinition, "_rightTextDefinition");
         this._rightTextDefinition.BackColor = System.Drawing.Color.White;
         this._rightTextDefinition.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         this._rightTextDefinition.ForeColor = System.Drawing.Color.Black;
         this._rightTextDefinition.Name = "_rightTextDefinition";
         //
         // leftFieldBtn
         //
         resources.ApplyResources(this.leftFieldBtn, "leftFieldBtn");
         this.leftFieldBtn.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
         this.leftFieldBtn.CornerType = VelmeTro.GUI.RoundedCorner.All;
         this.leftFieldBtn.FixAlignment = true;
         this.leftFieldBtn.FixButtonSize = VelmeTro.GUI.ButtonSize.V_Small;
         this.leftFieldBtn.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
         this.leftFieldBtn.RALVONOContextMenu = null;
         this.leftFieldBtn.Name = "leftFieldBtn";
         this.leftFieldBtn.SecondTextLine = "";
         this.leftFieldBtn.TabStop = false;
         this.leftFieldBtn.UseVisualStyleBackColor = false;
         this.leftFieldBtn.Valid = false;
         this.leftFieldBtn.Click += new EventHandler(this.leftFieldBtn_Click);
         //
         // centreFieldBtn
         //
         resources.ApplyResources(this.centreFieldBtn, "centreFieldBtn");
         this.centreFieldBtn.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
         this.centreFieldBtn.CornerType = VelmeTro.GUI.RoundedCorner.All;
         this.centreFieldBtn.FixAlignment = true;
         this.centreFieldBtn.FixButtonSize = VelmeTro.GUI.ButtonSize.V_Small;
         this.centreFieldBtn.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
         this.centreFieldBtn.RALVONOContextMenu = null;
         this.centreFieldBtn.Name = "centreFieldBtn";
         this.centreFieldBtn.SecondTextLine = "";
         this.centreFieldBtn.TabStop = false;
         this.centreFieldBtn.UseVisualStyleBackColor = false;
         this.centreFieldBtn.Valid = false;
         this.centreFieldBtn.Click += new EventHandler(this.centreFieldBtn_Click);
         //
         // rightFieldBtn
         //
         resources.ApplyResources(this.rightFieldBtn, "rightFieldBtn");
         this.rightFieldBtn.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
         this.rightFieldBtn.CornerType = VelmeTro.GUI.RoundedCorner.All;
         this.rightFieldBtn.FixAlignment = true;
         this.rightFieldBtn.FixButtonSize = VelmeTro.GUI.ButtonSize.V_Small;
         this.rightFieldBtn.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
         this.rightFieldBtn.RALVONOContextMenu = null;
         this.rightFieldBtn.Name = "rightFieldBtn";
         this.rightFieldBtn.SecondTextLine = "";
         this.rightFieldBtn.TabStop = false;
         this.rightFieldBtn.UseVisualStyleBackColor = false;
         this.rightFieldBtn.Valid = false;
         this.rightFieldBtn.Click += new EventHandler(this.rightFieldBtn_Click);
         //
         // HeaderFooterView
         //
         this.AcceptButton = this._ok;
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = AutoScaleMode.Font;
         this.CancelButton = this._cancel;
         this.ControlBox = false;
         this.Controls.Add(this.rightFieldBtn);
         this.Controls.Add(this.centreFieldBtn);
         this.Controls.Add(this.leftFieldBtn);
         this.Controls.Add(this.ralvonoLabel2);
         this.Controls.Add(this._rightTextDefinition);
         this.Controls.Add(this.ralvonoLabel1);
         this.Controls.Add(this._centreTextDefinition);
         this.Controls.Add(this._cancel);
         this.Controls.Add(this._ok);
         this.Controls.Add(this._fontLabel);
         this.Controls.Add(this._fontDescription);
         this.Controls.Add(this._selectFont);
         this.Controls.Add(this._definitionLabel);
         this.Controls.Add(this._leftTextDefinition);
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "HeaderFooterView";
         this.Resizeable = false;
         this.Shadow = false;
         this.ShowInTaskbar = false;
         //
         // HeaderFooterView
         //
         this.Controls.SetChildIndex(this._leftTextDefinition, 0);
         this.Controls.SetChildIndex(this._definitionLabel, 0);
         this.Controls.SetChildIndex(this._selectFont, 0);
         this.Controls.SetChildIndex(this._fontDescription, 0);
         this.Controls.SetChildIndex(this._fontLabel, 0);
         this.Controls.SetChildIndex(this._ok, 0);
         this.Controls.SetChildIndex(this._cancel, 0);
         this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
         this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
         this.Controls.SetChildIndex(this.CloseBtnBox, 0);
         this.Controls.SetChildIndex(this._centreTextDefinition, 0);
         this.Controls.SetChildIndex(this.ralvonoLabel1, 0);
         this.Controls.SetChildIndex(this._rightTextDefinition, 0);
         this.Controls.SetChildIndex(this.ralvonoLabel2, 0);
         this.Controls.SetChildIndex(this.leftFieldBtn, 0);
         this.Controls.SetChildIndex(this.centreFieldBtn, 0);
         this.Controls.SetChildIndex(this.rightFieldBtn, 0);
         ((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).EndInit();
         this.ResumeLayout(false);
         this.PerformLayout();
      }
   }

   #region HeaderView
   /// <summary>
   /// Sets the window title for header editing. The constructor calls LoadResourceStrings once the
   /// base constructor has built the controls.
   /// </summary>
   internal class HeaderView : HeaderFooterView
   {
      /// <summary>
      /// Setup the title and load any text
      /// </summary>
      public HeaderView()
      {
         this.LoadResourceStrings();
      }

      /// <summary>
      /// Load strings for localization
      /// </summary>
      protected override void LoadResourceStrings()
      {
         base.LoadResourceStrings();
         this.Text = PrintingStrings.HeaderTextSetup;
      }
   }
   #endregion

   #region FooterView
   /// <summary>
   /// The footer counterpart of HeaderView, which sets the footer title instead.
   /// </summary>
   internal class FooterView : HeaderFooterView
   {
      /// <summary>
      /// Setup the title and load any text
      /// </summary>
      public FooterView()
      {
         this.LoadResourceStrings();
      }

      /// <summary>
      /// Load strings for localization
      /// </summary>
      protected override void LoadResourceStrings()
      {
         base.LoadResourceStrings();
         this.Text = PrintingStrings.FooterTextSetup;
      }
   }
   #endregion

   /// <summary>
   /// Carries a StringAlignment value in a public field set by the constructor.
   /// </summary>
   public class TextAlignmentEventArgs : EventArgs
   {
      public StringAlignment Alignment;
      public TextAlignmentEventArgs(StringAlignment alignment)
      {
         this.Alignment = alignment;
      }
   }

   /// <summary>
   /// Carries a field name as a plain string.
   /// </summary>
   public class PredefinedFieldEventArgs : EventArgs
   {
      public string FieldName;
      public PredefinedFieldEventArgs(string fieldName)
      {
         this.FieldName = fieldName;
      }
   }

   /// <summary>
   /// Carries one text definition string.
   /// </summary>
   public class TextEntryEventArgs : EventArgs
   {
      public string Definition;
      public TextEntryEventArgs(string definition)
      {
         this.Definition = definition;
      }
   }
}
