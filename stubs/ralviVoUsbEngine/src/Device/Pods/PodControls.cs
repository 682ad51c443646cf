// Stand-in for the USB recorder engine's IsoPod controls, for running here (no IsoPod is attached).
using System;
using System.Windows.Forms;

namespace ralviVoUsbEngine.Device.Pods.PodControlsNS.UICode
{
    /// <summary>The panel a pod fills with its own settings; it calls back when one changes.</summary>
    public class PodControls : UserControl
    {
        public PodControls(Func<bool, bool> settingsChanged) { }
    }
}

namespace ralviVoUsbEngine.Device.Pods.PodControlsNS
{
    /// <summary>An IsoPod's EEPROM contents; it sets up the pod's panel.</summary>
    public class IsoPodManager
    {
        public void SetUpUi(UICode.PodControls ui) { }
    }
}
