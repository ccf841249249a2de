// Replacement for NGUI's UIRect: the base of NGUI's widgets and panels; parent is the nearest UIRect above this object.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public UIRect parent { get { Transform p = transform.parent; return p != null ? p.GetComponentInParent<UIRect>() : null; } }
}
