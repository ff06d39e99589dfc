using UnityEngine;

namespace EvraTix.Common.Singleton
{
    /// <summary>
    /// Same lookup as Singleton, plus the first instance that wakes is kept across scene loads and
    /// later copies remove themselves.
    /// </summary>
    public abstract class SingletonPersistant<T> : MonoBehaviour
        where T : Component
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                // The field is overwritten on each read, so a duplicate found before its Awake
                // runs can be returned instead of the first instance.
                instance = (T)FindObjectOfType(typeof(T));

                if (instance == null)
                {
                    GameObject obj = new GameObject();
                    obj.hideFlags = HideFlags.HideAndDontSave;
                    instance = obj.AddComponent<T>();
                }
                return instance;
            }
            set { instance = value; }
        }

        /// <summary>
        /// Subclasses that override this must call base.Awake(), or the instance is neither
        /// registered nor kept across loads.
        /// </summary>
        protected virtual void Awake()
        {
            if (instance == null)
            {
                //If I am the first instance, make me the Singleton
                instance = this as T;
                // Passing the component keeps the GameObject it sits on alive across scene loads.
                DontDestroyOnLoad(this);
            }
            else
            {
                //If a Singleton already exists and you find
                //another reference in scene, destroy it!
                Destroy(this);
            }
        }
    }
}
