/*
 * Every member, including the trigger handler, has an empty body, so entering this trigger does
 * nothing.
 */
using UnityEngine;

public class DeadTrigger : MonoBehaviour
{
    public DeadTrigger() 
    {
    
    }

    private void Start()
    {
        
    }

    private void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
    }

}
