/*
 * Holds one shared G_Engine.G_Event object per application event and, in Init, registers each
 * under a channel and a string name. The objects are static, so they exist as soon as the class is
 * first touched and any code can reach them without an EventManager instance. Only Init, an
 * instance method, calls RegisterEvent on them. Two events go on the Global channel and the other
 * twenty on the Logic channel, and each registration name is its field name with the leading m_
 * removed.
 */
using UnityEngine;

public class EventManager
{
    /// <summary>
    /// The references are shared through static fields. Init is the only place RegisterEvent runs,
    /// so an object assigned to one of these fields after Init would not be registered.
    /// </summary>
    public static G_Engine.G_Event m_GlobalEvent_ChangeLanguage = new G_Engine.G_Event();
    public static G_Engine.G_Event m_GlobalEvent_ConnectWaitingEnd = new G_Engine.G_Event();

    /// <summary>
    /// All twenty of these are registered in Init on the Logic channel. A new field added here also
    /// needs a matching RegisterEvent line in Init, or its object is never registered.
    /// </summary>
    public static G_Engine.G_Event m_NetRecEventForRegister = new G_Engine.G_Event();
    public static G_Engine.G_Event m_NetRecEventForGetVerificationCode = new G_Engine.G_Event();
    public static G_Engine.G_Event m_NetRecEventForLogin = new G_Engine.G_Event();
    public static G_Engine.G_Event m_NetRecEventForUpdatePets = new G_Engine.G_Event();
    public static G_Engine.G_Event m_NetRecEventForUpdateEggs = new G_Engine.G_Event();
    public static G_Engine.G_Event m_NetRecEventForUpdateGoods = new G_Engine.G_Event();
    public static G_Engine.G_Event m_NetRecEventForUpdateCoins = new G_Engine.G_Event();
    public static G_Engine.G_Event m_NetRecEventForBrood = new G_Engine.G_Event();
    public static G_Engine.G_Event m_NetRecEventForBuyGoods = new G_Engine.G_Event();
    public static G_Engine.G_Event m_NetRecEventForUpdateFeedTimes = new G_Engine.G_Event();
    public static G_Engine.G_Event m_NetRecEventForGetFreeFeedTimeLeft = new G_Engine.G_Event();
    public static G_Engine.G_Event m_NetRecEventForUpdateGoodsAmount = new G_Engine.G_Event();
    public static G_Engine.G_Event m_NetRecEventForShowTips = new G_Engine.G_Event();
    public static G_Engine.G_Event m_NetRecEventForDisconnectConnect = new G_Engine.G_Event();
    public static G_Engine.G_Event m_NetRecEventForOnServerDisonnect = new G_Engine.G_Event();
    public static G_Engine.G_Event m_NetRecEventForOnServerUnreachable = new G_Engine.G_Event();
    public static G_Engine.G_Event m_NetRecEventForRefreshNotifyTips = new G_Engine.G_Event();
    public static G_Engine.G_Event m_NetRecEventForFeed = new G_Engine.G_Event();
    public static G_Engine.G_Event m_NetRecEventForSell = new G_Engine.G_Event();
    public static G_Engine.G_Event m_NetRecEventForStore = new G_Engine.G_Event();

    public EventManager() { }

    /// <summary>
    /// Registers every static event. Nothing stops a second call, so calling Init again, even on
    /// another EventManager, repeats RegisterEvent on the same shared objects.
    /// </summary>
    public void Init()
    {
        // The name strings are typed by hand. Each matches its field name minus m_, for example
        // m_GlobalEvent_ChangeLanguage becomes GlobalEvent_ChangeLanguage, so renaming a field
        // means editing its string too to keep the two in step.
        m_GlobalEvent_ChangeLanguage.RegisterEvent(G_Engine.G_EventChannel.Global, "GlobalEvent_ChangeLanguage");
        m_GlobalEvent_ConnectWaitingEnd.RegisterEvent(G_Engine.G_EventChannel.Global, "GlobalEvent_ConnectWaitingEnd");

        // From here on every event uses the Logic channel rather than Global.
        m_NetRecEventForRegister.RegisterEvent(G_Engine.G_EventChannel.Logic, "NetRecEventForRegister");
        m_NetRecEventForGetVerificationCode.RegisterEvent(G_Engine.G_EventChannel.Logic, "NetRecEventForGetVerificationCode");
        m_NetRecEventForLogin.RegisterEvent(G_Engine.G_EventChannel.Logic, "NetRecEventForLogin");
        m_NetRecEventForUpdatePets.RegisterEvent(G_Engine.G_EventChannel.Logic, "NetRecEventForUpdatePets");
        m_NetRecEventForUpdateEggs.RegisterEvent(G_Engine.G_EventChannel.Logic, "NetRecEventForUpdateEggs");
        m_NetRecEventForUpdateGoods.RegisterEvent(G_Engine.G_EventChannel.Logic, "NetRecEventForUpdateGoods");
        m_NetRecEventForUpdateCoins.RegisterEvent(G_Engine.G_EventChannel.Logic, "NetRecEventForUpdateCoins");
        m_NetRecEventForBrood.RegisterEvent(G_Engine.G_EventChannel.Logic, "NetRecEventForBrood");
        m_NetRecEventForBuyGoods.RegisterEvent(G_Engine.G_EventChannel.Logic, "NetRecEventForBuyGoods");
        m_NetRecEventForUpdateFeedTimes.RegisterEvent(G_Engine.G_EventChannel.Logic, "NetRecEventForUpdateFeedTimes");
        m_NetRecEventForGetFreeFeedTimeLeft.RegisterEvent(G_Engine.G_EventChannel.Logic, "NetRecEventForGetFreeFeedTimeLeft");
        m_NetRecEventForUpdateGoodsAmount.RegisterEvent(G_Engine.G_EventChannel.Logic, "NetRecEventForUpdateGoodsAmount");
        m_NetRecEventForShowTips.RegisterEvent(G_Engine.G_EventChannel.Logic, "NetRecEventForShowTips");
        m_NetRecEventForDisconnectConnect.RegisterEvent(G_Engine.G_EventChannel.Logic, "NetRecEventForDisconnectConnect");
        // The string keeps the field's spelling, Disonnect, so the two must change together.
        m_NetRecEventForOnServerDisonnect.RegisterEvent(G_Engine.G_EventChannel.Logic, "NetRecEventForOnServerDisonnect");
        m_NetRecEventForOnServerUnreachable.RegisterEvent(G_Engine.G_EventChannel.Logic, "NetRecEventForOnServerUnreachable");
        m_NetRecEventForRefreshNotifyTips.RegisterEvent(G_Engine.G_EventChannel.Logic, "NetRecEventForRefreshNotifyTips");
        m_NetRecEventForFeed.RegisterEvent(G_Engine.G_EventChannel.Logic, "NetRecEventForFeed");
        m_NetRecEventForSell.RegisterEvent(G_Engine.G_EventChannel.Logic, "NetRecEventForSell");
        m_NetRecEventForStore.RegisterEvent(G_Engine.G_EventChannel.Logic, "NetRecEventForStore");
    }

    public static void ReceiveEvent(string _event, G_Engine.G_VoidDelegate.WithString _callback)
    {
    }
}
