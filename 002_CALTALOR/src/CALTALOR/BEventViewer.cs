namespace CALTALOR {
public class BEventViewer
{
  public static EventTypeEnabledFilterDelegate EventTypeEnabledFilter {
    set {
      QUAVENIA.PrivateBEventViewer.SetEventTypeEnabledFilterDelegate(value);
    }
  }

  public static NotifyEventDelegate NotifyEvent {
    set {
      QUAVENIA.PrivateBEventViewer.SetNotifyEventDelegate(value);
    }
  }

  public enum BLeventtype
  {
    /** Traces with debugging level information */
    BL_EVENT_TYPE_TRACE_DEBUG = 0,
    /** Traces with normal level information */
    BL_EVENT_TYPE_TRACE_INFO = 1,
    /** Traces with warning level information */
    BL_EVENT_TYPE_TRACE_WARN = 2,
    /** Traces with error level information */
    BL_EVENT_TYPE_TRACE_ERROR = 3,
    /** I/O exceptions */
    BL_EVENT_TYPE_IO_EXCEPTION = 4
  }

  public delegate bool EventTypeEnabledFilterDelegate(BLeventtype eventType);

  public enum BLeventcode
  {
    /** No specific event code (for default traces) */
    BL_EVENT_CODE_GENERIC = 0,
    /** Service offline */
    BL_EVENT_CODE_IO_CONNECTION_FAILED,
    /** Connection restablished after a longer outage */
    BL_EVENT_CODE_IO_CONNECTION_RESTABLISHED
  }

  public delegate void NotifyEventDelegate(BLeventtype eventType, BLeventcode eventCode, string message);

  internal static void InternalNotifyEvent(BLeventtype eventtype, BLeventcode eventcode, string message)
  {
    QUAVENIA.PrivateBEventViewer.InternalNotifyEvent(eventtype, eventcode, message);
  }
}

} /* namespace CALTALOR */
