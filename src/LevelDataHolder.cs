/*
 * Scene singleton counting killed enemies, which GameInterfaceManager shows as the score.
 */
using UnityEngine;

using EvraTix.Common.Singleton;

public class LevelDataHolder : Singleton<LevelDataHolder>
{
    public int enemiesDead=0;
}
