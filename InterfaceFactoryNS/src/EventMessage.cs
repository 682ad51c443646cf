/*
 * A message type whose sender and receiver are the same class id, built on EventMessageV2. It
 * carries an update kind, an error object, and either an enabled flag or a text.
 */
namespace InterfaceFactoryNS
{
  internal class NC_PowerLabMessages
  {
  }

  public class PowerLabEventMessage : EventMessageV2
  {
    public PowerLabEventMessage(PowerLabUpdateEvent newEvents, bool newEnabled,Error errMessage,
      RalvivoThreadsV2 needMainThread = RalvivoThreadsV2.MainThread) : base(ClassId.PowerLabMessageE,
      ClassId.PowerLabMessageE, needMainThread)
    {
 
      pEvents = newEvents;
      enabled = newEnabled;
      // message is set to null, so a receiver of this form sees no text alongside the flag.
      this.message = null;
      this.errorMessage = errMessage;
    }

    public PowerLabEventMessage(PowerLabUpdateEvent newEvents, string messageI,Error errMessage,
      RalvivoThreadsV2 needMainThread = RalvivoThreadsV2.MainThread) : base(ClassId.PowerLabMessageE,
      ClassId.PowerLabMessageE, needMainThread)
    {
    
      // enabled is not assigned here, so it keeps its default of false.
      this.pEvents = newEvents;
      this.message = messageI;
      this.errorMessage = errMessage;
    }

    public PowerLabUpdateEvent pEvents { get; set; }

    public string message { get; set; }

    public bool enabled { get; set; }

    public Error errorMessage { get; set; }
  }
}
