/*
 * Tests of the anti-cheat responses. Secured starts the backend, a session and a game with the
 * Security component. Each detection is expected to set its state, print a warning and post a log
 * of the matching type. The last test checks which screens GUICtrl shows for each state, and the
 * HUD texts.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using Crosstales.Games.OustSanta;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SecurityTests
{
  static void Secured()
  {
    Session.StartBackend();
    Session.Start();
    Session.Game().AddComponent<Security>();
    Host.Step(0.1f);
  }

  [Fact]
  public void MemoryCheatingIsDetected()
  {
    Secured();
    object score = Context.Data.Score;
    // The private decoy field of a boxed copy is changed through reflection, then stored back.
    // Detection is expected, and the score reads back as 0.
    typeof(ObscuredInt).GetField("decoy", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(score, 999);
    Context.Data.Score = (ObscuredInt)score;
    Assert.Equal(0, (int)Context.Data.Score);
    Session.Until(() => Backend.Received.Any(r => r.Contains("\"type\":\"MemoryCheating\"")));
    Assert.Equal(State.MemoryCheatingDetected, Context.Data.State);
    Assert.Contains("Warning: Memory cheating!", Session.Output);
  }

  [Fact]
  public void InjectionIsDetected()
  {
    Secured();
    string injected = Path.Combine(Directory.CreateTempSubdirectory().FullName, "Injected.dll");
    // Loading a copy of the game assembly from a new path is expected to be reported as injection.
    File.Copy(typeof(Bomb).Assembly.Location, injected);
    Assembly.LoadFile(injected);
    Session.Until(() => Backend.Received.Any(r => r.Contains("\"type\":\"Injection\"")));
    Assert.Equal(State.InjectionDetected, Context.Data.State);
    Assert.Contains("Warning: Injection!", Session.Output);
  }

  [Fact]
  public void NotGenuineStopsTime()
  {
    Session.Start();
    Application.genuine = false;
    GameObject game = Session.Game();
    game.AddComponent<Crosstales.Games.OustSanta.GC>();
    game.AddComponent<Security>();
    Host.Step(0.1f);
    // Genuine is false only during the first frame. Time scale 0 then keeps Runtime unchanged for
    // the next second.
    Application.genuine = true;
    float runtime = Context.Data.Runtime;
    Session.Run(1);
    Assert.Equal((State.GenuineBroken, 0f, runtime), (Context.Data.State, Time.timeScale, Context.Data.Runtime));
  }

  [Fact]
  public void DetectionStateIsFinal()
  {
    Session.Start();
    Session.Game();
    Context.Data.State = State.Playing;
    Context.Data.State = State.Pause;
    Assert.Equal(State.Playing, Context.Data.PreviousState);
    Context.Data.State = State.SpeedHackDetected;
    Context.Data.State = State.Menu;
    // Setting SpeedHackDetected recorded Pause as the previous state, and the switch to Menu is
    // ignored.
    Assert.Equal((State.SpeedHackDetected, State.Pause), (Context.Data.State, Context.Data.PreviousState));
  }

  [Fact]
  public void GuiShowsExactlyTheScreensOfTheState()
  {
    Session.Start();
    Session.Game();
    GUICtrl gui = new GameObject().AddComponent<GUICtrl>();
    GameObject[] s = new[] { "HUD", "Menu", "Pause", "About", "Instruction", "Finish", "PauseButton", "QuitButton", "Hacked" }.Select(n => new GameObject(n)).ToArray();
    (gui.HUDScreen, gui.MenuScreen, gui.PauseScreen, gui.AboutScreen, gui.InstructionScreen, gui.FinishScreen, gui.PauseButton, gui.QuitButton, gui.HackedScreen) = (s[0], s[1], s[2], s[3], s[4], s[5], s[6], s[7], s[8]);
    Text[] texts = Enumerable.Range(0, 4).Select(i => new GameObject().AddComponent<Text>()).ToArray();
    (gui.Score, gui.Wave, gui.Time, gui.Houses) = (texts[0], texts[1], texts[2], texts[3]);
    string Shown(State state)
    {
      Context.Data.State = state;
      Host.Step(0.1f);
      return string.Join(" ", s.Where(g => g.activeSelf).Select(g => g.name));
    }
    Assert.Equal(new[] { "Menu QuitButton", "HUD Pause", "About", "Instruction", "HUD Finish", "HUD PauseButton" },
      new[] { State.Menu, State.Pause, State.About, State.Instruction, State.Finish, State.Playing }.Select(Shown));
    (Context.Data.Score, Context.Data.Wave, Context.Data.ElapsedTime, Context.Data.HousesHit) = (3, 2, 12.34f, 2);
    // A detection state shows only the hacked screen and the quit button.
    Assert.Equal("QuitButton Hacked", Shown(State.InjectionDetected));
    // Time shows one decimal, and Houses shows 7 minus the houses hit: 2 hits give 5/7.
    Assert.Equal(new[] { "Score: 3", "Wave: 2", "Time: 12.3", "Houses: 5/7" }, texts.Select(t => t.text));
  }
}
