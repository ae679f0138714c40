/*
 * Shows loading progress once the layer opens, then switches to the game scene and opens its main
 * layer and status bar.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SplashLayer : BaseLayer {
	[Header("进度条")]
	public Slider loadSlider;

	[Header("百分比")]
	public Text loadSliderText;

	public override void OnShow(object obj) {
		base.OnShow(obj);

		StartCoroutine(WaitForLoad());
	}

	IEnumerator WaitForLoad() {
		float timer = 0;

		// Waits for loading to finish and at least one second to pass; e.g. a percent of 0.456
		// rounds to 0.46 and shows 46%.
		while (MonoSingleton<ResourceManager>.Instance.loadPercent < 1 || timer < 1) {
			timer += Time.deltaTime;

			loadSliderText.text = (int)(System.Math.Round(MonoSingleton<ResourceManager>.Instance.loadPercent, 2) * 100) + "%";

			loadSlider.value = MonoSingleton<ResourceManager>.Instance.loadPercent;

			yield return null;
		}

		yield return SceneManager.LoadSceneAsync("Game");

		MonoSingleton<UIMgr>.Instance.ShowLayer(Enums.LayerId.LayerMain);
		MonoSingleton<UIMgr>.Instance.ShowDlg(Enums.DlgId.StatusBarDlg);
	}

	private void Update() {
	}
}
