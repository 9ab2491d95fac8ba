/*
 * Maps scene names to builder methods and provides the helpers the builders use. Make is the base:
 * it creates a named object under a parent and sets its local (x, y). Add, Text, Sprite and Button
 * layer components on top of Make, and Prefab makes a parentless object passed to
 * FrameLoop.MakePrefab.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds each scene in code, as Unity would load it from its scene file.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Lobby and LobbyLoader build the same scene. Names lists all seven keys for the usage text
    /// and the level-load check.
    /// </summary>
    private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>
    {
        { "Barrel", Barrel },
        { "FindPair", BonusScenes.FindPair },
        { "HiLo", BonusScenes.HiLo },
        { "MegaWheel", BonusScenes.MegaWheel },
        { "VIPLounge", LoungeScene.VIPLounge },
        { "Lobby", LobbyScene.Lobby },
        { "LobbyLoader", LobbyScene.Lobby },
    };

    public static IEnumerable<string> Names
    {
        get { return builders.Keys; }
    }

    public static void Build(string name)
    {
        // An unknown name throws KeyNotFoundException; both callers check Names first.
        builders[name]();
    }

    /// <summary>
    /// A named object under the parent at the local position.
    /// </summary>
    public static GameObject Make(string name, Transform parent = null, float x = 0f, float y = 0f)
    {
        var gameObject = new GameObject(name);
        // With worldPositionStays false, the position set next is relative to the parent; a null
        // parent leaves the object at the root.
        gameObject.transform.SetParent(parent, false);
        gameObject.transform.localPosition = new Vector3(x, y, 0f);
        return gameObject;
    }

    public static T Add<T>(string name, Transform parent = null, float x = 0f, float y = 0f) where T : Component
    {
        return Make(name, parent, x, y).AddComponent<T>();
    }

    public static tk2dTextMesh Text(string name, Transform parent, float x = 0f, float y = 0f)
    {
        var text = Add<tk2dTextMesh>(name, parent, x, y);
        text.gameObject.AddComponent<Renderer>();
        return text;
    }

    public static tk2dSprite Sprite(string name, Transform parent, string sprite, float x = 0f, float y = 0f)
    {
        var result = Add<tk2dSprite>(name, parent, x, y);
        result.gameObject.AddComponent<Renderer>();
        result.SetSprite(sprite);
        return result;
    }

    public static tk2dUIItem Button(string name, Transform parent, float x = 0f, float y = 0f)
    {
        // A button's sprite name is its object name, so NextPage uses the sprite NextPage.
        return Sprite(name, parent, name, x, y).gameObject.AddComponent<tk2dUIItem>();
    }

    public static GameObject Prefab(string name)
    {
        var prefab = new GameObject(name);
        FrameLoop.MakePrefab(prefab);
        return prefab;
    }

    private static void Barrel()
    {
        // Both barrels are set moving, but only the left one has LeftDirection set.
        var left = Make("LeftBarrel").AddComponent<MovingBarrel>();
        left.Moving = true;
        left.LeftDirection = true;
        Make("RightBarrel").AddComponent<MovingBarrel>().Moving = true;
    }
}
