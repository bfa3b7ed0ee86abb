/*
 * Makes scene content in code through two helpers that everything else chains. Make creates a
 * GameObject at a local position under an optional parent, and Add attaches a component, runs an
 * optional setter on it and returns it. Buttons, jump buttons, armatures, colliders, particles,
 * texts and the camera are all built from these two. Audio clips are cached by name in a static
 * dictionary that is never cleared, so each request for a name returns one shared clip.
 */
using System;
using System.Collections.Generic;
using DragonBones;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>What a scene file would hold, made in code: objects, their components and placeholder assets.</summary>
public static class Build
{
    static readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

    /// <summary>A blank clip of the given length, the same object each time for the same name.</summary>
    public static AudioClip Clip(string name, float seconds = 1)
    {
        // Only the first call for a name creates the clip, in mono at 1000 samples a second.
        // Clip("click", 0.3f) makes 300 samples, and a later Clip("click", 1) returns that same
        // 0.3 s clip.
        if (!clips.TryGetValue(name, out var clip))
            clips[name] = clip = AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);
        return clip;
    }

    public static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // worldPositionStays is false, so x and y below are local to the parent; a null parent
        // puts the object at the root.
        go.transform.SetParent(parent?.transform, false);
        go.transform.localPosition = new Vector3(x, y);
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(this GameObject go, Action<T> set = null) where T : Component
    {
        var component = go.AddComponent<T>();
        // The setter runs before the component is returned, so fields set there are in place
        // before the caller's next line; a null setter leaves the defaults.
        set?.Invoke(component);
        return component;
    }

    /// <summary>
    /// The armature gets exactly the named slots; with no names it has none, and GetSlot then gives
    /// null for every name.
    /// </summary>
    public static UnityArmatureComponent Armature(this GameObject go, params string[] slots) =>
        go.Add<UnityArmatureComponent>(a => a.armature = new DragonBones.Armature(slots));

    public static GameObject Collider(this GameObject go, float width, float height)
    {
        go.Add<BoxCollider2D>(c => c.size = new Vector2(width, height));
        return go;
    }

    public static ParticleSystem Particle(string name, float x = 0, float y = 0, GameObject parent = null) =>
        Make(name, x, y, parent).Add<ParticleSystem>();

    public static Button Button(string name, float x, float y, UnityAction onClick, GameObject parent = null)
    {
        var go = Make(name, x, y, parent);
        go.Add<Image>();
        var button = go.Add<Button>();
        // Null adds no listener, for callers that wire the click afterwards, as Jump and the poem
        // scroll's Redo and Recieve buttons do.
        if (onClick != null)
            button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>A button that loads a scene after its click sound, as ButtonJump does.</summary>
    public static ButtonJump Jump(string name, float x, float y, string scene, bool escEnable = false, GameObject parent = null)
    {
        var button = Button(name, x, y, null, parent);
        var jump = button.gameObject.Add<ButtonJump>(j =>
        {
            j.Scene = scene;
            j.escEnable = escEnable;
            j.clickAudio = Clip("click", 0.3f);
        });
        // Added after Add returns, so this is the button's only listener so far and it runs before
        // any that callers add later.
        button.onClick.AddListener(jump.OnButtonJumpClick);
        return jump;
    }

    public static Text Text(string name, float x, float y, GameObject parent = null) => Make(name, x, y, parent).Add<Text>();

    /// <summary>The scene's camera, which XTS_AutoResize sets up.</summary>
    public static void Camera()
    {
        var go = Make("Main Camera");
        go.transform.position = new Vector3(0, 0, -10);
        go.tag = "MainCamera";
        go.Add<Camera>();
        go.Add<XTS_AutoResize>();
    }

    public static Vector2 V(float x, float y) => new Vector2(x, y);
}
