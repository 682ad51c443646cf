using RalvivoCommon;
using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.Interfaces;
using InterfaceFactoryNS.QuickSetSettings;
namespace DataStore
{
    internal class VirtualChannelData : FileManagementBase, IVirtualChannelData
    {
        public override GUID_ID.MyGuid GUIDForClass()
        {
            return GUID_ID.Guid_Block_VirtualChannelData;
        }

        /// <summary>
        /// Units recorded for this channel at the time of recording
        /// and set for hc channel looking after this virtual channel.
        /// </summary>
        IVirtualUnits mUnits;

        DataSType<VirtualChannelIndex> mChannelNumber;
        DataSType<InterfaceFactoryNS.CommonTypes.HardwareClientChannelIndex> mHardWareChannelIndex;
        /// <summary>
        /// has this channel been tuned on
        /// </summary>
        DataSType<bool> mChannelTunedOn;        
        DataSType<float> mScreenHeight;

        #region For Versions
        /// <summary>
        /// Gives every field its default, so both public constructors start from the same state.
        /// Only this constructor leaves mUnits null.
        /// </summary>
        protected VirtualChannelData() : base()
        {
            mChannelNumber = new DataSType<VirtualChannelIndex>(VirtualChannelIndex.UnSetChannel, MyDataSType, 0, -1);
            mHardWareChannelIndex = new DataSType<HardwareClientChannelIndex>(HardwareClientChannelIndex.HWChannelNotConnected, MyDataSType, 1, -1);
            mChannelTunedOn = new DataSType<bool>(false, MyDataSType, 2, -1);
            mScreenHeight = new DataSType<float>(-1, MyDataSType, 3, -1);
        }
        #endregion

        /// <summary>
        /// these channels are created when an overall record is loaded.
        /// the IA of this widget assigned to this channels will be loaded from the record
        /// so that the overall record is loaded in full
        /// </summary>
        /// <param name="chanNumber"></param>
        public VirtualChannelData(VirtualChannelIndex chanNumber) : this()
        {
            // A new channel starts unconnected to any hardware channel and inactive, with a fresh
            // unit set.
            mChannelNumber.Value = chanNumber;
            mHardWareChannelIndex.Value = HardwareClientChannelIndex.HWChannelNotConnected;
            mUnits = new VirtualUnits();
        }
        /// <summary>
        /// Copies every field from the source. The source's mUnits must be set, since CloneVMe is
        /// called on it.
        /// </summary>
        public VirtualChannelData(VirtualChannelData copyChannelData) : this()
        {
            mChannelNumber.Value = copyChannelData.mChannelNumber.Value;
            mHardWareChannelIndex.Value = copyChannelData.mHardWareChannelIndex.Value;
            this.mUnits = copyChannelData.mUnits.CloneVMe();
            this.mChannelTunedOn.Value = copyChannelData.mChannelTunedOn.Value;
            this.mScreenHeight.Value = copyChannelData.mScreenHeight.Value;
        }
        public IVirtualChannelData CloneChannel()
        {
            return new VirtualChannelData(this);
        }
        /// <summary>
        /// Backed by the tuned-on flag, which is false until set.
        /// </summary>
        public bool ChannelActive
        {
            get { return mChannelTunedOn.Value; }
            set { mChannelTunedOn.Value = value; }
        }

        public VirtualChannelIndex VirtualChannelNumber
        {
            get { return mChannelNumber.Value; }
        }


        public HardwareClientChannelIndex HardWareChannelNumber
        {
            get { return mHardWareChannelIndex.Value; }
            set { mHardWareChannelIndex.Value = value; }
        }

        /// <summary>
        /// cahnge the units that the channel is displayed in
        /// </summary>
        public IVirtualUnits ChannelUnits
        {
            get { return mUnits; }
            // Null is accepted; file import and export then skip the units.
            set { mUnits = value; }
        }

        /// <summary>
        /// Stays -1 until a height is assigned.
        /// </summary>
        public float ScreenHeight
        {
            get
            {
                return mScreenHeight.Value;
            }
            set
            {
                mScreenHeight.Value = value;
            }
        }

        #region Read Or Write File


        /// <summary>
        /// assumes only called when a version of EnhancedHard Disk
        /// that knows about CommonUnits being handed out
        /// along with CommonSamplespeeds and CommonSampler
        /// than handhold one and only instance of each always
        /// whilst EnhancedHardDisk IS Incharge of the CommonSampler
        /// the IVirtalUnits are owned my VirtualChannelData
        /// but assigned to DataHandStreamCommon instance.
        /// the map is still stored in DataHandStreamCommon just for easy of storing
        /// when packing a commonstream.
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        protected override bool ImportOrExportDataV2(IFileAccessEQ file)
        {
            // Only the units are read or written here. A null mUnits trips the assertion, and the
            // guard still lets the call return true with nothing exchanged.
            DebugAssertError.Assert(mUnits != null);
            if (mUnits != null)
            {
                mUnits.ImportOrExportDataWithVersion(file);
            }

            return true;
        }
        #endregion
    }
}
