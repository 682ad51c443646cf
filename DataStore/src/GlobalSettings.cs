/*
 * Keeps application-wide settings, a clover sampling mode and a list of custom unit names, and
 * moves them to or from a file stream in a fixed field order. It also gets per-channel settings
 * objects from the object factory. It can snapshot the states of channels 0 to 7 into a list and
 * later replay such a list onto the same channels by position.
 */
namespace DataStore
{
    using RalvivoCommon;
    using InterfaceFactoryNS;
    using InterfaceFactoryNS.CommonTypes;
    using InterfaceFactoryNS.HardWare;
    using InterfaceFactoryNS.Interfaces;
    using InterfaceFactoryNS.QuickSetSettings;
    using static InterfaceFactoryNS.QuickSetSettings.GUID_ID;
    using InterfaceFactoryNS.Settings;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    public class GlobalSettings : FileManagementBase, IGlobalSettings
    {
        List<string> mCustomUnits;
        CloverSamplingMode mCoverSamplingMode;

        const short TotalChannels = 8;

        public override MyGuid GUIDForClass() { return Guid_Block_GlobalSettings; }

       

        public CloverSamplingMode CoverSamplingMode
        {
            get
            {
                return mCoverSamplingMode;
            }
            set
            {
                mCoverSamplingMode = value;
            }
        }

        public List<string> CustomUnits
        {
            get
            {
                return mCustomUnits;
            }
            set
            {
                mCustomUnits = value;
            }
        }

        public GlobalSettings()
        {
            mCustomUnits = new List<string>();
        }



        /// <summary>
        /// Calls Load first so the GlobalChannel_Settings registration exists, then asks the
        /// factory for an instance keyed by the channel's numeric value, passing the channel itself
        /// as the constructor argument; the result is null if the factory returns another type.
        /// </summary>
        public static GlobalChannel_Settings GetGlobalSetting(VirtualChannelIndex vChan)
        {
            GlobalChannel_Settings s;
            bool bb = GlobalChannel_Settings.Load();
            s = ObjectFactoryBank.CreateInstance(bb, Guid_GlobalVirtualChannelSettings, (int)vChan.Value, vChan) as GlobalChannel_Settings;


            return s;
        }

        //-----------------------------------------------------------------------------------------

        protected override bool ImportOrExportDataV2(IFileAccessEQ file)
        {
            // Field order here is the file layout: sampling mode, unit list, then a 16-bit channel
            // count; reordering them breaks existing files.
            mCoverSamplingMode = file.Data<CloverSamplingMode>(mCoverSamplingMode);
            file.DataList<string>(file, ref mCustomUnits);

            // Compatibility with earlier files
            Int16 q = TotalChannels;
            // When written, the slot holds 8; a value read back into q does not change any
            // setting.
            file.Data16(ref q);


            return true;
        }

        public IGlobalChannelSettings ChannelGlobalSetting(VirtualChannelIndex index)
        {
            return GetGlobalSetting(index);
        }

        public List<object> SaveChannelGlobalSetting()
        {
            List<object> ListOfLists = new List<object>();

            // Save the current values
            for (int i = 0; i < TotalChannels; ++i)
            {
                VirtualChannelIndex chan = new VirtualChannelIndex(i);
                var currentGCS = GetGlobalSetting(chan).GetCurrentState();
                ListOfLists.Add(currentGCS);
            }
            return ListOfLists;
        }

        public void PlayBackSavedGlobalChannelSetting(List<object> savedItems)
        {
            // A list of any length but 8, such as an empty one, asserts and returns with no
            // channel changed.
            if (TotalChannels != savedItems.Count)
            {
                DebugAssertError.Assert0("Assert0()");
                return;
            }

            for (int i = 0; i < TotalChannels; ++i)
            {
                VirtualChannelIndex chan = new VirtualChannelIndex(i);
                GetGlobalSetting(chan).PlayBackState(savedItems[i]);
            }
        }
    }
}
