/*
 * Moves this object at one world unit per second along whichever of four axis directions best
 * matches the joystick, with the directions taken relative to the main camera. Update reads both
 * stick axes and picks the direction vector with the largest dot product. It turns that vector
 * into camera space, flattens it onto the ground plane and steps the position. The camera
 * transform is cached in Awake, so a main camera must exist by then.
 */
using UnityEngine;
using UnityEngine.UI;
using CnControls;

namespace CustomJoystick
{
    /// <summary>
    /// Controlling entity on four way directions with joystick
    /// </summary>
    public class FourWayController : MonoBehaviour
    {
        Transform _mainCameraTransform;
        /// <summary>
        /// The order matters on ties, because the search uses a strict comparison and the earlier
        /// entry wins. For example, a stick of (1,0,1) gives forward 1 and right 1, so forward is
        /// kept.
        /// </summary>
        Vector3[] directionalVectors = new Vector3[] { Vector3.forward, Vector3.back, Vector3.right, Vector3.left };
        
        private void Awake()
        {
            _mainCameraTransform = Camera.main.transform;
        }

        /// <summary>
        /// Use joystick for moving transform
        /// </summary>
        private void Update()
        {
            Vector3 stickDirection = new Vector3(CnInputManager.GetAxis("Horizontal"), 0f, CnInputManager.GetAxis("Vertical"));
            
            if (stickDirection.sqrMagnitude < 0.00001f) //if direction vector is approximateley zero, skip further calculations
            {
                return;
            }
            
            //find most closest directional vector to stickDirection vector
            Vector3 closestDirection = directionalVectors[0];
            float closestDirectionMagnitude = Vector3.Dot(stickDirection,closestDirection);
            
            for (int i = 1; i < directionalVectors.Length; i++)
            {
                float dotProd = Vector3.Dot(stickDirection, directionalVectors[i]);
                
                if (dotProd > closestDirectionMagnitude)
                {                    
                    closestDirection = directionalVectors[i];
                    closestDirectionMagnitude = dotProd;
                }
            }
            
            Vector3 dirVector = _mainCameraTransform.TransformDirection(closestDirection);
            // Zeroing y drops any camera pitch, so the object stays on its plane. Normalize then
            // restores unit length for a constant speed.
            dirVector.y = 0;
            dirVector.Normalize();
            transform.position += dirVector*Time.deltaTime;
        }
    }
}
