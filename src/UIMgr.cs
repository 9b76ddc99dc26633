using System.Collections.Generic;
using UnityEngine;

public class UIMgr
{
    private Canvas m_Canvas;
    private List<KeyValuePair<ViewName, ViewBase>> m_Views = new List<KeyValuePair<ViewName, ViewBase>>();

    public Canvas GetCanvas()
    {
        if (m_Canvas == null)
        {
            m_Canvas = new GameObject("Canvas").AddComponent<Canvas>();
        }
        return m_Canvas;
    }

    /// <summary>
    /// Puts the view on top, registers its events, then builds it.
    /// </summary>
    public void Show(ViewName name, ViewBase view)
    {
        m_Views.Add(new KeyValuePair<ViewName, ViewBase>(name, view));
        view.OnRegister();
        view.Init();
    }

    /// <summary>
    /// Drops the view; the view that is then on top, if any, is told through BackToMe.
    /// </summary>
    public void CloseView(ViewName name)
    {
        int index = m_Views.FindIndex(view => view.Key == name);
        ViewBase closed = m_Views[index].Value;
        m_Views.RemoveAt(index);
        closed.OnUnRegister();
        closed.Exit();
        if (m_Views.Count > 0)
        {
            m_Views[m_Views.Count - 1].Value.BackToMe();
        }
    }
}
