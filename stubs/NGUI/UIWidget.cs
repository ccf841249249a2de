// Replacement for NGUI's UIWidget: a plain widget (NGUI uses it as a container; the base of label, sprite and texture).
public class UIWidget : UIRect
{
}
