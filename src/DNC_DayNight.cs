using UnityEngine;

/// <summary>
/// Drives the day-night cycle: advances the hour, moves the sun and the moon around this object and slides the
/// environment through the enabled time of day transitions.
/// </summary>
[AddComponentMenu("Day-Night Cycle/DayNight")]
public class DNC_DayNight : MonoBehaviour
{
  /// <summary>
  /// The length of a whole day in real seconds.
  /// </summary>
  public float dayLengthInSeconds = 120.0f;
  /// <summary>
  /// The current hour, from 0 to 24.
  /// </summary>
  public float hour = 8.0f;
  /// <summary>
  /// The radius of the circle the sun and the moon travel on.
  /// </summary>
  public float radius = 100.0f;
  /// <summary>
  /// The sun: a directional light with a renderer for its corona.
  /// </summary>
  public Transform sun;
  /// <summary>
  /// The moon, always opposite the sun.
  /// </summary>
  public Transform moon;
  /// <summary>
  /// The transitions through the day.
  /// </summary>
  public TimeOfDayTransition[] transitions = new TimeOfDayTransition[0];
  /// <summary>
  /// The state of the world now, readable by other scripts.
  /// </summary>
  public EnvironmentState currentState = new EnvironmentState();
  /// <summary>
  /// Is the sun above the horizon?
  /// </summary>
  public bool isDay;

  /// <summary>
  /// The transition under way, and the state in force when it began.
  /// </summary>
  private TimeOfDayTransition _transition;
  private EnvironmentState _startState;


  void Update()
  {
    hour = Mathf.Repeat(hour + Time.deltaTime * 24.0f / dayLengthInSeconds, 24.0f);

    // Below the horizon at 0, rising at 6, overhead at 12, setting at 18.
    float angle = (hour - 6.0f) / 24.0f * 2.0f * Mathf.PI;
    Vector3 offset = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0.0f) * radius;
    sun.position = transform.position + offset;
    moon.position = transform.position - offset;
    isDay = offset.y > 0.0f;

    TimeOfDayTransition running = null;
    foreach (TimeOfDayTransition t in transitions)
    {
      if (t.enabled && Mathf.Repeat(hour - t.startHour, 24.0f) < t.durationInHours)
        running = t;
    }

    // A transition that ended between two frames still reaches its own values.
    if (_transition != null && _transition != running)
      currentState = Slide(_startState, _transition, 1.0f);
    if (running != null && running != _transition)
      _startState = currentState;
    _transition = running;
    if (running != null)
      currentState = Slide(_startState, running, Mathf.Repeat(hour - running.startHour, 24.0f) / running.durationInHours);

    Apply(currentState);
  }

  /// <summary>
  /// The state the fraction t of the way from the starting state to the transition's values.
  /// </summary>
  private static EnvironmentState Slide(EnvironmentState from, TimeOfDayTransition to, float t)
  {
    EnvironmentState s = new EnvironmentState();
    s.skyboxBlendValue = Mathf.Lerp(from.skyboxBlendValue, to.skyboxBlendValue, t);
    s.skyboxTintColor = Color.Lerp(from.skyboxTintColor, to.skyboxTintColor, t);
    s.fogColor = Color.Lerp(from.fogColor, to.fogColor, t);
    s.fogDensity = Mathf.Lerp(from.fogDensity, to.fogDensity, t);
    s.sunIntensity = Mathf.Lerp(from.sunIntensity, to.sunIntensity, t);
    s.sunColor = Color.Lerp(from.sunColor, to.sunColor, t);
    s.sunTintColor = Color.Lerp(from.sunTintColor, to.sunTintColor, t);
    s.ambientLight = Color.Lerp(from.ambientLight, to.ambientLight, t);
    s.moonTintColor = Color.Lerp(from.moonTintColor, to.moonTintColor, t);
    s.auxColor1 = Color.Lerp(from.auxColor1, to.auxColor1, t);
    s.auxColor2 = Color.Lerp(from.auxColor2, to.auxColor2, t);
    return s;
  }

  private void Apply(EnvironmentState s)
  {
    RenderSettings.ambientLight = s.ambientLight;
    RenderSettings.fogColor = s.fogColor;
    RenderSettings.fogDensity = s.fogDensity;

    Light light = sun.GetComponent<Light>();
    light.color = s.sunColor;
    light.intensity = s.sunIntensity;

    RenderSettings.skybox.SetFloat("_Blend", s.skyboxBlendValue);
    RenderSettings.skybox.SetColor("_Tint", s.skyboxTintColor);

    sun.renderer.material.SetColor("_Color", s.sunTintColor);
    moon.renderer.material.SetColor("_Color", s.moonTintColor);
  }
}
