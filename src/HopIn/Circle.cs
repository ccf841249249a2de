/*
 * Drives one ring obstacle. Awake finds its child parts and colliders by name. Hide fades the ring
 * and disables its colliders, then a coroutine shows an animation-only circle and restores the
 * ring after a delay. GameOver scales the ring down unless it is already fading. SetInitial resets
 * all of this so the ring can be reused. CirleColorChange either schedules a random repaint
 * through ColorCtrl or spreads this ring's color to everything. LinkedLineVertical has to be set
 * before Start runs, because Start caches its LineVertical.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace HopIn
{
    public class Circle : MonoBehaviour
    {


        public GameObject circle4Anim;
        public GameObject LinkedLineVertical { get; set; }

        Transform circleDown;
        Transform circleUp;

        List<BoxCollider2D> circleDownColls = new List<BoxCollider2D>();
        Animator animator;
        SpriteRenderer circleDownSpriteR;
        BoxCollider2D aboveCircle, underCircle;
        Vector3 circleInitScale, initDownCircle;
        GameManager gameManager;
        LineVertical lineVerticalScript;
        ColorCtrl colorCtrl;

        void Awake()
        {
            gameManager = GameManager.instance;
            animator = GetComponent<Animator>();
            colorCtrl = gameManager.ClassKeeper.GetComponent<ColorCtrl>();
            circleInitScale = transform.localScale;

            foreach (Transform child in transform)
            {
                // The compared names begin with a character that is not a Latin C; retyping them
                // with a Latin C would stop these matches.
                if (child.name == "СirclePartDown")
                {
                    circleDown = child;
                }
                else if (child.name == "СirclePartUp")
                {
                    circleUp = child;
                }

                if (child.name == "AboveCircle")
                {
                    aboveCircle = child.gameObject.GetComponent<BoxCollider2D>();
                }
                else if (child.name == "UnderCircle")
                {
                    underCircle = child.gameObject.GetComponent<BoxCollider2D>();
                }
                else if (child.name == "СircleForAnim")
                {
                    // A child with this name overrides whatever was assigned to circle4Anim in the
                    // Inspector.
                    circle4Anim = child.gameObject;
                }
            }

            // Every BoxCollider2D on the lower part is collected so CtrlColliders can switch them
            // all at once.
            foreach (BoxCollider2D coll in circleDown.GetComponents<BoxCollider2D>())
            {
                circleDownColls.Add(coll);
            }


            circleDownSpriteR = circleDown.GetComponent<SpriteRenderer>();
        }


        // Use this for initialization
        void Start()
        {

            lineVerticalScript = LinkedLineVertical.GetComponent<LineVertical>();
            SetInitial();
            circle4Anim.SetActive(false);
        }

        public void Hide()
        {
            lineVerticalScript.CanMoveAway = true;
            animator.SetBool(gameManager.strIsToTransparent, true);
            CtrlColliders(false);
            // The ring stays hidden for 0.1 s plus waitTime, which is 2.3 s for this call.
            StartCoroutine(WaitAndPrepateToShow(2.2f));
        }

        IEnumerator WaitAndPrepateToShow(float waitTime)
        {

            yield return new WaitForSeconds(0.1f);
            circleDown.gameObject.SetActive(false);
            circleUp.gameObject.SetActive(false);
            circle4Anim.SetActive(true);

            yield return new WaitForSeconds(waitTime);
            animator.SetBool(gameManager.strIsToTransparent, false);
            circleDown.gameObject.SetActive(true);
            circleUp.gameObject.SetActive(true);
            circle4Anim.SetActive(false);

            CtrlColliders(true);
            // If the game ended during the wait, the restored ring is deactivated rather than left
            // visible; SetInitial reactivates it.
            if (gameManager.IsGameOver)
            {
                this.gameObject.SetActive(false);
            }
        }

        void CtrlColliders(bool value)
        {
            aboveCircle.enabled = value;
            underCircle.enabled = value;

            foreach (BoxCollider2D coll in circleDownColls)
            {
                coll.enabled = value;
            }
        }



        public void GameOver()
        {
            lineVerticalScript.CanMoveAway = true;

            // A ring that is already fading out from Hide is not also scaled down.
            if (!animator.GetBool(gameManager.strIsToTransparent))
            {
                animator.SetBool(gameManager.strIsScaleDown, true);
            }
        }

        public void SetInitial()
        {
            gameObject.SetActive(true);
            animator.SetBool(gameManager.strIsScaleDown, false);
            animator.SetBool(gameManager.strIsToTransparent, false);
            circleDown.gameObject.SetActive(true);
            circleUp.gameObject.SetActive(true);
            circle4Anim.SetActive(false);
            // Restores the scale captured in Awake, undoing whatever the scale-down animation left
            // behind.
            transform.localScale = circleInitScale;
            CtrlColliders(true);
        }


        /// <summary>
        /// Colors are compared exactly. If the lower part still has the shared color, Range(1, 4)
        /// returns 1, 2 or 3, so about one call in three schedules a repaint of this ring.
        /// Otherwise this ring was already repainted, and its color becomes the shared color for
        /// every object.
        /// </summary>
        public void CirleColorChange()
        {
            if (circleDownSpriteR.color == gameManager.generalColor)
            {
                int chance = UnityEngine.Random.Range(1, 4);
                if (chance == 3)
                {
                    colorCtrl.OneCirclePaint(this.gameObject);
                }
            }
            else if (circleDownSpriteR.color != gameManager.generalColor)
            {
                colorCtrl.PaintAll(circleDownSpriteR.color);
            }
        }
    }
}
