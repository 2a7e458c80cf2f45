/*
 * Presents an editable grid of magnification settings (name, factor, length, unit) bound to a
 * caller-supplied List<MagnificationSetting>, and reports user edits through events. When a cell
 * enters edit mode, EditingControlShowing attaches key and text handlers to the grid's editing
 * control. Those handlers route by the selected cell's column to name or numeric checks, and
 * CellEndEdit detaches them again. The checks share one rollback snapshot: KeyDown stores the text
 * and selection, and TextChanged restores them if the new text breaks the length, precision or
 * range rules. CellValidating then marks bad names, factors or lengths with error text. Selection,
 * double-click and begin-edit raise events that show or hide a distance line and report the
 * selected row and its length.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using VelmeTro.GUI;

namespace VelmeTro.Framework
{
    public class MagnificationPreferencesControl : Form, IMagnificationPreferencesView
    {
        /// <summary>
        /// Digits accepted by the numeric key filter; the culture's decimal separator is checked
        /// separately.
        /// </summary>
        private const string NumericChars = "0123456789";

        private const char BackspaceChar = '\b';

        /// <summary>
        /// Inclusive bounds used by IsValidMagnification and by the live text check; a zero value
        /// is tolerated only while typing.
        /// </summary>
        private const double MinimumMagnificationFactor = 0.001;

        private const double MaximumMagnificationFactor = 999;

        /// <summary>
        /// Maximum digits after the decimal separator, as counted by GetPrecision; for example
        /// "12.345" is kept but "1.2345" rolls back.
        /// </summary>
        private const int DecimalPrecision = 3;

        /// <summary>
        /// Name text longer than this is rolled back in nameTextBox_TextChanged.
        /// </summary>
        private const int MaximumNameLength = 11;

        /// <summary>
        /// Column Name values used to route editing-control events; each must match the Name given
        /// in SetupCalibrationGrid.
        /// </summary>
        private const string NameColumn = "NameColumn";

        private const string MagnificationColumn = "MagnificationColumn";

        private const string LengthColumn = "LengthColumn";

        private const string UnitColumn = "UnitColumn";

        /// <summary>
        /// Used as the default for both a missing length and a missing magnification factor.
        /// </summary>
        private const double DefaultLengthValue = 1;

        private const UnitStrings DefaultUnits = UnitStrings.Microns;

        /// <summary>
        /// These positions follow the order in which SetupCalibrationGrid adds the columns, and
        /// CellBeginEdit and SetCalibrationLineVisibility compare them with e.ColumnIndex, so
        /// adding or reordering columns must keep them in step.
        /// </summary>
        private const int NameColumnIndex = 0;

        private const int MagnificationColumnIndex = 1;

        private const int LengthColumnIndex = 2;

        private const int UnitColumnIndex = 3;

        /// <summary>
        /// Snapshot taken on KeyDown and restored by the TextChanged handlers when an edit is
        /// rejected; name and numeric cells share it because only one editing text box is active at
        /// a time.
        /// </summary>
        private string _rollbackText = "";

        /// <summary>
        /// False while Control is held, so shortcut keystrokes skip the numeric filter.
        /// </summary>
        private bool _validateKeyPress;

        /// <summary>
        /// Set while a rollback writes Text, which raises TextChanged again; the handlers return
        /// early on it so they don't validate their own restore.
        /// </summary>
        private bool _rollingBack;

        private int _selectionStart;

        private int _selectionLength;

        /// <summary>
        /// Supplies the unit list bound to the Unit combo-box column.
        /// </summary>
        private readonly UnitsDataSource _dataSource = new UnitsDataSource();

        private readonly ResourceManager _resourceManager;

        /// <summary>
        /// The editing controls currently hooked, kept so CellEndEdit can detach the same
        /// instances.
        /// </summary>
        private DataGridViewTextBoxEditingControl _textBox;

        private DataGridViewComboBoxEditingControl _comboBox;

        /// <summary>
        /// Colours saved when the grid is disabled and restored when it is re-enabled.
        /// </summary>
        private Color _gridBackGround;

        private Color _gridForeColor;

        private IContainer components;

        private TabControl tabControl;

        private TabPage magnificationTabPage;

        private ToolTip toolTip1;

        private RALVONOLabel InstructionLabel2;

        /// <summary>
        /// The calibration grid displays the valid and invalid magnifications and any
        /// user defined named magnifications
        /// </summary>
        private DataGridView _calibDataView;

        /// <summary>
        /// Constructor
        /// </summary>
        public MagnificationPreferencesControl()
        {
            // InitializeComponent must run first because it creates _calibDataView, and the
            // resource manager must exist before SetupCalibrationGrid loads the column header
            // texts.
            InitializeComponent();
            _resourceManager = new ResourceManager("VelmeTro.Framework.EZ4DStrings", Assembly.GetExecutingAssembly());
            SetupCalibrationGrid();
        }

        /// <summary>
        /// The magnfication tab form
        /// </summary>
        public TabPage MagnificationTabPage => magnificationTabPage;

        /// <summary>
        /// Manages magnification and laser calibration
        /// </summary>
        public List<MagnificationSetting> Magnifications
        {
            // Returns null if the grid is unbound or bound to another type.
            get { return _calibDataView.DataSource as List<MagnificationSetting>; }
            set
            {
                // A null list is ignored, leaving the grid bound to its previous list.
                if (value == null)
                    return;

                // CellValidating is detached while rebinding, so the binding itself doesn't run
                // cell validation and set error text.
                _calibDataView.CellValidating -= _calibDataView_CellValidating;
                _calibDataView.DataSource = value;
                _calibDataView.CellValidating += _calibDataView_CellValidating;
            }
        }

        /// <summary>
        /// Does the magnification name already exist in the grid
        /// </summary>
        private bool IsDuplicateName(int row, string name)
        {
            // Empty names count as duplicates, so they are never treated as a valid unique name.
            if (string.IsNullOrEmpty(name))
            {
                return true;
            }

            bool duplicateName = false;

            if (name.Length > 0)
            {
                // Compares against every other row's Name cell and skips the row being edited; the
                // comparison is exact and case-sensitive, so "Low" and "low" are distinct.
                for (int i = 0; i < _calibDataView.Rows.Count; ++i)
                {
                    if (row == i)
                        continue;

                    object cellValue = _calibDataView.Rows[i].Cells[NameColumnIndex].Value;
                    if (cellValue == null || cellValue.ToString() != name)
                        continue;

                    duplicateName = true;
                    break;
                }
            }
            return duplicateName;
        }

        /// <summary>
        /// Loads a value from the EZ4 string table
        /// </summary>
        private string LoadResourceString(string name)
        {
            return _resourceManager.GetString(name);
        }

        /// <summary>
        /// Is the magnification a valid numeric magnification within range
        /// </summary>
        private bool IsValidMagnification(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }
            double result;
            bool validNum = MagnificationSetting.TryParseMagnificationFactor(text, out result);

            // Accepts only text that parses and falls within 0.001 to 999 inclusive; for example,
            // "0.0005" fails the lower bound.
            return (validNum) && (result >= MinimumMagnificationFactor) && (result <= MaximumMagnificationFactor);
        }

        /// <summary>
        /// Determines the precision of the input numeric text
        /// </summary>
        /// <param name="numericText"></param>
        /// <returns></returns>
        private static int GetPrecision(string numericText)
        {
            int precision = 0;
            // Looks for any character of the current culture's decimal separator, and the
            // precision is 0 when there is none. For "2.50" the separator is at index 1, giving 4
            // - 1 - 1 = 2 digits.
            int dotIndex = numericText.IndexOfAny(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToCharArray());
            if (dotIndex >= 0)
            {
                precision = numericText.Length - dotIndex - 1;
            }

            return precision;
        }

        /// <summary>
        /// Records the state prior to the keypress modifying the text box
        /// </summary>
        private void NumericTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            var text = sender as TextBox;
            _rollbackText = text.Text;
            _selectionStart = text.SelectionStart;
            _selectionLength = text.SelectionLength;
            // Holding Control turns off KeyPress filtering so shortcuts such as copy and paste
            // pass; pasted text in the magnification column is still checked in TextChanged.
            _validateKeyPress = (e.Modifiers & Keys.Control) != Keys.Control;
        }

        /// <summary>
        /// Control how and what is entered into the textbox
        /// </summary>
        private void NumericTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Backspace is always allowed so the user can delete.
            if (!_validateKeyPress || e.KeyChar == BackspaceChar)
                return;

            string dotSep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

            string testChar = e.KeyChar.ToString();
            // The key is swallowed unless it is a digit or part of the decimal separator.
            bool processThisKey = NumericChars.Contains(testChar) || dotSep.Contains(testChar);
            e.Handled = !processThisKey;

            var currentBox = sender as TextBox;
            if (currentBox == null || testChar != dotSep)
                return;

            // A second decimal separator is rejected: the key is swallowed when the text already
            // contains one.
            e.Handled = currentBox.Text.Contains(testChar);
        }

        /// <summary>
        /// Changes the text to numerical
        /// </summary>
        private void magnificationTextBox_TextChanged(object sender)
        {
            // Skips the TextChanged raised by this handler's own rollback.
            if (_rollingBack)
            {
                return;
            }

            TextBox textBox = (TextBox)sender;
            string textToValidate = textBox.Text;

            // Empty text is allowed so the user can clear the cell before retyping.
            if (textToValidate.Length <= 0)
            {
                return;
            }

            double result;
            bool validNum = MagnificationSetting.TryParseMagnificationFactor(textToValidate, out result);
            int precision = GetPrecision(textToValidate);
            // Accepts at most three decimals and a value inside the range, but also lets a zero
            // result through so that intermediate entries like "0" or "0.0" can be typed on the
            // way to "0.05". Anything else, such as "1000" or "1.2345", falls to the rollback.
            if (precision <= DecimalPrecision &&
                (validNum || result == 0) &&
                (result >= MinimumMagnificationFactor || result == 0) &&
                result <= MaximumMagnificationFactor)
            {
                return;
            }

            //rollback because something is wrong!
            _rollingBack = true;
            // Restores the text and selection captured on KeyDown; the flag is cleared in finally
            // so a failure during the restore can't leave later edits unvalidated.
            try
            {
                textBox.Text = _rollbackText;
                textBox.SelectionStart = _selectionStart;
                textBox.SelectionLength = _selectionLength;
            }
            finally
            {
                _rollingBack = false;
            }
        }

        /// <summary>
        /// Saves the state prior hitting the key
        /// </summary>
        private void nameTextBox_KeyDown(object sender)
        {
            // Takes the same snapshot as the numeric KeyDown, but with no Control-key tracking
            // because name text isn't filtered per key.
            TextBox textBox = (TextBox)sender;
            _rollbackText = textBox.Text;
            _selectionStart = textBox.SelectionStart;
            _selectionLength = textBox.SelectionLength;
        }

        /// <summary>
        /// Limit the characters that can be inputted here
        /// </summary>
        private void nameTextBox_TextChanged(object sender)
        {
            if (_rollingBack)
            {
                return;
            }

            TextBox textBox = (TextBox)sender;
            // Only the length is limited here; duplicate names are flagged later in
            // CellValidating.
            if (textBox.Text.Length <= MaximumNameLength)
            {
                return;
            }
            //rollback because string is too long
            _rollingBack = true;
            try
            {
                textBox.Text = _rollbackText;
                textBox.SelectionStart = _selectionStart;
                textBox.SelectionLength = _selectionLength;
            }
            finally
            {
                _rollingBack = false;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Set the calibration settings needed to be displayed and
        /// initiate unit data source for our combobox
        /// </summary>
        private void SetupCalibrationGrid()
        {
            // Turns off automatic columns so only the four columns below appear, at the positions
            // the index constants expect.
            _calibDataView.AutoGenerateColumns = false;

            //-- Name column
            var nameColumn =
                new DataGridViewTextBoxColumn
                {
                    Name = NameColumn,
                    HeaderText = LoadResourceString("NameColunmHeader"),
                    DataPropertyName = "Name",
                    Width = 175
                };

            _calibDataView.Columns.Add(nameColumn);

            //--Magnification column
            var magnificationColumn
                    = new DataGridViewTextBoxColumn
                    {
                        Name = MagnificationColumn,
                        HeaderText = LoadResourceString("MagnificationColumnHeader"),
                        DataPropertyName = "MagnificationFactor",
                        Width = 100
                    };

            _calibDataView.Columns.Add(magnificationColumn);

            //--Length column
            var lengthColumn
                = new DataGridViewTextBoxColumn
                {
                    Name = LengthColumn,
                    HeaderText = LoadResourceString("LengthColumnHeader"),
                    DataPropertyName = "Length",
                    MaxInputLength = 10,
                    Width = 85
                };

            _calibDataView.Columns.Add(lengthColumn);

            //--Unit column
            var unitColumn = new DataGridViewComboBoxColumn
            {
                Name = UnitColumn,
                HeaderText = LoadResourceString("UnitColumnHeader"),
                Width = 90,
                DataSource = _dataSource.GetUnitsDataList(),
                DisplayMember = "DisplayValue",
                ValueMember = "Unit",
                DataPropertyName = "Unit",
                ValueType = typeof(UnitStrings)
            };

            // The Unit column stores UnitStrings values through the data source's Unit member and
            // shows DisplayValue, so cell values are enum values rather than display text.
            _calibDataView.Columns.Add(unitColumn);
        }

        /// <summary>
        /// Visually reflect the panel as enabled or disabled
        /// </summary>
        private void _calibDataView_EnabledChanged(object sender, EventArgs e)
        {
            // Clears the selection so no highlighted row stands out on a disabled grid.
            _calibDataView.ClearSelection();
            if (!_calibDataView.Enabled)
            {
                // Colours are captured only when disabling, so the restore branch relies on an
                // earlier disable having stored them.
                _gridBackGround = _calibDataView.BackColor;
                _gridForeColor = _calibDataView.ForeColor;
                _calibDataView.BackColor = Color.LightGray;
                _calibDataView.ForeColor = Color.LightGray;
                SetColumnHeaderForeColor(Color.LightGray);
            }
            else
            {
                _calibDataView.BackColor = _gridBackGround;
                _calibDataView.ForeColor = _gridForeColor;
                SetColumnHeaderForeColor(_gridForeColor);
            }

        }

        private void SetColumnHeaderForeColor(Color color)
        {
            foreach (DataGridViewColumn col in _calibDataView.Columns)
            {
                // Assigns a fresh style, which replaces any other header style settings along with
                // the foreground colour.
                col.HeaderCell.Style = new DataGridViewCellStyle { ForeColor = color };
            }
        }
        /// <summary>
        /// Checks whether the deleted is DEL key.If so removes the selected record.
        /// Only one record can be deleted at a time.
        /// </summary>
        private void _calibDataView_KeyDown(object sender, KeyEventArgs e)
        {
            // Acts only on the Delete key with a selected, current row; user row deletion is
            // turned off in InitializeComponent, so this is the only delete path.
            if ((_calibDataView.SelectedRows.Count <= 0) ||
                (e.KeyCode != Keys.Delete) ||
                (_calibDataView.CurrentRow == null))
            {
                return;
            }

            // The setting is removed from the bound list and an undefined placeholder is appended,
            // so the row count stays the same. The grid is then refreshed because a plain List
            // doesn't notify the grid of changes.
            Magnifications.RemoveAt(_calibDataView.CurrentRow.Index);
            Magnifications.Add(MagnificationSetting.GetUndefined());
            RefreshMagnificationGrid();
        }

        /// <summary>
        /// Sets Calibration line panel in the grid enabled or disabled.
        /// </summary>
        /// <param name="visible">true</param>
        public void SetCalibrationPanelVisible(bool visible)
        {
            // Disabling the grid triggers the grey styling in _calibDataView_EnabledChanged.
            _calibDataView.Enabled = visible;
        }

        /// <summary>
        /// Selected row index
        /// </summary>
        public int SelectedRow
        {
            get
            {
                //First/default value will be (if rows) we want to return - 
                //it should be the current displayed selected row
                if (_calibDataView.SelectedRows.Count > 0)
                {
                    // MultiSelect is off, so at most one row is selected; the property returns -1
                    // when no row is.
                    return _calibDataView.SelectedRows[0].Index;
                }

                return -1;
            }
        }

        /// <summary>
        /// Event for anyone interested in the selected magnifiction changing
        /// </summary>
        public event EventHandler<RowEventArgs> SelectedMagnificationChanged;

        public event EventHandler<UnitEventArgs> SelectedUnitChanged;

        public event EventHandler<RowEventArgs> LengthValueChanged;

        /// <summary>
        /// Raised when the magnification factor is modified by user editing
        /// </summary>
        public event EventHandler<RowEventArgs> MagnificationTextChanged;

        public event EventHandler<RowEventArgs> ShowDistanceLine;

        public event EventHandler HideDistanceLine;
        private void OnSelectedUnitChanged(UnitStrings unit)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call can't cause a null invocation.
            EventHandler<UnitEventArgs> handler = SelectedUnitChanged;
            if (handler != null)
            {
                handler(this, new UnitEventArgs(unit));
            }
        }

        private void OnHideDistanceLine()
        {
            EventHandler handler = HideDistanceLine;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnShowDistanceLine(int row, string length)
        {
            double result;
            // Parses with the current culture; a non-numeric length raises nothing.
            bool validNum = double.TryParse(length, out result);
            if (!validNum)
            {
                return;
            }

            EventHandler<RowEventArgs> handler = ShowDistanceLine;
            if (handler != null)
            {
                handler(this, new RowEventArgs(row, result));
            }
        }
        private void OnMagnificationChanged(int row)
        {
            EventHandler<RowEventArgs> handler = MagnificationTextChanged;
            if (handler != null)
            {
                // Carries only the row; the length argument is 0.
                handler(this, new RowEventArgs(row, 0));
            }
        }

        /// <summary>
        /// Repaints the grid, which is needed after bound objects change in code because the list
        /// raises no change notifications.
        /// </summary>
        public void RefreshMagnificationGrid()
        {
            _calibDataView.Refresh();
        }
        
        /// <summary>
        /// This overload raises LengthValueChanged only when the text parses, and it reports the
        /// value with row 0.
        /// </summary>
        private void OnLengthValueChanged(string length)
        {
            double result;
            bool validNum = double.TryParse(length, out result);
            if (validNum)
            {
                OnLengthValueChanged(0, result);
            }
        }

        private void OnLengthValueChanged(int row, double length)
        {
            EventHandler<RowEventArgs> handler = LengthValueChanged;
            if (handler != null)
            {
                handler(this, new RowEventArgs(row, length));
            }
        }

        /// <summary>
        /// Raises the SelectedMagnificationChanged event
        /// </summary>
        public void OnSelectedMagnificationChanged(int row, double length)
        {
            // Public, so callers can raise it for a row directly, as the selection handler does.
            EventHandler<RowEventArgs> handler = SelectedMagnificationChanged;
            if (handler != null)
            {
                handler(this, new RowEventArgs(row, length));
            }
        }

        /// <summary>
        /// Magnification grid column Name associated with current cell
        /// </summary>
        private string GetFirstColumnName()
        {
            // MultiSelect is off, so the first selected cell is the one being edited; its column
            // name drives the routing in the text box handlers.
            DataGridViewCell cell = _calibDataView.SelectedCells[0];
            if (cell == null)
                return string.Empty;
            return cell.OwningColumn.Name;
        }

        /// <summary>
        /// Event for CellEdidEnd
        /// </summary>
        private void _calibDataView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // The grid can hand back the same editing control for later edits, so the handlers are
            // detached here; otherwise they would be attached twice and each check would run more
            // than once.
            if (_textBox != null)
            {
                _textBox.TextChanged -= _textBox_TextChanged;
                _textBox.KeyDown -= _textBox_KeyDown;
                _textBox.KeyPress -= _textBox_KeyPress;
                _textBox = null;
            }

            if (_comboBox == null)
                return;

            _comboBox.SelectedIndexChanged -= _comboBox_SelectedIndexChanged;
            _comboBox = null;
        }

        /// <summary>
        /// Event is fired if the control is combobox or edit control
        /// </summary>
        private void _calibDataView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Text cells get the key and text handlers, and the Unit column's combo box gets the
            // selection handler.
            _textBox = e.Control as DataGridViewTextBoxEditingControl;
            if (_textBox != null)
            {
                _textBox.TextChanged += _textBox_TextChanged;
                _textBox.KeyDown += _textBox_KeyDown;
                _textBox.KeyPress += _textBox_KeyPress;
                return;
            }

            _comboBox = e.Control as DataGridViewComboBoxEditingControl;
            if (_comboBox != null)
            {
                _comboBox.SelectedIndexChanged += _comboBox_SelectedIndexChanged;
            }
        }

        private void _comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                // SelectedValue is cast to UnitStrings, which relies on the column's ValueMember
                // being Unit.
                OnSelectedUnitChanged((UnitStrings)comboBox.SelectedValue);
            }
        }

        /// <summary>
        /// Event for Key Press in textbox
        /// </summary>
        private void _textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            string columnName = GetFirstColumnName();
            // Only the magnification and length columns filter keystrokes; name text is limited by
            // its length alone.
            if (columnName == MagnificationColumn || columnName == LengthColumn)
            {
                NumericTextBox_KeyPress(sender, e);
            }
        }

        /// <summary>
        /// Event for Key Down in text box
        /// </summary>
        private void _textBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Takes the pre-key snapshot by column; only name, magnification and length cells have
            // checks that use it.
            string columnName = GetFirstColumnName();
            switch (columnName)
            {
                case NameColumn:
                    {
                        nameTextBox_KeyDown(sender);
                        return;
                    }
                case MagnificationColumn:
                case LengthColumn:
                    {
                        NumericTextBox_KeyDown(sender,e);
                        return;
                    }
                default:
                    {
                        return;
                    }
            }
        }

        /// <summary>
        /// Event for changes in text box
        /// </summary>
        private void _textBox_TextChanged(object sender, EventArgs e)
        {
            // Name text is length-checked. Magnification text is range-checked and then reported
            // with the current row even when it was rolled back. Length text raises
            // LengthValueChanged when it parses and has no rollback check.
            string columnName = GetFirstColumnName();
            switch (columnName)
            {
                case NameColumn:
                    {
                        nameTextBox_TextChanged(sender);
                        break;
                    }
                case MagnificationColumn:
                    {
                        magnificationTextBox_TextChanged(sender);
                        if (_calibDataView.CurrentRow != null)
                        {
                            OnMagnificationChanged(_calibDataView.CurrentRow.Index);
                        }
                        break;
                    }
            }
            if (columnName != LengthColumn)
            {
                return;
            }
            var textBox = sender as TextBox;
            if (textBox != null)
            {
                OnLengthValueChanged(textBox.Text);
            }
        }

        /// <summary>
        /// Event for Cell Validation
        /// </summary>
        private void _calibDataView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Empty input skips validation, leaving any earlier error text on the cell.
            string newValue = e.FormattedValue.ToString();
            if (string.IsNullOrEmpty(newValue))
            {
                return;
            }

            var calibDataView = (DataGridView)sender;
            string columnName = calibDataView.Columns[e.ColumnIndex].Name;
            DataGridViewCell cell = calibDataView.Rows[e.RowIndex].Cells[e.ColumnIndex];

            switch (columnName)
            {
                case NameColumn:
                    {
                        // Setting ErrorText shows the grid's error icon but never sets e.Cancel,
                        // so the edit still commits.
                        cell.ErrorText = IsDuplicateName(e.RowIndex, newValue) ? LoadResourceString("DuplicateNameWarning") : string.Empty;
                        break;
                    }

                case MagnificationColumn:
                    {
                        cell.ErrorText = IsValidMagnification(newValue) ? string.Empty : LoadResourceString("InvalidMagnificationWarning");
                        break;
                    }

                case LengthColumn:
                    {
                        cell.ErrorText = IsValidLength(newValue) ? string.Empty : LoadResourceString("LengthError");
                        break;
                    }
            }
        }

        /// <summary>
        /// Valid length has no measurement conditions which prohibits acceptance
        /// </summary>
        private static bool IsValidLength(string value)
        {
            // Any non-empty text passes; its numeric form comes only from the key filter.
            return !string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// New selection is made
        /// </summary>
        private void _calibDataView_SelectionChanged(object sender, EventArgs e)
        {
            // Reports the current row and its length, falling back to 0 when the Length cell is
            // empty or doesn't parse.
            if (!IsValidRow())
                return;

            if (_calibDataView.CurrentRow == null)
                return;

            int index = _calibDataView.CurrentRow.Index;
            double lengthValue = 0;
            object value = _calibDataView.CurrentRow.Cells[LengthColumn].Value;
            if (value != null)
            {
                double val;
                bool isValue = double.TryParse(value.ToString(), out val);
                if (isValue)
                {
                    lengthValue = val;
                }
            }
            else
            {
                lengthValue = 0;
            }
            OnSelectedMagnificationChanged(index, lengthValue);
        }

        private void _calibDataView_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Shows or hides the distance line for the cell before the defaults below are filled
            // in.
            SetCalibrationLineVisibility(e.ColumnIndex, e.RowIndex);
            switch (e.ColumnIndex)
            {
                case MagnificationColumnIndex:
                    // An empty magnification cell starts at 1, and a missing row length becomes 1
                    // with the micron unit used when no unit is set.
                    if (_calibDataView.CurrentCell.Value == null)
                        _calibDataView.CurrentCell.Value = DefaultLengthValue;
                    var magnification = Magnifications[e.RowIndex];
                    magnification.Unit = magnification.Unit ?? DefaultUnits;
                    magnification.Length = magnification.Length ?? DefaultLengthValue;
                    RefreshMagnificationGrid();
                    break;
                // Editing a name fills in a missing factor, unit and length on the bound setting
                // itself, so an undefined row becomes a complete one with factor 1, length 1 and
                // microns.
                case NameColumnIndex:
                    var value = Magnifications[e.RowIndex];
                    value.MagnificationFactor = value.MagnificationFactor ?? DefaultLengthValue;
                    value.Unit = value.Unit ?? DefaultUnits;
                    value.Length = value.Length ?? DefaultLengthValue;
                    RefreshMagnificationGrid();
                    break;
            }

        }

        private void SetCalibrationLineVisibility(int columnIndex, int row)
        {
            // Header cells report index -1 and are ignored.
            if ((columnIndex < 0) || (row < 0))
                return;

            switch (columnIndex)
            {
                case LengthColumnIndex:
                    // An empty length cell gets 1 and the unit is set to microns, then the line is
                    // shown and the length reported using that value.
                    DataGridViewCell cell = _calibDataView.CurrentCell;
                    if (cell.Value == null)
                    {
                        cell.Value = DefaultLengthValue;
                        Magnifications[row].Unit = DefaultUnits;
                        RefreshMagnificationGrid();
                    }
                    OnShowDistanceLine(row, cell.Value.ToString());
                    OnLengthValueChanged(cell.Value.ToString());
                    break;
                // Editing the unit leaves the distance line as it is.
                case UnitColumnIndex:
                    break;
                default:
                    // Any other column hides the line.
                    OnHideDistanceLine();
                    break;
            }
        }

        private void _calibDataView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Double-clicking a cell gives the same line behaviour as starting an edit.
            SetCalibrationLineVisibility(e.ColumnIndex, e.RowIndex);
        }

        private bool IsValidRow()
        {
            return _calibDataView.CurrentRow != null;
        }

        /// <summary>
        /// Handling DataError, even with an empty body, stops the grid from showing its default
        /// error dialog, so failed conversions or commits pass silently.
        /// </summary>
        private void _calibDataView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Builds the layout and connects all the grid handlers; user adding, deleting and resizing
        /// of rows are turned off, so rows change only through the bound list.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MagnificationPreferencesControl));
            this.tabControl = new System.Windows.Forms.TabControl();
            this.magnificationTabPage = new System.Windows.Forms.TabPage();
            this._calibDataView = new System.Windows.Forms.DataGridView();
            this.InstructionLabel2 = new global::VelmeTro.GUI.RALVONOLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tabControl.SuspendLayout();
            this.magnificationTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._calibDataView)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.magnificationTabPage);
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            // 
            // magnificationTabPage
            // 
            this.magnificationTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.magnificationTabPage.Controls.Add(this._calibDataView);
            this.magnificationTabPage.Controls.Add(this.InstructionLabel2);
            resources.ApplyResources(this.magnificationTabPage, "magnificationTabPage");
            this.magnificationTabPage.Name = "magnificationTabPage";
            this.toolTip1.SetToolTip(this.magnificationTabPage, resources.GetString("magnificationTabPage.ToolTip"));
            // 
            // _calibDataView
            // 
            this._calibDataView.AllowUserToAddRows = false;
            this._calibDataView.AllowUserToDeleteRows = false;
            this._calibDataView.AllowUserToResizeRows = false;
            this._calibDataView.AllowUserToResizeColumns = false;
            this._calibDataView.AllowUserToOrderColumns = false;
            resources.ApplyResources(this._calibDataView, "_calibDataView");
            this._calibDataView.MultiSelect = false;
            this._calibDataView.Name = "_calibDataView";
            this._calibDataView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._calibDataView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this._calibDataView.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this._calibDataView_CellBeginEdit);
            this._calibDataView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._calibDataView_CellDoubleClick);
            this._calibDataView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this._calibDataView_CellEndEdit);
            this._calibDataView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this._calibDataView_CellValidating);
            this._calibDataView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this._calibDataView_DataError);
            this._calibDataView.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this._calibDataView_EditingControlShowing);
            this._calibDataView.SelectionChanged += new System.EventHandler(this._calibDataView_SelectionChanged);
            this._calibDataView.EnabledChanged += _calibDataView_EnabledChanged;
            this._calibDataView.KeyDown += _calibDataView_KeyDown;
            // 
            // InstructionLabel2
            // 
            resources.ApplyResources(this.InstructionLabel2, "InstructionLabel2");
            this.InstructionLabel2.RALVONOContextMenu = null;
            this.InstructionLabel2.Name = "InstructionLabel2";
            // 
            // MagnificationPreferencesControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl);
            this.Name = "MagnificationPreferencesControl";
            this.tabControl.ResumeLayout(false);
            this.magnificationTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._calibDataView)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
