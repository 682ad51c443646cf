/*
 * Base message passed through the notification center. It records sender and receiver class ids, a
 * message id, which queue and thread should handle it, and up to two payloads, each tagged with a
 * PayLoadType. Each instance gets a serial Uid from a static counter.
 */
namespace InterfaceFactoryNS
{
  using System;

  public class EventMessageV2 : EventArgs
  {
    public EventMessageV2(ClassId sender, ClassId receiver, RalvivoThreadsV2 nMt, MessageId messageId = MessageId.NotSetE,
      PayLoadType payLoadT = PayLoadType.None, object data = null,
      PayLoadType payLoadT2 = PayLoadType.None, object data2 = null)
    {
      Sender = sender;
      Receiver = receiver;
      MessageId = messageId;

      MainThread = nMt;
      // Post-increment gives the first message Uid 0 and the next one 1; the counter is static, so
      // derived message types share one sequence.
      Uid = _messageCounter++;
      PayLoadType = payLoadT;
      MessageData = data;

      PayLoadType2 = payLoadT2;
      MessageData2 = data2;
    }

    public ClassId Sender { get; protected set; }
    public ClassId Receiver { get; protected set; }
    public long Uid { get; protected set; }
    public MessageId MessageId { get; protected set; }
    public RalvivoThreadsV2 MainThread { get; protected set; }
    public PayLoadType PayLoadType { get; protected set; }
    public object MessageData { get; protected set; }
    public PayLoadType PayLoadType2 { get; protected set; }
    public object MessageData2 { get; protected set; }


    public const int Noset = -1;

    private static long _messageCounter;
  }
}
