/*
 * Holds explosion settings (power, radius, upward force) and a bomb object and rigidbody. Detonate
 * and FixedUpdate have empty bodies, so calling Detonate has no effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class CubeBomb : MonoBehaviour
{
    public GameObject bomb;
    public Rigidbody rb;
    public float power = 10.0F;
    public float radius = 5.0F;
    public float upforce = 1.0F;


    public void Detonate()
    {

    }

    void FixedUpdate()
    {
        
    }

}
