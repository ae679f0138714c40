/*
 * Shows one bullet model from a list and spins it: each frame the target turns about the y axis by
 * speed degrees, and Info shows only the entry at the given index and resets its rotation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class ShowBullet : MonoSingleton<ShowBullet> {

	public List<GameObject> bulletList;

	[Header("旋转物体")]
	public Transform toObj;
	public int showBulleId;

	private Vector3 v3 = new Vector3(0, 1, 0);   // 旋转方向

	// 速度
	[Header("速度")]
	private float speed = 2f;

	private void OnEnable() {
		Info(AppData.Instance.bulletId);
	}


	// Update is called once per frame
	void Update() {
		toObj.Rotate(v3, speed);
	}

	public void Info(int id) {
		for (int i = 0; i < bulletList.Count; i++) {
			if (id == i) {
				showBulleId = id;
				bulletList[i].SetActive(true);
				toObj.localRotation = Quaternion.Euler(0f, 0f, 0f);
			} else {
				bulletList[i].SetActive(false);
			}
		}
	}
}
