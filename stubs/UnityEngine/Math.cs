// Stand-in for the Unity engine: the vector, colour and curve types the game uses.
namespace UnityEngine {
  public struct Vector2 {
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
  }

  public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    public static Vector3 operator *(float d, Vector3 a) { return a * d; }
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }
  }

  public struct Quaternion {
    public float x, y, z, w;
    public static readonly Quaternion identity = new Quaternion { w = 1 };
  }

  public struct Color {
    public float r, g, b, a;
    public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public static readonly Color white = new Color(1, 1, 1), red = new Color(1, 0, 0);
    public static Color Lerp(Color from, Color to, float t) {
      t = Mathf.Clamp01(t);
      return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
    }
  }

  public static class Mathf {
    public static float Abs(float f) { return System.Math.Abs(f); }
    public static float Clamp01(float f) { return f < 0 ? 0 : f > 1 ? 1 : f; }
    public static float MoveTowards(float current, float target, float maxDelta) {
      return Abs(target - current) <= maxDelta ? target : current + System.Math.Sign(target - current) * maxDelta;
    }
  }

  public struct Keyframe {
    public float time, value;
    public Keyframe(float time, float value) { this.time = time; this.value = value; }
  }

  /// <summary>A curve through its keys, straight between them and flat past the ends.</summary>
  public class AnimationCurve {
    Keyframe[] keys;
    public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

    /// <summary>
    /// This stub joins the keys with straight lines. Unity instead gives keys made with
    /// Keyframe(time, value) flat tangents, so its curve eases smoothly between them.
    /// </summary>
    public float Evaluate(float time) {
      if (time <= keys[0].time) return keys[0].value;
      for (int i = 1; i < keys.Length; i++) {
        if (time <= keys[i].time) {
          Keyframe a = keys[i - 1], b = keys[i];
          return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
        }
      }
      return keys[keys.Length - 1].value;
    }
  }

  public static class Random {
    static System.Random generator = new System.Random();
    /// <summary>The upper bound is excluded.</summary>
    public static int Range(int min, int max) { return generator.Next(min, max); }
  }
}
