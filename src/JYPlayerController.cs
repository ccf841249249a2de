/*
 * Drives the player-one figure: Start dresses its body and leg children with the player-one
 * character's sprites, and Push runs a short kick in which both leg hinges are driven to fixed
 * angles, the lower leg is pushed if InContact is true, and after 0.3 s the legs return to 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JYPlayerController : MonoBehaviour
{
    HingeJoint2D UpperLegJoint;
    HingeJoint2D LowerLegJoint;
    public bool InContact;
    // Start is called before the first frame update
    void Start()
    {
        // Children are used by position: 0 body, 1 upper leg, 2 lower leg; the hinges sit on the
        // two leg children.
        UpperLegJoint = transform.GetChild(1).GetComponent<HingeJoint2D>();
        LowerLegJoint = transform.GetChild(2).GetComponent<HingeJoint2D>();
        transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = Camera.main.GetComponent<CharacaterSelection>().UpBody[PlayerPrefs.GetInt("CurrentPlayerOne", 1) - 1];
        transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = Camera.main.GetComponent<CharacaterSelection>().UpLeg[PlayerPrefs.GetInt("CurrentPlayerOne", 1) - 1];
        transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = Camera.main.GetComponent<CharacaterSelection>().DownLeg[PlayerPrefs.GetInt("CurrentPlayerOne", 1) - 1];
        // Added after the sprite is assigned so the generated outline follows the chosen lower-leg
        // sprite.
        transform.GetChild(2).gameObject.AddComponent<PolygonCollider2D>();
    }

    IEnumerator Jump()
    {
       
        // JointMotor2D and JointAngleLimits2D are structs, so each is copied, edited and assigned
        // back for the change to reach the joint.
        JointMotor2D motorUpper = UpperLegJoint.motor;
        motorUpper.motorSpeed = -100f;
        UpperLegJoint.motor = motorUpper;

        JointMotor2D motorlower = LowerLegJoint.motor;
        motorlower.motorSpeed = -100f;
        LowerLegJoint.motor = motorlower;

        JointAngleLimits2D JointLimitUpperLeg = UpperLegJoint.limits;
        // Equal min and max pin the joint: upper leg at -40 degrees, lower leg at 120.
        JointLimitUpperLeg.max = -40;
        JointLimitUpperLeg.min = -40;
        UpperLegJoint.limits = JointLimitUpperLeg;


        JointAngleLimits2D JointLimitLowerLeg = LowerLegJoint.limits;
        JointLimitLowerLeg.max = 120;
        JointLimitLowerLeg.min = 120;
        LowerLegJoint.limits = JointLimitLowerLeg;


        if (InContact)
        {
            // Applied only while InContact is true; the force points left and up.
            transform.GetChild(2).GetComponent<Rigidbody2D>().AddForce(new Vector2(-600, 2000));
        }
      

        // Realtime wait, so the 0.3 s is not scaled by Time.timeScale.
        yield return new WaitForSecondsRealtime(.3f);

        // Releases the kick: slow motors, and both limits pinned back at 0.
        motorUpper.motorSpeed = -5;
        UpperLegJoint.motor = motorUpper;

        motorlower.motorSpeed = -5;
        LowerLegJoint.motor = motorlower;


        JointLimitUpperLeg.max = 0;
        JointLimitUpperLeg.min = 0;
        UpperLegJoint.limits = JointLimitUpperLeg;


        JointLimitLowerLeg.max = 0;
        JointLimitLowerLeg.min = 0;
        LowerLegJoint.limits = JointLimitLowerLeg;
    }
   
    public void Push()
    {
        // Ignored until Global.GameStart is true.
        if (Global.GameStart)
        {
            StartCoroutine("Jump");
        }
    }
   
}
