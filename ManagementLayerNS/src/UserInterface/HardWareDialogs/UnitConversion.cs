/*
 * Edits the unit conversion settings of one channel in a dialog and previews the converted data in
 * an embedded channel panel. SetUp loads the channel's stored units, falling back to the
 * default-settings record, and clones them. All edits go to that clone, through the property
 * setters, the text box Validating handlers and SaveSettings. Apply validates the boxes, saves
 * them into the clone and reloads the preview. OK does the same, then writes the clone to storage
 * for the chosen scope, while Cancel just closes. The constructors that take a channel call SetUp,
 * which must run before any handler because they all read mUnitsForCurrentChannel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using RalvivoCommon;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.Interfaces;
using ManagementLayerNS.UserInterface.ChannelPannel;
using ManagementLayerNS.UserInterface.Controls;

namespace ManagementLayerNS.UserInterface.HardWareDialogs
{
    /// <summary>
    /// This class has the UI to set the custom units of the data for 1 channel
    /// </summary>
    public class UnitConversion : DialogBaseClass
    {
        /// <summary>
        /// Getter reads the clone's ConversionOn flag. Setter paints the active button SteelBlue
        /// and the other one white, and clears any error marks.
        /// </summary>
        private bool OnUnit
        {
            get { return mUnitsForCurrentChannel.ConversionOn; }
            set
            {
                mUnitsForCurrentChannel.ConversionOn = value;
                UnitOff.BackColor = value ? Color.White : Color.SteelBlue;
                OnUnits.BackColor = value ? Color.SteelBlue : Color.White;
                ClearErrorProviders();
            }
        }

        /// <summary>
        /// Keeps the three radio buttons in step with the clone; for each enum value exactly one of
        /// them is checked.
        /// </summary>
        private SetUnitsForE SetUnitsFor
        {
            get { return mUnitsForCurrentChannel.SetUnitsFor; }
            set
            {
                mUnitsForCurrentChannel.SetUnitsFor = value;
                AllAndNewButton.Checked = (value == SetUnitsForE.AllAndNewPagesE);
                CurrentRadioButton.Checked = (value == SetUnitsForE.CurrentPagesE);
                NewPagesButton.Checked = (value == SetUnitsForE.NewDataOnlyE);
            }
        }

        /// <summary>
        /// Setter writes the clone and mirrors it in the combo: index 0 is two-point calibration,
        /// index 1 is point and difference. In point and difference mode the second row is
        /// relabelled "Difference" with a ∆ button. Setting SelectedIndex raises
        /// SelectedIndexChanged, which calls unitTypeComboBox_Click and sets this property again;
        /// the UpdatingUnitType flag makes that nested call return at once.
        /// </summary>
        private UnitTypeE UnitType
        {
            get { return mUnitsForCurrentChannel.UnitType; }
            set
            {
                if (UpdatingUnitType)
                    return;
                UpdatingUnitType = true;
                mUnitsForCurrentChannel.UnitType = value;
                if (value == UnitTypeE.TwoPointCalibrationE)
                {
                    unitTypeComboBox.SelectedIndex = 0;
                    Point2label.Text = "Point 2";
                    Point2Button.Text = ">";
                }
                else
                {
                    unitTypeComboBox.SelectedIndex = 1;
                    Point2label.Text = "Difference";
                    Point2Button.Text = "∆";
                }
                UpdatingUnitType = false;
            }
        }

        /// <summary>
        /// Static, so the flag is shared by every UnitConversion instance; it is true only while
        /// the UnitType setter runs.
        /// </summary>
        static bool UpdatingUnitType;
        private readonly IManagementObjectCollection mStorage;
        readonly SelectionV2C mSelection;
        RecordVChannelIndex mRecordIndex = RecordVChannelIndex.Default;
        /// <summary>
        /// Working copy cloned in SetUp; storage sees it only when OK writes it out.
        /// </summary>
        IVirtualUnits mUnitsForCurrentChannel;
        /// <summary>
        /// Entries 0 and 1 fill unitTypeComboBox in the order the UnitType setter maps to indexes 0
        /// and 1. Entry 2 is the separator row in unitComboBox, and UnitsPicked ignores it.
        /// </summary>
        readonly string[] MenuCommands = { @"2 Point Calibration", @"Point And Difference", @"-------" };
        /// <summary>
        /// Picking this entry in the unit combo opens the units editor instead of choosing a unit.
        /// </summary>
        readonly string[] MenuItems = { @"Manage Units…" };
        /// <summary>
        /// Entry 0 is the name used when the unit text is null or empty.
        /// </summary>
        readonly string[] KnownUnits = { @"No Unit", @"psi", @"V", @"¼", @"Ω", @"m", @"mL", @"pH", @"%", @"g", @"mL/min" };
        /// <summary>
        /// Indexed by errorMessageE, so the order of these texts must match the enum order.
        /// </summary>
        readonly string[] ErrorMessages = { "Value invalid", "The Base values can not be equal", "The convert values cannot be equal.", "The ∆ value cannot be zero." };
        enum errorMessageE
        {
            InvalidE,
            BaseValuesE,
            ConvertValueE,
            PointAndDifferenceZeroE
        }

        private System.ComponentModel.IContainer components;
        private Button OKButton;
        private Button Cancel2Button;
        private ErrorProvider errorProvider1;
        private TextBox textBoxPointA;
        private Label label1;
        private ComboBox unitTypeComboBox;
        private Button UnitOff;
        private Button OnUnits;
        private Label label4;
        private Label label2;
        private Label Point1Label;
        private Label Point2label;
        private Button Point2Button;
        private Button Point1Button;
        private Button ApplyButton;
        private TextBox textBoxmDiff2;
        private TextBox textBoxPointB;
        private TextBox textBoxmDiff1;
        private NumericUpDown decimalPicker;
        private Label label5;
        private ComboBox unitComboBox;
        private GroupBox groupBox2;
        private RadioButton CurrentRadioButton;
        private RadioButton AllAndNewButton;
        private GroupBox groupBox1;
        private SimpleChannelPannel simpleChannelPannel1;
        private Label ScaleLabel;
        private Label Offsetlabel;
        private ErrorProvider errorProvider2;
        private RadioButton NewPagesButton;

        /// <summary>
        /// Create a UnitConversion dialog 
        /// </summary>
        /// <param name="storage">Data source</param>
        public UnitConversion(IManagementObjectCollection storage)
        {
            InitializeComponent();
            // Storage is kept, but SetUp is not called here, so mUnitsForCurrentChannel stays null
            // until a chained constructor runs SetUp.
            SetupUI(DialogStyeE.FixedSingleE);
            mStorage = storage;
        }

        /// <summary>
        /// Create a UnitConversion dialog 
        /// </summary>
        /// <param name="storage">Data source</param>
        /// <param name="chan">Channel index for index being viewwed</param>
        public UnitConversion(IManagementObjectCollection storage, RecordVChannelIndex chan)
            : this(storage)
        {
            // The record and channel are taken as given; the second constructor below instead
            // builds them from the storage's current record.
            mRecordIndex = chan;
            SetUp();
        }

        /// <summary>
        /// Create a UnitConversion dialog 
        /// </summary>
        /// <param name="storage">Data source</param>
        /// <param name="chan">Channel index for index being viewwed</param>
        /// <param name="selection">Currently selected points</param>
        public UnitConversion(IManagementObjectCollection storage, VirtualChannelIndex chan, SelectionV2C selection)
            : this(storage)
        {
            // When the selection is set and HasSelection is true, RELoadData previews only the
            // selected range instead of the whole channel.
            mSelection = selection;
            RecordIndex rec = mStorage.StoragetLayer.CurrentRecordIndex();
            mRecordIndex = new RecordVChannelIndex(rec, chan, 0);
            SetUp();
        }

        private void SetUp()
        {
            //Get the stored units
            IVirtualUnits vUnits = mStorage.StoragetLayer.GetUnits(mRecordIndex);
            //Now get the default units
            IVirtualUnits dSettingsUnits = mStorage.StoragetLayer.GetUnits(new RecordVChannelIndex(RecordIndex.DefaultSettingsRecord, mRecordIndex.Channel, 0));
            //if the stored one is null then use the default
            if (vUnits == null)
            {
                // A record with no stored units uses the channel's units from the default-settings
                // record, which is also where OK writes the "New Pages" choice.
                mUnitsForCurrentChannel = dSettingsUnits;
            }
            else
            {
                mUnitsForCurrentChannel = vUnits;
            }
            // make a copy of it to mess with
            mUnitsForCurrentChannel = mUnitsForCurrentChannel.CloneVMe();
            //Add the chart to the UI space
            simpleChannelPannel1.UpdateChannelState(null, mStorage, mUnitsForCurrentChannel, mRecordIndex, null, DisplayModeE.UnitConvertionE);
            //add the unit type options
            unitTypeComboBox.Items.Clear();
            // Added in this order so that combo index 0 and 1 match the UnitType setter.
            unitTypeComboBox.Items.Add(MenuCommands[0]);
            unitTypeComboBox.Items.Add(MenuCommands[1]);
            //reset labels on graph 
            UpdateMenu();
            Offsetlabel.Text = "";
            ScaleLabel.Text = "";
            this.Text = "Unit conversion - Channel: " + mRecordIndex.Channel.DisplayValue;
            // Fills the controls from the clone; SetupGraph comes last so the first preview uses
            // those values.
            SetUpDialog();
            //add stuff to graph
            SetupGraph();
        }

        /// <summary>
        /// Updating the menu
        /// </summary>
        void UpdateMenu()
        {
            // Builds the list as "Manage Units…", a separator, the 11 known units, a separator and
            // then the custom units. With 2 custom units that is 1 + 1 + 11 + 1 + 2 = 16 entries.
            // It then reselects the clone's current unit name.
            unitComboBox.Items.Clear();
            unitComboBox.Items.AddRange(MenuItems); //the top of menu
            unitComboBox.Items.Add(MenuCommands[2]); //the -----------
            unitComboBox.Items.AddRange(KnownUnits);
            unitComboBox.Items.Add(MenuCommands[2]); //the -----------
            unitComboBox.Items.AddRange(GetUnits().ToArray());
            UnitsPicked(mUnitsForCurrentChannel.UnitsVName);
        }

        /// <summary>
        /// Updates the UI
        /// </summary>
        void SetUpDialog()
        {
            // Defaults used if the clone is null: zero points and diffs, two-point calibration, no
            // unit name, 2 decimals, conversion off and all-and-new scope.
            float point1 = 0, point2 = 0, mDiff1 = 0, mDiff2 = 0;
            UnitTypeE unitType = UnitTypeE.TwoPointCalibrationE;
            string unitsName = "";
            short decPlaces = 2;
            bool onUnit = false;
            SetUnitsForE setUnitsFor = SetUnitsForE.AllAndNewPagesE;
            DebugAssertError.Assert(mUnitsForCurrentChannel != null);
            if (mUnitsForCurrentChannel != null)
            {
                mUnitsForCurrentChannel.GetPointsAndDiffs(out point1, out point2, out mDiff1, out mDiff2);
                mUnitsForCurrentChannel.GetUnitSettings( out unitType, out unitsName, out decPlaces, out onUnit, out setUnitsFor);
            }

            // Written with the invariant culture because CheckValues and SaveSettings parse them
            // back with the same culture.
            textBoxPointA.Text = point1.ToString(System.Globalization.CultureInfo.InvariantCulture);
            textBoxPointB.Text = point2.ToString(System.Globalization.CultureInfo.InvariantCulture);
            textBoxmDiff1.Text = mDiff1.ToString(System.Globalization.CultureInfo.InvariantCulture);
            textBoxmDiff2.Text = mDiff2.ToString(System.Globalization.CultureInfo.InvariantCulture);

            // Assigned through the properties so the combo, labels, on/off buttons and radio
            // buttons are updated as well.
            UnitType = unitType;
            // Value is set while the default range still applies; lowering Maximum to 9 afterwards
            // pulls a larger stored value down to 9.
            decimalPicker.Value = decPlaces;
            decimalPicker.Minimum = 0;
            decimalPicker.Maximum = 9;
            unitComboBox.Text = unitsName;
            OnUnit = onUnit;
            SetUnitsFor = setUnitsFor;
            simpleChannelPannel1.UnitsHaveChanged();
        }

        /// <summary>
        /// Saves the UI setting Used by the OK and Apply button 
        /// </summary>
        /// <returns>True if all the data is valid</returns>
        bool SaveSettings()
        {
            // Parses all four boxes again; on any failure it returns false before touching the
            // clone, so the points and diffs are never left half updated.
            float point1 = 0, point2 = 0, mDiff1 = 0, mDiff2 = 0;
            if (!float.TryParse(textBoxPointA.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out point1) ||
                !float.TryParse(textBoxPointB.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out point2) ||
                !float.TryParse(textBoxmDiff1.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out mDiff1) ||
                !float.TryParse(textBoxmDiff2.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out mDiff2))
            {
                return false;
            }
            mUnitsForCurrentChannel.SetPointsAndDiffs( point1, point2, mDiff1, mDiff2);

            string unitsName = unitComboBox.Text;
            // The picker is limited to 0 through 9, so the conversion to short cannot overflow.
            short decimalPlaces = decimal.ToInt16(decimalPicker.Value);
            bool onUnit = OnUnit;
            // Unit type and scope come from the properties, which already hold the clone's current
            // values.
            mUnitsForCurrentChannel.SetUnitSettings( UnitType, unitsName, decimalPlaces, onUnit, SetUnitsFor);

            return true;
        }

        /// <summary>
        /// Reloads the data from storage for graphs of the channels
        /// </summary>
        public void RELoadDataCallBack()
        {
            // Same work as RELoadData.
            RELoadData();

        }

        /// <summary>
        /// Reloads the data from storage for graphs of the channels
        /// </summary>
        public void RELoadData()
        {
            // Returns early when the graph has no records or its current record has no channels.
            // In that case the labels and panel keep their old content.
            IGraph graph = mStorage.Graph;
            RecordIndex recTest = graph.CurrentRecordIndex();
            if (graph.TotalNumberOfRecords() <= 0)
                return;
            if (mStorage.StoragetLayer.TotalNumberOfChannelForRecord(recTest) <= 0)
                return;

            simpleChannelPannel1.SetUpGraph(); //make sure graph is setup
            ECorderSpeed speedRollOver;
            IDataEnumeratorTemplateV2<float> data = null;
            // Without a selection the data starts at sample 0 with no length limit. With a
            // selection the management layer supplies the start and count, and SetLength trims the
            // enumerator to that count.
            if (mSelection == null || !mSelection.HasSelection)
            {
                data = mStorage.StoragetLayer.GetDataForChannelWithCustomUnits(mRecordIndex, out speedRollOver, mUnitsForCurrentChannel, 0);
            }
            else
            {
                long cur, start, numRequested;
                mStorage.ManagementLayer.GetStartStopPointsFromSelection(mSelection, out numRequested, out start, out cur, 0);
                data = mStorage.StoragetLayer.GetDataForChannelWithCustomUnits(mRecordIndex, out speedRollOver, mUnitsForCurrentChannel, start);
                data.SetLength(numRequested);
            }


            // The graph is scaled even when no data came back.
            if (data != null)
                simpleChannelPannel1.AddData(data, speedRollOver, -1, true, null, 1, mUnitsForCurrentChannel);
            simpleChannelPannel1.ScaleGraph(-1, 0, speedRollOver);
            // Scale 1 and offset 0 are shown when there are no units to ask.
            float scale = 1;
            float offset = 0;
            if (mUnitsForCurrentChannel != null)
                mUnitsForCurrentChannel.GetScaleAndOffset(out scale, out offset);
            ScaleLabel.Text = @"Scale parameter:" + scale.ToString(System.Globalization.CultureInfo.InvariantCulture);
            Offsetlabel.Text = @"Offset parameter:" + offset.ToString(System.Globalization.CultureInfo.InvariantCulture);
            // Tells the panel that the unit settings may have changed after the reload.
            simpleChannelPannel1.UnitsHaveChanged();
        }

        /// <summary>
        /// Prepares the panel, loads the preview data and repaints; SetUp calls it once the
        /// controls are filled.
        /// </summary>
        void SetupGraph()
        {
            simpleChannelPannel1.SetUpGraph();
            RELoadData();
            simpleChannelPannel1.Refresh();
        }

        /// <summary>
        /// Adds a unit to the combo box and saves to settings
        /// </summary>
        /// <param name="text">Name of unit</param>
        void AddUnit(string text)
        {
            // Adds the name to the list GetUnits returns, then rebuilds the combo, which reselects
            // the clone's current unit name.
            GetUnits().Add(text);
            UpdateMenu();
        }

        /// <summary>
        /// Gets a list of units from settings
        /// </summary>
        /// <returns>List of units</returns>
        List<string> GetUnits()
        {
            // Custom unit names come from the document quick set of the storage collection, not
            // from this dialog.
            return mStorage.GetDocumentQuickSet.CustomUnitStrings;
        }

        /// <summary>
        /// Saves the list of Units to setttings
        /// </summary>
        /// <param name="list">list of units to save</param>
        void SetUnit(List<string> list)
        {
            mStorage.GetDocumentQuickSet.CustomUnitStrings = list;
        }

        /// <summary>
        /// Displays the UI to manage units and adds the current units
        /// </summary>
        /// <returns>true is user has pressed OK to add unit if added or not</returns>
        bool ManageUnit()
        {
            // The editor starts from the current custom list. On OK the list is replaced, the
            // combo rebuilt and the editor's selected unit picked, and it returns true. On cancel
            // nothing changes and it returns false.
            UnitsEditor dialog = new UnitsEditor(GetUnits());
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                SetUnit(dialog.UnitsList);
                UpdateMenu();
                UnitsPicked(dialog.SelectedUnits);
                return true;
            }
            return false;
        }

        /// <summary>
        ///Sets up the UI with the right unit name 
        /// </summary>
        /// <param name="text">Name of unit</param>
        void UnitsPicked(string text)
        {
            // Null or empty text becomes "No Unit".
            string noUnit = KnownUnits[0];
            if (string.IsNullOrEmpty(text))
                text = noUnit;
            if (MenuItems[0] == text)
            {
                // Choosing "Manage Units…" opens the editor. If it is cancelled the menu is
                // rebuilt so the combo goes back to the current unit rather than staying on that
                // entry.
                if (ManageUnit())
                    return;
                UpdateMenu();
                return;
            }

            if (MenuCommands[2] == text)
            {
                return;
            }


            // Linear search with a case-sensitive exact match; when found, i is the index of the
            // matching item.
            int i = -1;

            bool found = false;
            foreach (string t in unitComboBox.Items)
            {
                i++;
                if (t.Equals(text))
                {
                    found = true;
                    break;
                }
            }

            if (found)
            {
                // Only a name found in the list is written to the clone as its unit name.
                unitComboBox.SelectedIndex = i;
                mUnitsForCurrentChannel.UnitsVName = text;
            }


            // A name not in the list is added to the custom units and the menu rebuilt.
            if (!found)
            {
                unitComboBox.Items.Add("--------");
                AddUnit(text);
            }
            simpleChannelPannel1.UnitsHaveChanged();
        }

        private void UnitOff_Click(object sender, EventArgs e)//Called when unit conversion on/off off is clicked
        {
            // Turning conversion off reloads without validating the boxes, since the conversion
            // values are not applied.
            OnUnit = false;
            RELoadDataCallBack();
        }

        private void OnUnits_Click(object sender, EventArgs e)//Called when unit conversion on/off on is clicked
        {
            // Turning conversion on first validates and saves the boxes. With invalid values the
            // preview is not reloaded and the error marks stay on the boxes.
            OnUnit = true;
            UpdateWithConversionOn();
        }

        /// <summary>
        /// These handlers react to mouse clicks and store the chosen scope in the clone; OK acts on
        /// it.
        /// </summary>
        private void AllAndNewButton_MouseClick(object sender, MouseEventArgs e)
        {
            SetUnitsFor = SetUnitsForE.AllAndNewPagesE;
        }

        private void CurrentRadioButton_MouseClick(object sender, MouseEventArgs e)
        {
            SetUnitsFor = SetUnitsForE.CurrentPagesE;

        }

        private void NewPagesButton_MouseClick(object sender, MouseEventArgs e)
        {
            SetUnitsFor = SetUnitsForE.NewDataOnlyE;

        }

        /// <summary>
        /// Always returns false, so a check can fail with "return ErrorFound(...)". The second box,
        /// when given, is marked through errorProvider2 so both boxes show an icon at the same
        /// time.
        /// </summary>
        bool ErrorFound(TextBox label, errorMessageE errIndex, TextBox label2 = null)
        {
            if (ErrorMessages.Length < (int)errIndex)
                return false;
            errorProvider1.SetError(label, ErrorMessages[(int)errIndex]);
            if (label2 != null)
                errorProvider2.SetError(label2, ErrorMessages[(int)errIndex]);
            return false;
        }

        void ClearErrorProviders()
        {
            errorProvider1.Clear();
            errorProvider2.Clear();
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, marking the box concerned: each box
        /// must parse, the two points must differ, the two converted values must differ, and in
        /// point and difference mode the second box must not be zero. For example, points 5 and 5
        /// mark both point boxes with the base-values message.
        /// </summary>
        bool CheckValues()
        {
            float point1 = 0, point2 = 0, mDiff1 = 0, mDiff2 = 0;
            bool test = float.TryParse(textBoxPointA.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out point1);
            if (!test)
                return ErrorFound(textBoxPointA, errorMessageE.InvalidE);
            test = test && float.TryParse(textBoxPointB.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out point2);
            if (!test)
                return ErrorFound(textBoxPointB, errorMessageE.InvalidE);
            test = test && float.TryParse(textBoxmDiff1.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out mDiff1);
            if (!test)
                return ErrorFound(textBoxmDiff1, errorMessageE.InvalidE);
            test = test && float.TryParse(textBoxmDiff2.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out mDiff2);
            if (!test)
                return ErrorFound(textBoxmDiff2, errorMessageE.InvalidE);
            if (point1 == point2)
                return ErrorFound(textBoxPointA, errorMessageE.BaseValuesE, textBoxPointB);
            if (mDiff1 == mDiff2)
                return ErrorFound(textBoxmDiff1, errorMessageE.ConvertValueE, textBoxmDiff2);
            if (mUnitsForCurrentChannel.UnitType == UnitTypeE.PointAndDifferenceE)
            {
                // In this mode the second box holds the difference, so zero is refused.
                if (point2 == 0)
                    return ErrorFound(textBoxPointB, errorMessageE.PointAndDifferenceZeroE);
            }
            // Only a full pass clears the error marks.
            ClearErrorProviders();
            return true;
        }

        /// <summary>
        /// Validates, saves into the clone and reloads the preview; storage is not written here.
        /// </summary>
        private void UpdateWithConversionOn()
        {
            if (!CheckValues())
                return;
            SaveSettings();
            RELoadDataCallBack();
        }

        private void ApplyButton_Click(object sender, EventArgs e)//Called when apply button is clicked
        {
            UpdateWithConversionOn();
        }

        /// <summary>
        /// After validating and saving, the clone is written according to the scope. All and New
        /// calls SetAllUnits for the channel, Current writes only this record, and New Pages writes
        /// the default-settings record that SetUp falls back on.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)//Called when OK button is clicked
        {
            if (!CheckValues())
                return;
            SaveSettings();
            //store the units to storage
            mStorage.StoragetLayer.GetUnits(mRecordIndex);
            mStorage.StoragetLayer.GetUnits(new RecordVChannelIndex(RecordIndex.DefaultSettingsRecord, mRecordIndex.Channel, 0));
            if (SetUnitsFor == SetUnitsForE.AllAndNewPagesE)
            {
                mStorage.StoragetLayer.SetAllUnits(mRecordIndex.Channel, mUnitsForCurrentChannel);
            }
            else if (SetUnitsFor == SetUnitsForE.CurrentPagesE)
            {
                mStorage.StoragetLayer.SetUnits(mRecordIndex, mUnitsForCurrentChannel);
            }
            else if (SetUnitsFor == SetUnitsForE.NewDataOnlyE)
            {
                mStorage.StoragetLayer.SetUnits(new RecordVChannelIndex(RecordIndex.DefaultSettingsRecord, mRecordIndex.Channel, 0), mUnitsForCurrentChannel);
            }
            // OK is set only after the write, so callers see OK only when the units were stored.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void CancelButton_Click(object sender, EventArgs e)//Called when cancel button is clicked
        {
            // Closes without storing, so all edits in the clone are discarded.
            Close();
        }

        /// <summary>
        /// Wired to SelectedIndexChanged. Index 1 selects point and difference and any other index
        /// selects two-point calibration; old error marks are cleared as the rules change.
        /// </summary>
        private void unitTypeComboBox_Click(object sender, EventArgs e)//Called when the user selects 2 point calibration or difference and slope
        {
            UnitType = unitTypeComboBox.SelectedIndex == 1 ? UnitTypeE.PointAndDifferenceE : UnitTypeE.TwoPointCalibrationE;
            ClearErrorProviders();
        }
        /// <summary>
        /// Rounds to the number of places in the picker, with halves rounded away from zero. For
        /// example, 4.125 with 2 places gives 4.13, and -4.125 gives -4.13.
        /// </summary>
        decimal FixValues(double v)
        {
            decimal d = new decimal(v);
            int numDecimals = decimal.ToInt16(decimalPicker.Value);
            return decimal.Round(d, numDecimals, MidpointRounding.AwayFromZero);

        }

        /// <summary>
        /// Reads the cursor Y value, or the panel's difference value when diff is true. It returns
        /// false when the panel has no value or the result is NaN.
        /// </summary>
        bool GetCurrentCursorValue(out double v, bool diff = false)
        {
            bool found = false;
            if (!diff)
            {
                found = simpleChannelPannel1.GetCursorYValue(out v);
            }
            else
            {
                found = simpleChannelPannel1.GetDiffYValue(out v);
            }
            if (!found)
                return false;
            if (OnUnit)
            {
                float m = 1, c = 0;
                mUnitsForCurrentChannel.GetScaleAndOffset(out m, out c);
                // With conversion on, the cursor reads converted values, so subtract the offset
                // and divide by the scale before filling a box. For example, scale 2, offset 1 and
                // a cursor at 10 give (10 - 1) / 2 = 4.5.
                v = (v - c) / m;
            }

            return !double.IsNaN(v);
        }

        /// <summary>
        /// Fills the first box with the rounded cursor value. Setting Text in code does not raise
        /// Validating, so the clone gets this value only on Apply or OK. Exceptions are reported
        /// through DebugAssertError and not raised further.
        /// </summary>
        private void Point1Button_Click(object sender, EventArgs e)
        {
            try
            {
                double v;
                if (GetCurrentCursorValue(out v))
                    if (!double.IsNaN(v))
                        textBoxPointA.Text = FixValues(v).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (Exception exception)
            {
                DebugAssertError.AssertException(IssueLevelE.Error, exception);
            }
        }

        /// <summary>
        /// In point and difference mode the second box takes the panel's difference reading instead
        /// of the cursor value.
        /// </summary>
        private void Point2Button_Click(object sender, EventArgs e)
        {
            double v;
            if (GetCurrentCursorValue(out v, UnitType == UnitTypeE.PointAndDifferenceE))
                textBoxPointB.Text = FixValues(v).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Nothing happens on load; the constructors do all the setup.
        /// </summary>
        private void UnitConversion_Load(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// On a parse failure the box is reset to the old value and false is returned. newValue is
        /// then 0 and must not be used.
        /// </summary>
        bool CheckValuesForTextBoxs(TextBox box, float oldValue, out float newValue)
        {
            float nValue;
            var test = float.TryParse(box.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out nValue);
            if (!test)
                box.Text = oldValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
            newValue = nValue;
            return test;
        }

        /// <summary>
        /// Writes a valid entry straight into the clone, and an invalid one is replaced by the
        /// clone's value. e.Cancel is never set, so focus always moves on.
        /// </summary>
        private void textBoxPointA_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            float v;
            if (CheckValuesForTextBoxs(textBoxPointA, mUnitsForCurrentChannel.Point1, out v))
                mUnitsForCurrentChannel.Point1 = v;
            ClearErrorProviders();
        }

        private void textBoxmDiff1_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            float v;
            if (CheckValuesForTextBoxs(textBoxmDiff1, mUnitsForCurrentChannel.Diff1, out v))
                mUnitsForCurrentChannel.Diff1 = v;
            ClearErrorProviders();
        }

        private void textBoxPointB_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            float v;
            if (CheckValuesForTextBoxs(textBoxPointB, mUnitsForCurrentChannel.Point2, out v))
                mUnitsForCurrentChannel.Point2 = v;
            ClearErrorProviders();
        }

        private void textBoxmDiff2_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            float v;
            if (CheckValuesForTextBoxs(textBoxmDiff2, mUnitsForCurrentChannel.Diff2, out v))
                mUnitsForCurrentChannel.Diff2 = v;
            ClearErrorProviders();
        }

        /// <summary>
        /// SelectionChangeCommitted fires only for user choices, not when UnitsPicked sets
        /// SelectedIndex in code, so picking a unit does not trigger itself again.
        /// </summary>
        private void unitComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            var s = sender as ComboBox;
            if (s != null)
                UnitsPicked(s.Text); ;
        }

        private void Offsetlabel_Click(object sender, EventArgs e)
        {

        }

        private void ScaleLabel_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            // The components container owns both error providers, so disposing it releases them.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls in a fixed 720 by 520 window and wires each handler.
        /// OK is the accept button and Cancel2Button the cancel button, so Enter and Escape map to
        /// them. Both combos are drop-down lists, so only listed entries can be chosen.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.OKButton = new Button();
            this.Cancel2Button = new Button();
            this.errorProvider1 = new ErrorProvider(this.components);
            this.label1 = new Label();
            this.textBoxPointA = new TextBox();
            this.unitTypeComboBox = new ComboBox();
            this.decimalPicker = new NumericUpDown();
            this.textBoxmDiff1 = new TextBox();
            this.textBoxPointB = new TextBox();
            this.textBoxmDiff2 = new TextBox();
            this.ApplyButton = new Button();
            this.Point1Button = new Button();
            this.Point2Button = new Button();
            this.Point2label = new Label();
            this.Point1Label = new Label();
            this.label2 = new Label();
            this.label4 = new Label();
            this.OnUnits = new Button();
            this.UnitOff = new Button();
            this.unitComboBox = new ComboBox();
            this.label5 = new Label();
            this.AllAndNewButton = new RadioButton();
            this.CurrentRadioButton = new RadioButton();
            this.groupBox1 = new GroupBox();
            this.groupBox2 = new GroupBox();
            this.NewPagesButton = new RadioButton();
            this.ScaleLabel = new Label();
            this.Offsetlabel = new Label();
            this.errorProvider2 = new ErrorProvider(this.components);
            this.simpleChannelPannel1 = new SimpleChannelPannel();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.decimalPicker)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider2)).BeginInit();
            this.SuspendLayout();
            // 
            // OKButton
            // 
            this.OKButton.Location = new Point(493, 445);
            this.OKButton.Margin = new Padding(4);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new Size(100, 28);
            this.OKButton.TabIndex = 0;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new EventHandler(this.OKButton_Click);
            // 
            // Cancel2Button
            // 
            this.Cancel2Button.DialogResult = DialogResult.Cancel;
            this.Cancel2Button.Location = new Point(601, 446);
            this.Cancel2Button.Margin = new Padding(4);
            this.Cancel2Button.Name = "Cancel2Button";
            this.Cancel2Button.Size = new Size(100, 28);
            this.Cancel2Button.TabIndex = 1;
            this.Cancel2Button.Text = "Cancel";
            this.Cancel2Button.UseVisualStyleBackColor = true;
            this.Cancel2Button.Click += new EventHandler(this.CancelButton_Click);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(500, 71);
            this.label1.Margin = new Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(108, 17);
            this.label1.TabIndex = 3;
            this.label1.Text = "Decimal Places:";
            // 
            // textBoxPointA
            // 
            this.textBoxPointA.Location = new Point(128, 70);
            this.textBoxPointA.Margin = new Padding(4);
            this.textBoxPointA.Name = "textBoxPointA";
            this.textBoxPointA.Size = new Size(132, 22);
            this.textBoxPointA.TabIndex = 8;
            this.textBoxPointA.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxPointA_Validating);
            // 
            // unitTypeComboBox
            // 
            this.unitTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.unitTypeComboBox.FormattingEnabled = true;
            this.unitTypeComboBox.Location = new Point(8, 18);
            this.unitTypeComboBox.Margin = new Padding(4);
            this.unitTypeComboBox.Name = "unitTypeComboBox";
            this.unitTypeComboBox.Size = new Size(151, 24);
            this.unitTypeComboBox.TabIndex = 4;
            this.unitTypeComboBox.SelectedIndexChanged += new EventHandler(this.unitTypeComboBox_Click);
            // 
            // decimalPicker
            // 
            this.decimalPicker.Location = new Point(619, 68);
            this.decimalPicker.Margin = new Padding(4);
            this.decimalPicker.Name = "decimalPicker";
            this.decimalPicker.Size = new Size(44, 22);
            this.decimalPicker.TabIndex = 15;
            // 
            // textBoxmDiff1
            // 
            this.textBoxmDiff1.Location = new Point(303, 70);
            this.textBoxmDiff1.Margin = new Padding(4);
            this.textBoxmDiff1.Name = "textBoxmDiff1";
            this.textBoxmDiff1.Size = new Size(132, 22);
            this.textBoxmDiff1.TabIndex = 9;
            this.textBoxmDiff1.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxmDiff1_Validating);
            // 
            // textBoxPointB
            // 
            this.textBoxPointB.Location = new Point(128, 102);
            this.textBoxPointB.Margin = new Padding(4);
            this.textBoxPointB.Name = "textBoxPointB";
            this.textBoxPointB.Size = new Size(132, 22);
            this.textBoxPointB.TabIndex = 13;
            this.textBoxPointB.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxPointB_Validating);
            // 
            // textBoxmDiff2
            // 
            this.textBoxmDiff2.Location = new Point(303, 98);
            this.textBoxmDiff2.Margin = new Padding(4);
            this.textBoxmDiff2.Name = "textBoxmDiff2";
            this.textBoxmDiff2.Size = new Size(132, 22);
            this.textBoxmDiff2.TabIndex = 14;
            this.textBoxmDiff2.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxmDiff2_Validating);
            // 
            // ApplyButton
            // 
            this.ApplyButton.Location = new Point(599, 410);
            this.ApplyButton.Margin = new Padding(4);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new Size(100, 28);
            this.ApplyButton.TabIndex = 3;
            this.ApplyButton.Text = "Apply";
            this.ApplyButton.UseVisualStyleBackColor = true;
            this.ApplyButton.Click += new EventHandler(this.ApplyButton_Click);
            // 
            // Point1Button
            // 
            this.Point1Button.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.Point1Button.Location = new Point(88, 68);
            this.Point1Button.Margin = new Padding(4);
            this.Point1Button.Name = "Point1Button";
            this.Point1Button.Size = new Size(32, 28);
            this.Point1Button.TabIndex = 7;
            this.Point1Button.Text = ">";
            this.Point1Button.UseVisualStyleBackColor = true;
            this.Point1Button.Click += new EventHandler(this.Point1Button_Click);
            // 
            // Point2Button
            // 
            this.Point2Button.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.Point2Button.Location = new Point(88, 98);
            this.Point2Button.Margin = new Padding(4);
            this.Point2Button.Name = "Point2Button";
            this.Point2Button.Size = new Size(32, 28);
            this.Point2Button.TabIndex = 12;
            this.Point2Button.Text = ">";
            this.Point2Button.TextImageRelation = TextImageRelation.TextAboveImage;
            this.Point2Button.UseVisualStyleBackColor = true;
            this.Point2Button.Click += new EventHandler(this.Point2Button_Click);
            // 
            // Point2label
            // 
            this.Point2label.AutoSize = true;
            this.Point2label.Location = new Point(15, 106);
            this.Point2label.Margin = new Padding(4, 0, 4, 0);
            this.Point2label.Name = "Point2label";
            this.Point2label.Size = new Size(52, 17);
            this.Point2label.TabIndex = 16;
            this.Point2label.Text = "Point 2";
            // 
            // Point1Label
            // 
            this.Point1Label.AutoSize = true;
            this.Point1Label.Location = new Point(15, 74);
            this.Point1Label.Margin = new Padding(4, 0, 4, 0);
            this.Point1Label.Name = "Point1Label";
            this.Point1Label.Size = new Size(52, 17);
            this.Point1Label.TabIndex = 18;
            this.Point1Label.Text = "Point 1";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new Point(276, 71);
            this.label2.Margin = new Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(25, 20);
            this.label2.TabIndex = 19;
            this.label2.Text = "->";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new Point(276, 103);
            this.label4.Margin = new Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new Size(25, 20);
            this.label4.TabIndex = 20;
            this.label4.Text = "->";
            // 
            // OnUnits
            // 
            this.OnUnits.BackColor = SystemColors.ControlDark;
            this.OnUnits.FlatStyle = FlatStyle.Popup;
            this.OnUnits.Location = new Point(563, 16);
            this.OnUnits.Margin = new Padding(4);
            this.OnUnits.Name = "OnUnits";
            this.OnUnits.Size = new Size(100, 28);
            this.OnUnits.TabIndex = 6;
            this.OnUnits.Text = "On";
            this.OnUnits.UseVisualStyleBackColor = false;
            this.OnUnits.Click += new EventHandler(this.OnUnits_Click);
            // 
            // UnitOff
            // 
            this.UnitOff.FlatStyle = FlatStyle.Flat;
            this.UnitOff.Location = new Point(455, 16);
            this.UnitOff.Margin = new Padding(4);
            this.UnitOff.Name = "UnitOff";
            this.UnitOff.Size = new Size(100, 28);
            this.UnitOff.TabIndex = 5;
            this.UnitOff.Text = "Off";
            this.UnitOff.UseVisualStyleBackColor = true;
            this.UnitOff.Click += new EventHandler(this.UnitOff_Click);
            // 
            // unitComboBox
            // 
            this.unitComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.unitComboBox.FormattingEnabled = true;
            this.unitComboBox.Location = new Point(547, 96);
            this.unitComboBox.Margin = new Padding(4);
            this.unitComboBox.Name = "unitComboBox";
            this.unitComboBox.Size = new Size(115, 24);
            this.unitComboBox.TabIndex = 16;
            this.unitComboBox.SelectionChangeCommitted += new EventHandler(this.unitComboBox_SelectionChangeCommitted);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(500, 103);
            this.label5.Margin = new Padding(4, 0, 4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new Size(37, 17);
            this.label5.TabIndex = 24;
            this.label5.Text = "Unit:";
            // 
            // AllAndNewButton
            // 
            this.AllAndNewButton.AutoSize = true;
            this.AllAndNewButton.Location = new Point(33, 23);
            this.AllAndNewButton.Margin = new Padding(4);
            this.AllAndNewButton.Name = "AllAndNewButton";
            this.AllAndNewButton.Size = new Size(147, 21);
            this.AllAndNewButton.TabIndex = 21;
            this.AllAndNewButton.TabStop = true;
            this.AllAndNewButton.Text = "All and New Pages";
            this.AllAndNewButton.UseVisualStyleBackColor = true;
            this.AllAndNewButton.MouseClick += new MouseEventHandler(this.AllAndNewButton_MouseClick);
            // 
            // CurrentRadioButton
            // 
            this.CurrentRadioButton.AutoSize = true;
            this.CurrentRadioButton.Location = new Point(33, 52);
            this.CurrentRadioButton.Margin = new Padding(4);
            this.CurrentRadioButton.Name = "CurrentRadioButton";
            this.CurrentRadioButton.Size = new Size(120, 21);
            this.CurrentRadioButton.TabIndex = 22;
            this.CurrentRadioButton.TabStop = true;
            this.CurrentRadioButton.Text = "Current Pages";
            this.CurrentRadioButton.UseVisualStyleBackColor = true;
            this.CurrentRadioButton.MouseClick += new MouseEventHandler(this.CurrentRadioButton_MouseClick);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.unitComboBox);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.Point1Label);
            this.groupBox1.Controls.Add(this.UnitOff);
            this.groupBox1.Controls.Add(this.Point2label);
            this.groupBox1.Controls.Add(this.OnUnits);
            this.groupBox1.Controls.Add(this.Point2Button);
            this.groupBox1.Controls.Add(this.Point1Button);
            this.groupBox1.Controls.Add(this.textBoxmDiff2);
            this.groupBox1.Controls.Add(this.textBoxPointB);
            this.groupBox1.Controls.Add(this.textBoxmDiff1);
            this.groupBox1.Controls.Add(this.decimalPicker);
            this.groupBox1.Controls.Add(this.unitTypeComboBox);
            this.groupBox1.Controls.Add(this.textBoxPointA);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new Point(16, 4);
            this.groupBox1.Margin = new Padding(4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new Padding(4);
            this.groupBox1.RightToLeft = RightToLeft.No;
            this.groupBox1.Size = new Size(683, 150);
            this.groupBox1.TabIndex = 27;
            this.groupBox1.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.NewPagesButton);
            this.groupBox2.Controls.Add(this.CurrentRadioButton);
            this.groupBox2.Controls.Add(this.AllAndNewButton);
            this.groupBox2.Location = new Point(16, 361);
            this.groupBox2.Margin = new Padding(4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new Padding(4);
            this.groupBox2.Size = new Size(199, 112);
            this.groupBox2.TabIndex = 28;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Set Units for:";
            // 
            // NewPagesButton
            // 
            this.NewPagesButton.AutoSize = true;
            this.NewPagesButton.Location = new Point(33, 80);
            this.NewPagesButton.Margin = new Padding(4);
            this.NewPagesButton.Name = "NewPagesButton";
            this.NewPagesButton.Size = new Size(100, 21);
            this.NewPagesButton.TabIndex = 23;
            this.NewPagesButton.TabStop = true;
            this.NewPagesButton.Text = "New Pages";
            this.NewPagesButton.UseVisualStyleBackColor = true;
            this.NewPagesButton.MouseClick += new MouseEventHandler(this.NewPagesButton_MouseClick);
            // 
            // ScaleLabel
            // 
            this.ScaleLabel.AutoSize = true;
            this.ScaleLabel.Location = new Point(233, 377);
            this.ScaleLabel.Margin = new Padding(4, 0, 4, 0);
            this.ScaleLabel.Name = "ScaleLabel";
            this.ScaleLabel.Size = new Size(82, 17);
            this.ScaleLabel.TabIndex = 30;
            this.ScaleLabel.Text = "Scale Label";
            this.ScaleLabel.Click += new EventHandler(this.ScaleLabel_Click);
            // 
            // Offsetlabel
            // 
            this.Offsetlabel.AutoSize = true;
            this.Offsetlabel.Location = new Point(233, 406);
            this.Offsetlabel.Margin = new Padding(4, 0, 4, 0);
            this.Offsetlabel.Name = "Offsetlabel";
            this.Offsetlabel.Size = new Size(80, 17);
            this.Offsetlabel.TabIndex = 31;
            this.Offsetlabel.Text = "Offset label";
            this.Offsetlabel.Click += new EventHandler(this.Offsetlabel_Click);
            // 
            // errorProvider2
            // 
            this.errorProvider2.ContainerControl = this;
            // 
            // simpleChannelPannel1
            // 
            this.simpleChannelPannel1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.simpleChannelPannel1.AutoSize = true;
            this.simpleChannelPannel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.simpleChannelPannel1.BackColor = SystemColors.Window;
            this.simpleChannelPannel1.BorderStyle = BorderStyle.FixedSingle;
            this.simpleChannelPannel1.ChannelScale = null;
            this.simpleChannelPannel1.ChannelUnits = null;
            this.simpleChannelPannel1.Location = new Point(13, 161);
            this.simpleChannelPannel1.Margin = new Padding(4);
            this.simpleChannelPannel1.MaximumSize = new Size(719, 192);
            this.simpleChannelPannel1.MinimumSize = new Size(453, 192);
            this.simpleChannelPannel1.Name = "simpleChannelPannel1";
            this.simpleChannelPannel1.Size = new Size(686, 192);
            this.simpleChannelPannel1.TabIndex = 20;
            // 
            // UnitConversion
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.CancelButton = this.Cancel2Button;
            this.ClientSize = new Size(714, 487);
            this.Controls.Add(this.Offsetlabel);
            this.Controls.Add(this.ScaleLabel);
            this.Controls.Add(this.simpleChannelPannel1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.ApplyButton);
            this.Controls.Add(this.Cancel2Button);
            this.Controls.Add(this.OKButton);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Margin = new Padding(4);
            this.MaximizeBox = false;
            this.MaximumSize = new Size(720, 520);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(720, 520);
            this.Name = "UnitConversion";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Unit conversion";
            this.Load += new EventHandler(this.UnitConversion_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.decimalPicker)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
