/*
 * Runs when the character dies: it saves the level's count of dead enemies as the persistent high
 * score if that count is higher, reports the count to a leaderboard, and after Delay seconds tells
 * the game interface to show game over.
 */
using EvraTix.Common.Singleton;
using UnityEngine;
using System.Collections;

namespace CoverShooter {

    public class OnGameOver : MonoBehaviour, ICharacterHealthListener {

        [Tooltip("Time in seconds to reset the level after character's death")]
        public float Delay = 3;

        public void OnDead() {

            // The comparison is strict, so a count equal to the high score leaves it unchanged.
            if (Singleton<LevelDataHolder>.Instance.enemiesDead > SingletonPersistant<GlobalData>.Instance.HighScore) {
                SingletonPersistant<GlobalData>.Instance.HighScore = Singleton<LevelDataHolder>.Instance.enemiesDead;
            }

            SingletonPersistant<GPGSManager>.Instance.ReportScore(Singleton<LevelDataHolder>.Instance.enemiesDead, "LEADERBOARD_ID_PLACEHOLDER");

            StartCoroutine(delayedGameOver());
        }

        public void OnResurrect() { }

        IEnumerator delayedGameOver() {
            yield return new WaitForSeconds(Delay);
            Singleton<GameInterfaceManager>.Instance.OnGameOver();
        }

        void OnValidate() {
            // Clamps Delay to zero or more whenever it is edited in the inspector.
            Delay = Mathf.Max(0, Delay);
        }

    }
}
