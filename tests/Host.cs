using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the engine afresh with the example's scenes. A script's exception is printed
/// to standard error, as Unity's console would, and fails the test.
/// </summary>
public abstract class Host : IDisposable
{
    readonly StringWriter errors = new StringWriter();

    protected Host()
    {
        Engine.Reset();
        Scenes.Register();
        Console.SetError(errors);
    }

    public void Dispose() => Assert.Equal("", errors.ToString());

    // Loads the scene and runs its first frame.
    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
        Engine.Frame();
    }

    protected static string Scene() => SceneManager.GetActiveScene().name;

    protected static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    protected static void Click(string button) => Get<Button>(button).Click();

    protected static void Tap(KeyCode key)
    {
        Input.Press(key);
        Engine.Frame();
    }

    protected static void Hold(KeyCode key, float seconds)
    {
        Input.Hold(key, true);
        Engine.Run(seconds);
        Input.Hold(key, false);
    }

    protected static void PointAt(Vector3 world) => Input.mousePosition = Camera.main.WorldToScreenPoint(world);
}
