/*
 * Starts the statistics post once per run, guarded by IsStatisticSent in the shared game data. It
 * also adds each frame's deltaTime to the runtime total that Context saves on quit, and Quit ends
 * the application.
 */
using UnityEngine;
using System;
using Crosstales.Helpers;
using Crosstales.Models.V1_0;
using Crosstales.Enums;
using Crosstales.Models;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Crosstales.Games.OustSanta
{
    public sealed class GC : MonoBehaviour
    {
        #region MonoBehaviour methods

        private void Awake()
        {
            if (!Context.Data.IsStatisticSent)
            {
                StartCoroutine(StatisticService.Post());

                // The flag is set right after the coroutine starts, before the request completes,
                // so a failed post is not retried.
                Context.Data.IsStatisticSent = true;
            }
        }

        private void Update()
        {
            Context.Data.Runtime += Time.deltaTime;
        }

        public void Quit()
        {
            Application.Quit();
        }

        #endregion
    }
}
