// Replacement for NGUI's UITexture: the texture it shows (nothing is drawn).
using UnityEngine;

public class UITexture : UIWidget
{
    public Texture mainTexture { get; set; }
}
