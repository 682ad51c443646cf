/*
 * Registers a handler for the Data Pad class on the notification centre. It checks that the
 * message the handler gets is the one addressed to the Data Pad, not the earlier one for another
 * class, and that it carries its Int32 payload of 7.
 */
using System.Threading;
using InterfaceFactoryNS;
using Xunit;

/// <summary>The notification centre the back end made with its form (its GUI-thread queue needs that form's loop).</summary>
[Collection("Back end")]
public class NotificationTests
{
    /// <summary>
    /// The fixture is taken only so that the back end, and the notification centre made with its
    /// form, exist first.
    /// </summary>
    public NotificationTests(BackEndFixture backEnd)
    {
    }

    [Fact]
    public void ARegisteredHandlerGetsTheMessagesAddressedToItsClassOnly()
    {
        var nc = NotificationCenterV2.GetNc();
        var got = new ManualResetEventSlim();
        EventMessageV2 received = null;
        nc.Register((s, m) => { received = m; got.Set(); }, ClassId.DataPadE);

        nc.RegisterEvent(new EventMessageV2(ClassId.ChartViewE, ClassId.FileActionE, RalvivoThreadsV2.CurrentThread, MessageId.SamplingStartedE));
        nc.RegisterEvent(new EventMessageV2(ClassId.ChartViewE, ClassId.DataPadE, RalvivoThreadsV2.CurrentThread, MessageId.NewRecordAddE, PayLoadType.Int32E, 7));

        Assert.True(got.Wait(5000));
        Assert.Equal(MessageId.NewRecordAddE, received.MessageId);
        Assert.Equal(7, received.MessageData);
    }
}
