/*
 * Mirrors the shared game state onto the UI every frame. Start hides every screen and button.
 * Update first rewrites the four HUD texts, then shows the set of objects that belongs to the
 * current State. Each state block hides the other objects as well as showing its own, so the
 * result does not depend on what was visible before. A State value matched by none of the blocks
 * leaves visibility unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Crosstales.Games.OustSanta 
{

    public class GUICtrl : MonoBehaviour
    {
        #region Variables

        public GameObject HUDScreen;

        public GameObject MenuScreen;

        public GameObject PauseScreen;

        public GameObject AboutScreen;

        public GameObject InstructionScreen;

        public GameObject FinishScreen;

        public GameObject PauseButton;

        public GameObject QuitButton;

        public GameObject HackedScreen;

        public Text Score;

        public Text Wave;

        /// <summary>
        /// Inside this class the name Time refers to this text field, so engine time cannot be
        /// reached by the short name here.
        /// </summary>
        public Text Time;

        public Text Houses;

        #endregion

        #region MonoBehaviour methods

        public void Start()
        {
            HUDScreen.SetActive(false);
            MenuScreen.SetActive(false);
            PauseScreen.SetActive(false);
            AboutScreen.SetActive(false);
            InstructionScreen.SetActive(false);
            FinishScreen.SetActive(false);

            PauseButton.SetActive(false);
            QuitButton.SetActive(false);
            HackedScreen.SetActive(false);
        }

        public void Update()
        {
            Score.text = "Score: " + Context.Data.Score;

            Wave.text = "Wave: " + Context.Data.Wave;

            // ElapsedTime is shown with one decimal place; for example, 12.34 becomes "Time:
            // 12.3".
            Time.text = "Time: " + Context.Data.ElapsedTime.ToString("0.0");

            // Shows the houses left out of a fixed seven; with HousesHit at 2 it reads "Houses:
            // 5/7". The parentheses make the subtraction happen before string concatenation.
            Houses.text = "Houses: " + (7 - Context.Data.HousesHit) + "/7";

            // Menu is the only non-detection state that shows the quit button.
            if (Context.Data.State == State.Menu)
            {
                HUDScreen.SetActive(false);
                PauseScreen.SetActive(false);
                AboutScreen.SetActive(false);
                InstructionScreen.SetActive(false);
                FinishScreen.SetActive(false);
                PauseButton.SetActive(false);
                HackedScreen.SetActive(false);

                QuitButton.SetActive(true);
                MenuScreen.SetActive(true);
            }

            // Pause keeps the HUD visible behind the pause screen and hides the pause button.
            if (Context.Data.State == State.Pause)
            {
                MenuScreen.SetActive(false);
                AboutScreen.SetActive(false);
                InstructionScreen.SetActive(false);
                FinishScreen.SetActive(false);
                PauseButton.SetActive(false);
                QuitButton.SetActive(false);
                HackedScreen.SetActive(false);

                HUDScreen.SetActive(true);
                PauseScreen.SetActive(true);
            }

            if (Context.Data.State == State.About)
            {
                HUDScreen.SetActive(false);
                MenuScreen.SetActive(false);
                PauseScreen.SetActive(false);
                InstructionScreen.SetActive(false);
                FinishScreen.SetActive(false);
                PauseButton.SetActive(false);
                QuitButton.SetActive(false);
                HackedScreen.SetActive(false);

                AboutScreen.SetActive(true);
            }

            if (Context.Data.State == State.Instruction)
            {
                HUDScreen.SetActive(false);
                MenuScreen.SetActive(false);
                PauseScreen.SetActive(false);
                AboutScreen.SetActive(false);
                FinishScreen.SetActive(false);
                PauseButton.SetActive(false);
                QuitButton.SetActive(false);
                HackedScreen.SetActive(false);

                InstructionScreen.SetActive(true);
            }

            // Finish keeps the HUD visible, so the final score, wave and time stay on screen next
            // to the finish screen.
            if (Context.Data.State == State.Finish)
            {
                MenuScreen.SetActive(false);
                PauseScreen.SetActive(false);
                AboutScreen.SetActive(false);
                InstructionScreen.SetActive(false);
                PauseButton.SetActive(false);
                QuitButton.SetActive(false);
                HackedScreen.SetActive(false);

                HUDScreen.SetActive(true);
                FinishScreen.SetActive(true);
            }

            // Playing is the only state that shows the pause button.
            if (Context.Data.State == State.Playing)
            {
                MenuScreen.SetActive(false);
                PauseScreen.SetActive(false);
                AboutScreen.SetActive(false);
                InstructionScreen.SetActive(false);
                FinishScreen.SetActive(false);
                QuitButton.SetActive(false);
                HackedScreen.SetActive(false);

                PauseButton.SetActive(true);
                HUDScreen.SetActive(true);
            }

            // All four detection states share one screen, and the quit button is the only control
            // left visible.
            if (Context.Data.State == State.SpeedHackDetected || Context.Data.State == State.MemoryCheatingDetected || Context.Data.State == State.InjectionDetected || Context.Data.State == State.GenuineBroken)
            {
                MenuScreen.SetActive(false);
                HUDScreen.SetActive(false);
                PauseScreen.SetActive(false);
                AboutScreen.SetActive(false);
                InstructionScreen.SetActive(false);
                FinishScreen.SetActive(false);

                PauseButton.SetActive(false);

                HackedScreen.SetActive(true);

                QuitButton.SetActive(true);
            }
        }

        #endregion
    }
}
