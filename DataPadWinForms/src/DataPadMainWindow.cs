/*
 * Shows the data pad's stored rows in a grid and routes cell edits, width changes and column setup
 * back to it. While open, the window takes over the data pad's graph-update callback so every
 * update refills the grid, and it hands the previous callback back when closed.
 */
using System;
using System.Windows.Forms;

namespace DataPadWinForms
{
    /// <summary>
    /// The Data Pad window: one grid row per stored row, one column per column setting. Cells can be
    /// edited; double-clicking a column header opens the column setup, then the rows are recalculated.
    /// </summary>
    public class DataPadMainWindow : Form
    {
        private readonly IDataPadControl mDataPad;
        /// <summary>
        /// Kept only to restore on FormClosed; without it the data pad would keep refilling this
        /// closed window's grid.
        /// </summary>
        private readonly UpdateGrap_CallBack mOldCallBack;
        private readonly DataGridView mGrid = new DataGridView();

        public DataPadMainWindow(IDataPadControl dataPad)
        {
            mDataPad = dataPad;
            Text = "Data Pad";
            ClientSize = new System.Drawing.Size(800, 400);
            mGrid.Dock = DockStyle.Fill;
            mGrid.AllowUserToAddRows = false;
            mGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            mGrid.ColumnHeadersHeight = dataPad.HeadersData.GetHeaderHeight();
            for (int i = 0; i < dataPad.HeadersData.Count; i++)
            {
                // Sorting stays off, as does adding rows above, because grid row and column
                // indexes go straight to UpdateDataPoint and must match the stored rows.
                var col = new DataGridViewTextBoxColumn { HeaderText = dataPad.HeaderLetter(i), Width = dataPad.HeadersData.ColumnSettings(i).Width, SortMode = DataGridViewColumnSortMode.NotSortable };
                mGrid.Columns.Add(col);
            }
            // Convert.ToString turns a cleared cell's null value into an empty string.
            mGrid.CellEndEdit += (s, e) => mDataPad.UpdateDataPoint(e.ColumnIndex, e.RowIndex, Convert.ToString(mGrid[e.ColumnIndex, e.RowIndex].Value));
            mGrid.ColumnWidthChanged += (s, e) => mDataPad.HeadersData.ColumnSettings(e.Column.Index).Width = e.Column.Width;
            mGrid.ColumnHeaderMouseDoubleClick += (s, e) => ColumnSetup(e.ColumnIndex);

            var tools = new ToolStrip();
            tools.Items.Add("Add Blank Row", Properties.Resources.AddDataPad, (s, e) => { mDataPad.AddBlank(); LoadRows(); });
            tools.Items.Add("Add Titles", Properties.Resources.DataPad, (s, e) => { mDataPad.AddDetails2DataPad(); LoadRows(); });
            // With no current cell, the first column is set up.
            tools.Items.Add("Column Setup", Properties.Resources.Down_Arrow, (s, e) => ColumnSetup(mGrid.CurrentCell?.ColumnIndex ?? 0));
            Controls.Add(mGrid);
            Controls.Add(tools);

            mOldCallBack = dataPad.CallBack_GraphUpDate;
            dataPad.CallBack_GraphUpDate = LoadRows;
            FormClosed += (s, e) => mDataPad.CallBack_GraphUpDate = mOldCallBack;
            LoadRows();
        }

        private void LoadRows()
        {
            // Each refill starts from an empty grid and lets the data pad add the current rows.
            mGrid.Rows.Clear();
            mDataPad.GetResultsTable(mGrid);
        }

        private void ColumnSetup(int column)
        {
            // A negative index, which no column has, opens nothing.
            if (column < 0)
                return;
            // Back and Forward in the setup save the columns they leave, so recalculate even on Cancel.
            new DataPadOptions(mDataPad, column, new ChannelList()).ShowDialog(this);
            mDataPad.Recalculate();
            LoadRows();
        }
    }
}
