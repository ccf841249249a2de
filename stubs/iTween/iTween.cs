// Replacement for iTween: MoveTo and RotateAdd over "time" (linear), then the "oncomplete" message to "oncompletetarget".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }

    enum Kind { Move, Rotate }

    Kind kind;
    Hashtable args;
    Vector3 start, end;
    float time, elapsed, done;
    bool begun, finished;

    // The argument pairs as a table; keys are read without regard to case ("easeType" = "easetype").
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    // Moves the object's position to "x"/"y"/"z" (the missing ones stay) over "time" seconds.
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }

    // Turns the object by "x"/"y"/"z" degrees about its own axes over "time" seconds.
    public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate); }

    static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        // A new tween of the same kind replaces the one running on that object.
        foreach (iTween other in target.GetComponents<iTween>())
            if (other.kind == kind && !other.finished) { other.finished = true; Destroy(other); }
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
    }

    float Arg(string key, float fallback) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback; }

    void Update()
    {
        if (finished) return;
        if (!begun)
        {
            begun = true;
            start = transform.position;
            end = kind == Kind.Move ? new Vector3(Arg("x", start.x), Arg("y", start.y), Arg("z", start.z)) : new Vector3(Arg("x", 0f), Arg("y", 0f), Arg("z", 0f));
        }
        elapsed += Time.deltaTime;
        float p = elapsed >= time - 1e-5f ? 1f : elapsed / time;
        if (kind == Kind.Move) transform.position = Vector3.Lerp(start, end, p);
        else transform.Rotate(end * (p - done), Space.Self);
        done = p;
        if (p < 1f) return;
        finished = true;
        Destroy(this);
        if (args.ContainsKey("oncomplete"))
        {
            GameObject receiver = args["oncompletetarget"] as GameObject ?? gameObject;
            receiver.SendMessage((string)args["oncomplete"], SendMessageOptions.DontRequireReceiver);
        }
    }
}
