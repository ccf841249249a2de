/*
 * Holds game-wide constants: the retry count at which UI resets its ads counter, the title that
 * tapToPlay shows, and four four-colour palettes that choseLevel picks from.
 */
using UnityEngine;
using UnityEngine.UI;

public static class gameManager {

	public static int adShow=5;//穿插广告
	public static string gameName="跳 来 跳 去";//游戏名字
	/// <summary>
	/// Each palette has exactly four entries, matching the 0..3 range of ColorRandom.
	/// </summary>
	public static Color32[] color0=new Color32[4] { 
		new Color32(0, 156, 255, 255),
		new Color32(250, 68, 255, 255),
		new Color32(38, 216, 255, 255),
		new Color32(188, 96, 255, 255)
	};
	public static Color32[] color1=new Color32[4] {  
		new Color32(20, 255, 6, 255),
		new Color32(146, 84, 16, 255),
		new Color32(42, 122, 78, 255),
		new Color32(138, 130, 16, 255)
	};
	public static Color32[] color2=new Color32[4] { 
		new Color32(255, 94, 14, 255),
		new Color32(255, 190, 74, 255),
		new Color32(255, 74, 96, 255),
		new Color32(255, 144, 84, 255)
	};
	public static Color32[] color3=new Color32[4] { 
		new Color32(255, 80, 148, 255),
		new Color32(254, 98, 146, 255),
		new Color32(255, 232, 38, 255),
		new Color32(255, 255, 126, 255)
	};
}
