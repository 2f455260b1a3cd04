// Stand-in for Unity's player loop and runtime services (UnityEngine). Host is the stand-in's own: it lets the host's
// part (the example, the tests) step frames, click, make prefabs and clear the scene. Not an engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
  public static class Host
  {
    internal static readonly List<GameObject> scene = new List<GameObject>();
    internal static readonly List<(MonoBehaviour owner, Coroutine routine)> coroutines = new List<(MonoBehaviour, Coroutine)>();

    /// <summary>Work of the other stand-ins that goes on each frame (the anti-cheat detectors).</summary>
    internal static event Action Frame;

    /// <summary>Raised for each camera between its scripts' OnPreRender and OnPostRender, where it would draw.</summary>
    public static event Action<Camera> Rendering;

    public static bool HasQuit { get; internal set; }

    /// <summary>One frame: Start, Update, coroutines, agents, contacts, cameras, OnGUI.</summary>
    public static void Step(float deltaTime)
    {
      Time.deltaTime = deltaTime * Time.timeScale;
      Frame?.Invoke();
      foreach (MonoBehaviour b in Running<MonoBehaviour>().Where(b => !b.started).ToArray())
      {
        b.started = true;
        b.Send("Start");
      }
      foreach (MonoBehaviour b in Running<MonoBehaviour>().Where(b => b.started))
        b.Send("Update");
      foreach (var c in coroutines.ToArray())
        if (IsRunning(c.owner) && !c.routine.Step())
          coroutines.Remove(c);
      foreach (NavMeshAgent agent in Running<NavMeshAgent>())
        agent.Move();
      Physics.Contacts();
      foreach (Camera camera in Running<Camera>())
      {
        camera.gameObject.SendToScripts("OnPreRender", null);
        Rendering?.Invoke(camera);
        camera.gameObject.SendToScripts("OnPostRender", null);
      }
      GUILayout.Begin();
      foreach (MonoBehaviour b in Running<MonoBehaviour>())
        b.Send("OnGUI");
      GUILayout.End();
      Input.clicked = false;
    }

    /// <summary>Left mouse button down at this screen point in the next frame.</summary>
    public static void Click(Vector3 screenPoint)
    {
      Input.mousePosition = screenPoint;
      Input.clicked = true;
    }

    /// <summary>Takes the object out of the running scene: only copies made by Instantiate run.</summary>
    public static void MakePrefab(GameObject go)
    {
      go.live = false;
      scene.Remove(go);
    }

    public static void Clear()
    {
      scene.Clear();
      coroutines.Clear();
      Physics.touching.Clear();
      HasQuit = false;
      Time.timeScale = 1;
    }

    internal static bool IsRunning(Component c) =>
      c.gameObject.live && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);

    internal static IEnumerable<T> Running<T>() where T : Component =>
      scene.ToArray().SelectMany(go => go.components.ToArray()).OfType<T>().Where(IsRunning);
  }

  public static class Time
  {
    /// <summary>The host's step times timeScale.</summary>
    public static float deltaTime { get; internal set; }
    public static float timeScale = 1;
  }

  public static class Debug
  {
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    public static void LogError(object message) => Console.WriteLine("Error: " + message);
  }

  public enum RuntimePlatform { LinuxPlayer, OSXPlayer, WindowsPlayer }

  public enum SystemLanguage { Chinese, English, French, German, Italian, Japanese, Spanish, Unknown }

  public static class Application
  {
    private static string dataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");

    public static bool runInBackground;
    /// <summary>True for a build run as it was built; only a test's own call sets it false.</summary>
    public static bool genuine { get; internal set; } = true;
    public static readonly string unityVersion = "stand-in";
    public static readonly RuntimePlatform platform = OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
      : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
    public static readonly SystemLanguage systemLanguage =
      Enum.TryParse(CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0], out SystemLanguage l) ? l : SystemLanguage.Unknown;

    public static string persistentDataPath
    {
      get => Directory.CreateDirectory(dataPath).FullName;
      set => dataPath = value;
    }

    /// <summary>Sends OnApplicationQuit to the running scripts and ends the host's loop.</summary>
    public static void Quit()
    {
      foreach (MonoBehaviour b in Host.Running<MonoBehaviour>())
        b.Send("OnApplicationQuit");
      Host.HasQuit = true;
    }
  }

  public static class Input
  {
    internal static bool clicked;

    public static Vector3 mousePosition { get; set; }
    public static readonly LocationService location = new LocationService();

    public static bool GetMouseButtonDown(int button) => button == 0 && clicked;
  }

  /// <summary>Never started, so its last data stays zero.</summary>
  public sealed class LocationService
  {
    public LocationInfo lastData => default;
  }

  public struct LocationInfo
  {
    public float latitude, longitude, altitude;
  }

  /// <summary>This machine's values where .NET gives them, else what a machine with no graphics card answers.</summary>
  public static class SystemInfo
  {
    public static readonly string deviceUniqueIdentifier =
      Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
    public static readonly string deviceModel = Environment.MachineName;
    public static readonly string operatingSystem = RuntimeInformation.OSDescription;
    public static readonly int processorCount = Environment.ProcessorCount;
    public static readonly string processorType = RuntimeInformation.ProcessArchitecture.ToString();
    public static readonly int systemMemorySize = (int)(System.GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
    public static readonly string graphicsDeviceName = "Null Device", graphicsDeviceVersion = "NULL 1.0 [1.0]";
    public static readonly int graphicsMemorySize, graphicsPixelFillrate, graphicsShaderLevel, supportsStencil;
    public static readonly bool supports3DTextures, supportsAccelerometer, supportsComputeShaders, supportsGyroscope,
      supportsImageEffects, supportsInstancing, supportsLocationService, supportsRenderTextures, supportsRenderToCubemap,
      supportsShadows, supportsVibration;
  }

  public static class Network
  {
    public static NetworkPlayer player => new NetworkPlayer();
  }

  public struct NetworkPlayer
  {
    /// <summary>This machine's first IPv4 address that is not the loopback.</summary>
    public string ipAddress => NetworkInterface.GetAllNetworkInterfaces()
      .SelectMany(n => n.GetIPProperties().UnicastAddresses).Select(a => a.Address)
      .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork && !System.Net.IPAddress.IsLoopback(a))?.ToString() ?? "127.0.0.1";
  }

  /// <summary>One display of the stand-in's fixed screen size, which the cameras render at.</summary>
  public sealed class Display
  {
    public static readonly Display[] displays = { new Display() };
    public static Display main => displays[0];

    public int systemWidth = 800, systemHeight = 600, renderingWidth = 800, renderingHeight = 600;
  }

  public static class QualitySettings
  {
    public static int GetQualityLevel() => 0;
  }

  public class TextAsset : Object
  {
    public string text;
  }

  /// <summary>Text resources: Resources/&lt;path&gt;.txt beside the program.</summary>
  public static class Resources
  {
    public static Object Load(string path)
    {
      string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
      return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
    }
  }

  [AttributeUsage(AttributeTargets.Field)]
  public sealed class SerializeField : Attribute { }

  [AttributeUsage(AttributeTargets.Field)]
  public sealed class HideInInspector : Attribute { }

  [AttributeUsage(AttributeTargets.Class)]
  public sealed class ExecuteInEditMode : Attribute { }

  [AttributeUsage(AttributeTargets.Class)]
  public sealed class AddComponentMenu : Attribute
  {
    public AddComponentMenu(string menuName) { }
  }

  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
  public sealed class RequireComponent : Attribute
  {
    public RequireComponent(Type requiredComponent) { }
  }
}
