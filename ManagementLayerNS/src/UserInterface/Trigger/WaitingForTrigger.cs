using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using InterfaceFactoryNS;

namespace ManagementLayerNS.UserInterface.Trigger
{
    /// <summary>
    /// Shown while sampling waits for its trigger. It closes when data reaches the record (the
    /// trigger came) or sampling ends; Cancel stops sampling. On closing it releases the lock the
    /// caller took on the GUI thread, so the next wait can show a window again.
    /// </summary>
    public class WaitingForTrigger : DialogBaseClass
    {
        private readonly object mLocker;
        private readonly IManagementObjectCollection mStorage;

        public WaitingForTrigger(object locker, IManagementObjectCollection storage)
        {
            mLocker = locker;
            mStorage = storage;
            SetupUI(DialogStyeE.ModalDialogE);
            Text = "Waiting for trigger";
            ClientSize = new Size(240, 80);
            var cancelButton = new Button { Text = "Cancel", Location = new Point(82, 44) };
            cancelButton.Click += cancelButton_Click;
            Controls.Add(new Label { Text = "Waiting for the trigger...", Location = new Point(12, 14), AutoSize = true });
            Controls.Add(cancelButton);
            CancelButton = cancelButton;
            NotificationCenterV2.GetNc().Register(ManagementEvent, ClassId.ManagementLayerE);
        }

        private void ManagementEvent(object sender, EventMessageV2 e)
        {
            if (e.MessageId != MessageId.DataRecevicedE && e.MessageId != MessageId.SamplingStopedE &&
                e.MessageId != MessageId.EndAllSamplingE && e.MessageId != MessageId.SamplingAbortedE)
                return;
            // Stream messages come on the background queue; the window is closed on its own thread.
            if (IsHandleCreated)
                BeginInvoke(new Action(Close));
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            mStorage.IeCorderLayer.StopSampling(true);
            Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            NotificationCenterV2.GetNc().DeRegister(ManagementEvent, ClassId.ManagementLayerE);
            if (Monitor.IsEntered(mLocker))
                Monitor.Exit(mLocker);
            base.OnFormClosed(e);
        }
    }
}
