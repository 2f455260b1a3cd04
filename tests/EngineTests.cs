/*
 * Tests of small components on their own: the selector base's spin, the sun size and glow curves
 * against angle, the sky camera's temporary render settings, and the local prefixes StringTest
 * fills. Each test builds a bare object and reads the result after Host.Step frames.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class EngineTests
{
  [Fact]
  public void SelectorBaseTurnsAboutUpOrForwardOnlyWhenRotateIsOn()
  {
    Session.Start();
    SelectorBase marker = new GameObject().AddComponent<SelectorBase>();
    SelectorBase projector = new GameObject().AddComponent<SelectorBase>();
    projector.IsProjector = true;
    SelectorBase still = new GameObject().AddComponent<SelectorBase>();
    Assert.True(still.Rotate);
    still.Rotate = false;
    Session.Run(2);
    // Two seconds give a 30-degree turn. A marker turns about up, so forward becomes (sin 30, 0,
    // cos 30). A projector turns about forward, so right becomes (cos 30, sin 30, 0).
    Session.Near(new Vector3(0.5f, 0, 0.8660254f), marker.transform.rotation * Vector3.forward);
    Session.Near(new Vector3(0.8660254f, 0.5f, 0), projector.transform.rotation * Vector3.right);
    Session.Near(Vector3.forward, still.transform.rotation * Vector3.forward);
  }

  [Fact]
  public void MeshSizeFollowsTheAngleFromStraightUp()
  {
    Session.Start();
    DNC_MeshSize mesh = new GameObject().AddComponent<DNC_MeshSize>();
    float SizeAt(float degrees)
    {
      // The angle is measured from straight up, about the z axis, at distance 50.
      mesh.transform.position = Quaternion.AngleAxis(degrees, Vector3.forward) * Vector3.up * 50;
      Host.Step(0.1f);
      return mesh.transform.localScale.x;
    }
    // Scale stays 10 up to 45 degrees, then grows 10 per 45 degrees, so 67.5 gives 15. At 120 it
    // is 20 rather than the linear 26.67, so it is capped.
    Assert.Equal(new[] { 10f, 10f, 15f, 20f }, new[] { 30f, 45f, 67.5f, 120f }.Select(d => (float)Math.Round(SizeAt(d), 3)));
  }

  [Fact]
  public void SunriseGlowFadesAboveTheHorizonAndFacesItsParent()
  {
    Session.Start();
    GameObject sky = Session.Make("Sky", Vector3.zero);
    GameObject sun = Session.Make("Sun", Vector3.zero, sky.transform);
    sun.AddComponent<Renderer>();
    sun.AddComponent<DNC_SunriseGlow>();
    float AlphaAt(float elevation)
    {
      sun.transform.position = Quaternion.AngleAxis(elevation, Vector3.forward) * Vector3.right * 50;
      Host.Step(0.1f);
      return sun.GetComponent<Renderer>().material.GetColor("_TintColor").a;
    }
    // Alpha is 0.25 at or below the horizon and falls linearly to 0 at 30 degrees of elevation: 15
    // gives 0.25 × 0.5 = 0.125.
    Assert.Equal(new[] { 0.25f, 0.25f, 0.125f, 0f, 0f }, new[] { -10f, 0f, 15f, 30f, 60f }.Select(e => (float)Math.Round(AlphaAt(e), 4)));
    // The sun's up axis points toward its parent at the origin.
    Session.Near((sky.transform.position - sun.transform.position).normalized, sun.transform.rotation * Vector3.up);
  }

  [Fact]
  public void SkyCameraRendersWithoutFogInWhiteLightThenRestores()
  {
    Session.Start();
    GameObject sky = new GameObject();
    sky.AddComponent<Camera>();
    sky.AddComponent<DNC_SkyCamera>();
    RenderSettings.fog = true;
    RenderSettings.ambientLight = new Color(0.2f, 0.3f, 0.4f);
    string during = null;
    // The handler runs while the camera renders, between the component's change and its restore.
    Action<Camera> look = camera => during = RenderSettings.fog + " " + RenderSettings.ambientLight;
    Host.Rendering += look;
    Host.Step(0.1f);
    Host.Rendering -= look;
    Assert.Equal("False " + Color.white, during);
    Assert.True(RenderSettings.fog);
    Assert.Equal(new Color(0.2f, 0.3f, 0.4f), RenderSettings.ambientLight);
  }

  [Fact]
  public void StringTestFillsTheLocalPrefixesWhenAdded()
  {
    Session.Start();
    // The order matters: file first, then each host with plain and secure schemes, ending in a
    // path or a port.
    Assert.Equal(new[] { "file://", "http://localhost/", "https://localhost/", "http://localhost:", "https://localhost:",
      "http://127.0.0.1/", "https://127.0.0.1/", "http://127.0.0.1:", "https://127.0.0.1:" },
      new GameObject().AddComponent<StringTest>().PermittedLocalHosts.Select(h => (string)h));
  }
}
