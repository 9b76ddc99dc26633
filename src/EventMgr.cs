using System;
using System.Collections.Generic;

public class EventMgr
{
    private Dictionary<EventName, Action<int, object>> m_Events = new Dictionary<EventName, Action<int, object>>();

    public void AddEvent(EventName name, Action<int, object> callBack)
    {
        Action<int, object> calls;
        m_Events.TryGetValue(name, out calls);
        m_Events[name] = calls + callBack;
    }

    public void RemoveEvent(EventName name, Action<int, object> callBack)
    {
        Action<int, object> calls;
        m_Events.TryGetValue(name, out calls);
        m_Events[name] = calls - callBack;
    }

    /// <summary>
    /// Calls each handler with (name as int, param). The handlers are the ones registered when the
    /// dispatch starts, so a handler may add or remove handlers while it runs.
    /// </summary>
    public void DisEvent(EventName name, object param)
    {
        Action<int, object> calls;
        m_Events.TryGetValue(name, out calls);
        if (calls != null)
        {
            calls((int)name, param);
        }
    }
}
