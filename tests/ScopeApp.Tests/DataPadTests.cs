/*
 * Fills a Data Pad from one selection of a fake data source and checks the grid that the Data Pad
 * window builds from it: the column count, the header of column 1 and the statistics in its single
 * row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DataPadWinForms;
using DataPadWinForms.DataPadFunctions;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.Interfaces;
using Xunit;

[Collection("Back end")]
public class DataPadTests
{
    private readonly BackEndFixture mBackEnd;

    public DataPadTests(BackEndFixture backEnd) => mBackEnd = backEnd;

    // Channel data the way the management layer hands a selection's samples to the Data Pad.
    class Source : IDataSource
    {
        /// <summary>
        /// Virtual channel 0 yields 1, 4, 2.5 and 0.5 (mean 2, max 4, min 0.5); any other channel
        /// yields nothing.
        /// </summary>
        public IEnumerable<float> GridValues(SelectionV2C selection) =>
            selection.VChannelFirstSelected.Value == 0 ? new[] { 1f, 4f, 2.5f, 0.5f } : new float[0];
        /// <summary>
        /// The members that throw are not expected to be used by this test.
        /// </summary>
        public void FindRecordSpeedAndStartTime(RecordVChannelIndex r, out ECorderSpeed speed, out DateTime time, out IVirtualUnits units) => throw new NotSupportedException();
        public bool GetStartStopPointsFromSelection(SelectionV2C s, out long total, out long start, out long end, long max) => throw new NotSupportedException();
        public bool GetMarkerValue(RecordVChannelIndex r, out float y, out double time) => throw new NotSupportedException();
        public IVirtualUnits VChan_UNits(RecordVChannelIndex r) => null;
    }

    [Fact]
    public void DataPadShowsMeanMaxAndMinOfASelection() => mBackEnd.Form.Invoke(new Action(() =>   // on the program's UI thread
    {
        var source = new Source();
        var pad = new DataPadControl(source);
        // Columns 1 and 2 get statistics functions 3 and 4. The row checked below expects them to
        // show the maximum 4 and the minimum 0.5, while column 0, left as it is, shows the mean 2
        // and column 3 stays empty.
        pad.HeadersData.ColumnSettings(1).SetClassAndFunction(ClassBase.ClassIDE.StatisticsID, 3);
        pad.HeadersData.ColumnSettings(2).SetClassAndFunction(ClassBase.ClassIDE.StatisticsID, 4);
        pad.AddData2DataPad(new SelectionV2C(new RecordVChannelIndex(new RecordIndex(0), new VirtualChannelIndex(0)), 0, 1), source);

        using (var window = new DataPadMainWindow(pad))
        {
            var grid = window.Controls.OfType<DataGridView>().Single();
            Assert.Equal(12, grid.Columns.Count);
            Assert.Equal("B", grid.Columns[1].HeaderText);
            Assert.Equal(new object[] { "2", "4", "0.5", "" }, grid.Rows.Cast<DataGridViewRow>().Single().Cells.Cast<DataGridViewCell>().Take(4).Select(c => c.Value));
        }
    }));
}
