// Stand-in for Unity's objects, components and scripts (UnityEngine): a plain scene of game objects that Host's
// frame loop runs. Not an engine: no serialization, no editor, positions are world positions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
  public class Object
  {
    public string name;

    /// <summary>Makes a running copy of a game object: its transform and its components with their fields.</summary>
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
      GameObject source = (GameObject)original;
      GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
      copy.transform.position = position;
      copy.transform.rotation = rotation;
      copy.transform.localScale = source.transform.localScale;
      // Only this object's own components are copied, not its child objects, unlike Unity, which
      // clones the whole hierarchy.
      foreach (Component c in source.components.Skip(1))
      {
        Component k = (Component)c.MemberwiseClone();
        k.gameObject = copy;
        copy.components.Add(k);
      }
      foreach (Component k in copy.components.ToArray())
        k.Send("Awake");
      return copy;
    }

    public static void Destroy(Object obj)
    {
      if (obj is Component c)
      {
        c.gameObject.components.Remove(c);
        return;
      }
      GameObject go = (GameObject)obj;
      // The object is removed at once in this stub, unlike Unity, which destroys it only after the
      // current Update loop.
      go.live = false;
      Host.scene.Remove(go);
      foreach (Transform child in go.transform.children.ToArray())
        Destroy(child.gameObject);
    }

    public static Object[] FindObjectsOfType(Type type) =>
      Host.scene.Where(go => go.activeInHierarchy).SelectMany(go => go.components).Where(type.IsInstanceOfType).ToArray();
  }

  public sealed class GameObject : Object
  {
    internal readonly List<Component> components = new List<Component>();
    internal bool live = true;

    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
    public Transform transform => (Transform)components[0];

    public GameObject(string name = "GameObject")
    {
      this.name = name;
      components.Add(new Transform { gameObject = this });
      Host.scene.Add(this);
    }

    /// <summary>Sends Reset, as the editor does when a script is added, then Awake.</summary>
    public T AddComponent<T>() where T : Component, new()
    {
      T c = new T { gameObject = this };
      components.Add(c);
      c.Send("Reset");
      c.Send("Awake");
      return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// Inactive children are searched too in this stub, unlike Unity, whose overload without
    /// includeInactive skips them.
    /// </summary>
    public T[] GetComponentsInChildren<T>() =>
      components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();

    /// <summary>
    /// Only the flag changes here: no OnEnable or OnDisable is sent, unlike Unity.
    /// </summary>
    public void SetActive(bool value) { activeSelf = value; }

    public void SetActiveRecursively(bool state)
    {
      SetActive(state);
      foreach (Transform child in transform.children)
        child.gameObject.SetActiveRecursively(state);
    }

    /// <summary>
    /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
    /// </summary>
    public static GameObject[] FindGameObjectsWithTag(string tag) =>
      Host.scene.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();

    internal void SendToScripts(string message, object arg)
    {
      foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
        b.Send(message, arg);
    }
  }

  public class Component : Object
  {
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public Renderer renderer => GetComponent<Renderer>();
    public Collider collider => GetComponent<Collider>();
    public Rigidbody rigidbody => GetComponent<Rigidbody>();

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    /// <summary>Calls the script's own method of that name, if it has one, as Unity's messages do; a throw is logged.</summary>
    internal void Send(string message, params object[] args)
    {
      MethodInfo m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
      try
      {
        m?.Invoke(this, m.GetParameters().Length == 0 ? null : args);
      }
      catch (TargetInvocationException e)
      {
        Debug.LogError(e.InnerException);
      }
    }
  }

  public class Behaviour : Component
  {
    public bool enabled = true;
  }

  public class MonoBehaviour : Behaviour
  {
    internal bool started;

    /// <summary>Runs the routine up to its first yield now, the rest in the following frames.</summary>
    public Coroutine StartCoroutine(IEnumerator routine)
    {
      Coroutine c = new Coroutine();
      c.stack.Push(routine);
      if (c.Step())
        Host.coroutines.Add((this, c));
      return c;
    }
  }

  public sealed class Coroutine
  {
    internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
    private float wait;

    /// <summary>Goes on to the next yield; false once the routine has ended.</summary>
    internal bool Step()
    {
      if ((wait -= Time.deltaTime) > 0)
        return true;
      while (stack.Count > 0)
      {
        IEnumerator e = stack.Peek();
        if (!e.MoveNext())
          stack.Pop();
        else if (e.Current is IEnumerator nested)
          stack.Push(nested);
        else
        {
          wait = (e.Current as WaitForSeconds)?.seconds ?? 0;
          return true;
        }
      }
      return false;
    }
  }

  public sealed class WaitForSeconds
  {
    internal readonly float seconds;

    public WaitForSeconds(float seconds) { this.seconds = seconds; }
  }

  public sealed class Transform : Component, IEnumerable
  {
    internal readonly List<Transform> children = new List<Transform>();
    private Transform parentTransform;

    public Vector3 position;
    public Vector3 localScale = Vector3.one;
    public Quaternion rotation = Quaternion.identity;
    public Vector3 forward => rotation * Vector3.forward;

    public Transform parent
    {
      get => parentTransform;
      set
      {
        parentTransform?.children.Remove(this);
        parentTransform = value;
        value?.children.Add(this);
      }
    }

    public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

    public Transform FindChild(string name) => children.FirstOrDefault(c => c.gameObject.name == name);

    /// <summary>Faces the target; up is taken as the world's up.</summary>
    public void LookAt(Transform target, Vector3 worldUp) => LookAt(target.position);

    public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }

    public void Rotate(Vector3 eulers) { rotation = rotation * Quaternion.Euler(eulers); }

    public void Rotate(Vector3 axis, float angle) { rotation = rotation * Quaternion.AngleAxis(angle, axis); }
  }
}
