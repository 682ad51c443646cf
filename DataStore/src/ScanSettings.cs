/*
 * Holds visibility, overlay and averaging flags, a page name and a planned sample count for one
 * scan. Each value is a DataSType registered with MyDataSType under its own slot, 0 to 4, so those
 * slot numbers must stay fixed for stored data to line up. Blocks of version 1 and 2 are accepted
 * on load, and ImportOrExportDataV2 adds no data of its own beyond the registered fields.
 */
using InterfaceFactoryNS.Interfaces;
using System;
using InterfaceFactoryNS.HardWare;

namespace DataStore
{
    public class ScanSettings : FileManagementBase, IScanSettings
    {
        private const string ScanName = "Scan";
        private DataSType<bool> mIncludeInOverlay;
        private DataSType<bool> mAverageInclude;
        private DataSType<string> mPageName;
        public DataSType<bool> mScanVisable;
        private DataSType<int> mTotalSamplesPlaned2Sample;

        public const ushort FileVersion = 2;

        public override InterfaceFactoryNS.QuickSetSettings.GUID_ID.MyGuid GUIDForClass()
        {
            return InterfaceFactoryNS.QuickSetSettings.GUID_ID.Guid_Block_ScanSettings;
        }

        public ScanSettings()
        {
            // Defaults: visible and in the overlay, but left out of averaging, with an empty page
            // name and zero planned samples.
            mScanVisable = new DataSType<bool>(true, MyDataSType, 0);
            mIncludeInOverlay = new DataSType<bool>(true, MyDataSType, 1);
            mAverageInclude = new DataSType<bool>(false, MyDataSType, 2);
            mPageName = new DataSType<string>(String.Empty, MyDataSType, 3);
            const int BoolSizeMax = 2;  // 16-bit aligned
            mTotalSamplesPlaned2Sample = new DataSType<int>(0, MyDataSType, 4, BoolSizeMax);
        }

        public bool IncludeInOverlay
        {
            get { return mIncludeInOverlay.Value; }
            set { mIncludeInOverlay.Value = value; }
        }

        public bool IncludeInAverage
        {
            get { return mAverageInclude.Value; }
            set { mAverageInclude.Value = value; }
        }

        public bool ScanVisable
        {
            get { return mScanVisable.Value; }
            set { mScanVisable.Value = value; }
        }

        public string PageName
        {
            get { return mPageName.Value; }
            set { mPageName.Value = value; }
        }

        /// <summary>
        /// Read-only here; SetRecordingState is the only member that changes it.
        /// </summary>
        public int TotalSamplesPlaned2Sample
        {
            get { return mTotalSamplesPlaned2Sample.Value; }
        }

        public override ushort Version => FileVersion;

        public void SetRecordingState(int totalSamplesPlaned2Sample)
        {
            mTotalSamplesPlaned2Sample.Value = totalSamplesPlaned2Sample;
        }

        protected override bool SupportedVersions(int blockVersion)
        {
            // Version 2 is what Version reports for writing; version 1 blocks are also accepted
            // when reading.
            if (blockVersion == FileVersion)
                return true;
            if (blockVersion == 1)
                return true;
            return false;
        }

        protected override bool ImportOrExportDataV2(InterfaceFactoryNS.HardWare.IFileAccessEQ file)
        {
            return true;
        }
    }
}
