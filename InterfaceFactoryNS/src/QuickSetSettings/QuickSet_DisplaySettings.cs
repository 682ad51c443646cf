/*
 * Keeps a keyed list of IDataMType settings for each object and sends get, set, save and load
 * requests through it. QuickSetObjectClass owns the list and writes or reads it between GUID
 * markers. QuickSetBaseClass turns a command code into a key lookup: the first setting whose key
 * matches the command's Int16 value reads into, or writes from, the code object.
 * QuickSet_DisplaySettings registers an empty prototype with the factory from its static
 * constructor, and CreateInstance builds the populated instance that Settings returns. The static
 * Helper properties read and write single values through that instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static InterfaceFactoryNS.ApplicationGlobals;
using RalvivoCommon;
using static InterfaceFactoryNS.CommonTypes.DataTimes;
using InterfaceFactoryNS.HardWare;

namespace InterfaceFactoryNS.QuickSetSettings
{
    /// <summary>
    /// Structures for storing named commands that are expected to be processed within an instrument class.
    /// </summary>
    public abstract class QuickSetObjectClass : FileManagementBase,IQuickSetBaseInterface
    {


        /// <summary>
        /// Every lookup, reset and file pass walks this list in order and matches entries with
        /// DataKeyMatch, so if two entries share a key only the first one is ever reached.
        /// </summary>
        protected List<IDataMType> mSettingsList;

        /// <summary>
        /// Every derived class here passes this value, and it goes into the object GUID written to
        /// and checked against the file.
        /// </summary>
        public const int ObjectValueNotUsed = -99;

        /// <summary>
        /// allows object to break up service into multiple objects
        /// </summary>
       protected readonly int mObjectValue = ObjectValueNotUsed;

        /// <summary>
        /// Runs before any derived constructor body, so the list already exists when a derived
        /// class adds its settings.
        /// </summary>
        protected QuickSetObjectClass(int objectValue):base()
        {
            
            mObjectValue = objectValue;
            mSettingsList = new List<IDataMType>();
        }

        public abstract IQuickSetBaseInterface CreateInstance(IQuickSetBaseInterface type, params object[] args);
        public abstract List<KeyValuePair<string, string>> GetAllSettingsForDebugging();


        public int GetObjectProperty_ForClass()
        {
            return mObjectValue;
        }

        /// <summary>
        /// used to save a load state
        /// </summary>
        public List<IDataMType> SettingsList
        {
            get { return mSettingsList; }
        }



        /// <summary>
        /// Calls Reset on each entry; the entries stay in the list.
        /// </summary>
        public void ResetSettings()
        {
            foreach (IDataMType t in mSettingsList)
            {
                t.Reset();
            }
        }


        /// <summary>
        /// Returns false only when reading meets a stored key that no entry in the list matches. On
        /// write, counter ends as the number of entries whose SaveData returned true, and
        /// posLocation holds the result of WriteSpaceSaverInt32, ready for UpdateFileLocation.
        /// </summary>
        protected bool ReadWriteSettings(IFileAccessEQ fileAccess,ref int counter, ref long posLocation)
        {
            if (fileAccess.AreWeWriting)
            {
                // The position is kept so that the caller can pass it to UpdateFileLocation with
                // the final count once the number of saved entries is known.
                posLocation = WriteSpaceSaverInt32();

                foreach (IDataMType t in mSettingsList)
                {
                    if (t.SaveData(fileAccess))
                        counter++;
                }
            }
            else
            {
                // On read, the stored count drives the loop, so entries present in the list but
                // absent from the file keep their current values.
                counter = fileAccess.Read32();
                for (int i = 0; i < counter; i++)
                {
                    // Each stored setting starts with a 16-bit key, which selects the entry that
                    // then loads the rest of its data.
                    short tmp = fileAccess.Read16();
                    bool found = false;
                    //when calling read it is that data is already in the list
                    foreach (IDataMType t in mSettingsList)
                    {
                        // Only the first matching entry loads; the break stops the search so that
                        // one stored item is never consumed twice.
                        if (t.DataKeyMatch(tmp))
                        {
                            t.LoadData(fileAccess);
                            found = true;
                            break;
                       }
                    }
                    if (!found)
                    {
                        DebugAssertError.Assert0EventMessage(EventE.BadArg, IssueLevelE.Error,
                            $"Failed to find key {tmp} for object {GUIDForClass().ToString()}");
                      
                        // Reading stops here, so later stored settings are left unread and the
                        // caller's end-marker check is never reached.
                        return false;
                    }
                }
            }

            return true;

        }


        /// <summary>
        /// Uses one call sequence for both directions: object GUID, start marker, settings block,
        /// count update, end marker. A mismatch at any marker returns false. The object GUID is
        /// built from the class GUID and mObjectValue, so objects that split one service by object
        /// value are told apart in the file.
        /// </summary>
        protected override bool ImportOrExportDataV2(IFileAccessEQ fileAccess)
        {

 
            Guid guid = ObjectFactoryBank.GetGuidId(GUIDForClass().Guid, mObjectValue);
            string tmp = guid.ToString();
            // The same call serves writing and reading, so this comparison fails only when the
            // text coming back differs, which stops the import before any setting is touched.
            fileAccess.DataString(ref tmp);


            if (!tmp.Equals(guid.ToString()))
            {
                return false;
            }

            

            tmp = GUID_ID.Guid_StartOfSettings.Guid.ToString();
            fileAccess.DataString(ref tmp);

            if (!tmp.Equals(GUID_ID.Guid_StartOfSettings.Guid.ToString()))
            {
                return false;
            }

            // Writing fills these in through ReadWriteSettings; reading replaces counter with the
            // stored count, while posLocation is still -1 when it is passed on below.
            long posLocation = -1;
            int counter = 0;

            if (!ReadWriteSettings(fileAccess,ref counter,ref posLocation))
            {
                return false;
            }


            // Takes the position kept from WriteSpaceSaverInt32 and the number of settings that
            // were processed.
            fileAccess.UpdateFileLocation(posLocation,counter);


            //this is the end part
            tmp = GUID_ID.Guid_EndOfSettings.Guid.ToString();
            fileAccess.DataString(ref tmp);

            // The end marker has to match too, so a settings block that stops short of it makes
            // the whole call return false.
            return tmp.Equals(GUID_ID.Guid_EndOfSettings.Guid.ToString());


        }
    }

    /// <summary>
    /// Adds key-based get and set to the settings list for one pair of code type and key type.
    /// QS_Class is expected to derive from QuickSetCode&lt;KEY&gt; and to have a (KEY, object,
    /// QuickFlags) constructor, and KEY is expected to be an enum, as the Activator and
    /// Enum.GetValues calls below require.
    /// </summary>
    public abstract class QuickSetBaseClass<QS_Class, KEY> : QuickSetObjectClass
    {

        /// <details>
        /// make sure all derived object of the base calles this function 
        /// to avoid duplicate code issues for related items. with override call base.FindParameters first
        /// make sure to call ignoringFailure somewhere to avoid the the asserts about failing to convert which can be 
        ///  a real bad issue some calls are used to find related items
        /// </details>
        protected virtual QS_Class FindParameters(QS_Class quickSetCode, QuickSetModeE mode, bool ignoringFailure = false)
        {
            // If the argument is not a QuickSetCode<KEY>, no entry is searched and the call falls
            // through to the warning and the null result.
            QuickSetCode<KEY> t = quickSetCode as QuickSetCode<KEY>;
            if (t != null)
            {


                foreach (var t2 in mSettingsList)
                {
                    // Convert.ToInt16 turns the enum key into its underlying number. A key whose
                    // value does not fit in Int16 throws OverflowException.
                    if (t2.DataKeyMatch(Convert.ToInt16(t.Command)))
                    {
                        // PerformAction either writes the code's value into the entry or reads the
                        // entry into the code, depending on mode. The same object that was passed
                        // in is then returned.
                        t2.PerformAction(mode, quickSetCode);
                        return quickSetCode;

                    }
                }
            }


            // Callers that probe keys which may have no entry, such as the state and debugging
            // walks, pass true so that they do not fill the log with warnings.
            if (!ignoringFailure)
            {
                DebugAssertError.Assert0EventMessage(EventE.Assert, IssueLevelE.Warning,
                    "HardWareChannelBase::FindParameters tried to set/get a unknown type:" + (t != null
                        ? t.Command.ToString()
                        : "NULL"));
            }

            // Gives null when no entry matches, because QS_Class is a reference type here.
            return default(QS_Class);


        }
        /// <summary>
        /// Exposes ignoringFailure, unlike the hiding overloads in the derived classes, which
        /// always warn.
        /// </summary>
        public void SetParameters(QS_Class quickSetCode, bool ignoringFailure = false)
        {
            FindParameters(quickSetCode, QuickSetModeE.SetE, ignoringFailure);
        }

        
        protected QuickSetBaseClass(int objectValue) : base(objectValue)
        {
        }

        public void SetParameters(KEY command, object item, QuickFlags flag = QuickFlags.kQuickNotSetOptionFlag)
        {
            // The order must match the QS_Class constructor's (KEY, object, QuickFlags)
            // parameters; Activator.CreateInstance throws MissingMethodException if no public
            // constructor fits.
            object[] args =
            {
                command, item, flag
            };

            //hopefull this will call the correct one.
            var t = (QS_Class) Activator.CreateInstance(typeof(QS_Class), args);

            FindParameters(t, QuickSetModeE.SetE);
        }


        /// <summary>
        /// Fills the given code object in place and returns it, or returns null if its key has no
        /// entry.
        /// </summary>
        public virtual QS_Class GetParameters(QS_Class quickSetCode)
        {
            return FindParameters(quickSetCode, QuickSetModeE.ReadE);
        }

        /// <summary>
        /// Builds a fresh code with a null value, so the result holds only what the matching entry
        /// reads into it.
        /// </summary>
        public virtual QS_Class GetParameters(KEY command, bool ignoringFailure = false)
        {
            object[] parms =
            {
                command,null,QuickFlags.kQuickNotSetOptionFlag
            };
            QS_Class t = (QS_Class)Activator.CreateInstance(typeof(QS_Class), parms);
            return FindParameters(t, QuickSetModeE.ReadE,ignoringFailure);
        }


        /// <summary>
        /// Accepts the untyped result of GetCurrentState. Any other list type is reported and
        /// ignored.
        /// </summary>
        public void PlayBackState(object list)
        {
            List<QS_Class> qList = list as List<QS_Class>;
            if (qList == null)
            {
                DebugAssertError.Assert0("PlayBackState, could not convert object: " + list.GetType().ToString());
                return;
            }

            PlayBackState(qList);
        }

        /// <summary>
        /// Applies each saved code as a set with ignoringFailure true, so codes whose key has no
        /// entry are skipped quietly. A null or empty list does nothing.
        /// </summary>
        public void PlayBackState(List<QS_Class> qList)
        {
            if (qList == null || qList.Count() <= 0)
            {
                return;
            }

            foreach (var qs in qList)
            {
                SetParameters(qs,true);
            }
        }

        /// <summary>
        /// The property must exist on the runtime type; GetProperty returns null otherwise and the
        /// GetValue call throws NullReferenceException.
        /// </summary>
        public static object GetPropValue(object src, string propertyName)
        {

            return src.GetType().GetProperty(propertyName).GetValue(src, null);
        }



        private void SetProperty(object src, string propertyName, object newValue)
        {
            src.GetType().InvokeMember(propertyName, System.Reflection.BindingFlags.SetProperty, null, src, new object[] { newValue });
        }


        /// <summary>
        /// don't use this for object that would crash the session as this object is for runtime debugging - only
        /// Helper objects are not returned with this function
        /// </summary>
        /// <returns>returns all settings from the object for debugging</returns>
        public override List<KeyValuePair<string, string>> GetAllSettingsForDebugging()
        {
            // Produces one (key name, value text) pair for each enum key that has an entry and can
            // be rendered. Keys without an entry return null and are skipped.
            List<KeyValuePair<string, string>> dstStateList = new List<KeyValuePair<string, string>>();
             // Enum.GetValues throws ArgumentException unless KEY is an enum, so this method needs
             // an enum key type.
             foreach (var q in (KEY[]) Enum.GetValues(typeof(KEY)))
             {
                QS_Class get = this.GetParameters(q, true);

                if (get != null)
                {
                    try
                    {
                        object propValue = GetPropValue(get, "Value");

                        // Wrapper values are unwrapped by trying CurrentValue first and then
                        // Value. A string or TimeSpan is not primitive, so it goes through both
                        // lookups: each failed lookup logs a warning, and the original value is
                        // kept.
                        if (propValue !=null && !propValue.GetType().IsPrimitive && !propValue.GetType().IsEnum)
                        {
                            bool found = false;

                            try
                            {
                                object ds = GetPropValue(propValue, "CurrentValue");

                                if (ds != null)
                                {
                                    propValue = ds;
                                    found = true;
                                }
                            }
                            catch (Exception e)
                            {
                                DebugAssertError.AssertException(IssueLevelE.Warning, e);
                            }
                            if (!found)
                            {
                                try
                                {
                                    object ds = GetPropValue(propValue, "Value");

                                    if (ds != null)
                                    {
                                        propValue = ds;
                                    }
                                }
                                catch (Exception e)
                                {
                                    DebugAssertError.AssertException(IssueLevelE.Warning, e);
                                }
                            }

                        }
                        // A null value makes ToString throw here; the outer catch logs a warning
                        // and the key is left out of the result.
                        dstStateList.Add(new KeyValuePair<string, string>(q.ToString(), propValue.ToString()));
                    }
                    catch (Exception e)
                    {
                         DebugAssertError.AssertException(IssueLevelE.Warning,e);
                    }
                }
            }

            
            return dstStateList;
        }
        
        /// <value>to make sure the clone is returned for each property</value>
        public List<QS_Class> GetCurrentState()
        {

            // Returns one code for each enum key that has an entry, in enum order. It has the
            // shape that PlayBackState accepts, so the state can be captured here and replayed
            // later.
            List<QS_Class> dstStateList = new List<QS_Class>();

            
             foreach (var q in (KEY[]) Enum.GetValues(typeof(KEY)))
             {
                QS_Class get = this.GetParameters(q, true);

                if (get != null) //will be null for command structures used for empty calls.
                {

                    object var = GetPropValue(get, "Value");
                    // Null, primitive and enum values are kept as they are; only reference values
                    // are candidates for cloning.
                    if (var == null || var.GetType().IsPrimitive || var is Enum)
                    {
                        //skip it.
                    }
                    else if (var !=null)
                    {
                        ICloneable str = var as ICloneable;
                        if (null != str)
                        {
                            object newObject = str.Clone();
                            if (newObject != null)
                            {
                                // The value read into the code is swapped for its Clone(), so
                                // later changes to a returned entry's Value do not reach the
                                // object that the read handed back. Values that are not ICloneable
                                // stay as they are.
                                SetProperty(get, "Value", newObject);
                            }
                            else
                            {
                                DebugAssertError.Assert0("GetCurrentState, could not clone: " + str.GetType().ToString());
                            }
                        }
                    }
                    // Every non-null code is added, whether or not its value was cloned.
                    dstStateList.Add(get);
                }
            }
            return dstStateList;
        }


        /// <summary>
        /// When both arguments are non-null, returns true if foundObject has the same runtime type
        /// as the code's Value, or if it is any constructed DataMType&lt;T&gt;. Otherwise it raises
        /// the assert and returns false.
        /// </summary>
        public bool TypeCheck(QuickSetCode<KEY> quickSetCode, object foundObject)
        {
            if (foundObject != null && quickSetCode != null)
            {
                bool typeMatch = foundObject.GetType() == quickSetCode.Value.GetType();
                if (!typeMatch)
                {
                    // Comparing generic type definitions accepts DataMType<bool>,
                    // DataMType<ColorListE> and any other T.
                    typeMatch = foundObject.GetType().IsGenericType && foundObject.GetType().GetGenericTypeDefinition() == typeof(DataMType<>) ;
                }
                if (typeMatch)
                    return true;
            }

           
            DebugAssertError.Assert(foundObject.GetType() == quickSetCode.Value.GetType(), "Assert()");
            return false;
        }
    }




    /// <summary>
    /// Its (key, value, flags) constructor is the one that the base class's Activator-based
    /// SetParameters and GetParameters calls reach.
    /// </summary>
    public class QuickSetDisplaySettingsCode:  QuickSetCode<QuickSetDisplaySettingsKey>
    {
        public QuickSetDisplaySettingsCode(QuickSetDisplaySettingsKey command, object value = null, QuickFlags flags = QuickFlags.kQuickNotSetOptionFlag): base(command, value, flags)
        {
        }

    }



    /// <summary>
    /// Structures for storing named commands that are expected to be processed within an instrument class.
    /// </summary>
    public class QuickSet_DisplaySettings : QuickSetBaseClass<QuickSetDisplaySettingsCode, QuickSetDisplaySettingsKey>, IDisplaySettings, LoadMyConstructor
    {
        /// <summary>
        /// Has no body; calling it touches the class, which makes the runtime run the static
        /// constructor below first and so registers the prototype.
        /// </summary>
        public static void Load() {}
        public override GUID_ID.MyGuid GUIDForClass()
        {
            return GUID_ID.Guid_DisplaySettings;
        }

        /// <summary>
        /// The registered prototype is built with setupObjects false, so it has an empty list;
        /// populated instances come from CreateInstance.
        /// </summary>
        static QuickSet_DisplaySettings()
        {
            Factory.Register(new QuickSet_DisplaySettings(false));
            DebugAssertError.LogEvent(EventE.FactoryCall, IssueLevelE.Message, "QuickSet_DisplaySettings installed into Factory");
        }

        /// <summary>
        /// Each access asks ObjectFactoryBank for the instance with the display GUID and
        /// ObjectValueNotUsed; the static helpers below all go through it.
        /// </summary>
        public static QuickSet_DisplaySettings Settings =>
            ObjectFactoryBank.CreateInstance(GUID_ID.Guid_DisplaySettings, ObjectValueNotUsed) as QuickSet_DisplaySettings;

        /// <summary>
        /// Seventeen entries with their defaults. Loading from file matches by key, so a stored key
        /// missing from this list makes the import fail, while a new entry absent from an older
        /// file keeps its default.
        /// </summary>
        protected QuickSet_DisplaySettings(bool setupObjects):base(ObjectValueNotUsed)
        {
            if(!setupObjects)
                return;

            mSettingsList.Add(new DataMType<TimeFormat>(TimeFormat.FromStartOfBlockE, QuickSetDisplaySettingsKey.Time_Format));
            mSettingsList.Add(new DataMType<ColorListE>(ColorListE.LightBlue, QuickSetDisplaySettingsKey.Graticule_Color));

            mSettingsList.Add(new DataMType<bool>(false,QuickSetDisplaySettingsKey.Time_AlwaysSeconds));
            mSettingsList.Add(new DataMType<bool>(true,QuickSetDisplaySettingsKey.Time_DisplayDate));
            mSettingsList.Add(new DataMType<bool>(false, QuickSetDisplaySettingsKey.Time_DisplayDateUTCE));
            
            mSettingsList.Add(new DataMType<bool>(true,QuickSetDisplaySettingsKey.Graticule_Show));
            mSettingsList.Add(new DataMType<bool>(true, QuickSetDisplaySettingsKey.Graticule_LineGraticule));
            mSettingsList.Add(new DataMType<bool>(true, QuickSetDisplaySettingsKey.General_LinesBetweenBlocks));
            mSettingsList.Add(new DataMType<bool>(true, QuickSetDisplaySettingsKey.General_ShowComments));
            mSettingsList.Add(new DataMType<bool>(true, QuickSetDisplaySettingsKey.General_ShowComments_Line));
            mSettingsList.Add(new DataMType<bool>(true, QuickSetDisplaySettingsKey.General_ShowComments_Labels));


            mSettingsList.Add(new DataMType<ChartSampleE>(ChartSampleE.ScopeMode, QuickSetDisplaySettingsKey.Sampling_ChartScrollMode));

            mSettingsList.Add(new DataMType<bool>(true, QuickSetDisplaySettingsKey.WaveformCursorLine_Enable));
            mSettingsList.Add(new DataMType<ColorListE>(ColorListE.Black, QuickSetDisplaySettingsKey.WaveformCursorLine_Color));
            mSettingsList.Add(new DataMType<MyChartDashStyle>(MyChartDashStyle.Dot, QuickSetDisplaySettingsKey.WaveformCursorLine_Style));

            mSettingsList.Add(new DataMType<ColorListE>(ColorListE.DarkOrange, QuickSetDisplaySettingsKey.Overlay_Line_Color));
            mSettingsList.Add(new DataMType<MyChartDashStyle>(MyChartDashStyle.Solid, QuickSetDisplaySettingsKey.Overlay_Line_Style));

        }

        /// <summary>
        /// Ignores type and args and always returns a fully populated object.
        /// </summary>
        public override IQuickSetBaseInterface CreateInstance(IQuickSetBaseInterface type, params object[] args)
        {
           return new QuickSet_DisplaySettings(true);
        }


        /// <summary>
        /// Hides the base overload and drops ignoringFailure, so an unknown key always logs a
        /// warning.
        /// </summary>
        public new void SetParameters(QuickSetDisplaySettingsCode quickSetCode)
        {
            FindParameters(quickSetCode, QuickSetModeE.SetE);
        }

        /// <summary>
        /// Builds the code directly rather than through Activator. It returns null, and logs a
        /// warning, for a key that has no entry.
        /// </summary>
        public new QuickSetDisplaySettingsCode GetParameters(QuickSetDisplaySettingsKey command)
        {
            //behavior
            QuickSetDisplaySettingsCode var = new QuickSetDisplaySettingsCode(command, null, QuickFlags.kQuickNotSetOptionFlag);
 
            return FindParameters(var, QuickSetModeE.ReadE);

        } 

        /// <summary>
        /// Helper_ShowComments and the two helpers after it read and write one boolean entry
        /// through Settings. The getter casts the returned code object to bool.
        /// </summary>
        public  static  bool Helper_ShowComments {
            get => (bool)Settings.GetParameters(QuickSetDisplaySettingsKey.General_ShowComments);
            set => Settings.SetParameters(QuickSetDisplaySettingsKey.General_ShowComments, value);
        }
        public static bool Helper_ShowComments_Line  {
            get => (bool)Settings.GetParameters(QuickSetDisplaySettingsKey.General_ShowComments_Line);
            set => Settings.SetParameters(QuickSetDisplaySettingsKey.General_ShowComments_Line, value);
        }
        public static bool Helper_ShowComments_Labels {
            get => (bool)Settings.GetParameters(QuickSetDisplaySettingsKey.General_ShowComments_Labels);
            set => Settings.SetParameters(QuickSetDisplaySettingsKey.General_ShowComments_Labels, value);
        }


        /// <summary>
        /// The two color helpers read through GetENUM and a cast to ColorListE. The setters pass
        /// the enum value, which the entry's PerformAction receives as the code's value.
        /// </summary>
        public static ColorListE Helper_WaveformCursorLine_Color
        {
            get => (ColorListE) Settings.GetParameters(QuickSetDisplaySettingsKey.WaveformCursorLine_Color).GetENUM();
            set => Settings.SetParameters(QuickSetDisplaySettingsKey.WaveformCursorLine_Color, value);
        }

        public static ColorListE Helper_Graticule_Color
        {
            get => (ColorListE) Settings.GetParameters(QuickSetDisplaySettingsKey.Graticule_Color).GetENUM();
            set => Settings.SetParameters(QuickSetDisplaySettingsKey.Graticule_Color, value);
        }
    }
}
