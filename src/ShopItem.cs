/*
 * Fills one pet product card in a shop list and animates its entry. RefreshData adds a position
 * tween and a scale tween, writes all the labels, and switches the card to a sold-out look when
 * the remaining count is "0". ClearData removes the tweens again, so it is meant to run between
 * refreshes of the same card.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour {
    [SerializeField]
    public UISprite m_uPetHot;
    [SerializeField]
    public UISprite m_uPetSprite;
    [SerializeField]
    public UILabel m_uPetName;
    [SerializeField]
    public UILabel m_uPetCultureNums;
    [SerializeField]
    public UILabel m_uPetFinalPrice;
    [SerializeField]
    public UILabel m_uPetSurplusNums;
    [SerializeField]
    public UILabel m_uPetBuyPrice;
    [SerializeField]
    public UILabel m_uPetCulturePrice;
    [SerializeField]
    public UITexture m_uProductMask;
    [SerializeField]
    public UISprite m_uProductSoldOut;
    [SerializeField]
    public UISprite m_uBuyButton;

    // Use this for initialization
    void Start () {
	
	}

    // Update is called once per frame
    void Update () {
	
	}

    public void RefreshData(bool isHot, string petSpriteName, string petName, string petCultureNum, string petFinalPrice, string petSurplusNums, string petBuyPrice, string petCulturePrice, int index)
    {
        // Each call adds a new TweenPosition and TweenScale. ClearData removes only the first of
        // each that GetComponent finds, so a second refresh without ClearData leaves extra tweens
        // on the object.
        TweenPosition tp = this.gameObject.AddComponent<TweenPosition>();
        TweenScale ts = this.gameObject.AddComponent<TweenScale>();
        // The card slides in from the right, and later cards start further out. For example, index
        // 2 starts at x = 1000 + 2 * 100 = 1200 and ends at its current local x.
        tp.from = new Vector3(1000 + index * 100, this.transform.localPosition.y, this.transform.localPosition.z);
        tp.to = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, this.transform.localPosition.z);
        // Later cards also take longer. Index 0 takes 0.3 seconds and index 2 takes 2 * 0.1 + 0.3
        // = 0.5 seconds; the scale tween uses the same duration, growing from 0 to 1.
        tp.duration = index * 0.1f + 0.3f;
        ts.from = new Vector3(0f, 0f, 0f);
        ts.to = new Vector3(1f, 1f, 1f);
        ts.duration = index * 0.1f + 0.3f;

        // The unit name from GDMgr is appended to both prices, and the culture price also gets a
        // per-time suffix.
        string curUnitName = GDMgr.Instance.GetCCN();
        m_uPetHot.gameObject.SetActive(isHot);
        m_uPetSprite.spriteName = petSpriteName;
        m_uPetName.text = petName;
        m_uPetCultureNums.text = petCultureNum;
        m_uPetFinalPrice.text = petFinalPrice;
        m_uPetSurplusNums.text = petSurplusNums;
        m_uPetBuyPrice.text = petBuyPrice + curUnitName;
        m_uPetCulturePrice.text = petCulturePrice + curUnitName + "/次";
        // This is an exact string compare: only the text "0" counts as sold out, so "00" or " 0"
        // leaves the card buyable.
        if (petSurplusNums.Equals("0"))
        {
            m_uProductMask.gameObject.SetActive(true);
            m_uProductSoldOut.gameObject.SetActive(true);
            // Disabling the buy button's BoxCollider stops it from receiving clicks while the mask
            // and sold-out sprite are shown.
            m_uBuyButton.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            m_uProductMask.gameObject.SetActive(false);
            m_uProductSoldOut.gameObject.SetActive(false);
            m_uBuyButton.GetComponent<BoxCollider>().enabled = true;
        }
    }

    public void ClearData()
    {
        TweenPosition tp = this.gameObject.GetComponent<TweenPosition>();
        TweenScale ts = this.gameObject.GetComponent<TweenScale>();
        if (tp != null)
        {
            Destroy(tp);
        }
        if (ts != null)
        {
            Destroy(ts);
        }
    }
}
