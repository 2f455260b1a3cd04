/*
 * Tests of the first start and of values kept between runs. Context loads playtime and runtime
 * from config.ini in the persistent data folder, or falls back to standard values with a warning.
 * Quitting writes them back unless saving is off. The release type in the environment chooses the
 * REST user, and a second Context keeps what the first loaded.
 */
using System;
using System.IO;
using Crosstales.Games.OustSanta;
using Crosstales.Models;
using UnityEngine;
using Xunit;

public class StartupTests
{
  static string ConfigFile => Path.Combine(Application.persistentDataPath, "config.ini");

  [Fact]
  public void FirstStartUsesStandardValues()
  {
    Session.Start();
    Session.Game();
    Assert.Contains("Warning: Using standard values", Session.Output);
    Assert.Equal(0, Context.Data.Playtime);
    Assert.Equal(0, Context.Data.Runtime);
  }

  [Fact]
  public void SavedValuesAreLoadedAndQuittingSavesThem()
  {
    Session.Start();
    // The file is written before any Context exists, so it is read at creation.
    File.WriteAllText(ConfigFile, "OustSanta.playtime=12.5\nOustSanta.runtime=100\n");
    Crosstales.Games.OustSanta.GC gc = Session.Game().AddComponent<Crosstales.Games.OustSanta.GC>();
    Assert.Equal(12.5f, Context.Data.Playtime);
    Assert.Equal(100f, Context.Data.Runtime);
    Session.Run(2, 0.5f);
    // Runtime grows with frame time from 100 to 102, while playtime stays 12.5.
    Assert.Equal(102f, Context.Data.Runtime);
    gc.Quit();
    Assert.True(Host.HasQuit);
    Assert.Matches(@"^OustSanta.playtime=12.5\nOustSanta.runtime=102\ndate=\d+/\d+/\d{4} ", File.ReadAllText(ConfigFile));
  }

  [Fact]
  public void NothingIsSavedWhenSavingIsOff()
  {
    Session.Start();
    GameObject game = Session.Game();
    Context.Data.IsSaveEnabled = false;
    game.AddComponent<Crosstales.Games.OustSanta.GC>().Quit();
    Assert.False(File.Exists(ConfigFile));
  }

  [Fact]
  public void ReleaseTypePicksTheConnectionResource()
  {
    // A known type gives a user of the same name. Any other value, or none, gives prod.
    foreach (var (type, user) in new[] { ("dev", "dev"), ("test", "test"), ("alpha", "alpha"), ("beta", "beta"), ("prod", "prod"), ("nightly", "prod"), (null, "prod") })
    {
      Environment.SetEnvironmentVariable("RELEASE_TYPE", type);
      Session.Start();
      Session.Game();
      Assert.Equal(user, Context.NetworkConfig.GetValue(NetworkConfig.KEY_REST_AUTH_USER));
      Assert.Equal("localhost", Context.NetworkConfig.GetValue(NetworkConfig.KEY_REST_URL));
      Assert.Equal(Backend.Port.ToString(), Context.NetworkConfig.GetValue(NetworkConfig.KEY_REST_PORT));
    }
  }

  [Fact]
  public void SecondContextKeepsWhatWasLoaded()
  {
    Session.Start();
    Session.Game();
    var loaded = (Context.Config, Context.Data, Context.NetworkConfig);
    Context.Data.Runtime = 42;
    File.WriteAllText(ConfigFile, "OustSanta.runtime=7\n");
    // The second Context keeps the first one's objects and does not reload, so runtime 7 from the
    // new file is ignored and 42 stays.
    Session.Game();
    Assert.Equal(loaded, (Context.Config, Context.Data, Context.NetworkConfig));
    Assert.Equal(42, Context.Data.Runtime);
  }
}
