/*
 * Holds fixed identity values for the game as static read-only fields. GAME_ID is the value the
 * log, statistic and trace services stamp into each record they post.
 */
using System;
using Crosstales.Models;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Crosstales.Games.OustSanta
{
    public static class Constants
    {
        public static readonly ObscuredString GAME_NAME = "Oust Santa";

        public static readonly ObscuredString GAME_VERSION = "0.8.7";

        public static readonly DateTime GAME_CREATED = new DateTime(2014, 12, 06);

        public static readonly DateTime GAME_CHANGED = new DateTime(2014, 12, 12);

        public static readonly ObscuredString GAME_AUTHOR = "Sample Studio LLC";

        public static readonly ObscuredString GAME_URL = "www.samplestudio.example";

        public static readonly ObscuredString GAME_CONTACT = "contact@samplestudio.example";

        public static readonly System.Guid GAME_UID = new System.Guid("9673dc8b-c293-418c-9623-6918fbe44776");

        public static readonly ObscuredInt GAME_ID = 600;
    }
}
