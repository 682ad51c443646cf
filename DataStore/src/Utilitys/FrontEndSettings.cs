/*
 * Serializes a version 1 block holding only a 16-bit setting count that is always zero; reading
 * asserts the stored count is still zero.
 */
using RalvivoCommon;
using InterfaceFactoryNS;
using InterfaceFactoryNS.Interfaces;
using InterfaceFactoryNS.QuickSetSettings;
using InterfaceFactoryNS.HardWare;

namespace DataStore.Utilitys
{
    class FrontEndSettings : FileManagementBase, FrontEndSettingsI
    {
        private short mNumberOfSetting = 0; // this is a dumb place holder

        const ushort ClassVersion = 1;

        public override GUID_ID.MyGuid GUIDForClass() { return GUID_ID.Guid_Block_FrontEndSettings; }

        public FrontEndSettings()
        {

        }

        public override ushort Version { get { return ClassVersion; } }
        protected override bool ImportOrExportDataV2(IFileAccessEQ file)
        {
            // The same ref call writes the zero or fills the field from the file before the
            // assertion checks it.
            file.Data16(ref mNumberOfSetting);
            DebugAssertError.Assert(mNumberOfSetting == 0, "Assert()");
            return true;
        }
    }

}
