/*
 * Pool list that creates units as components on GameObjects, cloning the template when one is set.
 * It forwards pool-change notifications to an owning Pool_Comp supplied through setPool.
 */
using UnityEngine;
using JalveTia.Comp;

namespace JalveTia.Pool {
    public class Pool_UnitList_Comp : Pool_UnitList<Pooled_BehaviorUnit> {

        protected Pool_Comp m_pool;

        public Pool_UnitList_Comp() {
        }

        public void setPool(Pool_Comp pool) {
            m_pool = pool;
        }

        protected override Pooled_BehaviorUnit createNewUnit<UT>() {
            GameObject _cNewObject = null;
            // Clones the template only when it is a GameObject; otherwise it creates an empty
            // object named after the unit type.
            if (m_template != null && m_template is GameObject) {
                _cNewObject = GameObject.Instantiate(m_template as GameObject);
            } else {
                _cNewObject = new GameObject();
                _cNewObject.name = typeof(UT).Name;
            }
            // Appends the running created count, so with m_createdNum at 3 the name gains the
            // suffix _3.
            _cNewObject.name = _cNewObject.name + "_" + m_createdNum;
            // Reuses a UT component already present on the template clone and adds one only if
            // none exists.
            UT _cNewUnit = _cNewObject.GetComponent<UT>();
            if (_cNewUnit == null)
                _cNewUnit = _cNewObject.AddComponent<UT>();
            // 注意强行初始化
            _cNewUnit.DoInit(InitState.SecondInited);
            return _cNewUnit;
        }

        protected override void OnUnitChangePool(Pooled_BehaviorUnit unit) {
            // If setPool was never called, the notification is dropped.
            if (m_pool != null) {
                m_pool.OnUnitChangePool(unit);
            }
        }

    }
}
