/*
 * Coroutine that moves an AudioSource's volume linearly to a target over abs(start - target) /
 * fadeSpeed seconds; fading from 1 to 0 at speed 1 takes one second.
 */
using System.Collections;
using UnityEngine;


public static class FadeAudioSource
{
    public static IEnumerator StartFade(AudioSource audioSource, float fadeSpeed, float targetVolume)
    {
        float currentTime = 0;
        float start = audioSource.volume;
        
        // Returns at once when the volume is already at the target, which also avoids a zero
        // duration.
        if(Mathf.Approximately(start,targetVolume))
        { 
            yield break;
        }
        
        float duration = Mathf.Abs(start - targetVolume) / fadeSpeed;

        while (currentTime < duration)
        {
            currentTime += Time.deltaTime;
            audioSource.volume = Mathf.Lerp(start,targetVolume,currentTime/duration);
            yield return null;
        }
        
        yield break;
    }
}
