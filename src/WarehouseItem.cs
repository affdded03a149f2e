/*
 * Fills one warehouse row with its labels and sprite, and picks an animation by the type text: egg
 * rows wobble by rotation, and other rows pulse in alpha and scale. Because rows are reused and
 * cloned, each branch turns off the other branch's tweens and restores the values those tweens
 * leave behind.
 */
using UnityEngine;

public class WarehouseItem : MonoBehaviour
{
    [SerializeField]
    public UILabel m_uPetType;
    [SerializeField]
    public UISprite m_uPetSprite;
    [SerializeField]
    public UILabel m_uPetName;
    [SerializeField]
    public UILabel m_uButtonName;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void RefreshData(string petType, string petSpriteName, string petName, int RotationRange, string buttonName)
    {

        //存入宠物属性
        m_uPetType.text = petType;

        m_uPetSprite.spriteName = petSpriteName;
        m_uPetName.text = petName;
        m_uButtonName.text = buttonName;

        //根据宠物大小进行设置       
        if (m_uPetType.text.Equals("蛋"))
        {
            int originalWidth = 163;
            int originalHeight = 187;
            TweenRotation tr = m_uPetSprite.GetComponent<TweenRotation>();
            // Rotates back and forth on z between plus and minus the range, with a random time of
            // 0.1 to 0.5 seconds per swing. A range of 15 swings from 15 to -15 degrees.
            tr.from.z = RotationRange;
            tr.to.z = -RotationRange;
            tr.duration = Random.Range(0.1f, 0.5f);
            tr.style = UITweener.Style.PingPong;
            tr.enabled = true;

            // Alpha and scale are restored to full and their tweens stopped, since a pet pulse may
            // have left them partway.
            m_uPetSprite.color = new Color(m_uPetSprite.color.r, m_uPetSprite.color.g, m_uPetSprite.color.b, 1);
            TweenAlpha ta = m_uPetSprite.GetComponent<TweenAlpha>();
            ta.enabled = false;

            m_uPetSprite.transform.localScale = new Vector3(1,1,1);
            TweenScale ts = m_uPetSprite.GetComponent<TweenScale>();
            ts.enabled = false;

            m_uPetSprite.gameObject.GetComponent<UIWidget>().SetDimensions(originalWidth, originalHeight);
        }
        else
        {
            int originalWidth = 284;
            int originalHeight = 258;
            TweenRotation tr = m_uPetSprite.GetComponent<TweenRotation>();
            tr.enabled = false;

            m_uPetSprite.transform.localRotation = Quaternion.identity;
            TweenAlpha ta = m_uPetSprite.GetComponent<TweenAlpha>();
            // One random duration between 1 and 2 seconds is shared, so alpha and scale pulse in
            // step.
            float duration = Random.Range(1f, 2f);
            ta.from = 0.5f;
            ta.to = 1f;
            ta.duration = duration;
            ta.style = UITweener.Style.PingPong;
            ta.enabled = true;

            TweenScale ts = m_uPetSprite.GetComponent<TweenScale>();
            ts.from = new Vector3(0.9f, 0.9f, 0.9f);
            ts.to = new Vector3(1f, 1f, 1f);
            ts.duration = duration;
            ts.style = UITweener.Style.PingPong;
            ts.enabled = true;

            m_uPetSprite.gameObject.GetComponent<UIWidget>().SetDimensions(originalWidth, originalHeight);
        }
    }

}
