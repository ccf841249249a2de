// Replacement for NGUI's UIPanel: the root of a group of widgets (nothing is drawn).
public class UIPanel : UIRect
{
}
