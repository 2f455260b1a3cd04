/*
 * Collects one snapshot of the device, display, capability, location and accumulated play figures,
 * and posts it as a coroutine to the statistic endpoint named in the network configuration. Unlike
 * the log and trace posts, it builds the URL once and keeps it in the static URL field for later
 * calls. GC starts it once per run. The body is JSON unless IsXML is set, and failures reach only
 * the Unity log.
 */
using System.Collections;
using UnityEngine;
using Crosstales.Helpers;
using Crosstales.Enums;
using Crosstales.Models.V1_0;
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using Crosstales.Models;

namespace Crosstales.Games.OustSanta
{
    public static class StatisticService
    {
        #region Variables

        private static readonly ObscuredString serviceEndpoint = "/statistic/v1.0";

        public static ObscuredString URL;

        public static bool IsXML = false;

        #endregion

        #region Public static methods

        public static IEnumerator Post()
        {
            // The URL is built only while the field is null, so a value assigned to URL beforehand
            // is used as it is. Later changes to the network configuration do not reach a URL
            // already built.
            if (URL == null)
            {
                URL = "https://" + Context.NetworkConfig.GetValue(Crosstales.Models.NetworkConfig.KEY_REST_AUTH_USER) + ":" + Crosstales.Helpers.Crypto.PasswordHelper.Deobfuscate(Context.NetworkConfig.GetValue(Crosstales.Models.NetworkConfig.KEY_REST_AUTH_PW)) + "@" + NetHelper.getIP(Context.NetworkConfig.GetValue(Crosstales.Models.NetworkConfig.KEY_REST_URL)) + ":" + Context.NetworkConfig.GetValue(Crosstales.Models.NetworkConfig.KEY_REST_PORT) + serviceEndpoint;
            }

            Statistic stat = new Statistic();

            stat.gameId = Constants.GAME_ID;

            stat.deviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;

            stat.unityVersion = Application.unityVersion;

            stat.genuine = Application.genuine;

            // When GC starts this from its Awake, everything up to the first yield runs at once,
            // before GC's first Update. Runtime therefore holds the saved total without the
            // current run.
            stat.playtime = Context.Data.Playtime;

            stat.runtime = Context.Data.Runtime;

            stat.platform = Application.platform.ToString();

            // The address of this machine on its local network.
            stat.ipInternal = Network.player.ipAddress;

            stat.systemLanguage = Application.systemLanguage.ToString();

            stat.deviceModel = SystemInfo.deviceModel;

            stat.operatingSystem = SystemInfo.operatingSystem;

            stat.processorCount = SystemInfo.processorCount;
            stat.processorType = SystemInfo.processorType;
            stat.systemMemorySize = SystemInfo.systemMemorySize;

            stat.graphicsDeviceName = SystemInfo.graphicsDeviceName;
            stat.graphicsDeviceVersion = SystemInfo.graphicsDeviceVersion;
            stat.graphicsMemorySize = SystemInfo.graphicsMemorySize;
            stat.graphicsPixelFillrate = SystemInfo.graphicsPixelFillrate;
            stat.graphicsShaderLevel = SystemInfo.graphicsShaderLevel;

            // The number of connected displays; all the sizes that follow come from the main
            // display only.
            stat.displayNumber = Display.displays.Length;
            stat.systemWidth = Display.main.systemWidth;
            stat.systemHeight = Display.main.systemHeight;
            stat.renderingWidth = Display.main.renderingWidth;
            stat.renderingHeight = Display.main.renderingHeight;

            // The index of the active quality level, not its name.
            stat.quality = QualitySettings.GetQualityLevel();

            stat.supports3DTextures = SystemInfo.supports3DTextures;
            stat.supportsAccelerometer = SystemInfo.supportsAccelerometer;
            stat.supportsComputeShaders = SystemInfo.supportsComputeShaders;
            stat.supportsGyroscope = SystemInfo.supportsGyroscope;
            stat.supportsImageEffects = SystemInfo.supportsImageEffects;
            stat.supportsInstancing = SystemInfo.supportsInstancing;
            stat.supportsLocationService = SystemInfo.supportsLocationService;
            stat.supportsRenderTextures = SystemInfo.supportsRenderTextures;
            stat.supportsRenderToCubemap = SystemInfo.supportsRenderToCubemap;
            stat.supportsShadows = SystemInfo.supportsShadows;
            // supportsStencil is an integer count of stencil bits, so any non-zero value becomes
            // true.
            stat.supportsStencil = SystemInfo.supportsStencil != 0;
            stat.supportsVibration = SystemInfo.supportsVibration;

            // The location fields take Input.location.lastData as it stands; this method neither
            // starts the location service nor waits for a fix.
            LocationInfo li = Input.location.lastData;

            stat.latitude = li.latitude;
            stat.longitude = li.longitude;
            stat.altitude = li.altitude;

            HTTP.Request postRequest = new HTTP.Request("POST", URL);

            string postData;

            // The body format and the Content-Type header are chosen together from IsXML.
            if (IsXML)
            {
                postData = XmlHelper.SerializeToString(stat);

                postRequest.headers.Set("Content-Type", "application/xml");
            }
            else
            {
                postData = JsonHelper.SerializeToString(stat);

                postRequest.headers.Set("Content-Type", "application/json");
            }

            postRequest.Text = postData;

            // After the request ends, an exception means it failed outright; otherwise only the
            // status code is checked.
            yield return postRequest.Send();

            if (postRequest.exception != null)
            {
                Debug.LogError(postRequest.exception);
            }
            else
            {
                var response = postRequest.response;

                // Status codes 200 to 299 count as success; for example, 204 passes, while 301 or
                // 404 is logged as a failure.
                if (response.status < 200 || response.status >= 300)
                {
                    Debug.LogError("POST Statistic failed: " + response.status);
                }
            }
        }

        #endregion
    }
}
