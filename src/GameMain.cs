using UnityEngine;

/// <summary>
/// The start object: it joins the ad SDK and the player to the managers and opens the skin screen.
/// </summary>
public class GameMain : MonoBehaviour
{
    void Start()
    {
        Singleton.Instance.m_GSdk = gameObject.AddComponent<GSdk>();
        Singleton.Instance.m_GameMgr.m_Player = new GameObject("Player").AddComponent<Player>();
        Singleton.Instance.m_UIMgr.Show(ViewName.Skin, new SkinView());
    }
}
