using UnityEngine;

/// <summary>
/// Implements a sunrise glow around the point in space where the sun rises in the day-night cycle.  The glow will disappear after 
/// the sun has risen a certain number of degrees above the horizon.
/// </summary>
[AddComponentMenu("Day-Night Cycle/SunriseGlow")]
public class DNC_SunriseGlow : MonoBehaviour
{
  /// <summary>
  /// The number of degrees above the horizon to allow a sunset.
  /// </summary>
  public float degreeAboveHorizon = 30.0f;

  /// <summary>
  /// Update this use this glow object each frame.
  /// </summary>
  void Update()
  {
    // Since the sun position is in local space, the angle to the horizon can be computed easily.
    Vector3 pos = transform.position;

    // Elevation in degrees: 90 straight up, 0 on the horizon, negative below. InverseLerp then
    // gives t = 1 at or below the horizon and 0 at degreeAboveHorizon, so alpha t/4 peaks at 0.25.
    float angle = 90.0f - Vector3.Angle(pos, Vector3.up);

    // Make the sun face the camera at all times.
    transform.LookAt(transform.parent, Vector3.up);
    transform.Rotate(new Vector3(90.0f, 0.0f, 0.0f));

    // What fraction of the day-night cycle are we through?  That's how bright the glow should be.
    float t = Mathf.InverseLerp(degreeAboveHorizon, 0.0f, angle);

    // Set the dim 50% grey.
    renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, t / 4.0f));
  }
}
