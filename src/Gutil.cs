using UnityEngine;

public class Gutil
{
    /// <summary>
    /// Instantiates the prefab at Resources path under parent.
    /// </summary>
    public static GameObject InstanceGameObject(string path, GameObject parent)
    {
        return Object.Instantiate(Resources.Load<GameObject>(path), parent.transform);
    }

    /// <summary>
    /// Finds the descendant of parent called name at any depth, inactive ones included; null when
    /// there is none.
    /// </summary>
    public static Transform FindChirdInParent(string name, Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            Transform found = child.gameObject.name == name ? child : FindChirdInParent(name, child);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// Puts a coin bar under parent. No caller gives the flag a use.
    /// </summary>
    public static GameObject CreateCoinBarUI(GameObject parent, bool flag)
    {
        return InstanceGameObject("UI/CoinBar", parent);
    }

    /// <summary>
    /// Puts a render rig under parent, so it goes with the parent. Each index sets the rig 100
    /// units further along x, so rigs of different index do not see each other's models.
    /// </summary>
    public static GameObject CreateCamerRender(GameObject parent, int index)
    {
        GameObject render = InstanceGameObject("UI/CameraRender", parent);
        render.transform.localPosition = new Vector3(100 * index, 0, 0);
        return render;
    }

    /// <summary>
    /// Writes n as it is below 1000, else in thousands with at most one decimal: 1500 is "1.5k",
    /// 2000 is "2k".
    /// </summary>
    public static string Addk(int n)
    {
        if (n < 1000)
        {
            return n.ToString();
        }
        return (n / 1000f).ToString("0.#") + "k";
    }
}
