using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Crosstales.Games.OustSanta;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A new session of the game, as a fresh start would give: an empty scene, no Context objects yet, an empty
/// persistent data folder, and the console captured.</summary>
static class Session
{
  static StringWriter output;

  public static string Output => output.ToString();

  public static void Start()
  {
    Host.Clear();
    foreach (PropertyInfo p in typeof(Context).GetProperties(BindingFlags.Public | BindingFlags.Static))
      p.SetValue(null, null);
    typeof(Context).GetField("isInitalized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
    Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
    output = new StringWriter();
    Console.SetOut(TextWriter.Synchronized(output));
  }

  /// <summary>A game object with Context, as the scene holds it.</summary>
  public static GameObject Game()
  {
    GameObject game = new GameObject("Game");
    game.AddComponent<Context>();
    return game;
  }

  public static GameObject Make(string name, Vector3 position, Transform parent = null)
  {
    GameObject go = new GameObject(name);
    go.transform.position = position;
    go.transform.parent = parent;
    return go;
  }

  public static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 1e-3f, expected + " != " + actual);

  static readonly Lazy<object> backend = new Lazy<object>(() => Backend.Start(Backend.Port));

  /// <summary>The backend stand-in, in this process, with nothing received yet; posts of earlier tests land first.</summary>
  public static void StartBackend()
  {
    _ = backend.Value;
    Thread.Sleep(200);
    Backend.Received.Clear();
  }

  public static void Run(float seconds, float step = 0.1f)
  {
    for (int i = 0; i < Math.Round(seconds / step); i++)
      Host.Step(step);
  }

  /// <summary>Steps frames in real time until the condition holds, for exchanges with the backend.</summary>
  public static void Until(Func<bool> condition)
  {
    for (int i = 0; i < 500 && !condition(); i++)
    {
      Host.Step(0.02f);
      Thread.Sleep(10);
    }
    Assert.True(condition(), Output);
  }
}
