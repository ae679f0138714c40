/*
 * Abstract MonoBehaviour base that declares Awake, Start and Update as protected virtual no-ops,
 * so subclasses can override them and call the base versions, which do nothing.
 */
using UnityEngine;

namespace JalveTia.Comp {
    //========================================

    /// <summary>
    /// 抽象的BaseBehavior
    /// </summary>
    public abstract class AbstractBehavior : MonoBehaviour {
        protected AbstractBehavior() { }

        protected virtual void Awake() { }

        protected virtual void Start() { }

        protected virtual void Update() { }
    }

    //========================================
}
