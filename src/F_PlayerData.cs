/*
 * Keeps a few player settings as strings and mirrors each one to Unity PlayerPrefs under a GPD
 * key. Init loads them all from PlayerPrefs, using "0" as the default coin type and "1" for music.
 * It should run before the properties are read, since the backing fields start empty. Each setter
 * writes and saves only when the value actually changes. FeedingPat is a separate struct that
 * carries one pet's feeding counters and has a copy constructor.
 */
using UnityEngine;


public struct FeedingPat
{
    public PatsType patsType;
    public int totalFeededTimes;
    public int freeTimes;
    public int payTimes;
    public int nestId;
    public int feedPrice;

    /// <summary>
    /// Copies field by field, which for a struct gives the same result as plain assignment.
    /// </summary>
    public FeedingPat(FeedingPat pat)
    {
        patsType = pat.patsType;
        totalFeededTimes = pat.totalFeededTimes;
        freeTimes = pat.freeTimes;
        payTimes = pat.payTimes;
        nestId = pat.nestId;
        feedPrice = pat.feedPrice;
    }
}

public class F_PlayerData
{
    private string m_dGameToken = string.Empty;
    public string GameToken
    {
        get
        {
            return m_dGameToken;
        }
        set
        {
            // Skipping equal values avoids a PlayerPrefs.Save disk write on every repeated
            // assignment.
            if (m_dGameToken != value)
            {
                m_dGameToken = value;
                PlayerPrefs.SetString("GPDGameToken", m_dGameToken);
                PlayerPrefs.Save();
            }
        }
    }

    private string m_dWebSocketUrl = string.Empty;
    public string WebSocketUrl
    {
        get
        {
            return m_dWebSocketUrl;
        }
        set
        {
            if (m_dWebSocketUrl != value)
            {
                m_dWebSocketUrl = value;
                PlayerPrefs.SetString("GPDWebSocketUrl", m_dWebSocketUrl);
                PlayerPrefs.Save();
            }
        }
    }

    private string m_dHttpUrl = string.Empty;
    public string HttpUrl
    {
        get
        {
            return m_dHttpUrl;
        }
        set
        {
            if (m_dHttpUrl != value)
            {
                m_dHttpUrl = value;
                PlayerPrefs.SetString("GPDHttpUrl", m_dHttpUrl);
                PlayerPrefs.Save();
            }
        }
    }

    private string m_dCurCoinType = string.Empty;
    public string CurCoinType 
    {
        get {
            return m_dCurCoinType;
        }
        set {
            if (m_dCurCoinType != value)
            {
                m_dCurCoinType = value;
                PlayerPrefs.SetString("GPDCurCoinType", m_dCurCoinType);
                PlayerPrefs.Save();
            }
        }
    }

    private string m_dPhoneNumber = string.Empty;
    public string PhoneNumber
    {
        get
        {
            return m_dPhoneNumber;
        }
        set
        {
            if (m_dPhoneNumber != value)
            {
                m_dPhoneNumber = value;
                PlayerPrefs.SetString("GPDPhoneNumber", m_dPhoneNumber);
                PlayerPrefs.Save();
            }
        }
    }

    private string m_dOpenMusic = string.Empty;
    public string OpenMusic
    {
        get
        {
            return m_dOpenMusic;
        }
        set
        {
            if (m_dOpenMusic != value)
            {
                m_dOpenMusic = value;
                PlayerPrefs.SetString("GPDOpenMusic", m_dOpenMusic);
                PlayerPrefs.Save();
            }
        }
    }

    public void Init()
    {
        // Init assigns the backing fields directly and bypasses the setters, so loading does not
        // write the same values back.
        m_dGameToken = PlayerPrefs.GetString("GPDGameToken", string.Empty);
        m_dWebSocketUrl = PlayerPrefs.GetString("GPDWebSocketUrl", string.Empty);
        m_dHttpUrl = PlayerPrefs.GetString("GPDHttpUrl", string.Empty);
        m_dCurCoinType = PlayerPrefs.GetString("GPDCurCoinType", "0");
        m_dPhoneNumber = PlayerPrefs.GetString("GPDPhoneNumber", string.Empty);
        m_dOpenMusic = PlayerPrefs.GetString("GPDOpenMusic", "1");
    }

    /// <summary>
    /// Goes through the setters, so each changed value is also written and saved. PhoneNumber is
    /// not reset here and keeps its stored value.
    /// </summary>
    public void ResetData()
    {
        GameToken = string.Empty;
        WebSocketUrl = string.Empty;
        HttpUrl = string.Empty;
        CurCoinType = "0";
        OpenMusic = "1";
    }
}
