/*
 * Animator extensions that start a state change and register a callback with AnimatorPlayCall.I
 * for when it is over. SetTrigger and SetBool pass false, watching the next state, because the
 * transition happens later. Play passes true and watches the current state, which it switches at
 * once.
 */
using System;
using UnityEngine;

namespace IXTADOR.Core
{
    public static class AnimatorExtension
    {
        public static void SetTrigger(this Animator animater, string name, Action action)
        {
            animater.SetTrigger(name);
            AnimatorPlayCall.I.OnIsPlayOver(animater, false, action);
        }
        public static void SetBool(this Animator animater, string name, bool value, Action action)
        {
            animater.SetBool(name, value);
            AnimatorPlayCall.I.OnIsPlayOver(animater, false, action);
        }
        public static void Play(this Animator animater, string name, Action action)
        {
            animater.Play(name);
            AnimatorPlayCall.I.OnIsPlayOver(animater, true, action);
        }
        /// <summary>
        /// 播放结束后执行
        /// </summary>
        /// <param name="animater"></param>
        /// <param name="isCurrent">监测当前状态state（）还是下一个状态nextstate（）</param>
        /// <param name="action"></param>
        public static void OnOver(this Animator animater, bool isCurrent, Action action)
        {
            AnimatorPlayCall.I.OnIsPlayOver(animater, isCurrent, action);
        }
    }
}
