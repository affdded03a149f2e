// Jobs 9-16 (feed, shop, warehouse, pet end, SMS code, recharge/reward/attributes, home, settings).
using System;
using System.IO;
using System.Linq;
using G_Engine;
using Pat_Game;
using UnityEngine;
using Xunit;
using static World;

/// <summary>
/// Every test here logs in first, then drives the screens with World's Run commands and polls with
/// Until. State is read back through labels, sprites, the UI manager, GDMgr and the messages the
/// server has recorded.
/// </summary>
public class PlayJobTests
{
    /// <summary>
    /// Looked up by the name the UI manager registers it under, so its fields, such as the egg
    /// texture or the private m_sEggId, can be read directly.
    /// </summary>
    static UI_MainScreen Main => G_UIMgr.Instance().GetUI<UI_MainScreen>("UIMainScreen");
    /// <summary>
    /// The first pet in GDMgr's feed list. It is read only while a pet is being raised, because the
    /// list is indexed without a check.
    /// </summary>
    static string PetId => GDMgr.Instance.m_iCurFeedPets[0].id;
    /// <summary>
    /// Reads the main screen's feed counter as "done/max", such as "0/10" after a hatch or "0/0"
    /// once no pet is raised.
    /// </summary>
    static string Progress => Label("UIMainScreen/progressLabel");
    static string Coins => Label("UIMainScreen/coinsLabel");
    /// <summary>
    /// Joins the first four shop rows' names in on-screen order, so a comparison checks the order
    /// too. For example, "小猪,小羊,小牛,小鸡" is the unsorted list, and string.Join writes a missing label
    /// as an empty item.
    /// </summary>
    static string Names() => string.Join(",", Enumerable.Range(0, 4).Select(i => Label("UI_Shop/Item" + i + "/m_uPetName")));

    // The screen up and its opening tween over (screens ignore taps while it plays).
    static void Up(string ui) =>
        Until(() => Shown(ui) && !G_UIMgr.Instance().GetUI<G_BaseUI>(ui).GetTweenObjectIsActiveAndEnabled());

    /// <summary>
    /// Waits on a prefix because some tips carry more text after the fixed question. Defaults to
    /// the confirming button; pass "ClickNo" to decline.
    /// </summary>
    static void Tip(string text, string button = "ClickYes") // answers the panel tip starting with text
    {
        // The ?. together with == true treats a tip that is not there yet as "not yet" rather than
        // throwing.
        Until(() => Label("UI_Tips2/m_Text")?.StartsWith(text) == true);
        Run("click UI_Tips2." + button);
    }

    /// <summary>
    /// Unlike Tip, this is an exact match on the one-line notice panel, and nothing is clicked.
    /// </summary>
    static void TextTip(string text) => Until(() => Label("UI_Tips/m_Text") == text);

    /// <summary>
    /// Counts every recorded message that contains the name in quotes, so "C2S_Feed" does not also
    /// match a longer name that begins the same way. The list is read under a lock on itself.
    /// </summary>
    static int Count(string msg)
    {
        lock (World.Server.Received) return World.Server.Received.Count(m => m.Contains("\"" + msg + "\""));
    }

    // A server message as MSMgr.OnMessage dispatches it (answers the stand-in would give only after days).
    static void Send(string evt, string json) => G_EventHandler.SendEvent(G_EventChannel.Logic, evt, json);

    /// <summary>
    /// Sets the current pet's total feeds to n in one step. Grown uses it to jump to 10 instead of
    /// tapping ten times.
    /// </summary>
    static void Feeds(int n) =>
        Send("NetRecEventForUpdateFeedTimes", "{\"PetId\":\"" + PetId + "\",\"FeedTimes\":" + n + ",\"SameDayFeedTimes\":1}");

    // The shop, rows in the server's order (Item3: the chicken egg, 50 coins, 10 feeds, reward 70).
    static void OpenShop()
    {
        // Opened from the main screen's button. The wait for the four names ensures the rows came
        // from the server before any row is clicked.
        Run("click UIMainScreen.ClickShopButton");
        Up("UI_Shop");
        Until(() => Names() == "小猪,小羊,小牛,小鸡");
    }

    // A chicken egg bought and hatched from the prompt: the main screen raises it.
    static void Hatch()
    {
        OpenShop();
        // Item3 is the chicken while the rows are still in server order, before any sort.
        Run("click UI_Shop.ClickShopItem Item3");
        // Answers both prompts with yes, first the purchase and then the hatch. The egg then goes
        // straight onto the main screen at 0 of 10 feeds.
        Tip("您是否购买此宠物？");
        Tip("现在开始孵化？");
        Until(() => Progress == "0/10");
    }

    // The pet at its last feed: a tap opens the end screen.
    static void Grown()
    {
        // Sets the count equal to the chicken's maximum, so the next tap is treated as the end of
        // raising rather than as a feed.
        Feeds(10);
        Until(() => Progress == "10/10");
        // At 10/10 the feed button opens the end screen instead of sending a feed.
        Run("click UIMainScreen.ClickFeedPet");
        Up("UI_ChosePetEnd");
    }

    [Fact]
    public void Job09_Feed()
    {
        LogIn();
        Hatch();
        // A pet that has just hatched still shows its egg texture on the main screen.
        Assert.Equal("ChickenEgg", Main.fetTexture.mainTexture.name);
        Run("click UIMainScreen.ClickFeedPet");
        Until(() => Progress == "1/10");
        // The feed request names the pet being raised.
        Assert.Contains("\"PetId\":\"" + PetId + "\"", LastSent("C2S_Feed"));
        Run("click UIMainScreen.ClickFeedPet"); // the day's second feed: 3, SMS code
        Until(() => Shown("UI_BuyVCC"));
        // A feed refusal with ErrCode 2 moves the player on to the recharge screen.
        Send("NetRecEventForFeed", "{\"ErrCode\":2,\"ErrMsg\":\"余额不足\"}");
        Until(() => Shown("UI_Recharge"));

        // Feed requests are counted before the pet is grown, so the last assertion can show that
        // the tap at 10/10 sent no C2S_Feed.
        int feeds = Count("C2S_Feed");
        Grown();
        Assert.Equal("FeedReceiveFont", Sprite("UIMainScreen/feedSprite1"));
        // Once grown, the treasure box icon is gone from the main screen.
        Assert.Null(Scenes.Find("UIMainScreen/boxIcon"));
        Assert.Equal(feeds, Count("C2S_Feed"));
    }

    [Fact]
    public void Job10_ShopAndBuy()
    {
        LogIn();
        OpenShop();
        // The one-second wait gives the rows time to finish sliding in, because a sort started
        // earlier is ignored.
        string Sort(string column)
        {
            Wait(1); // rows slide in; sorting waits for them
            Run("click UI_Shop.Click" + column);
            return Names();
        }
        Assert.StartsWith("小牛,小羊,", Sort("CultureNums")); // descending first
        Assert.Equal("ShopArrow_Press", Sprite("UI_Shop/m_sArrowSprite1"));
        // A quaternion's w of 1 is the identity rotation, so the arrow is still in its starting
        // direction.
        Assert.Equal(1f, Scenes.Find("UI_Shop/m_sArrowSprite1").transform.localRotation.w); // arrow unturned
        Assert.Equal("小牛,小羊,小猪,小鸡", Sort("FinalPrice"));
        // The first click on a new column sorts descending. The second click on the same column
        // reverses it, so the 50-coin chicken comes first.
        Sort("BuyPrice");
        Assert.Equal("小鸡,小猪,小羊,小牛", Sort("BuyPrice"));

        // The chicken row's stock before buying, minus one: the value that row must show after the
        // purchase.
        string left = (int.Parse(Label("UI_Shop/Item0/m_uPetSurplusNums")) - 1).ToString();
        Run("click UI_Shop.ClickShopItem Item0"); // row 0 of the sorted list: the chicken
        Tip("您是否购买此宠物？");
        // 1000 starting coins minus the chicken's 50 gives 950.
        Until(() => Label("UI_Shop/Item0/m_uPetSurplusNums") == left && Coins == "950");
        // The chicken is bought as PetType 3 even though it sits in row 0 after sorting.
        Assert.Contains("\"PetType\":3", LastSent("C2S_Buy"));
        Tip("现在开始孵化？");
        Until(() => Progress == "0/10" && !Shown("UI_Shop"));
        // The brood request carries the egg id that the main screen keeps in its private m_sEggId,
        // read here by reflection.
        Assert.Contains("\"EggId\":\"" + Scenes.Get<string>(Main, "m_sEggId") + "\"", LastSent("C2S_Brood"));
    }

    [Fact]
    public void Job11_Warehouse()
    {
        LogIn();
        Run("click UIMainScreen.ClickWarehouseButton");
        Up("UI_Warehouse");
        // With no eggs stored, the warehouse offers the way to the shop.
        Run("click UI_Warehouse.ClickGoShop"); // no eggs
        Up("UI_Shop");
        Run("click UI_Shop.ClickShopItem Item3");
        Tip("您是否购买此宠物？");
        // Declining the hatch prompt keeps the bought egg in the warehouse.
        Tip("现在开始孵化？", "ClickNo");
        Run("click UI_Shop.ClickGoWarehouse");
        Up("UI_Warehouse");
        Until(() => Label("UI_Warehouse/Item0/m_uPetName") == "小鸡");
        // Captured before hatching, so it can be compared with the brood request that follows.
        string egg = GDMgr.Instance.m_lEggs[0].id;
        Run("click UI_Warehouse.ClickWarehouseItem Item0");
        Tip("是否开始孵化：小鸡？");
        Until(() => !Shown("UI_Warehouse") && Progress == "0/10");
        Assert.Contains("\"EggId\":\"" + egg + "\"", LastSent("C2S_Brood"));

        // Read while the pet is still raised, because storing it empties the counter to 0/0.
        string id = PetId;
        Grown();
        Run("click UI_ChosePetEnd.ClickStorePet");
        Until(() => Progress == "0/0");
        Run("click UIMainScreen.ClickWarehouseButton");
        Up("UI_Warehouse");
        // Switches the warehouse from eggs to pets, and each pet row's button then offers to sell.
        Run("click UI_Warehouse.ClickPet");
        Until(() => Label("UI_Warehouse/Item0/m_uButtonName") == "出售");
        Run("click UI_Warehouse.ClickWarehouseItem Item0");
        Tip("确认出售当前宠物：小鸡？");
        // 950 after buying plus the chicken's reward of 70 makes 1020. The row is gone once the
        // pet list has been fetched again.
        Until(() => Coins == "1020" && Scenes.Find("UI_Warehouse/Item0") == null); // refetched: none left
        Assert.Contains("\"PetId\":\"" + id + "\"", LastSent("C2S_Sell"));
        // The refetch asks for pets with State 1.
        Assert.Contains("\"State\":1", LastSent("C2S_GetPets"));

        // A refusal and a notice in the same frame: the tip keeps the refusal's text.
        Send("NetRecEventForBrood", "{\"ErrCode\":1,\"ErrMsg\":\"孵化失败\"}");
        // Sent right after the refusal, so both arrive before the notice panel updates.
        Send("NetRecEventForRefreshNotifyTips", "{\"Msg\":\"m\"}");
        TextTip("孵化失败");
    }

    [Fact]
    public void Job12_PetEnd()
    {
        LogIn();
        Hatch();
        string id = PetId;
        Grown();
        // Selling from the end screen asks for confirmation, then shows the reward screen.
        Run("click UI_ChosePetEnd.ClickSellPet");
        Tip("确认出售当前宠物？");
        Up("UI_Reward");
        Assert.Equal("GXFont", Sprite("UI_Reward/rewardTopSprite"));
        Run("click UI_Reward.ClickReceive");
        // After the reward is taken, no pet is left and the coins are again 950 + 70 = 1020.
        Until(() => Progress == "0/0" && Coins == "1020");
        Assert.Contains("\"PetId\":\"" + id + "\"", LastSent("C2S_Sell"));

        Hatch();
        id = PetId;
        Grown();
        // Getting fetches + 1 afterwards proves that storing refetches the pet list exactly once.
        int fetches = Count("C2S_GetPets");
        Run("click UI_ChosePetEnd.ClickStorePet");
        Until(() => Progress == "0/0");
        Assert.Contains("\"PetId\":\"" + id + "\"", LastSent("C2S_Store"));
        Assert.Equal(fetches + 1, Count("C2S_GetPets"));
    }

    [Fact]
    public void Job13_SmsCode()
    {
        LogIn();
        Hatch();
        Run("click UIMainScreen.ClickFeedPet");
        Until(() => Progress == "1/10");
        Run("click UIMainScreen.ClickFeedPet");
        Up("UI_BuyVCC");
        // The code screen opens and requests an SMS. The server's ErrMsg for that request is shown
        // as a notice.
        TextTip("验证码已发送"); // the SMS URL's ErrMsg
        // OK with the code field still empty only brings up the prompt to enter one.
        Run("click UI_BuyVCC.ClickOK");
        TextTip("请输入验证码");
        Run("type UI_BuyVCC.m_uVerificationCode 1234");
        Run("click UI_BuyVCC.ClickOK");
        // With a code entered, the feed goes through and the counter moves from 1/10 to 2/10.
        Until(() => Progress == "2/10");
        Assert.Contains("\"SmsCode\":\"1234\"", LastSent("C2S_Feed"));

        OpenShop();
        Run("click UI_Shop.ClickShopItem Item3");
        // The purchase is declined here so the code screen can be opened by a server answer alone.
        Tip("您是否购买此宠物？", "ClickNo");
        Until(() => !Shown("UI_BuyVCC"));
        // A buy answer with ErrCode 3 opens the code screen, as the day's second feed does.
        Send("NetRecEventForBuyGoods", "{\"ErrCode\":3,\"ErrMsg\":\"\",\"EggId\":\"\"}");
        Up("UI_BuyVCC");
        Run("type UI_BuyVCC.m_uVerificationCode 5678");
        Run("click UI_BuyVCC.ClickOK");
        // The purchase is retried with the new code, and the retry still names the chicken.
        Until(() => LastSent("C2S_Buy")?.Contains("\"SmsCode\":\"5678\"") == true);
        Assert.Contains("\"PetType\":3", LastSent("C2S_Buy"));
    }

    [Fact]
    public void Job14_RechargeRewardPetAttr()
    {
        LogIn();
        Hatch();
        // Held before the screen opens so its texture can still be checked after it closes.
        var recharge = G_UIMgr.Instance().GetUI<UI_Recharge>("UI_Recharge");
        Run("click UIMainScreen.ClickRecharge");
        Up("UI_Recharge");
        // Waits until the loaded image, 3 pixels wide, is in place. The ?. covers the time before
        // any texture is set.
        Until(() => recharge.rechargeTexture.mainTexture?.width == 3);
        Run("click UI_Recharge.ClickClose");
        Until(() => !Shown("UI_Recharge"));
        // Closing the screen releases the texture.
        Assert.Null(recharge.rechargeTexture.mainTexture);

        Run("click UIMainScreen.ClickTreasureBox");
        Up("UI_Reward");
        // Before the pet is grown, the box shows the chicken's final reward of 70 under the
        // RewardFont heading, rather than the GXFont shown after a sale.
        Assert.Equal("RewardFont 完成小鸡的养成 您将获得70SWC的奖励",
            Sprite("UI_Reward/rewardTopSprite") + " " + Label("UI_Reward/rewardNameLabel") + " " + Label("UI_Reward/rewardFinalRewardLabel"));
        Assert.Null(Scenes.Find("UI_Reward/rewardReceiveSprite")); // not grown yet: close only
        Run("click UI_Reward.ClickClose");
        Until(() => !Shown("UI_Reward"));

        Run("click UIMainScreen.ClickPetAttributes");
        Up("UI_PetAttr");
        // The labels are read in this order: name, maximum feeds 10, reward 70, feeds so far 0 and
        // cost per feed 2.
        Assert.Equal("小鸡 10 70SWC 0 2SWC", string.Join(" ", new[] { "Name", "MaxFeedTimes", "FinalReward", "CurFeedTimes", "FeedOnceCost" }
            .Select(f => Label("UI_PetAttr/petAttr" + f + "Label"))));
    }

    [Fact]
    public void Job15_Home()
    {
        LogIn();
        string shot = Path.Combine(Application.persistentDataPath, "ScreenShot.png");
        // Deleted first so that File.Exists at the end proves the album share wrote the
        // screenshot.
        File.Delete(shot);
        Run("click UIMainScreen.ClickHomeButton");
        Up("UI_Home");
        // The first slot has the travel background, while the third is still locked.
        Assert.Equal("PetHome_TravelBg PetHomeItem_Lock", Sprite("UI_Home/Item1/m_uBg") + " " + Sprite("UI_Home/Item3/m_uBg"));
        Run("click UI_Home.ClickGift");
        Assert.Equal("爆米花", Label("UI_Home/Item1/m_uGiftName"));
        bool discarded = false;
        // The discard shows nowhere on screen, so it is seen through the engine log. Logged is a
        // static event, so the handler comes off in finally.
        Action<string> log = m => discarded |= m.Contains("已经丢弃了：宠物礼物");
        EngineHost.Logged += log;
        try
        {
            Run("click UI_Home.ClickPetGiftsItem Item1");
            Tip("是否确认丢弃：爆米花礼物");
            Until(() => discarded);
        }
        finally { EngineHost.Logged -= log; }

        Run("click UI_Home.ClickGetPetGiftsItem Item0");
        Up("UI_TravelGift");
        Assert.Equal("Gift_StrawberryCake,Gift_Popcorn,Gift_CoffeeCup,Gift_Lollipop,Gift_TeaCake",
            string.Join(",", Enumerable.Range(0, 5).Select(i => Sprite("UI_TravelGift/TravelGift" + i))));
        // The gift screen reopens with only the sixth gift, in the middle slot, which leaves slot
        // 0 empty.
        Run("click UI_TravelGift.ClickTravelGiftButton"); // the sixth gift, alone in the middle
        Up("UI_TravelGift");
        Assert.Equal("Gift_Popcorn", Sprite("UI_TravelGift/TravelGift2"));
        Assert.Null(Scenes.Find("UI_TravelGift/TravelGift0"));
        Run("click UI_TravelGift.ClickTravelGiftButton");
        Up("UI_TravelAlbum");
        Assert.Equal("PetSell_Chicken", Sprite("UI_TravelAlbum/TravelAlbumRole0"));
        Run("click UI_TravelAlbum.ClickClose");
        Until(() => !Shown("UI_TravelAlbum"));

        Run("click UIMainScreen.ClickHomeButton");
        Up("UI_Home");
        Run("click UI_Home.ClickAlbum");
        Assert.Equal("MapA_1", Sprite("UI_Home/m_sAlbumSpriteA"));
        // The album pages wrap: right from A gives B, and left twice from B gives C.
        Run("click UI_Home.ClickBottomArrowRight");
        Assert.Equal("MapB_1", Sprite("UI_Home/m_sAlbumSpriteA"));
        Assert.Equal("PetHomeButtonPointWhite", Sprite("UI_Home/Point1"));
        Run("click UI_Home.ClickBottomArrowLeft");
        Run("click UI_Home.ClickBottomArrowLeft"); // wraps to the last page
        Assert.Equal("MapC_1", Sprite("UI_Home/m_sAlbumSpriteA"));
        // A drag from x 300 to x 220, 80 pixels to the left, turns back one page from C to B.
        Run("drag 300 200 220 210"); // a swipe to the left: one page back
        Assert.Equal("MapB_1", Sprite("UI_Home/m_sAlbumSpriteA"));
        Run("click UI_Home.ClickAlbumSpriteA");
        Up("UI_TravelAlbum");
        Assert.Equal("PetSell_Sheep", Sprite("UI_TravelAlbum/TravelAlbumRole0"));
        // Sharing from the album writes the screenshot file and thanks the player.
        Run("click UI_TravelAlbum.ClicktShareImage");
        TextTip("感谢您的分享:)");
        Assert.True(File.Exists(shot));

        G_UIMgr.Instance().ShowUI("UI_TravelGift"); // receive closes the gift screen
        Up("UI_TravelGift");
        Run("click UI_TravelGift.ClickReceive");
        Until(() => !Shown("UI_TravelGift"));
    }

    [Fact]
    public void Job16_Settings()
    {
        LogIn();
        Run("click UIMainScreen.ClickSettingButton");
        Up("UI_Setting");
        Run("click UI_Setting.ClickMusic");
        // The music toggle both pauses the AudioListener and saves the choice as "0" or "1" under
        // GPDOpenMusic.
        Assert.True(AudioListener.pause && PlayerPrefs.GetString("GPDOpenMusic") == "0");
        Run("click UI_Setting.ClickMusic");
        Assert.True(!AudioListener.pause && PlayerPrefs.GetString("GPDOpenMusic") == "1");
        // Emptied so the next Contains can only pass if the copy button wrote to the clipboard.
        GUIUtility.systemCopyBuffer = "";
        Run("click UI_Setting.ClickInviteCardCopy");
        Assert.Contains("邀请码注册", GUIUtility.systemCopyBuffer);
        Run("click UI_Setting.ClickShare");
        TextTip("感谢您的分享:)");

        G_UIMgr.Instance().ShowUI("UI_Share"); // as its screen button does
        Up("UI_Share");
        Run("click UI_Share.ClickInviteCardCopy");
        TextTip("您已复制");
        // The copied text includes the download line built from the feed-pet address.
        Assert.Contains("下载地址：http://127.0.0.1:18650/feedpet", GUIUtility.systemCopyBuffer);
        Run("click UI_Share.ClickShare");
        TextTip("感谢您的分享:)");
        Run("click UI_Share.ClickClose");

        void Leave(string button) // data reset, main screen closed, disconnected
        {
            Run("click UI_Setting." + button);
            Until(() => !Shown("UIMainScreen") && !Shown("UI_Setting"));
            // The joined string is empty only if the token and the socket address were both
            // cleared.
            Assert.Equal("", PlayerPrefs.GetString("GPDGameToken") + PlayerPrefs.GetString("GPDWebSocketUrl"));
            Assert.False(MSMgr.Instance().IsConnected());
        }
        Leave("ClickLoginOut");
        // Leave ends logged out and disconnected, so a fresh LogIn is needed before the second
        // button can be tried.
        LogIn();
        Run("click UIMainScreen.ClickSettingButton");
        Up("UI_Setting");
        Leave("ClickChoseCoin");
    }

    [Fact]
    public void MainScreen_GrowthStageBounds()
    {
        LogIn();
        Hatch(); // 10 feeds: Begin 0-1, Egg 2-3, Init 4-6, Adult 7-9, Sell 10
        // Reads the private growth-stage enum by reflection and compares its name, such as
        // "PGS_Init".
        string Stage() => Scenes.Get<object>(Main, "m_ePetGrowthStage").ToString();
        Assert.Equal("PGS_Begin", Stage());
        // Each count is pushed and the stage is waited for. Counts on both sides of each boundary
        // are checked, and 11, past the maximum of 10, gives Nothing.
        foreach (var (feeds, stage) in new[] { (1, "Begin"), (2, "Egg"), (3, "Egg"), (4, "Init"), (6, "Init"), (7, "Adult"), (9, "Adult"), (10, "Sell"), (11, "Nothing") })
        {
            Feeds(feeds);
            Until(() => Stage() == "PGS_" + stage);
        }
    }
}
