/*
 * The bullet skin table as read from JSON: rows of id, name, price and skin path.
 */
using System.Collections.Generic;

[System.Serializable]
public class BulletSkin
{
    public List<Param> param = new List<Param>();

    [System.Serializable]
    public class Param
    {
        public int Id;
        public string Name;
        public int Price;
        public string SkinPath;
    }
}
