/*
 * Plays one-shot and looping clips by adding AudioSource components to its own GameObject, with
 * clips loaded from Resources under Sounds. Instance is set by Init, not Awake, so Init must run
 * before other code uses SoundControl.Instance. Player.main must exist before any play call.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundControl : MonoBehaviour
{
    public static SoundControl Instance;

    AudioSource BG;
    List<AudioSource> audioSources = new List<AudioSource>();
    AudioSource needToDestroy;

    public void Init()
    {
        Instance = this;
    }

    public void PlaySound(string s, float _pitch = 1f)
    {
        // A SoundOpen value of 1 means muted, so nothing is loaded or played.
        if (Player.main.SoundOpen == 1)
            return;
        ResourceManager.LoadRes(ResourceDefine.Sounds + s,
            (h) =>
            {
                AudioClip a = h[0] as AudioClip;
                // Each call adds a new source, so sounds overlap instead of cutting each other
                // off; Update removes finished ones.
                var audio = gameObject.AddComponent<AudioSource>();
                audioSources.Add(audio);
                audio.clip = a;
                audio.volume = 0.5f;
                audio.pitch = _pitch;
                audio.Play();
            }
        );
    }

    public void PlaySoundBG(string s, float _pitch = 1f)
    {
        if (Player.main.SoundOpen == 1)
            return;
        // Keeps a single background source by destroying the old one before loading the new one.
        if (BG != null)
            StopBG();
        ResourceManager.LoadRes(ResourceDefine.Sounds + s,
            (h) =>
            {
                AudioClip a = h[0] as AudioClip;
                BG = gameObject.AddComponent<AudioSource>();
                BG.loop = true;
                BG.clip = a;
                BG.pitch = _pitch;
                BG.Play();
            }
        );
    }

    public void SetBGPitch(float _pitch = 0)
    {
        // Pitch changes are also ignored while muted or with no background source.
        if (Player.main.SoundOpen == 1)
            return;
        if (BG == null)
            return;
        BG.pitch = _pitch;
    }

    public void StopBG()
    {
        Destroy(BG);
    }
    private void Update()
    {
        // Removing inside the forward loop shifts the next source into index i, so that source is
        // checked on the next frame.
        for (int i = 0; i < audioSources.Count; i++)
        {
            needToDestroy = audioSources[i];
            if (!needToDestroy.isPlaying)
            {
                audioSources.Remove(needToDestroy);
                Destroy(needToDestroy);
            }
        }
    }
}
