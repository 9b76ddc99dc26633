/*
 * A view that, when shown, puts the GamePlayUI prefab on the shared canvas and destroys it on
 * exit.
 */
using UnityEngine;

public class GamePlayView : ViewBase
{
    private GameObject m_GamePlayUI;

    public override void Init()
    {
        m_GamePlayUI = Gutil.InstanceGameObject("UI/GamePlayUI", Singleton.Instance.m_UIMgr.GetCanvas().gameObject);
    }

    public override void Exit()
    {
        GameObject.Destroy(m_GamePlayUI);
    }
}
