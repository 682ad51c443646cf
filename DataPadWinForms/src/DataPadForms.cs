/*
 * Declares the contract a data pad grid control exposes: recalculating, adding blank, detail and
 * data rows, editing a cell by column and row, mapping a row back to its chart selection, and
 * filling a results grid. It also declares the row kinds and the graph-update callback type.
 */
using InterfaceFactoryNS.CommonTypes;

namespace DataPadWinForms
{
    #region Interface
    public interface IDataPadControl
    {
        void Recalculate();
        void AddBlank();
        void AddDetails2DataPad();
        void UpdateDataPoint(int col, int row, string newData);

        void AddData2DataPad(SelectionV2C chartSelections, InterfaceFactoryNS.Interfaces.IDataSource dataStore);
        SelectionV2C GetSelectionIndex(int row);
        DataPadHeaders HeadersData { get; }
        DataPadFunctions.DataPadFunctions DataPadFunctions { get; }
        void GetResultsTable(System.Windows.Forms.DataGridView d);
        string HeaderLetter(int col);
        /// <summary>
        /// Call back each time a graph is updated, if not need NULL
        /// </summary>
        UpdateGrap_CallBack CallBack_GraphUpDate { get; set; }

    }
    public enum RowTypeE
    {
        /// <summary>
        /// Data is set to 0, so BlankRow and TitleRow take 1 and 2.
        /// </summary>
        Data = 0,
        BlankRow,
        TitleRow
    }
    public delegate void UpdateGrap_CallBack();
    #endregion
}
