/*
 * Single scene object that plays music and sound effects by clip name. Awake adds a pool of effect
 * AudioSources and one looping music source, and sets their volumes from SettingMgr. It loads
 * every clip under Resources Sounds/Bgm and Sounds/Efx into name-keyed dictionaries, then starts a
 * default track. Each effect takes the first idle pooled source and is dropped when all are busy.
 * Volumes are 0 or 1 as the settings flip, with coroutines for fading music.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class SoundMgr : MonoSingleton<SoundMgr> {
    [SerializeField]
    [Range(0f, 1f)]
    private float efxVolume;

    [SerializeField]
    [Range(0f, 1f)]
    private float bgmVolume;

    private AudioSource[] efxSources;

    private AudioSource bgmSource;

    private Dictionary<string, AudioClip> bgmDictionary = new Dictionary<string, AudioClip>();
    private Dictionary<string, AudioClip> efxDictionary = new Dictionary<string, AudioClip>();

    /// <summary>
    /// Read by Init to size the pool, and the other loops also run to this count, so it has to
    /// equal the array length.
    /// </summary>
    public int efxSourceCount = 10;

    [Range(0.8f, 1f)]
    public float lowPitchRange = .98f;

    [Range(1f, 1.2f)]
    public float highPitchRange = 1.02f;

    public float EfxVolume {
        get {
            return efxVolume;
        }
    }

    public float BgmVolume {
        get {
            return bgmVolume;
        }
    }

    private SoundMgr() {

    }
    private void Awake() {
        if (!InstanceCheck()) {
            return;
        }

        Init();
        PlayBgm("lovely-waltz");
    }

    private void Init() {
        efxSources = new AudioSource[efxSourceCount];
        for (int i = 0; i < efxSourceCount; i++) {
            efxSources[i] = gameObject.AddComponent<AudioSource>();
        }

        bgmSource = gameObject.AddComponent<AudioSource>();
        bgmSource.loop = true;

        // Must come after the sources are added, because both calls write to them.
        ChangeBgmVolume(SettingMgr.Instance.UseBgm ? 1 : 0);
        ChangeEfxVolume(SettingMgr.Instance.UseSound ? 1 : 0);

        SoundLoad();
    }

    private void SoundLoad() {
        Object[] bgms = Resources.LoadAll("Sounds/Bgm/");
        // Every loaded asset is cast to AudioClip, and Add throws when two clips share a name.
        foreach (AudioClip bgm in bgms) {
            bgmDictionary.Add(bgm.name, bgm);
        }

        Object[] efxs = Resources.LoadAll("Sounds/Efx/");
        foreach (AudioClip efx in efxs) {
            efxDictionary.Add(efx.name, efx);
        }
    }

    public void PlayEfx(string _name) {
        AudioSource source = GetAvailableEfxSource();
        if (source) {
            // Reset because a pooled source may still carry a random pitch from PlayEfxUsingPitch.
            source.pitch = 1;
            source.clip = FindEfx(_name);
            source.Play();
        }
    }

    public void PlayEfxUsingPitch(string _name) {
        AudioSource source = GetAvailableEfxSource();
        if (source) {
            // Float Random.Range; with the defaults the pitch falls between 0.98 and 1.02.
            float pitch = Random.Range(lowPitchRange, highPitchRange);
            source.pitch = pitch;
            source.clip = FindEfx(_name);
            source.Play();
        }
    }

    public void PlayBgm(string _name) {
        bgmSource.clip = FindBgm(_name);
        bgmSource.Play();
    }

    public void StopBgm() {
        bgmSource.Stop();
    }

    public void StopEfx() {
        for (int i = 0; i < efxSourceCount; i++) {
            // Only playing sources are stopped; music is untouched.
            if (efxSources[i].isPlaying) {
                efxSources[i].Stop();
            }
        }
    }

    public void ChangeBgmVolume(float volume) {
        bgmVolume = volume;
        bgmSource.volume = bgmVolume;
    }

    public void ChangeEfxVolume(float volume) {
        efxVolume = volume;
        for (int i = 0; i < efxSourceCount; i++) {
            efxSources[i].volume = efxVolume;
        }
    }

    /// <summary>
    /// Returns null when every pooled source is busy, which the play methods check for.
    /// </summary>
    private AudioSource GetAvailableEfxSource() {
        for (int i = 0; i < efxSourceCount; i++) {
            if (!efxSources[i].isPlaying) {
                return efxSources[i];
            }
        }
        return null;
    }

    /// <summary>
    /// An unknown name is logged and yields null, which is then assigned as the clip.
    /// </summary>
    private AudioClip FindEfx(string _name) {
        AudioClip clip = null;
        if (!efxDictionary.TryGetValue(_name, out clip)) {
            Debug.Log("FindEfx " + _name + " 을 찾을수 없음");
        }
        return clip;
    }

    private AudioClip FindBgm(string _name) {
        AudioClip clip = null;
        if (!bgmDictionary.TryGetValue(_name, out clip)) {
            Debug.Log("FindBgm " + _name + " 을 찾을수 없음");
        }
        return clip;
    }

    public bool IsPlayBgm() {
        return bgmSource.isPlaying;
    }

    public string GetPlayingBgmName() {
        return bgmSource.clip.name;
    }

    /// <summary>
    /// Runs from 1 down to 0 whatever the current volume; with fadeTime 2, volume is 0.75 after 0.5
    /// seconds. bgmVolume is not updated.
    /// </summary>
    IEnumerator FadeOutBgmVolum(float fadeTime) {
        float elapsedTime = 0f;
        while (elapsedTime < fadeTime) {
            elapsedTime += Time.deltaTime;
            bgmSource.volume = Mathf.Lerp(1f, 0f, elapsedTime / fadeTime);
            yield return null;
        }
        bgmSource.volume = 0;
    }

    IEnumerator FadeInBgmVolum(float fadeTime) {
        float elapsedTime = 0f;
        while (elapsedTime < fadeTime) {
            elapsedTime += Time.deltaTime;
            // The ratio can pass 1 on the last frame, so the volume is set to exactly 1
            // afterwards.
            bgmSource.volume = elapsedTime / fadeTime;
            yield return null;
        }
        bgmSource.volume = 1;
    }

    /// <summary>
    /// Each call starts a new coroutine and does not stop a fade already running.
    /// </summary>
    public void FadeBgmVolume(bool isFadeIn, float fadeTime) {
        if (isFadeIn) {
            StartCoroutine(FadeInBgmVolum(fadeTime));
        }
        else {
            StartCoroutine(FadeOutBgmVolum(fadeTime));
        }
    }
}
