namespace InterfaceFactoryNS.QuickSetSettings
{
    using RalvivoCommon;
    using InterfaceFactoryNS;
    using InterfaceFactoryNS.CommonTypes;

    /// <summary>
    /// Holds the quick set settings for the ZoomWindow.
    /// </summary>
    public class ZoomWindow_Settings : QuickSetBaseClass<QuickSetCode<QS_ZoomWindowKey>, QS_ZoomWindowKey>, LoadMyConstructor
    {
        /// <summary>
        /// Be a class factory for a ZoomWindow_Settings object.
        /// </summary>
        /// <returns>a Load flag</returns>
        public static bool Load()
        {
            // Calling this makes the static constructor run, which registers the class.
            return true;
        }

        /// <summary>
        /// Create an object of type IQuickSetBaseInterface.
        /// </summary>
        /// <param name="type">The type<see cref="IQuickSetBaseInterface"/>.</param>
        /// <param name="args">The args<see cref="object[]"/>.</param>
        /// <returns>The new object<see cref="IQuickSetBaseInterface"/>that was created.</returns>
        public override IQuickSetBaseInterface CreateInstance(IQuickSetBaseInterface type, params object[] args)
        {
            return new ZoomWindow_Settings();
        }
        /// <summary>
        /// Be able to provide a GUID for the object.
        /// </summary>
        /// <returns>The <see cref="GUID_ID.MyGuid"/>.</returns>
        public override GUID_ID.MyGuid GUIDForClass()
        {
            return GUID_ID.Guid_ZoomWindowSettings;
        }

        /// <summary>
        /// Defines a static code constructor for setting  ZoomWindow_Settings into the loadable factory system.
        /// </summary>
        static ZoomWindow_Settings()
        {
            // Unlike the stimulator settings, the registered instance is fully filled with
            // settings.
            Factory.Register(new ZoomWindow_Settings());
            DebugAssertError.LogEvent(EventE.Configuration, IssueLevelE.Inform, "ZoomWindow Settings installed into Factory");
        }

        /// <summary>
        /// An enum of the types of lines drawn.
        /// </summary>
        private enum ChartLineTypeE
        {   
            Line,
            Point,
        }

        /// <summary>
        /// Create a local enum of type mChartLineTypeE.
        /// </summary>
        private DataMType<ChartLineTypeE> mChartLineTypeE;

        /// <summary>
        /// Whether the line points are drawn.
        /// </summary>
        private DataMType<bool> mLinePoints_Enabled;

        /// <summary>
        /// Used for class factory loading, by setting all settings objects.
        /// </summary>
        protected ZoomWindow_Settings() : base(ClassFunctionIDs.COLnotMySelf)
        {
            // This DataMType constructor takes mSettingsList and a key, and the field keeps the
            // reference.
            mLinePoints_Enabled = new DataMType<bool>(false, mSettingsList, QS_ZoomWindowKey.ZoomWindow_PointsOn);
            mChartLineTypeE = new DataMType<ChartLineTypeE>(ChartLineTypeE.Line, mSettingsList, QS_ZoomWindowKey.ZoomWindow_LineType);
        }

    }

    /// <summary>
    /// Holds the quick set settings for the XY window.
    /// </summary>
    public class XYWindow_Settings : QuickSetBaseClass<QuickSetCode<QS_XYWindowKey>, QS_XYWindowKey>, LoadMyConstructor
    {
        /// <summary>
        /// Be a class factory for a XYWindow_Settings object.
        /// </summary>
        /// <returns>a Load flag</returns>
        public static bool Load()
        {
            return true;
        }

        /// <summary>
        /// Create an object of type IQuickSetBaseInterface.
        /// </summary>
        /// <param name="type">The type<see cref="IQuickSetBaseInterface"/>.</param>
        /// <param name="args">The args<see cref="object[]"/>.</param>
        /// <returns>The new object<see cref="IQuickSetBaseInterface"/>that was created.</returns>
        public override IQuickSetBaseInterface CreateInstance(IQuickSetBaseInterface type, params object[] args)
        {
            return new XYWindow_Settings();
        }

        /// <summary>
        /// Be able to provide a GUID for the object.
        /// </summary>
        /// <returns>The <see cref="GUID_ID.MyGuid"/>.</returns>
        public override GUID_ID.MyGuid GUIDForClass()
        {
            return GUID_ID.Guid_XYWindowSettings;
        }

        /// <summary>
        /// Defines a static code constructor for setting  XYWindow_Settings into the loadable factory system.
        /// </summary>
        static XYWindow_Settings()
        {
            Factory.Register(new XYWindow_Settings());
            DebugAssertError.LogEvent(EventE.Configuration, IssueLevelE.Inform, "XY window installed into Factory");
        }

        /// <summary>
        /// An enum of the types of lines drawn.
        /// </summary>
        public enum ChartLineTypeE
        {
            /// <summary>
            /// Line
            /// </summary>
            Line,
            /// <summary>
            /// Point
            /// </summary>
            Point,
            /// <summary>
            /// Spline
            /// </summary>
            Spline,
            /// <summary>
            /// Step Line
            /// </summary>
            StepLine,
        }

        /// <summary>
        /// Create a local enum of type mChartLineTypeE.
        /// </summary>
        private DataMType<ChartLineTypeE> mChartLineTypeE;

        /// <summary>
        /// Whether the line points are drawn.
        /// </summary>
        private DataMType<bool> mLinePoints_Enabled;

        /// <summary>
        /// Used for class factory loading, by setting all settings objects.
        /// </summary>
        protected XYWindow_Settings() : base(ClassFunctionIDs.COLnotMySelf)
        {
            // Uses QS_XYWindowKey values that share their names with the zoom window keys.
            mLinePoints_Enabled = new DataMType<bool>(false, mSettingsList, QS_XYWindowKey.ZoomWindow_PointsOn);
            mChartLineTypeE = new DataMType<ChartLineTypeE>(ChartLineTypeE.Line, mSettingsList, QS_XYWindowKey.ZoomWindow_LineType);
        }
    }
}
