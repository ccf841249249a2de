using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Every test starts from an empty world: no objects, time at 0, PlayerPrefs empty, Random fixed.
public abstract class World : IDisposable
{
    protected World()
    {
        FrameDriver.Reset();
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(7);
    }

    public void Dispose() { FrameDriver.Reset(); }

    // A scene object, optionally under a parent.
    protected static GameObject Make(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    protected static T Make<T>(string name, Transform parent = null) where T : Component
    {
        return Make(name, parent).AddComponent<T>();
    }
}
