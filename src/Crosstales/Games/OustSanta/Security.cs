/*
 * Starts the speed hack, injection and obscured-memory detectors once per run, guarded by
 * IsACTStarted. If the build is not genuine, it sets the state to GenuineBroken and stops time.
 * Each detector callback switches the shared state to its detection state, which GUICtrl shows as
 * the hacked screen and GameData then keeps fixed. Each callback also posts a log record through
 * LogService.
 */
using UnityEngine;
using CodeStage.AntiCheat.Detectors;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

namespace Crosstales.Games.OustSanta
{
    public sealed class Security : MonoBehaviour
    {
        #region MonoBehaviour methods

        private void Start()
        {
            if (!Context.Data.IsACTStarted)
            {
                SpeedHackDetector.StartDetection(OnSpeedHackDetected);
                InjectionDetector.StartDetection(OnInjectionDetected);
                ObscuredCheatingDetector.StartDetection(OnMemoryCheatingDetected);

                if (!Application.genuine)
                {
                    Context.Data.State = State.GenuineBroken;

                    // With timeScale at zero, scaled-time waits such as the enemies'
                    // WaitForSeconds delays do not elapse.
                    Time.timeScale = 0;
                }

                Context.Data.IsACTStarted = true;
            }
        }

        #endregion

        #region Events

        void OnSpeedHackDetected()
        {
            Context.Data.State = State.SpeedHackDetected;

            // The post runs as a coroutine of this component, so it stops if this object is
            // destroyed before the request finishes.
            StartCoroutine(LogService.Post("SpeedHack", "Speed hack detected!"));

            Debug.LogWarning("Speed hack!");
        }

        void OnInjectionDetected()
        {
            Context.Data.State = State.InjectionDetected;

            StartCoroutine(LogService.Post("Injection", "Injection detected!"));

            Debug.LogWarning("Injection!");
        }

        void OnMemoryCheatingDetected()
        {
            Context.Data.State = State.MemoryCheatingDetected;

            StartCoroutine(LogService.Post("MemoryCheating", "Memory cheating detected!"));

            Debug.LogWarning("Memory cheating!");
        }

        #endregion
    }
}
