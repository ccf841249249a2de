// Replacement for NGUI's UILabel: the text it shows (nothing is drawn).
public class UILabel : UIWidget
{
    public string text { get; set; } = "";
}
