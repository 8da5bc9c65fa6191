/*
 * Cross-fades between a normal track and a rain track by watching the Raining flag of the scene's
 * Rain object. Both tracks start together on AudioSources added at start, with the rain one muted,
 * so a switch only changes volumes and does not restart playback. Update starts a pair of
 * half-second FadeInOut coroutines when Raining and RainEffectPlaying disagree, then flips
 * RainEffectPlaying so each change fades only once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    public AudioClip BasicMusic;

    public AudioClip RainMusic;

    private AudioSource BasicMusicPlayer;
    private AudioSource RainMusicPlayer;

    Rain rainSource;
    private bool RainEffectPlaying;

    // Start is called before the first frame update
    void Start()
    {
        BasicMusicPlayer = this.gameObject.AddComponent<AudioSource>();
        RainMusicPlayer = this.gameObject.AddComponent<AudioSource>();

        BasicMusicPlayer.clip = BasicMusic;
        BasicMusicPlayer.loop = true;

        RainMusicPlayer.clip = RainMusic;

        BasicMusicPlayer.Play();
        RainMusicPlayer.Play();

        RainMusicPlayer.volume = 0;
        RainMusicPlayer.loop = true;

        rainSource = FindObjectOfType<Rain>();
        RainEffectPlaying = false;
    }

    IEnumerator FadeInOut(AudioSource source, float time, float endVolume)
    {
        float elapsed = 0;
        float startVolume = source.volume;
        
        // The loop stops before elapsed reaches time, so endVolume is set once it ends.
        while (elapsed < time)
        {
            // Halfway through the 0.5 s fade, at 0.25 s, a source going from 1 to 0 sits at 0.5.
            var volume = Mathf.Lerp(startVolume, endVolume, elapsed / time);
            source.volume = volume;
            elapsed += Time.deltaTime;
            yield return null;
        }
        source.volume = endVolume;
    }
    
    // Update is called once per frame
    void Update()
    {
        if (rainSource.Raining && !RainEffectPlaying)
        {
            StartCoroutine(FadeInOut(BasicMusicPlayer, 0.5f, 0));
            StartCoroutine(FadeInOut(RainMusicPlayer, 0.5f, 1));
            RainEffectPlaying = true;
        }

        else if (!rainSource.Raining && RainEffectPlaying)
        {
            StartCoroutine(FadeInOut(RainMusicPlayer, 0.5f, 0));
            StartCoroutine(FadeInOut(BasicMusicPlayer, 0.5f, 1));
            RainEffectPlaying = false;
        }
    }
}
