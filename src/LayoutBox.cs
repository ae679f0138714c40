/*
 * Arranges the active boxes into a centred grid of about three rows and picks boxes by their
 * content. Awake hides every box, so only boxes activated before Start get placed, and
 * RefreshLayout must run again whenever that set changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class LayoutBox : MonoBehaviour {
	public List<Box> boxes;

	private float w = 170;
	private float h = 150;

	private int maxCol;
	private int maxRow;
	private int row;
	private int col;
	private float x;
	private float y;

	private void Awake() {
		foreach (var box in boxes) {
			box.gameObject.SetActive(false);
		}
	}

	private void Start() {
		RefreshLayout();
	}

	public void RefreshLayout() {
		List<Box> filterBoxes = boxes.Where(item => item.gameObject.activeSelf).ToList();

		// The column count is the active count divided by 3, rounded up, and the row count follows
		// from it. For example, 7 boxes give 3 columns and 3 rows: full rows sit at x -170, 0 and
		// 170, and the single box in the short last row is centred at 0.
		maxCol = filterBoxes.Count / 3 + (filterBoxes.Count % 3 == 0 ? 0 : 1);
		// With no active boxes there is nothing to lay out.
		if (maxCol == 0) return;
		maxRow = filterBoxes.Count / maxCol + (filterBoxes.Count % maxCol == 0 ? 0 : 1);

		for (int i = 0; i < filterBoxes.Count; i++) {
			row = i / maxCol;
			col = i % maxCol;

			x = col * w - 0.5f * w * (row == maxRow - 1 && filterBoxes.Count % maxCol != 0 ? filterBoxes.Count % maxCol : maxCol) + 0.5f * w;
			y = -row * h;

			filterBoxes[i].transform.localPosition = new Vector2(x, y);
		}
	}

	public Box GetEmptyBox() {
		List<Box> filterBoxes = boxes.Where(item => item.gameObject.activeSelf).ToList();

		List<Box> emptyBoxes = filterBoxes.Where(box => box.IsEmpty()).ToList();

		if (emptyBoxes.Count == 0) {
			return null;
		}

		int index = UnityEngine.Random.Range(0, emptyBoxes.Count);
		//开启新手引导后的第一个
		if (!AppData.Instance.completeGuids.Contains(Constants.GuideId.SynthesisTank)) {
			index = 0;
		}

		return emptyBoxes[index];
	}

	public List<Box> GetNotEmptyBox() {
		List<Box> filterBoxes = boxes.Where(item => item.gameObject.activeSelf).ToList();

		List<Box> emptyBoxes = filterBoxes.Where(box => box.IsNotEmpty()).ToList();

		// Returns null rather than an empty list when no box is filled; callers check for null.
		if (emptyBoxes.Count == 0) {
			return null;
		}

		return emptyBoxes;
	}
}
