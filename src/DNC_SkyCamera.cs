using UnityEngine;

/// <summary>
/// Controls the settings on a SkyCamera object in a day-night cycle so that the camera renders the skybox with full brightness.
/// </summary>
[RequireComponent(typeof(Camera))]
[AddComponentMenu("Day-Night Cycle/SkyCamera")]
public class DNC_SkyCamera : MonoBehaviour
{
  /// <summary>
  /// Keeps track of whether fog was enabled on the main camera.
  /// </summary>
  private bool _isFogEnabled;
  /// <summary>
  /// Keeps track of the previous ambient light color so we may reset it after rendering the skybox.
  /// </summary>
  private Color _ambientLight;


  /// <summary>
  /// When this camera does a pre-render, turn off fog and find the original ambient light color.
  /// </summary>
  public void OnPreRender()
  {
    // RenderSettings are global, so the values are saved before being overwritten and OnPostRender
    // restores exactly these; without the pair, other cameras would render with no fog and white
    // ambient.
    _isFogEnabled = RenderSettings.fog;
    _ambientLight = RenderSettings.ambientLight;

    RenderSettings.fog = false;
    RenderSettings.ambientLight = new Color(1.0f, 1.0f, 1.0f);  // Pure white
  }

  /// <summary>
  /// Reset the rendersettings to original values.
  /// </summary>
  public void OnPostRender()
  {
    RenderSettings.fog = _isFogEnabled;
    RenderSettings.ambientLight = _ambientLight;
  }
}
