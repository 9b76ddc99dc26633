using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the saved coins, refreshed every frame so a purchase shows at once.
/// </summary>
public class CoinBar : MonoBehaviour
{
    private Text lbl_Coin;

    void Awake()
    {
        lbl_Coin = Gutil.FindChirdInParent("lbl_Coin", transform).GetComponent<Text>();
    }

    void Update()
    {
        lbl_Coin.text = Gutil.Addk(Singleton.Instance.m_GameDataMgr.m_Coin);
    }
}
