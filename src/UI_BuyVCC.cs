/*
 * Asks for an SMS verification code before a purchase or feed. Requesting a code shows the
 * connect-waiting overlay, starts a 120 second cooldown and sends an HTTP GET built from the
 * player's HTTP address, phone number and UI_Account's mobile code. Verification ends the waiting
 * state and shows any error message. ClickOK needs a non-empty code; it then hides the popup and
 * sends the shop purchase if UI_Shop is active, otherwise the feed request for the first current
 * feed pet.
 */
using G_Engine;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class UI_BuyVCC : G_BaseUI
{
    #region FieldDefine
    [SerializeField]
    public UIInput m_uVerificationCode;
    #endregion
    
    #region FieldForLogic
    private float m_fVerificationCodeWaitTime = 120f;
    private float m_fCurVerificationCodeWaitTime;
    #endregion

    protected override void OnStart()
    {
        base.OnStart();

        Rrefresh();
        HideUI();
    }

    protected override void OnShow()
    {
        RefreshUI();
        // Reset on every show so one request can go out. ClickGetVerificationCode then sets it to
        // the wait time and returns early until it has run down (OnRealtimeUpdate) or the next show.
        m_fCurVerificationCodeWaitTime = 0f;
        Clear();
        G_Timer.ExecuteAfterSeconds(TweenReadyTime, ExecuteAfterSecondsOnTweenForTips);
    }

    protected override void ExecuteAfterSecondsOnTween(GameObject tweenObject, TweenType tweenType)
    {
        base.ExecuteAfterSecondsOnTween(tweenObject, tweenType);
        
        // When this tween step runs, a code is requested automatically, subject to the cooldown.
        ClickGetVerificationCode();
    }

    public override void ShowUI()
    {
        OnShow();
    }

    protected override void OnRealtimeUpdate(float deltaTime)
    {
        // Counts the cooldown down every frame. It may go below zero, which
        // ClickGetVerificationCode treats as ready.
        m_fCurVerificationCodeWaitTime -= deltaTime;
    }

    public void RefreshUI()
    {
        
    }

    public void ClickClose()
    {
        if (GetTweenObjectIsActiveAndEnabled())
        {
            return;
        }
        EventDelegate.Callback tweenFinished = () =>
        {
            G_UIMgr.Instance().HideUI("UI_BuyVCC");
            DestroyTween();
        };
        OnTween(TweenType.ScaleAndAlpha3, tweenFinished);
    }
    
    public void ClickOK()
    {
        if (GetTweenObjectIsActiveAndEnabled())
        {
            return;
        }
        if (string.IsNullOrEmpty(m_uVerificationCode.value))
        {
            F_Tips.CreateTextTips("请输入验证码");
            return;
        }
        EventDelegate.Callback tweenFinished = () =>
        {
            G_UIMgr.Instance().HideUI("UI_BuyVCC");
            DestroyTween();
        };
        OnTween(TweenType.ScaleAndAlpha3, tweenFinished);

        // The request depends on whether the UI_Shop object is active: SendBugGoods goes to the
        // shop, otherwise SendFeed goes to the main screen with the first current feed pet's id.
        if (G_UIMgr.Instance().GetUI<UI_Shop>("UI_Shop").gameObject.activeSelf)
        {
            G_UIMgr.Instance().GetUI<UI_Shop>("UI_Shop").SendBugGoods();
        }
        else
        {
            G_UIMgr.Instance().GetUI<Pat_Game.UI_MainScreen>("UIMainScreen").SendFeed(GDMgr.Instance.m_iCurFeedPets[0].id);
        }

        Clear();
    }
    
    public void ClickGetVerificationCode()
    {
        if (m_fCurVerificationCodeWaitTime > 0f)
        {
            return;
        }
        
        G_MonoSingleton<MSMgr>.Instance().ConnectWaitingStart();

        // The cooldown starts before the request goes out, so repeated clicks send only one
        // request within the wait time.
        m_fCurVerificationCodeWaitTime = m_fVerificationCodeWaitTime;

        string curMobileCode = G_UIMgr.Instance().GetUI<UI_Account>("UI_Account").GetMobileCode();
        StartCoroutine(G_MonoSingleton<G_NetworkMgr>.Instance().HttpGet(
            GConfig.GetConsumptionSmsCodeUrl(MSMgr.m_PlayerData.HttpUrl,
                MSMgr.m_PlayerData.PhoneNumber,
                curMobileCode), Verification));
    }

    public void Verification(JsonData jdata)
    {
        G_MonoSingleton<MSMgr>.Instance().ConnectWaitingEnd();

        // A null reply shows a network tip and returns; the waiting overlay has already been
        // closed by then.
        if (jdata == null)
        {
            F_Tips.CreateTextTips("请检查网络，稍后重试");
            return;
        }
        int errCode = int.Parse(jdata["ErrCode"].ToString());
        string errMsg = jdata["ErrMsg"].ToString();
       
        // Only a non-empty ErrMsg is shown; an empty one produces no tip.
        if (errMsg.Length > 0)
        {
            F_Tips.CreateTextTips(errMsg);
        }
    }
    
    public void Clear()
    {
        m_uVerificationCode.value = string.Empty;
    }
}
