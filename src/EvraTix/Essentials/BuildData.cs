/*
 * Asset holding build settings such as company and game name, orientation, version string, build
 * code and bundle ID, read through read-only properties. The serialized fields are set in the
 * inspector, and the nested enums type the orientation and store fields.
 */
using UnityEngine;
namespace EvraTix.Essentials
{
    [CreateAssetMenu(fileName = "BuildData", menuName = "EvraTix/Essentials/Create BuildData Asset", order = 1)]
    public class BuildData : ScriptableObject
    {
        public enum ScreenOrientation
        {
            Landscape,
            Portrait,
            Both
        }
        public enum Store
        {
            GooglePlay,
            Amazon,
            AppStore
        }
        [SerializeField] string companyName;
        [SerializeField] string gameName;

        [SerializeField, Space(10)] ScreenOrientation screenOrientation;
        [SerializeField, Space(10)] string appVersionCode;
        [SerializeField] int buildCode;
        [SerializeField, Space(10)] string appBundleID;

        bool splitBinary;
        Store appStore;

        /// <summary>
        /// Not serialized, so TargetOSVersion returns this value rather than one edited in the
        /// inspector.
        /// </summary>
        string targetOSVersion = "9.0";

        public string CompanyName => companyName;
        public string GameName => gameName;
        public string BundleID => appBundleID;
        public int BuildCode => buildCode;
        public string AppVersionCode => appVersionCode;

        public string TargetOSVersion => targetOSVersion;

        static string GOOGLE_DEFINE = "GOOGLE_PLAY";
        static string AMAZON_DEFINE = "AMAZON";
        static string APPSTORE_DEFINE = "APP_STORE";

    }
}
