using UnityEngine;

public class AreaCodeItem : MonoBehaviour
{
    [SerializeField]
    public UILabel m_uCountryName;
    [SerializeField]
    public UILabel m_uCountryAreaCode;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Both labels must be assigned in the Inspector; the strings are shown exactly as given.
    /// </summary>
    public void RefreshData(string countryName, string countryAreaCode)
    {
        m_uCountryName.text = countryName;
        m_uCountryAreaCode.text = countryAreaCode;
    }
}
