/*
 * Shows the current weapon sprite by listening to PlayerEvents.OnWeaponChanged while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameplayCanvas : MonoBehaviour
{
    public Image currentWeaponImage;
    void OnEnable()
    {
        PlayerEvents.OnWeaponChanged += SetCurrentWeaponImage;
    }
    void OnDisable()
    {
        // Unsubscribing avoids calls into a disabled or destroyed canvas.
        PlayerEvents.OnWeaponChanged -= SetCurrentWeaponImage;
    }
    void SetCurrentWeaponImage(Sprite image)
    {
        currentWeaponImage.sprite = image;
    }
}
