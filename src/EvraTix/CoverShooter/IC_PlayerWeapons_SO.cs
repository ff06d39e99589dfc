/*
 * Asset with the weapon descriptions, grenade prefab and no-weapon sprite; InventorySetup reads
 * the weapons by index in a fixed order.
 */
using UnityEngine;
namespace EvraTix.CoverShooter
{
    [CreateAssetMenu(fileName = "PlayerWeapons", menuName = "EvraTix/Cover Controller/Player/Create Weapons Data")]
    public class IC_PlayerWeapons_SO : ScriptableObject
    {
        public Sprite noWeaponUIImage;
        public IC_WeaponDescription[] weapons;
        public GameObject grenade;
    }
}
