/*
 * Drives one hook throw: the hook flies in a straight line to a point maxDist ahead, pauses
 * briefly, then returns to the thrower, dragging any caught object with it. StartHook must be
 * called first to fix the target point. timer holds the phase: it is 0 while the hook flies out
 * and above 0 once the hook has reached the target or hit something. HookCatch and HookCatchNull
 * both start the return early.
 */
using UnityEngine;

public class OnHook : MonoBehaviour
{
    public GameObject hook, chain, Player;
    private int team;
    private GameObject Hooked;
    [HideInInspector] public float speed;
    public float maxDist;
    /// <summary>
    /// 0 means the hook is extending; any positive value counts up each frame, and once it passes
    /// 0.02 the hook retracts.
    /// </summary>
    private float timer;

    private Vector3 targetVector;
    public void StartHook(int tm)
    {
        team = tm;
        hook.name = "team" + team;
        hook.tag = "Hook";
        // The target is a fixed world point taken at throw time, so later movement of the thrower
        // does not steer the outgoing hook.
        targetVector = transform.position + transform.forward * maxDist;
    }
    
    void Update()
    {
        if(Player)
        {
            transform.position = Player.transform.position;
            
            if(Player.GetComponent<Controll>())
            {
                chain.GetComponent<LineRenderer>().SetPosition(0, Player.transform.position + Vector3.up * 1.5f);
                chain.GetComponent<LineRenderer>().SetPosition(1, hook.transform.position + Vector3.up * 1.5f);
            
                if(timer == 0)
                {
                    hook.transform.position = Vector3.MoveTowards(hook.transform.position, targetVector, Time.deltaTime * speed);
            
                    if (Vector3.Distance(hook.transform.position, targetVector) < 0.001f)
                    {
                        // Starting at 0.01 and retracting above 0.02 gives a pause of just over
                        // 0.01 s at full reach.
                        timer = 0.01f;
                    }
                }else{
                    timer = timer + Time.deltaTime;
                }
            
                if(timer > 0.02f)
                {
                    hook.transform.position = Vector3.MoveTowards(hook.transform.position, transform.position, Time.deltaTime * speed);
                
                    if (Vector3.Distance(hook.transform.position, transform.position) < 0.001f)
                    {
                        Player.GetComponent<Controll>().EndHook();
                        if(Hooked)
                        {
                           Destroy(Hooked);
                           Player.GetComponent<Controll>().SetScore();
                        }
                    }
                }

                if(Hooked)
                {
                    // The caught object is held 3 units ahead of the hook, along the hook's
                    // forward direction.
                    Hooked.transform.position = hook.transform.position + hook.transform.forward * 3;
                }
            }
        }else{
            Destroy(gameObject);
        }
    }
    public void HookCatch(GameObject plr)
    {
        Hooked = plr;
        // The tag change and the stripped components take the caught object out of play; the
        // Destroy call with a 4 s delay removes it even if the hook has not come back yet.
        Hooked.tag = "Untagged";
        Destroy(Hooked.GetComponent<Controll>());
        Destroy(Hooked.GetComponent<Rigidbody>());
        Destroy(Hooked.GetComponent<SphereCollider>());
        Destroy(plr,4);

        timer = 0.01f;
        hook.tag = "Untagged";
    }
    public void HookCatchNull(GameObject plr)
    {
        timer = 0.01f;
        hook.tag = "Untagged";
    }

    public void ClearHook()
    {
        if(Hooked) Destroy(Hooked);
        Destroy(gameObject);
    }
}
