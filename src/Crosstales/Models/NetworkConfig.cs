using Crosstales.Utilities;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Crosstales.Models
{
    /// <summary>Connection settings of the game's backend, loaded from a resource under Environment/.</summary>
    public sealed class NetworkConfig : Configuration
    {
        #region Variables

        public static readonly ObscuredString KEY_REST_URL = "REST.url";

        public static readonly ObscuredString KEY_REST_PORT = "REST.port";

        public static readonly ObscuredString KEY_REST_AUTH_USER = "REST.auth.user";

        public static readonly ObscuredString KEY_REST_AUTH_PW = "REST.auth.pw";

        #endregion
    }
}
