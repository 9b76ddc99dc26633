/*
 * Tests that drive the skin screen through the host, the way a player would. The constructor
 * deletes the prefs file, replaces the static Singleton and starts the host. Tests then press
 * buttons by name and read labels, button visibility and the preview rigs found under the UI
 * canvas. Parallel runs are disabled because every test shares the static Singleton, the static
 * Input and the prefs file. The last tests check that saved state survives a restart, that an old
 * ad reply is ignored, and that EventMgr dispatch survives a handler removing handlers.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the host does, on a new saved game, and presses buttons through
/// the host's commands.
/// </summary>
public class SkinViewTests
{
    public SkinViewTests()
    {
        // With no prefs file, the start below loads no earlier coins, unlocks or ad counts.
        // File.Delete does not throw when the file is missing.
        File.Delete("PlayerPrefs.txt");
        NewStart();
    }

    private static void NewStart()
    {
        // A new Singleton drops every manager from the last test. SavedGameLastsToTheNextStart
        // calls this again without deleting the file, to reload what was saved.
        Singleton.Instance = new Singleton();
        Host.Start();
    }

    private static GameDataMgr Data
    {
        get { return Singleton.Instance.m_GameDataMgr; }
    }

    private static Transform Find(string name)
    {
        return Gutil.FindChirdInParent(name, Singleton.Instance.m_UIMgr.GetCanvas().transform);
    }

    private static bool Shown(string name)
    {
        return Find(name) != null && Find(name).gameObject.activeInHierarchy;
    }

    private static string Label(string name)
    {
        // Assumes the named object exists and carries a Text component.
        return Find(name).GetComponent<Text>().text;
    }

    private static void Click(params string[] names)
    {
        foreach (string name in names)
        {
            // Names are sent as separate commands, in order, so one call can page, buy and select.
            Host.Command("click " + name);
        }
    }

    /// <summary>The role rig first, then the bullet rig.</summary>
    private static List<CameraRenderTex> Rigs()
    {
        return Find("SkinUI(Clone)").m_Children.Select(child => child.GetComponent<CameraRenderTex>()).Where(rig => rig != null).ToList();
    }

    /// <summary>The names of the models that the rig shows, and its camera's distance to them.</summary>
    private static string Preview(CameraRenderTex rig)
    {
        // Only active models under the rig's position count. The distance is measured to the first
        // of them, so at least one must be active.
        List<Transform> shown = rig.GetPos().transform.m_Children.Where(model => model.gameObject.activeSelf).ToList();
        // The camera-to-model length is printed with one decimal, as in "Ranger(Clone) 2.6".
        float distance = (rig.GetCamera().transform.position - shown[0].position).Numerics.Length();
        return string.Join(",", shown.Select(model => model.gameObject.name)) + " " + distance.ToString("0.0");
    }

    [Fact]
    public void OpenShowsFirstRowsAndCoinsWithoutAd()
    {
        Data.m_Coin = 1500;
        // The frame redraws the coin label, which shows 1500 as "1.5k".
        Host.RunFrame();
        Assert.Equal("Rookie", Label("lbl_RoleSkinName"));
        Assert.Equal("0", Label("lbl_RoleUnLockCost"));
        Assert.Equal("Basic", Label("lbl_BulletSkinName"));
        Assert.Equal("0", Label("lbl_BulletUnLockCost"));
        Assert.Equal("1.5k", Label("lbl_Coin"));
        Assert.True(Shown("btn_RoleUnLock") && Shown("btn_TryRole") && Shown("btn_BulletUnLock") && Shown("btn_TryBullet"));
        Assert.False(Shown("btn_RoleUnLockAds") || Shown("btn_RoleSelectSkin") || Shown("btn_RoleUsing") || Shown("btn_BulletSelectSkin") || Shown("btn_BulletUsing"));
        Assert.Equal(0, Data.GetRoleSkinAdsTimes(1));
    }

    [Fact]
    public void RolePagesBothWaysAndWraps()
    {
        Click("btn_RoleDown");
        Assert.Equal("Ranger", Label("lbl_RoleSkinName"));
        Assert.Equal("500", Label("lbl_RoleUnLockCost"));
        // Ranger costs 500, which the new save cannot pay, so its unlock button is shown but not
        // interactable.
        Assert.False(Find("btn_RoleUnLock").GetComponent<Button>().interactable);
        Assert.Equal("Ranger(Clone) 2.6", Preview(Rigs()[0]));
        // Up moves backwards: from Ranger, two presses pass Rookie and wrap to Wizard, the last
        // skin. One more Up reaches the 2k skin, and two Downs wrap from Wizard back to Rookie.
        Click("btn_RoleUp", "btn_RoleUp");
        Assert.Equal("Wizard", Label("lbl_RoleSkinName"));
        Assert.Equal("x5", Label("lbl_RoleUnLockAds"));
        Assert.Equal("Wizard(Clone) 2.2", Preview(Rigs()[0]));
        Click("btn_RoleUp");
        Assert.Equal("2k", Label("lbl_RoleUnLockCost"));
        Click("btn_RoleDown", "btn_RoleDown");
        Assert.Equal("Rookie(Clone) 2.0", Preview(Rigs()[0]));
    }

    [Fact]
    public void BulletPagesBothWaysAndWraps()
    {
        // Up from the first bullet wraps to Plasma, the last. Two Downs pass Basic and land on
        // Fire.
        Click("btn_BulletUp");
        Assert.Equal("Plasma", Label("lbl_BulletSkinName"));
        Assert.Equal("2.5k", Label("lbl_BulletUnLockCost"));
        Assert.Equal("Plasma(Clone) 2.0", Preview(Rigs()[1]));
        Click("btn_BulletDown", "btn_BulletDown");
        Assert.Equal("Fire", Label("lbl_BulletSkinName"));
        Assert.Equal("Fire(Clone) 2.0", Preview(Rigs()[1]));
    }

    [Fact]
    public void RoleSkinIsBoughtOnlyWithEnoughCoins()
    {
        Data.m_Coin = 499;
        // 499 is one short of Ranger's 500, so the press changes nothing.
        Click("btn_RoleDown", "btn_RoleUnLock");
        Assert.Equal(499, Data.m_Coin);
        Data.m_Coin = 600;
        // Up then Down returns to Ranger; buying leaves 600 - 500 = 100.
        Click("btn_RoleUp", "btn_RoleDown", "btn_RoleUnLock");
        Assert.Equal(100, Data.m_Coin);
        Assert.Equal("100", Label("lbl_Coin"));
        Assert.True(Shown("btn_RoleSelectSkin"));
        Assert.False(Shown("btn_RoleUnLock") || Shown("btn_TryRole"));
    }

    [Fact]
    public void BulletSkinIsBoughtOnlyWithEnoughCoins()
    {
        Data.m_Coin = 299;
        // Fire costs 300, so 299 buys nothing and 300 leaves 0.
        Click("btn_BulletDown", "btn_BulletUnLock");
        Assert.Equal(299, Data.m_Coin);
        Data.m_Coin = 300;
        Click("btn_BulletUp", "btn_BulletDown", "btn_BulletUnLock");
        Assert.Equal(0, Data.m_Coin);
        Assert.True(Shown("btn_BulletSelectSkin"));
        Assert.False(Shown("btn_BulletUnLock") || Shown("btn_TryBullet"));
    }

    [Fact]
    public void AdsSkinUnlocksAfterItsAds()
    {
        // Two Downs reach the role skin counted under id 3. Each watched ad lowers the label: x2
        // after the first ad, x1 after the second, and the third unlocks it.
        Click("btn_RoleDown", "btn_RoleDown", "btn_RoleUnLockAds");
        Assert.Equal("x2", Label("lbl_RoleUnLockAds"));
        // The loaded ad is used up, so this press waits for the next one to load.
        Find("btn_RoleUnLockAds").GetComponent<Button>().onClick.Invoke();
        // Right after the direct press only one ad is counted. The frame below plays the waiting
        // ad and brings the label to x1.
        Assert.Equal(1, Data.GetRoleSkinAdsTimes(3));
        Host.RunFrame();
        Assert.Equal("x1", Label("lbl_RoleUnLockAds"));
        Click("btn_RoleUnLockAds");
        Assert.True(Shown("btn_RoleSelectSkin"));
        Assert.False(Shown("btn_RoleUnLockAds"));
    }

    [Fact]
    public void SelectEquipsBothSkins()
    {
        // Rookie and Basic cost 0, so both can be bought and equipped without coins, giving id 1
        // for each.
        Click("btn_RoleUnLock", "btn_RoleSelectSkin", "btn_BulletUnLock", "btn_BulletSelectSkin");
        Assert.Equal(1, Data.m_RoleSkinId);
        Assert.Equal(1, Data.m_BulletSkinId);
        Assert.True(Shown("btn_RoleUsing") && Shown("btn_BulletUsing"));
        Assert.False(Shown("btn_RoleSelectSkin") || Shown("btn_BulletSelectSkin"));
    }

    [Fact]
    public void TryRoleShowsItOnThePlayerAndStartsPlay()
    {
        Click("btn_RoleDown", "btn_TryRole");
        Assert.Equal("Ranger(Clone)", Singleton.Instance.m_GameMgr.m_Player.transform.GetChild(0).gameObject.name);
        // Trying swaps the player's model but leaves the equipped skin id unchanged, and it closes
        // the skin screen.
        Assert.Equal(0, Data.m_RoleSkinId);
        Assert.Null(Find("SkinUI(Clone)"));
        Assert.True(Shown("GamePlayUI(Clone)"));
    }

    [Fact]
    public void TryBulletSetsItAndStartsPlay()
    {
        Click("btn_BulletDown", "btn_TryBullet");
        // Fire, the second bullet, is tried under id 2.
        Assert.Equal(2, Singleton.Instance.m_GameMgr.m_BulletControl.tempBulletId);
        Assert.Null(Find("SkinUI(Clone)"));
        Assert.True(Shown("GamePlayUI(Clone)"));
    }

    [Fact]
    public void DragTurnsPreviewOnlyWhileDragging()
    {
        // The drag command must turn each preview camera. A later frame that only moves the mouse,
        // with no drag, must leave it where it is.
        foreach (string texture in new[] { "tex_RoleRender", "tex_BulletRender" })
        {
            Transform camera = Rigs()[texture == "tex_RoleRender" ? 0 : 1].GetCamera().transform;
            Vector3 before = camera.position;
            Host.Command("drag " + texture + " 4 2");
            Vector3 dragged = camera.position;
            Assert.NotEqual(before, dragged);
            Input.s_MouseX = 4;
            Host.RunFrame();
            // Input is static, so the mouse is reset to keep later frames and tests from seeing
            // movement.
            Input.s_MouseX = 0;
            Assert.Equal(dragged, camera.position);
        }
    }

    [Fact]
    public void BackOpensLoginAndRemovesTheScreen()
    {
        Click("btn_Back");
        Assert.True(Shown("LoginUI(Clone)"));
        Assert.Null(Find("SkinUI(Clone)"));
        Assert.Null(Find("CameraRender(Clone)"));
        // Once the screen is gone, an ad-end event for UnlockSkin must not be counted for any
        // skin.
        Singleton.Instance.m_EventMgr.DisEvent(EventName.AdMoiveEnd, JsonUtility.ToJson(new AdsitData { adSite = "UnlockSkin" }));
        Assert.Equal(0, Data.GetRoleSkinAdsTimes(1));
    }

    [Fact]
    public void ClosingAViewAboveRedrawsTheRolePanel()
    {
        Click("btn_RoleDown");
        Singleton.Instance.m_UIMgr.Show(ViewName.login, new LoginView());
        Data.m_Coin = 500;
        // Closing the view above must redraw the role panel, so Ranger becomes affordable with the
        // new 500 coins.
        Singleton.Instance.m_UIMgr.CloseView(ViewName.login);
        Assert.True(Find("btn_RoleUnLock").GetComponent<Button>().interactable);
    }

    [Fact]
    public void SavedGameLastsToTheNextStart()
    {
        Data.m_Coin = 600;
        // With 600 coins: Rookie is bought and equipped, Ranger is bought for 500 leaving 100, and
        // one ad is watched for the third skin. The restart below must bring all of this back.
        Click("btn_RoleUnLock", "btn_RoleSelectSkin", "btn_RoleDown", "btn_RoleUnLock", "btn_RoleDown", "btn_RoleUnLockAds");
        Click("btn_BulletUnLock", "btn_BulletSelectSkin");
        NewStart();
        Assert.Equal("100", Label("lbl_Coin"));
        Assert.True(Shown("btn_RoleUsing") && Shown("btn_BulletUsing"));
        Click("btn_RoleDown");
        Assert.True(Shown("btn_RoleSelectSkin"));
        Click("btn_RoleDown");
        Assert.Equal("x2", Label("lbl_RoleUnLockAds"));
    }

    [Fact]
    public void AdReplyToAnOlderRequestPlaysNothing()
    {
        Click("btn_RoleDown", "btn_RoleDown", "btn_RoleUnLockAds");
        // A reply for request 1, older than the pending press, must not play an ad, so the count
        // stays at 1.
        Singleton.Instance.m_GSdk.AdAvailable("UnlockSkin", 1L);
        Host.RunFrame();
        Assert.Equal(1, Data.GetRoleSkinAdsTimes(3));
    }

    [Fact]
    public void EventMgrKeepsDispatchingWhenAHandlerRemovesHandlers()
    {
        EventMgr events = new EventMgr();
        List<string> called = new List<string>();
        System.Action<int, object> second = (id, param) => called.Add("second");
        System.Action<int, object> first = null;
        first = (id, param) =>
        {
            called.Add("first");
            events.RemoveEvent(EventName.AdClose, first);
            events.RemoveEvent(EventName.AdClose, second);
        };
        // During the first dispatch, first removes both handlers, yet second is still called. The
        // second dispatch calls neither. Removal takes effect only from the next dispatch.
        events.AddEvent(EventName.AdClose, first);
        events.AddEvent(EventName.AdClose, second);
        events.DisEvent(EventName.AdClose, null);
        events.DisEvent(EventName.AdClose, null);
        Assert.Equal(new[] { "first", "second" }, called);
    }

    [Fact]
    public void NoAdsSkinShowsOnlyNoAdsAndTry()
    {
        // Three Ups from Rookie pass Wizard and the 2k skin and land on Pirate.
        Click("btn_RoleUp", "btn_RoleUp", "btn_RoleUp");
        Assert.Equal("Pirate", Label("lbl_RoleSkinName"));
        Assert.True(Shown("btn_RoleUnLockNoAds") && Shown("btn_TryRole"));
        Assert.False(Shown("btn_RoleUnLock") || Shown("btn_RoleUnLockAds") || Shown("btn_RoleSelectSkin"));
    }
}
