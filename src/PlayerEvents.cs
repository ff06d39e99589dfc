/*
 * Forwards a weapon change sprite to subscribers of the static OnWeaponChanged action, skipping
 * the call when nothing has subscribed.
 */
using UnityEngine;
using UnityEngine.Events;

public class PlayerEvents : MonoBehaviour
{
    public static UnityAction<Sprite> OnWeaponChanged;
    public void OnWeaponChange(Sprite uiImage)
    {
        if (OnWeaponChanged != null)
        {
            OnWeaponChanged(uiImage);
        }
    }
}
