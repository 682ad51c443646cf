/*
 * Drives the scope view's chart panels: it builds one data panel per channel as rows of a chart
 * table, plus one time panel in a separate layout, keeps them pointed at the current record, and
 * feeds them data. Starting acquisition sets up records and then goes through SetUpGraphChannels,
 * which rebuilds or re-points the panels. It then primes each panel and starts sampling on a
 * background worker. AddNewData appends newly arrived samples and extends the time axis, while
 * RELoadData redraws stored records, optionally overlaid, background-subtracted or averaged.
 * monitorChartArray maps channel numbers to panels for the mouse, settings and data paths, so
 * panels must be built before data arrives.
 */
namespace ManagementLayerNS.UserInterface.ChannelPannel
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Collections;
    using System.ComponentModel;
    using InterfaceFactoryNS;
    using InterfaceFactoryNS.CommonTypes;
    using InterfaceFactoryNS.Interfaces;
    using InterfaceFactoryNS.QuickSetSettings;
    using InterfaceFactoryNS.QuickSetSettings.NeedWork;
    using ManagementLayerNS.Channel_Management;
    using System.Globalization;
    using RalvivoCommon;
    using InterfaceFactoryNS.Settings;

    public class ChannelController
    {
        /// <summary>
        /// Data panels indexed by virtual channel number. It is null until
        /// SetupDefaultChannelHeights first runs, and is refilled whenever the chart rows are
        /// rebuilt. A slot is null when its row holds no control.
        /// </summary>
        ChannelPannelBase[] monitorChartArray;
        /// <summary>
        /// The single time-axis panel, set when the time channel is added. It is read for absolute
        /// cursor times and for adding time points.
        /// </summary>
        TimePannel mTimePannel;
        /// <summary>
        /// Scope settings fetched once at construction; RELoadData2 reads the
        /// background-subtraction options from it, whereas the Settings property and RELoadData
        /// fetch a fresh instance on each use.
        /// </summary>
        private readonly IScopeQuickSetSettings mScopeQuickSetSettings;
        private readonly IManagementObjectCollection mManagementObjectCollection;
        /// <summary>
        /// Form whose menu is refreshed after a start or stop click and when AddNewData switches
        /// updates off.
        /// </summary>
        private readonly CloverAbstractForm mParent;
        /// <summary>
        /// Timer that drives periodic graph updates; AddNewData disables it when sampling has ended
        /// and nothing was added.
        /// </summary>
        private readonly Timer mGraphUpdateTimer;
        private readonly ToolStripLabel mTimeToolStripLabel;
        private readonly ChartTableLayoutPanel mChartTableLayoutPanel;
        private readonly TimeTableLayoutPanel mTimeLayoutPanel;

        #region User controls

        /// <summary>
        /// Runs the hardware StartSampling call off the UI thread; a new worker is created on every
        /// start.
        /// </summary>
        private BackgroundWorker startSampling;

        #endregion


        /// <summary>
        /// Stores the controls it is handed, clears the time label and empties the chart rows. It
        /// then subscribes HardWareSettingHaveChangedEvent to chart-view notifications and
        /// registers a settings-changed message for the chart view on the main thread. No panels
        /// exist yet, so monitorChartArray stays null until channels are set up.
        /// </summary>
        public ChannelController(
            IManagementObjectCollection managementObjectCollection,
            TimeTableLayoutPanel timeLayoutPanel,
            ToolStripLabel timeToolStripLabel,
            ChartTableLayoutPanel chartTableLayoutPanel,
            CloverAbstractForm parent,
            Timer graphTimer)
        {
            mParent = parent;
            this.mManagementObjectCollection = managementObjectCollection;

            this.mTimeToolStripLabel = timeToolStripLabel;
            this.mTimeToolStripLabel.Text = "";

            this.mChartTableLayoutPanel = chartTableLayoutPanel;

            this.mTimeLayoutPanel = timeLayoutPanel;

            this.mScopeQuickSetSettings = InterfaceFactoryNS.ObjectFactoryBank.CreateInstance(InterfaceFactoryNS.QuickSetSettings.GUID_ID.Guid_ScopeSettings, -99, new object[] { }) as InterfaceFactoryNS.QuickSetSettings.NeedWork.IScopeQuickSetSettings;

            this.mGraphUpdateTimer = graphTimer;

            // Starting at zero rows means the first SetUpGraphChannels call with any positive
            // channel count sees a mismatch and builds the panels.
            this.mChartTableLayoutPanel.RowCount = 0;

            NotificationCenterV2.GetNc().Register(this.HardWareSettingHaveChangedEvent, InterfaceFactoryNS.ClassId.ChartViewE);

            EventMessageV2 eventMessageOut = new EventMessageV2(InterfaceFactoryNS.ClassId.ChartViewE, InterfaceFactoryNS.ClassId.ChartViewE, InterfaceFactoryNS.RalvivoThreadsV2.MainThread, InterfaceFactoryNS.MessageId.SettingsChangedE, InterfaceFactoryNS.PayLoadType.None, null,InterfaceFactoryNS.PayLoadType.None, null);
            NotificationCenterV2.GetNc().RegisterEvent(eventMessageOut);

        }


        #region Public Access Methods

        /// <summary>
        /// Finds how many decimal places d has by scaling it by rising powers of ten until the
        /// result is whole. For 1.25 it tries 1.25, then 12.5, then 125, and returns 2; a whole
        /// number returns 0 at once.
        /// </summary>
        int GetDecimals(decimal d, int i = 0)
        { 
            decimal temp = (decimal)((double)d * Math.Pow(10, i)); 
            if (Math.Round(temp) == temp) return i; 
            return GetDecimals(d, i + 1); 
        }
            
        /// <summary>
        /// Selects whether a panel becomes a data row in the chart table or the time panel in the
        /// time layout.
        /// </summary>
        private enum ChannelTypeE
        {
            DataChannel = 0,
            TimeChannel = 1
        };

        /// <summary>
        /// Fetches the scope settings from the factory on every read, unlike the cached
        /// mScopeQuickSetSettings.
        /// </summary>
        IScopeQuickSetSettings Settings
        {
            get { return InterfaceFactoryNS.ObjectFactoryBank.CreateInstance(InterfaceFactoryNS.QuickSetSettings.GUID_ID.Guid_ScopeSettings, -99, new object[] { }) as InterfaceFactoryNS.QuickSetSettings.NeedWork.IScopeQuickSetSettings; }
        }


        #region Controller Methods
        /// <summary>
        /// Callback handed to every panel; only mouse moves are handled. In
        /// time-from-start-of-block mode the toolbar label shows seconds at the speed's decimal
        /// places, or the distance from the marker when the marker is on. Otherwise the time panel
        /// maps the point to a date and time. Afterwards the cursor line moves in every data panel.
        /// It needs monitorChartArray and, outside block mode, mTimePannel to be set.
        /// </summary>
        public void MouseMovedDelegate(MouseAction mouseAction, CallBackData newLocation)
        {
            if (mouseAction == MouseAction.MouseMoveE)
            {
                ChannelMarkerInfo channelMarkerInfo = ChannelMarkerInfo.GetChannelMarkerInfo;

                if (mManagementObjectCollection.RunningSettings.TimeMode_FromStartOfBlock())
                {
                    // Three places are used when the callback carries no speed or the speed index
                    // is negative.
                    int decimalPlaces = 3;
                    if (newLocation.Speed != null && newLocation.Speed.SpeedIndex() >= 0)
                    {
                        decimalPlaces = ECorderSpeed.SpeedIndexDecimalPlaces(newLocation.Speed.SpeedIndex());
                    }
                    if (!(channelMarkerInfo.MarkerEnabled))
                    {
                        mTimeToolStripLabel.Text = InterfaceFactoryNS.CommonTools.FixValues(newLocation.MyPoints.mValueX, decimalPlaces).ToString(System.Globalization.CultureInfo.InvariantCulture) + " s";
                    }
                    else
                    {
                        // With the marker on, the label shows x minus the marker's x, so x 2.5 and
                        // a marker at 1.2 display a delta of 1.3 s at the chosen precision.
                        mTimeToolStripLabel.Text = "Δ " + InterfaceFactoryNS.CommonTools.FixValues(newLocation.MyPoints.mValueX - newLocation.MyPoints.mX_marker, decimalPlaces).ToString(System.Globalization.CultureInfo.InvariantCulture) + " s";
                    }
                }
                else
                {
                    // The time panel turns the point into an OLE Automation date number, which
                    // FromOADate converts to a DateTime.
                    DateTime myTime = DateTime.FromOADate(this.mTimePannel.FindTimeForValue(newLocation.MyPoints));
                    mTimeToolStripLabel.Text = myTime.ToString(StringFormats.DateTimeSecond);
                }

                // The layout cursor is reset only when no panel reports true.
                bool anyCursorSet = false;
                foreach (var x in monitorChartArray)
                    anyCursorSet = x.SetCursorPostion(newLocation.MyPoints) || anyCursorSet;

                if (!anyCursorSet)
                    mChartTableLayoutPanel.MyResetCursor();

                // The table is told of the move only after all panels have placed their cursors.
                mChartTableLayoutPanel.MouseMoved(newLocation.MyPoints);
            }
        }

        /// <summary>
        /// Re-points an existing panel at the current record instead of rebuilding it. A data
        /// channel uses the control in row channelIndex of the chart table, and the time channel
        /// uses the first control in the time layout. Data channels take units from the record's
        /// channel info and their row height from the stored screen height, while the time panel
        /// gets null units.
        /// </summary>
        private void UpdateChannelForNewRecord(int channelIndex, VirtualChannelIndex chanNumber, ChannelTypeE channelType)
        {
            // Clears a cursor time left over from the previous record.
            this.mTimeToolStripLabel.Text = "";
            RecordIndex recordIndex = mManagementObjectCollection.Graph.CurrentRecordIndex();

            // The current record must exist, since the lookups below dereference it.
            DebugAssertError.Assert(mManagementObjectCollection.StoragetLayer.GetRecord(recordIndex) != null, "Assert()");

            IVirtualUnits virtualUnits = null;
            if (channelType == ChannelTypeE.DataChannel)
            {
                virtualUnits = mManagementObjectCollection.StoragetLayer.GetRecord(recordIndex).GetChannelInfo(chanNumber, ObjectCreationE.Open_CreateE).ChannelUnits;
            }

            this.mManagementObjectCollection.StoragetLayer.GetDefaultSettingsRecord()
                .GetHardWareChannelData(new HardwareClientChannelIndex(3),ObjectCreationE.Open_ExistingE);


            ChannelPannelBase pbase = null;
            // Guards the row index. The time channel passes 0, so the time panel is only updated
            // while the chart table has at least one row.
            if (channelIndex < mChartTableLayoutPanel.RowCount)
            {
                RecordVChannelIndex rChan = new RecordVChannelIndex(recordIndex, chanNumber, 0);

                if (channelType == ChannelTypeE.DataChannel)
                {
                    pbase = this.mChartTableLayoutPanel.Controls[channelIndex] as ChannelPannelBase;
                }
                else
                {
                    pbase = this.mTimeLayoutPanel.Controls[0] as ChannelPannelBase;
                }

                // Existing panels are reused in scope mode with this controller's mouse callback,
                // so a record change creates no controls.
                pbase.UpdateChannelState(this.MouseMovedDelegate, this.mManagementObjectCollection,
                                           virtualUnits, rChan, this.mChartTableLayoutPanel, DisplayModeE.ScopeModeE);
                
                if (channelType == ChannelTypeE.DataChannel)
                {
                    IVirtualChannelData vChannel = mManagementObjectCollection.StoragetLayer.VirtualChannelData(rChan);
                    this.mChartTableLayoutPanel.SetHeightPercentage(rChan.Channel, vChannel.ScreenHeight);
                }
            }
        }


        /// <summary>
        /// Creates a panel for one channel of the current record and adds it to the matching
        /// layout. A data panel goes in a new absolute-size row at the bottom of the chart table.
        /// The time panel fills the time layout and is kept in mTimePannel. Both get units from the
        /// record's channel info, opened with Open_CreateE, and the same column widths. Its chart
        /// is set up last.
        /// </summary>
        private void AddDataChannelOrTimeChannel(VirtualChannelIndex chanNumber, ChannelTypeE channelType)
        {
            RecordIndex recordIndex = mManagementObjectCollection.Graph.CurrentRecordIndex();

            RecordVChannelIndex rChan = new RecordVChannelIndex(recordIndex, chanNumber, 0);

            IVirtualUnits virtualUnits = mManagementObjectCollection.StoragetLayer.GetRecord(recordIndex).GetChannelInfo(chanNumber, ObjectCreationE.Open_CreateE).ChannelUnits;

            ChannelPannelBase pbase = null;

            if (channelType == ChannelTypeE.DataChannel)
            {
                pbase = new ChannelPannel(this.MouseMovedDelegate, mManagementObjectCollection, virtualUnits, rChan, false, this.mChartTableLayoutPanel);
                // Data rows get 2 pixels of margin above and below, and the height is cut by the 4
                // pixels those margins use.
                pbase.Margin = new Padding(0,2,0,2);
                pbase.Height -= 4;
            }
            else
            {
                pbase = new TimePannel(this.MouseMovedDelegate, mManagementObjectCollection, virtualUnits, rChan, true, this.mChartTableLayoutPanel);
                pbase.Margin = new Padding(0, 0, 0, 0);
                pbase.Height = pbase.Height;
            }

            pbase.Location = new System.Drawing.Point(0, 0);

            if (channelType == ChannelTypeE.DataChannel)
            {
                pbase.SetWidths(28, 132);

                this.mChartTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute));
                // Column 0 at the current row count is the next free row; RowCount is then taken
                // from the row styles so the two stay equal.
                this.mChartTableLayoutPanel.Controls.Add(pbase, 0, this.mChartTableLayoutPanel.RowCount);
                this.mChartTableLayoutPanel.RowCount = this.mChartTableLayoutPanel.RowStyles.Count;
                
            }
            
            else if (channelType == ChannelTypeE.TimeChannel)
            {
                this.mTimePannel = pbase as TimePannel;

                
                // Sized to the layout first, then set to auto-size and fill it.
                this.mTimePannel.Height = mTimeLayoutPanel.Height;
                this.mTimePannel.Width = mTimeLayoutPanel.Width;

                mTimePannel.AutoSize = true;
                mTimePannel.Dock = DockStyle.Fill;

                
                pbase.SetWidths(28, 132); ;
                
                this.mTimeLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute));
                this.mTimeLayoutPanel.Controls.Add(pbase, this.mTimeLayoutPanel.RowCount, 0);
                this.mTimeLayoutPanel.RowCount = this.mTimeLayoutPanel.RowStyles.Count;
                this.mTimeLayoutPanel.Dock = DockStyle.Fill;
            }
            // A new panel gets its named chart area at once, before any record is drawn in it.
            pbase.SetUpGraph();
        }
              

        /// <summary>
        /// Given to the chart table in SetupDefaultChannelHeights. When the table reports a height
        /// fraction for a channel, it stores that fraction in the current record's virtual channel
        /// data.
        /// </summary>
        private void UpdateHeights_CallBack(int chanIndexA, float heightA)
        {
            RecordVChannelIndex rChan = new RecordVChannelIndex(mManagementObjectCollection.Graph.CurrentRecordIndex(), new VirtualChannelIndex(chanIndexA),0);
            IVirtualChannelData vChannel = mManagementObjectCollection.StoragetLayer.VirtualChannelData(rChan);
            vChannel.ScreenHeight = heightA;
        }

        /// <summary>
        /// Builds monitorChartArray from the controls in column 0 of the chart table and applies
        /// each channel's stored height from the default settings record. By contrast,
        /// UpdateHeights_CallBack writes heights to the current record. A negative count means use
        /// the table's row count. A count of zero returns at once and leaves the array as it was.
        /// Channels with no virtual data keep the table's initial height.
        /// </summary>
        public void SetupDefaultChannelHeights(int totalNumberOfChans = -1)
        {
            if (totalNumberOfChans < 0)
            {
                totalNumberOfChans = this.mChartTableLayoutPanel.RowCount;
            }
            if (totalNumberOfChans == 0) return;

            
            // The table sets up its channel rows and height callback before the per-channel
            // heights below are applied to them.
            this.mChartTableLayoutPanel.Init_SetUpChannels(totalNumberOfChans, UpdateHeights_CallBack);

            this.monitorChartArray = new ChannelPannelBase[totalNumberOfChans];
            for (int i = 0; i < totalNumberOfChans; i++)
            {
                Control c = this.mChartTableLayoutPanel.GetControlFromPosition(0, i);
                if (c != null)
                {
                    monitorChartArray[i] = c as ChannelPannelBase;
                    // Filling the row lets each panel follow its row's height as the percentages
                    // change.
                    monitorChartArray[i].AutoSizeMode = AutoSizeMode.GrowAndShrink;
                    monitorChartArray[i].Dock = DockStyle.Fill; 
                    
                    RecordVChannelIndex rChannel = new RecordVChannelIndex(RecordIndex.DefaultSettingsRecord, new VirtualChannelIndex(i),0);
                    IVirtualChannelData vChannel = this.mManagementObjectCollection.StoragetLayer.VirtualChannelData(rChannel);
                    if (vChannel != null)
                    {
                        this.mChartTableLayoutPanel.SetHeightPercentage(rChannel.Channel, vChannel.ScreenHeight);
                    }
                }
            }
        }

        /// <summary>
        /// Splits the screen evenly among channels in the default settings record; with 4 channels
        /// each gets 0.25. It only stores the fractions, and SetupDefaultChannelHeights applies
        /// them to the rows. A count of zero runs no iterations, so nothing is stored.
        /// </summary>
        public void UpdateDefaultChannelHeights(int totalNumberOfChans)
        {
            float height = 1.0f/totalNumberOfChans;
            for (int i = 0; i < totalNumberOfChans; i++)
            {
                RecordVChannelIndex rChan = new RecordVChannelIndex(RecordIndex.DefaultSettingsRecord, new VirtualChannelIndex(i),0);
                IVirtualChannelData vChannel = this.mManagementObjectCollection.StoragetLayer.VirtualChannelData(rChan);
                if (vChannel != null)
                {
                    vChannel.ScreenHeight = height;
                }
            }
        }


        /// <summary>
        /// Makes both layouts match numChan. When the chart table has a different row count,
        /// everything is cleared and rebuilt with one data panel per channel and one time panel,
        /// and monitorChartArray is refilled. When the count matches, the existing panels are only
        /// re-pointed at the current record. Layout is suspended on both panels meanwhile, so
        /// controls are not laid out again after each addition.
        /// </summary>
        private void SetUpGraphChannels(int numChan, bool Sampling)
        {
            this.mChartTableLayoutPanel.SuspendLayout();
            this.mTimeLayoutPanel.SuspendLayout();

            if (this.mChartTableLayoutPanel.RowCount != numChan)
            {
               
                // Row styles, controls and RowCount are all reset, so the first new panel lands in
                // row 0.
                this.mChartTableLayoutPanel.RowStyles.Clear();
                this.mChartTableLayoutPanel.Controls.Clear();
                this.mChartTableLayoutPanel.RowCount = 0;

                this.mTimeLayoutPanel.RowStyles.Clear();
                this.mTimeLayoutPanel.Controls.Clear();
                this.mTimeLayoutPanel.RowCount = 0;


                for (int i = 0; i < numChan; i++)
                {
                    this.AddDataChannelOrTimeChannel(new VirtualChannelIndex(i), ChannelTypeE.DataChannel);

                }
                // The time panel is built from channel 0's info after all data rows exist.
                this.AddDataChannelOrTimeChannel(new VirtualChannelIndex(0), ChannelTypeE.TimeChannel);

                // Passing no count makes it use the row count just built.
                this.SetupDefaultChannelHeights();
            }
            else
            {
                for (int i = 0; i < numChan; i++)
                {
                    this.UpdateChannelForNewRecord(i, new VirtualChannelIndex(i), ChannelTypeE.DataChannel);
                }
                // The time panel again follows channel 0, as when it was created.
                this.UpdateChannelForNewRecord(0, new VirtualChannelIndex(0), ChannelTypeE.TimeChannel);
            }
            // Runs after both the rebuild and the refresh, so the time layout is attached in
            // either case.
            this.mChartTableLayoutPanel.AddTimePanel(mTimeLayoutPanel);

            this.mChartTableLayoutPanel.ResumeLayout();
            this.mTimeLayoutPanel.ResumeLayout();
        }

        /// <summary>
        /// Toggles acquisition. When the hardware is ready, it prepares the records for recording
        /// and sizes the panels to the default settings record's channel count. It then primes each
        /// data panel and the time panel for the planned sample count and starts sampling on a
        /// background worker, so the click handler returns at once. In any other hardware state it
        /// stops sampling. The menu is refreshed either way.
        /// </summary>
        public void StartStripButton_Click(object sender, EventArgs e)
        {
            
            if (mManagementObjectCollection.RunningSettings.HardwareStateE == HardwareStateE.ReadyE)
            {
                
                this.mManagementObjectCollection.IeCorderLayer.SetUpRecordsForRecording(true);

                int numChan = this.mManagementObjectCollection.StoragetLayer.TotalNumberOfChannelForRecord(RecordIndex.DefaultSettingsRecord);
     
                int numberOfSamples = this.mManagementObjectCollection.RunningSettings.Recording4HowManySamples;

                // Must come before the loop so monitorChartArray has a panel at each index it
                // uses.
                SetUpGraphChannels(numChan, true);

                for (int i = 0; i < numChan; i++)
                {
                    // Each chart is set up again and then told how many samples to expect before
                    // sampling starts.
                    monitorChartArray[i].SetUpGraph();
                    monitorChartArray[i].StartSampling(numberOfSamples);
                }
                if (mTimePannel != null)
                {
                    mTimePannel.SetUpGraph();
                    mTimePannel.StartSampling(numberOfSamples);
                }
                startSampling = new BackgroundWorker();
                startSampling.DoWork += new DoWorkEventHandler(bw_startSampling);
                startSampling.RunWorkerAsync("Message to worker");




            }
            else
            {
                this.mManagementObjectCollection.IeCorderLayer.StopSampling(true);
            }
            mParent.MenuUpdateUIMain();
        }

        /// <summary>
        /// Runs on the worker's thread-pool thread, off the UI thread.
        /// </summary>
        private void bw_startSampling(object sender, DoWorkEventArgs e)
        {
            mManagementObjectCollection.IeCorderLayer.StartSampling();
        }

        /// <summary>
        /// On a global hardware update or new channel settings, pushes channel information from the default settings record
        /// to each panel, for as many channels as the current record has.
        /// </summary>
        private void HardWareSettingHaveChangedEvent(object sender, EventMessageV2 e)
        {
            if (e.MessageId == InterfaceFactoryNS.MessageId.SettingsChangedE || e.MessageId == InterfaceFactoryNS.MessageId.ChannelCountChangedE)
            {
                ChannelCoordinatorI chan = null;
                // Channel information comes from the default settings record, while the number of
                // channels comes from the current record.
                chan = new ChannelCoordinator(mManagementObjectCollection, RecordIndex.DefaultSettingsRecord);

                RecordIndex _currentRecordIndex = mManagementObjectCollection.Graph.CurrentRecordIndex();

                int totalChan = mManagementObjectCollection.StoragetLayer.TotalNumberOfChannelForRecord(_currentRecordIndex);
                // Nothing is pushed before panels exist or when the record has no channels.
                if (totalChan <= 0 || this.monitorChartArray == null) return;

                    for (int i = 0; i < totalChan; i++)
                {
                    if (this.monitorChartArray[i] != null)
                    {
                        VirtualChannelIndex tChan = new VirtualChannelIndex(i);
                        VirtualChannelInformation vChanInfo = chan.GetChannelInfo(tChan);
                        this.monitorChartArray[i].HardwareHasChangedUpdate(vChanInfo);
                    }
                }
            }
        }


        /// <summary>
        /// Sizes the layouts to the current record's channel count and then resets the chart of
        /// every data panel. When rChan names a channel, only that panel is reset. The time panel
        /// is reset only when no channel is named.
        /// </summary>
        private void ReSetGraph(RecordVChannelIndex rChan)
        {
            RecordIndex _currentRecordIndex = this.mManagementObjectCollection.Graph.CurrentRecordIndex();
            int totalChan = this.mManagementObjectCollection.StoragetLayer.TotalNumberOfChannelForRecord(_currentRecordIndex);
            if (totalChan <= 0) return;

            SetUpGraphChannels(totalChan,false);

            for (int i = 0; i < totalChan; i++)
            {
                if (this.monitorChartArray[i] != null)
                {
                    // An unset channel in rChan means all channels.
                    if (rChan.Channel.Value != VirtualChannelIndex.UnSetChannel.Value)
                    {
                        if (rChan.Channel.Value != i) continue;
                    }
                    monitorChartArray[i].SetUpGraph();
                }
            }

            if (rChan.Channel.Value == VirtualChannelIndex.UnSetChannel.Value)
            {
                this.mTimePannel.SetUpGraph();
            }
        }

        /// <summary>
        /// Rebuilds or re-points the panels for the current record, then passes the sampling and
        /// hardware-connected flags to each data panel. It does nothing when the record has no
        /// channels.
        /// </summary>
        public void Sampling_State(bool sampling, bool hardware_connected)
        {
            RecordIndex _currentRecordIndex = this.mManagementObjectCollection.Graph.CurrentRecordIndex();
            int totalChan = this.mManagementObjectCollection.StoragetLayer.TotalNumberOfChannelForRecord(_currentRecordIndex);
            if (totalChan <= 0) return;

            SetUpGraphChannels(totalChan,false);
            for (int i = 0; i < totalChan; i++)
            {
                if (this.monitorChartArray[i] != null)
                {
                    monitorChartArray[i].SetSamplingState(sampling, hardware_connected);

                }
            }
        }






        #endregion


        #region ChartWindowSize - resizing of the channel

        /// <summary>
        /// The storage layer must hold virtual channel data for rChan, since its height is read
        /// directly.
        /// </summary>
        public float getChartWindowSize(RecordVChannelIndex rChan)
        {
            return this.mManagementObjectCollection.StoragetLayer.VirtualChannelData(rChan).ScreenHeight;
        }

        public void setChartWindowSize(RecordVChannelIndex rChan, float newSize)
        {
            this.mManagementObjectCollection.StoragetLayer.VirtualChannelData(rChan).ScreenHeight = newSize;
        }

        #endregion

        /// <summary>
        /// Redraws stored data for the channel in rChan, or for all channels when its channel is
        /// unset. The overlay mode is read from a freshly fetched settings instance. Any mode other
        /// than off goes straight to RELoadData2. With overlay off, it first returns if the current
        /// record has no channels, then resets the graphs before reloading.
        /// </summary>
        public void RELoadData(RecordVChannelIndex rChan)
        {
            OverLayMode overLayMode = (OverLayMode)((QuickSetCode<ScopeSettings_QuickSetKey>)(InterfaceFactoryNS.ObjectFactoryBank.CreateInstance(InterfaceFactoryNS.QuickSetSettings.GUID_ID.Guid_ScopeSettings, -99, new object[] { }) as InterfaceFactoryNS.QuickSetSettings.NeedWork.IScopeQuickSetSettings).GetParameters(ScopeSettings_QuickSetKey.OverLayMode)).GetENUM();
            if (overLayMode != OverLayMode.OverLayOff)
            {
                RELoadData2(rChan, overLayMode);
            }
            
            else
            {
                RecordIndex _currentRecordIndex = this.mManagementObjectCollection.Graph.CurrentRecordIndex();

                int totalChan = this.mManagementObjectCollection.StoragetLayer.TotalNumberOfChannelForRecord(_currentRecordIndex);
                if (totalChan <= 0) return;

                this.ReSetGraph(rChan);
                this.RELoadData2(rChan, overLayMode);
            }
        }

        /// <summary>
        /// Opens a data enumerator for one channel of a record from a start point and picks a
        /// thinning factor. With no start given, average sampling starts at 0, and other modes
        /// start at the count the channel's panel already holds, so only new points are read. With
        /// more than 200 planned samples the factor is samplesPlaned / 1000, and it is applied only
        /// at 5 or above. For example, 7500 planned gives 7, and the source is wrapped in a
        /// decimating enumerator with factor 7.
        /// </summary>
        private IDataEnumeratorTemplateV2<float> getDecimationAndDataSource(RecordIndex record, VirtualChannelIndex vChan, 
                                                                            int samplesPlaned, 
                                                                            out ECorderSpeed speed, out int decimation,
                                                                            int currentNumberOfPoints = -1)
        {
            if (currentNumberOfPoints  < 0)
            {
                if (InterfaceFactoryNS.QuickSetSettings.Trigger_Settings.Helper_SamplingMode == InterfaceFactoryNS.QuickSetSettings.Trigger_Settings.SamplingMode.Average)
                    currentNumberOfPoints = 0;
                else
                    currentNumberOfPoints = this.monitorChartArray[vChan.Value].NumberOfPointsAdded();

            }
            
            
            IDataEnumeratorTemplateV2<float> dataSource = this.mManagementObjectCollection.StoragetLayer.GetDataForChannelFromPoint(new RecordVChannelIndex(record, vChan, 0), out speed, currentNumberOfPoints);
            

            decimation = 1;
            // Nothing is thinned when there is no source or 200 or fewer samples are planned, and
            // decimation stays 1.
            if (dataSource != null && samplesPlaned > 200)
            {
                decimation = samplesPlaned / 1000;
                if (decimation >= 5)
                {
                    // The start is reopened at the panel count times the factor: 120 points
                    // already shown at factor 7 start at raw sample 840.
                    dataSource = this.mManagementObjectCollection.StoragetLayer.GetDataForChannelFromPoint(new RecordVChannelIndex(record, vChan, 0), out speed, decimation * currentNumberOfPoints);
                    dataSource = new EnumeratorDecimation(dataSource, Math.Max(1,decimation));
                }
            }
            return dataSource;
        }
        /// <summary>
        /// Static, so all controller instances share it; it keeps AddNewData and RELoadData2 from
        /// adding to panels at the same time.
        /// </summary>
        static  private Object _AddDatalocker = new Object();
        /// <summary>
        /// Appends newly available samples to each channel's panel, or only to rChanSelected's
        /// channel when one is named. It then extends the time panel once, from the first channel
        /// that has data. Each panel is rescaled to the planned sample count, or to its own point
        /// count when none is planned. It returns without work when the current record has no
        /// channels.
        /// </summary>
        public void AddNewData(RecordVChannelIndex rChanSelected)
        {
            lock (_AddDatalocker)
            {
                RecordIndex _currentRecordIndex = this.mManagementObjectCollection.Graph.CurrentRecordIndex();

                int totalChan = this.mManagementObjectCollection.StoragetLayer.TotalNumberOfChannelForRecord(_currentRecordIndex);
                if (totalChan <= 0) return;

                // Set once the time panel has been extended, so time points are added for one
                // channel per call.
                bool AllDataSent = false;

                int samplesPlaned = this.mManagementObjectCollection.StoragetLayer.GetRecord(_currentRecordIndex).ScanSettings.TotalSamplesPlaned2Sample;

                bool atLeasePointWasAdded = true;

                for (int chan = 0; chan < totalChan; chan++)
                {
                    VirtualChannelIndex tChan = new VirtualChannelIndex(chan);
                    if (rChanSelected.Channel.Value != VirtualChannelIndex.UnSetChannel.Value)
                    {
                        if (rChanSelected.Channel.Value != chan) continue;
                    }

                    ECorderSpeed dType;
                    IDataEnumeratorTemplateV2<float> dataSource = getDecimationAndDataSource(_currentRecordIndex, tChan, samplesPlaned, out dType, out int decimation);

                    
                    if (this.monitorChartArray[chan] != null)
                    {
                        // With 5000 planned, both scale arguments are 5000; with 0 planned, the
                        // axis spans the points the panel already shows.
                        this.monitorChartArray[chan].ScaleGraph((samplesPlaned <= 0 ? this.monitorChartArray[chan].NumberOfPointsAdded() : samplesPlaned),samplesPlaned, dType);
                    }

                    // A null source counts as zero available points, so that channel adds nothing.
                    long numberOfPointsAvailable = dataSource?.TotalNumberOfSamples() ?? 0;

                    if (dataSource != null && numberOfPointsAvailable > 0)
                    {
                        // Returns how many points the panel plotted from this source.
                        int numberOfPointsAdded = this.monitorChartArray[chan].AddData(dataSource, dType, chan, false,
                            null, decimation, null);
                        
                        if (numberOfPointsAdded > 0)
                        {
                            atLeasePointWasAdded = true;
                        }
                        if (!AllDataSent && atLeasePointWasAdded)
                        {
                            IVirtualChannelData channelInfo = this.mManagementObjectCollection.StoragetLayer.GetRecord(_currentRecordIndex).GetChannelInfo(tChan, ObjectCreationE.Open_ExistingE);

                            DebugAssertError.Assert(channelInfo != null, "Assert()");
                            
                            HardwareClientChannelIndex _hardwareClientChannelIndex = channelInfo.HardWareChannelNumber;
                            IDataBlockManager hardWareChannelData = this.mManagementObjectCollection.StoragetLayer.GetRecord(_currentRecordIndex).GetHardWareChannelData(_hardwareClientChannelIndex, ObjectCreationE.Open_ExistingE);
                            if (hardWareChannelData != null)
                            {
                                hardWareChannelData.TotalNumberOfSamples();
                            }
                            int newPoints = this.mTimePannel.NumberOfPointsAdded();
                            // In average mode the time axis is rebuilt from the hardware's
                            // averaged sample counter rather than extended by the number of new
                            // points, when the channel has hardware data.
                            if (InterfaceFactoryNS.QuickSetSettings.Trigger_Settings.Helper_SamplingMode == InterfaceFactoryNS.QuickSetSettings.Trigger_Settings.SamplingMode.Average &&
                                hardWareChannelData != null && hardWareChannelData.AvgSampleCounter != 0)
                            {
                                newPoints = (int)hardWareChannelData.AvgSampleCounter;
                                this.mTimePannel.SetUpGraph();
                            }
                            else
                            {
                                // Otherwise the time axis grows by exactly the points this data
                                // panel just added, keeping the two in step.
                                newPoints = numberOfPointsAdded;
                            }
                            
                            AllDataSent = true;
                            RecordVChannelIndex rChan = new RecordVChannelIndex(_currentRecordIndex, tChan, 0);
                            // A missing time panel is logged and not thrown, and the data already
                            // added stays in place.
                            if (this.mTimeLayoutPanel.Controls.Count < 1 || (this.mTimePannel) == null)
                            {
                                DebugAssertError.LogEvent(EventE.ChannelManagementEvent,IssueLevelE.IssueCritical,
                                    "AddNewData - Time issues");
                            }
                            else
                            {
                                // The returned times are passed to ScaleGraph so the time axis
                                // scale follows the points just added.
                                DataTimes dTimes = this.mTimePannel.AddTimePoints(newPoints, dType, rChan);
                                this.mTimePannel.ScaleGraph((samplesPlaned <= 0 ? this.monitorChartArray[chan].NumberOfPointsAdded() : samplesPlaned), samplesPlaned, dType, dTimes);
                            }
                        }   
                    }
                }
                if (!this.mManagementObjectCollection.RunningSettings.AreWeSampling && !atLeasePointWasAdded)
                {
                    mGraphUpdateTimer.Enabled = false;
                    this.mParent.MenuUpdateUIMain(); 
             
               }
            }
        }


        /// <summary>
        /// Redraws stored records into the panels under the shared lock. Without overlay, only the
        /// current record is drawn. With overlay on, each record whose scan settings mark it both
        /// included in overlay and visible is drawn as its own series. Options from the cached
        /// settings can subtract a background record point by point. They can also feed each series
        /// into a per-channel average, which is drawn afterwards as an extra series. The largest
        /// maximum returned by AddDataSeries picks the record and channel the time panel is drawn
        /// from.
        /// </summary>
        protected void RELoadData2(RecordVChannelIndex rChan, OverLayMode overLayMode)
        {
            bool averageEnabled = InterfaceFactoryNS.QuickSetSettings.NeedWork.ScopeQuickSetSettings.Helper_AverageEnabled;
            lock (_AddDatalocker)
            {
                RecordIndex _currentRecordIndex = this.mManagementObjectCollection.Graph.CurrentRecordIndex();

                int totalNumberOfRecords = this.mManagementObjectCollection.Graph.TotalNumberOfRecords();


                // Any mode other than OverLayOn counts as single-record here.
                bool multiRecordMode = (overLayMode == OverLayMode.OverLayOn);

                int overalyIndex = 0;

                if (!multiRecordMode)
                {
                    // One pass of the record loop, which uses the current record's index instead
                    // of the loop counter.
                    totalNumberOfRecords = 1;
                }
                else if (_currentRecordIndex.Value == RecordIndex.DefaultSettingsRecord.Value)
                {
                    // Starting at -1 adds one pass for record index -1 ahead of the others.
                    overalyIndex = -1;
                }


                int totalChan = this.mManagementObjectCollection.StoragetLayer.TotalNumberOfChannelForRecord(_currentRecordIndex);
                if (totalChan <= 0) return;

                this.mChartTableLayoutPanel.SuspendLayout();
                // Panels are rebuilt or re-pointed and their graphs reset before any series is
                // added.
                this.ReSetGraph(rChan);

                int samplesPlaned = this.mManagementObjectCollection.StoragetLayer.GetRecord(_currentRecordIndex).ScanSettings.TotalSamplesPlaned2Sample;


                InterfaceFactoryNS.ObjectFactoryBank.CreateInstance(GUID_ID.Guid_ScopeSettings, -99);

                bool subtractBackground = ((QuickSetCode<ScopeSettings_QuickSetKey>)mScopeQuickSetSettings.GetParameters(ScopeSettings_QuickSetKey.SubtractionPageEnabled)).GetBool();

                RecordIndex backgroundRecord = RecordIndex.UnSetRecord;
                IDataEnumeratorTemplateV2<float> fooDataSource = null;
                ECorderSpeed fooSpeed = null;
                int foodecimation = 1;
                if (subtractBackground)
                {
                    // The background record comes from the subtraction page setting; when it is
                    // unset, no subtraction happens.
                    backgroundRecord = ((QuickSetCode<ScopeSettings_QuickSetKey>)mScopeQuickSetSettings.GetParameters(ScopeSettings_QuickSetKey.SubtractionPageValue)).GetRecordIndex();
                }

                RecordVChannelIndex peakFoundChannel = new RecordVChannelIndex(RecordIndex.UnSetRecord, VirtualChannelIndex.UnSetChannel,0);
                Double peakValue = 0;

                List<AverageComponents> _AMComponentsList = new List<AverageComponents>();

                // There is one averaging accumulator per channel, indexed by channel number.
                if (averageEnabled)
                {
                    for (int chan = 0; chan < totalChan; chan++)
                    {
                        _AMComponentsList.Add(new AverageComponents());
                    }
                }

                for (int chan = 0; chan < totalChan; chan++)
                {
                    VirtualChannelIndex tChan = new VirtualChannelIndex(chan);
                    if (rChan.Channel.Value != VirtualChannelIndex.UnSetChannel.Value)
                    {
                        if (rChan.Channel.Value != chan) continue;
                    }

                    ChannelMarkerInfo channelMarkerInfo = new ChannelMarkerInfo(tChan);
                    if (subtractBackground && backgroundRecord != RecordIndex.UnSetRecord)
                    {
                        // The background source is opened once per channel, before that channel's
                        // record loop, with the same start and thinning rules as the drawn data.
                        fooDataSource = this.getDecimationAndDataSource(backgroundRecord, tChan, samplesPlaned, out fooSpeed, out foodecimation);
                    }
                    
                    for (int record = overalyIndex; record < totalNumberOfRecords; record++)
                    {
                        int id = record;
                        if (!multiRecordMode) id = _currentRecordIndex.Value;

                        IScanSettings scanSettings =  this.mManagementObjectCollection.StoragetLayer.GetRecord(new RecordIndex(id)).ScanSettings;

                        /// <summary>
                        /// Without overlay the current record is always drawn; with overlay a
                        /// record needs both flags set.
                        /// </summary>
                        if (!multiRecordMode || (scanSettings.IncludeInOverlay && scanSettings.ScanVisable))
                        {
                            monitorChartArray[chan].ResetTime();
                            
                            VirtualChannelIndex cchan = new VirtualChannelIndex(chan);
                            IDataEnumeratorTemplateV2<float> dataSource = this.getDecimationAndDataSource(new RecordIndex(id), 
                                cchan, samplesPlaned, out ECorderSpeed speed, out int decimation);

                            IMyEnumerator<float> dataSource2 = dataSource;
                            
                            if (averageEnabled)
                            {
                                // The channel's accumulator is advanced to this record at its
                                // speed before the series is added with it.
                                _AMComponentsList[chan].NextRecord(speed);
                            }

                            if (fooDataSource != null)
                            {
                                // The auxiliary record's data is subtracted point by point.
                                dataSource2 = new EnumeratorChain<float>((IEnumerator)dataSource, (IEnumerator)fooDataSource, EnumeratorChain<float>.OperationEnum.Sub);
                            }


                            if (dataSource2 != null)
                            {
                                // The series is flagged as current when its record is the current
                                // one; the returned maximum feeds the peak search.
                                double maxValue = 
                                    monitorChartArray[chan].AddDataSeries(dataSource2, speed, id, _currentRecordIndex == (RecordIndex)id, false,
                                                                          (averageEnabled ? _AMComponentsList[chan] : null),
                                                                          channelMarkerInfo.MarkerEnabled, null);
                   
                                // The comparison is strict, so on a tie the first record and
                                // channel reached keep the peak. With peakValue starting at 0,
                                // series whose maximum is 0 or less never set it.
                                if (maxValue > peakValue)
                                {
                                    peakValue = maxValue;
                                    peakFoundChannel = new RecordVChannelIndex(new RecordIndex(id), new VirtualChannelIndex(chan), 0);
                                }
                            }

                            if (dataSource2 != null)
                            {
                                IVirtualChannelData channelInfo = this.mManagementObjectCollection.StoragetLayer.GetRecord((RecordIndex)id).GetChannelInfo(cchan, ObjectCreationE.Open_ExistingE);

                                DebugAssertError.Assert(channelInfo != null, "Assert()");


                                HardwareClientChannelIndex _hardwareClientChannelIndex = channelInfo.HardWareChannelNumber;

                                IDataBlockManager hardWareChannelData = this.mManagementObjectCollection.StoragetLayer.GetRecord((RecordIndex)id).GetHardWareChannelData(_hardwareClientChannelIndex, ObjectCreationE.Open_ExistingE);

                                long totalDataPoints = -1;
                                if (hardWareChannelData != null)
                                {
                                    totalDataPoints = hardWareChannelData.TotalNumberOfSamples();
                                }
                                
                                if (monitorChartArray[chan]!= null)
                                {
                                    // Rescaled to the record's total hardware samples, or to -1
                                    // when the record has no hardware data for the channel.
                                    monitorChartArray[chan].ScaleGraph(totalDataPoints, 0, speed);
                                }
                            }
                        }
                    }
                }

                // The averages are drawn only in overlay mode, after every record has been fed to
                // the accumulators.
                if (multiRecordMode && averageEnabled)
                {
                    for (int chan = 0; chan < totalChan; chan++)
                    {
                        if (rChan.Channel.Value != VirtualChannelIndex.UnSetChannel.Value)
                        {
                            if (rChan.Channel.Value != chan) continue;
                        }

                        ChannelMarkerInfo channelMarkerInfo = new ChannelMarkerInfo(new VirtualChannelIndex(chan));
                        for (int record = 0; record < totalNumberOfRecords; record++)
                        {
                            monitorChartArray[chan].ResetTime();


                            IMyEnumerator<float> fData = _AMComponentsList[chan].GetEnumerator();

                            if (fData != null)
                            {
                                // The average series uses the accumulator's speed and the average
                                // record index, and is never flagged as current.
                                monitorChartArray[chan].AddDataSeries(fData, _AMComponentsList[chan].Speed, 
                                    RecordIndex.AverageRecordSelected.Value, false, false, 
                                    _AMComponentsList[chan], channelMarkerInfo.MarkerEnabled, null);
                            }

                        }
                    }
                }

                // The time panel is redrawn only when some series beat the starting peak of 0 and
                // all channels are being redrawn.
                if (peakFoundChannel.Record != RecordIndex.UnSetRecord)
                {
                    if (rChan.Channel.Value == VirtualChannelIndex.UnSetChannel.Value)
                    {
                        // The last channel's panel is reset, while the data comes from the record
                        // and channel where the peak was found.
                        int bChan = totalChan - 1;

                        this.monitorChartArray[bChan].ResetTime();
                        int tRecord = peakFoundChannel.Record.Value;
                        int tChan = peakFoundChannel.Channel.Value;
                        
                        IVirtualChannelData channelInfo = this.mManagementObjectCollection.StoragetLayer.GetRecord((RecordIndex)tRecord).GetChannelInfo(new VirtualChannelIndex(tChan), ObjectCreationE.Open_ExistingE);

                        DebugAssertError.Assert(channelInfo != null, "Assert()");

                         ECorderSpeed speed;
                        int decimation;
                        HardwareClientChannelIndex _hardwareClientChannelIndex = channelInfo.HardWareChannelNumber;
                        IDataBlockManager hardWareChannelData = this.mManagementObjectCollection.StoragetLayer.GetRecord((RecordIndex)tRecord).GetHardWareChannelData(_hardwareClientChannelIndex, ObjectCreationE.Open_ExistingE);
                        long totalDataPoints = -1;
                        if (hardWareChannelData != null)
                        {
                            totalDataPoints = hardWareChannelData.TotalNumberOfSamples();
                        }
                        int newPoints = this.mTimePannel.NumberOfPointsAdded();
                        // In average mode the time panel is rebuilt, and its data starts at the
                        // averaged sample count rather than at the number of points already
                        // plotted, when the channel has hardware data.
                        if (InterfaceFactoryNS.QuickSetSettings.Trigger_Settings.Helper_SamplingMode == InterfaceFactoryNS.QuickSetSettings.Trigger_Settings.SamplingMode.Average && hardWareChannelData != null)
                        {
                            newPoints = (int)hardWareChannelData.AvgSampleCounter;
                            this.mTimePannel.SetUpGraph();
                        }
                        
                        // Passing newPoints as the start overrides the default start rule, which
                        // would count points in a data panel instead of the time panel.
                        IDataEnumeratorTemplateV2<float> dataSource = this.getDecimationAndDataSource(new RecordIndex(tRecord), new VirtualChannelIndex(tChan), samplesPlaned, out speed, out decimation, newPoints);
                        if (dataSource != null)
                        {
                            double maxValue =
                                mTimePannel.AddDataSeries(dataSource, speed, tRecord,
                                                                      _currentRecordIndex == (RecordIndex)tRecord, false, null,
                                                                      false, null);

                            if (maxValue > peakValue)
                            {
                                peakValue = maxValue;
                                peakFoundChannel = new RecordVChannelIndex(new RecordIndex(tRecord), new VirtualChannelIndex(bChan), 0);
                            }
                        }

                        // Rescaled to the peak record's total hardware samples, or to -1 when that
                        // record has none for the channel.
                        mTimePannel.ScaleGraph(totalDataPoints, 0, speed);
                    }
                }

                this.mChartTableLayoutPanel.ResumeLayout();
            }
        }



        #endregion

    }
}
