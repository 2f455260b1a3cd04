using System;
using UnityEngine;

/// <summary>
/// Holds settings that are specific to a time of day transition - a particular 'state of the world'.
/// </summary>
[Serializable]
public class EnvironmentState
{
  /// <summary>
  /// The blend value between skyboxes for day and night.
  /// </summary>
  public float skyboxBlendValue;
  /// <summary>
  /// The tint color to apply to both skyboxes.
  /// </summary>
  public Color skyboxTintColor;
  /// <summary>
  /// The color to use for fog.
  /// </summary>
  public Color fogColor;
  /// <summary>
  /// The density of fog.
  /// </summary>
  public float fogDensity;
  /// <summary>
  /// The intensity of the sun as a directional light source.
  /// </summary>
  public float sunIntensity;
  /// <summary>
  /// The color of the directional light that represents the sun.
  /// </summary>
  public Color sunColor;
  /// <summary>
  /// The sun corona color.
  /// </summary>
  public Color sunTintColor;
  /// <summary>
  /// The ambient light to use in renering.
  /// </summary>
  public Color ambientLight;
  /// <summary>
  /// The moon corona color.
  /// </summary>
  public Color moonTintColor;
  /// <summary>
  /// Another color for generic use.
  /// </summary>
  public Color auxColor1;
  /// <summary>
  /// Yet another color for generic use.
  /// </summary>
  public Color auxColor2;
}
