/*
 * Button that opens one of four promo links when clicked. Start wires the Button's click to
 * OnClickCallback, which picks a PromoData link by the chosen ButtonType and hands it to
 * Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvraTix.Promo
{
    [RequireComponent(typeof(Button))]
    public class PromoButton : MonoBehaviour
    {
        public enum ButtonType
        {
            RateMyGame,
            MoreGames,
            FacebookPage,
            PrivacyPolicy
        };

        /// <summary>
        /// Must be assigned in the inspector, since every click reads a link from it.
        /// </summary>
        [SerializeField] PromoData data;

        public ButtonType _buttonType;

        private Button _button;
        void Start()
        {
            _button = GetComponent<Button>();
            _button.onClick.AddListener(() => OnClickCallback());
        }

        void OnClickCallback()
        {
            // Each enum value maps to one link; a value outside the four cases does nothing.
            switch (_buttonType)
            {
                case ButtonType.RateMyGame:
                    RateMyGame();
                    break;
                case ButtonType.MoreGames:
                    MoreGames();
                    break;
                case ButtonType.FacebookPage:
                    OpenFacebookPage();
                    break;
                case ButtonType.PrivacyPolicy:
                    PrivacyPolicy();
                    break;
            }
        }

        void PrivacyPolicy()
        {
            OpenLink(data.PrivacyPolicyLink);
        }
        void RateMyGame()
        {
            OpenLink(data.RateUsLink);
        }

        void MoreGames()
        {
            OpenLink(data.DeveloperPageLink);
        }

        void OpenFacebookPage()
        {
            OpenLink(data.FacebookPageLink);
        }

        /// <summary>
        /// The link is passed as is, so an empty link from the asset still reaches OpenURL.
        /// </summary>
        void OpenLink(string link)
        {
            Application.OpenURL(link);
        }


    }
}
