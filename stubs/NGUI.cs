// Stand-in for the NGUI widgets the scripts use, in the global namespace as NGUI has them:
// labels, sprites, textures, buttons, sliders and progress bars, tables, play-tweens and the
// UI camera's touch state. Nothing is drawn; each widget keeps the state the scripts set.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>A method on a script, called when a widget's value changes (NGUI's onChange).</summary>
public class EventDelegate
{
    readonly MonoBehaviour target;
    readonly string methodName;
    public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }
    internal void Execute() { if (target) Engine.Message(target, methodName); }
}

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int height = 20;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIButton : MonoBehaviour { }

public class UIProgressBar : UIWidget
{
    float current = 1f;
    bool notifying;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    /// <summary>0..1; a change calls the onChange delegates, as a drag does.</summary>
    public float value
    {
        get => current;
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == current) return;
            current = v;
            if (notifying) return;
            notifying = true;
            try { foreach (EventDelegate d in onChange.ToList()) d.Execute(); }
            finally { notifying = false; }
        }
    }
}

public class UISlider : UIProgressBar { }

public class UITable : UIWidget
{
    public float padding;

    /// <summary>Lays the active children out one under another, each below the one before.</summary>
    public void Reposition()
    {
        float y = 0;
        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeSelf) continue;
            child.localPosition = new Vector3(0, -y, 0);
            UIWidget w = child.GetComponent<UIWidget>();
            y += (w != null ? w.height : 0) + padding;
        }
    }
}

public class UIPlayTween : MonoBehaviour
{
    public bool resetIfDisabled;
}

/// <summary>The UI camera's view of the pointer: the mouse counts as one touch while held.</summary>
public class UICamera : MonoBehaviour
{
    public static int touchCount => Input.GetMouseButton(0) ? 1 : 0;
    /// <summary>The pointer in UI world space, where one unit is one screen pixel.</summary>
    public static Vector3 lastWorldPosition => Input.mousePosition;
}
