/*
 * Keeps one unit list per requested unit type and moves units between two parents. Working units
 * sit active under the pool's own transform, and idle units sit under an inactive child named
 * idle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using JalveTia.Comp;

namespace JalveTia.Pool {
    /// <summary>
    /// 组件对象池：工作中的单元挂在池节点下，闲置的单元挂在未激活的m_idle下
    /// </summary>
    public class Pool_Comp : BaseBehavior {

        public GameObject m_idle;

        private Dictionary<Type, Pool_UnitList_Comp> m_lists = new Dictionary<Type, Pool_UnitList_Comp>();

        /// <summary>
        /// This runs in the first init phase, so m_idle exists from Awake on, and OnUnitChangePool
        /// needs it to park idle units.
        /// </summary>
        protected override void OnInitFirst() {
            m_idle = CompUtil.Create(transform, "idle").gameObject;
            m_idle.SetActive(false);
        }

        public Pool_UnitList_Comp getList<T>() where T : Pooled_BehaviorUnit {
            Pool_UnitList_Comp _list = null;
            // The key is the requested type T, so takeUnit<A> and takeUnit<B> get separate lists
            // even when B derives from A.
            if (!m_lists.TryGetValue(typeof(T), out _list)) {
                _list = new Pool_UnitList_Comp();
                _list.setPool(this);
                m_lists.Add(typeof(T), _list);
            }
            return _list;
        }

        public T takeUnit<T>() where T : Pooled_BehaviorUnit {
            return getList<T>().takeUnit<T>();
        }

        public void OnUnitChangePool(Pooled_BehaviorUnit unit) {
            if (unit.state().InPool == Pool_Type.Idle) {
                unit.transform.SetParent(m_idle.transform);
                unit.gameObject.SetActive(false);
            } else {
                unit.transform.SetParent(transform);
                unit.gameObject.SetActive(true);
            }
        }
    }
}
