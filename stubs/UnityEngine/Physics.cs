// Stand-in for Unity's physics, cameras, navigation and animation (UnityEngine): box colliders, contacts,
// raycasts, a pinhole camera and agents that walk straight. Not a physics engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
  /// <summary>Its box is transform.position ± localScale / 2.</summary>
  public class Collider : Component
  {
    public bool enabled = true;
    public bool isTrigger;

    internal Vector3 min => transform.position - transform.localScale / 2;
    internal Vector3 max => transform.position + transform.localScale / 2;
  }

  public class Rigidbody : Component
  {
    public bool isKinematic;
  }

  public class Collision
  {
    public GameObject gameObject { get; }
    public Transform transform => gameObject.transform;

    internal Collision(GameObject other) { gameObject = other; }
  }

  public static class Physics
  {
    internal static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

    private static Collider[] Active() => Host.Running<Collider>().Where(c => c.enabled).ToArray();

    /// <summary>The nearest collider box that the ray meets within maxDistance; a box holding the origin is not met.</summary>
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
    {
      hitInfo = new RaycastHit { distance = maxDistance };
      Vector3 d = direction.normalized;
      foreach (Collider c in Active())
      {
        float near = 0, far = hitInfo.distance;
        for (int i = 0; i < 3; i++)
        {
          float t1 = (c.min[i] - origin[i]) / d[i], t2 = (c.max[i] - origin[i]) / d[i];
          near = Math.Max(near, Math.Min(t1, t2));
          far = Math.Min(far, Math.Max(t1, t2));
        }
        if (near > 0 && near <= far && near < hitInfo.distance)
          hitInfo = new RaycastHit { point = origin + d * near, distance = near, collider = c };
      }
      return hitInfo.collider != null;
    }

    /// <summary>Boxes that start to overlap: OnTriggerEnter to both if either is a trigger, else OnCollisionEnter to
    /// both if either has a Rigidbody that isn't kinematic.</summary>
    internal static void Contacts()
    {
      Collider[] all = Active();
      var now = new HashSet<(Collider, Collider)>();
      for (int i = 0; i < all.Length; i++)
        for (int j = i + 1; j < all.Length; j++)
        {
          Collider a = all[i], b = all[j];
          if (!Enumerable.Range(0, 3).All(k => a.min[k] <= b.max[k] && b.min[k] <= a.max[k]) || !now.Add((a, b)) || touching.Contains((a, b)))
            continue;
          if (a.isTrigger || b.isTrigger)
          {
            a.gameObject.SendToScripts("OnTriggerEnter", b);
            b.gameObject.SendToScripts("OnTriggerEnter", a);
          }
          else if (Moves(a) || Moves(b))
          {
            a.gameObject.SendToScripts("OnCollisionEnter", new Collision(b.gameObject));
            b.gameObject.SendToScripts("OnCollisionEnter", new Collision(a.gameObject));
          }
        }
      touching.Clear();
      touching.UnionWith(now);
    }

    private static bool Moves(Collider c) => c.rigidbody != null && !c.rigidbody.isKinematic;
  }

  /// <summary>A pinhole camera with a 60 degree vertical field of view over the display's rendering size.</summary>
  public class Camera : Behaviour
  {
    private const float FieldOfView = 60;

    /// <summary>The enabled camera tagged "MainCamera".</summary>
    public static Camera main => Host.Running<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

    private static float Height => (float)Math.Tan(FieldOfView * Mathf.Deg2Rad / 2);
    private static float Aspect => (float)Display.main.renderingWidth / Display.main.renderingHeight;

    public Ray ScreenPointToRay(Vector3 position)
    {
      float x = (position.x / Display.main.renderingWidth * 2 - 1) * Height * Aspect;
      float y = (position.y / Display.main.renderingHeight * 2 - 1) * Height;
      return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
    }

    public Vector3 WorldToScreenPoint(Vector3 position)
    {
      Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
      return new Vector3((v.x / v.z / Height / Aspect + 1) * Display.main.renderingWidth / 2,
        (v.y / v.z / Height + 1) * Display.main.renderingHeight / 2, v.z);
    }
  }

  /// <summary>Walks straight toward its destination at speed units per second.</summary>
  public class NavMeshAgent : Behaviour
  {
    private Vector3? destination;

    public float speed = 3.5f;

    public bool SetDestination(Vector3 target)
    {
      destination = target;
      return true;
    }

    internal void Move()
    {
      if (destination.HasValue)
        transform.position = Vector3.MoveTowards(transform.position, destination.Value, speed * Time.deltaTime);
    }
  }

  public class Animator : Behaviour
  {
    private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

    public float speed = 1;

    public void SetFloat(string name, float value) { floats[name] = value; }

    public float GetFloat(string name) => floats.GetValueOrDefault(name);
  }
}
