/*
 * Idle/work pool enum, plus the interface pooled units implement to report their state and
 * restore.
 */
using UnityEngine;

namespace JalveTia.Pool
{
    public enum Pool_Type
    {
        Idle,
        Work
    }
    public interface Pool_Unit {
        Pool_UnitState state();
        void setParentList(object parentList);
        void restore();
    }
}
