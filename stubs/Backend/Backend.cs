// Stand-in for the game's web backend: HTTPS on localhost with a self-signed certificate made at start. POST
// /log/v1.0, /trace/v1.0 and /statistic/v1.0 take JSON or XML, print one line each (service and body) and answer 201;
// anything else 404.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

public static class Backend
{
  /// <summary>The port the game's connection resources name.</summary>
  public const int Port = 8443;

  /// <summary>What it was sent, a line a post.</summary>
  public static readonly ConcurrentQueue<string> Received = new ConcurrentQueue<string>();

  public static void Main(string[] args)
  {
    Start(args.Length > 0 ? int.Parse(args[0]) : Port).WaitForShutdown();
  }

  public static WebApplication Start(int port)
  {
    WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
    builder.Logging.ClearProviders();
    builder.WebHost.ConfigureKestrel(k => k.ListenLocalhost(port, listen => listen.UseHttps(Certificate())));
    WebApplication app = builder.Build();
    foreach (string service in new[] { "log", "trace", "statistic" })
      app.MapPost("/" + service + "/v1.0", async (HttpRequest request) =>
      {
        string line = service + " (" + request.ContentType + "): " + (await new StreamReader(request.Body).ReadToEndAsync()).ReplaceLineEndings(" ");
        Received.Enqueue(line);
        Console.WriteLine(line);
        return Results.StatusCode(201);
      });
    app.StartAsync().Wait();
    Console.WriteLine("Backend stand-in listening on https://localhost:" + port);
    return app;
  }

  private static X509Certificate2 Certificate()
  {
    CertificateRequest request = new CertificateRequest("CN=localhost", RSA.Create(2048), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
    return request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1));
  }
}
