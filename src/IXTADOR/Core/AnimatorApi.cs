using System;
using UnityEngine;

namespace IXTADOR.Core
{
    /// <summary>
    /// Sets parameters on the Animator of the same object and calls back when its state is over.
    /// </summary>
    public class AnimatorApi : MonoBehaviour
    {
        public void SetBool(string name, Action action)
        {
            GetComponent<Animator>().SetBool(name, true, action);
        }
    }
}
