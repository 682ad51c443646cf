/*
 * Base for objects kept in files: versioned binary and text import or export, a list of IDataSType
 * handlers, and a class GUID.
 */
using System.Collections.Generic;
using InterfaceFactoryNS.QuickSetSettings;

namespace InterfaceFactoryNS.HardWare
{
    public interface IFileManagementBase
    {
        bool ImportOrExportDataWithVersion(IFileAccessEQ file);

        bool ImportOrExportTextWithVersion(ITxtAccessEQ file);

        List<IDataSType> MyDataSType
        {
            get;
        }

        GUID_ID.MyGuid GUIDForClass();
    }
}
