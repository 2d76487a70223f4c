using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on an empty scene with no saves; it fails if the engine reported an exception.
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        UnityHost.Reset();
        UnityEngine.Random.InitState(7);
    }

    public virtual void Dispose()
    {
        Assert.True(UnityHost.Errors.Count == 0, string.Join("\n", UnityHost.Errors.Select(e => e.ToString())));
    }

    protected static string ActiveScene { get { return SceneManager.GetActiveScene().name; } }

    // A scene object built inactive, so that its components see their Inspector fields in Awake.
    protected static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }
}
