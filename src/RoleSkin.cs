using System.Collections.Generic;

[System.Serializable]
public class RoleSkin
{
    public List<Param> param = new List<Param>();

    /// <summary>
    /// How a role skin is unlocked: with coins, by watching ads, or by buying no-ads.
    /// </summary>
    public enum UnLockType
    {
        RITCH,
        ADS,
        NOADS
    }

    [System.Serializable]
    public class Param
    {
        public int RoleId;
        public string RoleSkinName;
        /// <summary>
        /// Coins for a RITCH skin; the number of ad views for an ADS skin.
        /// </summary>
        public float RoleSkinPrice;
        public string RolePath;
        public int Type;
    }
}
