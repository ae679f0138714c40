/*
 * Helper that builds an empty GameObject under a given parent and returns its Transform.
 */
using UnityEngine;

namespace JalveTia.Comp {
    //========================================

    /// <summary>
    /// 关于组件的工具类，提供一些方便的方法
    /// </summary>
    public static class CompUtil {
        //-------------------------------------------------------
        public static Transform Create(Transform _transform, string name) {
            GameObject _cParent = new GameObject(name);
            Transform _cParentT = _cParent.transform;
            // A null parent leaves the object at the scene root. The local position, scale and
            // rotation are reset after parenting, so the child sits at the parent's origin with no
            // offset, rotation or scaling of its own.
            if (_transform != null)
                _cParentT.SetParent(_transform);
            _cParentT.localPosition = Vector3.zero;
            _cParentT.localScale = Vector3.one;
            _cParentT.localRotation = Quaternion.identity;
            _cParent.name = name;
            return _cParentT;
        }
        //-------------------------------------------------------
    }

    //========================================
}
