// A stand-in for the Unity engine: cameras, GUI elements, textures, animation and sound. There is
// no renderer: what would be drawn is only noted, and clips and sounds only note that they play.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>The camera tagged "MainCamera".</summary>
        public static Camera main =>
            Host.Scene().Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>The direction through a screen point, in the camera's frame, at depth 1.</summary>
        Vector3 Through(Vector3 screen)
        {
            float half = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            float aspect = (float)Screen.width / Screen.height;
            return new Vector3((2 * screen.x / Screen.width - 1) * half * aspect, (2 * screen.y / Screen.height - 1) * half, 1);
        }

        public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, transform.rotation * Through(position));
        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + transform.rotation * (Through(position) * position.z);
    }

    /// <summary>A GUI element's screen rect: transform.position in viewport units, plus pixelInset in pixels.</summary>
    public class GUIElement : Behaviour
    {
        public Rect pixelInset;

        public bool HitTest(Vector3 screenPosition)
        {
            Vector3 p = transform.position;
            return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height)
                .Contains(screenPosition);
        }
    }

    public class GUITexture : GUIElement
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }

    public class GUIText : GUIElement
    {
        public string text;
    }

    public static class GUI
    {
        public static int depth { get; set; }

        /// <summary>True when the left button goes down inside the rect; GUI y runs down from the top of the screen.</summary>
        public static bool Button(Rect position, string text) =>
            Input.GetMouseButtonDown(0) && position.Contains(new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0));
        public static void Label(Rect position, Texture image) => Host.drawn.Add((position, image));
    }

    public static class Graphics
    {
        public static void DrawTexture(Rect screenRect, Texture texture, Material mat) => Host.drawn.Add((screenRect, texture));
    }

    public enum EventType { Repaint }

    public class Event
    {
        public EventType type;
        public static Event current { get; } = new Event { type = EventType.Repaint };
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string propertyName, float value) => floats[propertyName] = value;
        public float GetFloat(string propertyName) => floats.TryGetValue(propertyName, out var v) ? v : 0;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class LineRenderer : Component
    {
        readonly Dictionary<int, Vector3> positions = new Dictionary<int, Vector3>();
        public float startWidth, endWidth;
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions.TryGetValue(index, out var p) ? p : Vector3.zero;
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
    }

    public class AnimationState
    {
        public float speed = 1;
        public int layer;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;
        /// <summary>
        /// An unknown name gets a new state, and Play always returns true, unlike Unity, which
        /// gives null for a missing clip and makes Play return false.
        /// </summary>
        public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState();
        public bool Play(string name) { playing = name; return true; }
        public void CrossFade(string name) => playing = name;
        public bool IsPlaying(string name) => playing == name;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }
}
