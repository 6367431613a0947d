// Stand-in for the Unity engine: objects, components and the player loop, with only what the game,
// its example host and its tests use. Positions are world positions; a parent does not move its children.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
  public class Object {
    public string name;
    internal bool destroyed;

    // As in Unity, a destroyed object compares equal to null.
    public static bool operator ==(Object a, Object b) {
      bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
      return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
    }
    public static bool operator !=(Object a, Object b) { return !(a == b); }
    public override bool Equals(object o) { return ReferenceEquals(this, o); }
    public override int GetHashCode() { return base.GetHashCode(); }

    public static Object Instantiate(Object original) {
      var map = new Dictionary<Object, Object>();
      GameObject root = original is Component c ? c.gameObject : (GameObject)original;
      root.CloneTree(map, null);
      foreach (var item in map.Values) {
        if (item is Component comp) comp.RemapFields(map);
      }
      return map[original];
    }

    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
      Object copy = Instantiate(original);
      Transform t = copy is Component c ? c.transform : ((GameObject)copy).transform;
      t.position = position;
      t.rotation = rotation;
      return copy;
    }

    public static void Destroy(Object obj) {
      // Destroying a component here destroys its whole game object, children included, at the end
      // of the frame; Unity's Destroy on a component removes only that component.
      Engine.pendingDestroy.Add(obj is Component c ? c.gameObject : (GameObject)obj);
    }

    public static void DontDestroyOnLoad(Object target) {
      (target is Component c ? c.gameObject : (GameObject)target).keepOnLoad = true;
    }
  }

  public class GameObject : Object {
    public string tag = "Untagged";
    internal List<Component> components = new List<Component>();
    internal bool keepOnLoad;
    public Transform transform;
    public bool activeSelf { get; private set; } = true;

    public GameObject(string name) {
      this.name = name;
      transform = AddComponent<Transform>();
      Engine.objects.Add(this);
    }

    public bool activeInHierarchy {
      get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
    }

    /// <summary>
    /// This only sets the flag; Unity also calls OnDisable or OnEnable on the object's behaviours,
    /// which this stub never does.
    /// </summary>
    public void SetActive(bool value) { activeSelf = value; }
    public bool CompareTag(string value) { return tag == value; }

    public T AddComponent<T>() where T : Component, new() {
      T c = new T();
      c.gameObject = this;
      components.Add(c);
      return c;
    }

    public T GetComponent<T>() where T : class {
      foreach (Component c in components) {
        if (c is T t) return t;
      }
      return null;
    }

    public T GetComponentInChildren<T>() where T : class {
      T own = GetComponent<T>();
      if (own != null) return own;
      foreach (Transform child in transform.children) {
        T found = child.gameObject.GetComponentInChildren<T>();
        if (found != null) return found;
      }
      return null;
    }

    internal GameObject CloneTree(Dictionary<Object, Object> map, Transform parent) {
      var copy = (GameObject)MemberwiseClone();
      map[this] = copy;
      copy.keepOnLoad = false;
      copy.components = new List<Component>();
      foreach (Component c in components) {
        Component cc = c.Clone();
        cc.gameObject = copy;
        copy.components.Add(cc);
        map[c] = cc;
      }
      copy.transform = copy.GetComponent<Transform>();
      copy.transform.children = new List<Transform>();
      copy.transform.parent = parent;
      Engine.objects.Add(copy);
      foreach (Transform child in transform.children) child.gameObject.CloneTree(map, copy.transform);
      return copy;
    }
  }

  public class Component : Object {
    public GameObject gameObject;
    public Transform transform { get { return gameObject.transform; } }
    public Renderer renderer { get { return GetComponent<Renderer>(); } }
    public Collider collider { get { return GetComponent<Collider>(); } }
    public string tag { get { return gameObject.tag; } }

    public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
    public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
    public bool CompareTag(string value) { return gameObject.CompareTag(value); }

    internal virtual Component Clone() { return (Component)MemberwiseClone(); }

    // Fields that point inside the copied hierarchy are pointed at the copies.
    internal void RemapFields(Dictionary<Object, Object> map) {
      for (Type t = GetType(); t != typeof(Component); t = t.BaseType) {
        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
          if (f.GetValue(this) is Object value && map.TryGetValue(value, out Object copy)) f.SetValue(this, copy);
        }
      }
    }
  }

  public class Transform : Component {
    public Vector3 position;
    public Vector3 localScale = new Vector3(1, 1, 1);
    public Quaternion rotation = Quaternion.identity;
    internal List<Transform> children = new List<Transform>();
    Transform parentTransform;

    public Transform parent {
      get { return parentTransform; }
      set {
        parentTransform?.children.Remove(this);
        parentTransform = value;
        value?.children.Add(this);
      }
    }
  }

  public class Behaviour : Component {
    internal bool started;
    internal override Component Clone() {
      var copy = (Behaviour)base.Clone();
      copy.started = false;
      return copy;
    }
  }

  public class MonoBehaviour : Behaviour {
    public void StartCoroutine(IEnumerator routine) {
      var co = new Engine.Coroutine { owner = this, routine = routine };
      if (co.Step()) Engine.coroutines.Add(co);
    }
  }

  public class WaitForSeconds {
    internal float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
  }

  /// <summary>
  /// The player loop. The host calls Frame once a frame and builds the scene that sceneBuilder is
  /// asked for.
  /// </summary>
  public static class Engine {
    internal static List<GameObject> objects = new List<GameObject>();
    internal static List<GameObject> pendingDestroy = new List<GameObject>();
    internal static List<Coroutine> coroutines = new List<Coroutine>();
    internal static string pendingLevel;
    public static Action<string> sceneBuilder;
    public static bool quitRequested;

    internal class Coroutine {
      public MonoBehaviour owner;
      public IEnumerator routine;
      float wait;

      // Runs the routine to its next yield; false once it has ended.
      public bool Step() {
        if (!Send(owner, () => routine.MoveNext())) return false;
        wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
        return true;
      }

      public bool Tick() {
        if (owner.destroyed) return false;
        // A coroutine whose object is inactive is only paused here and resumes once the object is
        // active again; Unity stops the coroutines of a deactivated object.
        if (!owner.gameObject.activeInHierarchy) return true;
        if (wait > 0) {
          wait -= Time.deltaTime;
          if (wait > 0) return true;
        }
        return Step();
      }
    }

    /// <summary>The live scene objects: active in the hierarchy and not destroyed.</summary>
    public static List<GameObject> ActiveObjects() {
      return objects.FindAll(go => go.activeInHierarchy);
    }

    public static void Frame(float deltaTime) {
      Time.deltaTime = deltaTime;
      var fresh = new List<Behaviour>();
      foreach (GameObject go in ActiveObjects()) {
        foreach (Component c in go.components) {
          if (c is Behaviour b && !b.started) fresh.Add(b);
        }
      }
      // Awake waits for the next Frame call and then runs just before Start in that same frame,
      // while Unity calls Awake as soon as an active object's component is added or instantiated.
      foreach (Behaviour b in fresh) { b.started = true; Message(b, "Awake"); }
      foreach (Behaviour b in fresh) Message(b, "Start");
      foreach (GameObject go in ActiveObjects()) {
        foreach (Component c in go.components.ToArray()) {
          if (c is Behaviour b && b.started && go.activeInHierarchy) Message(b, "Update");
        }
      }
      coroutines = coroutines.FindAll(co => co.Tick());
      // Only the first frame of a touch raises OnMouseDown here; this stub sends no OnMouseUp,
      // OnMouseDrag or OnMouseEnter, which Unity sends.
      if (Input.touchCount > 0 && Input.previousTouchCount == 0 && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit)) {
        foreach (Component c in hit.collider.gameObject.components.ToArray()) {
          if (c is MonoBehaviour b) Message(b, "OnMouseDown");
        }
      }
      foreach (GameObject go in pendingDestroy.ToArray()) DestroyTree(go);
      pendingDestroy.Clear();
      Input.EndFrame();
      if (pendingLevel != null) {
        string level = pendingLevel;
        pendingLevel = null;
        foreach (GameObject go in objects.ToArray()) {
          if (go.transform.parent == null && !go.keepOnLoad) DestroyTree(go);
        }
        sceneBuilder(level);
      }
    }

    /// <summary>Destroys every object, kept ones too, and clears the loop: a new start.</summary>
    public static void Reset() {
      foreach (GameObject go in objects.ToArray()) DestroyTree(go);
      coroutines.Clear();
      pendingDestroy.Clear();
      pendingLevel = null;
      quitRequested = false;
      Input.SetTouches();
      Input.EndFrame();
    }

    static void DestroyTree(GameObject go) {
      foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
      go.transform.parent = null;
      go.destroyed = true;
      foreach (Component c in go.components) c.destroyed = true;
      objects.Remove(go);
    }

    static void Message(Behaviour b, string method) {
      MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
      if (m != null) Send(b, () => m.Invoke(b, null));
    }

    // As in Unity, an exception in a script is logged and the loop goes on. False after an exception
    // or when the call answers false (a coroutine that has ended).
    static bool Send(Behaviour b, Func<object> call) {
      try {
        return !(call() is bool result) || result;
      } catch (Exception e) {
        Debug.Log("exception in " + b.GetType().Name + ": " + (e.InnerException ?? e).Message);
        return false;
      }
    }
  }
}
