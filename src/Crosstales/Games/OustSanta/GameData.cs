/*
 * A shared data holder, reached through Context.Data, for the game's state, score counters, timers
 * and one-shot flags. The State setter records the previous state. It ignores any change while the
 * shared data is in one of the four detection states, so such a state lasts for the rest of the
 * run. Score, wave and houses hit are stored as obscured integers.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Crosstales.Games.OustSanta
{
    /// <summary>Holds all global variables for the game.</summary>
    public sealed class GameData
    {
        #region Variables

        private State state;

        #endregion

        #region Properties

        /// <summary>Save the data?</summary>
        [SerializeField]
        public ObscuredBool IsSaveEnabled = true;

        /// <summary>State of the game.</summary>
        public State State
        {
            get
            {
                return state;
            }
            set
            {
                // Once a detection state is set, later assignments are dropped, including one back
                // to Playing, and PreviousState keeps its value.
                if (Context.Data.State != Crosstales.Games.OustSanta.State.SpeedHackDetected && Context.Data.State != Crosstales.Games.OustSanta.State.MemoryCheatingDetected && Context.Data.State != Crosstales.Games.OustSanta.State.InjectionDetected && Context.Data.State != Crosstales.Games.OustSanta.State.GenuineBroken)
                {
                    // PreviousState changes only on an accepted assignment; going from Playing to
                    // Pause, for example, leaves PreviousState as Playing.
                    PreviousState = state;

                    state = value;
                }
            }
        }

        public State PreviousState { get; set; }

        /// <summary>
        /// Set by Security after the detectors start, so that they start only once even if Security
        /// runs again in a later scene.
        /// </summary>
        public ObscuredBool IsACTStarted = false;

        #region ACT fields

        public ObscuredInt Score = 0;

        public ObscuredInt Wave = 0;

        public ObscuredInt HousesHit = 0;

        #endregion

        public bool IsFPSStarted;

        public bool IsSocketPolicyFetched;

        /// <summary>
        /// Set by GC, so the statistics post goes out at most once per run.
        /// </summary>
        public bool IsStatisticSent;

        public float Playtime;

        public float Runtime;

        public float ElapsedTime;

        #endregion
    }
}
