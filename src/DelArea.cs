/*
 * Animates the drop zone for discarded items: while enabled it listens for the show and hide
 * events raised by drags, and tweens its image colour and scale over 0.3 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class DelArea : MonoBehaviour {
	private void OnEnable() {
		MonoSingleton<EventManager>.Instance.AddEvent(EventKey.EventShowDel, ShowDel);

		MonoSingleton<EventManager>.Instance.AddEvent(EventKey.EventHideDel, HideDel);
	}

	private void OnDisable() {
		MonoSingleton<EventManager>.Instance.DelEvent(EventKey.EventShowDel, ShowDel);

		MonoSingleton<EventManager>.Instance.DelEvent(EventKey.EventHideDel, HideDel);
	}

	public void ShowDel() {
		transform.GetComponent<Image>().DOColor(Color.white, 0.3f);

		transform.GetComponent<RectTransform>().DOScale(Vector3.one, 0.3f);
	}

	/// <summary>
	/// Resting state is 70% opacity and 70% scale.
	/// </summary>
	public void HideDel() {
		transform.GetComponent<Image>().DOColor(new Color(1, 1, 1, 0.7f), 0.3f);

		transform.GetComponent<RectTransform>().DOScale(Vector3.one * 0.7f, 0.3f);
	}
}
