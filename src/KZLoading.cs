/*
 * Puts up a "Loading" cover, waits delay seconds, loads the scene, runs onLoaded a frame later and
 * removes the cover.
 */
using System;
using System.Collections;
using UnityEngine;

public class KZLoading : MonoBehaviour
{
    public static void LoadLevel(string scene, Action onLoaded, float delay)
    {
        GameObject cover = Instantiate(ZGDataContainer.GetPrefab("Loading").gameObject);
        cover.name = "Loading";
        // The cover and its coroutine must survive the scene load, or the callback and cleanup
        // would never run.
        DontDestroyOnLoad(cover);

        KZLoading loading = cover.GetComponent<KZLoading>();
        loading.StartCoroutine(loading.Load(scene, onLoaded, delay));
    }

    IEnumerator Load(string scene, Action onLoaded, float delay)
    {
        yield return new WaitForSeconds(delay);

        Application.LoadLevel(scene);

        // Waiting a frame lets the load finish before onLoaded runs.
        yield return null;

        if (onLoaded != null)
            onLoaded();

        Destroy(gameObject);
    }
}
