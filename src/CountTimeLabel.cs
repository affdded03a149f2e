/*
 * Shows a countdown to the time manager's next fee time on the UILabel attached to the same
 * object, redrawn every frame from the label's localized format string.
 */
using G_Engine;
using UnityEngine;

public class CountTimeLabel : MonoBehaviour
{
    UILabel leftTimeLabel;

    // Use this for initialization
    void Start()
    {
        leftTimeLabel = GetComponent<UILabel>();
        if(leftTimeLabel == null)
        {
            G_Log.LogError("(leftTimeLabel == null),check the script");
        }
    }

    // Update is called once per frame
    void Update()
    {
        System.TimeSpan ts = G_TimeManager.Instance().LocalNextFeeTime - System.DateTime.Now;
        // Once the fee time has passed, the label keeps its last text and never shows negative
        // values.
        if(ts.TotalSeconds > 0)
        {
            leftTimeLabel.text = string.Format(G_Localization.GetLocalization(leftTimeLabel.stringId), ts.Hours, ts.Minutes, ts.Seconds);
        }
    }
}
