/*
 * Defines shared value types and settings objects for records, channels, selections, comments and
 * measurement units. CommentsSettingsList keeps comments in a list, filters them by record and by
 * channel bit, and streams them through the FileManagementBase binary and text hooks. SelectionV2C
 * marks channels of one record in a bit mask, together with start and end times, and enumerates
 * them as RecordVChannelIndex values in ascending channel order. HardWareUnits turns raw readings
 * into units through a linear scale and offset built from calibration points. VirtualUnits
 * multiplies its own range by that of an optional BaseUnits object. RecordIndex and
 * VirtualChannelIndex wrap plain integers and use negative values as markers that Valid() rejects.
 */
namespace InterfaceFactoryNS.CommonTypes
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using RalvivoCommon;
    using InterfaceFactoryNS.HardWare;
    using InterfaceFactoryNS.Interfaces;
    using InterfaceFactoryNS.QuickSetSettings;

    /// <summary>
    /// Holds the comments in insertion order. The indexes that GetCommentIndex and RemoveComment
    /// take are positions in that list, so removing one comment shifts the position of every later
    /// comment down by one.
    /// </summary>
    public class CommentsSettingsList : HardWare.FileManagementBase, CommentsSettingsListI
    {
        public override GUID_ID.MyGuid GUIDForClass()
        {
            return GUID_ID.Guid_Block_CommentsSettingsList;
        }

        public CommentsSettingsList()
        {

            // The list starts empty rather than null, so Add, Count and foreach work on a freshly
            // built object before any import.
            CommentSettings = new List<CommentsSettings>();
        }

        public List<CommentsSettings> CommentSettings { get; set; }

        /// <summary>
        /// Appends without checking for duplicates. The same object added twice is stored, counted
        /// and exported twice.
        /// </summary>
        public void AddComment(CommentsSettings cs)
        {
            CommentSettings.Add(cs);
        }

        /// <summary>
        /// One method serves both directions. The count goes first as a 16-bit value, followed by
        /// each comment's own versioned block, and file.AreWeWriting decides whether the entries
        /// are sent or read back.
        /// </summary>
        protected override bool ImportOrExportDataV2(IFileAccessEQ file)
        {
            // The count is cast to short before Data16, so the stored count is 16 bits wide. On
            // read, the read loop below runs num times, so it relies on Data16 filling this same
            // ref variable with the count from the file.
            short num = (short)CommentSettings.Count<CommentsSettings>();
            file.Data16(ref num);

            bool ok = true;
            if (file.AreWeWriting)
            {
                foreach (CommentsSettings c in CommentSettings)
                {
                    // Because && short-circuits, once one comment fails to write the remaining
                    // comments are never passed to the file, and false is returned.
                    ok = ok && c.ImportOrExportDataWithVersion(file);
                }
            }
            else
            {
                for (int i = 0; i < num; ++i)
                {
                    // Each entry is read into a new object, so nothing read here is merged into an
                    // existing comment.
                    CommentsSettings cs = new CommentsSettings(); // file stuffed anyway so create new

                    ok = ok && cs.ImportOrExportDataWithVersion(file);
                    // Reading stops at the first entry that fails. That entry is not added,
                    // entries read before it stay in the list, and false is returned.
                    if (!ok)
                    {
                        break;
                    }

                    CommentSettings.Add(cs); 
                }
            }
            return ok;
        }

        /// <summary>
        /// Only the writing direction does anything: a "Comments" heading, then each chosen
        /// comment. When the file is being read, nothing happens and true is returned.
        /// </summary>
        protected override bool ImportOrExportTextV2(ITxtAccessEQ file)
        {
            bool ok = true;

            // ExportTextSettings acts as a record filter. A negative value exports every comment,
            // while a value of 3, for example, exports only comments whose RecordIndex is 3.
            RecordIndex findRecord = file.ExportTextSettings;
            if (file.AreWeWriting)
            {
                file.NewLine();
                file.TxtComment("Comments");
                file.NewLine();

                foreach (CommentsSettings c in CommentSettings)
                {
                    if (findRecord.Value >= 0 && findRecord.Value != c.RecordIndex.Value)
                    {
                        continue;
                    }

                    // Export_Text still runs for comments after an earlier failure, but the &&
                    // below then skips ImportOrExportTextWithVersion for that comment and every
                    // later one.
                    c.Export_Text(file);

                    file.NewLine();

                    ok = ok && c.ImportOrExportTextWithVersion(file);
                }
            }

            return ok;
        }

        /// <summary>
        /// Get the comments for this record and channel.
        /// </summary>
        /// <param name="rChan"></param>
        /// <returns>Number of comments for this record and channel</returns>
        public int NumberOfCommentsForChannelRecord(RecordVChannelIndex rChan)
        {
            // A comment counts only when its record equals rChan.Record and its Channels mask has
            // the bit for rChan.Channel set. A comment whose mask covers channels 0 and 2 counts
            // once in a query for channel 2 and not at all in a query for channel 1.
            int count = 0;
            foreach (var c in CommentSettings)
            {
                if ( c.RecordIndex.Value == rChan.Record.Value )
                {
                    if ( c.Channels.GetBit(rChan.Channel.Value))
                    {
                        ++count;
                        continue;
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// Out-of-range positions raise the debug assertion and return null, so callers must handle
        /// a null result.
        /// </summary>
        public CommentsSettings GetCommentIndex(int index)
        {
            if (index < 0 || index >=  CommentSettings.Count )
            {
                DebugAssertError.Assert0("Assert0()");
                return null;
            }
            return CommentSettings[index];
        }

        /// <summary>
        /// An out-of-range position raises the debug assertion and leaves the list unchanged.
        /// </summary>
        public void RemoveComment(int removeIndex)
        {
            if (removeIndex < 0 || removeIndex >= CommentSettings.Count)
            {
                DebugAssertError.Assert0("Assert0()");
                return;
            }
            CommentSettings.RemoveAt(removeIndex);
        }

        /// <summary>
        /// Copy comments for the inputted channel and record
        /// </summary>
        /// <param name="rChan"></param>
        /// <returns></returns>
      
        public IEnumerable<CommentsSettingsI> GetComments(RecordVChannelIndex rChan)
        {
            // Uses the same record and channel-bit test as NumberOfCommentsForChannelRecord, but
            // lazily: nothing runs until the result is enumerated. It yields the stored objects
            // themselves, so changes made through them change the list's comments. Adding or
            // removing comments during that enumeration makes the List enumerator throw.
            foreach (var c in CommentSettings)
            {
                if (c.RecordIndex.Value == rChan.Record.Value)
                {
                    if (c.Channels.GetBit(rChan.Channel.Value))
                    {
                        yield return c;
                    }
                }
            }
        }

        /// <summary>
        /// A lazy pass over every comment in list order, yielding the stored instances typed as
        /// CommentsSettingsI.
        /// </summary>
        public IEnumerable<CommentsSettingsI> GetAllComments()
        {
            foreach (var c in CommentSettings)
            {
                yield return c;
            }
         }

    }

    /// <summary>
    /// Pairs a DateTime with a TimeFormat choice and a utc flag given at construction. The flag is
    /// kept in the private UTC_On field.
    /// </summary>
    public class DataTimes
    {
        private bool UTC_On;
        public DataTimes(TimeFormat format, DateTime time, bool utc)
        {
            this.MyDataTime = time;
            MyTimeFormat = format;
            UTC_On = utc;
        }

        public DateTime MyDataTime { get; set; }

        /// <summary>
        /// return actual time in utc
        /// </summary>
        public static DateTime GetUTcTimeNow
        {
            get
            {
                return DateTime.UtcNow;
            }
        }

        public TimeFormat MyTimeFormat { get; set; }

        /// <summary>
        /// Ignores MyDataTime and reads the UTC clock on every access, so two reads can differ.
        /// </summary>
        public DateTime currentValue { get { return DataTimes.GetUTcTimeNow; } }

        public static DateTime GetMin { get { return DateTime.MinValue; } }

        public enum TimeFormat
        {
            FromStartOfBlockE,
            TimeOfDayE
        }
    }

    /// <summary>
    /// This SelectionV2C holds the selected times on ONE record only
    /// </summary>
    public class SelectionV2C : IEnumerable<RecordVChannelIndex>
    {
        private const double RESET = double.NaN;

        public TimeIndex SelectionStart { get; set; }

        public TimeIndex SelectionEnd { get; set; }

        public RecordIndex Record { get; private set; }

        /// <summary>
        /// Reset sets this to StringFormats.NumberOfDecimalPlaces. CloneSelection does not copy it,
        /// so clones keep that default.
        /// </summary>
        public int DecimalPlace { get; set; }

        /// <summary>
        /// The first channel selected, maybe implemented better!
        /// </summary>
        public VirtualChannelIndex VChannelFirstSelected { get; private set; }

        /// <summary>
        /// The first channel selected, maybe implemented better!
        /// </summary>
        public RecordVChannelIndex RecordVChannelIndexSelected
        {
            get
            {
                // Pairs the current Record with the first selected channel. After Reset, both
                // parts hold their unset markers, -10 and -1.
                return new RecordVChannelIndex(Record, VChannelFirstSelected, 0);
            }
        }

        /// <summary>
        /// Max number of channels selected is 64, who needs that.
        /// </summary>
        public BitsClass ChannelSelected { get; private set; }

        public RecordVChannelIndex GetRecordChannelIndex
        {
            get
            {
                // Gives the same value as RecordVChannelIndexSelected, built anew on each read.
                return new RecordVChannelIndex(Record, VChannelFirstSelected, 0);
            }
        }

        /// <summary>
        /// Clear out all settings
        /// </summary>
        public void Reset()
        {
            this.SelectionStart.Reset();
            this.SelectionEnd.Reset();


            // Zeroing the mask clears every channel, so HasSelection becomes false.
            // ChannelSelected must already exist here, which is why the constructor creates it
            // before calling Reset.
            this.ChannelSelected.Value = 0;
            // Putting UnSetChannel back is what lets the next AddSelection adopt its channel as
            // the first one.
            this.VChannelFirstSelected = VirtualChannelIndex.UnSetChannel;
            DecimalPlace = StringFormats.NumberOfDecimalPlaces;
            this.Record = RecordIndex.UnSetRecord;
        }

        /// <summary>
        /// Builds a fresh selection through the parameterless constructor, then copies times,
        /// record, first channel and mask into it.
        /// </summary>
        public SelectionV2C MyClone()
        {
            SelectionV2C selection = new SelectionV2C();
            SelectionV2C.CloneSelection(this, selection);
            return selection;
        }

        /// <summary>
        /// index counts only selected channels, not channel numbers. With bits 1 and 4 set, index 1
        /// makes channel 4 the first. A negative index, or one past the number of selected
        /// channels, returns false and leaves the first channel unchanged.
        /// </summary>
        public bool SetFirstChannel(int index)
        {
            //find correct index
            RecordVChannelIndex ch = GetRecordChannel(index);

            if (ch == null)
            {
                return false;
            }

            //set first index
            this.VChannelFirstSelected = ch.Channel;
            return true;
        }

        public bool HasSelection
        {
            get
            {
                // Looks only at the mask. VChannelFirstSelected and the times play no part.
                return ChannelSelected.Value != 0;
            }
        }

        public int Count
        {
            get
            {
                return ChannelSelected.Count;
            }
        }

        /// <summary>
        /// ActiveBits is set to 8 before Reset, so GetRecordChannel and enumeration scan channels 0
        /// to 7.
        /// </summary>
        public SelectionV2C()
        {
            ChannelSelected = new BitsClass();
            ChannelSelected.ActiveBits = 8;
            Reset();
        }

        /// <summary>
        /// this() first resets the object, and then every field that CloneSelection copies is
        /// overwritten from selection.
        /// </summary>
        public SelectionV2C(SelectionV2C selection)
            : this()
        {
            NewSelection(selection);
        }

        /// <summary>
        /// Wraps the two second values in TimeIndex objects and defers to the constructor below.
        /// </summary>
        public SelectionV2C(RecordVChannelIndex vChan, double startSec, double endSec) : this(vChan, new TimeIndex(startSec), new TimeIndex(endSec))
        {
        }

        /// <summary>
        /// After this() resets the object, AddSelection finds the first channel unset, so it
        /// records vChan.Channel as first as well as setting its bit. Record and the times are then
        /// taken from the arguments.
        /// </summary>
        public SelectionV2C(RecordVChannelIndex vChan, TimeIndex start, TimeIndex end) : this()
        {
            AddSelection(vChan.Channel);
            Record = vChan.Record;
            SelectionStart = start;
            SelectionEnd = end;
        }

        public void NewSelection(SelectionV2C selection)
        {
            SelectionV2C.CloneSelection(selection, this);
        }


        /// <summary>
        /// From Clone this to another selection
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        static  public void CloneSelection(SelectionV2C from, SelectionV2C to)
        {
            to.SelectionStart = from.SelectionStart;
            to.SelectionEnd = from.SelectionEnd;
            to.ChannelSelected.Value = from.ChannelSelected.Value;
            to.VChannelFirstSelected = from.VChannelFirstSelected;
            to.Record = from.Record;
            // The mask object of to is replaced with the object that from's Clone returns, which
            // supersedes the Value copied above. DecimalPlace is left as to had it.
            to.ChannelSelected = (BitsClass)from.ChannelSelected.Clone();
        }

        /// <summary>
        /// Get the selected channel selection at index n
        /// </summary>
        /// <returns> << selection >> null if index invalid</returns>
        public RecordVChannelIndex GetRecordChannel(int index)
        {
            // Walks bits 0 to ActiveBits-1 and counts only the set ones. With bits 0, 2 and 5 set,
            // index 0 gives channel 0, index 2 gives channel 5, and index 3 gives null.
            int myIndex = 0;
            RecordVChannelIndex newSelection = null;
            for (int i = 0; i < ChannelSelected.ActiveBits; ++i)
            {
                if (ChannelSelected.GetBit(i))
                {
                    if (myIndex == index)
                    {
                        newSelection = new RecordVChannelIndex(Record, new VirtualChannelIndex(i), 0);
                        break;
                    }
                    myIndex++;
                }
            }
            return newSelection;
        }

        /// <summary>
        /// Builds a one-channel selection for the index-th selected channel, with this selection's
        /// record and times. Returns null when index is out of range.
        /// </summary>
        public SelectionV2C CreateNewSelection(int index)
        {
            RecordVChannelIndex channel = GetRecordChannel(index);

            if (channel == null)
            {
                return null;
            }

            return new SelectionV2C(channel, SelectionStart, SelectionEnd);
        }

        public void AddSelection(VirtualChannelIndex channel)
        {
            DebugAssertError.Assert(channel.Valid(), "Assert()");

            // Only the first channel ever added becomes VChannelFirstSelected. Adding 3 and then 1
            // sets bits 1 and 3 and keeps 3 as first, yet enumeration yields 1 before 3.
            if (VChannelFirstSelected == VirtualChannelIndex.UnSetChannel)
            {
                VChannelFirstSelected = new VirtualChannelIndex(channel.Value);
            }
            ChannelSelected.SetBit(channel.Value, true);
        }

        public void AddSelection(SelectionV2C selectionV2C)
        {
            // When nothing has been selected yet, the whole other selection is copied in,
            // including its record and times. Otherwise only its channel bits are merged, and this
            // selection keeps its own record, times and first channel; the other selection's
            // record is not compared.
            if (VChannelFirstSelected == VirtualChannelIndex.UnSetChannel)
            {
                NewSelection(selectionV2C);
            }

            foreach (RecordVChannelIndex rChan in selectionV2C)
            {
                ChannelSelected.SetBit(rChan.Channel.Value, true);
            }
        }

        /// <summary>
        /// Check channel selected and this record
        /// </summary>
        /// <param name="chan"></param>
        /// <returns></returns>
        public bool HasChannelSelected(VirtualChannelIndex chan)
        {
            // A negative channel raises the debug assertion and then returns false, so GetBit
            // never sees a negative position.
            DebugAssertError.Assert(chan.Valid(), "Assert()");

            if (!chan.Valid())
            {
                return false;
            }

            return ChannelSelected.GetBit(chan.Value);
        }

        /// <summary>
        /// Allow for each
        /// </summary>
        /// <returns></returns>
        public IEnumerator<RecordVChannelIndex> GetEnumerator()
        {
            // Yields in ascending channel order, one new RecordVChannelIndex per set bit, each
            // carrying the current Record. Being an iterator, it reads the mask as it goes, so
            // bits changed during enumeration affect the items not yet yielded.
            for (int i = 0; i < ChannelSelected.ActiveBits; ++i)
            {
                if (ChannelSelected.GetBit(i) )
                {
                    yield return new RecordVChannelIndex(Record, new VirtualChannelIndex(i), 0);
                }
            }
        }

        /// <summary>
        /// This non-generic form is required by IEnumerable and forwards to the typed enumerator.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Channel hardware information, 
    /// </summary>
    public class HardWareChannelInfo 
    {
        /// <summary>
        /// Both values are stored in public fields, which callers can still change after
        /// construction.
        /// </summary>
        public HardWareChannelInfo(HardwareClientChannelIndex chan, ECorderSpeed speed)
        {
            MyHardWareChannelIndex = chan;
            MyECorderSpeed = speed;
        }

        /// <summary>
        /// But put here for device information
        /// </summary>
        public HardwareClientChannelIndex MyHardWareChannelIndex;

        /// <summary>
        /// But put here for device information
        /// </summary>
        public ECorderSpeed MyECorderSpeed;
    }

    /// <summary>
    /// Starts error-free, with an empty message and an empty channel list. ErrorMessage has a
    /// private setter, so only the constructor and SetError change it. A caller setting NoErrors
    /// back to true leaves the last message in place.
    /// </summary>
    public class DeviceSamplingState
    {
        public bool NoErrors { get; set; }

        /// <summary>
        /// If no error this is cleared
        /// </summary>
        public string ErrorMessage { get; private set; }

        public List<HardWareChannelInfo> MyHardWareChannelInfo { get; set; }

        /// <summary>
        /// Applies the error-free defaults first, then SetError, so the object starts with NoErrors
        /// false and the given message.
        /// </summary>
        public DeviceSamplingState(string error)
            : this()
        {
            SetError(error);
        }

        public DeviceSamplingState()
        {
            NoErrors = true;
            this.ErrorMessage = "";
            this.MyHardWareChannelInfo = new List<HardWareChannelInfo>();
        }

        /// <summary>
        /// Sets error and adds error string to the error string
        /// </summary>
        /// <param name="errorString"></param>
        public void SetError(string errorString)
        {
            //set the error mesage
            this.ErrorMessage = errorString;
            //set that we have had an error
            NoErrors = false;
        }
    }

   

    /// <summary>
    /// Sent from hardware information, 
    /// </summary>
    public class RecordedInformation
    {
        /// <summary>
        /// Matching front end connected
        /// </summary>
        public string FrontEndConnected { get; set; }

        public GainValue HardWareRecordedGain { get; set; }

        public uint HardWareFilter { get; set; }

        /// <summary>
        /// The time this channel data initialized
        /// </summary>
        public DateTime StartTime { get; set; }

        public IHardwareUnits HardwareUnits { get; set; }       
    }


    /// <summary>
    /// Sent from hardware just like RecordInformation but also has real hardware channel index
    /// </summary>
    public class RecordedInformationFull : RecordedInformation
    {
        /// <summary>
        /// type of data sent FLOAT or Integer
        /// </summary>
        public DataStoreTypeE DataType { get; set; }

        public HardwareClientChannelIndex HardWareChannelIndex { get; set; }
        public ECorderSpeed SamplingSpeed { get; set; }
        public Int64  NumberOfSamples { get; set; }
    }


    /// <summary>
    /// Units for a virtual channel whose range is scaled by an optional BaseUnits range. With a
    /// base present, MaxScale and MinScale act as factors on the base maximum and minimum. Without
    /// one, MaxVScale uses MaxScale directly while MinVScale uses its negation.
    /// </summary>
    public class VirtualUnits : HardWareUnits, IVirtualUnits
    {
        /// <summary>
        /// Goes through the full constructor, so every stored setting, including MaxScale and
        /// MinScale, is copied. BaseUnits is then assigned by the initializer, so the clone refers
        /// to the same base object. String.Copy throws if UnitsName is null.
        /// </summary>
        public VirtualUnits CloneVMe()
        {
            return new VirtualUnits(ConversionOn, DecimalPlaces, String.Copy(UnitsName), UnitType, SetUnitsFor, Point1, Point2, Diff1, Diff2, MaxScale, MinScale) { BaseUnits = BaseUnits };
        }

        /// <summary>
        /// Runs after the base constructor's defaults of 10 and -10 and replaces them with 1.0.
        /// That factor leaves a base range unchanged: a base range of -10 to 10 gives -10 × 1 and
        /// 10 × 1. Without a base, the range reads as -1 to 1.
        /// </summary>
        public VirtualUnits()
        {
            MaxScale = 1.0f;
            MinScale = 1.0f;
        }

        /// <summary>
        /// Puts both factors back to 1.0 without touching conversion, points or names.
        /// </summary>
        public void ResetVirtualMinMax()
        {
            MaxScale = 1.0f;
            MinScale = 1.0f;
        }

        /// <summary>
        /// Gets the Virtual Units, the units on a virtual channel.
        /// 
        /// Note ranges have no units since a chart needs to be rescaled!!!!!!!
        /// </summary>
        public string UnitsVName
        {
            get
            {
                // With conversion off and a base present, the base's name is shown; otherwise this
                // object's own UnitsName is shown. The setter always writes UnitsName, so while
                // conversion is off and a base exists, a newly set name is not visible here.
                if ( !ConversionOn && BaseUnits != null)
                {
                    return BaseUnits.UnitsName;
                }
                
                return UnitsName;
            }
            set
            {
                UnitsName = value;
            }
        }

        public VirtualUnits(bool conversionOn, short decimalPlaces, string name, UnitTypeE unitType, SetUnitsForE setUnitsFor, float point1, float point2, float diff1, float diff2, float maxScale, float minScale) : base( conversionOn,  decimalPlaces,  name,  unitType, setUnitsFor,  point1,  point2,  diff1, diff2,  maxScale,  minScale)     
        {
        }

        public float MaxVScaleWithUnits
        {
            get
            {
                return MaxVScale;
                
            }

        }

        public float MinVScaleWithUnits
        {
            get
            {
                return MinVScale;
            }

        }

        public float MaxVScale
        {
            get
            {
                // Without a base, the range comes from this object's own conversion. With a base,
                // it is the base's converted maximum times this object's converted factor. For
                // example, with conversion off, a base maximum of 10 and a MaxScale of 0.5 give 5.
                if (BaseUnits == null)
                {
                    return GetMaxScaleWithUnits(); 
                }
                else
                {
                    return BaseUnits.MaxScaleWithUnits * GetMaxScaleWithUnits();
                }
            }
            set
            {
                // Undoes the getter step by step: divide by the base maximum, then invert the
                // linear conversion. Setting 5 with a base maximum of 10 and conversion off stores
                // 0.5. A base maximum of 0 produces a float infinity or NaN, not an exception.
                float v = value;
                if (BaseUnits != null)
                {
                    v = value / BaseUnits.MaxScaleWithUnits;
                }

                if (ConversionOn)
                {
                    float scale;
                    float offset;

                    GetScaleAndOffset(out scale, out offset);

                    // This is the inverse of value = stored × scale + offset, so a scale of 0 also
                    // yields infinity or NaN.
                    v = (v - offset) / scale;
                }

                this.mMaxScale.Value = v;
            }
        }

        public float MinVScale
        {
            get
            {
                if (BaseUnits == null)
                {
                    // Without a base, the converted MinScale is negated on the way out, so the
                    // default 1.0 reads as -1. With a base, the factor multiplies the base minimum
                    // directly: a base minimum of -10 and a MinScale of 1.0 give -10.
                    return -GetMinScaleWithUnits();
                }
                else
                {
                    return BaseUnits.MinScaleWithUnits * GetMinScaleWithUnits();
                }
            }
            set
            {
                // Mirrors the getter. The value is divided by the base minimum when there is a
                // base, or negated otherwise, and then the conversion is inverted. Setting -5 with
                // a base minimum of -10 stores 0.5; without a base, setting -1 stores 1.
                float v = value;
                if (BaseUnits != null)
                {
                    v = value / BaseUnits.MinScaleWithUnits;
                }
                else
                {
                    v = -value;
                }

                if (ConversionOn)
                {
                    float scale;
                    float offset;

                    GetScaleAndOffset(out scale, out offset);

                    v = (v - offset) / scale;
                }

                this.mMinScale.Value = v;
            }
        }

        /// <summary>
        /// The override means anything reading MaxScaleWithUnits through HardWareUnits or
        /// IHardwareUnits gets the base-multiplied value. A VirtualUnits used as another object's
        /// BaseUnits therefore passes its full range along.
        /// </summary>
        public override float MaxScaleWithUnits
        {
            get
            {
                return this.MaxVScale;
                 
            }

        }

        /// <summary>
        /// Does the same for the minimum, including the sign handling done in MinVScale.
        /// </summary>
        public override float MinScaleWithUnits
        {
            get
            {
                return this.MinVScale;
            }

        }

        /// <summary>
        /// Adds the virtual range and names to the calibration comparison. This side's UnitsName is
        /// compared with cmp's UnitsVName, and every float test is exact equality.
        /// </summary>
        public bool ComapreUnits(IVirtualUnits cmp)
        {
            return base.ComapreUnits((IUnitsBase)cmp) && this.MaxVScale == cmp.MaxVScale && this.MinVScale == cmp.MinVScale && this.UnitsName.Equals(cmp.UnitsVName);
        }
    }

    /// <summary>
    /// Keeps each setting in a DataSType wrapper created in the constructor. The public properties
    /// read and write the wrapper's Value, and the conversion helpers combine those values into a
    /// scale and an offset.
    /// </summary>
    public class HardWareUnits : HardWare.FileManagementBase, IHardwareUnits
    {
        /// <summary>
        /// Optional parent units. When set and conversion is off, GetScaleAndOffset takes its scale
        /// and offset from here.
        /// </summary>
        protected IHardwareUnits mBaseUnits;

        private const int UnitMaxString = 16;

        /// <summary>
        /// If Convertion is on Point1 and Diff1 etc is used to calculate a different voltage before
        /// the Min max scale factors are used to calculate the units where
        /// 
        /// Volt_Value = (Raw_Value - Point1 )  * (Diff2 - Diff1) / (Point2 - Point1) + Diff1 ;
        /// 
        /// So:
        /// (Diff1,Point1)  and (Diff2,Point2)  are calculated from a ui 1 or 2 point calibration.
        /// 
        /// </summary>
        private readonly DataSType<bool> mConversionOn;

        /// <summary>
        /// The number of decimal places for this unit
        /// </summary>
        private readonly DataSType<short> mDecimalPlaces;

        /// <summary>
        /// Name of this unit
        /// </summary>
        private readonly DataSType<string> mUnitsName;

        /// <summary>
        /// Ui selects point1,point2,diff1,diff2 depending on type
        /// </summary>
        private readonly DataSType<UnitTypeE> mUnitType;

        /// <summary>
        /// Ui selects point1,point2,diff1,diff if all or new not sure this has any use.
        /// </summary>
        private readonly DataSType<SetUnitsForE> mSetUnitsFor;

        /// <summary>
        /// Selected by a calibration point
        /// </summary>
        private readonly DataSType<float> mPoint1;

        /// <summary>
        /// Selected by a calibration point
        /// </summary>
        private readonly DataSType<float> mPoint2;

        /// <summary>
        /// Difference allows for a offset value if only 1 point is entered in ui.
        /// </summary>
        private readonly DataSType<float> mDiff1;

        /// <summary>
        /// Difference allows for a offset value if only 1 point is entered in ui.
        /// </summary>
        private readonly DataSType<float> mDiff2;

        /// <summary>
        /// The maximum range of this voltage channel, this is in Volts or User Units
        /// </summary>
        protected readonly DataSType<float> mMaxScale;

        /// <summary>
        /// Lower counterpart of mMaxScale. VirtualUnits writes it directly in its MinVScale setter.
        /// </summary>
        protected readonly DataSType<float> mMinScale;



        /// <summary>
        /// Not a DataSType field, and set by neither the constructors nor CloneMe, so it has to be
        /// assigned separately after construction.
        /// </summary>
        public IHardwareUnits BaseUnits { get {
                return mBaseUnits; 
            }
            set
            {
                mBaseUnits = value;
            }
          }


        public override GUID_ID.MyGuid GUIDForClass()
        {
            return GUID_ID.Guid_Block_Units;
        }

        public bool ConversionOn
        {
            get
            {
                return mConversionOn.Value;
            }
            set
            {
                mConversionOn.Value = value;
            }
        }

        public short DecimalPlaces
        {
            get
            {
                return mDecimalPlaces.Value;
            }
            set
            {
                mDecimalPlaces.Value = value;
            }
        }



        public string UnitsName
        {
            get
            {
                return mUnitsName.Value;
            }
            set
            {
                mUnitsName.Value = value;
            }
        }



        public UnitTypeE UnitType
        {
            get
            {
                return mUnitType.Value;
            }
            set
            {
                mUnitType.Value = value;
            }
        }



        public SetUnitsForE SetUnitsFor
        {
            get
            {
                return mSetUnitsFor.Value;
            }
            set
            {
                mSetUnitsFor.Value = value;
            }
        }



        public float Point1
        {
            get
            {
                return mPoint1.Value;
            }
            set
            {
                mPoint1.Value = value;
            }
        }



        public float Point2
        {
            get
            {
                return mPoint2.Value;
            }
            set
            {
                mPoint2.Value = value;
            }
        }



        public float Diff1
        {
            get
            {
                return mDiff1.Value;
            }
            set
            {
                mDiff1.Value = value;
            }
        }



        public float Diff2
        {
            get
            {
                return mDiff2.Value;
            }
            set
            {
                mDiff2.Value = value;
            }
        }

        /// <summary>
        /// Raw range limit, before conversion. MaxScaleWithUnits applies the conversion on top of
        /// it.
        /// </summary>
        public virtual float MaxScale
        {
            get
            {
                return mMaxScale.Value;
            }
            set
            {
                mMaxScale.Value = value;
            }
        }

        public virtual float MinScale
        {
            get
            {
                return mMinScale.Value;
            }
            set
            {
                mMinScale.Value = value;
            }
        }

        /// <summary>
        /// VirtualUnits overrides this to include its BaseUnits factor.
        /// </summary>
        public virtual float MaxScaleWithUnits
        {
            get
            {
                return this.GetMaxScaleWithUnits();
            }

        }

        public virtual float MinScaleWithUnits
        {
            get
            {
                return this.GetMinScaleWithUnits();
            }

        }

        /// <summary>
        /// Constructor
        /// </summary>
        public HardWareUnits()
        {
            // Each setting gets its default value and a distinct slot number from 0 to 10. The
            // numbering follows this constructor, not the field declaration order: Diff1 is 6 and
            // Point2 is 7.
            mConversionOn = new DataSType<bool>(false, this.MyDataSType, 0, -1);
            mDecimalPlaces = new DataSType<short>(4, this.MyDataSType, 1, -1);
            mUnitsName = new DataSType<string>("V", this.MyDataSType, 2, -1);
            mUnitType = new DataSType<UnitTypeE>(UnitTypeE.TwoPointCalibrationE, this.MyDataSType, 3, -1);
            mSetUnitsFor = new DataSType<SetUnitsForE>(SetUnitsForE.AllAndNewPagesE, this.MyDataSType, 4, -1);
            // Points 0 and 1 with differences 0 and 1 give a scale of 1 and an offset of 0.
            // Switching conversion on with these defaults therefore leaves values unchanged, and
            // the range starts at -10 to 10.
            mPoint1 = new DataSType<float>(0.0f, this.MyDataSType, 5, -1);
            mDiff1 = new DataSType<float>(0.0f, this.MyDataSType, 6, -1);
            mPoint2 = new DataSType<float>(1.0f, this.MyDataSType, 7, -1);
            mDiff2 = new DataSType<float>(1.0f, this.MyDataSType, 8, -1);
            this.mMaxScale = new DataSType<float>(10.0f, this.MyDataSType, 9, -1);
            this.mMinScale = new DataSType<float>(-10.0f, this.MyDataSType, 10, -1);

        }

        /// <summary>
        /// Writes every setting through the public properties. With updateMinMax false, the
        /// maxScale and minScale arguments are ignored and the range stays as it was. String.Copy
        /// throws ArgumentNullException when name is null.
        /// </summary>
        private void SetAllValues(bool conversionOn, short decimalPlaces, string name, UnitTypeE unitType, SetUnitsForE setUnitsFor, float point1, float point2, float diff1, float diff2, float maxScale, float minScale, bool updateMinMax = true)
        {
            this.ConversionOn = conversionOn;
            this.DecimalPlaces = decimalPlaces;
            this.UnitsName = String.Copy(name);
            this.UnitType = unitType;
            this.SetUnitsFor = setUnitsFor;
            this.Point1 = point1;
            this.Point2 = point2;
            this.Diff1 = diff1;
            this.Diff2 = diff2;
            
            if ( updateMinMax )
            {
                this.MaxScale = maxScale;
                this.MinScale = minScale;
            }
        }

        /// <summary>
        /// This sets up the units into a CAN specifier
        /// </summary>
        /// <param name="info"></param>
        public HardWareUnits(GainNumInfo info):this()
        {
            UnitPrefix unitPrefix =  info.Unitprefix;
            // Conversion is on only when a unit prefix is present. With PointAndDifferenceE,
            // points 0 and 1, and differences 0 and the prefix table factor, GetScaleAndOffset
            // yields scale = factor / 1 and offset = 0 - 0 × scale = 0. A value is therefore
            // multiplied by the prefix factor alone. The range is symmetric at plus and minus the
            // gain for info.GainValue.
            this.SetAllValues( unitPrefix != UnitPrefix.NoneE, info.DecimalPlaces, info.GetUnitPrefixString() + info.UnitType, UnitTypeE.PointAndDifferenceE, SetUnitsForE.AllAndNewPagesE, 0.0f, 1.0f, 0.0f, (float)GainNumInfo.PrefixScaleTable[(int)unitPrefix], (float)ralviVoGains.GainFromIndex(info.GainValue), -(float)ralviVoGains.GainFromIndex(info.GainValue), true); 
        }

        /// <summary>
        /// Starts from the parameterless defaults, then overwrites every setting, including the
        /// range.
        /// </summary>
        public HardWareUnits(bool conversionOn, short decimalPlaces, string name, UnitTypeE unitType, SetUnitsForE setUnitsFor, float point1, float point2, float diff1, float diff2, float maxScale, float minScale): this()
        {
            SetAllValues( conversionOn,  decimalPlaces,  name,  unitType,  setUnitsFor,  point1,  point2,  diff1, diff2,  maxScale,  minScale, true);
        }

        /// <summary>
        /// Copies the stored settings but not BaseUnits, so the clone has no parent. A VirtualUnits
        /// source yields a plain HardWareUnits holding its raw MaxScale and MinScale factors.
        /// </summary>
        public IHardwareUnits CloneMe()
        {
            return new HardWareUnits(ConversionOn, DecimalPlaces, string.Copy(UnitsName), UnitType , SetUnitsFor, Point1, Point2, Diff1, Diff2, MaxScale, MinScale);   
        }

        /// <summary>
        /// 
        /// Update units that should not change the min or max.
        /// </summary>
        /// <param name="update"></param>
        public void UpdateUnitsNonScale (IVirtualUnits update)
        {
            // The name is taken through UnitsVName, so when the source has conversion off and a
            // base present, the base's name is copied. The zeros passed for the range are ignored
            // because updateMinMax is false.
            SetAllValues(update.ConversionOn, update.DecimalPlaces, string.Copy(update.UnitsVName), update.UnitType, update.SetUnitsFor, update.Point1, update.Point2, update.Diff1, update.Diff2, 0, 0, false);
        }



        protected override bool ImportOrExportDataV2(IFileAccessEQ file)
        {
            return true;
        }


        /// <summary>
        /// Get scale and offset such that
        /// 
        /// volts = scale * raw_volt + offset;
        /// </summary>
        /// <param name="volts_scale"></param>
        /// <param name="units_offset"></param>
        public void GetScaleAndOffset(out float volts_scale, out float units_offset)
        {
            // With conversion off, the object borrows its parent's scale and offset, or uses the
            // identity (scale 1, offset 0) when there is no parent. The call follows the BaseUnits
            // chain until a link has conversion on or has no parent. The methods shown here that
            // call this check ConversionOn first, so this branch is reached by direct callers.
            if (!this.ConversionOn)
            {
                if (BaseUnits != null)
                {
                    this.BaseUnits.GetScaleAndOffset(out volts_scale, out units_offset);
                    return;
                }
                else
                {
                    volts_scale = 1.0f;
                    units_offset = 0.0f;
                    return;
                }
            }
            if (this.UnitType == UnitTypeE.TwoPointCalibrationE)
            {

                // The line through (Point1, Diff1) and (Point2, Diff2). Points 2 and 4 with
                // differences 0 and 10 give a scale of 10 / 2 = 5 and an offset of 0 - 2 × 5 =
                // -10, so raw 4 maps to 10. Equal points divide by zero and give infinity or NaN.
                volts_scale = (this.Diff2 - this.Diff1) / (this.Point2 - this.Point1);
                units_offset = this.Diff1 - this.Point1 * volts_scale;
            }
            else
            {
                // Any other unit type takes the slope from the origin to (Point2, Diff2), with the
                // offset chosen so that Point1 maps to Diff1. Points 0 and 1 with differences 0
                // and 1000 give a scale of 1000 and an offset of 0.
                volts_scale = this.Diff2 / this.Point2;
                units_offset = this.Diff1 - this.Point1 * volts_scale;
            }
        }

        public void GetPointsAndDiffs(out float point1, out float point2, out float diff1, out float diff2)
        {
            point1 = this.Point1;
            point2 = this.Point2;
            diff1 = this.Diff1;
            diff2 = this.Diff2;

        }
        /// <summary>
        /// Changes only the calibration points. ConversionOn and UnitType are untouched, so the new
        /// values take effect only while conversion is on.
        /// </summary>
        public void SetPointsAndDiffs(float point1, float point2, float diff1, float diff2)
        {
            this.Point1 = point1;
            this.Point2 = point2;
            this.Diff1 = diff1;
            this.Diff2 = diff2;
           
        }
        public void GetUnitSettings(out UnitTypeE unitType, out string name, out short decimalPlaces, out bool conversionOn, out SetUnitsForE setUnitsFor)
        {

            conversionOn = this.ConversionOn;
            decimalPlaces = this.DecimalPlaces;
            name = this.UnitsName;
            unitType = this.UnitType;
            setUnitsFor = this.SetUnitsFor;
        }
        /// <summary>
        /// Updates everything except the calibration points and the range.
        /// </summary>
        public void SetUnitSettings(UnitTypeE unitType, string name, short decimalPlaces, bool conversionOn, SetUnitsForE setUnitsFor)
        {

            this.ConversionOn  = conversionOn;
            this.DecimalPlaces = decimalPlaces;
            this.UnitsName = name;
            this.UnitType = unitType;
            this.SetUnitsFor = setUnitsFor;
        }

        /// <summary>
        /// Convert the min and max with the voltage and offset conversion from raw input.
        /// </summary>
        /// <returns></returns>
        protected float GetMaxScaleWithUnits()
        {

            // With conversion off, the stored limit is returned as is, without consulting
            // BaseUnits.
            if (!ConversionOn)
            {
                return this.MaxScale;
            
            }

            float scale;
            float offset;
            this.GetScaleAndOffset(out scale, out offset);
            // Example: a MaxScale of 10 with scale 5 and offset -10 gives 10 × 5 - 10 = 40.
            return this.MaxScale * scale + offset;

        }

        /// <summary>
        /// Convert the min and max with the voltage and offset conversion from raw input.
        /// </summary>
        /// <returns></returns>
        protected float GetMinScaleWithUnits()
        {
            if (!ConversionOn)
            {
                return this.MinScale;

            }

            float scale;
            float offset;
            this.GetScaleAndOffset(out scale, out offset);
            // Uses the same linear map as the maximum: a MinScale of -10 with scale 5 and offset
            // -10 gives -60.
            return this.MinScale * scale + offset;

        }

        /// <summary>
        /// Adds the range and the name to the calibration check. A VirtualUnits argument is
        /// compared by its raw MaxScale and MinScale here, not by its base-multiplied range.
        /// </summary>
        public bool ComapreUnits(IHardwareUnits cmp)
        {
            return this.ComapreUnits((IUnitsBase)cmp) && this.MaxScale == cmp.MaxScale && this.MinScale == cmp.MinScale && this.UnitsName.Equals(cmp.UnitsName);
        }

        /// <summary>
        /// Compares only the calibration points, the unit type and SetUnitsFor, using exact float
        /// equality. ConversionOn and DecimalPlaces are not compared.
        /// </summary>
        public bool ComapreUnits(IUnitsBase cmp)
        {
            return true && this.Point1 == cmp.Point1 && this.Point2 == cmp.Point2 && this.Diff1 == cmp.Diff1 && this.Diff2 == cmp.Diff2 && this.UnitType == cmp.UnitType && this.SetUnitsFor == cmp.SetUnitsFor;
        }



        /// <summary>
        /// Returns rawValue unchanged with conversion off, even when BaseUnits has a conversion.
        /// Otherwise it applies scale and offset: with points 2 and 4 and differences 0 and 10, raw
        /// 3 becomes 3 × 5 - 10 = 5.
        /// </summary>
        public float ApplyUnits2RawValue(float rawValue){
            
            if (!ConversionOn)
            {
                return rawValue;
            }
            float scale, offset;
           
            GetScaleAndOffset(out scale, out offset);
            return rawValue * scale + offset;

        }
       

    }


    /// <summary>
    /// Record index from 0 to n.  -1 is no record.
    /// -10 is not set but valid, 
    /// -11 is folder record
    /// </summary>
    public struct RecordIndex
    {
        /// <summary>
        /// Use set record if the record id not set otherwise leave things be!
        /// </summary>
        static public RecordIndex UnSetRecord
        {
            get
            {
                return mUnSetRecord;
            }
        }

        /// <summary>
        /// This is a position on the databuffer file to set stuff on.
        /// </summary>
        static public RecordIndex DefaultSettingsRecord
        {
            get
            {
                return mDefaultSettingsRecord;
            }
        }

        /// <summary>
        /// Average Record index
        /// </summary>
        static public RecordIndex AverageRecordSelected
        {
            get
            {
                return mAverageRecordSelected;
            }
        }

        static public RecordIndex FolderRecord
        {
            get
            {
                return mFolderRecord;
            }
        }

        /// <summary>
        /// The marker values are -11 folder, -10 unset, -1 default settings and -2 average. All are
        /// negative, so Valid() rejects every one of them.
        /// </summary>
        static readonly private RecordIndex mFolderRecord = new RecordIndex(-11);
        static readonly private RecordIndex mUnSetRecord = new RecordIndex(-10);
        static readonly private RecordIndex mDefaultSettingsRecord = new RecordIndex(-1);
        static readonly private RecordIndex mAverageRecordSelected = new RecordIndex(-2);

        /// <summary>
        /// Base data type,  from 1 to total number of data blocks on this file, -1 means no record.
        /// </summary>
        private int value;

        /// <summary>
        /// public get value
        /// </summary>
        public int Value
        {
            get
            {
                return this.value;
            }
        }


        public RecordIndex(int value)
        {
            this.value = value;
        }

        public bool Valid()
        {
            return this.Value >= 0;
        }

        /// <summary>
        /// Changes this instance and returns a copy of the new value. Called on a temporary, such
        /// as the result of a property getter, only that temporary changes.
        /// </summary>
        public RecordIndex ForwardOne()
        {
            value++;
            return this;
        }

        public RecordIndex BackOne()
        {
            value--;
            return this;
        }

        /// <summary>
        /// The conversion is implicit, so any int, including a negative marker, converts silently.
        /// Comparisons such as index &gt; 0 compile through this conversion.
        /// </summary>
        static public implicit operator RecordIndex(int value)
        {
            return new RecordIndex(value);
        }

        /// <summary>
        /// Arithmetic does not treat the marker values specially: UnSetRecord + 1 gives -9.
        /// </summary>
        static public RecordIndex operator +(RecordIndex first, RecordIndex second)
        {
            return new RecordIndex(first.Value + second.Value);
        }

        static public RecordIndex operator -(RecordIndex first, RecordIndex second)
        {
            return new RecordIndex(first.Value - second.Value);
        }

        static public bool operator >(RecordIndex first, RecordIndex second)
        {
            return first.Value > second.Value;
        }

        static public bool operator <(RecordIndex first, RecordIndex second)
        {
            return first.Value < second.Value;
        }

        static public bool operator >=(RecordIndex first, RecordIndex second)
        {
            return first.Value >= second.Value;
        }

        static public bool operator <=(RecordIndex first, RecordIndex second)
        {
            return first.Value <= second.Value;
        }

        static public bool operator ==(RecordIndex first, RecordIndex second)
        {
            return first.Value == second.Value;
        }

        static public bool operator !=(RecordIndex first, RecordIndex second)
        {
            return !(first.Value == second.Value);
        }

        public override bool Equals(object obj)
        {

            if (obj == null) return false;

            // The cast unboxes obj, so an object of any other type throws InvalidCastException
            // instead of returning false.
            RecordIndex objValue = (RecordIndex)obj;
            if ((object)objValue == null)
                return false;
            else
                return Value == objValue.Value;
        }

        /// <summary>
        /// Hashes the decimal text of Value, so equal indexes hash alike, in line with ==.
        /// </summary>
        public override int GetHashCode()
        {
            return string.Format("{0}", this.Value).GetHashCode();
        }

    }

    /// <summary>
    /// Channel index -1 is not set else 0 to ? is a valid channel number.
    /// </summary>
    public struct VirtualChannelIndex : IConvertible
    {
        /// <summary>
        /// The Default when UnSet
        /// </summary>
        static public VirtualChannelIndex UnSetChannel
        {
            get
            {
                return mUnSetChannel ;
            }
        }

        static public VirtualChannelIndex MaxVirtualChannel
        {
            get
            {
                return mMaxChannel;
            }
        }

        /// <summary>
        /// The marker values are negative, unset -1 here and time channel -2 below, so Valid()
        /// rejects them. MaxVirtualChannel is 9.
        /// </summary>
        static private readonly VirtualChannelIndex mUnSetChannel = new VirtualChannelIndex(-1);
      
        static public VirtualChannelIndex TimeChannel
        {
            get
            {
                return mTimeChannel;
            }
        }

        private static readonly VirtualChannelIndex mTimeChannel =  new VirtualChannelIndex(-2);

        private static readonly VirtualChannelIndex mMaxChannel = new VirtualChannelIndex(9);

        private short value;


        public VirtualChannelIndex(short value)
        {
            this.value = value;
        }

        /// <summary>
        /// The cast to short truncates: in an unchecked context, 65536 becomes 0 and 32768 becomes
        /// -32768.
        /// </summary>
        public VirtualChannelIndex(int value)
        {
            this.value = (short)value;
        }

        public short Value
        {
            get
            {
                return value;
            }
        }

        /// <summary>
        /// Display channel number on ui which is Value plus 1
        /// </summary>
        public short DisplayValue
        {
            get
            {
                // Channel 0 shows as 1, and the unset marker -1 shows as 0.
                return (short)(value + 1);
            }
        }

        /// <summary>
        /// Makes the same in-place change as RecordIndex.ForwardOne, with the same effect on
        /// temporaries.
        /// </summary>
        public VirtualChannelIndex ForwardOne()
        {
            value++;
            return this;
        }

        public VirtualChannelIndex BackOne()
        {
            value--;
            return this;
        }

        public bool Valid() 
        {
            return this.Value >= 0;
        }

        /// <summary>
        /// lessThan is exclusive, so ValidRange(8) accepts 0 to 7.
        /// </summary>
        public bool ValidRange(short lessThan)
        {
            return this.Value >= 0 && this.Value < lessThan;
        }


        /// <summary>
        /// Unlike RecordIndex, the conversion is explicit here, so an int needs a cast.
        /// </summary>
        static public explicit operator VirtualChannelIndex(int value)
        {
            return new VirtualChannelIndex((short)value);
        }

        /// <summary>
        /// Sums are cast back to short, so results past 32767 wrap around.
        /// </summary>
        static public VirtualChannelIndex operator +(VirtualChannelIndex first, VirtualChannelIndex second)
        {
            return new VirtualChannelIndex((short)(first.value + second.value));
        }

        static public VirtualChannelIndex operator -(VirtualChannelIndex first, VirtualChannelIndex second)
        {
            return new VirtualChannelIndex((short)(first.value - second.value));
        }

        static public bool operator >(VirtualChannelIndex first, VirtualChannelIndex second)
        {
            return first.Value > second.Value;
        }

        static public bool operator <(VirtualChannelIndex first, VirtualChannelIndex second)
        {
            return first.Value < second.Value;
        }

        static public bool operator >=(VirtualChannelIndex first, VirtualChannelIndex second)
        {
            return first.Value >= second.Value;
        }

        static public bool operator <=(VirtualChannelIndex first, VirtualChannelIndex second)
        {
            return first.Value <= second.Value;
        }

        static public bool operator ==(VirtualChannelIndex first, VirtualChannelIndex second)
        {
            return first.Value == second.Value;
        }

        static public bool operator !=(VirtualChannelIndex first, VirtualChannelIndex second)
        {
            return !(first.Value == second.Value);
        }

        public override bool Equals(object obj)
        {

            if (obj == null) return false;

            // The cast unboxes obj, so an object of any other type throws InvalidCastException
            // instead of returning false.
            VirtualChannelIndex objValue = (VirtualChannelIndex)obj;
            if ((object)objValue == null)
                return false;
            else
                return Value == objValue.Value;
        }

        public override int GetHashCode()
        {
            return string.Format("{0}", this.Value).GetHashCode();
        }

        #region IConvertible Members

        /// <summary>
        /// Reports Object, so conversion routines treat this as a non-primitive. Every To... method
        /// below throws, and only ToType to this same type succeeds.
        /// </summary>
        public TypeCode GetTypeCode()
        {
            return TypeCode.Object;
        }

        public bool ToBoolean(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        public byte ToByte(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        public char ToChar(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        public sbyte ToSByte(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        public short ToInt16(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        public int ToInt32(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        public long ToInt64(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        public ushort ToUInt16(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        public uint ToUInt32(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        public ulong ToUInt64(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        public float ToSingle(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        public double ToDouble(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        public decimal ToDecimal(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        public DateTime ToDateTime(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        public string ToString(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        public object ToType(Type conversionType, IFormatProvider provider)
        {
            // For VirtualChannelIndex itself, ToType returns the boxed value. Other object types
            // and every primitive target throw InvalidCastException, with slightly different
            // messages.
            if (Type.GetTypeCode(conversionType) == TypeCode.Object)
            {
                if (typeof(VirtualChannelIndex).Equals(conversionType))
                {
                    return this;
                }

                throw new InvalidCastException(string.Format("Conversion to a {0} is not supported.", conversionType.Name));
            }

            throw new InvalidCastException(string.Format("Conversion to {0} is not supported.", conversionType.Name));
        }

        #endregion
    }
    public struct HardwareServerChannelIndex
    {
        /// <summary>
        /// Readonly, with no ForwardOne or BackOne, so a value cannot change after construction.
        /// </summary>
        private readonly short value;
        public HardwareServerChannelIndex(short value)
        {
            this.value = value;
        }

        /// <summary>
        /// The int is truncated to short in the same way as in VirtualChannelIndex.
        /// </summary>
        public HardwareServerChannelIndex(int value)
        {
            this.value = (short)value;
        }

        public short Value
        {
            get
            {
                return value;
            }
        }

        /// <summary>
        /// Convert from server to hardware client
        /// </summary>
        /// <returns></returns>
        public HardwareClientChannelIndex ReturnOne2ZeroIndex()
        {
            // Server index 1 becomes client index 0. The int passed on is value - 1, so server
            // index 0 gives -1.
            return new HardwareClientChannelIndex( value - 1);
        }
    }
}
