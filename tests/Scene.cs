using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty engine and builds its own objects, as a scene would hold them.</summary>
public abstract class Scene
{
    protected Scene() => Host.Reset();

    protected static T Add<T>(string name = "obj", Vector3 position = default) where T : Component
    {
        var o = new GameObject(name);
        o.transform.position = position;
        return o.AddComponent<T>();
    }

    protected static void Run(float seconds, float step = 0.02f)
    {
        for (float t = 0; t < seconds - 1e-4f; t += step) Host.Frame(step);
    }

    /// <summary>One frame with the left button held (or not) at a screen point.</summary>
    protected static void Press(Vector3 screen, bool held = true)
    {
        Input.mousePosition = screen;
        Input.SetMouseButton(held);
        Host.Frame(0.02f);
    }

    protected static void Click(Vector3 screen)
    {
        Press(screen);
        Press(screen, false);
    }
}
