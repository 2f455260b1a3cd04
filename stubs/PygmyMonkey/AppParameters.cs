// Stand-in for PygmyMonkey's AppParameters (com.pygmymonkey.tools): this build's parameters, read from the
// environment.
using System;

namespace com.pygmymonkey.tools
{
  public sealed class AppParameters
  {
    /// <summary>From the environment variable RELEASE_TYPE; empty when unset.</summary>
    public string releaseType = Environment.GetEnvironmentVariable("RELEASE_TYPE") ?? "";

    public static AppParameters Get => new AppParameters();
  }
}
