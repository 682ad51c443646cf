using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using InterfaceFactoryNS.CommonTypes;
namespace DataPadWinForms.DataPadFunctions
{
    #region Base_Classes
    /// <summary>
    /// General Class Object used by DataPad Function "Class"
    /// </summary>
    public abstract class ClassBase : DatPadExtras
    {
        /// <summary>
        /// List of available Classes
        /// </summary>
        public enum ClassIDE
        {
            /// <summary>
            /// -1 lets GetClass reject an unset column before searching.
            /// </summary>
            FunctionNotSet = -1,
            OFF_ID,
            StatisticsID = 10,
            IntegralID = 20,
        }
        #region  PROPs
        /// <summary>
        /// Name of class
        /// </summary>
        public string ClassName { get; private set; }
        /// <summary>
        /// Number of Functions in the subclass
        /// </summary> 
        public int FunctionCount { get { if (FunctionList == null) { return 0; } return FunctionList.Count; } }
        /// <summary>
        /// Class Identifier
        /// </summary>
        public ClassIDE ClassID { get; private set; }
        /// <summary>
        /// List of available functions
        /// </summary>
        public List<FunctionBase> FunctionList { get; protected set; }
        #endregion
        /// <summary>
        /// Constructor for Base Class
        /// </summary> 
        protected ClassBase(ClassIDE idNum, string name)
        {
            ClassID = idNum;
            ClassName = name;
        }

        /// <summary>
        /// No calculation available here.
        /// </summary>
        /// <returns>ERROR RETURN -1</returns>
        public abstract double Calculate();
    }
    /// <summary>
    /// Column Setting for each data colum
    /// </summary>
    public class ColumnSettingsBase : DatPadExtras
    {
        /// <summary>
        /// Channel picked
        /// </summary>
        public RecordVChannelIndex RecordChannel;
        /// <summary>
        /// Column width
        /// </summary>
        public int Width { get; set; }
        /// <summary>
        /// Channel options possible
        /// </summary>
        public ChannelSelectionE ChannelSelection { get; set; }
        /// <summary>
        /// Function currently being used
        /// </summary>
        public int FunctionID { get; protected set; }
        /// <summary>
        /// Function currently being used like Statistics
        /// </summary>
        public ClassBase.ClassIDE ClassID { get; protected set; }
        #region Constructors
        /// <summary>
        /// Default Constructor
        /// </summary>  
        public ColumnSettingsBase(ClassBase.ClassIDE classID, int functionID)
            : this(classID, functionID, new RecordVChannelIndex(new RecordIndex(-1), new VirtualChannelIndex(0), 0), ChannelSelectionE.AnyChannel)
        {
        }
        /// <summary>
        /// Construct with current data
        /// </summary>  
        public ColumnSettingsBase(ClassBase.ClassIDE classID, int functionID, RecordVChannelIndex recordChannelIndex, ChannelSelectionE channelSelection)
        {
            RecordChannel = recordChannelIndex;
            ChannelSelection = channelSelection;
            Width = 60;
            ClassID = classID;
            FunctionID = functionID;
        }
        #endregion
        /// <summary>
        /// Set these setting with these data
        /// </summary>  
        /// <param name="recordChannelIndex">New Channel worth changing Too</param> 
        public void SetSettings(RecordVChannelIndex recordChannelIndex)
        {
            RecordChannel = recordChannelIndex;
        }
        /// <summary>
        /// Does Calculation based on Defaults set 
        /// </summary> 
        /// <param name="functions">Available Classes / Functions</param> 
        /// <param name="data">Data to calculate with</param> 
        /// <returns></returns>
        public CalculatedValue Calculate(DataPadFunctions functions, Data2Add2DataPad data)
        {
            FunctionBase f = functions.GetFunction(ClassID, FunctionID);
            if (f == null)
            {
                return null;
            }
            // The record comes from the incoming data and only the channel from this column's
            // setting; the trailing 0 is passed as-is.
            RecordVChannelIndex readChannelIndex = new RecordVChannelIndex(data.Record, RecordChannel.Channel, 0);
            Data2Add2DataPad d = data.CloneAndChangeChannel(readChannelIndex);
            try
            {
                // Any exception from the function, such as an empty-data
                // InvalidOperationException, becomes NaN so one bad column does not stop the grid.
                return f.Calculate(d);
            }
            catch
            {
                return new CalculatedValue(d.DataRow, double.NaN);
            }
        }
        /// <summary>
        /// Return the current Function
        /// </summary>
        public FunctionBase GetFunction(DataPadFunctions functions)
        {
            return functions.GetFunction(ClassID, FunctionID);
        }
        /// <summary>
        /// Set the Function and Class to these options
        /// </summary>
        /// <param name="classID"></param>
        /// <param name="functionID"></param>
        public void SetClassAndFunction(ClassBase.ClassIDE classID, int functionID)
        {
            ClassID = classID;
            FunctionID = functionID;
        }
        /// <summary>
        /// Used by the editer to display the correct setting for Cells
        /// </summary> 
        /// <returns>Array of string Channel: name : type</returns>
        public string[] DisplayArray(DataPadFunctions functions)
        {
            string[] s = new string[3];
            FunctionBase f = functions.GetFunction(ClassID, FunctionID);
            // An unknown ClassID/FunctionID pair is shown as OFF.
            if ((f == null) || (f.ClassID == ClassBase.ClassIDE.OFF_ID))
            {
                s[0] = "OFF";
                s[1] = "";
                s[2] = "";
                return s;
            }
            s[0] = "Channel " + RecordChannel.Channel.DisplayValue.ToString();
            s[1] = f.DisplayName;
            s[2] = "mFUn";
            return s;
        }
        /// <summary>
        /// Combination of channel, function name and type as one string 
        /// </summary> 
        /// <param name="functions">Available Classes / Functions</param> 
        /// <returns>the combined result.</returns>
        public string DisplayName(DataPadFunctions functions)
        {
            string[] s = DisplayArray(functions);
            Assert(s != null && s.Length == 3);
            // Guards the join below; DisplayArray as shown always returns three entries.
            if ((s == null) || (s.Length != 3))
            {
                return "";
            }
            string end = "\n";
            // Three lines: channel, function name, type, e.g. "Channel 2\nMean\nmFUn".
            return s[0] + end + s[1] + end + s[2];
        }
    }
    #region FunctionBase        
    /// <summary>
    /// Base class for functions 
    /// </summary>
    public abstract class FunctionBase : DatPadExtras
    {
        /// <summary>
        /// Name of Function
        /// </summary>
        public string FunctionName { get; protected set; }
        /// <summary>
        /// Function identifier
        /// </summary>
        public int FunctionID { get; protected set; }
        /// <summary>
        /// Class identifier that this function belongs to
        /// </summary>
        public ClassBase.ClassIDE ClassID { get; protected set; }
        /// <summary>
        /// Look Up KEY
        /// </summary>
        protected string StringLookUpKey { get; set; }

        public bool ShowChannelOptions;

        #region BASEFUNCTIONS     
        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="classID"></param>
        /// <param name="idNum"></param>
        /// <param name="name"></param>
        protected FunctionBase(ClassBase.ClassIDE classID, int idNum, string name, /*Look Up Key*/ string lookupName = "")
        {
            FunctionID = idNum;
            ClassID = classID;
            FunctionName = name;
            // An empty lookupName falls back to the display name, e.g. "Mean" gives key part
            // "Mean".
            StringLookUpKey = (lookupName == "") ? name : lookupName;
        }
        /// <summary>
        /// Name of the function as displayed
        /// </summary>  
        public string DisplayName
        {
            get
            {
                return FunctionName;
            }

        }


        #endregion
        public void CopyFunctionClass()
        {
            FunctionBase f = (FunctionBase)Activator.CreateInstance(this.GetType());
        }
        /// <summary>
        /// Creates a Copy of the Function Class
        /// </summary> 
        /// <returns></returns>
        public FunctionBase CreateFunctionClass()
        {
            Type[] types = { typeof(ClassBase.ClassIDE) };
            object[] passParam = { this.ClassID };
            // Only an exact (ClassIDE) public constructor matches; the parameterless OFF_Function
            // constructor is not used.
            System.Reflection.ConstructorInfo constructorInfo = this.GetType().GetConstructor(types);


            if (constructorInfo != null)
            {
                return (FunctionBase)constructorInfo.Invoke(passParam);
            }
            return null;
        }

        #region CHANNEL_ARRAY
        /// <summary>
        /// Create Look Up Key to localize name from the DLL
        /// </summary>
        /// <param name="lookUpTerm"></param>
        /// <returns></returns>
        protected string CreateKey(string lookUpTerm)
        {
            if ((ClassKeyLookUp() == "") || (StringLookUpKey == ""))
            {
                Assert("Bad look up keys" + ": " + ClassKeyLookUp() + " : " + StringLookUpKey);
                return "";
            }
            // Example: class "Statistics", key "MaximumValue", term "Detail" gives
            // "DataPad_Function_Statistics_MaximumValue_Detail".
            return ResourceMain + ClassKeyLookUp() + "_" + StringLookUpKey + "_" + lookUpTerm;
        }
        /// <summary>
        /// Localized description of the function
        /// </summary>
        /// <returns></returns>
        public virtual string Description()
        {
            string fullKey = CreateKey("Detail");
            //Select specific Resource
            try
            {
                // A missing key in an existing resource set returns null rather than throwing, so
                // null can reach callers.
                return res_man.GetString(fullKey, cul);
            }
            catch
            {
                Assert("Resource not found: (" + cul.Name + ")  " + fullKey);
            }
            return "";
        }


        #region CALC_vars       
        /// <summary>
        /// Look up Name Key for resources files
        /// </summary>
        /// <returns></returns>
        public abstract string ClassKeyLookUp();
        /// <summary>
        /// To be Called to set up the variables to be used for calculations
        /// </summary>
        /// <param name="data"></param>
        public abstract CalculatedValue Calculate(Data2Add2DataPad data);





        #endregion
        #endregion
    }
    #endregion
    /// <summary>
    /// Which channel a column takes its data from
    /// </summary>
    public enum ChannelSelectionE
    {
        /// <summary>
        /// Stored per column as ColumnSettingsBase.ChannelSelection; the default constructor uses
        /// AnyChannel.
        /// </summary>
        AnyChannel = 0,
        SelectedChannel,
        FirstSelectedChannel
    }
    #endregion
}
