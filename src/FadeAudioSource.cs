/*
 * Coroutines that fade an AudioSource's volume linearly over a duration, one step per frame;
 * callers start them with StartCoroutine on their own behaviour.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FadeAudioSource : MonoBehaviour
{

    public IEnumerator StartFadeIn(AudioSource audioSource, float duration, float targetVolume)
    {
        // Fade-in waits a fixed two seconds first, then ramps up from zero, not from the current
        // volume.
        yield return new WaitForSeconds(2f);
        float currentTime = 0;
        float start = 0;
        while (currentTime < duration)
        {
            currentTime += Time.deltaTime;
            // Lerp clamps t, so the last frame's overshoot still lands exactly on targetVolume.
            audioSource.volume = Mathf.Lerp(start, targetVolume, currentTime / duration);
            yield return null;
        }
        yield break;
    }

    public IEnumerator StartFadeOut(AudioSource audioSource, float duration)
    {
        float currentTime = 0;
        float start = audioSource.volume;
        while (currentTime < duration)
        {
            currentTime += Time.deltaTime;
            audioSource.volume = Mathf.Lerp(start, 0, currentTime / duration);
            yield return null;
        }
        yield break;
    }

}
