using EvraTix.Common.Singleton;
using UnityEngine;

namespace CoverShooter {

    public class OnEnemyDeath : MonoBehaviour, ICharacterHealthListener {

        /// <summary>
        /// Counts one kill, the score that OnGameOver and the score texts read.
        /// </summary>
        public void OnDead() {
            Singleton<LevelDataHolder>.Instance.enemiesDead++;
            Singleton<GameInterfaceManager>.Instance.UpdateScoreTexts();
        }

        public void OnResurrect() { }

    }
}
