/*
 * Defines a civilian brain that turns non-aggressive on Awake. Any alert it receives switches it
 * to the flee state, which sends a "ToStartFleeing" message carrying the last known threat
 * position.
 */
using UnityEngine;
using CoverShooter;
namespace EvraTix.CoverShooter
{
    public class IC_CivilianBrain : BaseBrain
    {
        private IC_CivilianState _state;

        protected override void Awake()
        {
            // Runs the base setup first, then clears Actor.IsAggressive.
            base.Awake();
            Actor.IsAggressive = false;
        }

        void Update()
        {
        }

        void setState(IC_CivilianState state)
        {
            switch (state)
            {
                // The idle state sends no message.
                case IC_CivilianState.idle:
                    break;

                case IC_CivilianState.flee:
                    Message("ToStartFleeing", LastKnownThreatPosition);
                    break;

            }
        }

        public void OnAlert(ref GeneratedAlert alert)
        {
            setState(IC_CivilianState.flee);
        }
    }
}
