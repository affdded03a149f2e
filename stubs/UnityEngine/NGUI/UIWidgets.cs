// Replacement for NGUI (a source package inside the game): widgets hold their state; tweens really run.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int depth;
    public Color color = Color.white;
    public int width = 100, height = 100;
    public float alpha { get { return color.a; } set { color.a = value; } }
    public void SetDimensions(int w, int h) { width = w; height = h; }
    /// <summary>
    /// Empty, unlike NGUI, which sizes the widget to its sprite's or texture's pixels.
    /// </summary>
    public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    public string text = "";
    public string mStringId;
    public string stringId { get { return mStringId; } set { mStringId = value; } }
}

public class UISprite : UIWidget
{
    public string spriteName;
    public UIAtlas atlas;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIAtlas : Object
{
    public UIAtlas() { }
}

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
    public Vector2 clipOffset;
}

public class UIRoot : MonoBehaviour
{
    public bool fitWidth, fitHeight;
}

public class UIInput : MonoBehaviour
{
    public enum InputType { Standard, AutoCorrect, Password }
    public string value = "";
    public InputType inputType;
}

public class UIProgressBar : MonoBehaviour
{
    public float value;
}

public class UISlider : UIProgressBar { }

public class UIScrollView : MonoBehaviour
{
    /// <summary>
    /// Empty, unlike NGUI, which moves the view back to its start.
    /// </summary>
    public void ResetPosition() { }
}

public class UIGrid : MonoBehaviour
{
    /// <summary>
    /// Nothing here reads this flag, unlike NGUI, which repositions the children on the next update
    /// when it is set.
    /// </summary>
    public bool repositionNow;
    public void AddChild(Transform trans) { trans.SetParent(transform); }
    public Transform GetChild(int index) { return transform.GetChild(index); }
}

// Plays FrameCount frames after ResetToBeginning, naming the sprite namePrefix + frame, then stops.
public class UISpriteAnimation : MonoBehaviour
{
    const int FrameCount = 8;
    public string namePrefix = "";
    public int framesPerSecond = 30;
    int mFrame = FrameCount;
    float mTime;
    public bool isPlaying { get { return mFrame < FrameCount; } }

    public void ResetToBeginning() { mFrame = 0; mTime = 0f; Show(); }

    protected void Update()
    {
        if (!isPlaying || framesPerSecond <= 0) return;
        mTime += Time.deltaTime;
        float step = 1f / framesPerSecond;
        while (isPlaying && mTime >= step)
        {
            mTime -= step;
            if (++mFrame < FrameCount) Show();
        }
    }

    void Show()
    {
        UISprite sprite = GetComponent<UISprite>();
        if (sprite != null) sprite.spriteName = namePrefix + mFrame;
    }
}
