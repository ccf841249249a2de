// Replacement for NGUI's UISprite: the name of the atlas sprite it shows (nothing is drawn).
public class UISprite : UIWidget
{
    public string spriteName { get; set; } = "";
}
