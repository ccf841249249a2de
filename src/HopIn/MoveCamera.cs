/*
 * Moves the camera along x after the player, keeping the offset GameManager.Delta, and shakes it
 * vertically for a short time once the game is over. ShakeCamera sets up the shake, and LateUpdate
 * applies both after the player has moved that frame.
 */
using UnityEngine;

namespace HopIn
{
    public class MoveCamera : MonoBehaviour
    {
        public float shakeDecayValue;
        public float shakeIntensityValue;

        private float shakeDecay, shakeIntensity;
        private float lastX;
        private Vector3 orgPos;
        private GameManager gameManager;

        void Start()
        {
            this.gameManager = GameManager.instance;
            // Without a player the component disables itself, so LateUpdate does not run.
            if (this.gameManager.Player == null)
            {
                GetComponent<MoveCamera>().enabled = false;
                return;
            }
            orgPos = this.transform.position;
            lastX = GameManager.instance.Player.transform.position.x;
        }

        void LateUpdate()
        {
            // The camera only follows forward: if the player moves back left, lastX is not lowered
            // and the camera stays put.
            if (this.gameManager.Player.transform.position.x >= lastX)
            {
                this.transform.position = new Vector3(this.gameManager.Player.transform.position.x
                                                    + GameManager.instance.Delta,
                                                        this.transform.position.y,
                                                        this.transform.position.z);
                lastX = this.gameManager.Player.transform.position.x;
            }

            //shake on game over
            if (shakeIntensity > 0 && GameManager.instance.IsGameOver)
            {
                // Only y is shaken, around the y saved by ShakeCamera. Intensity drops by
                // shakeDecay each frame, so 0.5 with a decay of 0.05 lasts about 10 frames.
                Vector3 shakePos = orgPos + Random.insideUnitSphere * shakeIntensity;
                transform.position = new Vector3(this.transform.position.x,
                                                    shakePos.y, this.transform.position.z);
                shakeIntensity -= shakeDecay;
            }

            if (!GameManager.instance.IsGameOver)
            {
                // Shaking happens only while IsGameOver is true; otherwise y is held at the saved
                // height.
                this.transform.position = new Vector3(this.transform.position.x, orgPos.y, this.transform.position.z);
            }
        }

        public void ShakeCamera()
        {
            orgPos = this.transform.position;
            shakeIntensity = shakeIntensityValue;
            shakeDecay = shakeDecayValue;
        }
    }
}
