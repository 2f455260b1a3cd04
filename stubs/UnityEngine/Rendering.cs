// Stand-in for Unity's rendering state (UnityEngine): materials, renderers, lights and render settings hold the
// values the scripts set, for the host to read. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
  public class Material : Object
  {
    private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

    public Material() { }

    public Material(Material source) { properties = new Dictionary<string, object>(source.properties); }

    public void SetColor(string name, Color value) { properties[name] = value; }
    public void SetTexture(string name, Texture2D value) { properties[name] = value; }
    public void SetFloat(string name, float value) { properties[name] = value; }
    public Color GetColor(string name) => Get<Color>(name);
    public Texture2D GetTexture(string name) => Get<Texture2D>(name);
    public float GetFloat(string name) => Get<float>(name);

    private T Get<T>(string name) => properties.TryGetValue(name, out object v) ? (T)v : default;
  }

  public class Texture2D : Object
  {
    public Texture2D(int width, int height) { }
  }

  public class Renderer : Component
  {
    private bool ownMaterial;

    /// <summary>Shared with every renderer that was given the same material.</summary>
    public Material sharedMaterial = new Material();

    /// <summary>This renderer's own copy of its material, made on first use.</summary>
    public Material material
    {
      get
      {
        if (!ownMaterial)
          sharedMaterial = new Material(sharedMaterial);
        ownMaterial = true;
        return sharedMaterial;
      }
    }
  }

  public class Projector : Behaviour
  {
    public Material material = new Material();
    public float orthographicSize;
  }

  public class ParticleSystem : Component
  {
    public float startSize;
  }

  public class Light : Behaviour
  {
    public Color color = Color.white;
    public float intensity = 1;
  }

  public static class RenderSettings
  {
    public static bool fog;
    public static Color ambientLight;
    public static Color fogColor;
    public static float fogDensity;
    public static Material skybox = new Material();
  }
}
