using UnityEngine;

public class Player : MonoBehaviour
{
    /// <summary>
    /// The role skin tried for one round after an ad; the saved skin stays.
    /// </summary>
    public int m_TempSkinId;
    private GameObject m_Skin;

    void Awake()
    {
        Singleton.Instance.m_EventMgr.AddEvent(EventName.UpdatePlayerSkin, OnUpdatePlayerSkin);
    }

    void OnDestroy()
    {
        Singleton.Instance.m_EventMgr.RemoveEvent(EventName.UpdatePlayerSkin, OnUpdatePlayerSkin);
    }

    /// <summary>
    /// Shows the model of the trial skin in place of the one shown before.
    /// </summary>
    void OnUpdatePlayerSkin(int id, object param)
    {
        if (m_Skin != null)
        {
            GameObject.Destroy(m_Skin);
        }
        m_Skin = Gutil.InstanceGameObject("Player/PlayerSkin/" + TableMgr.Instance.GetRoleSkinParam(m_TempSkinId).RolePath, gameObject);
    }
}
