/*
 * Builds a small pool of repeated items (horizontal lines, vertical line pairs, circles and
 * acorns) by cloning one sample of each and lays them out ahead of the player. It then recycles
 * them by moving the item with the smallest x in front of the item with the largest x instead of
 * creating new ones. LinesMove does this for lines on a timer, and NewLoopObjPos does it for the
 * other items and advances the loop collider one step. Circles, vertical lines and acorns are
 * paired by index, so those three lists must keep equal counts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace HopIn
{
    public class Looper : MonoBehaviour
    {
        public Transform lineSample, lineVerticalSample, circleSample, acornSample;
        public Transform loopColliderItems;
        public Transform gameItemsContainer;

        private GameManager gameManager;
        private List<Transform> listLines = new List<Transform>();
        private List<Transform> listLinesVertical = new List<Transform>();
        private List<Transform> listCircles = new List<Transform>();
        private List<Transform> listAcorns = new List<Transform>();
        private float lineWidth;
        private float yMinCircle, yMaxCircle, yMinAcorn, yMaxAcorn;
        private float gameItemsDistance;

        void Awake()
        {
            // GameManager.instance is set in GameManager's Awake, so that Awake must run first;
            // GameObjInitPos also needs gameManager.Player to be assigned already.
            this.gameManager = GameManager.instance;

            yMinCircle = -0.9f;
            yMaxCircle = 2;
            yMinAcorn = -1.01f;
            yMaxAcorn = 1.01f;

            // The width is the child collider's height times the child's y scale. For example,
            // size 2 and scale 1.5 give 3, so items end up 3.6 apart.
            lineWidth = lineSample.transform.GetChild(0).GetComponent<BoxCollider2D>().size.y
                        * lineSample.transform.GetChild(0).transform.localScale.y;
            gameItemsDistance = lineWidth * 1.2f;
            gameManager.LineWidth = lineWidth;

            listLines.Add(lineSample);
            listLinesVertical.Add(lineVerticalSample);
            listCircles.Add(circleSample);
            listAcorns.Add(acornSample);

            // With the sample kept at index 0, this gives 6 lines and 3 each of vertical lines,
            // circles and acorns.
            listLines = SpawnObjects(listLines, 5);
            listLinesVertical = SpawnObjects(listLinesVertical, 2);
            listCircles = SpawnObjects(listCircles, 2);
            listAcorns = SpawnObjects(listAcorns, 2);

            GameObjInitPos();
            
            for (int i = 0; i < listCircles.Count; i++)
            {
                listCircles[i].transform.position = new Vector3(listCircles[i].transform.position.x,
                                                                Random.Range(yMinCircle, yMaxCircle),
                                                                listCircles[i].transform.position.z);
                // This runs after GameObjInitPos has sorted the lists by x, so each circle is tied
                // to the vertical line with the same left-to-right rank; the link stays with the
                // objects after later recycling.
                listCircles[i].GetComponent<Circle>().LinkedLineVertical = listLinesVertical[i].gameObject;

                listAcorns[i].transform.position = new Vector3(listAcorns[i].transform.position.x,
                                                                Random.Range(yMinAcorn, yMaxAcorn),
                                                                listAcorns[i].transform.position.z);
                AcornChoose(listAcorns[i].gameObject);
            }
        }

        void Start()
        {
            StartCoroutine(LinesMove(2));
        }

        IEnumerator LinesMove(float waitTime)
        {
            if (!gameManager.IsGameOver)
            {
                // DefineLastFirst returns the smallest-x item at index 0 and the largest-x item at
                // index 1. The leftmost line is moved once it is more than two line widths from
                // the player and is placed one line width past the rightmost.
                float distanceFromPlayer = Mathf.Abs(DefineLastFirst(listLines)[0].position.x
                                                  - gameManager.Player.transform.position.x);
                if (distanceFromPlayer > lineWidth * 2)
                {
                    Transform last = DefineLastFirst(listLines)[0];
                    Transform first = DefineLastFirst(listLines)[1];
                    last.position = new Vector3(first.position.x + lineWidth, last.position.y, last.position.z);
                }
            }
            // Each pass starts a fresh coroutine rather than looping, and the timer keeps running
            // after game over; only the move is skipped.
            yield return new WaitForSeconds(waitTime);
            StartCoroutine(LinesMove(waitTime));
        }

        public List<Transform> ListLines { get { return listLines; } }
        public List<Transform> ListLinesVertical { get { return listLinesVertical; } }
        public List<Transform> ListCircles { get { return listCircles; } }
        
        public void GameObjInitPos()
        {
            //loop collider
            loopColliderItems.position = new Vector3(gameManager.Player.transform.position.x + lineWidth * 2, 0, 0);
            //creation 
            MySort(listLinesVertical, 0);
            // The offsets stagger each kind along x. With the player at 0 and lineWidth 3,
            // vertical lines land at 5.1, 8.7 and 12.3, circles 2.5 before them and acorns 4
            // before them.
            MySort(listCircles, -2.5f);
            MySort(listAcorns, -4f);

            for (int i = 0; i < listLinesVertical.Count; i++)
            {
                listLinesVertical[i].GetComponent<LineVertical>().SetInitial(listLinesVertical[i].position.x);
                listCircles[i].GetComponent<Circle>().SetInitial();
                AcornChoose(listAcorns[i].gameObject);
            }
        }

        private void MySort(List<Transform> list, float xOffSet)
        {
            // Sorting first keeps the items' existing left-to-right order when they are laid out
            // at fixed slots.
            list.Sort((Transform obj1, Transform obj2)
                   => obj1.position.x.CompareTo(obj2.position.x));
            for (int i = 0; i < list.Count; i++)
            {
                float x = gameManager.Player.transform.position.x
                        + lineWidth / 2
                        + gameItemsDistance * (i + 1) / 1
                        + xOffSet;
                list[i].transform.position = new Vector3(x, list[i].position.y, list[i].position.z);
                // Activation here shows any item hidden earlier; acorns then get a fresh
                // visibility roll from AcornChoose.
                list[i].gameObject.SetActive(true);
            }
        }


        /// <summary>
        /// Spawn objects on game start(Only five lines, circles and accorns for now)
        /// </summary>
        private List<Transform> SpawnObjects(List<Transform> list, int count)
        {
            // Each clone is placed lineWidth to the right of the previous one at the sample's y
            // and z, parented under the sample's parent and named with a 1-based suffix. The same
            // list is extended and returned.
            float posX = list[0].position.x;
            for (int i = 0; i < count; i++)
            {
                Vector3 newPos = new Vector3(posX + lineWidth, list[0].position.y, list[0].position.z);
                Transform newTransform = Instantiate(list[0], newPos, Quaternion.identity);
                newTransform.parent = list[0].parent.gameObject.transform;
                newTransform.name = list[0].name + (i + 1);
                list.Add(newTransform);
                posX = newTransform.position.x;
            }
            return list;
        }

        public void NewLoopObjPos()
        {
            //loop collider
            loopColliderItems.position = new Vector3(loopColliderItems.position.x + gameItemsDistance, 0, 0);
            //Vertical lines
            Transform[] linesVertDefine = DefineLastFirst(listLinesVertical);
            Transform lastLineVert = linesVertDefine[0];
            Transform firstLineVert = linesVertDefine[1];
            // The leftmost vertical pair jumps one item spacing past the rightmost, takes its y,
            // and is reset by SetInitial.
            lastLineVert.position = new Vector3(firstLineVert.position.x + gameItemsDistance,
                                                    firstLineVert.position.y, lastLineVert.position.z);
            lastLineVert.GetComponent<LineVertical>().SetInitial(lastLineVert.position.x);
            //Circles
            Transform[] circlesDefine = DefineLastFirst(listCircles);
            Transform lastCircle = circlesDefine[0];
            Transform firstCircle = circlesDefine[1];
            // Circles get a new random height between -0.9 and 2 and are re-activated.
            lastCircle.position = new Vector3(firstCircle.position.x + gameItemsDistance,
                                                    Random.Range(yMinCircle, yMaxCircle), lastCircle.position.z);
            lastCircle.gameObject.SetActive(true);

            //Accorns
            Transform[] accornsDefine = DefineLastFirst(listAcorns);
            Transform lastAccorn = accornsDefine[0];
            Transform firstAccorn = accornsDefine[1];
            // Acorns get a random height between -1.01 and 1.01 and then a new visibility roll.
            lastAccorn.position = new Vector3(firstAccorn.position.x + gameItemsDistance,
                                                    Random.Range(yMinAcorn, yMaxAcorn), lastAccorn.position.z);
            AcornChoose(lastAccorn.gameObject);
        }

        public Transform[] DefineLastFirst(List<Transform> list)
        {
            Transform[] lastandfirst = new Transform[2];
            Transform first = null;
            Transform last = null;
            // These sentinels limit the search to x between -100000 and 100000. An empty list
            // yields two nulls, and ties keep the earliest item because the comparisons are
            // strict.
            float minX = 100000f;
            float maxX = -100000f;

            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].position.x > maxX)
                {
                    last = list[i];
                    maxX = last.position.x;
                }
                if (list[i].position.x < minX)
                {
                    first = list[i];
                    minX = first.position.x;
                }
            }
            lastandfirst[0] = first;
            lastandfirst[1] = last;
            return lastandfirst;
        }

        private void AcornChoose(GameObject accorn)
        {
            // The int overload excludes the upper bound, so the roll is 1 to 5 and an acorn shows
            // with a 1-in-5 chance.
            if (Random.Range(1, 6) == 3)
            {
                accorn.SetActive(true);
            }
            else
            {
                accorn.SetActive(false);
            }
        }

        public void GameOver()
        {
            // Acorns are hidden by circle index, which relies on the lists being the same size.
            for (int i = 0; i < listCircles.Count; i++)
            {
                Circle circleSc = listCircles[i].GetComponent<Circle>();
                circleSc.GameOver();
                listAcorns[i].gameObject.SetActive(false);
            }
        }
    }
}
