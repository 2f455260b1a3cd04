/*
 * Keeps a selector's child renderers, rotating parts, projectors and particle system in step with
 * five public settings, in edit mode as well as play. Update compares the settings with hidden
 * saved copies and calls ApplySettings only on a difference; ApplySettings pushes everything out
 * and then saves the copies, so edits from the Inspector or from other scripts each take effect
 * once.
 */
using System;
using UnityEngine;

[Serializable, ExecuteInEditMode]
public class SelectorHelper : MonoBehaviour
{
  public float Scale;
  public bool Rotate;
  public float DegreesPerSecond;
  public Texture2D Texture;
  public Color Color;

  [SerializeField, HideInInspector] private float _origScale;
  [SerializeField, HideInInspector] private bool _origRotate;
  [SerializeField, HideInInspector] private float _origDegreesPerSecond;
  [SerializeField, HideInInspector] private Texture2D _origTexture;
  [SerializeField, HideInInspector] private Color _origColor;


  public void Reset()
  {
    Scale = 1.0f;
    Rotate = true;
    DegreesPerSecond = 15.0f;
  }

  public void Start()
  {
    ApplySettings();
  }

  public void Update()
  {
    if (SettingsHaveChanged())
      ApplySettings();
  }

  public void ApplySettings()
  {
    // Set the color and the texture... in the editor at least.
    Renderer[] rends = gameObject.GetComponentsInChildren<Renderer>();
    foreach (Renderer r in rends)
    {
      // sharedMaterial is edited, so any other object using the same material takes the new color
      // and texture too.
      r.sharedMaterial.SetColor("_Color", Color);
      r.sharedMaterial.SetTexture("_MainTex", Texture);
    }

    // Set the scale.
    Transform quad = this.transform.FindChild("Quad");
    if (quad != null)
    {
      quad.localScale = new Vector3(Scale, Scale, Scale);
    }

    Transform quad2 = this.transform.FindChild("Quad2");
    if (quad2 != null)
    {
      Vector3 v = Vector3.one;

      SelectorBase sb = quad2.GetComponent<SelectorBase>();
      if (sb != null)
        v = sb.BaseScale;

      // Quad2 keeps its SelectorBase proportions: Scale 1.5 with BaseScale (1, 1, 2) gives (1.5,
      // 1.5, 3).
      quad2.localScale = new Vector3(Scale * v.x, Scale * v.y, Scale * v.z);
    }

    // Hand the rotation on to the parts that turn.
    SelectorBase[] bases = gameObject.GetComponentsInChildren<SelectorBase>();
    foreach (SelectorBase b in bases)
    {
      b.Rotate = Rotate;
      b.RotateDegreesPerSecond = DegreesPerSecond;
    }

    // Set the same properties on the projector.
    Projector[] projs = gameObject.GetComponentsInChildren<Projector>();
    foreach (Projector proj in projs)
    {
      proj.material.SetColor("_Color", Color);
      proj.material.SetTexture("_ShadowTex", Texture);
      // Projector size follows Scale directly, and the particle start size below is three times
      // it, so Scale 1.5 gives 4.5.
      proj.orthographicSize = Scale;
    }

    // Update the particle system.
    Transform particles = this.transform.FindChild("Particle System");
    if (particles != null)
    {
      particles.renderer.sharedMaterial.SetColor("_TintColor", Color);

      ParticleSystem ps = particles.GetComponent<ParticleSystem>();
      ps.startSize = 3 * Scale;
    }

    // Save the settings we just set.
    SaveOriginalSettings();
  }

  private bool SettingsHaveChanged()
  {
    // Floats count as changed only beyond 0.001, so tiny rounding differences do not trigger a
    // reapply every frame.
    return Math.Abs(_origScale - Scale) > 0.001f
      || _origRotate != Rotate
      || Math.Abs(_origDegreesPerSecond - DegreesPerSecond) > 0.001f
      || _origTexture != Texture
      || _origColor != Color;
  }

  private void SaveOriginalSettings()
  {
    _origScale = Scale;
    _origRotate = Rotate;
    _origDegreesPerSecond = DegreesPerSecond;
    _origTexture = Texture;
    _origColor = Color;
  }

}
