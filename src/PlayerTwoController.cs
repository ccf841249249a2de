/*
 * Drives the second figure like the player-one controller but mirrored: its kick pins the upper
 * leg at 40 and the lower at -120 degrees and pushes right. Its sprites come from CurrentPlayerTwo
 * in two-player mode and from a random character in single-player mode, as set by the menu's mode
 * key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerTwoController : MonoBehaviour
{
    HingeJoint2D UpperLegJoint;
    HingeJoint2D LowerLegJoint;
    public bool InContact;
    // Start is called before the first frame update
    void Start()
    {
        UpperLegJoint = transform.GetChild(1).GetComponent<HingeJoint2D>();
        LowerLegJoint = transform.GetChild(2).GetComponent<HingeJoint2D>();

        // mode is written by the menu's Start: 2 for the two-player menu, 1 for the single-player
        // menu; any other value keeps the prefab's sprites.
        if (PlayerPrefs.GetInt("mode", 1) == 2)
        {
            transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = Camera.main.GetComponent<CharacaterSelection>().UpBody[PlayerPrefs.GetInt("CurrentPlayerTwo", 1) - 1];
            transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = Camera.main.GetComponent<CharacaterSelection>().UpLeg[PlayerPrefs.GetInt("CurrentPlayerTwo", 1) - 1];
            transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = Camera.main.GetComponent<CharacaterSelection>().DownLeg[PlayerPrefs.GetInt("CurrentPlayerTwo", 1) - 1];
        }
        else if (PlayerPrefs.GetInt("mode", 1) == 1)
        {
            // Integer range 0..8, used directly as a 0-based index, so UpBody, UpLeg and DownLeg
            // need at least nine entries.
            int YourRandomChar = Random.Range(0,9);
            transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = Camera.main.GetComponent<CharacaterSelection>().UpBody[YourRandomChar];
            transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = Camera.main.GetComponent<CharacaterSelection>().UpLeg[YourRandomChar];
            transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = Camera.main.GetComponent<CharacaterSelection>().DownLeg[YourRandomChar];
        }
        // Added after any sprite change so the collider outline follows the final lower-leg
        // sprite.
        transform.GetChild(2).gameObject.AddComponent<PolygonCollider2D>();
    }

    IEnumerator Jump()
    {
       
        // Structs: each is edited as a copy and assigned back to reach the joint.
        JointMotor2D motorUpper = UpperLegJoint.motor;
        motorUpper.motorSpeed = -100f;
        UpperLegJoint.motor = motorUpper;

        JointMotor2D motorlower = LowerLegJoint.motor;
        motorlower.motorSpeed = -100f;
        LowerLegJoint.motor = motorlower;

        JointAngleLimits2D JointLimitUpperLeg = UpperLegJoint.limits;
        // Signs are opposite to player one's, so this figure kicks mirrored.
        JointLimitUpperLeg.max = 40;
        JointLimitUpperLeg.min = 40;
        UpperLegJoint.limits = JointLimitUpperLeg;


        JointAngleLimits2D JointLimitLowerLeg = LowerLegJoint.limits;
        JointLimitLowerLeg.max = -120;
        JointLimitLowerLeg.min = -120;
        LowerLegJoint.limits = JointLimitLowerLeg;


        if (InContact)
        {
            // Pushes right and up, only while InContact is true.
            transform.GetChild(2).GetComponent<Rigidbody2D>().AddForce(new Vector2(600f, 2000));
        }
      

        // Unscaled 0.3 s wait before the legs relax.
        yield return new WaitForSecondsRealtime(.3f);

        motorUpper.motorSpeed = -5;
        UpperLegJoint.motor = motorUpper;


        motorlower.motorSpeed = -5;
        LowerLegJoint.motor = motorlower;


        // Limits back at 0 return both legs to rest.
        JointLimitUpperLeg.max = 0;
        JointLimitUpperLeg.min = 0;
        UpperLegJoint.limits = JointLimitUpperLeg;


        JointLimitLowerLeg.max = 0;
        JointLimitLowerLeg.min = 0;
        LowerLegJoint.limits = JointLimitLowerLeg;
    }
    public void Push()
    {
        // Does nothing until Global.Start sets Global.GameStart.
        if (Global.GameStart)
        {
            StartCoroutine("Jump");
        }
    }
}
