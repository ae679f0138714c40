/*
 * Drives the main-menu tank display. ShowType picks which typeList object is shown and places it.
 * Update spins showPlayer while rotateBool is set. RandomNum plays a character animation chosen
 * through AppData. TankDown moves the door and the model with DOTween, and ShowCannon fires a
 * timed run of 13 confetti cannons. Start calls ShowType(0), which shows typeList[0] and [2] and
 * plays AppData's stored animation.
 */
using Enums;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using JalveTia;

/// <summary>
/// 主界面展示坦克的类
/// </summary>
public class MainTanks : MonoSingleton<MainTanks>
{
    public ShowPlayer showPlayer;
    [SerializeField] GameObject _stage;
    [SerializeField] GameObject door;
    [SerializeField] ParticleSystem _effect;
    [SerializeField] GameObject cannonPoint;
    [SerializeField] List<ParticleSystem> cannons;
    public Animation changeSize;

    /// <summary>
    /// Read-only access to the serialized particle effect and stage objects.
    /// </summary>
    public ParticleSystem effect
    {
        get { return _effect; }
    }
    public GameObject stage
    {
        get { return _stage; }
    }
    [Header("类型")]
    public List<GameObject> typeList;

    [Header("底座")]
    public GameObject dizuo;

    [Header("出场动画")]
    public List<Animation> inAnim;

    [Header("动画节点")]
    public List<Animation> anim;

    [Header("灯光")]
    public GameObject lightObj;

    [Header("是否旋转")]
    public bool rotateBool = true;
    [Header("播放的动作id")]
    public int animIndex = 0;

    // Start is called before the first frame update
    void Start()
    {
        ShowType(0);
    }
    /// <summary>
    /// Multiplier on touch drag distance in OnRotate. The idle spin in Update uses its own fixed
    /// step.
    /// </summary>
    float speed = 0.5f;
    // Update is called once per frame
    void Update()
    {
        if (rotateBool)
        {
            // The spin is 0.2 degrees per frame with no deltaTime, so its speed follows the frame
            // rate.
            showPlayer.gameObject.transform.Rotate(Vector3.up * 0.2f);
        }
    }
    /// <summary>
    /// 主界面坦克下降
    /// </summary>
    public void TankDown()
    {
        // Both tweens take 0.6 s in world space: the door drops to y = -6 and showPlayer moves to
        // y = 99.
        door.transform.DOMoveY(-6f, 0.6f);
        showPlayer.transform.DOMoveY(99f, 0.6f);
    }
    /// <summary>
    /// 重置坦克位置
    /// </summary>
    public void TankResPos()
    {
        // Only the door is reset, to its parent's origin. showPlayer keeps the position TankDown
        // gave it.
        door.transform.localPosition = Vector3.zero;
    }
    /// <summary>
    /// A one-finger drag turns showPlayer about its up axis by the horizontal delta times speed. A
    /// 10-pixel move right turns it by -5 degrees. Both branches apply the same formula, and zero
    /// movement turns nothing.
    /// </summary>
    void OnRotate()
    {
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                Vector3 Track = (Vector3)Input.GetTouch(0).deltaPosition;
                float move_x = Track.x;//x方向的移动；

                if (move_x > 0)
                {
                    Debug.Log("向左...");
                    showPlayer.transform.Rotate(-Vector3.up * move_x * speed);
                }
                if (move_x < 0)
                {
                    Debug.Log("向右...");
                    showPlayer.transform.Rotate(-Vector3.up * move_x * speed);
                }
            }
        }
    }
    Coroutine cannonCor;
    public void ShowCannon()
    {
        // Stops a sequence that is already running before starting a new one, so two coroutines
        // never toggle the same cannon children at once.
        if (cannonCor != null)
        {
            StopCoroutine(cannonCor);
            cannonCor = null;
        }
        cannonCor = StartCoroutine(IShowCannon());
    }
    IEnumerator IShowCannon()
    {
        // Waits one frame before the cannon root is shown.
        yield return null;
        cannonPoint.SetActive(true);
        foreach (var cannon in cannons)
        {
            // Child 1 of every cannon is switched on here. Each one is switched off again after
            // its own cannon plays and waits 0.15 s. The list needs at least 13 entries, each with
            // two or more children. The whole run lasts about 13 × 0.15 = 1.95 s plus one frame.
            cannon.transform.GetChild(1).gameObject.SetActive(true);
        }
       
        cannons[0].Play();
        SoundManager.Instance.Play(SoundId.SuccessCaidai);
        yield return new WaitForSeconds(0.15f);
        cannons[0].transform.GetChild(1).gameObject.SetActive(false);

        cannons[1].Play();
        SoundManager.Instance.Play(SoundId.SuccessCaidai);
        yield return new WaitForSeconds(0.15f);
        cannons[1].transform.GetChild(1).gameObject.SetActive(false);

        cannons[2].Play();
        SoundManager.Instance.Play(SoundId.SuccessCaidai);
        yield return new WaitForSeconds(0.15f);
        cannons[2].transform.GetChild(1).gameObject.SetActive(false);

        cannons[3].Play();
        SoundManager.Instance.Play(SoundId.SuccessCaidai);
        yield return new WaitForSeconds(0.15f);
        cannons[3].transform.GetChild(1).gameObject.SetActive(false);

        cannons[4].Play();
        SoundManager.Instance.Play(SoundId.SuccessCaidai);
        yield return new WaitForSeconds(0.15f);
        cannons[4].transform.GetChild(1).gameObject.SetActive(false);

        cannons[5].Play();
        SoundManager.Instance.Play(SoundId.SuccessCaidai);
        yield return new WaitForSeconds(0.15f);
        cannons[5].transform.GetChild(1).gameObject.SetActive(false);

        cannons[6].Play();
        SoundManager.Instance.Play(SoundId.SuccessCaidai);
        yield return new WaitForSeconds(0.15f);
        cannons[6].transform.GetChild(1).gameObject.SetActive(false);

        cannons[7].Play();
        SoundManager.Instance.Play(SoundId.SuccessCaidai);
        yield return new WaitForSeconds(0.15f);
        cannons[7].transform.GetChild(1).gameObject.SetActive(false);

        cannons[8].Play();
        SoundManager.Instance.Play(SoundId.SuccessCaidai);
        yield return new WaitForSeconds(0.15f);
        cannons[8].transform.GetChild(1).gameObject.SetActive(false);

        cannons[9].Play();
        SoundManager.Instance.Play(SoundId.SuccessCaidai);
        yield return new WaitForSeconds(0.15f);
        cannons[9].transform.GetChild(1).gameObject.SetActive(false);

        cannons[10].Play();
        SoundManager.Instance.Play(SoundId.SuccessCaidai);
        yield return new WaitForSeconds(0.15f);
        cannons[10].transform.GetChild(1).gameObject.SetActive(false);

        cannons[11].Play();
        SoundManager.Instance.Play(SoundId.SuccessCaidai);
        yield return new WaitForSeconds(0.15f);
        cannons[11].transform.GetChild(1).gameObject.SetActive(false);

        cannons[12].Play();
        SoundManager.Instance.Play(SoundId.SuccessCaidai);
        yield return new WaitForSeconds(0.15f);
        cannons[12].transform.GetChild(1).gameObject.SetActive(false);

        // Hides the cannon root once the last cannon's wait ends.
        cannonPoint.SetActive(false);
    }
    /// <summary>
    /// Shows only typeList[id], hides dizuo, then places the models. With da false and id 0,
    /// entries 0 and 2 stand side by side at 0.8 scale, the spin angle resets and the stored
    /// animation plays. Other ids centre entry 2 at 0.85 or 1 scale, depending on App.longScreen.
    /// With da true, entry 0 stands alone at full scale on dizuo.
    /// </summary>
    public void ShowType(int id, bool da = false)
    {
        if (dizuo != null)
        {
            dizuo.SetActive(false);
        }
        // An id outside the list hides every entry. The branches below index entries 0 and 2
        // directly, so they need at least three entries.
        if (typeList.Count != 0)
        {
            for (int i = 0; i < typeList.Count; i++)
            {
                if (id == i)
                {
                    typeList[i].SetActive(true);
                }
                else
                {
                    typeList[i].SetActive(false);
                }
            }
        }
        if (!da)
        {
            if (id == 0)
            {
                showPlayer.transform.localRotation = Quaternion.Euler(0, 121, 0);
                rotateBool = true;
                // Turns entry 2 back on, because the loop above hid it when id is 0.
                typeList[0].gameObject.SetActive(true);
                typeList[2].gameObject.SetActive(true);
                RandomNum(AppData.Instance.peopleId, AppData.Instance.animationId);
                typeList[0].transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                typeList[0].transform.localPosition = new Vector3(-0.48f, 99.666f, -0.142f);
                typeList[2].transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                typeList[2].transform.localPosition = new Vector3(0.3f, 99.8f, -0.16f);
            }
            else
            {
                typeList[2].transform.localPosition = new Vector3(0, 99.8f, 0.068f);
                // Normal screens get 0.85 scale and long screens get full scale.
                if (!MonoSingleton<App>.Instance.longScreen)
                {
                    typeList[2].transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
                }
                else
                {
                    typeList[2].transform.localScale = new Vector3(1f, 1f, 1f);
                }
            }
        }
        else
        {
            // Here typeList[2] is hidden even when id is 2, and dizuo stays visible unless the
            // RunDlg check below hides it.
            dizuo.SetActive(true);
            rotateBool = true;
            typeList[0].gameObject.SetActive(true);
            typeList[2].gameObject.SetActive(false);
            typeList[0].transform.localScale = new Vector3(1F, 1f, 1F);
            if (RunDlg._instance != null)
            {
                // When playerDieBoss is set, the model drops to y 99.6 with no base. Otherwise it
                // stays at 99.8 on dizuo.
                if (RunDlg._instance.playerDieBoss)
                {
                    dizuo.SetActive(false);
                    typeList[0].transform.localPosition = new Vector3(0.068f, 99.6f, 0F);
                }
                else
                {
                    typeList[0].transform.localPosition = new Vector3(0.068f, 99.8f, 0F);
                }
            }
            else
            {
                // With no RunDlg instance, the model uses the normal 99.8 height.
                typeList[0].transform.localPosition = new Vector3(0.068f, 99.8f, 0F);
            }
        }
    }

    public void PlayInAnim(int index)
    {
        // Plays the clip named "ChangeSize" on the chosen entrance animation.
        inAnim[index].Play("ChangeSize");
    }
    /// <summary>
    /// 随机
    /// </summary>
    int _id = 0;
    /// <summary>
    /// _id keeps the last character index and id the last animation index passed to RandomNum.
    /// </summary>
    int id = 0;
    /// <summary>
    /// peopleIndex indexes anim, and _animIndex indexes AppData.animNameStr. Both must be in range.
    /// </summary>
    public void RandomNum(int peopleIndex, int _animIndex)
    {
        _id = peopleIndex;
        id = _animIndex;
        // Copies the animation index into the public animIndex, then plays it. For example,
        // RandomNum(1, 2) plays the clip named animNameStr[2] on anim[1].
        animIndex = id;
        anim[_id].Play(AppData.Instance.animNameStr[animIndex]);
    }
    /// <summary>
    /// 随机动作
    /// </summary>
    public void RandomAnim()
    {
    }
}
