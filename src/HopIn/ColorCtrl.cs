/*
 * Keeps one shared color on the rings, lines and vertical lines listed by the Looper on the same
 * object. Start collects SpriteRenderers from those objects and from their children up to three
 * levels down, then paints them all with the first palette entry. PaintAll stores the color in
 * GameManager.generalColor, which Circle compares against, and repaints every collected renderer.
 * OneCirclePaint instead recolors one ring's direct children after a delay, using a random palette
 * color that differs from the shared one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace HopIn
{
    public class ColorCtrl : MonoBehaviour
    {

        public List<Color32> colors = new List<Color32>();

        Color32 paintedColor;
        List<SpriteRenderer> circlesColor = new List<SpriteRenderer>();
        List<SpriteRenderer> linesColor = new List<SpriteRenderer>();
        List<SpriteRenderer> linesVertColor = new List<SpriteRenderer>();
        Looper looper;
        GameManager gameManager;

        void Awake()
        {
            looper = GetComponent<Looper>();
        }

        void Start()
        {
            gameManager = GameManager.instance;
            // Renderers are gathered only once, here, so PaintAll reaches only the objects in
            // Looper's lists at this point.
            circlesColor = DefineSpriteRenList(looper.ListCircles);
            linesColor = DefineSpriteRenList(looper.ListLines);
            linesVertColor = DefineSpriteRenList(looper.ListLinesVertical);

            // The colors list has to hold at least one entry.
            PaintAll(colors[0]);
        }



        public void PaintAll(Color32 color)
        {
            gameManager.generalColor = color;
            Paint(circlesColor);
            Paint(linesColor);
            Paint(linesVertColor);
        }

        List<SpriteRenderer> DefineSpriteRenList(List<Transform> list)
        {
            List<SpriteRenderer> tempListSpriteR = new List<SpriteRenderer>();

            for (int i = 0; i < list.Count; i++)
            {

                // This uses Unity's object-to-bool conversion, so objects without a SpriteRenderer
                // are skipped.
                if (list[i].GetComponent<SpriteRenderer>() != false)
                {
                    tempListSpriteR.Add(list[i].GetComponent<SpriteRenderer>());
                }

                // The search goes exactly three levels below each root; renderers deeper than that
                // are never collected and keep their old color.
                foreach (Transform child in list[i])
                {
                    if (child.GetComponent<SpriteRenderer>() != false)
                    {
                        tempListSpriteR.Add(child.GetComponent<SpriteRenderer>());
                    }
                    foreach (Transform secondLvlChild in child.transform)
                    {
                        if (secondLvlChild.GetComponent<SpriteRenderer>() != false)
                        {
                            tempListSpriteR.Add(secondLvlChild.GetComponent<SpriteRenderer>());
                        }

                        foreach (Transform thirdLvlChild in secondLvlChild.transform)
                        {
                            if (thirdLvlChild.GetComponent<SpriteRenderer>() != false)
                            {
                                tempListSpriteR.Add(thirdLvlChild.GetComponent<SpriteRenderer>());
                            }
                        }
                    }

                }

            }

            return tempListSpriteR;
        }

        void Paint(List<SpriteRenderer> listSpiteR)
        {
            for (int i = 0; i < listSpiteR.Count; i++)
            {
                listSpiteR[i].color = gameManager.generalColor;
            }
        }

        public void OneCirclePaint(GameObject circle)
        {
            // The new color is applied 2 seconds after this call.
            StartCoroutine(WaitAndCircleColorChange(2, circle));
        }

        IEnumerator WaitAndCircleColorChange(float waitTime, GameObject circle)
        {
            yield return new WaitForSeconds(waitTime);

            // The integer Range excludes its upper bound, so every index it returns is valid.
            Color32 rndColor = colors[UnityEngine.Random.Range(0, colors.Count)];

            // This rerolls until the color differs from the shared one, so the palette needs at
            // least one color other than generalColor for the loop to end.
            while (gameManager.generalColor.Equals(rndColor))
            {
                rndColor = colors[UnityEngine.Random.Range(0, colors.Count)];
            }

            // Only the ring's direct children are recolored.
            foreach (Transform child in circle.transform)
            {
                if (child.GetComponent<SpriteRenderer>() != false)
                {
                    child.GetComponent<SpriteRenderer>().color = rndColor;
                }
            }
        }
    }
}
