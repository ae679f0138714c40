/*
 * Gives a behaviour the pool state and the link back to the list that created it, so it can return
 * there.
 */
using JalveTia.Comp;

namespace JalveTia.Pool {
    /// <summary>
    /// 可放入Pool_Comp的Behavior单元
    /// </summary>
    public abstract class Pooled_BehaviorUnit : BaseBehavior, Pool_Unit {

        private Pool_UnitState m_state = new Pool_UnitState();
        private Pool_UnitList<Pooled_BehaviorUnit> m_parentList;

        public Pool_UnitState state() {
            return m_state;
        }

        public void setParentList(object parentList) {
            // If the given list is not a Pool_UnitList<Pooled_BehaviorUnit>, the cast yields null
            // and restore does nothing.
            m_parentList = parentList as Pool_UnitList<Pooled_BehaviorUnit>;
        }

        /// <summary>
        /// 回收到池中；已闲置的单元不受影响
        /// </summary>
        public virtual void restore() {
            if (m_parentList != null) {
                m_parentList.restoreUnit(this);
            }
        }
    }
}
