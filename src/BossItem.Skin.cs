/*
 * Holds the boss id and the spawned model that BaseBoss assigns.
 */
using UnityEngine;
using IXTADOR.Core;

public partial class BossItem
{
    public int Id;
    public GameObject tanKeObj;
}
