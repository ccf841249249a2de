/*
 * Drives a pair of child lines that slide apart vertically, one up and one down, and snaps them
 * back to their starting heights when the pair is reused.
 */
using UnityEngine;

namespace HopIn
{
    public class LineVertical : MonoBehaviour
    {
        public float velocity = 9;
        public bool CanMoveAway { get; set; }

        private Transform lineVerticalUp, lineVerticalDown;
        private float lineDownPosY, lineUpPosY;

        void Awake()
        {
            // A child whose name contains "Up" is taken as the upper line even if it also contains
            // "Down", and if several children match, the last one wins; Awake requires one of
            // each.
            foreach (Transform child in transform)
            {
                if (child.name.Contains("Up"))
                {
                    lineVerticalUp = child.transform;
                }
                else if (child.name.Contains("Down"))
                {
                    lineVerticalDown = child.transform;
                }
            }

            lineDownPosY = lineVerticalDown.localPosition.y;
            lineUpPosY = lineVerticalUp.localPosition.y;
        }

        void Update()
        {
            if (CanMoveAway)
            {
                // Both lines move at velocity units per second, so at 9 and 60 fps each moves 0.15
                // per frame.
                lineVerticalDown.Translate(Vector3.down * Time.deltaTime * velocity);
                lineVerticalUp.Translate(Vector3.up * Time.deltaTime * velocity);
            }
        }

        public void SetInitial(float xPos)
        {
            CanMoveAway = false;

            // Stops the motion, then restores the y recorded in Awake and puts x at 0 in local
            // space, keeping z.
            lineVerticalDown.localPosition = new Vector3(0, lineDownPosY, lineVerticalDown.localPosition.z);
            lineVerticalUp.localPosition = new Vector3(0, lineUpPosY, lineVerticalUp.localPosition.z);
        }
    }
}
