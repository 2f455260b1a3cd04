/*
 * Tests of the marker helper, which pushes scale, colour, texture and rotation to the quads,
 * projector and particle system under it. They also test the Demo panel, which drives every marker
 * through GUILayout's recorded screen, sliders and buttons. Marker names the children as the
 * helper looks them up. Every change takes effect on the next Host.Step.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MarkerTests
{
  static SelectorHelper Marker(Vector3 at)
  {
    SelectorHelper marker = Session.Make("Marker", at).AddComponent<SelectorHelper>();
    Session.Make("Quad", at, marker.transform).AddComponent<Renderer>();
    GameObject quad2 = Session.Make("Quad2", at, marker.transform);
    quad2.AddComponent<Renderer>();
    // Quad2's final scale is this base times the marker scale, so 1.5 gives (3, 1.5, 1.5).
    quad2.AddComponent<SelectorBase>().BaseScale = new Vector3(2, 1, 1);
    Session.Make("Projector", at, marker.transform).AddComponent<Projector>();
    GameObject particles = Session.Make("Particle System", at, marker.transform);
    particles.AddComponent<ParticleSystem>();
    particles.AddComponent<Renderer>();
    return marker;
  }

  static Demo Panel(int textures)
  {
    Demo demo = new GameObject().AddComponent<Demo>();
    demo.Textures = Enumerable.Range(0, textures).Select(i => new Texture2D(8, 8)).ToArray();
    return demo;
  }

  [Fact]
  public void SelectorHelperAppliesItsSettingsAndReappliesOnlyOnChange()
  {
    Session.Start();
    SelectorHelper marker = Marker(Vector3.zero);
    Texture2D texture = new Texture2D(8, 8);
    (marker.Scale, marker.Color, marker.Texture) = (1.5f, new Color(1, 0, 0, 0.5f), texture);
    Host.Step(0.1f);
    Transform quad = marker.transform.FindChild("Quad"), particles = marker.transform.FindChild("Particle System");
    Assert.Equal((Vector3.one * 1.5f, new Vector3(3, 1.5f, 1.5f)), (quad.localScale, marker.transform.FindChild("Quad2").localScale));
    Assert.All(marker.gameObject.GetComponentsInChildren<Renderer>(), r => Assert.Equal((marker.Color, texture), (r.sharedMaterial.GetColor("_Color"), r.sharedMaterial.GetTexture("_MainTex"))));
    Projector projector = marker.gameObject.GetComponentsInChildren<Projector>().Single();
    // The projector's orthographic size equals the marker scale, and the texture goes to
    // _ShadowTex.
    Assert.Equal((marker.Color, texture, 1.5f), (projector.material.GetColor("_Color"), projector.material.GetTexture("_ShadowTex"), projector.orthographicSize));
    // The particle start size is three times the scale: 1.5 gives 4.5.
    Assert.Equal((marker.Color, 4.5f), (particles.renderer.sharedMaterial.GetColor("_TintColor"), particles.GetComponent<ParticleSystem>().startSize));
    // After the quad is zeroed by hand, a change of only 0.0005 is not reapplied, while a change
    // to 2 is.
    quad.localScale = Vector3.zero;
    marker.Scale += 0.0005f;
    Host.Step(0.1f);
    Assert.Equal(Vector3.zero, quad.localScale);
    marker.Scale = 2;
    Host.Step(0.1f);
    Assert.Equal(Vector3.one * 2, quad.localScale);
    SelectorBase spinner = marker.transform.FindChild("Quad2").GetComponent<SelectorBase>();
    (marker.Rotate, marker.DegreesPerSecond) = (false, 90);
    Host.Step(0.1f);
    Assert.Equal((false, 90f), (spinner.Rotate, spinner.RotateDegreesPerSecond));
  }

  [Fact]
  public void DemoPanelChangesEveryMarkerAtOnce()
  {
    Session.Start();
    Demo demo = Panel(3);
    SelectorHelper[] markers = { Marker(Vector3.zero), Marker(Vector3.one) };
    Host.Step(0.1f);
    // The screen shows scale 1.00, slider 0 with a range of 0.5 to 2, and the colour as bytes.
    Assert.Contains("Scale: 1.00\nslider 0: 1.00 (0.5 to 2)\nColor: (0,128,255,128)", GUILayout.Screen);
    GUILayout.Slide(0, 1.5f);
    Host.Step(0.1f);
    // Slider 5 picks the texture index, so 2 selects the third texture.
    GUILayout.Slide(5, 2);
    Host.Step(0.1f);
    Assert.All(markers, m => Assert.Equal((1.5f, 1.5f, demo.Textures[2]), (m.Scale, m.transform.FindChild("Quad").localScale.x, m.Texture)));
    GUILayout.Press("Random");
    Host.Step(0.1f);
    // Random keeps the scale between 0.75 and 1.5 and the alpha at or above 64/255.
    Assert.All(markers, m => Assert.True(m.Scale >= 0.75f && m.Scale <= 1.5f && m.Color.a >= 64 / 255f));
    GUILayout.Press("Reset");
    Host.Step(0.1f);
    Assert.All(markers, m => Assert.Equal((1f, (Color)new Color32(0, 128, 255, 128), demo.Textures[0]), (m.Scale, m.Color, m.Texture)));
  }

  [Fact]
  public void MoveUnitsWalksEachWalkerAndPutsItBack()
  {
    Session.Start();
    Panel(1);
    Walker[] walkers = Enumerable.Range(0, 2).Select(i =>
    {
      GameObject unit = Session.Make("Unit", new Vector3(i, 0, 0));
      unit.tag = "Walker";
      Walker walker = unit.AddComponent<Walker>();
      walker.enabled = false;
      return walker;
    }).ToArray();
    // This object has the tag but no Walker component, and the button must cope with it.
    Session.Make("Not a walker", Vector3.zero).tag = "Walker";
    GUILayout.Press("Move Units");
    Session.Run(1);
    Assert.All(walkers, w => Assert.True(w.enabled && w.transform.position.z > 1));
    GUILayout.Press("Move Units");
    Session.Run(1);
    // The second press disables each walker and puts y and z back to 0.
    Assert.All(walkers, w => Assert.Equal((false, new Vector3(w.transform.position.x, 0, 0)), (w.enabled, w.transform.position)));
  }
}
