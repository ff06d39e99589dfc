/*
 * Asset holding the store, social and privacy links that PromoButton opens. The public properties
 * expose only the Google Play developer page and rate link, plus the social and privacy links.
 */
using UnityEngine;
namespace EvraTix.Promo
{
    [CreateAssetMenu(fileName = "PromoData", menuName = "EvraTix/Create PromoData Asset", order = 2)]
    public class PromoData : ScriptableObject
    {
        [SerializeField] string facebookPageLink;

        [SerializeField] string googlePlayDeveloperPageLink = "https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID";
        [SerializeField] string amazonDeveloperPageLink = "http://www.amazon.com/gp/mas/dl/android?p=com.example.sampleapp.amz&showAll=1";
        [SerializeField] string appstoreDeveloperPageLink = "https://itunes.apple.com/us/developer/sample-developer/idYOUR_DEVELOPER_ID";

        [SerializeField] string googlePlayRateUsLinkPrefix = "https://play.google.com/store/apps/details?id=";
        [SerializeField] string amazonRateUsLinkPrefix = "amzn://apps/android?p=";

        [SerializeField] string appstoreRateUsLink = string.Empty;

        [SerializeField] string privacyPolicyLink = "http://privacy.sample-studio.example";

        public string DeveloperPageLink => googlePlayDeveloperPageLink;
        public string PrivacyPolicyLink => privacyPolicyLink;

        /// <summary>
        /// Built from the stored prefix plus the running app's identifier; for example, with
        /// identifier com.a.b the link is the prefix text followed directly by com.a.b.
        /// </summary>
        public string RateUsLink => googlePlayRateUsLinkPrefix + Application.identifier;
        public string FacebookPageLink => facebookPageLink;
    }
}
