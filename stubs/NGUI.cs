// Stand-in for NGUI (a Unity UI library): widgets with a size, labels, sprites, textures,
// panels with a clip region and depth, a scroll view that can be dragged, a rotation tween,
// UIAnchor and RealTime.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int width = 100;
    public int height = 100;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName = "";
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIPanel : MonoBehaviour
{
    public int depth;
    /// <summary>Centre (x, y) and size (z, w) of the clip region, in the panel's space.</summary>
    public Vector4 baseClipRegion = new Vector4(0f, 0f, 100f, 100f);
    public Vector2 clipOffset;

    /// <summary>True when the widget's rectangle overlaps the clip region.</summary>
    public bool IsVisible(UIWidget w)
    {
        Vector3 clipCentre = transform.position + new Vector3(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, 0f);
        Vector3 centre = w.transform.position;
        return System.Math.Abs(centre.x - clipCentre.x) * 2f < baseClipRegion.z + w.width
            && System.Math.Abs(centre.y - clipCentre.y) * 2f < baseClipRegion.w + w.height;
    }
}

public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
    }

    public Movement movement = Movement.Horizontal;
    public Vector3 currentMomentum = Vector3.zero;
    Vector3 m_dragOffset = Vector3.zero;

    public UIPanel panel
    {
        get { return GetComponent<UIPanel>(); }
    }

    /// <summary>Moves the content with the panel, keeping the clip region in place.</summary>
    public void Drag(Vector3 delta)
    {
        m_dragOffset += delta;
        transform.localPosition += delta;
        panel.clipOffset = new Vector2(panel.clipOffset.x - delta.x, panel.clipOffset.y - delta.y);
        currentMomentum = delta;
    }

    /// <summary>Only the start of the content (0, 0) is tracked: that drag amount undoes every drag.</summary>
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        Drag(-m_dragOffset);
        currentMomentum = Vector3.zero;
    }

    public void ResetPosition()
    {
        SetDragAmount(0f, 0f, false);
    }

    void Update()
    {
        currentMomentum = currentMomentum * 0.5f;
        if (currentMomentum.magnitude < 0.01f)
        {
            currentMomentum = Vector3.zero;
        }
    }
}

public class TweenRotation : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;
    public float duration = 1f;
    float m_factor;

    public void ResetToBeginning()
    {
        m_factor = 0f;
        transform.localRotation = Quaternion.Euler(from);
    }

    void Update()
    {
        m_factor = duration > 0f ? m_factor + Time.deltaTime / duration : 1f;
        transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, m_factor));
        if (m_factor >= 1f)
        {
            enabled = false;
        }
    }
}

public class UIAnchor : MonoBehaviour
{
    public Camera uiCamera;
}

public static class RealTime
{
    public static float time
    {
        get { return Time.realtimeSinceStartup; }
    }
}
