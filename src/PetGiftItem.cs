/*
 * Drives one snack slot in a gift list: RefreshData fills the icon, name and count, and decides
 * from the count whether the discard button starts out shown. Clicking the slot then toggles the
 * discard button through m_bDiscardChange, which RefreshData resets.
 */
using UnityEngine;

public class PetGiftItem : MonoBehaviour
{
    [SerializeField]
    public UISprite m_uGiftIcon;
    [SerializeField]
    public UISprite m_uDiscardButton;
    [SerializeField]
    public UILabel m_uGiftName;
    [SerializeField]
    public UILabel m_uGiftNums;

    /// <summary>
    /// Tracks whether the last click showed the discard button; ClickGiftItem flips it and
    /// RefreshData sets it back to false.
    /// </summary>
    private bool m_bDiscardChange = false;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ClickGiftItem()
    {
        Debug.Log("GiftItem GiftItem GiftItem");
        m_bDiscardChange = !m_bDiscardChange;
        m_uDiscardButton.gameObject.SetActive(m_bDiscardChange);
    }

    public void ClickDiscard()
    {
        Debug.Log("Discard Discard Discard");
    }
    

    public void RefreshData(int giftType, string giftName, int giftNums)
    {
        m_bDiscardChange = false;
        // Both branches fill the same fields; the only difference is that a count of 0 hides the
        // discard button and any other count shows it.
        if(giftNums == 0)
        {
            m_uGiftIcon.spriteName = GetGiftIcon(giftType);
            m_uGiftName.text = giftName;
            m_uGiftNums.text = "X " + giftNums.ToString();
            m_uDiscardButton.gameObject.SetActive(false);
        }
        else
        {
            m_uGiftIcon.spriteName = GetGiftIcon(giftType);
            m_uGiftName.text = giftName;
            m_uGiftNums.text = "X " + giftNums.ToString();
            m_uDiscardButton.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Maps types 0 through 8 to sprite names; any other value, such as -1 or 9, falls back to the
    /// lollipop sprite, the same as type 0.
    /// </summary>
    private string GetGiftIcon(int giftType)
    {
        switch(giftType)
        {
            case 0:
                return "Gift_Lollipop";
            case 1:
                return "Gift_Popcorn";
            case 2:
                return "Gift_StrawberryCake";
            case 3:
                return "Gift_CoffeeCup";
            case 4:
                return "Gift_TeaCake";
            case 5:
                return "Gift_PotatoChips";
            case 6:
                return "Gift_Toothpaste";
            case 7:
                return "Gift_CheeseCake";
            case 8:
                return "Gift_Clock";
            default:
                return "Gift_Lollipop";
        }
    }
}
