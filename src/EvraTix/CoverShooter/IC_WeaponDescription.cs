using UnityEngine;
using CoverShooter;
namespace EvraTix.CoverShooter
{
    /// <summary>
    /// One entry of IC_PlayerWeapons_SO: the prefabs and settings InventorySetup copies into the
    /// player's WeaponDescription.
    /// </summary>
    [System.Serializable]
    public class IC_WeaponDescription
    {
        public GameObject RightItem;
        public GameObject LeftItem;
        public GameObject RightHolster;
        public GameObject LeftHolster;
        public GameObject Shield;

        public HumanBodyBones RightHolsterParentBone;
        public HumanBodyBones LeftHolsterParentBone;

        public bool PreferSwapping;
        public bool IsDualWielding;
        public bool IsHeavy;
        public bool PreventCovers;
        public bool PreventClimbing;
        public bool PreventArmLowering;

        public WeaponAiming Aiming;
    }
}
