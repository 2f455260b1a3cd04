// Stand-in for the Anti-Cheat Toolkit's detectors (CodeStage.AntiCheat.Detectors). A detection, found on whatever
// thread, is handed to the frame loop, which calls back once.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using UnityEngine;

namespace CodeStage.AntiCheat.Detectors
{
  internal sealed class Detection
  {
    private Action callback;
    private volatile bool found;
    private bool reported;

    internal Detection(Action check = null)
    {
      Host.Frame += () =>
      {
        check?.Invoke();
        if (found && !reported && callback != null)
        {
          reported = true;
          callback();
        }
      };
    }

    internal void Start(Action callback) { this.callback = callback; }

    internal void Found() { found = true; }
  }

  public static class ObscuredCheatingDetector
  {
    private static readonly Detection detection = new Detection();

    public static void StartDetection(Action callback) => detection.Start(callback);

    internal static T Check<T>(T value, T decoy)
    {
      if (!EqualityComparer<T>.Default.Equals(value, decoy))
        detection.Found();
      return value;
    }
  }

  /// <summary>An assembly loaded from a file outside the program's folder and the .NET installation.</summary>
  public static class InjectionDetector
  {
    private static readonly string dotnet = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(object).Assembly.Location), "..", "..", ".."));
    private static readonly Detection detection = new Detection();

    static InjectionDetector()
    {
      AppDomain.CurrentDomain.AssemblyLoad += (sender, e) =>
      {
        string file = e.LoadedAssembly.IsDynamic ? "" : e.LoadedAssembly.Location;
        if (file != "" && !file.StartsWith(AppContext.BaseDirectory) && !file.StartsWith(dotnet))
          detection.Found();
      };
    }

    public static void StartDetection(Action callback) => detection.Start(callback);
  }

  /// <summary>About once a second compares two clocks of the machine: a sped-up game clock drifts from the other.</summary>
  public static class SpeedHackDetector
  {
    private static readonly Stopwatch watch = Stopwatch.StartNew();
    private static readonly DateTime started = DateTime.UtcNow;
    private static TimeSpan checkedAt;
    private static readonly Detection detection = new Detection(() =>
    {
      if (watch.Elapsed - checkedAt < TimeSpan.FromSeconds(1))
        return;
      checkedAt = watch.Elapsed;
      if ((DateTime.UtcNow - started - checkedAt).Duration() > TimeSpan.FromSeconds(1))
        detection.Found();
    });

    public static void StartDetection(Action callback) => detection.Start(callback);
  }
}
