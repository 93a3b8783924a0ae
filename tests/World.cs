/*
 * Helpers that load a scene from a reset input state, step frames, build touches, and look up
 * objects, fields and clones by name. Host input is static and shared, so the assembly attribute
 * below runs tests one at a time.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the example's scenes with the device at rest and runs their frames.</summary>
static class World
{
    /// <summary>
    /// Scenes are registered once, before any helper is first used.
    /// </summary>
    static World()
    {
        Scenes.register();
    }

    public static void load(string scene, bool mobile = false)
    {
        Host.mobile = mobile;
        Host.quit = false;
        Host.touches = new Touch[0];
        // Every key is released so a key held in an earlier test cannot carry over.
        foreach (KeyCode key in System.Enum.GetValues<KeyCode>())
            Host.Press(key, false);
        SceneManager.LoadScene(scene);
        Host.Frame();
    }

    public static void frames(int count)
    {
        for (int i = 0; i < count; i++)
            Host.Frame();
    }

    public static void touch(params Touch[] touches)
    {
        // The touches remain in Host after this frame until they are replaced.
        Host.touches = touches;
        Host.Frame();
    }

    public static Touch finger(int id, float x, float y, TouchPhase phase, float dx = 0, float dy = 0)
    {
        return new Touch { fingerId = id, position = new Vector2(x, y), phase = phase, deltaPosition = new Vector2(dx, dy) };
    }

    public static T find<T>(string path)
    {
        // A path that matches nothing makes this throw.
        return GameObject.Find(path).GetComponent<T>();
    }

    public static T field<T>(object o, string name)
    {
        for (System.Type t = o.GetType(); t != null; t = t.BaseType)
        {
            // Walking up BaseType with DeclaredOnly finds private fields declared in base classes.
            // If no class in the chain has the field, ArgumentException is thrown.
            FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (f != null)
                return (T)f.GetValue(o);
        }
        throw new System.ArgumentException(name);
    }

    public static int count(string name)
    {
        return System.Linq.Enumerable.Count(Object.FindObjectsOfType<Transform>(), t => t.name == name);
    }
}
