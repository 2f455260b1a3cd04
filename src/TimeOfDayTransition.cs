using System;
using UnityEngine;

/// <summary>
/// Defines the settings for a single transition segment in the time of day.
/// </summary>
[Serializable]
public class TimeOfDayTransition
{
  /// <summary>
  /// What do we call this transition?
  /// </summary>
  public string name;
  /// <summary>
  /// Is this transition segment enabled?
  /// </summary>
  public bool enabled;
  /// <summary>
  /// Defines the starting time for this transition.
  /// </summary>
  public float startHour;
  /// <summary>
  /// Defines the length (in hours) this transition is scheduled to take.
  /// </summary>
  public float durationInHours;

  /// <summary>
  /// The ambient light color for this transition stage.
  /// </summary>
  public Color ambientLight;
  /// <summary>
  /// The blending value between night and day skyboxes at the end of this stage.
  /// A value of 0 means the day skybox is invisible, a value of 1 means the day skybox is opaque.
  /// The code will smoothly slide between the starting value and the ending value
  ///.</summary>
  public float skyboxBlendValue;
  /// <summary>
  /// The color to use to tint the skybox.  Assumes your skybox colors don't go to 100% of any component.
  /// </summary>
  public Color skyboxTintColor;
  /// <summary>
  /// The color to use for the fog.
  /// </summary>
  public Color fogColor;
  /// <summary>
  /// The fog density.
  /// </summary>
  public float fogDensity;
  /// <summary>
  /// The color of the directional light that represents the sun.
  /// </summary>
  public Color sunColor;
  /// <summary>
  /// The intensity of the directional light that represents the sun.
  /// </summary>
  public float sunIntensity;
  /// <summary>
  /// The color to use to tint the sun glow.
  /// </summary>
  public Color sunTintColor;
  /// <summary>
  /// The color to use to tint the moon glow.
  /// </summary>
  public Color moonTintColor;
  /// <summary>
  /// A color set for use by you, the programmer, and the designers.
  /// </summary>
  public Color auxColor1;
  /// <summary>
  /// A second color set for use by you, the programmer, and the designers.
  /// </summary>
  public Color auxColor2;
}
