namespace InterfaceFactoryNS.QuickSetSettings.NeedWork
{
    using RalvivoCommon;
    using InterfaceFactoryNS;
    using InterfaceFactoryNS.CommonTypes;

    /// <summary>
    /// A setting code.
    /// </summary>
    public class QuickSet_DataPad_Code : QuickSetCode<QuickSet_DataPad_Key>
    {
        /// <summary>
        /// Creates a data pad setting code.
        /// </summary>
        /// <param name="command"></param>
        /// <param name="value"></param>
        public QuickSet_DataPad_Code(QuickSet_DataPad_Key command, object value = null, QuickFlags flags = QuickFlags.kQuickNotSetOptionFlag) :
            base(command, value, flags)
        {
        }
    }

    /// <summary>
    /// A functional QuickSet class for settings to a data pad window.
    /// </summary>
    public class QuickSet_DataPad_Settings : QuickSetBaseClass<QuickSet_DataPad_Code, QuickSet_DataPad_Key>, LoadMyConstructor
    {
        /// <summary>
        /// These fields stay null in the factory instance built with setupObjects false.
        /// </summary>
        DataMType<int> mClassID;
        DataMType<int> mFunctionID;
        DataMType<ChannelOptionE> mChannelOption;
        DataMType<int> mChannelSelection;
        DataMType<int> mColoumWidth;

        /// <summary>
        /// The class factory method.
        /// </summary>
        public static void Load() { }

        /// <summary>
        /// Each object has a GUID.
        /// </summary>
        /// <returns></returns>
        public override GUID_ID.MyGuid GUIDForClass() => GUID_ID.Guid_DataPadSettings;

        /// <summary>
        /// Creates the settings, adding the setting objects when asked.
        /// </summary>
        /// <param name="setupObjects"></param>
        /// <param name="colIndex"></param>
        protected QuickSet_DataPad_Settings(bool setupObjects, int colIndex) : base(colIndex)
        {
            // The factory instance stops here with no settings, and only CreateInstance instances
            // are filled.
            if (!setupObjects)
                return;

            mClassID = new DataMType<int>(0, mSettingsList, QuickSet_DataPad_Key.ClassID);
            mFunctionID = new DataMType<int>(0, mSettingsList, QuickSet_DataPad_Key.FunctionID);
            mChannelOption = new DataMType<ChannelOptionE>(ChannelOptionE.AnyChannelE, mSettingsList, QuickSet_DataPad_Key.ChannelOption);
            mChannelSelection = new DataMType<int>(0, mSettingsList, QuickSet_DataPad_Key.ChannelSelection);
            // The default column width is 60.
            mColoumWidth = new DataMType<int>(60, mSettingsList, QuickSet_DataPad_Key.ColoumWidth);
        }

        /// <summary>
        /// Registers the class with the factory.
        /// </summary>
        static QuickSet_DataPad_Settings()
        {
            Factory.Register(new QuickSet_DataPad_Settings(false, ClassFunctionIDs.COLnotMySelf));
            DebugAssertError.LogEvent(EventE.Configuration, IssueLevelE.Inform, "QuickSet_DataPad_Settings installed into Factory");
        }

        /// <summary>
        /// Creates a new instance for the column index given in args.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public override IQuickSetBaseInterface CreateInstance(IQuickSetBaseInterface type, params object[] args)
        {
            // Exactly one argument, the column index, is expected. A non-int argument makes the
            // unbox on the next line throw.
            DebugAssertError.Assert(args.Length == 1);

            // The cast needs a boxed int. A boxed short or long throws InvalidCastException.
            int colIndex = (int)args[0];
            return new QuickSet_DataPad_Settings(true, colIndex);
        }
    }
}
