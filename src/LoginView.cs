/*
 * Builds the LoginUI prefab on the shared canvas in Init and destroys that copy in Exit.
 */
using UnityEngine;

public class LoginView : ViewBase
{
    private GameObject m_LoginUI;

    public override void Init()
    {
        m_LoginUI = Gutil.InstanceGameObject("UI/LoginUI", Singleton.Instance.m_UIMgr.GetCanvas().gameObject);
    }

    public override void Exit()
    {
        GameObject.Destroy(m_LoginUI);
    }
}
