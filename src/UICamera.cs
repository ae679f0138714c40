/*
 * Scene singleton of UICamera through MonoSingleton; Start and Update are empty.
 */
using UnityEngine;

public class UICamera :MonoSingleton<UICamera>
{
	void Start ()
    {
		
	}
	
	
	void Update ()
    {
		
	}
}
