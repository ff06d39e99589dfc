/*
 * Shows the icon of the motor's equipped gun, or else of its melee weapon, on a UI Image each
 * LateUpdate while a motor is assigned, in the editor as well. In play mode it also hides the
 * Image when the motor is dead or holds nothing, according to the two flags.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CoverShooter
{
    [RequireComponent(typeof(Image))]
    [ExecuteInEditMode]
    public class IC_GunIcon : MonoBehaviour
    {
        [Tooltip("")]
        public CharacterMotor Motor;
        [Tooltip("Determines if the display is hidden when the motor is dead.")]
        public bool HideWhenDead = true;
        [Tooltip("Determines if the display is hidden when there is no gun.")]
        public bool HideWhenNone;

        Image _Image;

        void Awake ()
        {
            _Image = GetComponent<Image>();
        }

        void LateUpdate()
        {
            if (Motor == null) return;

            // The cast requires the motor's gun to be an IC_Gun, and a motor that is not equipped
            // counts as having no gun.
            var gun = (IC_Gun)Motor.Weapon.Gun;
            if (Motor.IsEquipped == false)
                gun = null;

            if (gun != null)
                _Image.sprite = gun.Icon;
            else
            {
                // The right-hand melee wins over the left; if both are null, the previous sprite
                // stays.
                var melee = (IC_Melee)Motor.Weapon.RightMelee;
                if (melee == null)
                    melee = (IC_Melee)Motor.Weapon.LeftMelee;
                if(melee != null)
                    _Image.sprite = melee.Icon;
            }
            

            // Visibility only changes in play mode, so the Image stays visible while editing.
            if (Application.isPlaying)
            {
                var enabled = true;
                if (Motor == null)
                    enabled = !HideWhenNone;
                else
                {
                    if (((Motor.IsAlive == false) && HideWhenDead) ||
                        ((gun == null) && (Motor.Weapon.HasMelee == false) && HideWhenNone))
                        enabled = false;
                }
                _Image.enabled = enabled;
            }
        }
    }
}
