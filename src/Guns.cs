/*
 * Gun and melee subclasses that add the Icon sprite IC_GunIcon displays.
 */
using CoverShooter;

using UnityEngine;

public class IC_Gun : Gun
{
    public Sprite Icon;
}

public class IC_Melee : Melee
{
    public Sprite Icon;
}
