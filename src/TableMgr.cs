/*
 * Both tables are parsed with JsonUtility when the shared instance is built, and rows are then
 * looked up by id in list order.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The skin tables, read once from Resources Table/RoleSkin and Table/BulletSkin.
/// </summary>
public class TableMgr
{
    public static TableMgr Instance = new TableMgr();

    /// <summary>
    /// Both files are read as the shared instance is built, before any lookup can run.
    /// </summary>
    private RoleSkin m_RoleSkin = JsonUtility.FromJson<RoleSkin>(Resources.Load<TextAsset>("Table/RoleSkin").text);
    private BulletSkin m_BulletSkin = JsonUtility.FromJson<BulletSkin>(Resources.Load<TextAsset>("Table/BulletSkin").text);

    public List<RoleSkin.Param> GetRoleSkinParamAll()
    {
        return m_RoleSkin.param;
    }

    public RoleSkin.Param GetRoleSkinParam(int id)
    {
        // Find gives the first row with that RoleId, or null when none matches.
        return m_RoleSkin.param.Find(param => param.RoleId == id);
    }

    public List<BulletSkin.Param> GetBulletSkinParamAll()
    {
        return m_BulletSkin.param;
    }

    public BulletSkin.Param GetBulletSkinParam(int id)
    {
        return m_BulletSkin.param.Find(param => param.Id == id);
    }
}
