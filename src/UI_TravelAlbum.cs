/*
 * Travel album panel that fills its background, role sprite, position and texts from GDMgr's
 * m_TravelAlbums list whenever it is shown. It can also capture the centred album area as a
 * screenshot. OnStart refreshes and then hides the panel, and ShowUI refreshes and then plays the
 * open tween.
 */
using UnityEngine;
using G_Engine;

public class UI_TravelAlbum : G_BaseUI
{
    public UITexture TravelAlbumBg;
    public UISprite[] TravelAlbumRoles;
    public UITexture QRCodeTexture;
    public UILabel m_uTitle;
    public UILabel m_uVerse;
    public UILabel m_uVerse2;
    public UISprite ShareImageSprite;

    private const int TravelAlbumBgW = 1024;
    private const int TravelAlbumBgH = 948;

    protected override void OnStart()
    {
        base.OnStart();
        Rrefresh();
        HideUI();
    }

    protected override void OnShow()
    {
        RefreshUI();
        ExecuteAfterSecondsOnTween(CacheGameObject, TweenType.ScaleAndAlphaMove);
    }

    public override void ShowUI()
    {
        OnShow();
    }

    public void RefreshUI()
    {
        QRCodeTexture.gameObject.SetActive(false);
        ShareImageSprite.gameObject.SetActive(true);

        // Slot 0 picks the album for the background, size, title and verses; slot 1 picks the role
        // sprite; slots 2 to 4 give the local position. For example, 0,3,-87,446,0 shows album 0
        // with role 3 at (-87, 446, 0).
        var Travels = GDMgr.Instance.m_TravelAlbums;
        TravelAlbumBg.mainTexture = GABTexture(GetAlbumBg(Travels[0]));
        Vector2 albumDimensions = GetAlbumDimensions(Travels[0]);
        TravelAlbumBg.gameObject.GetComponent<UIWidget>().SetDimensions((int)albumDimensions.x, (int)albumDimensions.y);
        TravelAlbumRoles[0].spriteName = GetPetSell(Travels[1]);
        TravelAlbumBg.gameObject.transform.localPosition = new Vector3(Travels[2], Travels[3], Travels[4]);
        m_uTitle.text = GetAlbumTitle(Travels[0]);
        m_uVerse.text = GetAlbumVerse(Travels[0]);
        m_uVerse2.text = GetAlbumVerse2(Travels[0]);
    }

    public void ClicktShareImage()
    {
        QRCodeTexture.gameObject.SetActive(true);
        ShareImageSprite.gameObject.SetActive(false);

        // The Windows editor captures half the size, 512 by 474, instead of 1024 by 948.
        int width = Application.platform == RuntimePlatform.WindowsEditor ? 512 : TravelAlbumBgW;
        int height = Application.platform == RuntimePlatform.WindowsEditor ? 474 : TravelAlbumBgH;

        // Integer division centres the rect. On a 1920 by 1080 screen with a 1024 by 948 area, it
        // starts at (448, 66).
        Vector2 initialPoint = new Vector2(Screen.width / 2 - width / 2, Screen.height / 2 - height / 2);
        Vector2 dimension = new Vector2(width, height);
        Rect rect = new Rect(initialPoint, dimension);
        StartCoroutine(G_Capture.ScreenShoot(rect));
    }

    public void ClickClose()
    {
        if (GetTweenObjectIsActiveAndEnabled())
            return;

        EventDelegate.Callback callBack = delegate
        {
            G_MonoSingleton<G_UIMgr>.Instance().HideUI("UI_TravelAlbum");
            DestroyTween();
        };
        OnTween(TweenType.ScaleAndAlphaMove2, callBack);
    }
}
