/*
 * Lets a grid item be dragged between slots, merged with an equal item, dropped on the discard
 * area or on the main display, or opened by a click when it is a gift. When a drag begins, the
 * item is lifted to a top-level parent, a faded copy marks its old slot, and merge candidates
 * light up. When it ends, the copy is cleared and the drop target's tags decide the outcome. The
 * layout is then saved and the main layer refreshed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class DragOnPic : BaseImage, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerExitHandler, IPointerClickHandler {
	[SerializeField]
	private Text _id;
	private Transform myParent;
	private Transform tempParent;
	private CanvasGroup cg;
	private RectTransform rt;
	private Vector3 newPosition;
	private DragOnPic go;
	private GameObject targetObj;
	private bool achieveValue;
	private int _needNum;
	public int giftId = -1;

	public Text _Id {
		get {
			return _id;
		}
	}

	void Awake() {
		if (gameObject.GetComponent<CanvasGroup>() == null) {
			cg = gameObject.AddComponent<CanvasGroup>();
		} else {
			cg = gameObject.GetComponent<CanvasGroup>();
		}

		rt = GetComponent<RectTransform>();

		// This is the drag parent once the guide step is finished, and it requires an object named
		// UIMgr in the scene.
		tempParent = GameObject.Find("UIMgr").transform;
	}

	public void OnBeginDrag(PointerEventData eventData) {
		if (id == -1) return;


		myParent = transform.parent;

		// Lets the pointer see through the item, so pointerEnter reports the slot or area
		// underneath rather than the item itself.
		cg.blocksRaycasts = false;

		if (!AppData.Instance.completeGuids.Contains(Constants.GuideId.SynthesisTank)) {
			transform.SetParent(MonoSingleton<OutPoint>.Instance.outPointParent);
		} else {
			transform.SetParent(tempParent);
		}


		// Faded clone left in the old slot as a placeholder; OnEndDrag destroys it.
		go = Instantiate(this, myParent);

		go.transform.localPosition = Vector3.zero;

		go.transform.GetComponent<Image>().color = new Color(1, 1, 1, 0.3f);

		if (AirportManager.Instance.CanMergePlane() != null) {
			foreach (var box in AirportManager.Instance.CanMergePlane()) {
				// Lights other slots holding the same id while id is below the configured tank
				// count, since those pairs can merge.
				if (box.IsNotEmpty() && box.PlaneID() == id && box.gameObject != myParent.parent.gameObject && id < MonoSingleton<ConfigManager>.Instance.tankConfig.infos.Count) {
					box.bg.SetActive(true);
				}
			}
		}

		MonoSingleton<EventManager>.Instance.TriggerEvent(EventKey.EventShowDel);
	}

	void IDragHandler.OnDrag(PointerEventData eventData) {
		GameObject target = eventData.pointerEnter;

		if (id == -1) return;

		if (target && target.transform.parent.tag == "Box") {
			if (targetObj != null && targetObj != target) {
				targetObj.GetComponent<Image>().color = Color.white;
			}

			target.transform.GetComponent<Image>().color = new Color(0.8f, 0.8f, 0.8f, 1);

			targetObj = target;
		}

		RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, Input.mousePosition, eventData.enterEventCamera, out newPosition);

		transform.position = newPosition;
	}

	public void OnEndDrag(PointerEventData eventData) {
		if (id == -1) return;


		// After the lift the slot holds only the placeholder clone; Destroy is deferred to frame
		// end, so indexing children here still works.
		if (myParent.childCount > 0) {
			for (int i = 0; i < myParent.childCount; i++) {
				Destroy(myParent.GetChild(i).gameObject);
			}
		}

		if (AirportManager.Instance.CanMergePlane() != null) {
			foreach (var box in AirportManager.Instance.CanMergePlane()) {
				if (box.IsNotEmpty() && box.PlaneID() == id) {
					box.bg.SetActive(false);
				}
			}
		}

		MonoSingleton<EventManager>.Instance.TriggerEvent(EventKey.EventHideDel);

		GameObject target = eventData.pointerEnter;

		if (target == null) {
			transform.SetParent(myParent);

			transform.localPosition = Vector3.zero;

			AirportManager.Instance.SaveAirInfo();

			cg.blocksRaycasts = true;
			MainLayer.Instance.OnRefresh();
		} else {
			if (target && target.tag == "Box" || target.transform.parent.tag == "Box") {
				if (target.tag == "Box") {
					if (target.transform.childCount == 0 && target.tag == "Box") {
						transform.SetParent(target.transform);
						transform.localPosition = Vector3.zero;
					} else {
						transform.SetParent(myParent);
						transform.localPosition = Vector3.zero;
					}
				} else if (target.transform.parent.tag == "Box") {
					// Dropping on an equal item merges the two into this one, which takes the
					// target's slot.
					if (target.GetComponent<BaseImage>() && target.GetComponent<BaseImage>().id == id && id < MonoSingleton<ConfigManager>.Instance.tankConfig.infos.Count) {
						// Two equal tanks of id 30 are swapped and never merged.
						if (id == 30) {
							transform.SetParent(target.transform.parent);
							transform.localPosition = Vector3.zero;


							target.transform.SetParent(myParent);
							target.transform.localPosition = Vector3.zero;
							AirportManager.Instance.SaveAirInfo();
							cg.blocksRaycasts = true;
							MainLayer.Instance.OnRefresh();
							return;
						}

						MonoSingleton<UIMgr>.Instance.AddTaskNum(TaskIndex.addHeCheng, 0);
						StartCoroutine(MonoSingleton<UIMgr>.Instance.ShowRed());

						Destroy(target);

						// The target is removed only at the end of the frame, so its parent can
						// still be read here and below.
						transform.SetParent(target.transform.parent);
						transform.localPosition = Vector3.zero;

						// Experience gained is 2^(id-2)*2, e.g. merging two id 4 items adds 8.
						AppData.Instance.curLevelExp += Mathf.Pow(2, id - 2) * 2;

						target.transform.parent.parent.GetComponent<Box>().ShowMerge(gameObject);

						// Merging two items at the top level unlocks the next, e.g. two 5s with
						// max 5 raise it to 6.
						if (AppData.Instance.curMaxTankLevel < id + 1) {
							AppData.Instance.curMaxTankLevel++;

							AppData.Instance.tankIds.Add(AppData.Instance.curMaxTankLevel);

							MonoSingleton<UIMgr>.Instance.ShowDlg(Enums.DlgId.DlgMerge, id);
							AirportManager.Instance.SaveAirInfo();

						}

						achieveValue = false;
					} else if (target.GetComponent<BaseImage>() && target.GetComponent<BaseImage>().id < 1) {
						transform.SetParent(myParent);
						transform.localPosition = Vector3.zero;
					} else {
						transform.SetParent(target.transform.parent);
						transform.localPosition = Vector3.zero;


						target.transform.SetParent(myParent);
						target.transform.localPosition = Vector3.zero;
					}
				}
			} else if (target.tag == "DelArea") {
				target.transform.GetChild(0).GetComponent<Animator>().Play("CloudAnim");
				transform.SetParent(target.transform);
				transform.localPosition = Vector3.zero;
				transform.gameObject.SetActive(false);
				Destroy(gameObject);
				// Discard value is 3.1^(id-2)*1600 times a growth factor raised to the id's coin
				// rate; for id 2 with rate 0 it is 1600.
				MonoSingleton<UIMgr>.Instance.GetLayer<MainLayer>(Enums.LayerId.LayerMain).DelAreaPlane(Mathf.Pow(3.1f, id - 2) * 1600 *  Mathf.Pow(id > 1 ? 1.175f : 1.07f, (float)AppData.Instance.coinRatesDic[id]));
			} else if (target.tag == "AirportMain") {
				MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.SwithTank, false, null, 6);
				transform.SetParent(myParent);
				transform.localPosition = Vector3.zero;

				// Dropping on the main display equips the item as the current tank and returns it
				// to its slot.
				AppData.Instance.curTank = id;
				MonoSingleton<Attribute>.Instance.AttributeRefresh(id);

				MonoSingleton<MainTanks>.Instance.showPlayer.SelectTank(AppData.Instance.curTank);
			} else {
				transform.SetParent(myParent);
				transform.localPosition = Vector3.zero;
			}

			// This is the shared ending for every non-null target except the id 30 swap: save,
			// restore raycasts and refresh.
			AirportManager.Instance.SaveAirInfo();

			cg.blocksRaycasts = true;
			MainLayer.Instance.OnRefresh();
		}
	}

	public void OnPointerExit(PointerEventData eventData) {
		GameObject target = eventData.pointerEnter;

		// Clears the hover tint left by OnDrag when the pointer leaves a slot image.
		if (target.transform.parent.tag == "Box") {
			target.transform.GetComponent<Image>().color = new Color(1, 1, 1, 1);
		}
	}

	public void OnPointerClick(PointerEventData eventData) {
		GameObject target = eventData.pointerEnter;

		// Only a gift (id -1) reacts: a Tank prefab spawns in its slot at zero scale, using giftId
		// when set.
		if (target.GetComponent<BaseImage>() && target.GetComponent<BaseImage>().id == -1) {
			GameObject go = Instantiate(Resources.Load<GameObject>("TankUIPrefabs/Tank"), target.transform.parent);

			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.zero;

			DragOnPic dragOnPic = go.GetComponent<DragOnPic>();

			if (target.GetComponent<DragOnPic>().giftId != -1) {
				dragOnPic.id = target.GetComponent<DragOnPic>().giftId;
			}

			dragOnPic.Refresh();
			dragOnPic.GetComponent<Image>().sprite = Resources.Load<Sprite>(string.Format("TankSprites/{0}", dragOnPic.id));

			// Gives a bonus of 1 or 2 levels, because the int overload excludes the upper bound.
			int upgrade = Random.Range(1, 3);

			// Finishes the opening: plays the sound and box particles, adds the bonus on success,
			// shows the new tank, removes the gift and saves.
			System.Action<bool> action = (isSuccess) => {
				MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.BoxOpen, false, null, 6);

				target.transform.parent.parent.transform.GetComponent<Box>()._particle.Play();

				if (isSuccess) {
					dragOnPic.id += upgrade;
				}

				dragOnPic.Refresh();
				dragOnPic.GetComponent<Image>().sprite = Resources.Load<Sprite>(string.Format("TankSprites/{0}", dragOnPic.id));
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = Vector3.one;

				target.gameObject.SetActive(false);
				Destroy(target.gameObject);

				AirportManager.Instance.SaveAirInfo();

			};

			bool isShow = Random.Range(0f, 1f) < -1f;
			if (isShow && AppData.Instance.curMaxTankLevel > 3) {
				target.transform.parent.parent.transform.GetComponent<Box>().StopGiftBoxCoroutine();
				MonoSingleton<UIMgr>.Instance.ShowDlg(Enums.DlgId.DlgAdvanced, new Dictionary<string, object>() {
					{"id", dragOnPic.id},
					{"upgrade", upgrade},
					{"callback", action}
				});
			} else {
				// Opens the gift with no bonus, so the tank keeps its first id.
				action.Invoke(false);
				go.transform.localScale = Vector3.one;
			}
		}
	}

	public override void Refresh() {
		base.Refresh();

		if (_id != null) {
			_id.text = id.ToString();
		}
	}
}
