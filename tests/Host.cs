using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in and the managers' Instance are global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the engine's part for the tests: a fresh world with its own save folder, scenes loaded from
/// builders, and the contacts that the physics engine would report to both sides.
/// </summary>
public static class Host
{
    public static void Fresh()
    {
        Engine.Reset();
        ETCInput.Reset();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
    }

    public static void Load(string scene, Action build)
    {
        Engine.RegisterScene(scene, build);
        SceneManager.LoadScene(scene);
        Engine.Step();
    }

    public static GameObject Go(string name, Transform parent = null, string tag = "Untagged")
    {
        GameObject go = TitleScene.Child(name, parent);
        go.tag = tag;
        return go;
    }

    public static void Trigger(string message, Component a, Component b)
    {
        a.SendMessage(message, b.GetComponent<Collider2D>());
        b.SendMessage(message, a.GetComponent<Collider2D>());
    }

    public static void Collide(Component a, Component b, Vector2 point = default, float speed = 0)
    {
        a.SendMessage("OnCollisionEnter2D", Contact(b, point, speed));
        b.SendMessage("OnCollisionEnter2D", Contact(a, point, speed));
    }

    static Collision2D Contact(Component other, Vector2 point, float speed) => new Collision2D
    {
        collider = other.GetComponent<Collider2D>(),
        contacts = new[] { new ContactPoint2D { point = point } },
        relativeVelocity = new Vector2(0, speed)
    };
}
