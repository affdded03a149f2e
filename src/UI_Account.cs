/*
 * Runs the account screen. It opens in Register mode with three game-mode buttons, and
 * ClickChangeUI toggles to Login mode with one button, swapping backgrounds, labels and the toggle
 * button's position each time. Every mode button stores a GameMode number in PlayerPrefs and loads
 * the mainGame scene. UI_AreaCode fills the area code label through SetAreaCode, and GetMobileCode
 * reads it for SendRegisterData, SendLoginData and UI_BuyVCC. On start it also clones pig sprites
 * that loop across the screen on random tracks, and Escape quits the application.
 */
using System.Collections.Generic;
using G_Engine;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UI_Account : G_BaseUI
{
    /// <summary>
    /// RefreshUI takes these as ints: Register is 1 and Login is 2.
    /// </summary>
    enum UIType
    {
        None,
        Register,
        Login,
    }
    #region FieldDefine
    [SerializeField]
    private UISprite m_uEffectPig;
    
    [SerializeField]
    private UISprite m_uSpriteTop;
    
    [SerializeField]
    private UISprite m_uChangePasswordShow;
    
    [SerializeField]
    private UISprite m_uChangeConfirmPasswordShow;
    
    [SerializeField]
    private UILabel m_uVersionNumber;
    
    [SerializeField]
    private Transform m_tPhoneNumber;
    
    [SerializeField]
    private Transform m_tVerificationCode;
    
    [SerializeField]
    private Transform m_tPassword;
    
    [SerializeField]
    private Transform m_tConfirmPassword;
    
    [SerializeField]
    private Transform m_tInvitationCode;
    
    [SerializeField]
    private Transform m_tAgreementDes;
    
    [SerializeField]
    private Transform m_tShareWorldDes;
    
    [SerializeField]
    private UISprite m_uButtonSprite1;
    
    [SerializeField]
    private UILabel m_uButtonLabe2;
    
    [SerializeField]
    private UIInput m_uPhoneNumber;
    
    [SerializeField]
    private UIInput m_uVerificationCode;
    
    [SerializeField]
    private UIInput m_uPassword;
    
    [SerializeField]
    private UIInput m_uConfirmPassword;
    
    [SerializeField]
    private UIInput m_uInvitationCode;
    
    [SerializeField]
    private UILabel m_uAreaCode;
    
    [SerializeField]
    private UILabel m_uVerificationCodeDesc;
    
    [SerializeField]
    private Transform m_uWindows;
    
    [SerializeField]
    private Transform m_tButtonEnter;
    [SerializeField]
    private Transform m_tButtonEnter22;
    [SerializeField]
    private Transform m_tButtonEnter33;
    
    [SerializeField]
    private Transform m_tButtonChange;
    
    [SerializeField]
    private Transform m_tButtonPassword;
    #endregion
    
    #region FieldForLogic
    private float m_fVerificationCodeWaitTime = 120f;
    
    private float m_fCurVerificationCodeWaitTime;
    private int m_iErrCode;
    private Vector3 m_vPasswordInitPos = new Vector3(-200f, -20f, 0f);
    private Vector3 m_vButtonEnterInitPos = new Vector3(28f, -564f, 0f);
    private Vector3 m_vButtonEnterMovePos = new Vector3(28f, -369f, 0f);
    /// <summary>
    /// Positions for m_tButtonChange: RefreshUI puts it at InitPos in Register mode and at MovePos
    /// in Login mode.
    /// </summary>
    private Vector3 m_vButtonChangeInitPos = new Vector3(22f, -250f, 0f);
    private Vector3 m_vButtonChangeMovePos = new Vector3(30f, -126f, 0f);
    /// <summary>
    /// Only RefreshUI(int) writes this; ClickChangeSend, ClickChangeSend22, ClickChangeSend33 and
    /// ClickChangeUI branch on it. Before the first RefreshUI it is None, and those switches then
    /// do nothing.
    /// </summary>
    private UIType m_uCurUIType;
    #endregion

    protected override void OnAwake()
    {
        // Default area code; GetMobileCode drops the first character, so this yields "86".
        m_uAreaCode.text = "+86";
        m_uPassword.inputType = UIInput.InputType.Password;
        m_uConfirmPassword.inputType = UIInput.InputType.Password;
        m_uVersionNumber.text = GConfig.GetGameVersionFromClient();
    }

    protected override void OnStart()
    {
        base.OnStart();
        
        Rrefresh();
        // Restores the phone number that SendRegisterData or SendLoginData stored in player data.
        m_uPhoneNumber.value = MSMgr.m_PlayerData.PhoneNumber;
        // Creates pig0 to pig2 before ShowUI, since OnShow calls SetEffectPigActive, which finds
        // them by those names.
        InitEffectPig();
        HideUI();
        ShowUI();
    }
    
    protected override void OnShow()
    {
        SetEffectPigActive(true);
        RefreshUI();
        // Resets the verification-code cooldown each time the screen is shown.
        m_fCurVerificationCodeWaitTime = 0f;
        
        // Plays the entry tween after a 0.1 second delay.
        G_Timer.ExecuteAfterSeconds(0.1f, ExecuteAfterSecondsOnTween);
    }

    public override void ShowUI()
    {
        OnShow();
    }
    
    protected override void OnRealtimeUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);
        
        // Escape, which Unity also reports for the Android back key, closes the application from
        // this screen.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void SetAreaCode(int curSelectedIndex, List<string> areaCodeList)
    {
        // Keeps the part after the first colon of the chosen entry, so "X:+852" gives "+852". With
        // no colon, IndexOf returns -1 and the whole entry is kept. curSelectedIndex must be
        // within the list.
        m_uAreaCode.text = areaCodeList[curSelectedIndex].Substring(
            areaCodeList[curSelectedIndex].IndexOf(":") + 1);
    }
        
    private void RefreshUI()
    {
        // OnShow uses this overload, so every show resets the screen to Register mode.
        RefreshUI((int) UIType.Register);
    }

    /// <summary>
    /// Applies the layout for the given mode and then plays the window tween. A value other than 1
    /// or 2 still updates m_uCurUIType and plays the tween, but leaves the layout unchanged.
    /// </summary>
    private void RefreshUI(int uiType)
    {
        m_uCurUIType = (UIType)uiType;
        switch (uiType)
        {
            case (int) UIType.Register:
                // Find without a path looks only at direct children, so RegBg and LoginBg must sit
                // directly under m_uWindows.
                m_uWindows.Find("RegBg").gameObject.SetActive(true);
                m_uWindows.Find("LoginBg").gameObject.SetActive(false);
                m_tButtonChange.localPosition = m_vButtonChangeInitPos;
                m_uButtonLabe2.text = G_Localization.GetLocalization("Language_GameSuper");
                m_tButtonEnter.gameObject.SetActive(true);
                m_tButtonEnter22.gameObject.SetActive(true);
                m_tButtonEnter33.gameObject.SetActive(true);
                // Each mode button's first child must carry the UILabel that shows its text.
                m_tButtonEnter.transform.GetChild(0).GetComponent<UILabel>().text = 
                    G_Localization.GetLocalization("Language_GameModeA");
                m_tButtonEnter22.transform.GetChild(0).GetComponent<UILabel>().text = 
                    G_Localization.GetLocalization("Language_GameModeB");
                m_tButtonEnter33.transform.GetChild(0).GetComponent<UILabel>().text = 
                    G_Localization.GetLocalization("Language_GameModeC");
                m_tButtonEnter.transform.GetComponent<UISprite>().spriteName = "RegMainButton";
                break;
            case (int) UIType.Login:
                m_uWindows.Find("RegBg").gameObject.SetActive(false);
                m_uWindows.Find("LoginBg").gameObject.SetActive(true);
                m_tButtonChange.localPosition = m_vButtonChangeMovePos;
                m_uButtonLabe2.text = G_Localization.GetLocalization("Language_GameBack");
                m_tButtonEnter.gameObject.SetActive(true);
                // Login mode shows only the main button, so ClickChangeSend22 and
                // ClickChangeSend33 have no Login action.
                m_tButtonEnter22.gameObject.SetActive(false);
                m_tButtonEnter33.gameObject.SetActive(false);
                m_tButtonEnter.transform.GetChild(0).GetComponent<UILabel>().text = 
                    G_Localization.GetLocalization("Language_GameSuper");
                m_tButtonEnter.transform.GetComponent<UISprite>().spriteName = "ButtonGreen_Main";
                break;
        }
        // When the ScaleAndAlpha3 tween on the window ends, its tween is destroyed.
        EventDelegate.Callback tweenFinished = () =>
        {
            DestroyTween(m_uWindows.gameObject);
        };
        OnTweenForDestroy(m_uWindows.gameObject, TweenType.ScaleAndAlpha3, tweenFinished);
    }
    protected override void RegistorNetWorkCallBack()
    {
        base.RegistorNetWorkCallBack();
    }
    
    public void ClickChangeSend()
    {
        // The main button starts game mode 1 in Register mode and mode 4 in Login mode.
        switch (m_uCurUIType)
        {
            case UIType.Register:
                ClickGameA();
                break;
            case UIType.Login:
                ClickGameD();
                break;
        }
    }
    
    public void ClickChangeSend22()
    {
        switch (m_uCurUIType)
        {
            case UIType.Register:
                ClickGameB();
                break;
            case UIType.Login:
                break;
        }
    }
    
    public void ClickChangeSend33()
    {
        switch (m_uCurUIType)
        {
            case UIType.Register:
                ClickGameC();
                break;
            case UIType.Login:
                break;
        }
    }
    
    private void ClickGameA()
    {
        // Saves the mode number under the GameMode key, and PlayerPrefs keeps it across the scene
        // load that follows. ClickGameB to ClickGameD differ only in the number (2, 3, 4).
        PlayerPrefs.SetInt("GameMode", 1);
        SceneManager.LoadScene("mainGame");
    }
    
    private void ClickGameB()
    {
        PlayerPrefs.SetInt("GameMode", 2);
        SceneManager.LoadScene("mainGame");
    }
    
    private void ClickGameC()
    {
        PlayerPrefs.SetInt("GameMode", 3);
        SceneManager.LoadScene("mainGame");
    }
    
    private void ClickGameD()
    {
        PlayerPrefs.SetInt("GameMode", 4);
        SceneManager.LoadScene("mainGame");
    }
    
    public void ClickChangeUI()
    {
        // Switching modes wipes the verification code, password, invitation code and phone number,
        // but keeps the area code.
        Clear();
        m_uPhoneNumber.value = string.Empty;
        switch (m_uCurUIType)
        {
            case UIType.Register:
                RefreshUI((int) UIType.Login);
                break;
            case UIType.Login:
                RefreshUI((int) UIType.Register);
                break;
        }
    }

    public void ClickChangePassword()
    {
    }
    
    private void ClickLogin()
    {
        SceneManager.LoadScene("mainGame");
    }
    
    private void ClickRegister()
    {
    }
    
    public void ClickAreaCode()
    {
        G_UIMgr.Instance().ShowUI("UI_AreaCode");
    }
    
    public void ClickAgreement()
    {
        // A click while the agreement's tween is still active is ignored, so the agreement cannot
        // be shown again mid-animation.
        if (G_UIMgr.Instance().GetUI<UI_Agreement>("UI_Agreement").GetTweenObjectIsActiveAndEnabled())
        {
            return;
        }

        G_UIMgr.Instance().ShowUI("UI_Agreement");
    }
    
    public void SendRegisterData()
    {
        // Stores the phone number so the next OnStart can refill the field.
        MSMgr.m_PlayerData.PhoneNumber = m_uPhoneNumber.value;

        var c2SRegister = new C2S_Register();
        // Values go in by position: mobile code without its leading character, phone, password,
        // verification code, invitation code, then "zh".
        JsonData jdata = c2SRegister.CreateRegisterMsg(
            new object[] { GetMobileCode(), m_uPhoneNumber.value, m_uPassword.value, 
                m_uVerificationCode.value, m_uInvitationCode.value, "zh" });
        G_MonoSingleton<MSMgr>.Instance().SendWebSocket(jdata);
    }

    public string GetMobileCode()
    { 
        string cur = m_uAreaCode.text;
        // Drops the first character of the area code label, so "+86" becomes "86". The label must
        // hold at least one character, or Substring throws.
        return cur.Substring(1, cur.Length - 1);
    }
    
    public void SendLoginData()
    {
        MSMgr.m_PlayerData.PhoneNumber = m_uPhoneNumber.value;
        
        var c2SLogin = new C2S_Login();
        JsonData jdata = c2SLogin.CreatePasswordLoginMsg(
            new object[] { GetMobileCode(), m_uPhoneNumber.value, m_uPassword.value, "zh" });
        G_MonoSingleton<MSMgr>.Instance().SendWebSocket(jdata);
        // The main screen is shown right after sending, without waiting for a reply.
        G_UIMgr.Instance().ShowUI("UIMainScreen");
    }

    private void ClickOK()
    {
        
    }
    
    public void ClickChangePasswordShow()
    {
    }
    
    public void ClickChangeConfirmPasswordShow()
    {
    }
    
    public void ClickShareWorld()
    {
        // Opens the platform URL held by GDMgr in the system browser.
        Application.OpenURL(GDMgr.Instance.m_sPlatformUrl);
    }
    
    private bool CheckPhoneIsAble(string input)
    {
        return System.Text.RegularExpressions.Regex.IsMatch(input,
            @"^(((13[0-9])|(15([0-3]|[5-9]))|(18[0,5-9]))\d{8})|(0\d{2}-\d{8})|(0\d{3}-\d{7})$");
    }
    
    public void Clear()
    {
        // Leaves the phone number and area code as they are; ClickChangeUI clears the phone number
        // itself.
        m_uVerificationCode.value = string.Empty;
        m_uPassword.value = string.Empty;
        m_uInvitationCode.value = string.Empty;
    }
    
    private void InitEffectPig()
    {
        // Index 0 reuses the template sprite, and indices 1 and 2 are clones. All share its
        // parent, start position, unit scale and depth 0, and they are named pig0, pig1 and pig2
        // for SetEffectPigActive.
        for (int i = 0; i < 3; i++)
        {
            GameObject go;
            if (i == 0)
            {
                go = m_uEffectPig.gameObject;
            }
            else
            {
                go = Instantiate(m_uEffectPig.gameObject);
            }
            go.transform.SetParent(m_uEffectPig.transform.parent);
            go.transform.localPosition = m_uEffectPig.transform.localPosition;
            go.transform.localScale = Vector3.one;
            go.GetComponent<UIWidget>().depth = 0;
            go.name = "pig" + i;
            // The TweenPosition comes with the template, so the clones have one too.
            TweenPosition tp = go.GetComponent<TweenPosition>();
            RefreshEffectPig(tp, go, i);
        }
    }
    
    /// <summary>
    /// Returns 0.3 for every pig. RefreshEffectPig multiplies it by 540, giving an off-screen
    /// margin of 162.
    /// </summary>
    private float GetPigLocalScale(int index)
    {
        return 0.3f;
    }
    
    /// <summary>
    /// Pigs 0, 1 and 2 take 6, 8 and 10 seconds per crossing, so they drift apart; any other index
    /// gets 1 second.
    /// </summary>
    private float GetPigDuration(int index)
    {
        switch (index)
        {
            case 0:
                return 6f;
            case 1:
                return 8f;
            case 2:
                return 10f;
            default:
                return 1f;
        }
    }
    
    private void RefreshEffectPig(TweenPosition pigTP, GameObject pigGo, int index)
    {
        // Integer Random.Range excludes the maximum, so direction is 1 or 2 and pigY runs from 500
        // to 899.
        int direction = UnityEngine.Random.Range(1, 3);
        int pigY = UnityEngine.Random.Range(500, 900);
        float duration = GetPigDuration(index);
        float pigPosOffset = 540f * GetPigLocalScale(index);
        switch (direction)
        {
            // Direction 1 runs right to left, from x = 540 + 162 = 702 to x = -540 + 162 - 162 =
            // -540. Direction 2 runs left to right, from -702 to 540. Both keep y at -pigY.
            case 1:
                pigTP.from = new Vector3(540f + pigPosOffset, -pigY, 0f);
                pigTP.to = new Vector3(-540f + pigPosOffset - pigPosOffset, -pigY, 0f);
                pigTP.duration = duration;
                pigGo.transform.localRotation = new Quaternion(0f, 180f, 0f, 0f);
                break;
            case 2:
                pigTP.from = new Vector3(-540f - pigPosOffset, -pigY, 0f);
                pigTP.to = new Vector3(540f, -pigY, 0f);
                pigTP.duration = duration;
                pigGo.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
                break;
        }
        // Restarts from the from position. The finish callback calls this method again, so each
        // pig keeps crossing with a new random side and height.
        pigTP.ResetToBeginning();
        pigTP.PlayForward();
        pigTP.SetOnFinished(delegate
        {
            RefreshEffectPig(pigTP, pigGo, index);
        });
    }

    public void SetEffectPigActive(bool value)
    {
        for (int i = 0; i < 3; i++)
        {
            // Looks for pig0 to pig2 only among direct children of this transform and skips any
            // that are missing.
            if (transform.Find("pig" + i) != null)
            {
                transform.Find("pig" + i).gameObject.SetActive(value);
            }
        }

    }
}
