using UnityEngine;

/// <summary>
/// Public entry points for the Ready and Go countdown sounds, meant to be called by something else
/// on cue.
/// </summary>
public class SoundPlay : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PlayeReady() {
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Ready);
    }
    public void PlayGo()
    {
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Go);
    }
}
