// A stand-in for the Unity engine: the player loop, input, 2D triggers and the small types the scripts use,
// plus Host, the part that the example's host drives (build settings, key presses, frames, the screen as text).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// The build settings: scene names in build order, each with the host's method that lays it out.
        /// </summary>
        public static List<(string name, Action layout)> scenes = new();
        public static List<GameObject> objects = new();
        public static string scene;
        public static bool quit;
        internal static int pending = -1;
        static bool loading;
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new();

        /// <summary>
        /// Destroys what an earlier game left, for a fresh start.
        /// </summary>
        public static void Reset()
        {
            Unload(g => true);
            pending = -1;
            touching.Clear();
            Input.keys.Clear();
            quit = false;
        }

        /// <summary>
        /// Takes an object laid out with the scene out of it: a prefab gets no Awake, Update or place on screen.
        /// </summary>
        public static void Prefab(GameObject prefab)
        {
            foreach (GameObject g in prefab.Tree())
            {
                objects.Remove(g);
            }
        }

        public static void Press(KeyCode key)
        {
            Input.keys.Add(key);
        }

        /// <summary>
        /// One frame: the pending scene load, the 2D triggers, Update, then the pressed keys are released.
        /// </summary>
        public static void Frame()
        {
            if (pending >= 0)
            {
                Load();
            }
            List<BoxCollider2D> colliders = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider2D>()).Where(c => c.enabled).ToList();
            HashSet<(BoxCollider2D, BoxCollider2D)> now = new();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Vector3 a = colliders[i].transform.position, b = colliders[j].transform.position;
                    // Unlike Unity, which raises 2D trigger messages only for a trigger collider
                    // with a Rigidbody2D involved, this stub pairs any two enabled boxes on active
                    // objects. It ignores offset and scale, and it sends the messages to every
                    // component of both objects.
                    if (Math.Abs(a.x - b.x) * 2 < colliders[i].size.x + colliders[j].size.x && Math.Abs(a.y - b.y) * 2 < colliders[i].size.y + colliders[j].size.y)
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach ((BoxCollider2D a, BoxCollider2D b) in touching.Except(now).Where(p => p.Item1 && p.Item2))
            {
                Trigger("OnTriggerExit2D", a, b);
            }
            foreach ((BoxCollider2D a, BoxCollider2D b) in now.Except(touching))
            {
                Trigger("OnTriggerEnter2D", a, b);
            }
            touching = now;
            foreach (MonoBehaviour m in objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
            {
                if (m && m.enabled && m.gameObject.activeInHierarchy)
                {
                    m.Send("Update");
                }
            }
            Input.keys.Clear();
        }

        static void Trigger(string message, BoxCollider2D a, BoxCollider2D b)
        {
            a.gameObject.components.ToList().ForEach(c => c.Send(message, b));
            b.gameObject.components.ToList().ForEach(c => c.Send(message, a));
        }

        static void Unload(Func<GameObject, bool> which)
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && which(g)).ToList())
            {
                Object.Destroy(g);
            }
        }

        /// <summary>
        /// Replaces the scene with the pending one; once it is laid out, OnValidate, then Awake in creation order.
        /// </summary>
        static void Load()
        {
            Unload(g => !g.kept);
            (scene, Action layout) = scenes[pending];
            pending = -1;
            int first = objects.Count;
            loading = true;
            layout();
            loading = false;
            List<GameObject> laid = objects.Skip(first).ToList();
            // OnValidate runs here at play time, whereas Unity calls it only in the editor.
            laid.ForEach(g => g.components.ForEach(c => c.Send("OnValidate")));
            laid.ForEach(Wake);
        }

        internal static void Wake(GameObject g)
        {
            if (!loading && g.activeInHierarchy && objects.Contains(g))
            {
                foreach (Component c in g.components.Where(c => !c.awoken).ToList())
                {
                    c.awoken = true;
                    c.Send("Awake");
                }
            }
        }

        /// <summary>
        /// The loaded scene's name, then each active object on a line, indented under its parent.
        /// </summary>
        public static string Show()
        {
            var text = new StringBuilder("Scene: " + scene + "\n");
            foreach (GameObject g in objects.Where(g => g.transform.parent == null))
            {
                Show(g, "", text);
            }
            return text.ToString();
        }

        static void Show(GameObject g, string indent, StringBuilder text)
        {
            if (!g.activeSelf)
            {
                return;
            }
            float x = g.transform.localPosition.x;
            Sprite sprite = g.GetComponent<Image>()?.sprite ?? g.GetComponent<SpriteRenderer>()?.sprite;
            text.Append(indent + g.name + (x != 0 ? " x=" + x.ToString("0.##", CultureInfo.InvariantCulture) : ""));
            text.Append(g.GetComponent<Text>() is Text t ? " \"" + t.text.Replace("\n", " ") + "\"" : "");
            text.Append(sprite ? " [" + sprite.name + "]" : "");
            text.Append(g.GetComponent<Button>() ? " <Button>" : "");
            text.Append(g.GetComponent<AudioSource>() is AudioSource a && a.isPlaying ? " <sound>" : "");
            text.Append("\n");
            foreach (Transform child in g.transform.children)
            {
                Show(child.gameObject, indent + "  ", text);
            }
        }
    }

    /// <summary>
    /// Only four keys exist here; Unity's KeyCode has many more, so other names fail to parse.
    /// </summary>
    public enum KeyCode
    {
        None = 0,
        Return = 13,
        Escape = 27,
        Space = 32
    }

    public static class Input
    {
        internal static HashSet<KeyCode> keys = new();
        public static bool anyKeyDown => keys.Count > 0;

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 1/60 of a second, where Unity gives a smoothed measure of the real frame time.
        /// </summary>
        public static float smoothDeltaTime => 1 / 60f;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080, unlike Unity, which reports the actual window.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Application
    {
        public static void Quit()
        {
            // Only raises a flag that the host reads, whereas Unity closes the player.
            Host.quit = true;
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public static Vector3 right => new Vector3(1, 0, 0);

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Color
    {
    }

    /// <summary>
    /// A name only: the art is a blank placeholder.
    /// </summary>
    public class Sprite : Object
    {
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        /// <summary>
        /// Returns the first active object's Camera, with no tag or enabled check. Unity returns
        /// the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Host.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c);

        /// <summary>
        /// Orthographic: the screen's middle is the camera's position, and its height spans twice orthographicSize.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2 * orthographicSize / Screen.height;
            return transform.position + new Vector3((position.x - Screen.width / 2f) * unit, (position.y - Screen.height / 2f) * unit, 0);
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
    }
}
