/*
 * Builds a display-settings form that edits comment options, the graticule, the overlay line
 * colour, the waveform cursor line, and a per-channel grid with on/off, name, data source, colour,
 * style and units, plus the channel count. Each edit is written at once: display options go into
 * mDisplaySetting, and channel values go through a ChannelCoordinator on the default-settings
 * record. The storage constructor takes a snapshot of the display state, loads the controls with
 * SetUp, saves the channel settings, records the starting count and builds the grid, in that
 * order. OnFormClosing keeps the edits on OK, posting a settings-changed event if the count moved,
 * and rolls everything back on any other close. The flags UpdatingGraticule, General_CheckBoxSetup
 * and SettingUpGrid stop handlers from writing while the code itself sets controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using ManagementLayerNS.Channel_Management;
using ManagementLayerNS.UserInterface.HardWareDialogs;

using RalvivoCommon;

using InterfaceFactoryNS;
using InterfaceFactoryNS.Interfaces;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.QuickSetSettings;



namespace ManagementLayerNS.UserInterface.Windows
{
  /// <summary>
  /// The handlers rely on the fields that the storage constructor sets. The parameterless
  /// constructor only builds and wires the controls.
  /// </summary>
  public class DisplaySettings_Sweeps : DialogBaseClass
  {
	/// <summary>
	/// Supplies the document quick-set display settings and the master data store that GridSetup
	/// reads names, colours and styles from. It is also passed to the UnitConversion dialog.
	/// </summary>
	private readonly IManagementObjectCollection mStorage;
	/// <summary>
	/// Works on the default-settings record. It holds the saved global channel settings that
	/// OnFormClosing plays back when the dialog closes without OK.
	/// </summary>
	private readonly ChannelCoordinatorI mChannelCoordinator;
	/// <summary>
	/// Every display control writes straight into this object with the KOptimization_NoUI_Update
	/// flag.
	/// </summary>
	private readonly IDisplaySettings mDisplaySetting;

	/// <summary>
	/// Captured in the constructor before SetUp touches any control. OnFormClosing plays it back
	/// unless the result is OK.
	/// </summary>
	private readonly List<QuickSetDisplaySettingsCode> mSavedSate;
	/// <summary>
	/// The channel count at opening time. OnFormClosing compares it against the current count, both
	/// to post the change event on OK and to restore the count otherwise.
	/// </summary>
	private readonly int mStartTotalVirtualChan;


	// Grid columns       
	private const int EnabledIndexID = 0;
	/// <summary>
	/// Column indices must match the order passed to Columns.AddRange in InitializeComponent.
	/// </summary>
	private const int VirtualChannelIndexID = 1;
	private const int ChannelNameID = 2;
	private const int DataSourceID = 3;
	private const int ColourID = 4;
	private const int StyleID = 5;
	/// <summary>
	/// A button column: a click opens the unit dialog instead of editing text in place.
	/// </summary>
	private const int UnitsIndexID = 6;
    /// <summary>
    /// Upper limit for the channel-count picker and the highest zero-based channel index the grid
    /// accepts.
    /// </summary>
    private const int MaxChannel = 9;


	// PRIVATE VARS
	private bool UpdatingGraticule;
	/// <summary>
	/// True only while SetUp loads the three comment check boxes.
	/// </summary>
	private bool General_CheckBoxSetup;
    /// <summary>
    /// Backing field for SettingUpGrid. It is left at its default until the parameterless
    /// constructor sets it.
    /// </summary>
    private bool _SettingUpGrid;
	
	

	// UI variables
	private System.ComponentModel.IContainer components = null;
	/// <summary>
	/// Its DialogResult is Cancel and it is the form's CancelButton, so Escape closes the form as
	/// not OK.
	/// </summary>
	private Button Cancel2Button;
	/// <summary>
	/// It has no DialogResult of its own. As AcceptButton it is clicked by Enter, and its Click
	/// handler sets OK.
	/// </summary>
	private Button OKButton;
	private ComboBox Graticule_Color_ComboBox;
	private GroupBox Graticule;
	private RadioButton Graticule_RadioButton_Hide;
	private RadioButton Graticule_RadioButton_Show;
	private RadioButton Graticule_RadioButton_Dot;
	private RadioButton Graticule_RadioButton_Line;
	private GroupBox groupBox2;
	private CheckBox General_CheckBox_Commnets_Labels;
	private CheckBox General_CheckBox_Commnets_lines;
	private CheckBox General_CheckBox_Show;
	private ErrorProvider errorProvider1;
	/// <summary>
	/// Rows are added by hand in GridSetup. The grid is not data-bound, and its DataSource is set
	/// to null before each rebuild.
	/// </summary>
	private DataGridView channelDataGridView;
	private DataGridViewCheckBoxColumn Active;
	private DataGridViewTextBoxColumn ChannelNumber;
	private DataGridViewTextBoxColumn ChannelName;
	private DataGridViewComboBoxColumn DataSource;
	private DataGridViewComboBoxColumn Colour;
	private DataGridViewComboBoxColumn Style;
	private DataGridViewButtonColumn Units;
	private TableLayoutPanel tableLayoutPanel1;
	private GroupBox groupBox1;
	/// <summary>
	/// Holds the Line and Dot buttons. InitializeComponent makes it invisible, and
	/// GraticuleRadioChanged only toggles its Enabled state.
	/// </summary>
	private GroupBox graticuleGroupBox;

	private Panel panel1;
    private GroupBox groupBox4;
    /// <summary>
    /// Holds the cursor-line colour combo. It is enabled only while the Show button is checked.
    /// </summary>
    private GroupBox WaveForm_CursorLine_GroupBox;
    private Label label2;
    private ComboBox waveformColorComboBox;
    private RadioButton WaveForm_CursorLine_Hide;
    private RadioButton WaveForm_CursorLine_Show;
    private GroupBox groupBox3;
    private Label label5;
    private ComboBox overlay_color_comboBox;
    /// <summary>
    /// Shows the channel count. Its ValueChanged handler clamps the value and resizes the channel
    /// set.
    /// </summary>
    private NumericUpDown channelsPicker;
	private Label label1;
	private Panel panel2;

	
	public DisplaySettings_Sweeps()
      {
          // Set before InitializeComponent so that grid and channel-count events raised while the
          // form is built and loaded are ignored. It stays true until GridSetup finishes its first
          // build.
          SettingUpGrid = true;
          SetupUI(DialogStyeE.FixedSingleE);
         // Creates the controls and wires their events while SettingUpGrid is already true.
         InitializeComponent();
        
      }

    /// <summary>
    /// The chained parameterless constructor runs first, so every control exists before SetUp reads
    /// or sets it.
    /// </summary>
    public DisplaySettings_Sweeps(IManagementObjectCollection storage)
      : this()
    {
         // Preset to Cancel so that closing from the title bar counts as "not OK". OnFormClosing
         // then rolls back the display settings and the channel count.
         DialogResult = DialogResult.Cancel;

         mStorage = storage;
         // All display options in this dialog are read from and written to this one settings
         // object.
         mDisplaySetting = mStorage.GetDocumentQuickSet.GetIDisplaySettings();
         // Snapshot the display settings before SetUp runs, because SetUp raises handlers that
         // write settings back. Taking it later would make the rollback in OnFormClosing restore
         // values already touched by the dialog.
         mSavedSate = mDisplaySetting.GetCurrentState();
         // Fills the colour lists and selects the stored values. Some of its steps raise handlers
         // that write back into mDisplaySetting.
         SetUp();

         // Created after SetUp. The saved channel settings are what Cancel plays back.
         mChannelCoordinator = new ChannelCoordinator(storage, RecordIndex.DefaultSettingsRecord);
         mChannelCoordinator.SaveGlobalChannelSettings();
         
         // Recorded before any grid edits. OnFormClosing compares against it to detect a changed
         // channel count.
         mStartTotalVirtualChan = mChannelCoordinator.GetRecordInfo.ChannelCount();
         // SettingUpGrid is cleared only at the end of this call. Before that, grid edits and
         // picker changes do not reach the coordinator.
         GridSetup();
    }


		#region GraticuleRadioButton Setup
	/// <summary>
	/// The graticule radio buttons have AutoCheck off and are wired to Click. Their checked state
	/// therefore comes only from the stored settings read here. The UpdatingGraticule guard stops
	/// the Checked assignments below from writing settings back.
	/// </summary>
	private void GraticuleRadioChanged()
	{		
		// A guard against re-entry. The handlers check the same flag before they write.
		if (UpdatingGraticule)
			return;
		
		UpdatingGraticule = true;
		// GetParameters returns an object, so a stored value that is not a bool makes this cast
		// throw.
		bool show = (bool) mDisplaySetting.GetParameters(QuickSetDisplaySettingsKey.Graticule_Show);
		Graticule_RadioButton_Hide.Checked = !show;
		Graticule_RadioButton_Show.Checked =  show;
		
		bool dotLine = (bool) mDisplaySetting.GetParameters(QuickSetDisplaySettingsKey.Graticule_LineGraticule);
		// ShowGraticuleDotE true checks Line and false checks Dot. This matches the values written
		// by the Line and Dot handlers.
		Graticule_RadioButton_Dot.Checked = !dotLine;
		Graticule_RadioButton_Line.Checked = dotLine;
		
		
		// The sub-controls follow the stored Show value. For example, after Hide both the Line/Dot
		// group and the colour combo are disabled.
		graticuleGroupBox.Enabled = Graticule_RadioButton_Show.Checked;
		Graticule_Color_ComboBox.Enabled = Graticule_RadioButton_Show.Checked;
		
		// Cleared so that later clicks and colour changes are written again.
		UpdatingGraticule = false;
	}
		

	/// <summary>
	/// Wired to Click, not CheckedChanged. It stores Show as true, then redraws every graticule
	/// button from the store instead of trusting the click.
	/// </summary>
	private void Graticule_RadioButton_Show_CheckedChanged(object sender, EventArgs e)
	{
		if (UpdatingGraticule)
			return;
		
		mDisplaySetting.SetParameters(QuickSetDisplaySettingsKey.Graticule_Show, true, QuickFlags.KOptimization_NoUI_Update);
		GraticuleRadioChanged();
	}

	/// <summary>
	/// Stores Show as false. The follow-up redraw also disables the Line/Dot group and the colour
	/// combo.
	/// </summary>
	private void Graticule_RadioButton_Hide_CheckedChanged(object sender, EventArgs e)
	{
		if (UpdatingGraticule)
			return;
		
		mDisplaySetting.SetParameters(QuickSetDisplaySettingsKey.Graticule_Show, false, QuickFlags.KOptimization_NoUI_Update);
		GraticuleRadioChanged();
	}

	/// <summary>
	/// Stores true for the line-graticule flag. The redraw then checks Line and clears Dot.
	/// </summary>
	private void Graticule_RadioButton_Line_CheckedChanged(object sender, EventArgs e)
	{
		if (UpdatingGraticule)
			return;
		
		mDisplaySetting.SetParameters(QuickSetDisplaySettingsKey.Graticule_LineGraticule, true, QuickFlags.KOptimization_NoUI_Update);
		GraticuleRadioChanged();
	}

	/// <summary>
	/// Stores false for the line-graticule flag. The redraw then checks Dot and clears Line.
	/// </summary>
	private void Graticule_RadioButton_Dot_CheckedChanged(object sender, EventArgs e)
	{
		if (UpdatingGraticule)
			return;
		
		mDisplaySetting.SetParameters(QuickSetDisplaySettingsKey.Graticule_LineGraticule, false, QuickFlags.KOptimization_NoUI_Update);
		GraticuleRadioChanged();
	}

	/// <summary>
	/// The list position is used directly as the ColorListE value. For example, item 2 stores
	/// (ColorListE)2.
	/// </summary>
	private void Graticule_Color_ComboBox_SelectedIndexChanged(object sender, EventArgs e)
	{
		if (UpdatingGraticule)
			return;
		
		int index = Graticule_Color_ComboBox.SelectedIndex;
		mDisplaySetting.SetParameters(QuickSetDisplaySettingsKey.Graticule_Color, (ApplicationGlobals.ColorListE) index, QuickFlags.KOptimization_NoUI_Update);
	}
    /// <summary>
    /// Uses the same position-to-enum mapping as the graticule colour combo, and is gated by the
    /// same UpdatingGraticule flag.
    /// </summary>
    private void overlay_color_comboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (UpdatingGraticule)
            return;

        int index = overlay_color_comboBox.SelectedIndex;
        mDisplaySetting.SetParameters(QuickSetDisplaySettingsKey.Overlay_Line_Color, (ApplicationGlobals.ColorListE)index, QuickFlags.KOptimization_NoUI_Update);
    }
	
		#endregion

		#region General

	/// <summary>
	/// Writes all three comment settings together from the boxes. Labels and lines can be chosen
	/// only while comments are shown.
	/// </summary>
	private void General_CheckBox_CheckedChanged(object sender, EventArgs e)
	{
		// Ignores the CheckedChanged events raised while SetUp loads each box one at a time.
		if (General_CheckBoxSetup)
			return;

		mDisplaySetting.SetParameters(QuickSetDisplaySettingsKey.General_ShowComments_Labels, General_CheckBox_Commnets_Labels.Checked, QuickFlags.KOptimization_NoUI_Update);
		mDisplaySetting.SetParameters(QuickSetDisplaySettingsKey.General_ShowComments_Line, General_CheckBox_Commnets_lines.Checked, QuickFlags.KOptimization_NoUI_Update);
		mDisplaySetting.SetParameters(QuickSetDisplaySettingsKey.General_ShowComments, General_CheckBox_Show.Checked, QuickFlags.KOptimization_NoUI_Update);
		
		// With Show unchecked, the Labels and Lines boxes keep their checked state but cannot be
		// changed.
		General_CheckBox_Commnets_Labels.Enabled = General_CheckBox_Show.Checked;
		General_CheckBox_Commnets_lines.Enabled = General_CheckBox_Show.Checked;
	}
		#endregion General



	/// <summary>
	/// Loads every non-grid control from mDisplaySetting. The colour lists must be filled before
	/// any SelectedIndex is set, and the general boxes are loaded under their guard before the
	/// handler is run once by hand.
	/// </summary>
	private void SetUp()
	{	
		// Emptied before refilling, so each combo holds exactly one copy of the ChartColourString
		// list.
		Graticule_Color_ComboBox.Items.Clear();
        waveformColorComboBox.Items.Clear();
        overlay_color_comboBox.Items.Clear();
		
        // Each stored enum value becomes a combo SelectedIndex. It must lie within the
        // ChartColourString list, or setting SelectedIndex throws.
        ApplicationGlobals.ColorListE gColor = (ApplicationGlobals.ColorListE)((QuickSetCode<QuickSetDisplaySettingsKey>) mDisplaySetting.GetParameters(QuickSetDisplaySettingsKey.Graticule_Color)).GetENUM();
        ApplicationGlobals.ColorListE WaveForm_CursorLineColor = (ApplicationGlobals.ColorListE)((QuickSetCode<QuickSetDisplaySettingsKey>)mDisplaySetting.GetParameters(QuickSetDisplaySettingsKey.WaveformCursorLine_Color)).GetENUM();
        ApplicationGlobals.ColorListE overlay_color = (ApplicationGlobals.ColorListE)((QuickSetCode<QuickSetDisplaySettingsKey>)mDisplaySetting.GetParameters(QuickSetDisplaySettingsKey.Overlay_Line_Color)).GetENUM();
        ApplicationGlobals.ColorListE overlay_style = (ApplicationGlobals.ColorListE)((QuickSetCode<QuickSetDisplaySettingsKey>)mDisplaySetting.GetParameters(QuickSetDisplaySettingsKey.Overlay_Line_Style)).GetENUM();

        // All three combos get the same list in the same order, so one index means the same colour
        // in each.
        foreach (string col in ApplicationGlobals.ChartColourString())
        {
            Graticule_Color_ComboBox.Items.Add(col);
            overlay_color_comboBox.Items.Add(col);
            waveformColorComboBox.Items.Add(col);
        }

        // Setting SelectedIndex raises SelectedIndexChanged, which stores the same colour back.
        // This is why the snapshot is taken before SetUp.
        Graticule_Color_ComboBox.SelectedIndex = (int)gColor;
        // The cursor-line colour handler has no setup guard, so this assignment also writes the
        // colour back.
        waveformColorComboBox.SelectedIndex = (int)WaveForm_CursorLineColor;
        overlay_color_comboBox.SelectedIndex = (int)overlay_color;
        
        // Reads the stored Show and Line values and checks the matching graticule buttons.
        GraticuleRadioChanged();


		// Suppresses General_CheckBox_CheckedChanged while the boxes load. Otherwise the first
		// change would overwrite the other two settings with boxes not yet loaded.
		General_CheckBoxSetup = true;
		General_CheckBox_Commnets_Labels.Checked = (bool) mDisplaySetting.GetParameters(QuickSetDisplaySettingsKey.General_ShowComments_Labels);
		General_CheckBox_Commnets_lines.Checked = (bool) mDisplaySetting.GetParameters(QuickSetDisplaySettingsKey.General_ShowComments_Line);
		General_CheckBox_Show.Checked = (bool) mDisplaySetting.GetParameters(QuickSetDisplaySettingsKey.General_ShowComments);
		General_CheckBoxSetup = false;
		// Called once by hand to apply the enabled state of the sub-options. It also writes the
		// loaded values back unchanged.
		General_CheckBox_CheckedChanged(this, null);

        SamplingRadioButton();


        // Show cursor line In waveformdisplay
        if ((bool)mDisplaySetting.GetParameters(QuickSetDisplaySettingsKey.WaveformCursorLine_Enable))
            this.WaveForm_CursorLine_Show.Checked = true;
        else this.WaveForm_CursorLine_Hide.Checked = true;
	}




    /// <summary>
    /// True during construction and each grid rebuild. CellValueChanged and
    /// channelsPicker_ValueChanged ignore events while it is set.
    /// </summary>
    private bool SettingUpGrid
    {
        get
        {
            return _SettingUpGrid;
        }
        set
        {
            _SettingUpGrid = value;
        }
    }


    /// <summary>
    /// Rebuilds the channel grid from the coordinator and the master data store. It adds one row
    /// per channel that has information, fills each row's combo lists, selects the stored values,
    /// and only then lets edits through.
    /// </summary>
    private void GridSetup()
    {
        SettingUpGrid = true; // indicates the grid update is in progress.

        int numberOfChannels = mChannelCoordinator.GetRecordInfo.ChannelCount();
        // Clearing DataSource first keeps Rows.Clear valid, because WinForms refuses Rows.Clear on
        // a data-bound grid.
        channelDataGridView.DataSource = null;
        channelDataGridView.Rows.Clear();
       
        // Read once, so every row in this build uses the same connection state for its data-source
        // choice.
        bool hardwareIsConnected = mChannelCoordinator.GetRecordInfo.HardWareIsConnected;
	    // When this returns null, the data-source list has only the "Not Connected" entry.
	    IVirtualChannelArray hardChans = mChannelCoordinator.GetHardWareChannels();

        // Entry 0 is always "Not Connected". Hardware inputs follow in index order.
        List<string> dataSource = new List<string>() { "Not Connected" };
        if (hardChans != null)
        {
            // One entry per hardware channel in index order, labelled from its DisplayValue.
            for (int i = 0; i < hardChans.VirtualChannelCount(); i++)
            {
                dataSource.Add("Input " + hardChans.GetChanAtIndex(i).DisplayValue.ToString());
            }
        }

        // Assigned while SettingUpGrid is true, so channelsPicker_ValueChanged does not recurse
        // into SetChannelCountTo and GridSetup. The picker keeps the NumericUpDown default range
        // of 0..100, and a count outside it throws.
        channelsPicker.Value = numberOfChannels;
        // Names, colours and styles come from the global channel settings in the master data
        // store. On/off, number, units and hardware input come from the coordinator's channel
        // information.
        IGlobalSettings globalSettingsForChan = mStorage.StoragetLayer.GetMasterDataStore().GlobalSettingForChannels;
        for (int i = 0; i < numberOfChannels; i++)
        {
            VirtualChannelIndex virtualChannelIndex = new VirtualChannelIndex(i);
            VirtualChannelInformation chanInfo= mChannelCoordinator.GetChannelInfo(virtualChannelIndex);
            // A channel without information gets no row, so a row number need not equal its
            // channel index. For this reason GetSelectedChannelIndex reads the Number column
            // instead of using the row index.
            if (chanInfo == null)
                continue;
           
            IGlobalChannelSettings channelGlobalSetting = globalSettingsForChan.ChannelGlobalSetting(virtualChannelIndex);

            // Rows.Add returns the index of the new, empty row, and its cells are filled below.
            int row = channelDataGridView.Rows.Add();
            DataGridViewRow theRow = channelDataGridView.Rows[row];
            theRow.Cells[EnabledIndexID].Value = chanInfo.Enabled;
            // Channel index 0 is shown as 1. GetSelectedChannelIndex subtracts the 1 again.
            theRow.Cells[VirtualChannelIndexID].Value = chanInfo.ChannelNumber+1;
            theRow.Cells[ChannelNameID].Value = channelGlobalSetting.ChannelNames;
            (theRow.Cells[UnitsIndexID] as DataGridViewButtonCell).Value = chanInfo.UnitsName;

            ((DataGridViewComboBoxCell)(theRow.Cells[DataSourceID])).DataSource = dataSource;
            // Hardware channel value v shows as item v+1, and item 0 means "Not Connected". For
            // example, with 4 hardware inputs the list has 5 entries: v=3 selects item 4, and v=4,
            // a negative value or no connected hardware select item 0.
            int selected;
            HardwareClientChannelIndex dataSourceChanIndex = chanInfo.HardWareChannel;
            selected = dataSourceChanIndex.Value; ;
            if (selected == HardwareClientChannelIndex.HWChannelNotConnected.Value)
            {
                selected = 0;
            }
            else if ((hardwareIsConnected == false) || (selected < 0) || (selected >= dataSource.Count - 1))
                selected = 0;
            else
                selected++;

	        // The cell value is taken from the cell's own list. A value not in the list would
	        // raise the grid's DataError.
	        theRow.Cells[DataSourceID].Value = dataSource[selected];

            // Items are set on each cell, not on the column, so every row carries its own copy of
            // the colour names.
            DataGridViewComboBoxCell colourCell = (DataGridViewComboBoxCell)(theRow.Cells[ColourID]);
            List<string> colorString = ApplicationGlobals.ChartColourString();
            colourCell.Items.Clear();
            foreach (string col in colorString)
            {
                colourCell.Items.Add(col);
            }
            // An out-of-range colour or style index leaves the cell blank instead of throwing.
            if (((int)channelGlobalSetting.ColorIndex >= 0) && ((int)channelGlobalSetting.ColorIndex < colourCell.Items.Count))
                theRow.Cells[ColourID].Value = (theRow.Cells[ColourID] as DataGridViewComboBoxCell).Items[(int)channelGlobalSetting.ColorIndex];

            DataGridViewComboBoxCell styleCell = (DataGridViewComboBoxCell)(theRow.Cells[StyleID]);
            styleCell.Items.Clear();
            foreach (string s in ApplicationGlobals.StyleString())
            {
                styleCell.Items.Add(s);
            }
            // Same bounds check as for colour. For example, a style index equal to the item count
            // leaves the cell empty.
            if (((int)channelGlobalSetting.StyleIndex >= 0) && ((int)channelGlobalSetting.StyleIndex < styleCell.Items.Count))
                theRow.Cells[StyleID].Value = (theRow.Cells[StyleID] as DataGridViewComboBoxCell).Items[(int)channelGlobalSetting.StyleIndex];

            (theRow.Cells[UnitsIndexID] as DataGridViewButtonCell).Value = chanInfo.UnitsName;
        }
        // From here on, user edits and picker changes are written through to the coordinator.
        SettingUpGrid = false;
        // Nothing was edited: the edit Mono began on row 1 before its On value was set holds
        // false, and committing it (EndEdit) would switch channel 1 off.
        channelDataGridView.CancelEdit();
    }

    /// <summary>
    /// Returns index -1 for a row outside the grid, a Number cell that is not an int, or a result
    /// outside 0..MaxChannel. For example, Number 1 gives index 0 and Number 11 gives -1.
    /// </summary>
    private VirtualChannelIndex GetSelectedChannelIndex(int row)
    {
        // A bad row raises a debug assertion and returns the -1 index. Callers then skip the row
        // through ValidRange.
        if ((row < 0) || (row >= channelDataGridView.RowCount))
        {
            DebugAssertError.Assert0("Assert0()");
            return new VirtualChannelIndex(-1);
        }

        // The as cast gives null for a non-text cell. Reading Value from null then throws inside
        // the try and ends as -1.
        DataGridViewTextBoxCell cell = channelDataGridView[VirtualChannelIndexID, row] as DataGridViewTextBoxCell;
        int value = -1;
        try
        {
            // The unboxing cast succeeds only if the cell holds an int. Any other type lands in
            // the catch.
            value = (int)cell.Value;
            // The grid shows channels 1-based, see GridSetup.
            value--; // as we are showing the value as a number NOT index.
        }
        catch
        {
            value = -1;
        }
        if ((value < 0) || (value > MaxChannel))
        {
            return new VirtualChannelIndex(-1);
        }
        return new VirtualChannelIndex(value);
    }

    private void channelDataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
    {
        // The On and Name columns are left to the grid's own EditOnEnter handling.
        if ((e.ColumnIndex != EnabledIndexID) && (e.ColumnIndex != ChannelNameID))
        {

            // A single click opens the combo list. The current cell must be set first so that
            // BeginEdit creates the editing control on this cell.
            if (((e.ColumnIndex == DataSourceID) || (ColourID == e.ColumnIndex) || (StyleID == e.ColumnIndex)) && (e.RowIndex >= 0))
            {
                DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)channelDataGridView[e.ColumnIndex, e.RowIndex];
                channelDataGridView.CurrentCell = cell; // Must set current cell or wrong item gets focus...
                channelDataGridView.BeginEdit(true);
                DataGridViewComboBoxEditingControl ctl = (DataGridViewComboBoxEditingControl)channelDataGridView.EditingControl;
                // The editing control can be null if BeginEdit did not start an edit, and then the
                // list simply stays closed.
                if (ctl != null)
                    ctl.DroppedDown = true;
            }
            else if (e.ColumnIndex == UnitsIndexID)
            {
                VirtualChannelIndex virtualChannelIndex = GetSelectedChannelIndex(e.RowIndex);
                // Rows whose channel index fails ValidRange do not open the unit dialog.
                if (virtualChannelIndex.ValidRange((short)MaxChannel) == false)
                    return;

                // Units are edited for this channel in the default-settings record. The grid is
                // rebuilt on OK so the new unit name appears.
                UnitConversion unitConversion = new UnitConversion(mStorage, new RecordVChannelIndex(RecordIndex.DefaultSettingsRecord, virtualChannelIndex, 0));
                // Shown modally. Only an OK result rebuilds the grid. Any other result leaves the
                // grid as it was.
                DialogResult rc = unitConversion.ShowDialog();
                if (rc == DialogResult.OK)
                {
                    GridSetup();
                }
            }
        }
    }

    /// <summary>
    /// Commits the edit as soon as the cell becomes dirty, so CellValueChanged fires when the user
    /// picks a value. Without this it would fire only when the cell loses focus.
    /// </summary>
    private void channelDataGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
    {
        // below line gets trigger on cell value change
        if (channelDataGridView.IsCurrentCellDirty)
        {
            // Committing raises CellValueChanged at once, which is what makes combo and check-box
            // choices take effect immediately.
            channelDataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }
    }

    void channelDataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
    {
        if (e.ColumnIndex == EnabledIndexID)
        {
            // A click on the On check box commits at once, so CellValueChanged receives the new
            // bool.
            channelDataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }
    }

    /// <summary>
    /// Each change is written straight to the channel coordinator. Cancel undoes it through
    /// PlayBackGlobalChannelSettings.
    /// </summary>
    private void channelDataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
        // Skips the changes GridSetup makes while filling rows.
        if (SettingUpGrid)
            return;

        if (e.ColumnIndex == EnabledIndexID)
        {
            VirtualChannelIndex index = GetSelectedChannelIndex(e.RowIndex);
            if (index.ValidRange((short)MaxChannel) == false) 
                return;

            DataGridViewCheckBoxCell cell = channelDataGridView[e.ColumnIndex, e.RowIndex] as DataGridViewCheckBoxCell;
            // A null value, as in a row that never got an On value, writes nothing.
            if ((cell != null) && (cell.Value != null))
            {
                // The check-box column holds bools, so this unboxing matches what GridSetup
                // stored.
                bool val = (bool)cell.Value;
                mChannelCoordinator.SetChannelActive(index, val);
            }
        }
        else if (e.ColumnIndex == ChannelNameID)
        {
            DataGridViewTextBoxCell cell = (DataGridViewTextBoxCell)channelDataGridView[e.ColumnIndex, e.RowIndex];

            VirtualChannelIndex index = GetSelectedChannelIndex(e.RowIndex);
            if (index.ValidRange((short)MaxChannel) == false)
                return;

            if ((cell != null) && (cell.Value != null))
            {
                string val = (string)cell.Value;
                // The name goes into the coordinator's global channel settings, which Cancel later
                // restores.
                mChannelCoordinator.GlobalChannelSettings(index).ChannelNames = val;
            }
        }
        else if ((e.ColumnIndex == DataSourceID) || (ColourID == e.ColumnIndex) || (StyleID == e.ColumnIndex))
        {
            DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)channelDataGridView[e.ColumnIndex, e.RowIndex];
            VirtualChannelIndex index = GetSelectedChannelIndex(e.RowIndex);
            if (index.ValidRange((short)MaxChannel) == false)
                return;

            if (ColourID == e.ColumnIndex)
            {
                // Converts the shown text back to its position in Items. This relies on
                // ChartColourString being in ColorListE order.
                int selected = cell.Items.IndexOf(cell.Value.ToString());
                mChannelCoordinator.GlobalChannelSettings(index).ColorIndex = (ApplicationGlobals.ColorListE)selected;
            }
            else if (StyleID == e.ColumnIndex)
            {
                int selected = cell.Items.IndexOf(cell.Value.ToString());
                // Same text-to-position conversion as colour, using the StyleString order.
                mChannelCoordinator.GlobalChannelSettings(index).StyleIndex = (ApplicationGlobals.MyChartDashStyle)selected;

            }
            else if (DataSourceID == e.ColumnIndex)
            {
                // With no hardware connected the data source is not stored.
                if (mChannelCoordinator.GetRecordInfo.HardWareIsConnected == false)
                    return;//disallow change when not connected

                int selected = cell.Items.IndexOf(cell.Value.ToString());
                HardwareClientChannelIndex val = HardwareClientChannelIndex.HWChannelNotConnected;
                // This is the inverse of the GridSetup mapping: item 0 means not connected and
                // item k means hardware channel k-1.
                if (selected > 0)
                    val = new HardwareClientChannelIndex(selected - 1);
                // The coordinator links this virtual channel to the chosen hardware input.
                mChannelCoordinator.SetHardwareChannelForVChan(val, index);
            }
        }
    }


    private void channelsPicker_ValueChanged(object sender, EventArgs e)
    {
        // Ignores changes made by GridSetup when it shows the current count.
        if (SettingUpGrid) // initializing grid
            return;

        // If the conversion fails, channels stays -1 and is then clamped to 1. A value above
        // MaxChannel becomes MaxChannel, so 12 gives 9. A value of 0 passes unchanged.
        short channels = -1;
        try
        {
            // NumericUpDown.Value is a decimal, and Convert.ToInt16 rounds it to a short.
            channels = Convert.ToInt16(channelsPicker.Value);
        }
        catch (Exception ex)
        {
            // A failed conversion is only reported. The -1 default then takes the clamp below.
            DebugAssertError.AssertException(IssueLevelE.HandeledExceptionE, ex);
        }
        if (channels < 0)
            channels = 1;
        else if (channels > MaxChannel)
            channels = (short)MaxChannel;
        // The channel set is resized first, and the following GridSetup shows the result.
        mChannelCoordinator.SetChannelCountTo(channels);

        // The rebuild also sets the picker to the coordinator's actual count, under the
        // SettingUpGrid guard.
        GridSetup();
    }


    /// <summary>
    /// Shared by the Show and Hide buttons. The stored value always follows the Show button, so a
    /// switch writes the same value twice.
    /// </summary>
    private void WaveForm_CursorLine_Show_CheckedChanged(object sender, EventArgs e)
    {
        // With Hide checked, the colour combo group is disabled but keeps its selection.
        WaveForm_CursorLine_GroupBox.Enabled = this.WaveForm_CursorLine_Show.Checked;
        // Shared by both buttons, so each switch runs twice: once for the button turning off and
        // once for the one turning on. Both runs read Show, so both write the same final value.
        mDisplaySetting.SetParameters(QuickSetDisplaySettingsKey.WaveformCursorLine_Enable, this.WaveForm_CursorLine_Show.Checked, QuickFlags.KOptimization_NoUI_Update);
    }

    /// <summary>
    /// Skips the -1 index seen while the list is empty.
    /// </summary>
    private void waveformCursorLineComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
        // SelectedIndex is -1 while the list is empty or unselected. Casting -1 to a colour is
        // avoided by returning here.
        if (waveformColorComboBox.SelectedIndex < 0)
            return;
        // The list position is used as the ColorListE value, the same as for the other colour
        // combos.
        ApplicationGlobals.ColorListE val = (ApplicationGlobals.ColorListE)waveformColorComboBox.SelectedIndex;
        mDisplaySetting.SetParameters(QuickSetDisplaySettingsKey.WaveformCursorLine_Color, val, QuickFlags.KOptimization_NoUI_Update);
    }



    private void SamplingRadioButton()
	{
	}

	private void Sampling_RadioButton_Right2Left_Click(object sender, EventArgs e)
	{
		// Stores the scope scroll mode in the same settings object the snapshot covers.
		mDisplaySetting.SetParameters(QuickSetDisplaySettingsKey.Sampling_ChartScrollMode, ChartSampleE.ScopeMode, QuickFlags.KOptimization_NoUI_Update);
		SamplingRadioButton();
	}

	private void Sampling_RadioButton_GrowMode_CheckedChanged(object sender, EventArgs e) 
	{
		// Stores the grow scroll mode. This handler is named for CheckedChanged but is not wired
		// in InitializeComponent.
		mDisplaySetting.SetParameters(QuickSetDisplaySettingsKey.Sampling_ChartScrollMode, ChartSampleE.GrowMode, QuickFlags.KOptimization_NoUI_Update);
		SamplingRadioButton();
	}
	
		
	#region Others

	protected override void OnFormClosing(FormClosingEventArgs e)
	{
		// The base call runs first and raises the FormClosing event. The rollback and notification
		// below follow it.
		base.OnFormClosing(e);

		// Any close other than OK, including Cancel and the title bar, restores the channel
		// settings and the display settings snapshot.
		if (DialogResult != DialogResult.OK)
                mChannelCoordinator.PlayBackGlobalChannelSettings();
		// Restores the display options captured before SetUp, which also undoes the write-backs
		// SetUp itself made.
		if ((mSavedSate != null) && (DialogResult != DialogResult.OK))
                mDisplaySetting.PlayBackState(mSavedSate);

        // Other listeners learn of a channel-count change only on OK, with the new count as the
        // payload.
        if ((DialogResult == DialogResult.OK) && (mStartTotalVirtualChan != mChannelCoordinator.GetRecordInfo.ChannelCount()))
        {
            // Sender and receiver are both the management layer. It is posted for the main thread,
            // with the new channel count as an Int32 payload.
            EventMessageV2 evt = new EventMessageV2(ClassId.ManagementLayerE, ClassId.ManagementLayerE,
                                                             RalvivoThreadsV2.MainThread, MessageId.SettingsChangedE,
                                                             InterfaceFactoryNS.PayLoadType.Int32E,
                                                             mChannelCoordinator.GetRecordInfo.ChannelCount(), PayLoadType.None, null);
            // Registered with the shared notification center, so listeners learn of the change.
            NotificationCenterV2.GetNc().RegisterEvent(evt);
        }

        // On any close other than OK, the count is put back to its value when the dialog opened.
        if ((DialogResult != DialogResult.OK) && (mStartTotalVirtualChan != mChannelCoordinator.GetRecordInfo.ChannelCount()))
        {
            // Runs after the channel-settings playback and puts the count back to its opening
            // value.
            mChannelCoordinator.SetChannelCountTo(mStartTotalVirtualChan);
        }
	}

	private void OKButton_Click(object sender, EventArgs e)
	{
		// Set before Close so that OnFormClosing sees OK.
		DialogResult = DialogResult.OK;
		// Close runs OnFormClosing, which now sees OK and keeps the edits.
		this.Close();
	}

	private void Cancel2Button_Click(object sender, EventArgs e)
	{
		// Set explicitly because this handler closes the form itself. The button's own
		// DialogResult would otherwise close it without this handler's Close.
		this.DialogResult = DialogResult.Cancel;
        // OnFormClosing restores the channel settings, the display settings and the channel count.
		this.Close();
	}

	/// <summary>
	/// components holds the ErrorProvider created in InitializeComponent. It is disposed before the
	/// base form.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		 if (disposing && (components != null))
			  components.Dispose();

		// The base call disposes the form and its child controls.
		base.Dispose(disposing);
	}

   #endregion 
    #region InitializeComponent

      /// <summary>
      /// Creates the controls and wires their events. The graticule radio buttons get AutoCheck off
      /// and Click handlers, the grid columns are added in the order of the column-index constants
      /// with EditOnEnter, the cursor-line buttons share one CheckedChanged handler, and OK and
      /// Cancel are set as the accept and cancel buttons.
      /// </summary>
      private void InitializeComponent()
      {
          this.components = new System.ComponentModel.Container();
          System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
          this.Cancel2Button = new System.Windows.Forms.Button();
          this.OKButton = new System.Windows.Forms.Button();
          this.Graticule_Color_ComboBox = new System.Windows.Forms.ComboBox();
          this.Graticule = new System.Windows.Forms.GroupBox();
          this.graticuleGroupBox = new System.Windows.Forms.GroupBox();
          this.Graticule_RadioButton_Dot = new System.Windows.Forms.RadioButton();
          this.Graticule_RadioButton_Line = new System.Windows.Forms.RadioButton();
          this.Graticule_RadioButton_Hide = new System.Windows.Forms.RadioButton();
          this.Graticule_RadioButton_Show = new System.Windows.Forms.RadioButton();
          this.groupBox2 = new System.Windows.Forms.GroupBox();
          this.General_CheckBox_Commnets_Labels = new System.Windows.Forms.CheckBox();
          this.General_CheckBox_Commnets_lines = new System.Windows.Forms.CheckBox();
          this.General_CheckBox_Show = new System.Windows.Forms.CheckBox();
          this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
          this.channelDataGridView = new System.Windows.Forms.DataGridView();
          this.Active = new System.Windows.Forms.DataGridViewCheckBoxColumn();
          this.ChannelNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
          this.ChannelName = new System.Windows.Forms.DataGridViewTextBoxColumn();
          this.DataSource = new System.Windows.Forms.DataGridViewComboBoxColumn();
          this.Colour = new System.Windows.Forms.DataGridViewComboBoxColumn();
          this.Style = new System.Windows.Forms.DataGridViewComboBoxColumn();
          this.Units = new System.Windows.Forms.DataGridViewButtonColumn();
          this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
          this.panel1 = new System.Windows.Forms.Panel();
          this.label1 = new System.Windows.Forms.Label();
          this.channelsPicker = new System.Windows.Forms.NumericUpDown();
          this.panel2 = new System.Windows.Forms.Panel();
          this.groupBox1 = new System.Windows.Forms.GroupBox();
          this.groupBox3 = new System.Windows.Forms.GroupBox();
          this.overlay_color_comboBox = new System.Windows.Forms.ComboBox();
          this.label5 = new System.Windows.Forms.Label();
          this.groupBox4 = new System.Windows.Forms.GroupBox();
          this.WaveForm_CursorLine_GroupBox = new System.Windows.Forms.GroupBox();
          this.label2 = new System.Windows.Forms.Label();
          this.waveformColorComboBox = new System.Windows.Forms.ComboBox();
          this.WaveForm_CursorLine_Hide = new System.Windows.Forms.RadioButton();
          this.WaveForm_CursorLine_Show = new System.Windows.Forms.RadioButton();
          this.Graticule.SuspendLayout();
          this.graticuleGroupBox.SuspendLayout();
          this.groupBox2.SuspendLayout();
          ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(this.channelDataGridView)).BeginInit();
          this.tableLayoutPanel1.SuspendLayout();
          this.panel1.SuspendLayout();
          ((System.ComponentModel.ISupportInitialize)(this.channelsPicker)).BeginInit();
          this.panel2.SuspendLayout();
          this.groupBox1.SuspendLayout();
          this.groupBox3.SuspendLayout();
          this.groupBox4.SuspendLayout();
          this.WaveForm_CursorLine_GroupBox.SuspendLayout();
          this.SuspendLayout();
          // 
          // Cancel2Button
          // 
          this.Cancel2Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
          this.Cancel2Button.Location = new System.Drawing.Point(717, 12);
          this.Cancel2Button.Name = "Cancel2Button";
          this.Cancel2Button.Size = new System.Drawing.Size(75, 23);
          this.Cancel2Button.TabIndex = 2;
          this.Cancel2Button.Text = "Cancel";
          this.Cancel2Button.UseVisualStyleBackColor = true;
          this.Cancel2Button.Click += new System.EventHandler(this.Cancel2Button_Click);
          // 
          // OKButton
          // 
          this.OKButton.Location = new System.Drawing.Point(636, 12);
          this.OKButton.Name = "OKButton";
          this.OKButton.Size = new System.Drawing.Size(75, 23);
          this.OKButton.TabIndex = 1;
          this.OKButton.Text = "OK";
          this.OKButton.UseVisualStyleBackColor = true;
          this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
          // 
          // Graticule_Color_ComboBox
          // 
          this.Graticule_Color_ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
          this.Graticule_Color_ComboBox.FormattingEnabled = true;
          this.Graticule_Color_ComboBox.Location = new System.Drawing.Point(70, 40);
          this.Graticule_Color_ComboBox.Name = "Graticule_Color_ComboBox";
          this.Graticule_Color_ComboBox.Size = new System.Drawing.Size(124, 21);
          this.Graticule_Color_ComboBox.TabIndex = 10;
          this.Graticule_Color_ComboBox.SelectedIndexChanged += new System.EventHandler(this.Graticule_Color_ComboBox_SelectedIndexChanged);
          // 
          // Graticule
          // 
          this.Graticule.Controls.Add(this.graticuleGroupBox);
          this.Graticule.Controls.Add(this.Graticule_RadioButton_Hide);
          this.Graticule.Controls.Add(this.Graticule_RadioButton_Show);
          this.Graticule.Controls.Add(this.Graticule_Color_ComboBox);
          this.Graticule.Location = new System.Drawing.Point(378, 13);
          this.Graticule.Name = "Graticule";
          this.Graticule.Size = new System.Drawing.Size(200, 126);
          this.Graticule.TabIndex = 7;
          this.Graticule.TabStop = false;
          this.Graticule.Text = "Graticule";
          // 
          // graticuleGroupBox
          // 
          this.graticuleGroupBox.Controls.Add(this.Graticule_RadioButton_Dot);
          this.graticuleGroupBox.Controls.Add(this.Graticule_RadioButton_Line);
          this.graticuleGroupBox.Location = new System.Drawing.Point(12, 65);
          this.graticuleGroupBox.Name = "graticuleGroupBox";
          this.graticuleGroupBox.Size = new System.Drawing.Size(182, 55);
          this.graticuleGroupBox.TabIndex = 39;
          this.graticuleGroupBox.TabStop = false;
          this.graticuleGroupBox.Visible = false;
          // 
          // Graticule_RadioButton_Dot
          // 
          this.Graticule_RadioButton_Dot.AutoCheck = false;
          this.Graticule_RadioButton_Dot.AutoSize = true;
          this.Graticule_RadioButton_Dot.Location = new System.Drawing.Point(6, 32);
          this.Graticule_RadioButton_Dot.Name = "Graticule_RadioButton_Dot";
          this.Graticule_RadioButton_Dot.Size = new System.Drawing.Size(85, 17);
          this.Graticule_RadioButton_Dot.TabIndex = 12;
          this.Graticule_RadioButton_Dot.TabStop = true;
          this.Graticule_RadioButton_Dot.Text = "Dot graticule";
          this.Graticule_RadioButton_Dot.UseVisualStyleBackColor = true;
          this.Graticule_RadioButton_Dot.Click += new System.EventHandler(this.Graticule_RadioButton_Dot_CheckedChanged);
          // 
          // Graticule_RadioButton_Line
          // 
          this.Graticule_RadioButton_Line.AutoCheck = false;
          this.Graticule_RadioButton_Line.AutoSize = true;
          this.Graticule_RadioButton_Line.Location = new System.Drawing.Point(6, 11);
          this.Graticule_RadioButton_Line.Name = "Graticule_RadioButton_Line";
          this.Graticule_RadioButton_Line.Size = new System.Drawing.Size(88, 17);
          this.Graticule_RadioButton_Line.TabIndex = 11;
          this.Graticule_RadioButton_Line.TabStop = true;
          this.Graticule_RadioButton_Line.Text = "Line graticule";
          this.Graticule_RadioButton_Line.UseVisualStyleBackColor = true;
          this.Graticule_RadioButton_Line.Click += new System.EventHandler(this.Graticule_RadioButton_Line_CheckedChanged);
          // 
          // Graticule_RadioButton_Hide
          // 
          this.Graticule_RadioButton_Hide.AutoCheck = false;
          this.Graticule_RadioButton_Hide.AutoSize = true;
          this.Graticule_RadioButton_Hide.Location = new System.Drawing.Point(12, 18);
          this.Graticule_RadioButton_Hide.Name = "Graticule_RadioButton_Hide";
          this.Graticule_RadioButton_Hide.Size = new System.Drawing.Size(47, 17);
          this.Graticule_RadioButton_Hide.TabIndex = 8;
          this.Graticule_RadioButton_Hide.TabStop = true;
          this.Graticule_RadioButton_Hide.Text = "Hide";
          this.Graticule_RadioButton_Hide.UseVisualStyleBackColor = true;
          this.Graticule_RadioButton_Hide.Click += new System.EventHandler(this.Graticule_RadioButton_Hide_CheckedChanged);
          // 
          // Graticule_RadioButton_Show
          // 
          this.Graticule_RadioButton_Show.AutoCheck = false;
          this.Graticule_RadioButton_Show.AutoSize = true;
          this.Graticule_RadioButton_Show.Location = new System.Drawing.Point(12, 41);
          this.Graticule_RadioButton_Show.Name = "Graticule_RadioButton_Show";
          this.Graticule_RadioButton_Show.Size = new System.Drawing.Size(52, 17);
          this.Graticule_RadioButton_Show.TabIndex = 9;
          this.Graticule_RadioButton_Show.TabStop = true;
          this.Graticule_RadioButton_Show.Text = "Show";
          this.Graticule_RadioButton_Show.UseVisualStyleBackColor = true;
          this.Graticule_RadioButton_Show.Click += new System.EventHandler(this.Graticule_RadioButton_Show_CheckedChanged);
          // 
          // groupBox2
          // 
          this.groupBox2.Controls.Add(this.General_CheckBox_Commnets_Labels);
          this.groupBox2.Controls.Add(this.General_CheckBox_Commnets_lines);
          this.groupBox2.Controls.Add(this.General_CheckBox_Show);
          this.groupBox2.Location = new System.Drawing.Point(9, 13);
          this.groupBox2.Name = "groupBox2";
          this.groupBox2.Size = new System.Drawing.Size(173, 126);
          this.groupBox2.TabIndex = 3;
          this.groupBox2.TabStop = false;
          this.groupBox2.Text = "General";
          // 
          // General_CheckBox_Commnets_Labels
          // 
          this.General_CheckBox_Commnets_Labels.AutoSize = true;
          this.General_CheckBox_Commnets_Labels.Location = new System.Drawing.Point(13, 60);
          this.General_CheckBox_Commnets_Labels.Name = "General_CheckBox_Commnets_Labels";
          this.General_CheckBox_Commnets_Labels.Size = new System.Drawing.Size(101, 17);
          this.General_CheckBox_Commnets_Labels.TabIndex = 6;
          this.General_CheckBox_Commnets_Labels.Text = "Draw text labels";
          this.General_CheckBox_Commnets_Labels.UseVisualStyleBackColor = true;
          this.General_CheckBox_Commnets_Labels.CheckedChanged += new System.EventHandler(this.General_CheckBox_CheckedChanged);
          // 
          // General_CheckBox_Commnets_lines
          // 
          this.General_CheckBox_Commnets_lines.AutoSize = true;
          this.General_CheckBox_Commnets_lines.Location = new System.Drawing.Point(13, 40);
          this.General_CheckBox_Commnets_lines.Name = "General_CheckBox_Commnets_lines";
          this.General_CheckBox_Commnets_lines.Size = new System.Drawing.Size(121, 17);
          this.General_CheckBox_Commnets_lines.TabIndex = 5;
          this.General_CheckBox_Commnets_lines.Text = "Draw comment lines";
          this.General_CheckBox_Commnets_lines.UseVisualStyleBackColor = true;
          this.General_CheckBox_Commnets_lines.CheckedChanged += new System.EventHandler(this.General_CheckBox_CheckedChanged);
          // 
          // General_CheckBox_Show
          // 
          this.General_CheckBox_Show.AutoSize = true;
          this.General_CheckBox_Show.Location = new System.Drawing.Point(6, 19);
          this.General_CheckBox_Show.Name = "General_CheckBox_Show";
          this.General_CheckBox_Show.Size = new System.Drawing.Size(104, 17);
          this.General_CheckBox_Show.TabIndex = 4;
          this.General_CheckBox_Show.Text = "Show comments";
          this.General_CheckBox_Show.UseVisualStyleBackColor = true;
          this.General_CheckBox_Show.CheckedChanged += new System.EventHandler(this.General_CheckBox_CheckedChanged);
          // 
          // errorProvider1
          // 
          this.errorProvider1.ContainerControl = this;
          // 
          // channelDataGridView
          // 
          this.channelDataGridView.AllowUserToAddRows = false;
          this.channelDataGridView.AllowUserToDeleteRows = false;
          this.channelDataGridView.AllowUserToResizeRows = false;
          this.channelDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
          this.channelDataGridView.BackgroundColor = System.Drawing.SystemColors.InactiveBorder;
          this.channelDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
          this.channelDataGridView.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.RaisedHorizontal;
          this.channelDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Active,
            this.ChannelNumber,
            this.ChannelName,
            this.DataSource,
            this.Colour,
            this.Style,
            this.Units});
          this.channelDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
          this.channelDataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
          this.channelDataGridView.Location = new System.Drawing.Point(3, 163);
          this.channelDataGridView.MultiSelect = false;
          this.channelDataGridView.Name = "channelDataGridView";
          this.channelDataGridView.RowHeadersVisible = false;
          dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
          dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.White;
          dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
          this.channelDataGridView.RowsDefaultCellStyle = dataGridViewCellStyle1;
          this.channelDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
          this.channelDataGridView.Size = new System.Drawing.Size(801, 324);
          this.channelDataGridView.TabIndex = 18;
          this.channelDataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.channelDataGridView_CellClick);
          this.channelDataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.channelDataGridView_CellContentClick);
          this.channelDataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.channelDataGridView_CellValueChanged);
          this.channelDataGridView.CurrentCellDirtyStateChanged += new System.EventHandler(this.channelDataGridView_CurrentCellDirtyStateChanged);
          // 
          // Active
          // 
          this.Active.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
          this.Active.FillWeight = 72.06388F;
          this.Active.HeaderText = "On";
          this.Active.MinimumWidth = 30;
          this.Active.Name = "Active";
          this.Active.Resizable = System.Windows.Forms.DataGridViewTriState.False;
          this.Active.Width = 30;
          // 
          // ChannelNumber
          // 
          this.ChannelNumber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
          this.ChannelNumber.FillWeight = 131.4721F;
          this.ChannelNumber.HeaderText = "Number";
          this.ChannelNumber.MinimumWidth = 50;
          this.ChannelNumber.Name = "ChannelNumber";
          this.ChannelNumber.Width = 50;
          // 
          // ChannelName
          // 
          this.ChannelName.FillWeight = 99.29281F;
          this.ChannelName.HeaderText = "Channel Name";
          this.ChannelName.MaxInputLength = 32;
          this.ChannelName.MinimumWidth = 50;
          this.ChannelName.Name = "ChannelName";
          this.ChannelName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
          // 
          // DataSource
          // 
          this.DataSource.FillWeight = 99.29281F;
          this.DataSource.HeaderText = "Data Source";
          this.DataSource.MinimumWidth = 20;
          this.DataSource.Name = "DataSource";
          // 
          // Colour
          // 
          this.Colour.FillWeight = 99.29281F;
          this.Colour.HeaderText = "Colour";
          this.Colour.MinimumWidth = 20;
          this.Colour.Name = "Colour";
          // 
          // Style
          // 
          this.Style.FillWeight = 99.29281F;
          this.Style.HeaderText = "Style";
          this.Style.MinimumWidth = 20;
          this.Style.Name = "Style";
          // 
          // Units
          // 
          this.Units.FillWeight = 99.29281F;
          this.Units.HeaderText = "Units";
          this.Units.MinimumWidth = 20;
          this.Units.Name = "Units";
          // 
          // tableLayoutPanel1
          // 
          this.tableLayoutPanel1.ColumnCount = 1;
          this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
          this.tableLayoutPanel1.Controls.Add(this.channelDataGridView, 0, 1);
          this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 2);
          this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 0);
          this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
          this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
          this.tableLayoutPanel1.Name = "tableLayoutPanel1";
          this.tableLayoutPanel1.RowCount = 3;
          this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 160F));
          this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
          this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
          this.tableLayoutPanel1.Size = new System.Drawing.Size(807, 540);
          this.tableLayoutPanel1.TabIndex = 37;
          // 
          // panel1
          // 
          this.panel1.Controls.Add(this.label1);
          this.panel1.Controls.Add(this.channelsPicker);
          this.panel1.Controls.Add(this.Cancel2Button);
          this.panel1.Controls.Add(this.OKButton);
          this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
          this.panel1.Location = new System.Drawing.Point(3, 493);
          this.panel1.Name = "panel1";
          this.panel1.Size = new System.Drawing.Size(801, 44);
          this.panel1.TabIndex = 37;
          // 
          // label1
          // 
          this.label1.AutoSize = true;
          this.label1.Location = new System.Drawing.Point(9, 17);
          this.label1.Name = "label1";
          this.label1.Size = new System.Drawing.Size(108, 13);
          this.label1.TabIndex = 3;
          this.label1.Text = "Number Of Channels:";
          // 
          // channelsPicker
          // 
          this.channelsPicker.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
          this.channelsPicker.Location = new System.Drawing.Point(123, 15);
          this.channelsPicker.Name = "channelsPicker";
          this.channelsPicker.Size = new System.Drawing.Size(87, 20);
          this.channelsPicker.TabIndex = 20;
          this.channelsPicker.ValueChanged += new System.EventHandler(this.channelsPicker_ValueChanged);
          // panel2
          // 
          this.panel2.Controls.Add(this.groupBox1);
          this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
          this.panel2.Location = new System.Drawing.Point(3, 3);
          this.panel2.Name = "panel2";
          this.panel2.Size = new System.Drawing.Size(801, 154);
          this.panel2.TabIndex = 38;
          // 
          // groupBox1
          // 
          this.groupBox1.Controls.Add(this.groupBox3);
          this.groupBox1.Controls.Add(this.groupBox4);
          this.groupBox1.Controls.Add(this.Graticule);
          this.groupBox1.Controls.Add(this.groupBox2);
          this.groupBox1.Location = new System.Drawing.Point(10, 10);
          this.groupBox1.Name = "groupBox1";
          this.groupBox1.Size = new System.Drawing.Size(780, 142);
          this.groupBox1.TabIndex = 36;
          this.groupBox1.TabStop = false;
          this.groupBox1.Text = "Common setting";
          // 
          // groupBox3
          // 
          this.groupBox3.Controls.Add(this.overlay_color_comboBox);
          this.groupBox3.Controls.Add(this.label5);
          this.groupBox3.Location = new System.Drawing.Point(188, 13);
          this.groupBox3.Name = "groupBox3";
          this.groupBox3.Size = new System.Drawing.Size(184, 126);
          this.groupBox3.TabIndex = 45;
          this.groupBox3.TabStop = false;
          this.groupBox3.Text = "Overlay Line";
          // 
          // overlay_color_comboBox
          // 
          this.overlay_color_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
          this.overlay_color_comboBox.FormattingEnabled = true;
          this.overlay_color_comboBox.Location = new System.Drawing.Point(53, 29);
          this.overlay_color_comboBox.Name = "overlay_color_comboBox";
          this.overlay_color_comboBox.Size = new System.Drawing.Size(87, 21);
          this.overlay_color_comboBox.TabIndex = 16;
          this.overlay_color_comboBox.SelectedIndexChanged += new System.EventHandler(this.overlay_color_comboBox_SelectedIndexChanged);
          // 
          // label5
          // 
          this.label5.AutoSize = true;
          this.label5.Location = new System.Drawing.Point(13, 32);
          this.label5.Name = "label5";
          this.label5.Size = new System.Drawing.Size(34, 13);
          this.label5.TabIndex = 41;
          this.label5.Text = "Color:";
          // 
          // groupBox4
          // 
          this.groupBox4.Controls.Add(this.WaveForm_CursorLine_GroupBox);
          this.groupBox4.Controls.Add(this.WaveForm_CursorLine_Hide);
          this.groupBox4.Controls.Add(this.WaveForm_CursorLine_Show);
          this.groupBox4.Location = new System.Drawing.Point(584, 13);
          this.groupBox4.Name = "groupBox4";
          this.groupBox4.Size = new System.Drawing.Size(184, 123);
          this.groupBox4.TabIndex = 13;
          this.groupBox4.TabStop = false;
          this.groupBox4.Text = "Waveform Cursor Line";

          // 
          // WaveForm_CursorLine_GroupBox
          // 
          this.WaveForm_CursorLine_GroupBox.Controls.Add(this.label2);
          this.WaveForm_CursorLine_GroupBox.Controls.Add(this.waveformColorComboBox);
          this.WaveForm_CursorLine_GroupBox.Location = new System.Drawing.Point(12, 42);
          this.WaveForm_CursorLine_GroupBox.Name = "WaveForm_CursorLine_GroupBox";
          this.WaveForm_CursorLine_GroupBox.Size = new System.Drawing.Size(162, 75);
          this.WaveForm_CursorLine_GroupBox.TabIndex = 44;
          this.WaveForm_CursorLine_GroupBox.TabStop = false;
          // 
          // label2
          // 
          this.label2.AutoSize = true;
          this.label2.Location = new System.Drawing.Point(6, 26);
          this.label2.Name = "label2";
          this.label2.Size = new System.Drawing.Size(34, 13);
          this.label2.TabIndex = 41;
          this.label2.Text = "Color:";
          // 
          // waveformColorComboBox
          // 
          this.waveformColorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
          this.waveformColorComboBox.FormattingEnabled = true;
          this.waveformColorComboBox.Location = new System.Drawing.Point(46, 23);
          this.waveformColorComboBox.Name = "waveformColorComboBox";
          this.waveformColorComboBox.Size = new System.Drawing.Size(87, 21);
          this.waveformColorComboBox.TabIndex = 16;
          this.waveformColorComboBox.SelectedIndexChanged += new System.EventHandler(this.waveformCursorLineComboBox_SelectedIndexChanged);
          // 
          // WaveForm_CursorLine_Hide
          // 
          this.WaveForm_CursorLine_Hide.AutoSize = true;
          this.WaveForm_CursorLine_Hide.Location = new System.Drawing.Point(70, 19);
          this.WaveForm_CursorLine_Hide.Name = "WaveForm_CursorLine_Hide";
          this.WaveForm_CursorLine_Hide.Size = new System.Drawing.Size(47, 17);
          this.WaveForm_CursorLine_Hide.TabIndex = 15;
          this.WaveForm_CursorLine_Hide.TabStop = true;
          this.WaveForm_CursorLine_Hide.Text = "Hide";
          this.WaveForm_CursorLine_Hide.UseVisualStyleBackColor = true;
          this.WaveForm_CursorLine_Hide.CheckedChanged += new System.EventHandler(this.WaveForm_CursorLine_Show_CheckedChanged);
          // 
          // WaveForm_CursorLine_Show
          // 
          this.WaveForm_CursorLine_Show.AutoSize = true;
          this.WaveForm_CursorLine_Show.Location = new System.Drawing.Point(12, 19);
          this.WaveForm_CursorLine_Show.Name = "WaveForm_CursorLine_Show";
          this.WaveForm_CursorLine_Show.Size = new System.Drawing.Size(52, 17);
          this.WaveForm_CursorLine_Show.TabIndex = 14;
          this.WaveForm_CursorLine_Show.TabStop = true;
          this.WaveForm_CursorLine_Show.Text = "Show";
          this.WaveForm_CursorLine_Show.UseVisualStyleBackColor = true;
          this.WaveForm_CursorLine_Show.CheckedChanged += new System.EventHandler(this.WaveForm_CursorLine_Show_CheckedChanged);
          // 
          // DisplaySettings_Sweeps
          // 
          this.AcceptButton = this.OKButton;
          this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
          this.CancelButton = this.Cancel2Button;
          this.ClientSize = new System.Drawing.Size(807, 540);
          this.Controls.Add(this.tableLayoutPanel1);
          this.Name = "DisplaySettings_Sweeps";
          this.ShowInTaskbar = false;
          this.Text = "Display Settings";
          this.Graticule.ResumeLayout(false);
          this.Graticule.PerformLayout();
          this.graticuleGroupBox.ResumeLayout(false);
          this.graticuleGroupBox.PerformLayout();
          this.groupBox2.ResumeLayout(false);
          this.groupBox2.PerformLayout();
          ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.channelDataGridView)).EndInit();
          this.tableLayoutPanel1.ResumeLayout(false);
          this.panel1.ResumeLayout(false);
          this.panel1.PerformLayout();
          ((System.ComponentModel.ISupportInitialize)(this.channelsPicker)).EndInit();
          this.panel2.ResumeLayout(false);
          this.groupBox1.ResumeLayout(false);
          this.groupBox3.ResumeLayout(false);
          this.groupBox3.PerformLayout();
          this.groupBox4.ResumeLayout(false);
          this.groupBox4.PerformLayout();
          this.WaveForm_CursorLine_GroupBox.ResumeLayout(false);
          this.WaveForm_CursorLine_GroupBox.PerformLayout();
          this.ResumeLayout(false);

      }

       #endregion

  }
}
