/*
 * Builds the catalogue of calculations a data pad column can run and answers lookups into it.
 * DataPadFunctions owns one prototype list of ClassBase groups, each holding FunctionBase entries.
 * Callers find a function either by enum class ID plus numeric function ID, or by list position,
 * and CreateFunction clones a prototype through its one-argument constructor. Each statistics
 * function reads the column's values from the data source, reduces them with a PLINQ aggregate and
 * tags the result with the source data row.
 */
using System.Collections.Generic;
using RalvivoCommon;
using InterfaceFactoryNS;
using System;
using System.Linq;
using InterfaceFactoryNS.QuickSetSettings;
using System.Windows.Forms;
using InterfaceFactoryNS.CommonTypes;
namespace DataPadWinForms.DataPadFunctions
{
    #region FunctionList
    public class DataPadFunctions
    {
        /// <summary>
        /// Top Level Class of Functions
        /// </summary>
        public List<ClassBase> ClassList { get; private set; }

        public DataPadFunctions()
        {
            // List order is the visual order used by GetFunctionVisIndex: index 0 is OffClass and
            // index 1 is StatisticsClass.
            ClassList = new List<ClassBase>();

            ClassList.Add(new OffClass());
            ClassList.Add(new StatisticsClass());
        }

        /// <summary>
        /// Asks the object factory for the data pad settings object, passing page 0 both directly
        /// and wrapped in a one-element int array.
        /// </summary>
        private void LoadSettings()
        {
            int page = 0;
            int[] gpArea = { page };
            ObjectFactoryBank.CreateInstance(GUID_ID.Guid_DataPadSettings, page, (object)gpArea);

        }
        /// <summary>
        /// How many classes are there
        /// </summary>
        public int ClassCount
        {
            get
            {
                if (ClassList != null)
                {
                    return ClassList.Count;
                }
                return 0;
            }
        }
        /// <summary>
        /// Function count for a Class
        /// </summary>
        /// <param name="classID">Class to be queried</param>
        /// <returns></returns>
        public int FunctionCount(ClassBase.ClassIDE classID)
        {
            // An unknown class ID gives 0 rather than an exception, as does a class whose function
            // list is null, through ClassBase.FunctionCount.
            ClassBase c = GetClass(classID);
            if (c == null)
            {
                return 0;
            }
            return c.FunctionCount;
        }
        /// <summary>
        /// Return single function as a give location
        /// </summary>
        /// <param name="classID"></param>
        /// <param name="functionID"></param>
        /// <returns></returns>
        public FunctionBase GetFunction(ClassBase.ClassIDE classID, int functionID)
        {

            // Negative IDs are rejected at once; OFF_Function uses 0 and the statistics IDs run
            // from 1 to 5, so no registered function has a negative ID.
            if (functionID < 0)
            {
                return null;
            }
            ClassBase c = GetClass(classID);

            if (c == null)
            {
                return null;
            }
            // Linear scan returns the first function whose ID matches, so a later duplicate is
            // never reached; a missing ID gives null.
            foreach (FunctionBase f in c.FunctionList)
            {
                if (f.FunctionID == functionID)
                {
                    return f;
                }
            }
            return null;
        }

        /// <summary>
        /// Return single function index as a visual call
        /// </summary>
        /// <param name="classIndex"></param>
        /// <param name="functionIndex"></param>
        /// <returns></returns>
        public FunctionBase GetFunctionVisIndex(int classIndex, int functionIndex)
        {

            // Works by position, not by ID: with the constructor's list, (1, 0) returns
            // Statistics_Mean and (1, 4) returns Integral, while (2, 0) or any negative index
            // returns null.
            if ((ClassList == null) || (ClassList.Count <= classIndex) || (classIndex < 0))
            {
                return null;
            }
            ClassBase c = ClassList[classIndex];
            if ((c == null) || (c.FunctionList == null) || (c.FunctionList.Count <= functionIndex) || (functionIndex < 0))
            {
                return null;
            }

            return c.FunctionList[functionIndex];
        }

        /// <summary>
        /// Returns a ClassBase based on the ClassID
        /// </summary>
        /// <param name="classID">whichClass</param>
        /// <returns></returns>
        public ClassBase GetClass(ClassBase.ClassIDE classID)
        {
            // ClassIDE.FunctionNotSet is -1, so it returns null here without a scan.
            if ((int)classID < 0)
            {
                return null;
            }
            foreach (ClassBase c in ClassList)
            {
                if (c.ClassID == classID)
                {
                    return c;
                }
            }
            return null;
        }


        /// <summary>
        /// Create New Function based on the ClassID and FunctionID
        /// </summary>
        /// <param name="classID"></param>
        /// <param name="functionID"></param>
        /// <returns></returns>
        public FunctionBase CreateFunction(ClassBase.ClassIDE classID, int functionID)
        {
            // The registered instance is only a prototype; callers get a new object from
            // CreateFunctionClass, which needs a public constructor taking a ClassIDE and returns
            // null for a type without one.
            FunctionBase f = GetFunction(classID, functionID);
            if (f == null)
            {
                return null;
            }
            return f.CreateFunctionClass();
        }

    }
    #endregion

    #region OFF
    /// <summary>
    /// Group whose single function, ID 0, marks a column as switched off.
    /// </summary>
    class OffClass : ClassBase
    {
        /// <summary>
        /// Constructor for Base Class
        /// </summary>
        public OffClass()
            : base(ClassIDE.OFF_ID, "OFF")
        {
            FunctionList = new List<FunctionBase>();
            FunctionList.Add(new OFF_Function());
        }
        /// <summary>
        /// No calculation available here.
        /// </summary>
        /// <returns>ERROR RETURN -1</returns>
        public override double Calculate()
        {
            // A group-level calculation has no meaning here; the assertion signals the call and -1
            // is the error value.
            Assert("Off:Calculate called!");
            return -1;
        }
    }
    class OFF_Function : FunctionBase
    {
        /// <summary>
        /// ID Note in the Controller
        /// </summary>
        public const int OFFID = 0;
        public OFF_Function()
            : base(ClassBase.ClassIDE.OFF_ID, OFF_Function.OFFID, "OFF", "")
        {

        }
        /// <summary>
        /// CreateFunctionClass finds this one-argument constructor by reflection when cloning.
        /// </summary>
        public OFF_Function(ClassBase.ClassIDE classID)
            : base(classID, OFF_Function.OFFID, "OFF", "")
        {

        }
        /// <summary>
        /// ClassName
        /// </summary>
        /// <returns></returns>
        public override string ClassKeyLookUp()
        {
            return "OFF";
        }
        public override CalculatedValue Calculate(Data2Add2DataPad data)
        {
            // Null means no value; ColumnSettingsBase.Calculate returns it unchanged.
            return null;
        }
        public override string Description()
        {

            // Overrides the resource lookup in FunctionBase.Description, so no localized key is
            // built for OFF.
            return "";
        }
    }
    #endregion

    #region Statistics
    class StatisticsClass : ClassBase
    {
        /// <summary>
        /// Constructor for Base Class
        /// </summary>
        public StatisticsClass()
            : base(ClassIDE.StatisticsID, "Statistics")
        {
            // Insertion order matches the enum, so list position p holds the function whose ID is
            // p + 1, e.g. position 2 is Statistics_MaximunValue with ID 3.
            FunctionList = new List<FunctionBase>();
            FunctionList.Add(new Statistics_Mean(ClassIDE.StatisticsID));
            FunctionList.Add(new NumberofPoints(ClassIDE.StatisticsID));
            FunctionList.Add(new Statistics_MaximunValue(ClassIDE.StatisticsID));
            FunctionList.Add(new Statistics_MinimumValue(ClassIDE.StatisticsID));
            FunctionList.Add(new Integral(ClassIDE.StatisticsID));

        }
        /// <summary>
        /// No calculation available here.
        /// </summary>
        /// <returns>ERROR RETURN -1</returns>
        public override double Calculate()
        {
            Assert("Base:Calculate called!");
            return -1;
        }
    }
    abstract class Statistics_Functions : FunctionBase
    {
        /// <summary>
        /// Combined with the lookup key, this builds resource names such as
        /// DataPad_Function_Statistics_MaximumValue_Detail; Mean passes an empty resName, so its
        /// key falls back to its name and becomes DataPad_Function_Statistics_Mean_Detail.
        /// </summary>
        public override string ClassKeyLookUp()
        {
            return "Statistics";
        }
        #region Base
        /// <param name="classID"></param>
        /// <param name="idNum"></param>
        /// <param name="name"></param>
        /// <param name="resName"></param>
        protected Statistics_Functions(ClassBase.ClassIDE classID, StatisticFunctionsE idNum, string name, string resName = "")
            : base(classID, (int)idNum, name, resName)
        {
            // Statistics functions work on a chosen channel's values, so the channel picker is
            // enabled.
            ShowChannelOptions = true;
        }
        public override CalculatedValue Calculate(Data2Add2DataPad data)
        {
            // Only the sealed subclasses compute; reaching this base version triggers an assertion
            // and yields null.
            Assert("Should not be here");
            return null;
        }
        public CalculatedValue ReturnValue(Data2Add2DataPad data, double value)
        {
            // Stamps the value with the row the request came from, so the caller can put it back
            // on the same data pad row.
            return new CalculatedValue(data.DataRow, value);
        }
        public enum StatisticFunctionsE
        {
            /// <summary>
            /// Starting at 1 keeps these IDs apart from OFF_Function's ID 0.
            /// </summary>
            MeanID = 1,
            NumberOfPointsID,
            MaximunValueID,
            MinimumValueID,
            Integral
        }

        #endregion
    }
    sealed class Statistics_Mean : Statistics_Functions
    {
        public Statistics_Mean(ClassBase.ClassIDE classID)
            : base(classID, Statistics_Functions.StatisticFunctionsE.MeanID, "Mean", "")
        { }
        public override CalculatedValue Calculate(Data2Add2DataPad data)
        {

            // For grid values {2, 4, 9} this gives 5. On an empty sequence Average throws, and
            // ColumnSettingsBase.Calculate turns that into NaN.
            double avg = data.DataSource.GridValues(data).AsParallel().Average();
            return ReturnValue(data, avg);
        }
    }
    sealed class Integral : Statistics_Functions
    {
        public Integral(ClassBase.ClassIDE classID)
            : base(classID, Statistics_Functions.StatisticFunctionsE.Integral, "Integral", "")
        { }
        public override CalculatedValue Calculate(Data2Add2DataPad data)
        {

            // Plain sum of the values with no step width applied: {2, 4, 9} gives 15, and an empty
            // sequence gives 0 without throwing.
            double sum = data.DataSource.GridValues(data).AsParallel().Sum();
            return ReturnValue(data, sum);
        }
    }
    sealed class NumberofPoints : Statistics_Functions
    {
        public NumberofPoints(ClassBase.ClassIDE classID)
            : base(classID, Statistics_Functions.StatisticFunctionsE.NumberOfPointsID, "Number of Points", "NumberofPoints")
        { }
        public override CalculatedValue Calculate(Data2Add2DataPad data)
        {

            // The int count is widened to double; {2, 4, 9} gives 3 and an empty sequence gives 0.
            double count = data.DataSource.GridValues(data).AsParallel().Count();
            return ReturnValue(data, count);
        }
    }
    sealed class Statistics_MaximunValue : Statistics_Functions
    {
        public Statistics_MaximunValue(ClassBase.ClassIDE classID)
            : base(classID, Statistics_Functions.StatisticFunctionsE.MaximunValueID, "Maximun Value", "MaximumValue")
        { }
        public override CalculatedValue Calculate(Data2Add2DataPad data)
        {

            // {2, 4, 9} gives 9. Max throws on an empty sequence, which
            // ColumnSettingsBase.Calculate reports as NaN.
            double max = data.DataSource.GridValues(data).AsParallel().Max();
            return ReturnValue(data, max);
        }
    }
    sealed class Statistics_MinimumValue : Statistics_Functions
    {
        public Statistics_MinimumValue(ClassBase.ClassIDE classID)
            : base(classID, Statistics_Functions.StatisticFunctionsE.MinimumValueID, "Minimum Value", "MinimumValue")
        { }
        public override CalculatedValue Calculate(Data2Add2DataPad data)
        {
            // {2, 4, 9} gives 2. As with Max, an empty sequence throws and comes back as NaN
            // through ColumnSettingsBase.Calculate.
            double min = data.DataSource.GridValues(data).AsParallel().Min();
            return ReturnValue(data, min);
        }
    }


    #endregion
    #region Integral
    /// <summary>
    /// Groups the same five statistics functions under ClassIDE.IntegralID, whose value is 20.
    /// </summary>
    class IntegralClass : ClassBase
    {
        /// <summary>
        /// Constructor for Base Class
        /// </summary>
        public IntegralClass()
            : base(ClassIDE.IntegralID, "Integral")
        {
            FunctionList = new List<FunctionBase>();
            FunctionList.Add(new Statistics_Mean(ClassIDE.StatisticsID));
            FunctionList.Add(new NumberofPoints(ClassIDE.StatisticsID));
            FunctionList.Add(new Statistics_MaximunValue(ClassIDE.StatisticsID));
            FunctionList.Add(new Statistics_MinimumValue(ClassIDE.StatisticsID));
            FunctionList.Add(new Integral(ClassIDE.StatisticsID));

        }
        /// <summary>
        /// No calculation available here.
        /// </summary>
        /// <returns>ERROR RETURN -1</returns>
        public override double Calculate()
        {
            Assert("Base:Calculate called!");
            return -1;
        }
    }
    abstract class Integral_Functions : FunctionBase
    {
        public enum IntegralFunctionsE
        {
            /// <summary>
            /// IntegralID is 1, so the following members take 2, 3 and 4.
            /// </summary>
            IntegralID = 1,
            IntegralAboutMinID,
            IntegralAboveStartID,
            IntegralaboutBaseLineID,

        }
        public override string ClassKeyLookUp()
        {
            return "Statistics";
        }
        #region Base
        /// <param name="classID"></param>
        /// <param name="idNum"></param>
        /// <param name="name"></param>
        /// <param name="resName"></param>
        protected Integral_Functions(ClassBase.ClassIDE classID, IntegralFunctionsE idNum, string name, string resName = "")
            : base(classID, (int)idNum, name, resName)
        {
            // The channel picker is enabled, as for the statistics functions.
            ShowChannelOptions = true;
        }
        public override CalculatedValue Calculate(Data2Add2DataPad data)
        {
            Assert("Should not be here");
            return null;
        }
        public CalculatedValue ReturnValue(Data2Add2DataPad data, double value)
        {
            // Tags the value with the source row, in the same way as
            // Statistics_Functions.ReturnValue.
            return new CalculatedValue(data.DataRow, value);
        }


        #endregion
    }
    sealed class Integral_Integral : Integral_Functions
    {
        /// <summary>
        /// Its ClassIDE constructor lets CreateFunctionClass clone this type.
        /// </summary>
        public Integral_Integral(ClassBase.ClassIDE classID)
            : base(classID, Integral_Functions.IntegralFunctionsE.IntegralID, "Integral", "")
        { }
        public override CalculatedValue Calculate(Data2Add2DataPad data)
        {

            double avg = data.DataSource.GridValues(data).AsParallel().Average();
            return ReturnValue(data, avg);
        }
    }

    #endregion
}
