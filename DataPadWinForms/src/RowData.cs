using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DataPadWinForms
{
    #region Row Data Classes


    /// <summary>
    /// decription of the data (i.e. timestamp and channel range)
    /// </summary>
    public class RowData : SelectionV2C
    {
        public RowTypeE RowType { get; set; }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="row"></param>
        /// <param name="rowType"></param>
        public RowData(SelectionV2C row, RowTypeE rowType = RowTypeE.Data) : base(row)
        {
            RowType = rowType;
        }

        public RowData(RecordVChannelIndex vChan, double start, double end, RowTypeE rowType = RowTypeE.Data) : base(vChan, start, end)
        {
            RowType = rowType;
        }

        /// <summary>
        /// constructor for summary and snapshot rows
        /// </summary>
        /// <param name="rowType"></param>
        public RowData(RowTypeE rowType = RowTypeE.Data) : base(new SelectionV2C())
        {
            RowType = rowType;
        }

        /// <summary>
        /// Returns this same instance, not a copy; changes made through it change this row.
        /// </summary>
        public RowData DataRow => this;

    }

    /// <summary>
    /// used by the a save selection  operation
    /// </summary>
    public class RowDataSave : RowData
    {
        public RowDataSave(SelectionV2C row, string[] data) : base(row, RowTypeE.Data)
        {
            // A string[] is stored directly as object[] through array covariance, so storing a
            // non-string element into DataPoints later throws ArrayTypeMismatchException.
            DataPoints = data;
        }

        public void UpdateDataString(string[] data)
        {
            DataPoints = data;
        }

        public object[] DataPoints { get; set; }
    }

    /// <summary>
    /// row data with a specific output value
    /// note that the selection must be one data primitive long (obviously)
    /// </summary>
    public class CalculatedValue : RowData
    {
        public double Value { get; set; }

        public CalculatedValue(SelectionV2C row, double calValue) : base(row, RowTypeE.Data)
        {
            Value = calValue;
        }

    }

    /// <summary>
    /// Row data only used for transactions from the datapad
    /// to the DataPlot or Table.  
    /// </summary>
    public class Data2Add2DataPad : RowData
    {
        /// <summary>
        /// used to generate the data if the plot is cleared
        /// </summary>
        public int LeftPoint { get; set; }
        public int RightPoint { get; set; }

        /// <summary>
        /// datasource associated with this specific PlotNumber and Channel
        /// </summary>
        public IDataSource DataSource { get; set; }
        /// <summary>
        /// used to plot data
        /// </summary>
        /// <param name="record"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="dataSource">data source wrapping the record channel</param>
        public Data2Add2DataPad(RecordVChannelIndex record, double startTime, double endTime, IDataSource dataSource) : base(record, startTime, endTime)
        {
            DataSource = dataSource;
            // The base constructor does not take a row type, so it is set to Data here to match
            // the other constructor.
            RowType = RowTypeE.Data;
        }

        public Data2Add2DataPad(SelectionV2C row, IDataSource dataSource) : base(row, RowTypeE.Data)
        {
            DataSource = dataSource;
            RowType = RowTypeE.Data;
        }

        public Data2Add2DataPad CloneAndChangeChannel(RecordVChannelIndex rChannel)
        {
            // The copy keeps the selection times and the same DataSource instance but takes the
            // new channel; LeftPoint and RightPoint are not copied and stay 0.
            return new Data2Add2DataPad(rChannel, this.SelectionStart.Seconds, this.SelectionEnd.Seconds,this.DataSource);
        }
    }



    #endregion

    /// <summary>
    /// this enumberates the groups of virtual channels.
    /// </summary>
    public class ChannelList
    {
        private int[] GetDataSet => DataSet;

        /// <summary>
        /// Arrays of channels, for new channel nubmering system
        /// </summary>
        int[] DataSet;
        int counter;

        public ChannelList()
        {
            // DataSet holds 0 through MaxVirtualChannel - 1 in order, so the enumeration yields
            // each virtual channel number once; with a maximum of 4 it yields 0, 1, 2, 3.
            DataSet = new int[(int)(VirtualChannelIndex.MaxVirtualChannel.Value)];
            for (int i = 0; i < VirtualChannelIndex.MaxVirtualChannel.Value; i++) DataSet[i] = i;
            Restart();
        }
        public void Restart()
            {
                counter = 0;
            }
            public void Jump(int x)
            {
                // Out-of-range values leave the position unchanged rather than throwing.
                if (x < 0 || x >= DataSet.Length) return;
                counter = x;
            }
            /// <summary>
            /// Sets counter back to zero, so a Jump made before enumeration has no effect once
            /// iteration starts; the field also advances as items are read, and Jump during
            /// iteration moves the position of the running loop.
            /// </summary>
            public IEnumerable<int> ChannelEnumerable()
            {
                counter = 0;
                while (counter < DataSet.Length)
                {
                    yield return DataSet[counter];
                    counter++;
                }
            }

    }
}
