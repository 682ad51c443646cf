/*
 * Gives callers typed per-channel getters and setters on top of IDocument. Virtual-channel units
 * and scale ranges are wrapped in quick-set codes and sent through the document's SetParameters
 * and GetParameters. Display settings, custom unit names, hardware units and gain menus go
 * straight to the matching document members. The getters cast the returned Value with as, so a
 * missing channel or a value of another type comes back as null.
 */
using InterfaceFactoryNS.QuickSetSettings;
using InterfaceFactoryNS.CommonTypes;
using System.Collections.Generic;
using RalvivoCommon;

namespace ManagementLayerNS
{
    class DocumentQuickSet : DocumentQuickSetI
    {
        private readonly IDocument _mDocument;

        public DocumentQuickSet(IDocument document)
        {
            _mDocument = document;
        }

        public IDisplaySettings GetIDisplaySettings()
        {
            return _mDocument.GetIDisplaySettings();
        }

        public List<string> CustomUnitStrings
        {
            get {
                return _mDocument.CustomUnits;
            }
            set
            {
                _mDocument.CustomUnits = value;
            }
        }

        /// <summary>
        /// Builds a quick-set code that carries the value and sends it to the document in set mode.
        /// The document does not return a result to this caller.
        /// </summary>
        private void SetParameters(RecordVChannelIndex rChan,
            QuickSetVirtualChannelKey qCode, object value)
        {
            _mDocument.SetParameters(
                new QuickSetVirtualChannelCode<QuickSetVirtualChannelKey>(
                rChan, qCode, value));
        }
        /// <summary>
        /// Sends a code with a null value, and the document fills in Value for the key.
        /// </summary>
        private QuickSetVirtualChannelCode<QuickSetVirtualChannelKey> GetParameters(
            RecordVChannelIndex rChan, QuickSetVirtualChannelKey qCode)
        {
            return _mDocument.GetParameters(
                new QuickSetVirtualChannelCode<QuickSetVirtualChannelKey>(
                rChan, qCode, null));
        }
        /// <summary>
        /// The document writes these units to the hardware channel in the default settings record,
        /// creating it if needed. It also copies them into the base units of every virtual channel
        /// mapped to that hardware channel.
        /// </summary>
        public void SetUnitsForHardWareChannel(HardwareClientChannelIndex Channel,
            IHardwareUnits units)
        {
           _mDocument.SetForHardWareChannel(Channel,
                new QuickSetVirtualChannelCode<QuickSetVirtualChannelKey>(
                    RecordVChannelIndex.Default, QuickSetVirtualChannelKey.ChannelHardWareScaleValues, units), units);
           
        }

        public void SetUnitsForVirtualChannel(RecordVChannelIndex rChan, IVirtualUnits units)
        {
            SetParameters(rChan, QuickSetVirtualChannelKey.UnitsConvertionValue, units);
        }

        public IVirtualUnits GetUnitsForVirtualChannel(RecordVChannelIndex rChan)
        {
            var qCode = GetParameters(rChan, QuickSetVirtualChannelKey.UnitsConvertionValue);
            // Null when the record or channel is missing.
            return qCode.Value as IVirtualUnits;
        }
        public void SetScaleValuesForVirtualChannel(RecordVChannelIndex rChan,
            ChannelScaleValue scale)
        {
            // Whether only this record or every record changes depends on the ApplyTo setting
            // inside scale.
            SetParameters(rChan, QuickSetVirtualChannelKey.ChannelScaleValues, scale);
        }

        public ChannelScaleValue GetScaleValuesForVirtualChannel(RecordVChannelIndex rChan)
        {
            var qCode = GetParameters(rChan, QuickSetVirtualChannelKey.ChannelScaleValues);
            // Null when the channel has no units, since GetScaleValue returns null in that case.
            return qCode.Value as ChannelScaleValue;
        }

        public List<string> GetGainsListForHardwareChannel(HardwareClientChannelIndex hChannel, out int currentGainIndex)
        {
            return _mDocument.GetGainsListForHardwareChannel(hChannel,out currentGainIndex);
        }

        public GainValue SetGainMenuIndexForHardwareChannel(HardwareClientChannelIndex hChannel,int index)
        {
            return _mDocument.SetGainMenuIndexForHardwareChannel(hChannel,index);
        }
    }
}
