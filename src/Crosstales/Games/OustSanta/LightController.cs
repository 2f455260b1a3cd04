/*
 * Switches night lighting every frame from the day/night component's isDay flag. By day it
 * deactivates every direct child of each house, together with their descendants, and disables each
 * street light. By night it reverses both.
 */
using UnityEngine;

namespace Crosstales.Games.OustSanta
{
    public class LightController : MonoBehaviour
    {
        #region Variables

        public DNC_DayNight DayNight;

        public GameObject[] Houses;

        public Light[] StreetLights;

        #endregion

        #region MonoBehaviour methods

        void Start()
        {

        }

        void Update()
        {
            // The lighting is reapplied every frame, not only when day changes to night, so a
            // child toggled elsewhere is reset on the next frame.
            if (DayNight.isDay)
            { // Day
                foreach (GameObject house in Houses)
                {
                    foreach (Transform child in house.transform)
                    {
                        child.gameObject.SetActiveRecursively(false);
                    }
                }

                foreach (Light light in StreetLights)
                {
                    light.enabled = false;
                }
            }
            else
            { // Night
                foreach (GameObject house in Houses)
                {
                    foreach (Transform child in house.transform)
                    {
                        child.gameObject.SetActiveRecursively(true);
                    }
                }

                foreach (Light light in StreetLights)
                {
                    light.enabled = true;
                }
            }
        }

        #endregion
    }
}
