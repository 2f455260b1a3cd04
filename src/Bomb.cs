using UnityEngine;

/// <summary>
/// A projectile that flies on a lob from where it was spawned and lands exactly on targetPosition.
/// </summary>
public class Bomb : MonoBehaviour
{
  /// <summary>
  /// Where the bomb lands; set by the launcher right after spawning it.
  /// </summary>
  public Vector3 targetPosition;
  /// <summary>
  /// Speed over the straight line, in units per second.
  /// </summary>
  public float speed = 30.0f;
  /// <summary>
  /// Height of the arc over the middle of the line, as a part of its length.
  /// </summary>
  public float arc = 0.25f;

  private Vector3 _start;
  private float _flown;


  void Start()
  {
    _start = transform.position;
  }

  void Update()
  {
    float length = Vector3.Distance(_start, targetPosition);
    _flown = Mathf.Min(_flown + speed * Time.deltaTime, length);

    // t runs from 0 at the start to 1 on the target; the parabola 4t(1-t) lifts the middle of the line.
    float t = length > 0.0f ? _flown / length : 1.0f;
    transform.position = Vector3.Lerp(_start, targetPosition, t) + Vector3.up * (arc * length * 4.0f * t * (1.0f - t));
  }
}
