/*
 * Draws an on-screen panel that edits one shared look for every SelectorHelper in the scene
 * (scale, RGBA color and texture) and a toggle that starts or stops objects tagged Walker. OnGUI
 * records each value before its widget runs and calls ApplyChanges only when scale, color or
 * texture moved; Start applies the initial values once.
 */
using System;
using UnityEngine;

[Serializable]
public class Demo : MonoBehaviour
{
  public Texture2D[] Textures;

  private int _textureIndex;
  private byte _r;
  private bool _walk;
  private float _scale = 1.0f;
  /// <summary>
  /// These starting values match what the Reset button restores, together with _r at 0 and a scale
  /// of 1.
  /// </summary>
  private byte _g = 128;
  private byte _b = 255;
  private byte _a = 128;


  private void Start()
  {
    ApplyChanges();
  }


  private void Update()
  {
  }


  private void OnGUI()
  {
    GUILayout.BeginVertical();
    GUILayout.Space(16);
    GUILayout.BeginHorizontal();
    GUILayout.Space(16);
    GUILayout.BeginVertical("box", GUILayout.Width(200));

    GUILayout.Label("Scale: " + _scale.ToString("0.00"));
    // Each old value is copied before its widget runs so the check after the panel can tell
    // whether this GUI pass changed anything.
    float scale = _scale;
    _scale = GUILayout.HorizontalSlider(_scale, 0.5f, 2.0f);

    byte r = _r;
    byte g = _g;
    byte b = _b;
    byte a = _a;

    GUILayout.Space(16);
    GUILayout.Label("Color: (" + _r + "," + _g + "," + _b + "," + _a + ")");
    GUILayout.BeginHorizontal();
    GUILayout.Label("R", GUILayout.Width(24));
    // The slider yields a float from 0 to 255 and the byte cast truncates it, so 127.9 becomes
    // 127.
    _r = (byte)GUILayout.HorizontalSlider(_r, 0, 255);
    GUILayout.EndHorizontal();
    GUILayout.BeginHorizontal();
    GUILayout.Label("G", GUILayout.Width(24));
    _g = (byte)GUILayout.HorizontalSlider(_g, 0, 255);
    GUILayout.EndHorizontal();
    GUILayout.BeginHorizontal();
    GUILayout.Label("B", GUILayout.Width(24));
    _b = (byte)GUILayout.HorizontalSlider(_b, 0, 255);
    GUILayout.EndHorizontal();
    GUILayout.BeginHorizontal();
    GUILayout.Label("A", GUILayout.Width(24));
    _a = (byte)GUILayout.HorizontalSlider(_a, 0, 255);
    GUILayout.EndHorizontal();

    GUILayout.Space(16);
    GUILayout.Label("Texture: " + _textureIndex);
    int tIdx = _textureIndex;
    _textureIndex = (int)GUILayout.HorizontalSlider(_textureIndex, 0, Textures.Length - 1);

    GUILayout.Space(16);
    bool w = _walk;
    _walk = GUILayout.Toggle(_walk, "Move Units");

    GUILayout.Space(16);
    if (GUILayout.Button("Random"))
    {
      _scale = UnityEngine.Random.Range(0.75f, 1.5f);
      // Integer Random.Range excludes its upper bound, so channels land in 0 to 254, alpha in 64
      // to 254, and the texture index stays below Textures.Length.
      _r = (byte)UnityEngine.Random.Range(0, 255);
      _g = (byte)UnityEngine.Random.Range(0, 255);
      _b = (byte)UnityEngine.Random.Range(0, 255);
      _a = (byte)UnityEngine.Random.Range(64, 255);
      _textureIndex = UnityEngine.Random.Range(0, Textures.Length);
    }
    if (GUILayout.Button("Reset"))
    {
      _scale = 1.0f;
      _r = 0;
      _g = 128;
      _b = 255;
      _a = 128;
      _textureIndex = 0;
      _walk = false;
    }

    GUILayout.EndVertical();
    GUILayout.EndHorizontal();
    GUILayout.EndVertical();

    if (r != _r || g != _g || b != _b || a != _a || tIdx != _textureIndex || scale != _scale)
    {
      ApplyChanges();
    }

    // Walkers are touched only on the pass where the toggle flips; stopping also resets each
    // position and disables the component, while starting enables it before calling StartWalking.
    if (w != _walk)
    {
      GameObject[] walkerObjs = GameObject.FindGameObjectsWithTag("Walker");
      foreach (GameObject walkObj in walkerObjs)
      {
        Walker walker = walkObj.GetComponent<Walker>();
        if (walker == null)
          continue;

        if (!_walk)
        {
          walker.StopWalking();
          walker.ResetPosition();
          walker.enabled = false;
        }
        else
        {
          walker.enabled = true;
          walker.StartWalking();
        }
      }
    }
  }

  /// <summary>
  /// Writes the current values into every SelectorHelper and calls its ApplySettings at once, which
  /// also records them so that helper's own change check does not fire again.
  /// </summary>
  private void ApplyChanges()
  {
    // Find all the SelectorHelper objects.
    Color32 col = new Color32(_r, _g, _b, _a);

    UnityEngine.Object[] objects = UnityEngine.Object.FindObjectsOfType(typeof(SelectorHelper));
    foreach (UnityEngine.Object obj in objects)
    {
      SelectorHelper sh = obj as SelectorHelper;
      if (sh == null)
        continue;

      sh.Scale = _scale;
      sh.Color = col;
      sh.Texture = Textures[_textureIndex];
      sh.ApplySettings();
    }
  }

}
