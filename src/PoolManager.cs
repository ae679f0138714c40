/*
 * Singleton component whose Start and Update are empty; it holds no state.
 */
using UnityEngine;

public class PoolManager : MonoSingleton<PoolManager>
{
    private void Start()
    {

    }

    private void Update()
    {

    }
}
