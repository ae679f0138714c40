/*
 * Exposes the stage object and the rotating plane display through its singleton instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class AirportMainView : MonoSingleton<AirportMainView>
{
    public GameObject stage;

    public AirPortRotate airPortRotate;
}
