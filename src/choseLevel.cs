/*
 * Sets up the level palette and the level-selection tiles. Start picks one of the four gameManager
 * palettes at random, paints the texture and splash materials with its first colour and copies the
 * level array into the levels list. Update re-marks each unlocked level every frame. playerScript
 * calls randomColor to tint each new splash mark with a palette entry.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class choseLevel : MonoBehaviour {

	public GameObject[] level;
	public List<GameObject> levels=new List<GameObject>();
	private List<string> paletteNames=new List<string>();
	public Color32[] mainColor;
	public Material textureMaterial;
	public Material splashMaterial;
	public Sprite[] level0;
	public Sprite[] level1;
	public Sprite[] level2;
	public Sprite[] level3;

	private RaycastHit hit;
	private Ray ray;
	private string color;
	// Use this for initialization
	void Start () {
		paletteNames.Add ("color0");
		paletteNames.Add ("color1");
		paletteNames.Add ("color2");
		paletteNames.Add ("color3");
		// Random.Range with int bounds excludes the upper bound, so number is 0..3 and always
		// indexes paletteNames.
		int number=Random.Range (0,4);
		// A missing or too-short stored colour name is reset to color0. The palette itself comes
		// from number below, not from this value.
		if (PlayerPrefs.GetString ("color").Length<=3)
		{
			PlayerPrefs.SetString("color","color0");
			PlayerPrefs.Save ();
		}
		color = paletteNames [number];
		if (color == "color0") 
		{
			mainColor = gameManager.color0;
		}
		if (color == "color1") 
		{
			mainColor = gameManager.color1;
		}
		if (color == "color2") 
		{
			mainColor = gameManager.color2;
		}
		if (color == "color3") 
		{
			mainColor = gameManager.color3;
		}

		textureMaterial.SetColor ("_Color", mainColor[0]);
		splashMaterial.SetColor ("_Color", mainColor[0]);
		checkLevelList ();
	}
	
	// Update is called once per frame
	void Update () {
		// Each unlocked level tile gets its normal sprite, has its first child hidden and is
		// tagged level. If it is also the level stored in levelSelect, its second sprite then
		// replaces the first.
		if(PlayerPrefs.GetInt("level0")==0)
		{
			level[0].GetComponent<Image>().sprite=level0[0];
			level[0].transform.GetChild(0).gameObject.SetActive(false);
			level [0].gameObject.tag = "level";
			if (PlayerPrefs.GetInt ("levelSelect") == 0) 
			{
				level [0].GetComponent<Image> ().sprite = level0 [1];
			}
		} 
		if(PlayerPrefs.GetInt("level1")==1)
		{
			level[1].GetComponent<Image>().sprite=level1[0];
			level[1].transform.GetChild(0).gameObject.SetActive(false);
			level [1].gameObject.tag = "level";
			if (PlayerPrefs.GetInt ("levelSelect") == 1) 
			{
				level [1].GetComponent<Image> ().sprite = level1 [1];
			}
		}

		if(PlayerPrefs.GetInt("level2")==1)
		{
			level[2].GetComponent<Image>().sprite=level2[0];
			level[2].transform.GetChild(0).gameObject.SetActive(false);
			level [2].gameObject.tag = "level";
			if (PlayerPrefs.GetInt ("levelSelect") == 2) 
			{
				level [2].GetComponent<Image> ().sprite = level2 [1];
			}
		}		

		if(PlayerPrefs.GetInt("level3")==1)
		{
			level[3].GetComponent<Image>().sprite=level3[0];
			level[3].transform.GetChild(0).gameObject.SetActive(false);
			level [3].gameObject.tag = "level";
			if (PlayerPrefs.GetInt ("levelSelect") == 3) 
			{
				level [3].GetComponent<Image> ().sprite = level3 [1];
			}
		}	

	}

	/// <summary>
	/// ColorRandom must be 0..3 to index the four-entry palette. The child renderer's material is
	/// set for this splash only, while splashMaterial is a shared asset, so each call recolours it
	/// everywhere it is used.
	/// </summary>
	public void randomColor(GameObject splash,int ColorRandom)
	{

		splash.gameObject.transform.GetChild(0).GetComponent<Renderer>().material.SetColor ("_Color", mainColor [ColorRandom]);
		splashMaterial.SetColor ("_Color", mainColor [ColorRandom]);
	}
	public void checkLevelList()
	{
		// Cleared first so that repeated calls mirror level without adding duplicates.
		levels.Clear ();
		foreach(GameObject tile in level)
		{
			levels.Add (tile);
		}

	}
}
