using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds each scene in code, as Unity would load it from its scene file.
/// </summary>
public static class Scenes
{
    private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>
    {
        { "Barrel", Barrel },
    };

    public static IEnumerable<string> Names
    {
        get { return builders.Keys; }
    }

    public static void Build(string name)
    {
        builders[name]();
    }

    /// <summary>
    /// A named object under the parent at the local position.
    /// </summary>
    public static GameObject Make(string name, Transform parent = null, float x = 0f, float y = 0f)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent, false);
        gameObject.transform.localPosition = new Vector3(x, y, 0f);
        return gameObject;
    }

    private static void Barrel()
    {
        var left = Make("LeftBarrel").AddComponent<MovingBarrel>();
        left.Moving = true;
        left.LeftDirection = true;
        Make("RightBarrel").AddComponent<MovingBarrel>().Moving = true;
    }
}
