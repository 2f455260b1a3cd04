/*
 * Tests of the day-night cycle built by Cycle. Because it starts at midnight with a 24-second day,
 * each simulated second is one hour. The tests check the hour, the sun and moon on a circle of
 * radius 100, the day flag, and how an enabled transition blends into RenderSettings, the sun and
 * the skybox. They also check how lights, sun size and sun glow follow the time.
 */
using System.Linq;
using Crosstales.Games.OustSanta;
using UnityEngine;
using Xunit;

public class DayNightTests
{
  /// <summary>A cycle at midnight, an hour a second, with a sun and a moon as its children.</summary>
  static DNC_DayNight Cycle(params TimeOfDayTransition[] transitions)
  {
    Session.Start();
    DNC_DayNight cycle = new GameObject("DayNight").AddComponent<DNC_DayNight>();
    (cycle.hour, cycle.dayLengthInSeconds, cycle.transitions) = (0, 24, transitions);
    cycle.sun = Session.Make("Sun", Vector3.zero, cycle.transform).transform;
    cycle.moon = Session.Make("Moon", Vector3.zero, cycle.transform).transform;
    cycle.sun.gameObject.AddComponent<Light>();
    cycle.sun.gameObject.AddComponent<Renderer>();
    cycle.moon.gameObject.AddComponent<Renderer>();
    return cycle;
  }

  [Fact]
  public void HourAdvancesAndMovesTheSunAndTheMoon()
  {
    DNC_DayNight cycle = Cycle();
    // Each 6-hour step is a quarter turn: the sun is at +x at 6, straight up at 12, at -x at 18
    // and straight down at midnight. The moon stays opposite, and only noon counts as day among
    // these points.
    foreach (var (hour, sun, day) in new[] { (6f, Vector3.right, false), (12f, Vector3.up, true), (18f, -Vector3.right, false), (0f, -Vector3.up, false) })
    {
      Session.Run(6, 0.5f);
      Assert.Equal(hour, cycle.hour, 3);
      Session.Near(sun * 100, cycle.sun.position);
      Session.Near(sun * -100, cycle.moon.position);
      Assert.Equal(day, cycle.isDay);
    }
    Session.Run(1);
    Assert.False(cycle.isDay);
    Session.Run(6);
    Assert.True(cycle.isDay);
  }

  [Fact]
  public void EnabledTransitionSlidesFromTheStateInForceAndIsApplied()
  {
    Color orange = new Color(1, 0.5f, 0), grey = new Color(0.5f, 0.5f, 0.5f);
    TimeOfDayTransition dawn = new TimeOfDayTransition { enabled = true, startHour = 2, durationInHours = 2, ambientLight = Color.white, fogColor = grey,
      fogDensity = 0.04f, sunColor = orange, sunIntensity = 1, skyboxBlendValue = 1, skyboxTintColor = grey, sunTintColor = orange, moonTintColor = grey };
    // This transition is disabled, so its fogDensity of 1 must never appear, even though hours 5
    // to 7 pass.
    TimeOfDayTransition off = new TimeOfDayTransition { enabled = false, startHour = 5, durationInHours = 2, fogDensity = 1 };
    DNC_DayNight cycle = Cycle(dawn, off);
    // Dawn blends from this density. At hour 3, halfway through its 2 hours, the density is (0.02
    // + 0.04) / 2 = 0.03.
    cycle.currentState.fogDensity = 0.02f;
    Session.Run(3, 0.5f);
    // The halfway values imply a starting colour of (0, 0, 0, 0). Orange (1, 0.5, 0, 1) gives
    // (0.5, 0.25, 0, 0.5), and grey gives (0.25, 0.25, 0.25, 0.5).
    Color half = new Color(0.5f, 0.25f, 0, 0.5f), quarter = new Color(0.25f, 0.25f, 0.25f, 0.5f);
    Assert.Equal((new Color(0.5f, 0.5f, 0.5f, 0.5f), quarter, 0.03f), (RenderSettings.ambientLight, RenderSettings.fogColor, RenderSettings.fogDensity));
    Light sun = cycle.sun.GetComponent<Light>();
    Assert.Equal((half, 0.5f), (sun.color, sun.intensity));
    Assert.Equal((0.5f, quarter), (RenderSettings.skybox.GetFloat("_Blend"), RenderSettings.skybox.GetColor("_Tint")));
    Assert.Equal((half, quarter), (cycle.sun.renderer.material.GetColor("_Color"), cycle.moon.renderer.material.GetColor("_Color")));
    Session.Run(5, 0.5f);
    Assert.Equal((Color.white, 0.04f), (RenderSettings.ambientLight, RenderSettings.fogDensity));
  }

  [Fact]
  public void LightsAreOnAtNightAndOffByDay()
  {
    DNC_DayNight cycle = Cycle();
    LightController lights = new GameObject().AddComponent<LightController>();
    lights.DayNight = cycle;
    lights.Houses = Enumerable.Range(0, 2).Select(i => Session.Make("House", Vector3.zero)).ToArray();
    foreach (GameObject house in lights.Houses)
    {
      Session.Make("Window", Vector3.zero, house.transform);
      Session.Make("Lamp", Vector3.zero, house.transform);
    }
    lights.StreetLights = Enumerable.Range(0, 2).Select(i => new GameObject().AddComponent<Light>()).ToArray();
    // Seen reduces every child's active flag and every street light's enabled flag to their
    // distinct values, so a single word means they all agree.
    string Seen() => string.Join(" ", lights.Houses.SelectMany(h => h.transform.Cast<Transform>()).Select(t => t.gameObject.activeSelf)
      .Concat(lights.StreetLights.Select(l => l.enabled)).Distinct());
    Session.Run(1);
    Assert.Equal("True", Seen());
    Session.Run(11);
    Assert.Equal("False", Seen());
    Session.Run(8);
    Assert.Equal("True", Seen());
  }

  [Fact]
  public void SunIsLargerAndGlowsNearTheHorizon()
  {
    DNC_DayNight cycle = Cycle();
    cycle.sun.gameObject.AddComponent<DNC_MeshSize>();
    cycle.sun.gameObject.AddComponent<DNC_SunriseGlow>();
    (float, float) Sun() => ((float)System.Math.Round(cycle.sun.localScale.x, 2), (float)System.Math.Round(cycle.sun.renderer.material.GetColor("_TintColor").a, 4));
    // Hour 6.5 puts the sun 7.5 degrees above the horizon, 82.5 from straight up. That gives scale
    // 10 + 37.5 / 45 × 10 = 18.33 and glow 0.25 × (1 - 7.5 / 30) = 0.1875. At noon the sun is
    // straight up, giving scale 10 and no glow.
    Session.Run(6.5f, 0.5f);
    Assert.Equal((18.33f, 0.1875f), Sun());
    Session.Run(5.5f, 0.5f);
    Assert.Equal((10f, 0f), Sun());
  }
}
