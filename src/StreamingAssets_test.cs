/*
 * On Awake, loads an MP3 from a subfolder of the Android package's assets through a jar URL and
 * plays it once at this object's position; if loading fails it only logs the error.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StreamingAssets_test : MonoBehaviour {

    AudioClip myaudioclip;

    private void Awake()
    {
        StartCoroutine(DownStreamingAssetVoice("aa", "dongcidaci.mp3"));
    }
    IEnumerator DownStreamingAssetVoice(string flodername, string audioname)
    {

        var filePath = "jar:file://" + Application.dataPath + "!/assets/" +flodername+"/";
        filePath += audioname;

        WWW www = new WWW(filePath);
        // Yielding the WWW suspends the coroutine until the request finishes or fails.
        yield return www;

        if (www.error != null)
        {
            Debug.Log(www.error);
            www.Dispose();
            yield break;
        }

        myaudioclip = www.GetAudioClip();
        AudioSource.PlayClipAtPoint(myaudioclip, this.transform.position);
        www.Dispose();

    }

}
