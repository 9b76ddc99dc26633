/// <summary>
/// What the ad SDK reports: the ad site and the request time that asked for the ad.
/// </summary>
[System.Serializable]
public class AdsitData
{
    public string adSite;
    public long adReqTime;
}
