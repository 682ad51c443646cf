/*
 * Message bus that routes EventMessageV2 objects to handlers registered per ClassId. RegisterEvent
 * puts each message on one of two FIFO queues and signals the matching AutoResetEvent. One worker
 * thread drains the background queue and runs those handlers itself; a second worker hands
 * draining of the main queue to the GUI thread through Form.Invoke, or drains it directly in
 * testing mode. One process-wide instance is created from a Form and fetched with GetNc.
 * MessageData is a separate tagged holder for one or two numbers or a channel list.
 */
namespace InterfaceFactoryNS
{
  using System;
  using System.Collections.Generic;
  using System.Linq.Expressions;
  using System.Runtime.Remoting.Messaging;
  using System.Threading;
  using System.Windows.Forms;
  using RalvivoCommon;

  /// <summary>
  /// Holds the multicast delegate for one ClassId. Combine and Remove return new delegates, so
  /// adding a handler twice makes it run twice, and Remove drops only its last occurrence.
  /// </summary>
  public class EventHandlersClassV2
  {
    public EventHandler<EventMessageV2> EvHandler { get; set; }

    public void Add(EventHandler<EventMessageV2> obj)
    {
      EvHandler = (EventHandler<EventMessageV2>) Delegate.Combine(EvHandler, obj);
    }

    public void Remove(EventHandler<EventMessageV2> obj)
    {
      EvHandler = (EventHandler<EventMessageV2>) Delegate.Remove(EvHandler, obj);
    }
  }

  /// <summary>
  /// List-backed FIFO; TryDequeue takes index 0, which shifts the remaining items down.
  /// </summary>
  public class MyConcurrentQueue
  {
    private List<EventMessageV2> _mList;

    public MyConcurrentQueue()
    {
      this._mList = new List<EventMessageV2>();
    }

    /// <summary>
    /// The lock object is static, so every queue instance shares it, and an enqueue on one queue
    /// waits while another queue is being dequeued.
    /// </summary>
    private static readonly object LockerQueue = new object();

    public void Enqueue(EventMessageV2 newEvent)
    {
      lock (LockerQueue)
      {
        _mList.Add(newEvent);
      }
    }

    /// <summary>
    /// When empty it returns false with a null message, which ends the drain loops.
    /// </summary>
    public bool TryDequeue(out EventMessageV2 eventMessage)
    {
      lock (LockerQueue)
      {
        if (_mList.Count > 0)
        {
          eventMessage = _mList[0];
          _mList.RemoveAt(0);
          return true;
        }
        else
        {
          eventMessage = null;
          return false;
        }
      }
    }
  }

  public class NotificationCenterV2
  {
    public delegate void ProcessMessagesDel(bool runNow);

    /// <summary>
    /// Bound to ProcessMessagesMain in the constructor so Form.Invoke can run the main-queue drain
    /// on the GUI thread.
    /// </summary>
    public ProcessMessagesDel ProcessMessagesCallBackMainThread;

  private  readonly EventHandlersClassV2[] _mEventHandlers;

   
    private  readonly MyConcurrentQueue _mEvents;
    private  readonly MyConcurrentQueue _mEventsMain;

    private static NotificationCenterV2 _gNotificationCenter;

    private  readonly Form _callBackFormMainThread;

    private readonly bool _mProcessMessages = true;

    /// <summary>
    /// If an instance already exists it is returned and the form argument is ignored.
    /// </summary>
    public static NotificationCenterV2 CreateNotificationCenter(Form form)
    {
      return _gNotificationCenter ?? (_gNotificationCenter = new NotificationCenterV2(form));
    }

    public static bool NcExist()
    {
      if (_gNotificationCenter == null)
      {
        return false;
      }
      return true;
    }


    public static NotificationCenterV2 GetNc()
    {
      return _gNotificationCenter;
    }

    /// <summary>
    /// Takes effect only when no instance exists yet; later calls change nothing.
    /// </summary>
    public static void SetNotificationCenter(NotificationCenterV2 ns)
    {
      if (_gNotificationCenter == null)
      {
        _gNotificationCenter = ns;
      }
    }

    private NotificationCenterV2(Form form)
    {
      // The wait handles and queues are created before either thread starts, because each thread
      // waits on its handle as soon as it runs.
      this._mReadyLock = new  AutoResetEvent(false);
      this._mReadyLockMain = new  AutoResetEvent(false);

      this._mEvents  = new MyConcurrentQueue();
      this._mEventsMain = new MyConcurrentQueue();
      this.ProcessMessagesCallBackMainThread = new ProcessMessagesDel(this.ProcessMessagesMain);

      this._callBackFormMainThread = form;

      // One handler slot per ClassId member, indexed by the member's numeric value, so any ClassId
      // used must have a value below the member count.
      _mEventHandlers = new EventHandlersClassV2[Enum.GetValues(typeof(ClassId)).Length];

      // This worker drains the background queue, and handlers for those messages run on this
      // thread rather than the GUI thread.
      Thread backgroundThread = new Thread(ProcessMessagesHelper) {Name = "Notification BackGround"};

      backgroundThread.Start();
      backgroundThread.IsBackground = true;

      // This worker only waits for main-queue signals and then passes the drain to the GUI thread.
      Thread backgroundThreadMain = new Thread(ProcessMessagesHelperMain) {IsBackground = true, Name = "Notification Main"};

      backgroundThreadMain.Start();
    }

    /// <summary>
    /// Makes the main-queue worker drain the queue on its own thread instead of calling
    /// Form.Invoke, so no running message loop is needed.
    /// </summary>
    public void EnableTestingMode()
    {
      _mUnitTestMode = true;
    }

    /// <summary>
    /// The slot for a ClassId is created on its first registration.
    /// </summary>
    public void Register(EventHandler<EventMessageV2> obj, ClassId messageId)
    {
      var i = (long)messageId;

      if (_mEventHandlers[i] == null)
      {
        _mEventHandlers[i] = new EventHandlersClassV2();
      }

      _mEventHandlers[i].Add(obj);
    }

    public void DeRegister(EventHandler<EventMessageV2> obj , ClassId forEvent)
    {
      var i = (long)forEvent;

      // Nothing was ever registered for this ClassId, so there is nothing to remove.
      if (_mEventHandlers[i] == null) return;

      _mEventHandlers[i].Remove(obj);
    }

    /// <summary>
    /// Only queues and signals; handlers run later on a worker or the GUI thread. An exception
    /// while queuing is logged and not rethrown.
    /// </summary>
    public void RegisterEvent(EventMessageV2 newEvent)
    {
      try
      {
        if (!_mProcessMessages)// stopped for will app quit
        {
          return;
        }

        // Value 0 of RalvivoThreadsV2 selects the GUI-thread queue; every other value goes to the
        // background queue.
        if ( (int) newEvent.MainThread == 0) 
        {
          _mEventsMain.Enqueue(newEvent);

          // An AutoResetEvent merges several Set calls made before the worker wakes into one
          // wake-up, which is why each drain empties the whole queue.
          _mReadyLockMain.Set(); // get the back ground process to wake up
        }
        else 
        {
          _mEvents.Enqueue(newEvent); // read as fifo from another thread

          _mReadyLock.Set(); // get the back ground process to wake up
        }


      }
      catch (Exception exception)
      {
        DebugAssertError.AssertException(IssueLevelE.ERROR, exception);
      }
    }

    private void ProcessMessagesHelper()
    {
      while (true)
      {
        // A message queued after a drain finishes has signalled the event again, so the next
        // WaitOne returns at once and picks it up.
        this._mReadyLock.WaitOne();
        this.ProcessMessages(true);
      }
    }

    private void ProcessMessagesHelperMain()
    {
      while (true)
      {
        this._mReadyLockMain.WaitOne();

        if (_mUnitTestMode)
        {
          ProcessMessagesMain(true);
        }
        else
        {
          try 
          {
            // Invoke blocks this worker until the GUI thread finishes draining. Any exception,
            // from a handler or from a form that can no longer invoke, is swallowed so the loop
            // keeps running.
            this._callBackFormMainThread.Invoke(ProcessMessagesCallBackMainThread ,true ); // Run in GUI Thread
          }
          catch (Exception)
          { 
          }
        }
         
      }
    }

    /// <summary>
    /// Sends each message to the handlers registered for its Receiver; a message with no handlers
    /// is dropped. EveryOneE is not broadcast here, so it reaches only handlers registered under
    /// EveryOneE itself.
    /// </summary>
    public void ProcessMessages(bool runNow)
    {
      while (_mEvents.TryDequeue(out var newEvent))
      {
        if (!this._mProcessMessages) return; // skip everything as we want to quit as soon as possible

        var classIdIndex = (int) newEvent.Receiver;

        if (_mEventHandlers[classIdIndex] == null) continue;

        var handler = _mEventHandlers[classIdIndex].EvHandler;
        handler?.Invoke(this, newEvent);
        continue;
      }
    }


    public void ProcessMessagesMain(bool runNow)
    {
      while (_mEventsMain.TryDequeue(out var newEvent))
      {

        if (!this._mProcessMessages) return; // skip everything as we want to quit as soon as possible

         var classIdIndex = (int)newEvent.Receiver;

        // Messages addressed to EveryOneE are broadcast to every registered handler.
        if (classIdIndex == ((int)ClassId.EveryOneE))
        {
          foreach (var eventHandler in _mEventHandlers) // for main thread
          {
            var handler = eventHandler?.EvHandler;
            handler?.Invoke(this, newEvent);
          }
        }
        else
        {
          if (_mEventHandlers[classIdIndex] == null) continue;

          var handler = _mEventHandlers[classIdIndex].EvHandler;
          handler?.Invoke(this, newEvent);
          continue;
        }
      }
    }
    private AutoResetEvent _mReadyLock;
    private AutoResetEvent _mReadyLockMain;
    private bool _mUnitTestMode;
  }

  /// <summary>
  /// Tagged value holder: each constructor records which DataPairsE shape it stores, and the
  /// getters read the same two long slots back, narrowed to int or byte.
  /// </summary>
  public class MessageData
  {
    private long MElement1 { get; set; }
    private long MElement2 { get; set; }
    private readonly int[] _mChans;
    private readonly DataPairsE _mType;

    public enum  DataPairsE
    {
      NoSetE,
      OneLongE,
      TwoLongE,
      TwoByteE,
      TwoShortE,
      ChannelList,
      ChannelAndObjectList,
    }

    private void CheckType(DataPairsE type , DataPairsE type2 = DataPairsE.NoSetE, DataPairsE type3 = DataPairsE.NoSetE)
    {
      if (type != this._mType)
      {
        if ((type2 != this._mType) || (type2 == DataPairsE.NoSetE))
        {
          if ((type3 == DataPairsE.NoSetE))
          if (type3 != this._mType)
          {
            DebugAssertError.Assert0();
          }
        }
      }
    }

    public DataPairsE DataType()
    {
      return this._mType;
    }

    public MessageData(long element1)
    {
      this._mType = DataPairsE.OneLongE;
      this.MElement1 = element1;
    }

    public MessageData(long element1, long element2)
    {
      this._mType = DataPairsE.TwoLongE;
      this.MElement1 = element1;
      this.MElement2 = element2;
    }

    /// <summary>
    /// The int pair is widened into the long slots and tagged TwoShortE.
    /// </summary>
    public MessageData(int element1, int element2)
    {
      this._mType = DataPairsE.TwoShortE;
      this.MElement1 = element1;
      this.MElement2 = element2;
    }

    public MessageData(byte element1, byte element2)
    {
      this._mType = DataPairsE.TwoByteE;
      this.MElement1 = element1;
      this.MElement2 = element2;
    }

    /// <summary>
    /// Keeps a reference to the caller's array rather than a copy, so later changes to that array
    /// show up through GetChanList.
    /// </summary>
    public MessageData(int element1, int[] chan)
    {
     this._mType = DataPairsE.ChannelList;
      this.MElement1 = element1;
      this._mChans = chan;
    }

    public long GetElementLong1()
    {
      this.CheckType(DataPairsE.OneLongE, DataPairsE.TwoLongE, DataPairsE.ChannelList);

      return this.MElement1;
    }

    public long GetElementLong2()
    {
      this.CheckType(DataPairsE.TwoLongE);

      return this.MElement2;
    }

    public int GetElementShort1()
    {
      this.CheckType(DataPairsE.TwoShortE, DataPairsE.OneLongE,DataPairsE.ChannelList);

      // Narrowing a long to int keeps only the low 32 bits in an unchecked context, so a value
      // above int.MaxValue comes back changed.
      return (int)this.MElement1;
    }

    public int GetElementShort2()
    {
      this.CheckType(DataPairsE.TwoShortE);

      return (int)this.MElement2;
    }

    public byte GetElementByte1()
    {
      this.CheckType(DataPairsE.TwoByteE);

      // Only the low 8 bits survive the cast; a stored 300 would come back as 44.
      return (byte)this.MElement1;
    }

    public byte GetElementByte2()
    {
      this.CheckType(DataPairsE.TwoByteE);

      return (byte)this.MElement2;
    }

    public int[] GetChanList()
    {
      this.CheckType(DataPairsE.ChannelList, DataPairsE.ChannelAndObjectList);

      return this._mChans;
    }
  }
}
