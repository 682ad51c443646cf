/*
 * Marshals three UI requests onto the form's thread through Invoke, and forwards each to an empty
 * virtual hook that derived forms override. Callers on any thread use the public methods. The
 * reload request always passes RecordVChannelIndex.Default.
 */
using System;
using RalvivoCommon.WindForms;
using InterfaceFactoryNS.CommonTypes;

namespace ManagementLayerNS
{
    public class CloverAbstractForm : CommonFormHelpers
    {
        public void UpDateUIMain()
        {
            Invoke(new Action(() =>
            {
                UpDateMainUI();
            }));          
        }

        public void MenuUpdateUIMain()
        {
            Invoke(new Action(MenuUpdate));
        }

        public void RELoadDataMain()
        {
            Invoke(new Action(() =>
            {
                RELoadData(RecordVChannelIndex.Default);
            }));
        }
        protected virtual void UpDateMainUI()
        {
        }
        protected virtual void RELoadData(RecordVChannelIndex rChan)
        {
        }
        protected virtual void MenuUpdate()
        {
        }
    }
}
