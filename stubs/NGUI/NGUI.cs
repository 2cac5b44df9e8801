// Stand-in for the NGUI widgets, buttons, drag and drop, grid and tweens the scripts use (a UI
// library that is not here): widgets hold what they would draw, buttons answer NGUI's OnClick
// message, the grid lays out its children and the tweens move values linearly over time.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : Object
{
}

public class UIWidget : MonoBehaviour
{
    public int depth;
    public int width = 100;
    public int height = 100;
    public Color color = Color.white;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    /// <summary>Blank art has no size of its own, so the widget keeps its size.</summary>
    public void MakePixelPerfect()
    {
    }
}

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISlider : MonoBehaviour
{
    float sliderValue;

    public float value
    {
        get { return sliderValue; }
        set { sliderValue = Mathf.Clamp01(value); }
    }
}

/// <summary>
/// While enabled, lays out its children in sibling order, maxPerLine to a row (0: one row), then
/// disables itself.
/// </summary>
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine;

    void Update()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            int column = maxPerLine > 0 ? i % maxPerLine : i;
            int row = maxPerLine > 0 ? i / maxPerLine : 0;
            transform.GetChild(i).localPosition = new Vector3(column * cellWidth, -row * cellHeight, 0f);
        }
        enabled = false;
    }
}

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback callback;

    public EventDelegate(Callback call)
    {
        callback = call;
    }

    public void Execute()
    {
        callback();
    }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        if (enabled)
        {
            onClick.ForEach(d => d.Execute());
        }
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
    }

    void OnClick()
    {
        onClick?.Invoke(gameObject);
    }
}

/// <summary>
/// A drag is NGUI's OnDragStart message, then OnDragEnd with the object under the pointer as the
/// surface it is released over.
/// </summary>
public class UIDragDropItem : MonoBehaviour
{
    /// <summary>True from OnDragStart until the item is released.</summary>
    protected bool mDragging;

    protected virtual void Awake()
    {
    }

    protected virtual void Update()
    {
    }

    void OnDragStart()
    {
        mDragging = true;
        OnDragDropStart();
    }

    void OnDragEnd(GameObject surface)
    {
        mDragging = false;
        OnDragDropRelease(surface);
    }

    protected virtual void OnDragDropStart()
    {
    }

    protected virtual void OnDragDropRelease(GameObject surface)
    {
        OnDragDropEnd();
    }

    protected virtual void OnDragDropEnd()
    {
    }
}

/// <summary>
/// Moves its value linearly from start to end over duration seconds while enabled (enabling starts
/// it again), then disables itself.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public float delay;
    float elapsed;

    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
        tween.duration = duration;
        tween.elapsed = 0f;
        tween.enabled = true;
        return tween;
    }

    void OnEnable()
    {
        elapsed = 0f;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float factor = duration > 0f ? (elapsed - delay) / duration : 1f;
        if (factor >= 0f)
        {
            OnUpdate(Mathf.Clamp01(factor));
        }
        if (factor >= 1f)
        {
            enabled = false;
        }
    }

    protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
    public AnimationCurve animationCurve = new AnimationCurve();

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = Begin<TweenPosition>(go, duration);
        tween.from = go.transform.localPosition;
        tween.to = pos;
        return tween;
    }

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = from + (to - from) * factor;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale tween = Begin<TweenScale>(go, duration);
        tween.from = go.transform.localScale;
        tween.to = scale;
        return tween;
    }

    protected override void OnUpdate(float factor)
    {
        transform.localScale = from + (to - from) * factor;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    public static TweenAlpha Begin(GameObject go, float duration, float alpha, float delay)
    {
        TweenAlpha tween = Begin<TweenAlpha>(go, duration);
        UIWidget widget = go.GetComponent<UIWidget>();
        tween.from = widget != null ? widget.alpha : 1f;
        tween.to = alpha;
        tween.delay = delay;
        return tween;
    }

    protected override void OnUpdate(float factor)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.alpha = from + (to - from) * factor;
        }
    }
}
