using System;
using UnityEngine;

namespace LanvaRa
{
    /// <summary>
    /// Gives T one reachable instance: the recorded one, else one found in the scene, else one made
    /// from the prefab named by T's [Prefab] and kept across scene loads.
    /// </summary>
    public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<T>();
                }

                if (_instance == null)
                {
                    var prefab = (PrefabAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(PrefabAttribute));
                    if (prefab != null && prefab.Name != null)
                    {
                        GameObject instance = Instantiate(Resources.Load<GameObject>("Singletons/" + prefab.Name));
                        DontDestroyOnLoad(instance);
                        _instance = instance.GetComponent<T>();
                    }
                }

                return _instance;
            }
        }

        protected virtual void Awake()
        {
            _instance = this as T;
        }

        protected virtual void Start()
        {

        }
    }
}
