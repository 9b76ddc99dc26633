using UnityEngine;

/// <summary>
/// The saved game, kept in PlayerPrefs. A skin id of 0 means no skin has been chosen yet.
/// </summary>
public class GameDataMgr
{
    public int m_Coin
    {
        get { return PlayerPrefs.GetInt("Coin"); }
        set { PlayerPrefs.SetInt("Coin", value); }
    }

    public int m_RoleSkinId
    {
        get { return PlayerPrefs.GetInt("RoleSkinId"); }
        set { PlayerPrefs.SetInt("RoleSkinId", value); }
    }

    public int m_BulletSkinId
    {
        get { return PlayerPrefs.GetInt("BulletSkinId"); }
        set { PlayerPrefs.SetInt("BulletSkinId", value); }
    }

    public void SetRoleSkinUnLock(int id)
    {
        PlayerPrefs.SetInt("RoleSkinUnLock" + id, 1);
    }

    /// <summary>
    /// An ADS skin is unlocked once its watched ads reach its RoleSkinPrice; any other skin once
    /// SetRoleSkinUnLock has been called for it.
    /// </summary>
    public bool IsRoleSkinUnLock(RoleSkin.Param param)
    {
        if (param.Type == (int)RoleSkin.UnLockType.ADS)
        {
            return GetRoleSkinAdsTimes(param.RoleId) >= param.RoleSkinPrice;
        }
        return PlayerPrefs.GetInt("RoleSkinUnLock" + param.RoleId) == 1;
    }

    public int GetRoleSkinAdsTimes(int id)
    {
        return PlayerPrefs.GetInt("RoleSkinAdsTimes" + id);
    }

    /// <summary>
    /// Adds one watched ad to the skin's count.
    /// </summary>
    public void SetRoleSkinAdsTimes(int id)
    {
        PlayerPrefs.SetInt("RoleSkinAdsTimes" + id, GetRoleSkinAdsTimes(id) + 1);
    }

    public void SetBulletSkinUnLock(int id)
    {
        PlayerPrefs.SetInt("BulletSkinUnLock" + id, 1);
    }

    public bool IsBulletSkinUnLock(int id)
    {
        return PlayerPrefs.GetInt("BulletSkinUnLock" + id) == 1;
    }
}
