/*
 * Drives one pet room slot. RefreshData takes a room state in petHomeType and switches the slot's
 * child widgets to match it: locked, unlocked with a pet, travelling, or unlocked with a reward to
 * claim. After that it resizes the home background widget. ClickReceive is the claim action: it
 * closes the UI_Home window and then, after a delay, shows the travel gift window.
 */
using G_Engine;
using UnityEngine;

public class PetHomeItem : MonoBehaviour
{
    [SerializeField]
    public UISprite m_uBg;
    [SerializeField]
    public UISprite m_uHomeBg;
    [SerializeField]
    public UISprite m_uPet;
    [SerializeField]
    public UILabel m_uPetTravelTime;
    [SerializeField]
    public UISprite m_uReceiveTop;
    [SerializeField]
    public UISprite m_uReceiveButton;
    [SerializeField]
    public UIPanel m_uTravelSpace;
    [SerializeField]
    public UISprite m_uTravelPet;
    [SerializeField]
    public Transform m_tFilm;
    [SerializeField]
    public Transform m_tStar;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The gift window is not opened directly; G_Timer calls ShowTravelGift 0.5 seconds after
    /// UI_Home is told to close.
    /// </summary>
    public void ClickReceive()
    {
        // 关闭界面
        G_UIMgr.Instance().GetUI<UI_Home>("UI_Home").ClickClose();
        // 0.5秒后弹奖励界面
        G_Timer.ExecuteAfterSeconds(0.5f, ShowTravelGift);
    }

    void ShowTravelGift()
    {
        G_UIMgr.Instance().ShowUI("UI_TravelGift");
    }

    /// <summary>
    /// pos places the pet sprite only in states 1 and 3. The background and pet sprite names are
    /// ignored in state 0, and in state 2 only the pet sprite name is used, for the travelling pet.
    /// If petHomeType is not 0 to 3, no case runs: every child keeps its previous visibility and
    /// sprites, and x and y stay 0.
    /// </summary>
    public void RefreshData(string HomeBgSpriteName, string petSpriteName, int petHomeType, long petTravelTime, Vector3 pos)
    {
        float x = 0;
        float y = 0;
        switch (petHomeType)
        {
            // State 0 (locked) shows only the lock background and hides every other child.
            case 0:
                m_uBg.spriteName = "PetHomeItem_Lock";
                m_uHomeBg.gameObject.SetActive(false);
                m_uPet.gameObject.SetActive(false);
                m_uPetTravelTime.gameObject.SetActive(false);
                m_uReceiveTop.gameObject.SetActive(false);
                m_uReceiveButton.gameObject.SetActive(false);
                m_uTravelSpace.gameObject.SetActive(false);
                m_tFilm.gameObject.SetActive(false);
                m_tStar.gameObject.SetActive(false);
                x = 374f;
                y = 626f;
                break;
            // State 1 (unlocked) shows the room background and the pet at pos, with the receive
            // top and button hidden.
            case 1:
                m_uBg.spriteName = "PetHomeItem_UnLock";
                m_uHomeBg.gameObject.SetActive(true);
                m_uPet.gameObject.SetActive(true);
                m_uPetTravelTime.gameObject.SetActive(false);
                m_uPet.transform.localPosition = pos;
                m_uHomeBg.spriteName = HomeBgSpriteName;
                m_uPet.spriteName = petSpriteName;
                m_uReceiveTop.gameObject.SetActive(false);
                m_uReceiveButton.gameObject.SetActive(false);
                m_uTravelSpace.gameObject.SetActive(false);
                m_tFilm.gameObject.SetActive(false);
                m_tStar.gameObject.SetActive(false);
                x = 374f;
                y = 626f;
                break;
            // State 2 (travelling) hides the room and pet. It shows the travel text, the travel
            // panel with its own pet sprite, and the film and star objects.
            case 2:
                m_uBg.spriteName = "PetHome_TravelBg";
                m_uHomeBg.gameObject.SetActive(false);
                m_uPet.gameObject.SetActive(false);
                m_uPetTravelTime.gameObject.SetActive(true);
                m_uPetTravelTime.text = "旅行中。。。30min后返回";
                m_uTravelSpace.gameObject.SetActive(true);
                m_uTravelPet.spriteName = petSpriteName;
                m_uReceiveTop.gameObject.SetActive(false);
                m_uReceiveButton.gameObject.SetActive(false);
                m_tFilm.gameObject.SetActive(true);
                m_tStar.gameObject.SetActive(true);
                // Travelling is the only state that uses a different size: 375 by 235 instead of
                // 374 by 626.
                x = 375f;
                y = 235f;
                break;
            // State 3 matches state 1, except that it also shows the receive top and the receive
            // button, which wire the slot to ClickReceive.
            case 3:
                m_uBg.spriteName = "PetHomeItem_UnLock";
                m_uHomeBg.gameObject.SetActive(true);
                m_uPet.gameObject.SetActive(true);
                m_uPetTravelTime.gameObject.SetActive(false);
                m_uPet.transform.localPosition = pos;
                m_uHomeBg.spriteName = HomeBgSpriteName;
                m_uPet.spriteName = petSpriteName;
                m_uReceiveTop.gameObject.SetActive(true);
                m_uReceiveButton.gameObject.SetActive(true);
                m_uTravelSpace.gameObject.SetActive(false);
                m_tFilm.gameObject.SetActive(false);
                m_tStar.gameObject.SetActive(false);
                x = 374f;
                y = 626f;
                break;
        }
        // Runs for every state, even those that hide the home background. For an unlisted
        // petHomeType, x and y are still 0, so the widget is set to 0 by 0.
        m_uHomeBg.gameObject.GetComponent<UIWidget>().SetDimensions((int)x, (int)y);
    }
}
