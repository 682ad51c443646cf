using System;
using System.Windows.Forms;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.Interfaces;
using InterfaceFactoryNS.QuickSetSettings;

namespace ManagementLayerNS
{
    /// <summary>
    /// Management layer services for data pad, selection data and saved-state queries.
    /// </summary>
    public interface IManagement
    {
        MacroSupportManagerI GetMacroSupportManager { get; }

        void ShowHardWareDebugWindow(Form mainForm);
        void ShowDataBlockDebugWindow(Form mainForm);
        void ShowDataPad();
        void AddSelectionToDataPad(SelectionV2C selections);
        IDataEnumeratorTemplateV2<float> GetDataForChannelFromTime(SelectionV2C selection, out long totalNumber2Return, out ECorderSpeed sampledSpeed);
        /// <summary>
        /// Converts a selection into start and end sample indices, limited by maxSamples, and
        /// returns false when that cannot be done.
        /// </summary>
        bool GetStartStopPointsFromSelection(SelectionV2C selection, out long totalNumber2Return, out long startIndex, out long endIndex, long maxSamples);
        IDataSource GetIDataSource();
        // Performs a search on every record and returns the maximum speed sampled at 
        // and the earliest record time.  mChannelSelection is the virtual channels we are 
        // looking at.
        void FindRecordSpeedAndStartTime(RecordVChannelIndex rChannelSelection, out ECorderSpeed speed, out DateTime dateTime, out IVirtualUnits units);

        /// <summary>
        /// Tells whether recorded data is still unsaved, for example before closing or starting a
        /// new file.
        /// </summary>
        bool HasAllDataBeenSaved();
        IManagementObjectCollection GetManagementObjectCollection();
        InterfaceFactoryNS.QuickSetSettings.DocumentQuickSetI GetDocumentQuickSet();
    }
}
