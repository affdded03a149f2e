/*
 * Plays a cloud effect as a frame sequence on a UITexture. ResetEffectCloud picks a config, loads
 * one texture per config entry and chooses once or loop playback. Update then advances to the next
 * frame whenever the current entry's duration has elapsed. The object deactivates itself in Awake,
 * so it stays hidden until other code activates it. Update does nothing until a config has been
 * set.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 特效云播放
/// </summary>
public class UIC_Cloud : MonoBehaviour
{
    private enum AnimationPlayType
    {
        APT_Once,   //具体参数根据需要填。
        APT_Loop,

        Count,
    }

    private AnimationPlayType m_eAniPlayType;

    private EffectCloudConfig m_CloudDataList; //云的数据列表

    public float speed = 0.01f; // 播放速度 

    private UITexture cloudTexture;//云图片 
    private float timer;
    /// <summary>
    /// Loaded textures, parallel to the config's Objects list, so index selects both the duration
    /// and the image.
    /// </summary>
    private List<Texture> m_lTextures = new List<Texture>();
    private int index;

    private void UpdateEffectCloud()
    {
        PlayEffectCloud();
    }

    private void PlayEffectCloud()
    {
        if (m_CloudDataList == null || m_CloudDataList.Objects.Count < 1)
            return;

        timer += Time.deltaTime;

        // Each entry keeps its frame for its own duration, and timer restarts at zero on each
        // switch rather than carrying the overshoot.
        if (timer > m_CloudDataList.Objects[index].duration)
        {
            timer = 0f;
            if (index < m_CloudDataList.Objects.Count - 1)
            {
                index++;
            }
            else
            {
                // At the last entry, loop mode wraps to the first entry and once mode stays on the
                // last one.
                switch (m_eAniPlayType)
                {
                    case AnimationPlayType.APT_Loop:
                        index = 0;
                        break;

                    default:
                        break;
                }
            }
            cloudTexture.enabled = false;
            cloudTexture.mainTexture = m_lTextures[index];
            cloudTexture.enabled = true;
        }
    }

    private void Awake()
    {
        gameObject.SetActive(false);
    }
    // Use this for initialization
    void Start()
    {
        cloudTexture = gameObject.GetComponent<UITexture>();

    }

    // Update is called once per frame
    void Update()
    {
        UpdateEffectCloud();
    }

    public void ResetEffectCloud(int cloudIndex)
    {
        // Random.Range with ints excludes the upper bound, so this yields 1, 2 or 3. Case 2
        // overrides it to 3, and cases 0 and 1 keep the random value.
        int effectCloudId = Random.Range(1, 4);
        switch (cloudIndex)
        {
            case 0:
                //云在右边
                break;
            case 1:
                //云在左边
                break;
            case 2:
                //大云左右
                effectCloudId = 3;
                break;
        }

        m_CloudDataList = GetEffectCloudConfig.GetEffectCloudConfigData(effectCloudId);
        m_lTextures.Clear();
        for (int i = 0; i < m_CloudDataList.Objects.Count; i++)
        {
            m_lTextures.Add(Resources.Load<Texture>("Textures/" + m_CloudDataList.Objects[i].name));
        }

        // Config 2 loops, while configs 1 and 3 play once.
        switch (effectCloudId)
        {
            case 1:
                m_eAniPlayType = AnimationPlayType.APT_Once;
                break;
            case 2:
                m_eAniPlayType = AnimationPlayType.APT_Loop;
                break;
            case 3:
                m_eAniPlayType = AnimationPlayType.APT_Once;
                break;
        }
        // Restart from the first entry so the new config does not inherit the old position.
        timer = 0f;
        index = 0;
    }
}
