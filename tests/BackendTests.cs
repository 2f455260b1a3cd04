/*
 * Tests of what reaches the in-process backend. Each test clears the received list through
 * Session.StartBackend, then steps frames until the expected number of posts arrive. Every post's
 * kind, content type and body are checked, and each body starts with gameId 600 and the device
 * identifier.
 */
using System.Linq;
using System.Threading;
using Crosstales.Games.OustSanta;
using Crosstales.Models;
using UnityEngine;
using Xunit;

public class BackendTests
{
  /// <summary>
  /// The backend is started before Session.Start so that any late post from an earlier test is
  /// cleared. The Context component is returned only to run the services' coroutines.
  /// </summary>
  static MonoBehaviour Poster()
  {
    Session.StartBackend();
    Session.Start();
    return Session.Game().GetComponent<Context>();
  }

  [Fact]
  public void DeviceStatisticIsSentOncePerSession()
  {
    Poster().gameObject.AddComponent<Crosstales.Games.OustSanta.GC>();
    Session.Until(() => Backend.Received.Count == 1);
    string statistic = Backend.Received.Single();
    Assert.StartsWith("statistic (application/json): {\"gameId\":600,\"deviceUniqueIdentifier\":\"" + SystemInfo.deviceUniqueIdentifier, statistic);
    foreach (string field in new[] { "\"playtime\":0,\"runtime\":0,\"platform\":\"", "\"operatingSystem\":\"", "\"displayNumber\":1," })
      Assert.Contains(field, statistic);
    // A second GC component in the same session must not add a post. The 200 ms sleep and the half
    // second of frames give any late post time to land before the count is checked again.
    new GameObject().AddComponent<Crosstales.Games.OustSanta.GC>();
    Thread.Sleep(200);
    Session.Run(0.5f);
    Assert.Single(Backend.Received);
  }

  [Fact]
  public void LogAndTraceCarryTheGameAndTheDevice()
  {
    MonoBehaviour poster = Poster();
    poster.StartCoroutine(LogService.Post("Info", "hello"));
    poster.StartCoroutine(TraceService.Post("Click", "enemy", "DEBUG", "TEST"));
    Session.Until(() => Backend.Received.Count == 2);
    string prefix = "{\"gameId\":600,\"deviceUniqueIdentifier\":\"" + SystemInfo.deviceUniqueIdentifier + "\",";
    Assert.Contains("log (application/json): " + prefix + "\"type\":\"Info\",\"message\":\"hello\"}", Backend.Received);
    Assert.Contains("trace (application/json): " + prefix + "\"action\":\"Click\",\"message\":\"enemy\",\"level\":\"DEBUG\",\"mode\":\"TEST\"}", Backend.Received);
  }

  [Fact]
  public void EachServiceSendsXmlWhenAsked()
  {
    // These flags are static, so the finally block resets them for later tests.
    LogService.IsXML = TraceService.IsXML = StatisticService.IsXML = true;
    try
    {
      MonoBehaviour poster = Poster();
      poster.gameObject.AddComponent<Crosstales.Games.OustSanta.GC>();
      poster.StartCoroutine(LogService.Post("Info", "hello"));
      poster.StartCoroutine(TraceService.Post("Click", "enemy", "DEBUG", "TEST"));
      Session.Until(() => Backend.Received.Count == 3);
      // Posts arrive in any order, so their first words, such as "trace", are sorted before they
      // are compared.
      Assert.Equal(new[] { "log", "statistic", "trace" }, Backend.Received.Select(r => r.Split(' ')[0]).OrderBy(s => s));
      Assert.All(Backend.Received, r => Assert.Matches(@"^\w+ \(application/xml\): <\?xml.*<gameId>600</gameId>", r));
    }
    finally
    {
      LogService.IsXML = TraceService.IsXML = StatisticService.IsXML = false;
    }
  }

  [Fact]
  public void FailedPostsLogTheirOwnServiceOrTheException()
  {
    MonoBehaviour poster = Poster();
    // With "/missing" after the port, the backend answers 404, and each service logs its own name.
    Context.NetworkConfig.SetValue(NetworkConfig.KEY_REST_PORT, Backend.Port + "/missing");
    poster.StartCoroutine(LogService.Post("Info", "hello"));
    poster.StartCoroutine(TraceService.Post("Click", "enemy", "DEBUG", "TEST"));
    Session.Until(() => Session.Output.Contains("Error: POST Log failed: 404") && Session.Output.Contains("Error: POST Trace failed: 404"));
    // Port 1 leads to a connection failure instead, so the exception's type name is logged.
    Context.NetworkConfig.SetValue(NetworkConfig.KEY_REST_PORT, "1");
    poster.StartCoroutine(LogService.Post("Info", "hello"));
    Session.Until(() => Session.Output.Contains("Error: System.Net.Http.HttpRequestException"));
  }
}
