// The start: plays the host's (Unity's) part. It builds in code the scene the scripts expect, sets the state to
// Playing as the menu would, steps frames in real time, clicks once at the enemy, acts on the demo panel, prints each
// change it sees, then quits, which saves the configuration. Start the backend stand-in first (see README).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Crosstales.Games.OustSanta;
using UnityEngine;
using UnityEngine.UI;

static class Example
{
  /// <summary>
  /// Last value printed under each watched name. Watch compares against it, so the output shows
  /// changes rather than every frame.
  /// </summary>
  static readonly Dictionary<string, string> seen = new Dictionary<string, string>();
  /// <summary>
  /// Seconds of simulated time, advanced by the unscaled 1/30 after each step. A pause that sets
  /// Time.timeScale to 0 still moves the printed clock on.
  /// </summary>
  static float now;

  /// <summary>
  /// tag defaults to "Untagged". The parent is assigned after the position is set, and the object
  /// is returned for chaining.
  /// </summary>
  static GameObject Make(string name, Vector3 position, Transform parent = null, string tag = "Untagged")
  {
    GameObject go = new GameObject(name) { tag = tag };
    go.transform.position = position;
    go.transform.parent = parent;
    return go;
  }

  /// <summary>
  /// box, when given, is written to localScale before T is added. Callers pass the size they mean
  /// the object to have, e.g. (200, 1, 200) for the ground.
  /// </summary>
  static T Add<T>(GameObject go, Vector3? box = null) where T : Component, new()
  {
    if (box.HasValue)
      go.transform.localScale = box.Value;
    return go.AddComponent<T>();
  }

  /// <summary>
  /// The first value seen under a name always prints; later ones print only if they differ.
  /// Example: "state" prints "Menu" on frame 0, then stays silent until it reads "Playing".
  /// </summary>
  static void Watch(string what, string value)
  {
    if (seen.TryGetValue(what, out string last) && last == value)
      return;
    seen[what] = value;
    Console.WriteLine($"[{now,5:0.00}s] {what}: {value}");
  }

  static void Main()
  {
    // The game: context, game controller and security, then the screens.
    GameObject game = Make("Game", Vector3.zero);
    game.AddComponent<Context>();
    // gc is kept so the frame-300 action can call its Quit.
    Crosstales.Games.OustSanta.GC gc = game.AddComponent<Crosstales.Games.OustSanta.GC>();
    game.AddComponent<Security>();
    GUICtrl gui = Make("GUI", Vector3.zero).AddComponent<GUICtrl>();
    // Every screen and every label is a child of the GUI object. The "screens" watch skips
    // children carrying a Text, so the four labels never appear in that list.
    GameObject Screen(string name) => Make(name, Vector3.zero, gui.transform);
    Text Label(string name) => Make(name, Vector3.zero, gui.transform).AddComponent<Text>();
    (gui.HUDScreen, gui.MenuScreen, gui.PauseScreen, gui.AboutScreen, gui.InstructionScreen) = (Screen("HUD"), Screen("Menu"), Screen("Pause"), Screen("About"), Screen("Instruction"));
    (gui.FinishScreen, gui.PauseButton, gui.QuitButton, gui.HackedScreen) = (Screen("Finish"), Screen("PauseButton"), Screen("QuitButton"), Screen("Hacked"));
    (gui.Score, gui.Wave, gui.Time, gui.Houses) = (Label("Score"), Label("Wave"), Label("Time"), Label("Houses"));

    // Day and night: a day lasts 8 seconds here, with a dawn and a dusk.
    DNC_DayNight cycle = Make("DayNight", Vector3.zero).AddComponent<DNC_DayNight>();
    // 24 / 8 = 3 hours per second, or 0.1 hour per 1/30 s frame. Starting from the default hour 8,
    // Dusk begins after 9 hours (frame 90, 3 s) and Dawn after 21 hours (frame 210, 7 s).
    cycle.dayLengthInSeconds = 8.0f;
    cycle.sun = Make("Sun", Vector3.zero, cycle.transform).transform;
    cycle.moon = Make("Moon", Vector3.zero, cycle.transform).transform;
    // DNC_DayNight.Apply reads the sun's Light every Update, so it must exist before the first
    // step; the moon needs none.
    cycle.sun.gameObject.AddComponent<Light>();
    foreach (Transform body in new[] { cycle.sun, cycle.moon })
    {
      // Apply sets "_Color" on both the sun's and the moon's renderer material each frame.
      body.gameObject.AddComponent<Renderer>();
      body.gameObject.AddComponent<DNC_MeshSize>();
    }
    DNC_SunriseGlow glow = cycle.sun.gameObject.AddComponent<DNC_SunriseGlow>();
    cycle.transitions = new[]
    {
      new TimeOfDayTransition { name = "Dawn", enabled = true, startHour = 5, durationInHours = 2, ambientLight = new Color(0.8f, 0.8f, 0.8f), sunColor = Color.white, sunIntensity = 1, skyboxBlendValue = 1, fogDensity = 0.01f },
      new TimeOfDayTransition { name = "Dusk", enabled = true, startHour = 17, durationInHours = 2, ambientLight = new Color(0.1f, 0.1f, 0.2f), sunColor = new Color(1, 0.5f, 0.2f), sunIntensity = 0, fogDensity = 0.03f },
    };
    // The starting state equals Dawn's values, so the first transition reached, Dusk, slides away
    // from full daylight.
    cycle.currentState = new EnvironmentState { ambientLight = new Color(0.8f, 0.8f, 0.8f), sunColor = Color.white, sunIntensity = 1, skyboxBlendValue = 1, fogDensity = 0.01f };
    Camera sky = Add<Camera>(Make("SkyCamera", Vector3.zero));
    sky.gameObject.AddComponent<DNC_SkyCamera>();
    RenderSettings.fog = true;
    // Rendering is raised once per running camera each frame. The filter keeps only the sky
    // camera's view of fog and ambient at its render time.
    Host.Rendering += camera => { if (camera == sky) Watch("sky camera renders with", $"fog {RenderSettings.fog}, ambient {RenderSettings.ambientLight}"); };

    // Houses with their windows and lamps, street lights.
    LightController lights = Make("Lights", Vector3.zero).AddComponent<LightController>();
    lights.DayNight = cycle;
    // Two houses, at x 0 and x 8, each 2 units in front of the origin.
    lights.Houses = new[] { new Vector3(0, 1, -2), new Vector3(8, 1, -2) }.Select(p => Make("House", p)).ToArray();
    foreach (GameObject house in lights.Houses)
    {
      Add<Collider>(house, new Vector3(4, 2, 2)).isTrigger = true;
      // The "lights" watch finds this child by the name "Window" under the first house, so the
      // name must stay.
      Make("Window", house.transform.position, house.transform);
      Make("Lamp", house.transform.position, house.transform);
    }
    // The "lights" watch reads the first street light's enabled flag.
    lights.StreetLights = new[] { Add<Light>(Make("StreetLight", new Vector3(4, 3, 0))), Add<Light>(Make("StreetLight", new Vector3(-4, 3, 0))) };

    // The launcher on the main camera, its target and the bomb prefab; the ground.
    GameObject main = Make("Main Camera", new Vector3(0, 6, -5), tag: "MainCamera");
    Camera camera = main.AddComponent<Camera>();
    main.transform.LookAt(new Vector3(0, 0, 10));
    AccurateLob lob = main.AddComponent<AccurateLob>();
    lob.target = Make("Target", Vector3.zero).transform;
    // The "bombs" watch counts objects carrying this tag.
    lob.bomb = Make("Bomb", Vector3.zero, tag: "Projectile");
    lob.bomb.AddComponent<Bomb>();
    Add<Collider>(lob.bomb, new Vector3(0.5f, 0.5f, 0.5f));
    // Taken out of the running scene, this bomb's own Update never runs; only copies made from it
    // fly.
    Host.MakePrefab(lob.bomb);
    Add<Collider>(Make("Ground", new Vector3(0, -0.5f, 0)), new Vector3(200, 1, 200));
    // (400, 300) is the centre of the 800x600 display.
    Input.mousePosition = new Vector3(400, 300, 0);

    // An enemy aimed at the first house, with its home behind it.
    GameObject enemy = Make("Enemy", new Vector3(0, 1, 20));
    Animator anim = enemy.AddComponent<Animator>();
    NavMeshAgent agent = enemy.AddComponent<NavMeshAgent>();
    Add<Collider>(enemy, new Vector3(1, 2, 1));
    enemy.AddComponent<Rigidbody>();
    EnemyController ec = enemy.AddComponent<EnemyController>();
    (ec.Target, ec.Delay, ec.AttackSpeed) = (lights.Houses[0], 1.0f, 1.0f);
    ec.Home = Make("Home", new Vector3(0, 1, 40), tag: "Home").transform;
    Add<Collider>(ec.Home.gameObject, new Vector3(4, 4, 4)).isTrigger = true;
    // All three events share the key "event". The same event twice in a row prints only once,
    // because Watch reports changes only.
    ec.OnEnemyHit += go => Watch("event", "OnEnemyHit");
    ec.OnEnemyHome += go => Watch("event", "OnEnemyHome");
    ec.OnEnemyHitTarget += go => Watch("event", "OnEnemyHitTarget");

    // Selection markers, the demo panel and a walking unit.
    GameObject markers = Make("Markers", Vector3.zero);
    Demo demo = markers.AddComponent<Demo>();
    // Three 64x64 textures; the "marker" watch prints the current one's name.
    demo.Textures = new[] { "Ring", "Arrow", "Cross" }.Select(n => new Texture2D(64, 64) { name = n }).ToArray();
    markers.AddComponent<StringTest>();
    SelectorHelper marker = Make("Marker", new Vector3(3, 0, 3)).AddComponent<SelectorHelper>();
    Add<Renderer>(Make("Quad", marker.transform.position, marker.transform));
    GameObject quad2 = Make("Quad2", marker.transform.position, marker.transform);
    quad2.AddComponent<Renderer>();
    quad2.AddComponent<SelectorBase>().BaseScale = new Vector3(2, 1, 1);
    GameObject projector = Make("Projector", marker.transform.position, marker.transform);
    projector.AddComponent<Projector>();
    projector.AddComponent<SelectorBase>().IsProjector = true;
    GameObject particles = Make("Particle System", marker.transform.position, marker.transform);
    particles.AddComponent<ParticleSystem>();
    particles.AddComponent<Renderer>();
    GameObject unit = Make("Unit", new Vector3(3, 0, 3), tag: "Walker");
    unit.AddComponent<Walker>();

    // Play: the menu first, then Playing; one click at the enemy, then the panel.
    Console.WriteLine("Saved configuration at start: " + Context.Config.GetValue(Config.KEY_PLAYTIME) + " s playtime, " + Context.Data.Runtime + " s runtime");
    // Each permitted host is cast to string before joining.
    Console.WriteLine("Permitted local hosts: " + string.Join(" ", markers.GetComponent<StringTest>().PermittedLocalHosts.Select(h => (string)h)));
    // Keys are frame numbers; at 30 frames per second, 15 is 0.5 s, 75 is 2.5 s and 300 is 10 s.
    // The click aims at the enemy's screen point at that frame.
    var actions = new SortedList<int, Action>
    {
      [15] = () => Context.Data.State = State.Playing,
      [75] = () => Host.Click(camera.WorldToScreenPoint(enemy.transform.position)),
      [120] = () => GUILayout.Slide(0, 1.5f),
      [130] = () => GUILayout.Press("Move Units"),
      [180] = () => GUILayout.Press("Random"),
      [200] = () => GUILayout.Press("Reset"),
      [240] = () => GUILayout.Slide(5, 2),
      [300] = gc.Quit,
    };
    // Runs until Host.HasQuit turns true, which Application.Quit sets.
    for (int frame = 0; !Host.HasQuit; frame++)
    {
      // The action runs before the step. A click therefore counts in that same frame, since the
      // step clears Input.clicked at its end.
      if (actions.TryGetValue(frame, out Action act))
        act();
      Host.Step(1.0f / 30);
      Thread.Sleep(33);
      now += 1.0f / 30;
      Watch("state", Context.Data.State.ToString());
      // Lists the names of the GUI's active children, labels excluded, joined by commas.
      Watch("screens", string.Join(", ", gui.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf && t.GetComponent<Text>() == null).Select(t => t.gameObject.name)));
      Watch("HUD", string.Join(" | ", new[] { gui.Score, gui.Wave, gui.Time, gui.Houses }.Select(t => t.text)));
      // The hour is cut to 3-hour blocks: 17.4 gives 17 / 3 = 5, times 3 = 15, so "15h+". Ambient
      // and sun light show one decimal, so small drifts inside a transition do not print.
      Watch("hour", $"{(int)cycle.hour / 3 * 3:00}h+ {(cycle.isDay ? "day" : "night")}, ambient {RenderSettings.ambientLight.r:0.0}, fog {RenderSettings.fogDensity:0.00}, sun light {cycle.sun.GetComponent<Light>().intensity:0.0}");
      // Sizes are rounded to the nearest 5: 12.4 / 5 = 2.48, rounds to 2, giving 10. Math.Round
      // rounds halves to even, so 12.5 also gives 10.
      Watch("sun", $"size {Math.Round(cycle.sun.localScale.x / 5) * 5}, glow {cycle.sun.renderer.material.GetColor("_TintColor").a:0.0}; moon size {Math.Round(cycle.moon.localScale.x / 5) * 5}");
      Watch("lights", $"street lights {(lights.StreetLights[0].enabled ? "on" : "off")}, house windows {(lights.Houses[0].transform.FindChild("Window").gameObject.activeSelf ? "lit" : "dark")}");
      Watch("enemy", $"agent speed {agent.speed}, animation speed {anim.speed}, Speed {anim.GetFloat("Speed")}, collider {(enemy.GetComponent<Collider>().enabled ? "on" : "off")}");
      Watch("target", lob.target.position.ToString());
      Watch("bombs", GameObject.FindGameObjectsWithTag("Projectile").Length + " in the scene");
      // Multi-line panel text is flattened with " | " so it fits one watched value.
      Watch("panel", GUILayout.Screen.Replace("\n", " | "));
      // The Quad's shared material supplies the colour and texture printed below.
      Material m = marker.transform.FindChild("Quad").renderer.sharedMaterial;
      Watch("marker", $"Quad {marker.transform.FindChild("Quad").localScale}, Quad2 {quad2.transform.localScale}, colour {m.GetColor("_Color")}, texture {m.GetTexture("_MainTex")?.name}, particles {particles.GetComponent<ParticleSystem>().startSize:0.00}");
      Watch("unit", $"at z {unit.transform.position.z:0}");
    }
    // Reads config.ini from the persistent data path after quitting, to show what was saved.
    Console.WriteLine("Quit. Saved configuration:\n" + File.ReadAllText(Path.Combine(Application.persistentDataPath, "config.ini")));
  }
}
