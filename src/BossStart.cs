/*
 * When the "StartMoveBox" trigger is entered, it moves the boss waypoint root 70 units ahead of
 * the player's closeup point in z, flags the player's startBoss, and shows the boss info.
 */
using UnityEngine;

public class BossStart : MonoBehaviour
{

    void Start()
    {
        
    }

    void Update()
    {
        
    }


    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag== "StartMoveBox")
        {
            MonoSingleton<BossInPoint>.Instance.obj.position = new Vector3(0f, 0f, MonoSingleton<Player>.Instance.closeupPoint.position.z + 70f);
            MonoSingleton<Player>.Instance.startBoss = true;
            RunDlg._instance.ShowBossInfo(true);
        }
    }


}
