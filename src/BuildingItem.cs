/*
 * Pooled building unit; every lifecycle hook and Info are empty, so it adds no behaviour beyond
 * its base class.
 */
using UnityEngine;
using JalveTia.Pool;
using IXTADOR.Core;
/// <summary>
/// 建筑单元（远古遗迹）
/// </summary>
public class BuildingItem : Pooled_BehaviorUnit
{
	protected override void OnInitFirst()
    {
		
	}
	
	protected override void OnInitSecond ()
    {
		
	}

    private void OnEnable()
    {
       
    }

    protected override void OnUpdate()
    {
    }

    public void Info()
    {
       
    }
}
