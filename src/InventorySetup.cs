/*
 * Builds the player's weapon inventory in Awake from the ownership flags in GlobalData and the
 * descriptions in an IC_PlayerWeapons_SO asset. Each owned entry gets its prefabs instantiated
 * under humanoid hand or holster bones and its settings copied into a new WeaponDescription. Then
 * the motor gets the first weapon and a grenade in each hand.
 */
using UnityEngine;
using EvraTix.CoverShooter;
using CoverShooter;
using System.Collections.Generic;
using EvraTix.Common.Singleton;

public class InventorySetup : MonoBehaviour
{
    public IC_PlayerWeapons_SO weaponsData;
    CharacterInventory inventory;
    Animator playerAnimator;
    CharacterMotor characterMotor;

    void Awake()
    {
        // The inventory, Animator and motor must sit on this same object, since CreateWeapons uses
        // all three right after.
        inventory = GetComponent<CharacterInventory>();
        playerAnimator = GetComponent<Animator>();
        characterMotor = GetComponent<CharacterMotor>();
        CreateWeapons();

    }

    void CreateWeapons()
    {
        Transform rh = playerAnimator.GetBoneTransform(HumanBodyBones.RightHand);
        Transform lh = playerAnimator.GetBoneTransform(HumanBodyBones.LeftHand);

        List<int> acquiredWeaponFlags = new List<int>();
        // Index 0 is always owned, so the first description is always built and Weapons[0] below
        // exists. Each Insert at the current count acts as an append, which fixes the order 0 to
        // 6.
        acquiredWeaponFlags.Insert(0, 1);
        acquiredWeaponFlags.Insert(1, SingletonPersistant<GlobalData>.Instance.HavePistol == true ? 1 : 0);
        acquiredWeaponFlags.Insert(2, SingletonPersistant<GlobalData>.Instance.HaveRifle == true ? 1 : 0);
        acquiredWeaponFlags.Insert(3, SingletonPersistant<GlobalData>.Instance.HaveShotgun == true ? 1 : 0);
        acquiredWeaponFlags.Insert(4, SingletonPersistant<GlobalData>.Instance.HaveSniper == true ? 1 : 0);
        acquiredWeaponFlags.Insert(5, SingletonPersistant<GlobalData>.Instance.HaveShield == true ? 1 : 0);
        acquiredWeaponFlags.Insert(6, SingletonPersistant<GlobalData>.Instance.HaveBat == true ? 1 : 0);

        // Flag i selects allWeapons[i], so the asset's array must follow this order and be longer
        // than the highest owned index. For example, owning the pistol and bat gives flags
        // 1,1,0,0,0,0,1, which builds entries from indexes 0, 1 and 6 into a three-weapon
        // inventory.
        IC_WeaponDescription[] allWeapons = weaponsData.weapons;

        List<WeaponDescription> playerAcquiredWeapons = new List<WeaponDescription>();

        for (int i = 0; i < acquiredWeaponFlags.Count; i++)
        {
            if(acquiredWeaponFlags[i] != 0)
            {
                IC_WeaponDescription wd = allWeapons[i];
                WeaponDescription newWeapon = new WeaponDescription();
                
                GameObject rightInst =wd. RightItem;

                GameObject leftInst=wd. LeftItem;

                GameObject leftHolster=wd.LeftHolster;

                GameObject rightHolster=wd.RightHolster;

                GameObject shield=wd.Shield;
                if(rightInst)
                {
                    // Instantiating with a parent keeps each item attached to the bone, so it
                    // follows the animated hand.
                    rightInst = Instantiate(rightInst, rh);
                    newWeapon.RightItem = rightInst;

                }
                if(leftInst)
                {
                    leftInst = Instantiate(leftInst, lh);
                    newWeapon.LeftItem = leftInst;
                }
                if(rightHolster)
                {
                    rightHolster = Instantiate(rightHolster, playerAnimator.GetBoneTransform(wd.RightHolsterParentBone));
                    newWeapon.RightHolster = rightHolster;
                }
                if(leftHolster)
                {
                    leftHolster = Instantiate(leftHolster, playerAnimator.GetBoneTransform(wd.LeftHolsterParentBone));
                    newWeapon.LeftHolster = leftHolster;
                }
                if(shield)
                {
                    // Shields go on the left hand bone regardless of the description's holster
                    // bones.
                    shield = Instantiate(shield, playerAnimator.GetBoneTransform(HumanBodyBones.LeftHand));
                    newWeapon.Shield = shield;
                }
                
                // Only these settings are copied; other WeaponDescription fields not set here keep
                // their defaults.
                newWeapon.PreferSwapping=wd.PreferSwapping;
                newWeapon.IsDualWielding=wd.IsDualWielding;
                newWeapon.IsHeavy=wd.IsHeavy;
                newWeapon.PreventCovers=wd.PreventCovers;
                newWeapon.PreventClimbing=wd.PreventClimbing;
                newWeapon.PreventArmLowering=wd.PreventArmLowering;
                newWeapon.Aiming=wd.Aiming;
                playerAcquiredWeapons.Add(newWeapon);
            }
        }
        inventory.Weapons = playerAcquiredWeapons.ToArray();
        // Equips the always-owned first weapon.
        characterMotor.Weapon = inventory.Weapons[0];
        GameObject gLeft = Instantiate(weaponsData.grenade, playerAnimator.GetBoneTransform(HumanBodyBones.LeftHand));
        GameObject gRight = Instantiate(weaponsData.grenade, playerAnimator.GetBoneTransform(HumanBodyBones.RightHand));
        characterMotor.Grenade.Left = gLeft;   
        characterMotor.Grenade.Right = gRight;

        // A zero local position snaps each grenade onto its hand bone's origin.
        gLeft.transform.localPosition = Vector3.zero;
        gRight.transform.localPosition = Vector3.zero;
    }

}
