using System;
using System.Collections;
using UnityEngine;

namespace IXTADOR.Core
{
    /// <summary>
    /// Watches Animator states and runs an action once the watched state has played through.
    /// </summary>
    public class AnimatorPlayCall : MonoBehaviour
    {
        private static AnimatorPlayCall _i;

        public static AnimatorPlayCall I
        {
            get
            {
                if (_i == null)
                {
                    GameObject obj = new GameObject("AnimatorPlayCall");
                    DontDestroyOnLoad(obj);
                    _i = obj.AddComponent<AnimatorPlayCall>();
                }
                return _i;
            }
        }

        /// <param name="isCurrent">监测当前状态state（）还是下一个状态nextstate（）</param>
        public void OnIsPlayOver(Animator animator, bool isCurrent, Action action)
        {
            StartCoroutine(WaitPlayOver(animator, isCurrent, action));
        }

        IEnumerator WaitPlayOver(Animator animator, bool isCurrent, Action action)
        {
            // The state set this frame is entered on the next one; a trigger or bool first waits for
            // its transition to end.
            yield return null;
            while (!isCurrent && animator != null && animator.IsInTransition(0))
            {
                yield return null;
            }
            if (animator == null)
            {
                yield break;
            }
            int hash = animator.GetCurrentAnimatorStateInfo(0).fullPathHash;
            while (animator != null && animator.GetCurrentAnimatorStateInfo(0).fullPathHash == hash && animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1)
            {
                yield return null;
            }
            if (action != null)
            {
                action();
            }
        }
    }
}
