using UnityEngine;
using DG.Tweening;
using Enums;
using JalveTia;

/// <summary>
/// 激光炮
/// </summary>
public class Jiguangpao : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Plays the laser sound, with no check on state, so it can be called from an animation event.
    /// </summary>
    public void PlaySound()
    {
        SoundManager.Instance.Play(SoundId.JiGuang);
    }
}
