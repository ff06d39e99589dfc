/*
 * Declares the class IC_PlayerInput_CF2, which has no members.
 */
using UnityEngine;
using CoverShooter;
using EvraTix.Common.MeshExtension;
using UnityEngine.Events;

public class IC_PlayerInput_CF2
{
}
