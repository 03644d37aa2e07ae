using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty engine and builds its objects as a scene would hold them, or opens the example's levels.</summary>
public abstract class Scene
{
    protected const float Step = 0.02f;

    protected Scene()
    {
        Host.Reset();
        Screen.width = 1280;
        Screen.height = 720;
        Levels.Register();
    }

    protected static T Add<T>(string name = "obj", Vector3 position = default) where T : Component =>
        Levels.Make(name, position).AddComponent<T>();

    protected static T Find<T>(string name) where T : Component => (T)GameObject.Find(name).GetComponent(typeof(T));

    /// <summary>Loads a level of the example and runs the frame that wakes it.</summary>
    protected static void Open(string level)
    {
        Application.LoadLevel(level);
        Input.SetMouseButton(false);
        Host.Frame(Step);
        Host.Frame(Step);
    }

    /// <summary>The heroes' numbers as "PlayerSelecionado" saves them: 1 Zero to 7 Gio.</summary>
    public static TheoryData<int> EveryHero => new TheoryData<int> { 1, 2, 3, 4, 5, 6, 7 };

    /// <summary>
    /// Opens one of the example's world levels with the chosen hero, and gives back its controller;
    /// the level's PlayerSpawner makes the hero as it starts, and the hero starts a frame later.
    /// </summary>
    protected static dynamic Hero(int chosen, string world = "World")
    {
        PlayerPrefs.SetInt("PlayerSelecionado", chosen);
        Open(world);
        Host.Frame(Step);
        return GameObject.FindGameObjectWithTag("Player").GetComponent(Levels.Heroes[chosen]);
    }

    protected static void Run(float seconds)
    {
        for (int frames = (int)System.Math.Round(seconds / Step); frames > 0; frames--) Host.Frame(Step);
    }

    /// <summary>One frame with the left button held (or not) at a screen point.</summary>
    protected static void Press(Vector3 screen, bool held = true)
    {
        Input.mousePosition = screen;
        Input.SetMouseButton(held);
        Host.Frame(Step);
    }

    protected static void Click(Vector3 screen)
    {
        Press(screen);
        Press(screen, false);
    }

    /// <summary>The angle in degrees between two rotations, and between two directions.</summary>
    protected static float Angle(Quaternion a, Quaternion b) =>
        (float)System.Math.Acos(System.Math.Min(1, System.Math.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w))) * 2 * Mathf.Rad2Deg;
    protected static float Angle(Vector3 a, Vector3 b) =>
        (float)System.Math.Acos(Mathf.Clamp(Vector3.Dot(a.normalized, b.normalized), -1, 1)) * Mathf.Rad2Deg;

    /// <summary>Clicks a point given in viewport units.</summary>
    protected static void Tap(Vector3 viewport) => Click(Levels.Screen(viewport));
}
