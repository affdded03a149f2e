/*
 * Joins several AudioClips end to end into one new clip. It reads each clip's float samples,
 * appends them to a stream as raw bytes, and writes the result back into a freshly created clip.
 * Combine drives the work and uses GetAudioData and SetAudioData as a float-to-byte round trip at
 * four bytes per sample.
 */
using UnityEngine;
using System;
using System.IO;

public class F_CompoundAudio : MonoBehaviour
{
    [SerializeField]
    private AudioClip[] m_Clip;
    [SerializeField]
    private AudioSource m_Source;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public static AudioClip Combine(params AudioClip[] clips)
    {
        // The first clip sets the format, so it must be non-null, while later null entries are
        // skipped.
        if (clips == null || clips.Length == 0 || clips[0] == null)
        {
            return null;
        }

        int channels = clips[0].channels;
        int frequency = clips[0].frequency;

        for (int i = 0; i < clips.Length; i++)
        {
            // Every non-null clip must share the first clip's channel count and frequency. A
            // single mismatch makes the whole call return null.
            if (clips[i] != null && (clips[i].channels != channels || clips[i].frequency != frequency))
            {
                return null;
            }
        }

        using (MemoryStream stream = new MemoryStream())
        {
            for (int i = 0; i < clips.Length; i++)
            {
                if (clips[i] == null)
                {
                    continue;
                }

                clips[i].LoadAudioData();
                byte[] bytes = GetAudioData(clips[i]);
                stream.Write(bytes, 0, bytes.Length);
            }

            byte[] data = stream.ToArray();
            AudioClip result = AudioClip.Create(
                "Combine", data.Length / 4 / channels, channels, frequency, false);
            SetAudioData(result, data);

            return result;
        }
    }

    public static byte[] GetAudioData(AudioClip clip)
    {
        // GetData fills interleaved samples, so the buffer needs samples times channels floats.
        float[] samples = new float[clip.samples * clip.channels];
        clip.GetData(samples, 0);

        byte[] bytes = new byte[samples.Length * 4];
        Buffer.BlockCopy(samples, 0, bytes, 0, bytes.Length);

        return bytes;
    }

    public static void SetAudioData(AudioClip clip, byte[] bytes)
    {
        float[] samples = new float[bytes.Length / 4];
        Buffer.BlockCopy(bytes, 0, samples, 0, bytes.Length);
        clip.SetData(samples, 0);
    }
}
