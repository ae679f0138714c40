/*
 * Shows the player's chosen tank model, restores the saved one on start, and works out which tank
 * a trial run lends.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShowPlayer : MonoSingleton<ShowPlayer> {
	[SerializeField]
	private List<GameObject> tanks;

	[Header("体验坦克的ID")]
	public int experienceID;

	private Vector3 v3 = new Vector3(-40.9f, 0, -27.8f);

	void Start() {
		SelectTank(AppData.Instance.curTank);
	}

	public void SelectTank(int id) {
		for (int i = 0; i < tanks.Count; i++) {
			// Tank ids are 1-based while the list and nowPlayerID are 0-based, so id 1 shows the
			// first model.
			if (i == id - 1) {
				tanks[i].SetActive(true);
				AppData.Instance.nowPlayerID = i;

				MonoSingleton<MainTanks>.Instance.changeSize.Play("ChangeSize");

				MonoSingleton<MainTanks>.Instance.effect.gameObject.transform.localPosition = v3;
				MonoSingleton<MainTanks>.Instance.effect.gameObject.transform.localRotation = Quaternion.Euler(-93, -90, 90);
				MonoSingleton<MainTanks>.Instance.effect.Play();
			} else {
				tanks[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// This only applies after dying to a boss. The trial tank is two above the current one, or the
	/// shown tank when the current one is below it, capped at 27. For example, current 20 gives 22
	/// and current 26 gives 27.
	/// </summary>
	public int Experience() {
		if (RunDlg._instance != null && RunDlg._instance.playerDieBoss) {
			if (AppData.Instance.curTank >= 27) {
				experienceID = 27;
			} else if (AppData.Instance.curTank < RunDlg._instance.showTankeId) {
				experienceID = RunDlg._instance.showTankeId;
			} else if (AppData.Instance.curTank + 2 >= 27) {
				experienceID = 27;
			} else {
				experienceID = AppData.Instance.curTank + 2;
			}

			MonoSingleton<Attribute>.Instance.AttributeRefresh(experienceID);

			Debug.LogError(experienceID);
		}

		return experienceID;
	}
}
