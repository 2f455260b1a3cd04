/*
 * Extends the shared Configuration with two keys for accumulated play and run time. Loading seeds
 * both with zero when nothing was stored, so float reads of these keys find a value on first
 * launch.
 */
using Crosstales.Utilities;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Crosstales.Games.OustSanta
{
    public sealed class Config : Configuration
    {
        #region Variables

        public static readonly ObscuredString KEY_PLAYTIME = "OustSanta.playtime";

        public static readonly ObscuredString KEY_RUNTIME = "OustSanta.runtime";

        #endregion

        #region Public methods

        public override sealed void Load()
        {
            base.Load();

            // A null dictionary and an empty one are treated alike; the dictionary is replaced
            // before SetValue so the two defaults have a store to go into.
            if (Entries == null || Entries.Count == 0)
            {
                UnityEngine.Debug.LogWarning("Using standard values");

                Entries = new System.Collections.Generic.Dictionary<string, ObscuredString>();

                SetValue(KEY_PLAYTIME, 0f);

                SetValue(KEY_RUNTIME, 0f);
            }
        }

        #endregion
    }
}
