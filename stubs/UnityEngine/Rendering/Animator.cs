// Stand-in for Unity's Animator and Animation: parameters and the played state are kept; nothing animates.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // The bool parameters that are true (a list, so that Instantiate gives the clone its own).
        List<string> trueBools = new List<string>();

        // Stand-in only: the state last started with Play (null before any).
        public string playedState { get; private set; }

        public void SetBool(string name, bool value)
        {
            trueBools.Remove(name);
            if (value) trueBools.Add(name);
        }

        public bool GetBool(string name) { return trueBools.Contains(name); }

        public void Play(string stateName) { playedState = stateName; }
    }

    public sealed class Animation : Behaviour { }
}
