/*
 * Builds and drives a skin shop screen with two panels, one for character skins and one for bullet
 * skins, each showing one 3D model at a time through its own render-texture camera. Init loads the
 * UI prefab, wires every button and the drag handlers, then InitData fills both panels from the
 * skin tables and the saved selections. Each panel keeps a list index and a skin id that must
 * point at the same table entry. Every click changes the saved data or that pair, then calls the
 * panel's refresh method to rebuild the buttons and labels. Ad clicks store a time stamp and a
 * flag; the ad events registered in OnRegister read them back to grant progress or open a trial
 * game.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class SkinView : ViewBase
{
    private GameObject m_SkinUI;
    private Button btn_Back;

    //role Skin
    private Button btn_RoleUnLock;
    private Button btn_RoleUnLockAds;
    private Text lbl_RoleUnLockCost;
    private Text lbl_RoleUnLockAds;
    private Button btn_RoleUnLockNoAds;
    private Button btn_RoleSelectSkin;
    private Button btn_RoleUsing;
    private Button btn_RoleUp;
    private Button btn_RoleDown;
    private Text lbl_RoleSkinName;
    private RawImage tex_RoleRender;
    private CameraRenderTex m_RoleCameraRender;
    private Button btn_TryRole;

    //bulletskin
    private Button btn_BulletUnLock;
    private Text lbl_BulletUnLockCost;
    private Button btn_BulletSelectSkin;
    private Button btn_BulletUsing;
    private Button btn_BulletUp;
    private Button btn_BulletDown;
    private Text lbl_BulletSkinName;
    private RawImage tex_BulletRender;
    private CameraRenderTex m_BulletCameraRender;
    private Button btn_TryBullet;
    public override void Init()
    {
        // Every later lookup searches by child name under this instance, so Init must create it
        // before finding any widget.
        m_SkinUI = Gutil.InstanceGameObject("UI/SkinUI", Singleton.Instance.m_UIMgr.GetCanvas().gameObject);

        btn_Back = Gutil.FindChirdInParent("btn_Back", m_SkinUI.transform).GetComponent<Button>();
        btn_Back.onClick.AddListener(OnClickBack);

        //roleskin
        btn_RoleUnLock = Gutil.FindChirdInParent("btn_RoleUnLock", m_SkinUI.transform).GetComponent<Button>();
        btn_RoleUnLock.onClick.AddListener(OnClickRoleUnLock);
        btn_RoleUnLockAds = Gutil.FindChirdInParent("btn_RoleUnLockAds", m_SkinUI.transform).GetComponent<Button>();
        btn_RoleUnLockAds.onClick.AddListener(OnClickRoleUnLockAds);
        lbl_RoleUnLockAds = Gutil.FindChirdInParent("lbl_RoleUnLockAds", m_SkinUI.transform).GetComponent<Text>();
        btn_RoleUnLockNoAds = Gutil.FindChirdInParent("btn_RoleUnLockNoAds", m_SkinUI.transform).GetComponent<Button>();
        btn_RoleUnLockNoAds.onClick.AddListener(OnClickRoleUnLockNoAds);

        btn_TryRole = Gutil.FindChirdInParent("btn_TryRole", m_SkinUI.transform).GetComponent<Button>();
        btn_TryRole.onClick.AddListener(OnClickTryRole);
        lbl_RoleUnLockCost = Gutil.FindChirdInParent("lbl_RoleUnLockCost", m_SkinUI.transform).GetComponent<Text>();
        btn_RoleSelectSkin = Gutil.FindChirdInParent("btn_RoleSelectSkin", m_SkinUI.transform).GetComponent<Button>();
        btn_RoleSelectSkin.onClick.AddListener(OnClickRoleSelectSkin);
        btn_RoleUsing = Gutil.FindChirdInParent("btn_RoleUsing", m_SkinUI.transform).GetComponent<Button>();
        btn_RoleUsing.onClick.AddListener(OnClickRoleUsing);
        btn_RoleUp = Gutil.FindChirdInParent("btn_RoleUp", m_SkinUI.transform).GetComponent<Button>();
        btn_RoleUp.onClick.AddListener(OnClickRoleUp);
        btn_RoleDown = Gutil.FindChirdInParent("btn_RoleDown", m_SkinUI.transform).GetComponent<Button>();
        btn_RoleDown.onClick.AddListener(OnClickRoleDown);
        tex_RoleRender = Gutil.FindChirdInParent("tex_RoleRender", m_SkinUI.transform).GetComponent<RawImage>();
        lbl_RoleSkinName = Gutil.FindChirdInParent("lbl_RoleSkinName", m_SkinUI.transform).GetComponent<Text>();
        btn_TryBullet = Gutil.FindChirdInParent("btn_TryBullet", m_SkinUI.transform).GetComponent<Button>();
        btn_TryBullet.onClick.AddListener(OnClickTryBullet);

        // An EventTrigger added at runtime lets the render image, which is not a button, report
        // drag and drag-end; the two entries set and clear the camera's move flag.
        EventTrigger trigger = tex_RoleRender.gameObject.AddComponent<EventTrigger>();
        EventTrigger.Entry drag = new EventTrigger.Entry();

        drag.eventID = EventTriggerType.Drag;
        drag.callback = new EventTrigger.TriggerEvent();
        drag.callback.AddListener(OnRoleDrag);
        trigger.triggers.Add(drag);

        EventTrigger.Entry endDrag = new EventTrigger.Entry();
        endDrag.eventID = EventTriggerType.EndDrag;
        endDrag.callback = new EventTrigger.TriggerEvent();
        endDrag.callback.AddListener(OnRoleDragEnd);
        trigger.triggers.Add(endDrag);

        //bulletskin
        btn_BulletUnLock = Gutil.FindChirdInParent("btn_BulletUnLock", m_SkinUI.transform).GetComponent<Button>();
        btn_BulletUnLock.onClick.AddListener(OnClickBulletUnLock);
        lbl_BulletUnLockCost = Gutil.FindChirdInParent("lbl_BulletUnLockCost", m_SkinUI.transform).GetComponent<Text>();
        btn_BulletSelectSkin = Gutil.FindChirdInParent("btn_BulletSelectSkin", m_SkinUI.transform).GetComponent<Button>();
        btn_BulletSelectSkin.onClick.AddListener(OnClickBulletSelectSKin);
        btn_BulletUsing = Gutil.FindChirdInParent("btn_BulletUsing", m_SkinUI.transform).GetComponent<Button>();
        btn_BulletUsing.onClick.AddListener(OnClickBulletUsing);
        btn_BulletUp = Gutil.FindChirdInParent("btn_BulletUp", m_SkinUI.transform).GetComponent<Button>();
        btn_BulletUp.onClick.AddListener(OnClickBulletUp);
        btn_BulletDown = Gutil.FindChirdInParent("btn_BulletDown", m_SkinUI.transform).GetComponent<Button>();
        btn_BulletDown.onClick.AddListener(OnClickBulletDown);
        tex_BulletRender = Gutil.FindChirdInParent("tex_BulletRender", m_SkinUI.transform).GetComponent<RawImage>();
        lbl_BulletSkinName = Gutil.FindChirdInParent("lbl_BulletSkinName", m_SkinUI.transform).GetComponent<Text>();

        EventTrigger bulletTrigger = tex_BulletRender.gameObject.AddComponent<EventTrigger>();
        EventTrigger.Entry bulletDrag = new EventTrigger.Entry();

        bulletDrag.eventID = EventTriggerType.Drag;
        bulletDrag.callback = new EventTrigger.TriggerEvent();
        bulletDrag.callback.AddListener(OnBulletDrag);
        bulletTrigger.triggers.Add(bulletDrag);

        EventTrigger.Entry bulletEndDrag = new EventTrigger.Entry();
        bulletEndDrag.eventID = EventTriggerType.EndDrag;
        bulletEndDrag.callback = new EventTrigger.TriggerEvent();
        bulletEndDrag.callback.AddListener(OnBulletDragEnd);
        bulletTrigger.triggers.Add(bulletEndDrag);

        // InitData runs after all widgets are found because the refresh methods it reaches write
        // to those labels and buttons.
        InitData();

        // Both ad sites are queried with a zero stamp; AdRequestCallBack only displays an ad whose
        // stamp equals the last unlock click, so replies to these calls are never shown.
        Singleton.Instance.m_GSdk.AdAvailable("UnlockSkin", 0L);
        Singleton.Instance.m_GSdk.AdAvailable("TryWeapon", 0L);
    }

    public override void OnRegister()
    {
        // The same method groups are removed in OnUnRegister, so the handlers stay paired and are
        // not added twice.
        Singleton.Instance.m_EventMgr.AddEvent(EventName.AdMoiveEnd, AdMoiveEndCallBack);
        Singleton.Instance.m_EventMgr.AddEvent(EventName.AdClose, AdCloseCallBack);
        Singleton.Instance.m_EventMgr.AddEvent(EventName.AdRequestCallBack, AdRequestCallBack);
    }

    public override void OnUnRegister()
    {
        Singleton.Instance.m_EventMgr.RemoveEvent(EventName.AdMoiveEnd, AdMoiveEndCallBack);
        Singleton.Instance.m_EventMgr.RemoveEvent(EventName.AdClose, AdCloseCallBack);
        Singleton.Instance.m_EventMgr.RemoveEvent(EventName.AdRequestCallBack, AdRequestCallBack);
    }

    public override void Exit()
    {
        // Destroying the root removes every widget found in Init; the two render components are
        // destroyed separately, after null checks in case a panel was never built.
        GameObject.Destroy(m_SkinUI);
        if (m_RoleCameraRender != null)
        {
            GameObject.Destroy(m_RoleCameraRender);
        }

        if (m_BulletCameraRender != null)
        {
            GameObject.Destroy(m_BulletCameraRender);
        }
    }

    public override void BackToMe()
    {
        // Only the character panel is refreshed on return, so its coin-based button states match
        // the current balance.
        InitCurSkinData();
    }

    void OnClickBack()
    {
        Singleton.Instance.m_MusicMgr.PlayerSoundNormal();
        // The skin view is closed before the login view is shown.
        Singleton.Instance.m_UIMgr.CloseView(ViewName.Skin);
        Singleton.Instance.m_UIMgr.Show(ViewName.login, new LoginView());
    }

    private void InitData()
    {
        // Order matters: the coin bar first, then the character panel, then the bullet panel, each
        // creating its own render camera.
        Gutil.CreateCoinBarUI(m_SkinUI, false);
        InitRoleData();
        InitBulletData();
    }   

    //=============Role================
    private List<RoleSkin.Param> listRoleSkin = new List<RoleSkin.Param>();
    /// <summary>
    /// Id of the character skin on display, which may differ from the equipped id kept in the game
    /// data.
    /// </summary>
    int m_CurRoleSkinId = 0;
    /// <summary>
    /// One model per table entry, kept in table order so a list index also selects the model.
    /// </summary>
    private List<GameObject> listRoleSKinObj = new List<GameObject>();

    private int roleIndex = 0;

    /// <summary>
    /// Setting the index wraps it around the list: with 7 skins, 0 minus 1 becomes 6 and 6 plus 1
    /// becomes 0. With an empty list it stays 0.
    /// </summary>
    private int m_RoleIndex
    {
        get { return roleIndex; }
        set
        {
            roleIndex = value;
            if (roleIndex >= listRoleSkin.Count)
            {
                roleIndex = 0;
            }
            if (roleIndex < 0)
            {
                roleIndex = listRoleSkin.Count - 1;
            }
        }
    }

    private Vector3 rolePosBegin;
    CameraRotate m_CameraRotateSkin;
    /// <summary>
    /// Set just before a trial ad is shown, so the ad-end handler knows whether to try a bullet or
    /// a character skin.
    /// </summary>
    private bool IsBullet;

    void InitRoleData()
    {
        // The camera rotator is added before the loop because InitCurSkinData, called inside the
        // loop, writes to it.
        listRoleSkin = TableMgr.Instance.GetRoleSkinParamAll();
        m_RoleCameraRender = Gutil.CreateCamerRender(m_SkinUI, 0).GetComponent<CameraRenderTex>();
        m_CurRoleSkinId = Singleton.Instance.m_GameDataMgr.m_RoleSkinId;
        m_CameraRotateSkin = m_RoleCameraRender.GetCamera().AddComponent<CameraRotate>();
        for (int i = 0; i < listRoleSkin.Count; i++)
        {
            // Models are spaced 3 units apart on x under the camera's position, so entry 4 sits at
            // x = 9. Each starts hidden; only the one on display is turned on.
            GameObject playresInstance = Gutil.InstanceGameObject("Player/PlayerSkin/" + listRoleSkin[i].RolePath, m_RoleCameraRender.GetPos());
            playresInstance.transform.localPosition = new Vector3(3 * i, 0, 0);
            playresInstance.SetActive(false);
            listRoleSKinObj.Add(playresInstance);
            // A saved id of 0 means nothing saved, so the first table entry is chosen; otherwise
            // the entry whose id matches is shown. The refresh runs as soon as that entry's model
            // is added, so the list already holds the element at that index.
            if (m_CurRoleSkinId == 0)
            {
                if (i == 0)
                {
                    m_CurRoleSkinId = listRoleSkin[i].RoleId;
                    m_RoleIndex = GetRoleSkinIndex();
                    InitCurSkinData();
                }
            }
            else
            {
                if (m_CurRoleSkinId == listRoleSkin[i].RoleId)
                {
                    m_RoleIndex = GetRoleSkinIndex();
                    InitCurSkinData();
                }
            }

        }
        // The raw image shows whatever the role camera renders into its texture.
        tex_RoleRender.texture = m_RoleCameraRender.GetRenderTex();
    }

    private void InitCurSkinData()
    {
        // Relies on m_CurRoleSkinId and m_RoleIndex naming the same entry, since the name and
        // price come from the id but the model comes from the index.
        RoleSkin.Param param = TableMgr.Instance.GetRoleSkinParam(m_CurRoleSkinId);
        lbl_RoleSkinName.text = param.RoleSkinName;
        lbl_RoleUnLockCost.text = Gutil.Addk((int)param.RoleSkinPrice);
        // This only turns a model on; callers that move the index must hide the old model first.
        listRoleSKinObj[m_RoleIndex].SetActive(true);

        m_CameraRotateSkin.mX = 30;
        m_CameraRotateSkin.mY = 30;
        // Camera distance is chosen by list position: positions 1 to 3 use 2.6, positions 5 and 6
        // use 2.2, and every other position uses 2.0.
        switch (m_RoleIndex)
        {
            case 0:
                m_CameraRotateSkin.distance = 2.0f;
                break;
            case 1:
                m_CameraRotateSkin.distance = 2.6f;
                break;
            case 2:
                m_CameraRotateSkin.distance = 2.6f;
                break;
            case 3:
                m_CameraRotateSkin.distance = 2.6f;
                break;
            case 4:
                m_CameraRotateSkin.distance = 2.0f;
                break;
            case 5:
                m_CameraRotateSkin.distance = 2.2f;
                break;
            case 6:
                m_CameraRotateSkin.distance = 2.2f;
                break;
            default:
                m_CameraRotateSkin.distance = 2.0f;
                break;
        }

        m_CameraRotateSkin.m_Target = listRoleSKinObj[m_RoleIndex];
        // The in-use marker shows only when the skin on display is the one equipped.
        btn_RoleUsing.gameObject.SetActive(Singleton.Instance.m_GameDataMgr.m_RoleSkinId == m_CurRoleSkinId);
        // A locked skin shows exactly one unlock button, chosen by its unlock type, plus the try
        // button; an unlocked skin shows neither.
        if (!Singleton.Instance.m_GameDataMgr.IsRoleSkinUnLock(param))
        {
            if (param.Type == (int)RoleSkin.UnLockType.RITCH)
            {
                btn_RoleUnLock.gameObject.SetActive(true);
                btn_RoleUnLockAds.gameObject.SetActive(false);
                btn_RoleUnLockNoAds.gameObject.SetActive(false);
                // Coin unlock is enabled only when the balance covers the price: with 500 coins
                // and a price of 800 the button is visible but disabled.
                if (Singleton.Instance.m_GameDataMgr.m_Coin >= param.RoleSkinPrice)
                {
                    btn_RoleUnLock.interactable = true;
                }
                else
                {
                    btn_RoleUnLock.interactable = false;
                }
            }
            else if (param.Type == (int)RoleSkin.UnLockType.ADS)
            {
                btn_RoleUnLock.gameObject.SetActive(false);
                btn_RoleUnLockAds.gameObject.SetActive(true);
                btn_RoleUnLockNoAds.gameObject.SetActive(false);
                // For ad unlocks the price field holds the number of views needed, so the label
                // shows views left: price 3 with 1 view watched gives "x2".
                lbl_RoleUnLockAds.text ="x"+ (param.RoleSkinPrice - Singleton.Instance.m_GameDataMgr.GetRoleSkinAdsTimes(param.RoleId)).ToString();
            }
            else if (param.Type == (int)RoleSkin.UnLockType.NOADS)
            {
                btn_RoleUnLock.gameObject.SetActive(false);
                btn_RoleUnLockAds.gameObject.SetActive(false);
                btn_RoleUnLockNoAds.gameObject.SetActive(true);
            }
            btn_TryRole.gameObject.SetActive(true);
        }
        else
        {
            btn_RoleUnLock.gameObject.SetActive(false);
            btn_RoleUnLockAds.gameObject.SetActive(false);
            btn_RoleUnLockNoAds.gameObject.SetActive(false);
            btn_TryRole.gameObject.SetActive(false);
        }
        // Select appears only for a skin that is unlocked and not already equipped.
        btn_RoleSelectSkin.gameObject.SetActive(Singleton.Instance.m_GameDataMgr.m_RoleSkinId != m_CurRoleSkinId && Singleton.Instance.m_GameDataMgr.IsRoleSkinUnLock(param));

    }


    /// <summary>
    /// Stamp of the last ad unlock click, matched against request replies; -1 until the first
    /// click.
    /// </summary>
    private long unLockSkinTimeCount = -1;
    void OnClickRoleUnLock()
    {
        //SetSkinUnLock;unLock coin--
        Singleton.Instance.m_MusicMgr.PlayerSound("ClickNormal", 1.0f);
        // No coin check is made here, because the button is only enabled when the balance covers
        // the price. The refresh afterwards hides the unlock button, as the skin now counts as
        // unlocked.
        Singleton.Instance.m_GameDataMgr.SetRoleSkinUnLock(m_CurRoleSkinId);
        Singleton.Instance.m_GameDataMgr.m_Coin -= (int)TableMgr.Instance.GetRoleSkinParam(m_CurRoleSkinId).RoleSkinPrice;
        InitCurSkinData();
    }

    void OnClickRoleUnLockAds()
    {
        // The stamp is kept so that if the ad is not ready now, a later request reply with the
        // same stamp can still show it.
        unLockSkinTimeCount = TimeUtil.GetNowTimeFrom1970();
        if (Singleton.Instance.m_GSdk.AdAvailable("UnlockSkin", unLockSkinTimeCount))
        {
            Singleton.Instance.m_GSdk.DisplayAd("UnlockSkin", unLockSkinTimeCount);
        }
    }
    /// <summary>
    /// Stamp sent with the trial ad for either panel.
    /// </summary>
    private long tryAdTime = -1;
    void AdMoiveEndCallBack(int id, object param)
    {
        // The event payload is a JSON string; JsonUtility fills the AdsitData fields by name.
        string adMoiveEndJson = (string)param;
        AdsitData data = JsonUtility.FromJson<AdsitData>(adMoiveEndJson);
        if (data != null)
        {
            if (data.adSite == "UnlockSkin")
            {
                // One watched view is credited to the character skin on display when the event
                // arrives, then the refresh lowers the views-left label.
                Singleton.Instance.m_GameDataMgr.SetRoleSkinAdsTimes(m_CurRoleSkinId);
                InitCurSkinData();
            }
            if (data.adSite == "TryWeapon")
            {
                // Both trial paths close this view and open a new game view. The bullet path
                // stores the displayed bullet id, and the character path stores the displayed skin
                // id and raises UpdatePlayerSkin so the player model can change.
                if (IsBullet)
                {
                    Singleton.Instance.m_GameMgr.m_BulletControl.tempBulletId = m_CurBulletId;
                    Singleton.Instance.m_UIMgr.CloseView(ViewName.Skin);
                    Singleton.Instance.m_UIMgr.Show(ViewName.GamePlay, new GamePlayView());
                }
                else
                {
                    Singleton.Instance.m_GameMgr.m_Player.m_TempSkinId = m_CurRoleSkinId;
                    Singleton.Instance.m_EventMgr.DisEvent(EventName.UpdatePlayerSkin, null);
                    Singleton.Instance.m_UIMgr.CloseView(ViewName.Skin);
                    Singleton.Instance.m_UIMgr.Show(ViewName.GamePlay, new GamePlayView());
                }

            }
        }
    }

    void AdCloseCallBack(int id, object param)
    {

    }


    void AdRequestCallBack(int id, object param)
    {
        string adReqJson = (string)param;
        AdsitData data = JsonUtility.FromJson<AdsitData>(adReqJson);
        // The stamp check drops replies to older clicks and to the zero-stamp check made in Init.
        if (data != null && data.adSite == "UnlockSkin" && data.adReqTime == unLockSkinTimeCount)
        {
            Singleton.Instance.m_GSdk.DisplayAd("UnlockSkin", unLockSkinTimeCount);
        }
    }

    void OnClickRoleUnLockNoAds()
    {

    }

    void OnClickTryRole()
    {
        tryAdTime = TimeUtil.GetNowTimeFrom1970();
        if(Singleton.Instance.m_GSdk.AdAvailable("TryWeapon", tryAdTime))
        {
            // The flag is set only when the ad will actually play, so a failed request leaves the
            // previous value.
            IsBullet = false;
            Singleton.Instance.m_GSdk.DisplayAd("TryWeapon", tryAdTime);
        }
    }

    void OnClickRoleSelectSkin()
    {
        Singleton.Instance.m_MusicMgr.PlayerSound("ClickNormal", 1.0f);
        // Equipping writes the displayed id into the game data; the refresh then shows the in-use
        // marker and hides select.
        Singleton.Instance.m_GameDataMgr.m_RoleSkinId = m_CurRoleSkinId;
        InitCurSkinData();
    }

    void OnClickRoleUsing()
    {

    }

    void OnClickRoleUp()
    {
        Singleton.Instance.m_MusicMgr.PlayerSound("ClickNormal", 1.0f);
        // Hide the current model before moving, since InitCurSkinData only activates the new one.
        // Then the id is read at the wrapped index to keep the pair in step.
        listRoleSKinObj[m_RoleIndex].SetActive(false);
        m_RoleIndex--;
        m_CurRoleSkinId = listRoleSkin[m_RoleIndex].RoleId;
        InitCurSkinData();
    }

    void OnClickRoleDown()
    {
        Singleton.Instance.m_MusicMgr.PlayerSound("ClickNormal", 1.0f);
        listRoleSKinObj[m_RoleIndex].SetActive(false);
        m_RoleIndex++;
        m_CurRoleSkinId = listRoleSkin[m_RoleIndex].RoleId;
        InitCurSkinData();
    }

    void OnClickTryBullet()
    {
        tryAdTime = TimeUtil.GetNowTimeFrom1970();
        if (Singleton.Instance.m_GSdk.AdAvailable("TryWeapon", tryAdTime))
        {
            IsBullet = true;
            Singleton.Instance.m_GSdk.DisplayAd("TryWeapon", tryAdTime);
        }
    }

    /// <summary>
    /// Linear search for the first entry with the displayed id. If none matches the result equals
    /// the list count, which the index setter turns into 0 for a non-empty list.
    /// </summary>
    private int GetRoleSkinIndex()
    {
        int i = 0;
        for (var skinIndex = 0; skinIndex < listRoleSkin.Count; skinIndex++)
        {
            if(listRoleSkin[skinIndex].RoleId == m_CurRoleSkinId)
            {
                break;
            }
            i++;
        }
        return i;
    }

    private void OnRoleDrag(BaseEventData eventData)
    {
        // The move flag is on only between a drag on the render image and its end.
        if(m_CameraRotateSkin != null)
        {
            m_CameraRotateSkin.m_IsCanMove = true;
        }
    }

    private void OnRoleDragEnd(BaseEventData eventData)
    {
        if (m_CameraRotateSkin != null)
        {
            m_CameraRotateSkin.m_IsCanMove = false;
        }
    }

    //=========bulletskin===========

    private List<BulletSkin.Param> listBulletSkin = new List<BulletSkin.Param>();
    /// <summary>
    /// Bullet models in table order, indexed the same way as the bullet table list.
    /// </summary>
    private List<GameObject> listBulletSKinObj = new List<GameObject>();
    int m_CurBulletId = 0;
    private Vector3 bulletPosBegin;
    CameraRotate m_CameraRotateBullet;
    private int bulletIndex = 0;
    /// <summary>
    /// Wraps like the character index: with 5 skins, -1 becomes 4 and 5 becomes 0.
    /// </summary>
    private int m_BulletIndex
    {
        get { return bulletIndex; }
        set
        {
            bulletIndex = value;
            if (bulletIndex >= listBulletSkin.Count)
            {
                bulletIndex = 0;
            }
            if (bulletIndex < 0)
            {
                bulletIndex = listBulletSkin.Count - 1;
            }
        }
    }
    void InitBulletData()
    {
        listBulletSkin = TableMgr.Instance.GetBulletSkinParamAll();
        // Follows the same order as InitRoleData: the table, the camera, the saved id, the
        // rotator, then models with the refresh called when the matching entry is added.
        m_BulletCameraRender = Gutil.CreateCamerRender(m_SkinUI, 2).GetComponent<CameraRenderTex>();
        m_CurBulletId = Singleton.Instance.m_GameDataMgr.m_BulletSkinId;
        m_CameraRotateBullet = m_BulletCameraRender.GetCamera().AddComponent<CameraRotate>();
        for (int i = 0; i < listBulletSkin.Count; i++)
        {
            GameObject bulletRes = Gutil.InstanceGameObject("Bullet/BulletSkin/" + listBulletSkin[i].SkinPath, m_BulletCameraRender.GetPos());
            bulletRes.transform.localPosition = new Vector3(3 * i, 0, 0);
            // Sets the first child's x rotation to 90 while keeping its y and z, so each bullet
            // model has this tilt before it is shown.
            bulletRes.transform.GetChild(0).localEulerAngles = new Vector3(90, bulletRes.transform.GetChild(0).localEulerAngles.y, bulletRes.transform.GetChild(0).localEulerAngles.z);
            bulletRes.SetActive(false);
            listBulletSKinObj.Add(bulletRes);
            if (m_CurBulletId == 0)
            {
                if (i == 0)
                {
                    m_CurBulletId = listBulletSkin[i].Id;
                    m_BulletIndex = GetBulletIndex();
                    InitCurBulletSkinData();
                }
            }
            else
            {
                if (m_CurBulletId == listBulletSkin[i].Id)
                {
                    m_BulletIndex = GetBulletIndex();
                    InitCurBulletSkinData();
                }
            }

        }
        tex_BulletRender.texture = m_BulletCameraRender.GetRenderTex();
    }

    private void InitCurBulletSkinData()
    {
        // Bullets have one unlock path, coins, with no ad-based type, and the lock check takes the
        // id rather than the table row.
        BulletSkin.Param param = TableMgr.Instance.GetBulletSkinParam(m_CurBulletId);
        lbl_BulletSkinName.text = param.Name;
        lbl_BulletUnLockCost.text = Gutil.Addk(param.Price);
        listBulletSKinObj[m_BulletIndex].SetActive(true);
        // Bullet camera starts at mX 0, unlike 30 for characters, and keeps the distance the
        // rotator already has.
        m_CameraRotateBullet.mX = 0;
        m_CameraRotateBullet.mY = 30;
        m_CameraRotateBullet.m_Target = listBulletSKinObj[m_BulletIndex];
        btn_BulletUsing.gameObject.SetActive(Singleton.Instance.m_GameDataMgr.m_BulletSkinId == m_CurBulletId);
        if (!Singleton.Instance.m_GameDataMgr.IsBulletSkinUnLock(m_CurBulletId))
        {

            btn_BulletUnLock.gameObject.SetActive(true);
            // Same rule as the character panel: unlock is enabled only when coins are at least the
            // price.
            if (Singleton.Instance.m_GameDataMgr.m_Coin >= param.Price)
            {
                btn_BulletUnLock.interactable = true;
            }
            else 
            {
                btn_BulletUnLock.interactable = false;
            }
            btn_TryBullet.gameObject.SetActive(true);
        }
        else
        {
            btn_TryBullet.gameObject.SetActive(false);
            btn_BulletUnLock.gameObject.SetActive(false);
        }
        btn_BulletSelectSkin.gameObject.SetActive(Singleton.Instance.m_GameDataMgr.m_BulletSkinId != m_CurBulletId && Singleton.Instance.m_GameDataMgr.IsBulletSkinUnLock(m_CurBulletId));
    }

    /// <summary>
    /// Same search as GetRoleSkinIndex over the bullet table, returning the count when no id
    /// matches.
    /// </summary>
    private int GetBulletIndex()
    {
        int i = 0;
        for (var skinIndex = 0; skinIndex < listBulletSkin.Count; skinIndex++)
        {
            if (listBulletSkin[skinIndex].Id == m_CurBulletId)
            {
                break;
            }
            i++;
        }
        return i;
    }

    void OnClickBulletUnLock()
    {
        Singleton.Instance.m_MusicMgr.PlayerSound("ClickNormal", 1.0f);
        // The refresh afterwards hides the unlock and try buttons and shows select, because the
        // skin now counts as unlocked and not equipped.
        Singleton.Instance.m_GameDataMgr.SetBulletSkinUnLock(m_CurBulletId);
        Singleton.Instance.m_GameDataMgr.m_Coin -= TableMgr.Instance.GetBulletSkinParam(m_CurBulletId).Price;
        InitCurBulletSkinData();
    }

    void OnClickBulletSelectSKin()
    {
        Singleton.Instance.m_MusicMgr.PlayerSound("ClickNormal", 1.0f);
        // Equips the displayed bullet in the saved data; the refresh then shows the in-use marker.
        Singleton.Instance.m_GameDataMgr.m_BulletSkinId = m_CurBulletId;
        InitCurBulletSkinData();
    }

    void OnClickBulletUsing()
    {

    }

    void OnClickBulletUp()
    {
        Singleton.Instance.m_MusicMgr.PlayerSound("ClickNormal", 1.0f);
        // The old model is hidden first, then the wrapped index picks the new id, keeping index
        // and id in step before the refresh.
        listBulletSKinObj[m_BulletIndex].SetActive(false);
        m_BulletIndex--;
        m_CurBulletId = listBulletSkin[m_BulletIndex].Id;
        InitCurBulletSkinData();
    }

    void OnClickBulletDown()
    {
        Singleton.Instance.m_MusicMgr.PlayerSound("ClickNormal", 1.0f);
        listBulletSKinObj[m_BulletIndex].SetActive(false);
        m_BulletIndex++;
        m_CurBulletId = listBulletSkin[m_BulletIndex].Id;
        InitCurBulletSkinData();
    }


       

    private void OnBulletDrag(BaseEventData eventData)
    {
        // Unlike the character handlers there is no null check here; the rotator is set in
        // InitBulletData, which Init runs before the drag entries can fire.
        m_CameraRotateBullet.m_IsCanMove = true;
    }

    private void OnBulletDragEnd(BaseEventData eventData)
    {
        m_CameraRotateBullet.m_IsCanMove = false;
    }
}
