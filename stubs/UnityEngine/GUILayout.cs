// Stand-in for Unity's immediate-mode GUI layout (UnityEngine): each control adds a line to a text screen the host
// can print; the host acts for the user on the next OnGUI, on a button or toggle by its caption or on the n-th slider.
using System.Collections.Generic;

namespace UnityEngine
{
  public sealed class GUILayoutOption { }

  public static class GUILayout
  {
    private static readonly List<string> lines = new List<string>();
    private static string press;
    private static int sliders, slide = -1;
    private static float slideTo;

    /// <summary>What the last OnGUI showed, a control a line.</summary>
    public static string Screen { get; private set; } = "";

    /// <summary>Clicks the button or toggle with this caption on the next OnGUI.</summary>
    public static void Press(string caption) { press = caption; }

    /// <summary>Moves the n-th slider (from 0) to the value on the next OnGUI.</summary>
    public static void Slide(int n, float value)
    {
      slide = n;
      slideTo = value;
    }

    internal static void Begin()
    {
      lines.Clear();
      sliders = 0;
    }

    internal static void End()
    {
      Screen = string.Join("\n", lines);
      press = null;
      slide = -1;
    }

    public static GUILayoutOption Width(float width) => new GUILayoutOption();
    public static void BeginVertical(params GUILayoutOption[] options) { }
    public static void BeginVertical(string style, params GUILayoutOption[] options) { }
    public static void EndVertical() { }
    public static void BeginHorizontal(params GUILayoutOption[] options) { }
    public static void EndHorizontal() { }
    public static void Space(float pixels) { }

    public static void Label(string text, params GUILayoutOption[] options) { lines.Add(text); }

    public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
    {
      if (sliders++ == slide)
        value = System.Math.Clamp(slideTo, leftValue, rightValue);
      lines.Add($"slider {sliders - 1}: {value:0.00} ({leftValue} to {rightValue})");
      return value;
    }

    public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
    {
      if (text == press)
        value = !value;
      lines.Add($"[{(value ? "x" : " ")}] {text}");
      return value;
    }

    public static bool Button(string text, params GUILayoutOption[] options)
    {
      lines.Add($"<{text}>");
      return text == press;
    }
  }
}
