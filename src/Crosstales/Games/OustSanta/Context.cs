/*
 * Creates four shared objects on the first Awake: the configuration, the localizer, the game data
 * and the network configuration. Each creation is guarded by a null check, so later instances of
 * this component reuse what exists. A static flag makes init copy saved playtime and runtime into
 * GameData only once per run, and save writes them back on quit when saving is enabled. Other
 * classes reach this state only through the static properties, so any reader that runs before the
 * first Context Awake finds them null.
 */
using UnityEngine;
using Crosstales.Utilities;
using Crosstales.Models;

namespace Crosstales.Games.OustSanta
{
    public sealed class Context : MonoBehaviour
    {
        #region Variables

        private static bool isInitalized = false;

        #endregion

        #region Properties

        public static Config Config { get; private set; }

        public static Localizer I18n { get; private set; }

        public static GameData Data { get; private set; }

        public static NetworkConfig NetworkConfig { get; private set; }

        #endregion

        #region MonoBehaviour methods

        private void Awake()
        {
            if (Config == null)
            {
                Config = new Config();

                Config.Obfuscated = true;

                // Load fills Entries, or seeds the defaults, before the date entry is added to
                // them.
                Config.Load();

                Config.SetValue("date", System.DateTime.Now);
            }

            if (I18n == null)
            {
                I18n = new Localizer();

                I18n.Load();
            }

            if (Data == null)
            {
                Data = new GameData();
            }

            if (NetworkConfig == null)
            {
                NetworkConfig = new NetworkConfig();

                // The release type picks the resource file that holds the connection settings; any
                // value other than the four named ones, for example "release", falls through to
                // the prod file.
                if (com.pygmymonkey.tools.AppParameters.Get.releaseType.Equals("dev"))
                {
                    NetworkConfig.Filename = "Environment/dev_connection";
                }
                else if (com.pygmymonkey.tools.AppParameters.Get.releaseType.Equals("test"))
                {
                    NetworkConfig.Filename = "Environment/test_connection";
                }
                else if (com.pygmymonkey.tools.AppParameters.Get.releaseType.Equals("alpha"))
                {
                    NetworkConfig.Filename = "Environment/alpha_connection";
                }
                else if (com.pygmymonkey.tools.AppParameters.Get.releaseType.Equals("beta"))
                {
                    NetworkConfig.Filename = "Environment/beta_connection";
                }
                else
                {
                    NetworkConfig.Filename = "Environment/prod_connection";
                }

                NetworkConfig.DataSource = Enums.DataSource.RESOURCE;

                NetworkConfig.DataFormat = Enums.DataFormat.INI;

                NetworkConfig.Obfuscated = true;

                NetworkConfig.Load();
            }

            // isInitalized is static, so a Context in a later scene skips init and does not
            // overwrite the playtime and runtime accumulated so far with the saved values.
            if (!isInitalized)
            {
                init();
            }
        }

        private void OnApplicationQuit()
        {
            // When IsSaveEnabled is false the accumulated times are discarded, and the next start
            // loads the values saved earlier.
            if (Data.IsSaveEnabled)
            {
                save();
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Runs once per process; setting runInBackground keeps the application updating while it
        /// does not have focus.
        /// </summary>
        private void init()
        {
            Application.runInBackground = true;

            //load last values
            Data.Playtime = Config.GetValueAsFloat(Crosstales.Games.OustSanta.Config.KEY_PLAYTIME);
            Data.Runtime = Config.GetValueAsFloat(Crosstales.Games.OustSanta.Config.KEY_RUNTIME);

            isInitalized = true;
        }

        private void save()
        {
            //save values
            Config.SetValue(Crosstales.Games.OustSanta.Config.KEY_PLAYTIME, Data.Playtime);
            Config.SetValue(Crosstales.Games.OustSanta.Config.KEY_RUNTIME, Data.Runtime);

            // Save comes after both SetValue calls so that the persisted store receives the
            // updated totals.
            Config.Save();
        }

        #endregion
    }
}
