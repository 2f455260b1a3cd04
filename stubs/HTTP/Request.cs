// Stand-in for UnityHTTP's Request (namespace HTTP): a real exchange through .NET's HttpClient. User info in the
// address goes as Basic authorization; the server's certificate is taken unchecked, since the backend stand-in's is
// self-signed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace HTTP
{
  public sealed class Headers
  {
    internal readonly Dictionary<string, string> values = new Dictionary<string, string>();

    public void Set(string name, string value) { values[name] = value; }
  }

  public sealed class Response
  {
    public int status;
  }

  public sealed class Request
  {
    private static readonly HttpClient client = new HttpClient(new HttpClientHandler
    {
      ServerCertificateCustomValidationCallback = (message, certificate, chain, errors) => true
    });

    private readonly string method;
    private readonly Uri uri;

    public Headers headers = new Headers();
    public string Text = "";
    public Exception exception;
    public Response response;

    public Request(string method, string uri)
    {
      this.method = method;
      this.uri = new Uri(uri);
    }

    /// <summary>For yield return: done when the exchange is over.</summary>
    public IEnumerator Send()
    {
      Task task = Exchange();
      while (!task.IsCompleted)
        yield return null;
    }

    private async Task Exchange()
    {
      try
      {
        var message = new HttpRequestMessage(new HttpMethod(method), uri) { Content = new StringContent(Text) };
        if (uri.UserInfo != "")
          message.Headers.Authorization = new AuthenticationHeaderValue("Basic",
            Convert.ToBase64String(Encoding.UTF8.GetBytes(Uri.UnescapeDataString(uri.UserInfo))));
        foreach (var header in headers.values)
          if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value))
          {
            message.Content.Headers.Remove(header.Key);
            message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
          }
        using HttpResponseMessage answer = await client.SendAsync(message);
        response = new Response { status = (int)answer.StatusCode };
      }
      catch (Exception e)
      {
        exception = e;
      }
    }
  }
}
