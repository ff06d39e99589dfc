/*
 * Holds inspector-assigned prefab or object references for explosions, previews, the grenade path,
 * muzzle particles, hit and blood effects, and shells, with no behaviour of its own.
 */
using UnityEngine;

public class PlayerEffects : MonoBehaviour
{

    public GameObject Explosion;
    public GameObject ExplosionPreview;
    public GameObject GrenadePath;
    public GameObject PistolShootParticles;
    public GameObject RifleShootParticles;
    public GameObject HitAnyThingEffect;
    public GameObject BloodParticleEffect;
    public GameObject Shell;
    public GameObject ThrowExplosionPreview;


}
