/*
 * Lazily created plain-class singleton: the first read of Instance constructs T with new T(), and
 * later reads return that same object.
 */
using UnityEngine;

public class Singleton<T> where T : class, new() {

    protected static T _sInstance;

    public static T Instance {
        get {
            if (_sInstance == null)
                _sInstance = new T();
            return _sInstance;
        }
    }
}
