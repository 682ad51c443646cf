/*
 * A dialog that edits one data pad column at a time: which function it computes and how its
 * channel is picked. The function is chosen first as a class in one grid and then as a function in
 * a second grid. LoadColumn fills both grids, the channel combo and the radio buttons from the
 * column's settings. While it does so, mSetUp is set so the grid selection handlers do not
 * overwrite mFunction. SaveChanges writes mFunction and the channel choices back, and runs on OK
 * and before Back or Forward move to a neighbouring column. Cancel writes nothing for the current
 * column, but columns already left with Back or Forward have been saved.
 */
using DataPadWinForms.DataPadFunctions;
using InterfaceFactoryNS.CommonTypes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace DataPadWinForms {
    public partial class DataPadOptions : Form {
        /// <summary>
        /// Supplies the column settings (HeadersData) and the function catalogue
        /// (DataPadFunctions).
        /// </summary>
        private IDataPadControl mDataPadNS;
        /// <summary>
        /// The function currently chosen for the column; it is what SaveChanges stores and what
        /// CurrenFunction exposes.
        /// </summary>
        private FunctionBase mFunction;
        private ChannelList mChannelList;
        /// <summary>
        /// Column being edited; the Back and Forward handlers keep it between 0 and
        /// HeadersData.Count - 1.
        /// </summary>
        private int mColumnIndex;
        /// <summary>
        /// True while LoadColumn sets DataSource and CurrentCell, which raise the grid
        /// SelectionChanged events; the handlers check it so loading does not change mFunction.
        /// </summary>
        private bool mSetUp = false;
        public FunctionBase CurrenFunction {
            get { return mFunction; }
        }

        /// <summary>
        /// Loads the column straight away, so the controls already show its settings when the form
        /// opens.
        /// </summary>
        public DataPadOptions(IDataPadControl dataPadNS, int columnIndex, ChannelList channelList) {
            InitializeComponent();
            mDataPadNS = dataPadNS;
            mColumnIndex = columnIndex;
            mChannelList = channelList;
            LoadColumn();
        }

        private void LoadColumn() {
            mSetUp = true;
            mFunction = mDataPadNS.HeadersData.ColumnSettings(mColumnIndex).GetFunction(mDataPadNS.DataPadFunctions);
            BackButton.Enabled = (mColumnIndex > 0);
            ForwardButton.Enabled = (mColumnIndex < (mDataPadNS.HeadersData.Count - 1));
            int classIndex;
            // The class grid must be bound and positioned before the function grid is filled,
            // because GetResultsTableForFunction reads DataGridViewClass.CurrentCell.
            DataGridViewClass.DataSource = GetResultsTableForClass(out classIndex);
            int functionIndex;
            // Passing mFunction makes the function list come from mFunction's own class rather
            // than from whichever class row happens to be current.
            DataGridViewFunction.DataSource = GetResultsTableForFunction(out functionIndex, mFunction);
            DataGridViewClass.CurrentCell = DataGridViewClass[0, classIndex];
            if (functionIndex >= 0) {
                DataGridViewFunction.CurrentCell = DataGridViewFunction[0, functionIndex];
            }
            labelDataPadSetUp.Text = string.Format("Data Pad Column {0} Setup", mColumnIndex.ToString());
            VirtualChannelIndex channel = mDataPadNS.HeadersData.ColumnSettings(mColumnIndex).RecordChannel.Channel;
            // Combo items show channels 1-based in ChannelEnumerable order; with channels 0, 2, 5
            // the items are "1", "3", "6", and a stored channel of 2 selects index 1. If the
            // stored channel is not listed, the first item is selected instead.
            int comboBoxIndex = -1;
            int countComboIndex = 0;
            channelComboBox.Items.Clear();
            foreach (int chan in mChannelList.ChannelEnumerable()) {
                channelComboBox.Items.Add((chan + 1).ToString());
                if (chan == channel.Value) {
                    comboBoxIndex = countComboIndex;
                }
                countComboIndex++;
            }
            if (comboBoxIndex >= 0) {
                channelComboBox.SelectedIndex = comboBoxIndex;
            } else {
                //select first channel
                if (channelComboBox.Items.Count > 0) {
                    channelComboBox.SelectedIndex = 0;
                }
            }
            // The combo is disabled only for FirstSelectedChannel; any other enum value leaves the
            // radio buttons as they were.
            switch (mDataPadNS.HeadersData.ColumnSettings(mColumnIndex).ChannelSelection) {
                case ChannelSelectionE.AnyChannel:
                    radioButtonAnyChannel.Checked = true;
                    channelComboBox.Enabled = true;
                    break;
                case ChannelSelectionE.SelectedChannel:
                    radioButtonOnlyChannel.Checked = true;
                    channelComboBox.Enabled = true;
                    break;
                case ChannelSelectionE.FirstSelectedChannel:
                    radioButtonFirstChannel.Checked = true;
                    channelComboBox.Enabled = false;
                    break;
            }
            mSetUp = false;
        }

        private void SaveChanges() {
            mDataPadNS.HeadersData.ColumnSettings(mColumnIndex).SetClassAndFunction(mFunction.ClassID, mFunction.FunctionID);
            // AnyChannel is the result whenever neither of the other two radio buttons is checked.
            ChannelSelectionE selection = ChannelSelectionE.AnyChannel;
            if (radioButtonOnlyChannel.Checked) {
                selection = ChannelSelectionE.SelectedChannel;
            } else {
                if (radioButtonFirstChannel.Checked) {
                    selection = ChannelSelectionE.FirstSelectedChannel;
                }
            }
            mDataPadNS.HeadersData.ColumnSettings(mColumnIndex).ChannelSelection = selection;
            // The channel is found by position: walking the list in the same order LoadColumn used
            // maps SelectedIndex back to a channel value. With no selection (-1) nothing matches
            // and the record channel is left unchanged.
            int comboBoxIndex = channelComboBox.SelectedIndex;
            int countComboIndex = 0;
            foreach (int chan in mChannelList.ChannelEnumerable()) {
                if (countComboIndex == comboBoxIndex) {
                    mDataPadNS.HeadersData.ColumnSettings(mColumnIndex).RecordChannel.ChangeVirtualChannelIndex(new VirtualChannelIndex(chan));
                }
                countComboIndex++;
            }
        }

        /// <summary>
        /// One row per class in ClassList order, so a row index equals a ClassList index;
        /// classIndex is the position of mFunction's class, or -1 if none matches.
        /// </summary>
        public DataTable GetResultsTableForClass(out int classIndex) {
            classIndex = -1;
            DataTable table = new DataTable();
            table.Columns.Add("ClassNames");
            int externalIndex = 0;
            foreach (ClassBase classANS in mDataPadNS.DataPadFunctions.ClassList) {
                table.Rows.Add(classANS.ClassName);
                if (classANS.ClassID == mFunction.ClassID) {
                    classIndex = externalIndex;
                }
                externalIndex++;
            }
            return table;
        }

        /// <summary>
        /// True only for an index inside ClassList whose class has at least one function.
        /// </summary>
        private bool CheckClass(int index) {
            if ((mDataPadNS.DataPadFunctions.ClassList.Count <= index) ||
                (index < 0) ||
                (mDataPadNS.DataPadFunctions.ClassList[index].FunctionCount < 1)) {
                return false;
            } else {
                return true;
            }
        }

        /// <summary>
        /// Returns an empty table with no columns if no class row is current or that class fails
        /// CheckClass. Otherwise it lists the functions of the current class, or of the given
        /// function's class. functionIndex is the row whose FunctionID equals mFunction's, or -1.
        /// </summary>
        public DataTable GetResultsTableForFunction(out int functionIndex, FunctionBase function = null) {
            functionIndex = -1;
            DataTable table = new DataTable();
            if (DataGridViewClass.CurrentCell is null) {
                return table;
            }
            int classVisIndex = DataGridViewClass.CurrentCell.RowIndex;
            if (!CheckClass(classVisIndex)) {
                return table;
            }
            table.Columns.Add("FunctionName");
            int externalIndex = 0;
            List<FunctionBase> functionList = mDataPadNS.DataPadFunctions.ClassList[classVisIndex].FunctionList;
            if (function != null) {
                functionList = mDataPadNS.DataPadFunctions.GetClass(function.ClassID).FunctionList;
            }
            foreach (FunctionBase functionANS in functionList) {
                table.Rows.Add(functionANS.FunctionName);
                if (functionANS.FunctionID == mFunction.FunctionID) {
                    functionIndex = externalIndex;
                }
                externalIndex++;
            }
            return table;
        }

        /// <summary>
        /// The description shows only when a function row is current; the channel panel shows only
        /// when mFunction asks for channel options.
        /// </summary>
        private void UpdateUI() {
            if ((DataGridViewFunction.CurrentCell == null) ||
                (DataGridViewClass.CurrentCell.RowIndex < 0)) {
                functionInfoString.Text = "";
            } else {
                functionInfoString.Text = mFunction != null ? mFunction.Description() : "";
            }
            ChannelPanel.Visible = mFunction != null ? mFunction.ShowChannelOptions : false;
        }

        private void DataGridViewClass_SelectionChanged(object sender, EventArgs e) {
            if (mSetUp) {
                return;
            }
            int classIndex = -1;
            if (DataGridViewClass.CurrentCell != null) {
                classIndex = DataGridViewClass.CurrentCell.RowIndex;
            }
            // The int-cast ClassID is compared with the row index. If mFunction is in class 2 and
            // row 3 is clicked, mFunction becomes function 0 of class 3; clicking row 2 keeps
            // mFunction.
            if (!mSetUp && classIndex >= 0 && CheckClass(classIndex) && ((mFunction == null) || ((int)mFunction.ClassID != classIndex))) {
                mFunction = mDataPadNS.DataPadFunctions.GetFunctionVisIndex(classIndex, 0);
            }
            int functionIndex;
            // Rebuilt with null, so the list follows the class row now selected.
            DataGridViewFunction.DataSource = GetResultsTableForFunction(out functionIndex, null);
            if (functionIndex >= 0) {
                DataGridViewFunction.CurrentCell = DataGridViewFunction[0, functionIndex];
            }
            UpdateUI();
        }

        private void DataGridViewFunction_SelectionChanged(object sender, EventArgs e) {
            if (DataGridViewFunction.CurrentCell != null) {
                int classIndex = DataGridViewClass.CurrentCell.RowIndex;
                int functionIndex = DataGridViewFunction.CurrentCell.RowIndex;
                // The class row and function row together pick mFunction; nothing changes while
                // LoadColumn runs or if the class has no functions.
                if (!mSetUp && CheckClass(classIndex)) {
                    mFunction = mDataPadNS.DataPadFunctions.GetFunctionVisIndex(classIndex, functionIndex);
                }

            }
            UpdateUI();
        }

        private void OKButton_Click(object sender, EventArgs e) {
            // The result is set before saving, so the column is saved as the dialog closes with
            // OK.
            DialogResult = DialogResult.OK;
            SaveChanges();
        }

        private void MyCancelButton_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;
        }

        private void DataPadOptions_FormClosed(object sender, FormClosedEventArgs e) {

        }

        /// <summary>
        /// Shared by the three radio buttons; only FirstSelectedChannel disables the combo,
        /// matching LoadColumn.
        /// </summary>
        private void radioButtonChannelSelection_CheckedChanged(object sender, EventArgs e) {
            if (radioButtonAnyChannel.Checked || radioButtonOnlyChannel.Checked) {
                channelComboBox.Enabled = true;
            } else {
                channelComboBox.Enabled = false;
            }
        }

        /// <summary>
        /// Saves the current column before moving, then reloads every control for the next one; at
        /// the last column it does nothing.
        /// </summary>
        private void ForwardButton_Click(object sender, EventArgs e) {
            if (mColumnIndex >= (mDataPadNS.HeadersData.Count - 1)) {
                return;
            }
            SaveChanges();
            mColumnIndex++;
            LoadColumn();
        }

        /// <summary>
        /// Mirror of ForwardButton_Click: at column 0 it does nothing, otherwise it saves and loads
        /// the previous column.
        /// </summary>
        private void BackButton_Click(object sender, EventArgs e) {
            if (mColumnIndex <= 0) {
                return;
            }
            SaveChanges();
            mColumnIndex--;
            LoadColumn();
        }
    }
}
