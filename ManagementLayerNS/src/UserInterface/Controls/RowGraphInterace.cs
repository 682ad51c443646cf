/*
 * Declares two delegates with identical signatures, each taking the new float value.
 */
using System.Windows.Forms;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.QuickSetSettings;

namespace ManagementLayerNS.UserInterface.Controls
{
    public delegate void ValueChangedCallBack(float newValue);
    public delegate void ValueChangedCallBack2(float newValue);
}
