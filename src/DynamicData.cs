/*
 * Singleton holding a running score, starting at 0, and two flags that start true.
 */
using UnityEngine;

public class DynamicData : Singleton<DynamicData> 
{

    public int nowScore = 0;
    public bool isEnd = true;
	public bool isAirportManager = true;
}
