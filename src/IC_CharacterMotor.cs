/*
 * Extends CharacterMotor with a hidden no-weapon UI sprite and three IK setup methods that take an
 * Animator and have empty bodies.
 */
using UnityEngine;
using CoverShooter;

public class IC_CharacterMotor : CharacterMotor
{
    [HideInInspector] public Sprite noWeaponUIImage;
    void Start()
    {
    }
    public void AutoIkSetup(Animator animator)
    {
    }

    public void MinimalIkSetup(Animator animator)
    {
    }

    public void DefaultIkSetup(Animator animator)
    {
        
    }
}
