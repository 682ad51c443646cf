using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using DataPadWinForms.DataPadFunctions;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.Interfaces;

namespace DataPadWinForms
{
   

    /// <summary>
    ///     This class is used to manage the data that is displayed in the data grid
    /// </summary>
    public class DataPadControl : IDataPadControl
    {
        readonly IDataSource mDataSource;
        public UpdateGrap_CallBack CallBack_GraphUpDate { get; set; }
         
        public DataPadFunctions.DataPadFunctions DataPadFunctions { get; private set; }
        public DataPadHeaders HeadersData { get; private set; }
        public int ClassCount => DataPadFunctions.ClassCount;
         private readonly List<RowDataSave> mDataAdded = new List<RowDataSave>();

        public DataPadControl(IDataSource dataSource)
        {
            CallBack_GraphUpDate = null;
            mDataSource = dataSource;
            DataPadFunctions = new DataPadWinForms.DataPadFunctions.DataPadFunctions();            
            HeadersData = new DataPadHeaders(DataPadFunctions);
        }

        /// <summary>
        /// Returns null for any row outside the table, so callers must check before using the
        /// selection.
        /// </summary>
        public SelectionV2C GetSelectionIndex(int row)
        {
            if (row >= 0 && row < mDataAdded.Count)
            {
                return mDataAdded[row];
            }

            return null;
        }

        /// <summary>
        /// Loads the current table to the dialog data table
        /// </summary>
        /// <param name="d">Target of the table data</param>
        public void GetResultsTable(DataGridView d)
        {
            foreach (var c in mDataAdded)
            {
                d.Rows.Add(c.DataPoints);
            }
        }

        /// <summary>
        ///     Takes the data from the currently selected active point and stores in the DataPadControl
        /// </summary>
        /// <param name="chartSelections">The active selection</param>
        /// <param name="dataStore">The actual active data</param>
        public void AddData2DataPad(SelectionV2C chartSelections, IDataSource dataStore)
        {
            // Without a selection no row is added, but the graph callback still runs.
            if (chartSelections.HasSelection) // A selection has been made so we will add it to the table
            {               
                var addData = new RowData(chartSelections, RowTypeE.Data);
                var calcCols = new Data2Add2DataPad(addData, dataStore);
                var calcStrings = Calculate(false, calcCols);
                // The row keeps its selection data as well as the computed strings, so it can be
                // recomputed later against the current column settings.
                mDataAdded.Add(new RowDataSave(addData.DataRow, calcStrings));
            }

            if (CallBack_GraphUpDate != null)
            {
                CallBack_GraphUpDate();
            }
        }

        /// <summary>
        /// Updates a value in a column.
        /// This is used for values where the data is not calculated and is supplied by the user
        /// </summary>
        /// <param name="col">Column to change</param>
        /// <param name="row">Row to change</param>
        /// <param name="newData">New value</param>
        public void UpdateDataPoint(int col, int row, string newData)
        {
            // Bad indices are asserted and otherwise ignored, leaving the table unchanged.
            if (row >= 0 && row < mDataAdded.Count && col >= 0 && col < mDataAdded[row].DataPoints.Length)
            {
                // A typed value is kept as it stands and may be overwritten by the next
                // Recalculate if that column is computed.
                mDataAdded[row].DataPoints[col] = newData;
            }
            else
            {
                DatPadExtras.Assert(false);
            }
        }

        /// <summary>
        ///     Calculates the values for the data to be displayed in the columns for the row
        /// </summary>
        /// <param name="data">Extra details used for the calculation, comprised of columns and row data</param>
        /// <returns>Results of the calculation to be used for the row</returns>
        public string[] Calculate(bool recalulate, Data2Add2DataPad data)
        {
            // One string per column; a column whose calculation gives no value shows an empty
            // cell.
            var results = new string[HeadersData.Count];
            for (var i = 0; i < HeadersData.Count; i++)
            {
                
                var headerRef = HeadersData.ColumnSettings(i);
                var calc = headerRef.Calculate(DataPadFunctions, data);
                if (calc == null)
                {
                    results[i] = "";
                }
                else
                {
                    // Invariant culture keeps the decimal point the same whatever the user's
                    // locale, so 1.5 never becomes "1,5".
                    results[i] = calc.Value.ToString(CultureInfo.InvariantCulture);
                }

            }

            return results;
        }

        /// <summary>
        /// Recalculates values for all data points after some data has changed in a data column
        /// </summary>
        public void Recalculate()
        {
            foreach (var rData in mDataAdded)
            {
                // Rows are rebuilt against the source held by this control, not the store passed
                // when the row was added.
                var data = new Data2Add2DataPad(rData.DataRow, mDataSource);
                // Blank and title rows hold no chart pick, so their text is left untouched.
                if (data.RowType != RowTypeE.BlankRow && data.RowType != RowTypeE.TitleRow)
                {
                    var calcData = Calculate(true, data);
                    rData.UpdateDataString(calcData);
                }
            }
        }

        /// <summary>
        /// Adds a blank row to the storage table
        /// </summary>
        public void AddBlank()
        {
            // All cells are null; the grid shows them as empty.
            var z =new string[HeadersData.Count];
            var addData = new RowData(RowTypeE.BlankRow);
           mDataAdded.Add(new RowDataSave(addData.DataRow, z));

        }

        /// <summary>
        /// Add title and units information added to the data pad
        /// </summary>
        public void AddDetails2DataPad()
        {
            var data0 = new string[HeadersData.Count];
            var data1 = new string[HeadersData.Count];
            var data2 = new string[HeadersData.Count];
            var addData = new RowData(RowTypeE.TitleRow);
            for (var i = 0; i < HeadersData.Count; i++)
            {
                var headerRef = HeadersData.ColumnSettings(i);
                var display = headerRef.DisplayArray(DataPadFunctions);
                // Each column must supply exactly three display strings; in a release build a bad
                // column is filled with empty text instead of failing.
                DatPadExtras.Assert(display != null && display.Length == 3);
                if (display == null || display.Length != 3)
                {
                    data0[i] = data1[i] = data2[i] = "";
                    continue;
                }

                data0[i] = display[0];
                data1[i] = display[1];
                data2[i] = display[2];
            }

            // All three rows share one row descriptor of title type, so Recalculate skips every
            // one of them.
            mDataAdded.Add(new RowDataSave(addData.DataRow, data0)); // this is the title row
            mDataAdded.Add(new RowDataSave(addData.DataRow, data1)); // this is the units row
            mDataAdded.Add(new RowDataSave(addData.DataRow, data2)); // units strings
        }

        private void SaveData()
        {
        }

        /// <summary>
        /// Returns the "Excel" style headers for a column
        /// </summary>
        /// <param name="col">the column concerned</param>
        /// <returns>the string header</returns>
        public string HeaderLetter(int col)
        {
            if (col < Letters.Length)
            {
                return Letters[col].ToString();
            }

            // Two-letter names follow the spreadsheet scheme: 26 gives "AA", 27 gives "AB", 52
            // gives "BA". Columns from 702 onward fall outside the letter table, and negative
            // columns are not handled.
            var first = (col / Letters.Length) - 1;
            var second = col % Letters.Length;
            return Letters[first] + Letters[second].ToString();
        }

        protected static readonly char[] Letters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray();
    }
}
