using DataPadWinForms.DataPadFunctions;

namespace DataPadWinForms
{
    //Store the data type to print in each column
    // I.e. time in column 1, distance in column 2, etc.

   /// <summary>
   /// This class is used to store the settings for each column in the data grid
   /// </summary>
   public class DataPadHeaders
    {
        /// <summary>
        /// Number of columns the pad always has, so every computed or blank row has this many
        /// cells.
        /// </summary>
        const int Tablelength = 12;
        const int HeaderHeight = 45;
        public int GetHeaderHeight (){ return HeaderHeight; }
        public DataPadHeaders(DataPadWinForms.DataPadFunctions.DataPadFunctions functions)
        {
            DataColumnSettings = new System.Collections.Generic.List<ColumnSettingsBase>();
            for (var i = 0; i < Tablelength; i++)
            {
                // Only the first column starts on statistics, with setting (0%5)+1 = 1; every
                // other column starts switched off until the user assigns it.
                DataColumnSettings.Add(i==0? new ColumnSettingsBase(ClassBase.ClassIDE.StatisticsID, (i%5)+1):new ColumnSettingsBase(ClassBase.ClassIDE.OFF_ID,0));
            }
        }

        /// <summary>
        /// Column count follows the list, so replacing DataColumnSettings changes row widths for
        /// rows computed afterwards.
        /// </summary>
        public int Count => DataColumnSettings.Count;

        public int[] value { get; set; }

       public ColumnSettingsBase ColumnSettings(int index)
        {
            return DataColumnSettings[index];
        }

        public System.Collections.Generic.List<ColumnSettingsBase> DataColumnSettings { get;  set; }
    }
}
