/*
 * Posts one log record to the log endpoint of the REST service named in the network configuration.
 * The record holds the game id, the device identifier, a type and a message. Post is a coroutine
 * that callers run with StartCoroutine. The body is JSON unless IsXML is set, and failures reach
 * only the Unity log, with nothing returned to the caller. Context.NetworkConfig must be loaded
 * first.
 */
using System.Collections;
using UnityEngine;
using Crosstales.Helpers;
using Crosstales.Enums;
using Crosstales.Models.V1_0;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Crosstales.Games.OustSanta
{
    public static class LogService
    {
        #region Variables

        private static readonly ObscuredString serviceEndpoint = "/log/v1.0";

        public static ObscuredString URL;

        public static bool IsXML = false;

        #endregion

        #region Public static methods
        
        public static IEnumerator Post(string type, string message)
        {
            string URL = "https://" + Context.NetworkConfig.GetValue(Crosstales.Models.NetworkConfig.KEY_REST_AUTH_USER) + ":" + Crosstales.Helpers.Crypto.PasswordHelper.Deobfuscate(Context.NetworkConfig.GetValue(Crosstales.Models.NetworkConfig.KEY_REST_AUTH_PW)) + "@" + NetHelper.getIP(Context.NetworkConfig.GetValue(Crosstales.Models.NetworkConfig.KEY_REST_URL)) + ":" + Context.NetworkConfig.GetValue(Crosstales.Models.NetworkConfig.KEY_REST_PORT) + serviceEndpoint;

            Log log = new Log();

            log.gameId = Constants.GAME_ID;

            log.deviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;

            log.type = type;

            log.message = message;

            HTTP.Request postRequest = new HTTP.Request("POST", URL);

            string postData;

            // The body format and the Content-Type header are chosen together, so the header
            // always names the format that was actually serialized.
            if (IsXML)
            {
                postData = XmlHelper.SerializeToString(log);

                postRequest.headers.Set("Content-Type", "application/xml");
            }
            else
            {
                postData = JsonHelper.SerializeToString(log);

                postRequest.headers.Set("Content-Type", "application/json");
            }

            postRequest.Text = postData;

            // The coroutine resumes here once the request ends. A non-null exception means the
            // request itself failed, and the response is not read.
            yield return postRequest.Send();

            if (postRequest.exception != null)
            {
                Debug.LogError(postRequest.exception);
            }
            else
            {
                var response = postRequest.response;

                // Any non-2xx status is treated as failure.
                if (response.status < 200 || response.status >= 300)
                {
                    Debug.LogError("POST Log failed: " + response.status);
                }
            }
        }

        #endregion
    }
}
