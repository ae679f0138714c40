/*
 * Holds a unit's pool status as a Pool_Type value in the settable InPool property.
 */
using UnityEngine;

namespace JalveTia.Pool {
    public class Pool_UnitState {
        /** 构造器 */
        public Pool_UnitState() {
        }

        /** 是否在池中静置 */
        public Pool_Type InPool { get; set; }
    }




}
