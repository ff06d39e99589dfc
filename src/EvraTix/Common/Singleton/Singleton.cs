/*
 * Instance searches the scene for a T on every read and, if none exists, adds a new T to a hidden,
 * unsaved GameObject. Any value given to the setter is overwritten by the next read.
 */
using UnityEngine;

namespace EvraTix.Common.Singleton
{
    public abstract class Singleton<T> : MonoBehaviour
        where T : Component
    {
        private static T instance;

        public static T Instance
        {
            get
            {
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
    }
}
