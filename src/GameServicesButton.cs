/*
 * Button that forwards its click to GPGSManager by the chosen type: achievements UI, one fixed
 * leaderboard, sign-in or sign-out.
 */
using UnityEngine;
using UnityEngine.UI;

using EvraTix.Common.Singleton;

[RequireComponent(typeof(Button))]
public class GameServicesButton : MonoBehaviour
{
    public enum GSButtonType { Leaderboard, Achievements, SignIn, SignOut };

    [SerializeField] GSButtonType buttonType;
    Button button;

    void Awake ()
    {
        button = GetComponent<Button>();
        // Wired in Awake; a GPGSManager instance must exist when the button is clicked.
        button.onClick.AddListener(() => OnClick());
    }

    // Triggered on button click
    void OnClick()
    {
        switch(buttonType)
        {
            case GSButtonType.Achievements:
                GPGSManager.Instance.ShowAchievements();
                break;
            case GSButtonType.Leaderboard:
                // Opens one leaderboard by ID rather than the full leaderboard list.
                GPGSManager.Instance.ShowLeaderboard("LEADERBOARD_ID_PLACEHOLDER");
                break;
            case GSButtonType.SignIn:
                GPGSManager.Instance.SignIn();
                break;
            case GSButtonType.SignOut:
                GPGSManager.Instance.SignOut();
                break;
        }
    }

}
