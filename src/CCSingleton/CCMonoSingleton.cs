/*
 * Gives each MonoBehaviour subclass T one shared component through the static current property.
 * The first read looks for an existing T in the scene; if none is found, it builds a new
 * GameObject carrying T, keeps it across scene loads and calls Init. Awake records the first
 * instance to wake, and quitting the application clears the reference.
 */
using System;
using UnityEngine;

namespace CCSingleton
{
    public abstract class CCMonoSingleton<T> : MonoBehaviour where T : CCMonoSingleton<T>
    {

        private static T m_Instance;
        public static T current
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = FindObjectOfType(typeof(T)) as T;
                    if (m_Instance == null)
                    {
                        //如果在World对象上添加一个ISingleton对象就会添加失败　//如果没有找到就自动添加一个对象　
                        m_Instance = new GameObject("CCSingleton of " + typeof(T).ToString(), new Type[1] { typeof(T) }).GetComponent<T>();
                        DontDestroyOnLoad(m_Instance);
                        // Init runs only for objects built here; a T found in the scene or stored
                        // by Awake never gets this call.
                        m_Instance.Init();
                    }
                }
                return m_Instance;
            }
        }
        void Awake()
        {
            if (m_Instance == null)
            {
                m_Instance = this as T;
            }
        }

        public void Create()
        {

        }

        public virtual void Init()
        {

        }

        void OnApplicationQuit()
        {
            m_Instance = null;
        }
    }
}
