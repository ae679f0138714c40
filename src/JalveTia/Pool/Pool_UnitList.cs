/*
 * Splits units of one kind between an idle list and a work list. takeUnit reuses or creates a unit
 * and marks it Work, restoreUnit marks it Idle, and both end in OnUnitChangePool so a subclass can
 * react.
 */
using System.Collections.Generic;

namespace JalveTia.Pool {
    /// <summary>
    /// 一种单元的池列表：闲置的单元优先复用，没有时由模板创建
    /// </summary>
    public abstract class Pool_UnitList<T> where T : class, Pool_Unit {

        protected object m_template;
        protected int m_createdNum;

        private List<T> m_idleList = new List<T>();
        private List<T> m_workList = new List<T>();

        public void setTemplate(object template) {
            m_template = template;
        }

        public UT takeUnit<UT>() where UT : T {
            UT _unit = default(UT);
            // Takes the first idle unit that is a UT. For example, with idle [A of type X, B of
            // type Y], takeUnit<Y> returns B and leaves A idle.
            for (int i = 0; i < m_idleList.Count; i++) {
                if (m_idleList[i] is UT) {
                    _unit = (UT)m_idleList[i];
                    m_idleList.RemoveAt(i);
                    break;
                }
            }
            if (_unit == null) {
                _unit = (UT)createNewUnit<UT>();
                m_createdNum++;
                _unit.setParentList(this);
            }
            m_workList.Add(_unit);
            _unit.state().InPool = Pool_Type.Work;
            OnUnitChangePool(_unit);
            return _unit;
        }

        public void restoreUnit(T unit) {
            // An already idle unit returns early, so restoring it twice never adds it to the idle
            // list twice.
            if (unit.state().InPool == Pool_Type.Idle) {
                return;
            }
            m_workList.Remove(unit);
            m_idleList.Add(unit);
            unit.state().InPool = Pool_Type.Idle;
            OnUnitChangePool(unit);
        }

        protected abstract T createNewUnit<UT>() where UT : T;

        protected abstract void OnUnitChangePool(T unit);
    }
}
