/*
 * Generic MonoBehaviour base that publishes the component through a static Instance field during
 * Awake.
 */
using UnityEngine;

public class MonoSingleton<T> :
    MonoBehaviour where T : MonoBehaviour {

    [SerializeField]
    private bool _isDestory;

    public static T Instance;

    public virtual void Awake() {
        // Each Awake overwrites Instance, so the most recently awakened component wins. Unless
        // _isDestory is set, the object also survives scene loads.
        Instance = this as T;

        if (_isDestory == false) {
            DontDestroyOnLoad(gameObject);
        }
    }
}
