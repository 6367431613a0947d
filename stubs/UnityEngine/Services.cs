// Stand-in for the Unity engine: input, camera, physics, rendering, sound, preferences and the
// application, set or read by the host. Sound and drawing go to the log and to the host's text screen.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {
  public enum KeyCode { Escape }

  public enum SystemLanguage { English, French, Russian }

  public struct Touch {
    public Vector2 position;
  }

  /// <summary>The host sets the touches and keys for the next frame; the mouse follows the first touch.</summary>
  public static class Input {
    static Touch[] touches = new Touch[0];
    static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
    internal static int previousTouchCount;
    public static Vector3 mousePosition;

    public static int touchCount { get { return touches.Length; } }
    public static Touch GetTouch(int index) { return touches[index]; }
    public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
    public static void PressKey(KeyCode key) { keysDown.Add(key); }

    public static void SetTouches(params Vector2[] positions) {
      touches = System.Array.ConvertAll(positions, p => new Touch { position = p });
      if (positions.Length > 0) mousePosition = positions[0];
    }

    internal static void EndFrame() {
      previousTouchCount = touches.Length;
      keysDown.Clear();
    }
  }

  public static class Screen {
    public static int width = 720;
    public static int height = 1280;
  }

  public static class Time {
    public static float deltaTime;
  }

  public static class Debug {
    public static readonly List<string> log = new List<string>();
    public static void Log(object message) { log.Add(message.ToString()); }
  }

  public static class Application {
    public static void LoadLevel(string name) { Engine.pendingLevel = name; }
    public static void Quit() { Engine.quitRequested = true; }

    public static SystemLanguage systemLanguage {
      get {
        // Only three languages exist here, so any other system language reads as English, whereas
        // Unity's SystemLanguage has many more values and reports German as German.
        switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName) {
          case "ru": return SystemLanguage.Russian;
          case "fr": return SystemLanguage.French;
          default: return SystemLanguage.English;
        }
      }
    }
  }

  /// <summary>An orthographic camera looking along +z; orthographicSize is half the height seen.</summary>
  public class Camera : Behaviour {
    public float orthographicSize = 5;

    /// <summary>
    /// Returns the Camera of the first active object that has one, whatever its tag, whereas
    /// Unity's Camera.main returns the first enabled camera tagged MainCamera.
    /// </summary>
    public static Camera main {
      get {
        foreach (GameObject go in Engine.ActiveObjects()) {
          Camera c = go.GetComponent<Camera>();
          if (c != null) return c;
        }
        return null;
      }
    }

    Vector3 HalfView() { return new Vector3(orthographicSize * Screen.width / Screen.height, orthographicSize, 1); }

    public Vector3 ScreenToWorldPoint(Vector3 p) {
      Vector3 half = HalfView();
      return transform.position + new Vector3((p.x / Screen.width * 2 - 1) * half.x, (p.y / Screen.height * 2 - 1) * half.y, p.z);
    }

    public Vector3 WorldToScreenPoint(Vector3 p) {
      Vector3 half = HalfView(), d = p - transform.position;
      return new Vector3((d.x / half.x + 1) / 2 * Screen.width, (d.y / half.y + 1) / 2 * Screen.height, d.z);
    }

    public Ray ScreenPointToRay(Vector3 p) {
      return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, 0, 1));
    }
  }

  public struct Ray {
    public Vector3 origin, direction;
    public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    public Vector3 GetPoint(float distance) { return origin + direction * distance; }
  }

  public struct RaycastHit {
    public Collider collider;
    public float distance;
    public Transform transform { get { return collider.transform; } }
  }

  public static class Physics {
    /// <summary>The nearest active collider in front of a ray cast along +z, as the camera casts them.</summary>
    public static bool Raycast(Ray ray, out RaycastHit hit) {
      hit = new RaycastHit { distance = float.MaxValue };
      foreach (GameObject go in Engine.ActiveObjects()) {
        Collider c = go.GetComponent<Collider>();
        if (c == null) continue;
        Bounds b = c.bounds;
        float distance = b.min.z - ray.origin.z;
        if (ray.origin.x >= b.min.x && ray.origin.x <= b.max.x && ray.origin.y >= b.min.y && ray.origin.y <= b.max.y
            && distance >= 0 && distance < hit.distance) {
          hit = new RaycastHit { collider = c, distance = distance };
        }
      }
      return hit.collider != null;
    }
  }

  public struct Bounds {
    public Vector3 center, size;
    public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
    public Vector3 min { get { return center - size * 0.5f; } }
    public Vector3 max { get { return center + size * 0.5f; } }
  }

  public abstract class Collider : Component {
    public abstract Bounds bounds { get; }
  }

  /// <summary>A unit box scaled by the transform's localScale.</summary>
  public class BoxCollider : Collider {
    public override Bounds bounds { get { return new Bounds(transform.position, transform.localScale); } }
  }

  public class Material : Object {
    public Vector2 mainTextureOffset;
  }

  public class Renderer : Component {
    /// <summary>
    /// Each renderer keeps its own Material, and reading material returns that same object. In
    /// Unity, reading Renderer.material clones a shared material the first time, so later changes
    /// affect only this renderer.
    /// </summary>
    public Material material = new Material();
  }

  public class MeshRenderer : Renderer { }

  public class Font : Object {
    public Material material = new Material();
  }

  public class TextMesh : Component {
    public string text = "";
    public Font font;
    public Color color = Color.white;
  }

  public class AudioClip : Object { }

  /// <summary>Stands for the sound device: playing a clip writes its name to the log.</summary>
  public class AudioSource : Behaviour {
    public void PlayOneShot(AudioClip clip) { Debug.Log("sound: " + clip.name); }
  }

  /// <summary>Kept in the file at path, written on every change.</summary>
  public static class PlayerPrefs {
    static string path = "playerprefs.txt";
    static Dictionary<string, int> values;

    static Dictionary<string, int> Values() {
      if (values == null) {
        values = new Dictionary<string, int>();
        if (File.Exists(path)) {
          foreach (string line in File.ReadAllLines(path)) {
            string[] kv = line.Split('=');
            values[kv[0]] = int.Parse(kv[1]);
          }
        }
      }
      return values;
    }

    /// <summary>Points the preferences at another file, read on the next access.</summary>
    public static void Open(string file) { path = file; values = null; }

    public static int GetInt(string key, int defaultValue) {
      return Values().TryGetValue(key, out int v) ? v : defaultValue;
    }

    public static void SetInt(string key, int value) {
      Values()[key] = value;
      var lines = new List<string>();
      foreach (var kv in values) lines.Add(kv.Key + "=" + kv.Value);
      File.WriteAllLines(path, lines);
    }
  }
}
