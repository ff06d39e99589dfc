// Stand-in for the third-party CoverShooter character package, written from the game's calls into it: a
// motor that holds a weapon and can be killed, weapon descriptions, the inventory, a brain, and a plain
// flee AI. No animation, aiming or navigation.
using System.Linq;
using UnityEngine;

namespace CoverShooter
{
    public interface ICharacterHealthListener
    {
        void OnDead();
        void OnResurrect();
    }

    public enum WeaponAiming { Input, Always }

    public class Gun : MonoBehaviour { }
    public class Melee : MonoBehaviour { }

    public struct GrenadeDescription
    {
        public GameObject Left;
        public GameObject Right;
    }

    public struct WeaponDescription
    {
        public GameObject RightItem, LeftItem, RightHolster, LeftHolster, Shield;
        public bool PreferSwapping, IsDualWielding, IsHeavy, PreventCovers, PreventClimbing, PreventArmLowering;
        public WeaponAiming Aiming;

        public Gun Gun => On<Gun>(RightItem) ?? On<Gun>(LeftItem);
        public Melee RightMelee => On<Melee>(RightItem);
        public Melee LeftMelee => On<Melee>(LeftItem);
        public bool HasMelee => RightMelee != null || LeftMelee != null;

        static T On<T>(GameObject item) where T : Component => item ? item.GetComponent<T>() : null;
    }

    public class CharacterInventory : MonoBehaviour
    {
        public WeaponDescription[] Weapons;
    }

    public class CharacterMotor : MonoBehaviour
    {
        public WeaponDescription Weapon;
        public GrenadeDescription Grenade;
        public bool IsAlive { get; private set; } = true;
        /// <summary>Holding an item in either hand.</summary>
        public bool IsEquipped => Weapon.RightItem != null || Weapon.LeftItem != null;

        /// <summary>The world kills the character: each ICharacterHealthListener on its object hears OnDead.</summary>
        public void Die()
        {
            if (!IsAlive) return;
            IsAlive = false;
            foreach (var listener in gameObject.components.OfType<ICharacterHealthListener>().ToList()) listener.OnDead();
        }
    }

    public class Actor : MonoBehaviour
    {
        public bool IsAggressive = true;
    }

    public struct GeneratedAlert { }

    [RequireComponent(typeof(Actor))]
    public class BaseBrain : MonoBehaviour
    {
        public Actor Actor { get; private set; }
        public Vector3 LastKnownThreatPosition { get; set; }

        protected virtual void Awake() => Actor = GetComponent<Actor>();
        /// <summary>Delivered by name to every component on the brain's object.</summary>
        protected void Message(string name, object value) => gameObject.SendMessage(name, value);
    }

    /// <summary>Moves its object Distance away from the threat it flees.</summary>
    public class AIFlee : MonoBehaviour
    {
        public float Distance = 10;

        public void ToStartFleeing(Vector3 threatPosition) =>
            transform.position = transform.position + (transform.position - threatPosition).normalized * Distance;
    }
}
