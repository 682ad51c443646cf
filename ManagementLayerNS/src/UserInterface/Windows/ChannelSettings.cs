/*
 * Shows the connected hardware's channels in a grid, lets the user pick each channel's range and
 * rate, and edits one shared frequency, sweep time and sample count. The constructor refreshes the
 * connected channels, saves the current hardware settings, sets the numeric limits and then builds
 * the grid with GridSetup, which in turn calls SetUpTimes. Edits are sent to the coordinator as
 * soon as they are made, OK only broadcasts a change message, and Cancel plays the saved settings
 * back. Grid rows are tied to hardware channels through mapIndex2HardWareChannel. Two flags,
 * SetUpDone and UpdatingTimeSettings, stop handlers from reacting while the code itself writes
 * cell or control values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using RalvivoCommon;
using HardWareSettings;
using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.Interfaces;

using ManagementLayerNS.Channel_Management;
using ManagementLayerNS.UserInterface.HardWareDialogs.InputAmplifier;

using InterfaceFactoryNS.Settings;

namespace ManagementLayerNS.UserInterface.Windows
{
    public partial class ChannelSettings : Form
    {
        /// <summary>
        /// Column indexes in the order the designer adds the columns: Enabled, Input, Rate, Range,
        /// Input Settings, Units. If the designer order changes, these must change with it.
        /// </summary>
        private const int EnabledIndexID = 0;
        private const int ChannelNameID = 1;
        private const int RateIndexID = 2;
        private const int RangeIndexID = 3;
        private const int InputSettingsIndexID = 4;
        private const int UnitsIndexID = 5;
        /// <summary>
        /// Used as the exclusive end of the loop over disabled rows in GridSetup, so that loop
        /// never reaches the Units column at index 5.
        /// </summary>
        private const int NumberOfItems = 5;
        /// <summary>
        /// Bound to the default settings record; every read of channel information and every write
        /// of rate, range, sampling mode and time goes through it.
        /// </summary>
        private readonly ChannelCoordinatorI mChannelCoordinator;
        private IRecordingSettings mSettings;
        
        /// <summary>
        /// Row N shows channel mapIndex2HardWareChannel[N]. Only channels that their front-end
        /// settings report as enabled get a row, so for hardware channels 0 to 3 with channel 1 not
        /// enabled, row 1 shows channel 2.
        /// </summary>
        private readonly List<HardwareClientChannelIndex> mapIndex2HardWareChannel = new List<HardwareClientChannelIndex>();
        private readonly IManagementObjectCollection mStorage;
        /// <summary>
        /// Stays false while the constructor builds the grid, so
        /// channelDataGridView_CellValueChanged ignores the values GridSetup writes into cells.
        /// </summary>
        public bool SetUpDone { get; private set; } = false;

        /// <summary>
        /// Upper bound passed to ValidRange when the Input Settings button is clicked; a channel
        /// outside it is ignored without an assert.
        /// </summary>
        private const int MaxChannel = 9;

        /// <summary>
        /// Snapshot from GetSpeedAndTimeForAllChannels, edited by the frequency, time and samples
        /// handlers and sent back by UpdateTimeSettings. It stays null until SetUpTimes runs, and
        /// the handlers do nothing while it is null.
        /// </summary>
        private ScopeTimeSettings mScopeTimeSettings;
        /// <summary>
        /// True while code writes to FreqComboBox or the two NumericUpDown controls, so that their
        /// change events return at once instead of calling UpdateTimeSettings again.
        /// </summary>
        private bool UpdatingTimeSettings;

    public ChannelSettings( IRecordingSettings settings, IManagementObjectCollection storage, System.Drawing.Icon icon)
        {
            SetUpDone = false;

            mStorage = storage;

            // Creates the controls, so it must run before any of them are touched below.
            InitializeComponent();

            Icon = icon;
            mSettings = settings;
            mChannelCoordinator = new ChannelCoordinator(storage, RecordIndex.DefaultSettingsRecord);

            // Refreshes the connected channel list before GridSetup reads TotalHardWareChannels
            // and the information for each channel.
            storage.IeCorderLayer.UpDateConnectedHardWareChannels();
            
            //store current Hardware setting so cancel can restore previous settings
            mChannelCoordinator.SaveHardWareSettingsOnOpening();
            
            // Set before GridSetup: NumericUpDown.Value throws ArgumentOutOfRangeException outside
            // Minimum..Maximum, and the default Maximum of 100 would reject any sample count or
            // sweep time above 100. Range here is 1 to 1,000,000 samples, and up to the time those
            // take at the slowest speed (0.1 samples/s).
            samplesNumericUpDown.Minimum = decimal.One;
            samplesNumericUpDown.Maximum = 1000000;
            timeNumericUpDown.Maximum = 10000000;

            // Runs while SetUpDone is still false, so cell values written here are not sent back
            // to the coordinator.
            GridSetup();

            SetUpDone = true;
            // The group box holding ScopeModeCheckBox is hidden, so the user cannot reach the
            // checkbox; only GridSetup sets it.
            chartModeGroupBox.Visible = false;
        }


        /// <summary>
        /// Opens the data of an existing channel in the default settings record, and returns null
        /// after an assert when there is none.
        /// </summary>
        private IDataBlockManager GetBlockManager(HardwareClientChannelIndex hChan)
        {
            // Passes ObjectCreationE.Open_ExistingE, and a missing channel asserts and returns null.
            IDataBlockManager bman = mStorage.StoragetLayer.GetDefaultSettingsRecord().GetHardWareChannelData(hChan, ObjectCreationE.Open_ExistingE);
            
            if(null == bman)
            {
                DebugAssertError.Assert0($"Assert0()");
                return null;
            }

            return bman;
        }

        /// <summary>
        /// Rebuilds every row and the row-to-channel map from scratch. It runs from the constructor
        /// and again after an input dialog closes with OK. When no hardware is connected it returns
        /// with no rows and without calling SetUpTimes.
        /// </summary>
        private void GridSetup()
        {
            //Setttings from current Hardwrare
            ScopeModeCheckBox.Checked = mChannelCoordinator.SamplingMode == CloverSamplingMode.ScopeModeE;
            if(null == mChannelCoordinator)
            {
                DebugAssertError.Assert0($"Assert0()");
                return;
                
            }

            channelDataGridView.Rows.Clear();

            if (!mChannelCoordinator.HardWareIsConnected)
            {
                DebugAssertError.Assert0($"Assert0()");
                return;
                
            }

            //Gathering data from hardWareChannels
            int numberHardWareChannels = mChannelCoordinator.TotalHardWareChannels;

            mapIndex2HardWareChannel.Clear();

            // A channel with no information or not enabled in its front-end settings gets no row
            // and no map entry.
            for (int i = 0; i < numberHardWareChannels; i++)
            {
                HardwareClientChannelIndex hChan = new HardwareClientChannelIndex(i);
                ChannelHardWareInformation hardInfo = mChannelCoordinator.GetHardWareChannelInfo(hChan);

                if (hardInfo != null)
                {
                    // The settings object is chosen by the channel's front-end type, so each
                    // channel's enabled state comes from its own kind of front end.
                    var channelSettings = HardWareSettings.ChannelSettings.Settings(hardInfo.FrontEndType);

                    bool val = true;

                    if (channelSettings.GetChannelEnabled(hChan))
                    {
                        this.mapIndex2HardWareChannel.Add(hChan);

                        // The row is added right after its map entry, which keeps row N and entry
                        // N on the same channel.
                        int rowIndex = channelDataGridView.Rows.Add();
                        DataGridViewRow row = channelDataGridView.Rows[rowIndex];

                        row.Cells[EnabledIndexID].Value = hardInfo.Enabled & val; 
                        row.Cells[ChannelNameID].Value = hardInfo.HardWareChannelName;
                        (row.Cells[InputSettingsIndexID] as DataGridViewButtonCell).Value = hardInfo.InputName;
                        row.Cells[UnitsIndexID].Value = hardInfo.UnitsName;
                        
                        
                        // The combo lists come from the channel information, and the current value
                        // is an item of that same array, picked by its stored index: a
                        // SpeedRateIndex of 2 selects SpeedSupported[2].
                        if (hardInfo.Enabled & val)
                        {
                            var rateCell = row.Cells[RateIndexID] as System.Windows.Forms.DataGridViewComboBoxCell;
                            // A negative index leaves the cell empty.
                            rateCell.DataSource = hardInfo.SpeedSupported;
                            
                            if (hardInfo.SpeedRateIndex >= 0)
                            {
                                row.Cells[RateIndexID].Value = hardInfo.SpeedSupported[hardInfo.SpeedRateIndex];
                            }

                            var rangeCell = row.Cells[RangeIndexID] as System.Windows.Forms.DataGridViewComboBoxCell;
                            rangeCell.DataSource = hardInfo.RangeSupported;
                       

                            if (hardInfo.RangeIndex >= 0)
                            {
                                row.Cells[RangeIndexID].Value = hardInfo.RangeSupported[hardInfo.RangeIndex];
                            }
                        }
                        else
                        {
                            // With the board connected the loop starts at the Rate column,
                            // clearing Rate and Range; without it, it starts at 0 and clears the
                            // Enabled cell too. The cleared cells become read-only, because
                            // Enabled is false in this branch.
                            int startIndex = mChannelCoordinator.GetRecordInfo.HardWareIsConnected ? RateIndexID : EnabledIndexID;

                            for (int index = startIndex; index < NumberOfItems; index++)
                            {
                                if (index == EnabledIndexID || RangeIndexID == index || RateIndexID == index)
                                {
                                    row.Cells[index].ReadOnly = !hardInfo.Enabled;
                                    row.Cells[index].Value = null;
                                }
                            }
                        }

                        
                        // Read again for every row; the numeric values must lie within the limits
                        // set in the constructor, or setting Value throws.
                        var board_connected = mChannelCoordinator.GetRecordInfo.HardWareIsConnected;
                        
                        timeNumericUpDown.Enabled = board_connected;
                        samplesNumericUpDown.Enabled = board_connected;
                        
                        
                        if (board_connected)
                        {
                            samplesNumericUpDown.Value = mChannelCoordinator.GetRecordInfo.NumberOfSamples;
                            timeNumericUpDown.Value = (decimal)mChannelCoordinator.GetRecordInfo.GetTimeInSeconds;
                        }
                    }
                }
            }

            // Runs once all rows exist, because UpdateTimeSettings may call UpdateSpeedInControl,
            // which reads those rows.
            SetUpTimes();
        }


        /// <summary>
        /// Row N shows the hardware channel mapIndex2HardWareChannel[N].
        /// </summary>
        private void UpdateSpeedInControl()
        {
            // Re-reads each mapped channel's rate index after a shared speed change and shows it
            // in that row. Setting a cell Value raises CellValueChanged, which sends the same
            // index back to the coordinator.
            int numberHardWareChannels = mapIndex2HardWareChannel.Count;
            for (int hardId = 0; hardId < numberHardWareChannels; hardId++)
            {
                HardwareClientChannelIndex hChan = mapIndex2HardWareChannel[hardId];
                ChannelHardWareInformation hardInfo = mChannelCoordinator.GetHardWareChannelInfo(hChan);
                
                DataGridViewRow row = channelDataGridView.Rows[hardId];
                
                if (hardInfo != null)
                {
                    System.Windows.Forms.DataGridViewComboBoxCell rateCell = (DataGridViewComboBoxCell)row.Cells[RateIndexID];
                    
                    if (hardInfo.SpeedRateIndex >= 0)
                    {
                        row.Cells[RateIndexID].Value = hardInfo.SpeedSupported[hardInfo.SpeedRateIndex];
                    }
                }
            }
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            // Carries no payload, so receivers only learn that the channel settings changed and
            // must read them again from their own source.
            EventMessageV2 m = new EventMessageV2
                (
                    sender: ClassId.ManagementLayerE,
                    receiver: ClassId.EveryOneE,
                    nMt: RalvivoThreadsV2.MainThread,
                    messageId: MessageId.ChannelCountChangedE,
                    payLoadT: PayLoadType.None,
                    data: null,
                    payLoadT2: PayLoadType.None,
                    data2: null
                );

            // OK writes no settings itself. They were applied while editing, so this message only
            // tells everyone (the main window and the charts) that new settings exist.
            NotificationCenterV2.GetNc().RegisterEvent(m);
            this.Close();
        }

        private void CanelButton_Click(object sender, EventArgs e)
        {
            // Restores the settings saved in the constructor, undoing every edit already sent. The
            // form's CancelButton points here, so Esc does the same. Closing the window any other
            // way keeps the edits.
            mChannelCoordinator.PlayBackHardWareSettings();
            this.Close();
        }

        private void channelDataGridView_Click(object sender, EventArgs e)
        {
            this.Break();
        }

        /// <summary>
        /// A click on a Range or Rate cell opens its drop-down at once. A click on Input Settings
        /// opens the front-end dialog for that row's channel.
        /// </summary>
        private void channelDataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if ((e.ColumnIndex == RangeIndexID) || (RateIndexID == e.ColumnIndex))
            {
                // Header clicks have a row index of -1.
                if (e.RowIndex < 0) { return; }

                DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)channelDataGridView[e.ColumnIndex, e.RowIndex];

                channelDataGridView.CurrentCell = cell;

                // this will start editing DataGridViewComboBoxCell
                // even if it’s filled with hardcoded data in row event editor
                channelDataGridView.BeginEdit(true);

                // The Rate column is read-only in the designer, and so are the cells of disabled
                // rows. For those cells BeginEdit starts no editor, EditingControl stays null and
                // no drop-down opens.
                DataGridViewComboBoxEditingControl ctrl = (DataGridViewComboBoxEditingControl)channelDataGridView.EditingControl;
                // this if prevents NullReferenceException
                if (ctrl != null)
                {
                    // this will show combo box popup 
                    // without need of Enter key
                    ctrl.DroppedDown = true;

                    return; // incase you want to handle evant for the DataGridViewComboBoxCell above
                }

            }
            else if (e.ColumnIndex == InputSettingsIndexID)
            {
                if (e.RowIndex < 0) { return; }
                
                // Guards the map lookup below, so a row without a map entry asserts and returns.
                if (mapIndex2HardWareChannel.Count <= e.RowIndex)
                {
                    DebugAssertError.Assert0($"Assert0()");
                    return;
                }

                if (this.mapIndex2HardWareChannel.Count <= 0)
                {
                    DebugAssertError.Assert0($"Assert0()");
                    return;
                }

                HardwareClientChannelIndex hChan = this.mapIndex2HardWareChannel[e.RowIndex];

                if (!hChan.ValidRange(MaxChannel))
                {
                    return;
                }

                if (!hChan.Valid())
                {
                    DebugAssertError.Assert0($"Assert0()");
                    return;
                }
                
                // A separate coordinator on the same default settings record is handed to the
                // dialog; mChannelCoordinator is not passed.
                var coordinator = new ChannelCoordinator(mStorage, RecordIndex.DefaultSettingsRecord);


                if (ShowInputAmplifier.OpenCorrectFrontEndDialog(mStorage, hChan, coordinator) == DialogResult.OK)
                {
                    // SetUpDone is true by now, so the values written during this rebuild reach
                    // CellValueChanged, which sends the same indexes back to the coordinator.
                    GridSetup();
                }
                
            }
        }

        private void Break()
        {

        }

        /// <summary>
        /// Turns the string shown in a Range or Rate cell back into its index in the cell's
        /// string[] DataSource and sends that index for the row's mapped channel. Other columns are
        /// ignored.
        /// </summary>
        private void channelDataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (!SetUpDone)
            {
                return;
            }

            int iRow = e.RowIndex;
            int iCol = e.ColumnIndex;


      
            if (iRow < 0 || iCol < 0
            || iRow >= this.channelDataGridView.Rows.Count
            || iCol >= this.channelDataGridView.Rows[iRow].Cells.Count
            )
            {
                // Reports a Level2 CodeStackIntegrity event that names the row and column.
                DebugAssertError.Assert0EventMessage
                    (
                        ev: EventE.CodeStackIntegrity,
                        level: IssueLevelE.Level2,
                        "ChannelSettings::channelDataGridView_CellValueChanged, tried to pick row:" + iRow.ToString() + " Col:" + iCol.ToString()
                    );
            }
            


            

            if (iCol == RangeIndexID)
            {
                // Linear search using CurrentCulture comparison; the first match wins, so
                // duplicate strings resolve to the lower index. A null or unmatched value leaves
                // -1, and nothing is sent.
                int index = -1;
                var cell = (System.Windows.Forms.DataGridViewComboBoxCell)this.channelDataGridView.Rows[iRow].Cells[iCol];
                string selectedString = cell.Value as string;
                for (int i = 0; i < (cell.DataSource as string[]).Count(); i++)
                {
                    if (string.Equals(selectedString, (cell.DataSource as string[])[i], StringComparison.CurrentCulture))
                    {
                        index = i;
                        break;
                    }
                }
                if (index >= 0)
                {
                    mChannelCoordinator.SetGainMenuIndexForHardwareChannel(
                        hChannel: mapIndex2HardWareChannel[iRow], index);

                }
            }
            else if (iCol == RateIndexID)
            {
                // Same search as the Range branch: a value equal to DataSource[3] sends index 3 as
                // the channel speed.
                var cell = (System.Windows.Forms.DataGridViewComboBoxCell)this.channelDataGridView.Rows[iRow].Cells[iCol];

                int index = -1;
                
                string selectedString = cell.Value as string;

                for (int i = 0; i < (cell.DataSource as string[]).Count(); i++)
                {
                    if (string.Equals(selectedString, (cell.DataSource as string[])[i], StringComparison.CurrentCulture))
                    {
                        index = i;
                        break;
                    }
                }

                if (index >= 0)
                {
                    mChannelCoordinator.SetChannelSpeedViaIndex(
                        chan: mapIndex2HardWareChannel[iRow], index);
                }
            }
        }

        private void channelDataGridView_CurrentCellDirtyStateChanged(object sender, System.EventArgs e)
        {
            // This event is necessary for value changed event above to be caught, ommit if not full table function
            if (this.channelDataGridView.IsCurrentCellDirty)
            {
                // Commits the drop-down pick at once, so CellValueChanged fires when an item is
                // chosen rather than when the cell loses focus.
                this.channelDataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }


        private void ScopeModeCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // There is no SetUpDone check here, so the Checked assignment in GridSetup also runs
            // this handler.
            mChannelCoordinator.SamplingMode =
                ScopeModeCheckBox.Checked ? CloverSamplingMode.ScopeModeE : CloverSamplingMode.ChartModeE;
        }
        
        /// <summary>
        /// Takes the shared speed and time snapshot, binds its speed strings to FreqComboBox, and
        /// then applies and shows it. The flag is set so that the events raised by binding and by
        /// writing values return early.
        /// </summary>
        void SetUpTimes()
        {

            UpdatingTimeSettings = true;
            this.mScopeTimeSettings = this.mChannelCoordinator.GetSpeedAndTimeForAllChannels();

            FreqComboBox.DataSource = this.mScopeTimeSettings.SpeedString;

            UpdateTimeSettings();

            UpdatingTimeSettings = false;


        }

        /// <summary>
        /// When connected, sends the whole snapshot to the coordinator, refreshes the rate cells if
        /// that call returns true, and then shows whatever the snapshot holds in the three
        /// controls. Callers set UpdatingTimeSettings first; otherwise these writes would run the
        /// handlers again. When not connected, the three controls are disabled.
        /// </summary>
        void UpdateTimeSettings()
        {
            {
                if (this.mChannelCoordinator.GetRecordInfo.HardWareIsConnected)
                {
                    if (this.mChannelCoordinator.SetSpeedAndTimeForAllChannels(this.mScopeTimeSettings))
                    {
                        UpdateSpeedInControl();
                    }

                    FreqComboBox.SelectedIndex = this.mScopeTimeSettings.SpeedIndex;
                    samplesNumericUpDown.Value = this.mScopeTimeSettings.NumberOfSamples;
                    timeNumericUpDown.Value = (decimal)this.mScopeTimeSettings.Time4Sampling;
                }
                else
                {
                    FreqComboBox.Enabled = false;

                    samplesNumericUpDown.Enabled = false;
                    timeNumericUpDown.Enabled = false;
                }
            }
        }
        

        private void FreqComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (UpdatingTimeSettings || (null == this.mScopeTimeSettings))
            {
                return;
            }

            UpdatingTimeSettings = true;

            // SelectedIndex is -1 when nothing is selected, and that value is stored as it is.
            int sel = FreqComboBox.SelectedIndex;

            this.mScopeTimeSettings.SpeedIndex = (short)sel;

            UpdateTimeSettings();

            UpdatingTimeSettings = false;
        }

        private void TimeTextBox_TextChanged(object sender, EventArgs e)
        {
            if (UpdatingTimeSettings || (null == this.mScopeTimeSettings))
            {
                return;
            }

            UpdatingTimeSettings = true;

            // Converts the decimal control value to the float field; the constructor caps it at
            // 10,000,000 seconds.
            this.mScopeTimeSettings.Time4Sampling = decimal.ToSingle(timeNumericUpDown.Value);

            UpdateTimeSettings();

            UpdatingTimeSettings = false;
        }

        private void SamplesTextBox_TextChanged(object sender, EventArgs e)
        {
            if (UpdatingTimeSettings || (null == this.mScopeTimeSettings))
            {
                return;
            }

            UpdatingTimeSettings = true;

            // The constructor's Minimum of 1 keeps this count at 1 or more.
            this.mScopeTimeSettings.NumberOfSamples = decimal.ToInt32(samplesNumericUpDown.Value);

            UpdateTimeSettings();

            UpdatingTimeSettings = false;
        }
    }
}
