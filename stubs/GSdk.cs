// Stand-in for the ad SDK; no ad is shown. An ad for a site loads one frame after it is asked
// for, and "plays" at once when displayed. It raises the game's own ad events.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GSdk : MonoBehaviour
{
    private HashSet<string> m_Loaded = new HashSet<string>();
    private Dictionary<string, long> m_Loading = new Dictionary<string, long>();

    /// <summary>
    /// True when an ad for adSite is loaded. Else a load starts; it ends on the next frame with
    /// AdRequestCallBack carrying adSite and reqTime.
    /// </summary>
    public bool AdAvailable(string adSite, long reqTime)
    {
        if (m_Loaded.Contains(adSite))
        {
            return true;
        }
        m_Loading[adSite] = reqTime;
        return false;
    }

    public void DisplayAd(string adSite, long reqTime)
    {
        if (m_Loaded.Remove(adSite))
        {
            System.Console.WriteLine("ad: " + adSite + " plays");
            Singleton.Instance.m_EventMgr.DisEvent(EventName.AdMoiveEnd, Json(adSite, reqTime));
            Singleton.Instance.m_EventMgr.DisEvent(EventName.AdClose, Json(adSite, reqTime));
        }
    }

    void Update()
    {
        foreach (KeyValuePair<string, long> request in m_Loading.ToList())
        {
            m_Loading.Remove(request.Key);
            m_Loaded.Add(request.Key);
            Singleton.Instance.m_EventMgr.DisEvent(EventName.AdRequestCallBack, Json(request.Key, request.Value));
        }
    }

    private static string Json(string adSite, long reqTime)
    {
        return JsonUtility.ToJson(new AdsitData { adSite = adSite, adReqTime = reqTime });
    }
}
