/*
 * Base form for dialogs. SetupUI sets the application icon and, according to the style, the
 * minimize and maximize buttons, the border and the start position. All three handled styles
 * centre the form on its parent. The two fixed styles hide the minimize and maximize buttons,
 * while Sizable shows them.
 */
using System.Windows.Forms;

namespace ManagementLayerNS.UserInterface
{
    public class DialogBaseClass : Form
    {
       

        private DialogStyeE mDialogStyeE;
        public void SetupUI(DialogStyeE style)
        {
            mDialogStyeE = style;
            Icon = Properties.Resources.Scope;

            // A style outside these three cases only sets the icon and leaves the form's default
            // buttons, border and start position.
            switch (mDialogStyeE)
            {
                case DialogStyeE.FixedSingleE:
                    MaximizeBox = false;
                    MinimizeBox = false;
                    FormBorderStyle = FormBorderStyle.FixedDialog;
                    StartPosition = FormStartPosition.CenterParent;
                    break;
                    
                case DialogStyeE.ModalDialogE:
                    MaximizeBox = false;
                    MinimizeBox = false;
                    // The modal style differs from FixedSingleE only in using the thinner fixed
                    // tool-window frame.
                    FormBorderStyle = FormBorderStyle.FixedToolWindow;
                    StartPosition = FormStartPosition.CenterParent;
                    break;
                case DialogStyeE.SizableE:
                    MaximizeBox = true;
                    MinimizeBox = true;
                    FormBorderStyle = FormBorderStyle.Sizable;
                    StartPosition = FormStartPosition.CenterParent;
                    break;
            }
            
        }

    }
}
