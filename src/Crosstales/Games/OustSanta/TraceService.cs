/*
 * Posts one trace record to the trace endpoint of the REST service named in the network
 * configuration. The record holds the game id, the device identifier, an action, a message, a
 * level and a mode. It works as a coroutine, in the same way as the log post. The body is JSON
 * unless IsXML is set, and failures are only written to the Unity log.
 */
using System.Collections;
using UnityEngine;
using Crosstales.Helpers;
using Crosstales.Enums;
using Crosstales.Models.V1_0;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Crosstales.Games.OustSanta
{
    public static class TraceService
    {
        #region Variables

        private static readonly ObscuredString serviceEndpoint = "/trace/v1.0";

        public static ObscuredString URL;

        public static bool IsXML = false; 

        #endregion

        #region Public static methods

        public static IEnumerator Post(string action, string message, string level, string mode)
        {
            string URL = "https://" + Context.NetworkConfig.GetValue(Crosstales.Models.NetworkConfig.KEY_REST_AUTH_USER) + ":" + Crosstales.Helpers.Crypto.PasswordHelper.Deobfuscate(Context.NetworkConfig.GetValue(Crosstales.Models.NetworkConfig.KEY_REST_AUTH_PW)) + "@" + NetHelper.getIP(Context.NetworkConfig.GetValue(Crosstales.Models.NetworkConfig.KEY_REST_URL)) + ":" + Context.NetworkConfig.GetValue(Crosstales.Models.NetworkConfig.KEY_REST_PORT) + serviceEndpoint;

            Trace trace = new Trace();

            trace.gameId = Constants.GAME_ID;

            trace.deviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;

            trace.action = action;

            trace.message = message;

            trace.level = level;

            trace.mode = mode;

            HTTP.Request postRequest = new HTTP.Request("POST", URL);

            string postData;

            // The serializer and the Content-Type header are switched together, so the header
            // matches the body.
            if (IsXML)
            {
                postData = XmlHelper.SerializeToString(trace);

                postRequest.headers.Set("Content-Type", "application/xml");
            }
            else
            {
                postData = JsonHelper.SerializeToString(trace);

                postRequest.headers.Set("Content-Type", "application/json");
            }

            postRequest.Text = postData;

            // The coroutine waits here until the request ends; a non-null exception skips the
            // status check.
            yield return postRequest.Send();

            if (postRequest.exception != null)
            {
                Debug.LogError(postRequest.exception);
            }
            else
            {
                var response = postRequest.response;

                // Only statuses 200 to 299 pass; for example, a 500 from the server is logged as
                // "POST Trace failed: 500".
                if (response.status < 200 || response.status >= 300)
                {
                    Debug.LogError("POST Trace failed: " + response.status);
                }
            }
        }

        #endregion
    }
}
