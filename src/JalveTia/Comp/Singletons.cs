/*
 * Keeps a name-keyed registry of BaseBehavior components, each on its own GameObject created on
 * first request. Get builds and registers an entry on demand, and Destroy removes one entry and
 * destroys its object immediately. Clear destroys every entry. All three share the static
 * m_singletons dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

namespace JalveTia.Comp {
    //========================================

    /// <summary>
    /// 提供方便的单例获取方式
    /// </summary>
    public static class Singletons {
        //-------------------------------------------------------
        /// <summary>
        /// 获得指定类的唯一实例挂载对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="name"></param>
        /// <returns></returns>
        public static T Get<T>(string name) where T : BaseBehavior {
            BaseBehavior _target = null;
            m_singletons.TryGetValue(name, out _target);
            // A missing key and an entry whose object Unity has already destroyed (which compares
            // equal to null) both lead to a fresh GameObject, and the new component overwrites the
            // stale entry.
            if (_target == null) {
                GameObject _cObj = new GameObject(name);
                _target = _cObj.AddComponent<T>();
                m_singletons[name] = _target;
            }
            // If the name was first registered with a different component type, the as cast yields
            // null instead of throwing.
            return _target as T;
        }
        /// <summary>
        /// 销毁对应的单例挂载
        /// </summary>
        /// <param name="name"></param>
        public static void Destroy(string name) {
            BaseBehavior _target = null;
            m_singletons.TryGetValue(name, out _target);
            if (_target != null) {
                // The entry is removed before its object is destroyed, so a later Get with the
                // same name builds a new object.
                m_singletons.Remove(name);
                GameObject.DestroyImmediate(_target.gameObject);
            }
        }
        /// <summary>
        /// 清空所有单例
        /// </summary>
        public static void Clear() {
            // Keys are copied first because Destroy removes entries, and changing the dictionary
            // while enumerating its Keys would throw.
            List<string> _keys = new List<string>();
            foreach (string _temp in m_singletons.Keys) {
                _keys.Add(_temp);
            }
            foreach (string _key in _keys) {
                Destroy(_key);
            }
        }
        //-------------------------------------------------------
        /// <summary>
        /// 存放单例的Map
        /// </summary>
        private static Dictionary<string, BaseBehavior> m_singletons = new Dictionary<string, BaseBehavior>();
        //-------------------------------------------------------
    }

    //========================================
}
