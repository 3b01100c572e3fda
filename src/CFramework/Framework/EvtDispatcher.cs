/*
 * Static event hub keyed by the Events enum. Listeners register a callback that receives the
 * trigger's argument array, and Trigger calls them in the order they were added. Adding the same
 * callback twice makes it run twice, and RemoveListener removes one occurrence.
 */
using System;
using System.Collections.Generic;

public static class EvtDispatcher
{
    private static readonly Dictionary<Events, List<Action<object[]>>> m_listeners = new Dictionary<Events, List<Action<object[]>>>();

    public static void AddListener(Events evt, Action<object[]> cb)
    {
        if (!m_listeners.TryGetValue(evt, out var list))
        {
            list = new List<Action<object[]>>();
            m_listeners.Add(evt, list);
        }
        list.Add(cb);
    }

    public static void RemoveListener(Events evt, Action<object[]> cb)
    {
        if (m_listeners.TryGetValue(evt, out var list))
        {
            list.Remove(cb);
        }
    }

    public static void Trigger(Events evt, params object[] args)
    {
        if (m_listeners.TryGetValue(evt, out var list))
        {
            // Iterates over a copy, so a callback that adds or removes listeners during Trigger
            // does not break the loop; such changes apply from the next Trigger.
            var cbs = list.ToArray();
            for (int i = 0; i < cbs.Length; i++)
            {
                cbs[i](args);
            }
        }
    }
}
