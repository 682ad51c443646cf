/*
 * A debugging window that lists the records of an EntryDataStoreI and shows their channels and
 * samples. SetUp fills the record combo box with zero-based record indices. A reload then runs
 * RegenerateData, which fills mTableData with one row per virtual channel, and GetResultsTable
 * turns that into the DataTable bound to the upper grid. Load Data takes the hardware channel of
 * the selected row. It builds one row per sample into mTableDataPoints for the lower grid, then
 * fills the bottom labels with start and end times compared against another record. SetUp, the
 * combo box handler and the reload handler call one another, and two busy flags end that cycle.
 */
using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace DataStore
{
    public partial class DataBlockDebuger : Form
    {
        /// <summary>
        /// Source of every record shown; it is set before InitializeComponent and SetUp, which
        /// already read records through it.
        /// </summary>
        EntryDataStoreI mEntryDataStoreI;
        /// <summary>
        /// One row per virtual channel, with cells in the order of _names; rebuilt on each reload.
        /// </summary>
        List<List<Object>> mTableData;

        public DataBlockDebuger(EntryDataStoreI entry)
        {
            this.mEntryDataStoreI = entry;
            InitializeComponent();

            // The headers are filled before SetUp, because SetUp already loads the table that
            // reads them.
            _names.Add("Channel");
            _names.Add("HardWare channel");
            _names.Add("Sampling Speed");
            _names.Add("Samples");

            _namesDataPoints.Add("Number");
            _namesDataPoints.Add("Date");
            _namesDataPoints.Add("Time");
            _namesDataPoints.Add("Time from Start");
            _namesDataPoints.Add("Value");

            SetUp();
            SetUpDataPoint();
        }

        /// <summary>
        /// Column headers whose positions must match the cell order built in RegenerateData and
        /// RegenerateDataPoints.
        /// </summary>
        List<string> _names = new List<string>();
        List<string> _namesDataPoints = new List<string>();
        void SetUp()
        {
            // Setting SelectedIndex below raises SelectedIndexChanged, which runs the reload
            // handler; the busy flags make nested runs return at once.
            Record_comboBox.Items.Clear();
            int noRecords = mEntryDataStoreI.TotalNumberOfRecords();
            // With no records, one "None" entry is shown at index 0 and both the combo box and the
            // grid are disabled; no reload is started from here.
            if (noRecords < 1)
            {
                Record_comboBox.Enabled = false;
                Record_comboBox.Items.Add("None");
                Record_comboBox.SelectedIndex = 0;
                dataGridView1.Enabled = false;
                return;
            }
            // Item i is record i, so the combo box SelectedIndex is used directly as a
            // RecordIndex.
            for (int i = 0; i < noRecords; i++)
            {
                Record_comboBox.Items.Add(i.ToString());
            }
            Record_comboBox.SelectedIndex = 0;
            Record_comboBox.Enabled = true;
            dataGridView1.Enabled = true;
            Reload_Button_Click(this, null);

        }

        void RegenerateData(RecordIndex indexSelected)
        {
            IRecord record = mEntryDataStoreI.GetRecord(indexSelected);
            // A missing record leaves mTableData as it was, so the grid keeps its last rows.
            if (record == null) return;
            mTableData = new List<List<object>>();

            int tot = record.GetTotalNumberOfVirtualChannels();



            // Each row starts with the virtual channel index; the other cells are added only when
            // channel info exists. For example, a channel on hardware index 2 at 1000 samples per
            // second holding 5000 samples gives "0","2","1000","5000".
            dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            if (mTableData != null)
            {
                for (int i = 0; i < tot; i++)
                {
                    List<object> rdata = new List<object>()
                    {
                        i.ToString()
                    };
                    IVirtualChannelData vdata = record.GetChannelInfo(new VirtualChannelIndex(i), ObjectCreationE.Open_ExistingE);
                    if (vdata != null)
                    {
                        HardwareClientChannelIndex hcIndex = vdata.HardWareChannelNumber;
                        IDataBlockManager dblock = record.GetHardWareChannelData(hcIndex, ObjectCreationE.Open_ExistingE);
                        double samplingSpeed = 0;
                        long smp = 0;
                        // Without a data block the speed and sample count are shown as 0.
                        if (dblock != null)
                        {
                            samplingSpeed = dblock.SamplingSpeed.SamplesPerSecond;
                            smp = dblock.TotalNumberOfSamples();
                        }

                        rdata.Add(hcIndex.Value.ToString());
                        // Invariant culture keeps '.' as the decimal separator whatever the
                        // machine locale.
                        rdata.Add(samplingSpeed.ToString(System.Globalization.CultureInfo.InvariantCulture));
                        rdata.Add(smp.ToString());
                    }
                    mTableData.Add(rdata);
                }
            }
        }

        /// <summary>
        /// new data so get a new table
        /// </summary>
        /// <returns></returns>
        public DataTable GetResultsTable()
        {
            DataTable dt = new DataTable();
            // Before any record has loaded, the table has no columns and no rows.
            if (mTableData == null)
            {
                return dt;
            }

            // Columns are added one at a time. Rows are created on the first pass, and each cell
            // is taken by column position, so row lists must follow _names order. A channel with
            // no channel info has only its index cell, and its other cells stay empty.
            for (int i = 0; i < _names.Count; i++)
            {
                string cname = _names[i];
                dt.Columns.Add(cname);
                while (dt.Rows.Count < mTableData.Count) dt.Rows.Add();
                for (int r = 0; r < mTableData.Count; r++)
                {
                    if (i < mTableData[r].Count) dt.Rows[r][i] = mTableData[r][i];
                }
            }

            return dt;
        }

        void ReloadTable(RecordIndex indexSlected)
        {
            IRecord record = mEntryDataStoreI.GetRecord(indexSlected);
            dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            // RegenerateData must run first, since GetResultsTable reads the mTableData it builds.
            RegenerateData(indexSlected);
            dataGridView1.DataSource = GetResultsTable();
        }
        private void Close_Button_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Reload_Button_Click(object sender, EventArgs e)
        {
            // SetUp itself calls this handler after refilling the list, and SetUp is called from
            // here; the flag makes that inner call return.
            if (reload_Button_Click_working) return;
            reload_Button_Click_working = true;
            // SetUp resets the selection to 0, so the user's choice is saved here and restored
            // afterwards.
            int currentSelected = Record_comboBox.SelectedIndex;
            SetUp();
            if (currentSelected >= 0)
            {
                Record_comboBox.SelectedIndex = currentSelected;

            }
            if (Record_comboBox.SelectedIndex >= 0)
            {
                ReloadTable(new RecordIndex(Record_comboBox.SelectedIndex));
            }
            reload_Button_Click_working = false;
        }
        bool reload_Button_Click_working = false;
        bool record_comboBox_SelectedIndexChanged_working = false;
        /// <summary>
        /// The flag drops the change events raised while a reload is already refilling the combo
        /// box.
        /// </summary>
        private void Record_comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (record_comboBox_SelectedIndexChanged_working) return;
            record_comboBox_SelectedIndexChanged_working = true;
            Reload_Button_Click(sender, e);
            record_comboBox_SelectedIndexChanged_working = false;
        }


        /// <summary>
        /// Fills mTableDataPoints with one row per sample: number, date and time of that sample,
        /// time from start as sample number divided by SamplesPerSecond, and value.
        /// </summary>
        void RegenerateDataPoints(RecordIndex indexSlected, HardwareClientChannelIndex channel)
        {
            IRecord record = mEntryDataStoreI.GetRecord(indexSlected);

            mTableDataPoints = new List<List<object>>();
            int tot = record.GetTotalNumberOfVirtualChannels();
            // The hardware channel is checked against the count of virtual channels; out of range
            // leaves the list empty.
            if (channel.Value < 0 || channel.Value >= tot)
            {
                return;
            }
            IDataBlockManager block = record.GetHardWareChannelData(channel, ObjectCreationE.Open_ExistingE);

            DataPointsGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;


            DateTime startTime = block.RecordStartTime;
            var enumerator2 = block.GetFloatEnumerator(null, 0, RecordVChannelIndex.Default);
            UInt32 uspersample = block.SamplingSpeed.usPerSample;
            // One TimeSpan tick is 100 ns, so usPerSample × 10 ticks equals one sample period; for
            // example, 1000 µs gives 10000 ticks, or 1 ms.
            TimeSpan ts = new TimeSpan(uspersample * 10);
            int cH = 0;

            System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.InvariantCulture;
            if (mTableDataPoints != null)
            {
                foreach (var x in enumerator2)
                {
                    List<Object> rdata = new List<object>()
                    {
                        cH.ToString(),
                        startTime.ToString("dd:MM:yyyy", ci),
                        startTime.ToString("hh:mm:ss.FFF", ci),
                        (cH/block.SamplingSpeed.SamplesPerSecond).ToString(System.Globalization.CultureInfo.InvariantCulture),
                        x.ToString()
                    };
                    cH++;
                    // Row n therefore shows RecordStartTime plus n sample periods.
                    startTime = startTime.Add(ts);
                    mTableDataPoints.Add(rdata);
                }
            }
        }

        /// <summary>
        /// Walks the same samples as RegenerateDataPoints without keeping them. start is the first
        /// sample's time and end the last's. For example, 4 samples 1 ms apart from 12:00:00.000
        /// give 12:00:00.000 and 12:00:00.003. With no samples or an out-of-range channel, all
        /// three outputs stay at their defaults.
        /// </summary>
        void GetStartAndEndTimes(RecordIndex indexSlected, HardwareClientChannelIndex channel,out DateTime start, out DateTime end, out TimeSpan timespan)
        {
            IRecord record = mEntryDataStoreI.GetRecord(indexSlected);

            // This empties mTableDataPoints, so it is called only after the lower grid has taken
            // its DataTable.
            mTableDataPoints = new List<List<object>>();
            int tot = record.GetTotalNumberOfVirtualChannels();

            start = default(DateTime);
            end = default(DateTime);
            timespan = default(TimeSpan);
            if (channel.Value < 0 || channel.Value >= tot)
            {
                return;
            }
            IDataBlockManager block = record.GetHardWareChannelData(channel, ObjectCreationE.Open_ExistingE);

            DataPointsGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            DateTime startDataTime = block.RecordStartTime;
            var enumerator2 = block.GetFloatEnumerator(null, 0, RecordVChannelIndex.Default);
            UInt32 uspersample = block.SamplingSpeed.usPerSample;
            timespan = new TimeSpan(uspersample * 10);
            System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.InvariantCulture;
            bool startSet = false;
            if (mTableDataPoints != null)
            {
                
                foreach (var x in enumerator2)
                {
          
                    if (!startSet)
                    {
                        startSet = true;
                        start = startDataTime;
                    }

                    end = startDataTime;

                    startDataTime = startDataTime.Add(timespan);
                }
            }
        }
        /// <summary>
        /// Runs only after RegenerateDataPoints has set mTableDataPoints, whose rows always have
        /// all five cells.
        /// </summary>
        public DataTable GetResultsTableForDataPoints()
        {
            DataTable dt = new DataTable();

            for (int i = 0; i < _namesDataPoints.Count; i++)
            {
                string cname = _namesDataPoints[i];
                dt.Columns.Add(cname);
                while (dt.Rows.Count < mTableDataPoints.Count) dt.Rows.Add();
                for (int r = 0; r < mTableDataPoints.Count; r++)
                {
                    dt.Rows[r][i] = mTableDataPoints[r][i];
                }
            }

            return dt;
        }
        void SetUpDataPoint()
        {
        }
        List<List<Object>> mTableDataPoints;
        private void LoadDataButton_Click(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one row is selected.
            if (dataGridView1.SelectedRows.Count < 1) return;
            int index = dataGridView1.SelectedRows[0].Index;
            int channel;
            // Cell 1 is the row's hardware channel; a row with no channel info has none.
            if (!Int32.TryParse(mTableData[index].ElementAtOrDefault(1)?.ToString(), out channel)) return;

            HardwareClientChannelIndex channelIndex = new HardwareClientChannelIndex(channel);

            // Falls back to record 0 when nothing is selected in the combo box.
            RecordIndex recordIndex = new RecordIndex(0);
            if (Record_comboBox.SelectedIndex >= 0)
            {
                recordIndex = (RecordIndex)Record_comboBox.SelectedIndex;
            }
            
            IRecord record = mEntryDataStoreI.GetRecord(recordIndex);
            dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            RegenerateDataPoints(recordIndex, channelIndex);
            DataPointsGridView.DataSource = GetResultsTableForDataPoints();

            DateTime start;
            DateTime end;
            TimeSpan ts = new TimeSpan(0);
            // Called after the grid is bound, because this call replaces mTableDataPoints with an
            // empty list.
            GetStartAndEndTimes(recordIndex, channelIndex, out start, out end, out ts);
            DateTime start2 = start;
            DateTime end2 = end; ;
            TimeSpan ts2;
            // For records above 0, start2 and end2 come from the same channel in the record
            // BackOne moves to. For record 0 they stay equal to start and end, so both differences
            // show this record against itself.
            if (recordIndex.Value > 0)
            {
                recordIndex.BackOne();
                GetStartAndEndTimes(recordIndex, channelIndex, out start2, out end2, out ts2);
            }
            var ci = System.Globalization.CultureInfo.InvariantCulture;
            startTime.Text = "start: " + start.ToString("hh:mm:ss.FFF", ci);
            endTime.Text = "end: " + end.ToString("hh:mm:ss.FFF", ci);
            // Millisecond differences are cast to int, which drops any fraction.
            startDiff.Text = "diff_S2_S: " + ((int)((start - start2).TotalMilliseconds)).ToString();
            endDiff.Text = "diff_E2_S: " + ((int)((start - end2).TotalMilliseconds)).ToString();
            // For example, 4 samples 1 ms apart show 3.
            recorded.Text = "rec: " + ((end-start).TotalMilliseconds).ToString(System.Globalization.CultureInfo.InvariantCulture);
            // Milliseconds is only the millisecond part of the step, so a 1.5 s step shows 500;
            // the step comes from the current record, not from ts2.
            label2.Text = "Steps: " + (ts.Milliseconds).ToString();
        }

        private void splitContainer1_Panel2_Paint(object sender, PaintEventArgs e)
        {

        }

        private void splitContainer1_Panel1_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}
