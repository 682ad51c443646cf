/*
 * Lists the three window styles a dialog can take.
 */
using System.Windows.Forms;
using InterfaceFactoryNS.Interfaces;
using InterfaceFactoryNS.CommonTypes;

namespace ManagementLayerNS.UserInterface
{
    public enum DialogStyeE { FixedSingleE,SizableE,ModalDialogE};
}
