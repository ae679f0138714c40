/*
 * Shows only the character at the given list index, which on enable is the saved choice; an index
 * outside the list hides every entry but is still stored.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class ShowPeople : MonoSingleton<ShowPeople> {

	[Header("展示的角色")]
	public List<GameObject> peopleList;

	public int index;

	private void OnEnable() {
		Info(AppData.Instance.peopleId);
	}

	// Update is called once per frame
	void Update() {

	}

	public void Info(int id) {
		for (int i = 0; i < peopleList.Count; i++) {
			if (id == i) {
				peopleList[i].SetActive(true);
			} else {
				peopleList[i].SetActive(false);
			}
		}

		index = id;
	}
}
