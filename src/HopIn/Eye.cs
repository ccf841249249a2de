/*
 * Animates the eye overlay of the MovedEye character. Each frame the eye container follows the
 * current player's position and eases toward a target rotation. A hop hides the container briefly
 * and recenters the eye parts. Unless the game ended during that pause, it then turns the target
 * rotation by stepAngle. CharactersCtrl calls EyeInCenter and DeActive when the eye-in-circle and
 * game-over events fire.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace HopIn
{
    public class Eye : MonoBehaviour
    {
        public Transform eyeContainer;
        public Transform eye;
        public Transform eyeIn;
        public float stepAngle;

        GameObject player;
        float targetZ;
        Vector3 initEyePos;
        Vector3 initEyeInPos;
        Quaternion targetRotation;
        public float smooth = 0.08f;
        private void Awake()
        {
            // The starting local positions are captured once here, so each reset through OnEnable
            // restores the prefab layout.
            initEyePos = eye.transform.localPosition;
            initEyeInPos = eyeIn.transform.localPosition;
        }

        private void OnEnable()
        {
            SetUpInitProperties();
        }

        void Update()
        {
            eyeContainer.position = new Vector3(GameManager.instance.Player.transform.position.x,
                GameManager.instance.Player.transform.position.y, eyeContainer.position.z);
            // The blend factor is deltaTime times smooth. At 60 fps with smooth 0.08 it is about
            // 0.0013, so the rotation creeps slowly toward its target.
            eyeContainer.rotation = Quaternion.Lerp(eyeContainer.rotation, targetRotation, Time.deltaTime * smooth);
        }

        public void SetUpInitProperties()
        {
            eyeContainer.gameObject.SetActive(true);
            eye.localPosition = initEyePos;
            eyeIn.localPosition = initEyeInPos;
            targetRotation = Quaternion.Euler(0, 0, 0);
        }

        public void BlinkThenRotate()
        {
            if (eye.localPosition != initEyePos)
            {
                eye.localPosition = initEyePos;
            }
            if (eyeIn.localPosition != initEyeInPos)
            {
                eyeIn.localPosition = initEyeInPos;
            }

            eyeContainer.gameObject.SetActive(false);
            StartCoroutine(WaitAndRotate());
        }

        IEnumerator WaitAndRotate()
        {
            yield return new WaitForSeconds(0.08f);
            if (!GameManager.instance.IsGameOver)
            {
                eyeContainer.gameObject.SetActive(true);
                // The new target is measured from the container's current angle, not from the
                // previous target. A hop that comes before a turn finishes therefore steps from
                // wherever the container has reached.
                targetZ = eyeContainer.transform.eulerAngles.z - stepAngle;
                targetRotation = Quaternion.Euler(0, 0, targetZ);
            }
        }

        public void EyeInCenter()
        {
            // Sets x and y to zero but keeps each part's original depth.
            eye.transform.localPosition = new Vector3(0, 0, initEyePos.z);
            eyeIn.transform.localPosition = new Vector3(0, 0, initEyeInPos.z);
        }

        public void DeActive()
        {
            eyeContainer.gameObject.SetActive(false);
        }
    }
}
