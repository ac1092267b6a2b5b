/*
 * Shows a loading screen: it starts loading MainScene in the background with activation held back
 * and preloads the model prefabs through ResoursLoad. Each frame it moves a slider at most one
 * percent toward the load progress. The scene switches in only when the bar reaches 100.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AppLoad : MonoBehaviour {

    private AsyncOperation async;
    private float process;
    private Slider slider;
    private uint _nowprocess;
    // Use this for initialization
    void Start ()
    {
        slider = GameObject.Find("Slider").GetComponent<Slider>();
        _nowprocess = 0;
        StartCoroutine(loadScene());
        ResoursLoad.Instance.ResourseModel();
    }
    IEnumerator loadScene()
    {
        async = SceneManager.LoadSceneAsync("MainScene");
        async.allowSceneActivation = false;
        yield return async;
    }
    // Update is called once per frame
    void Update ()
    {
        if (async == null)
        {
            return;
        }
        uint toProgress;
        // Progress stops at 0.9 while activation is held, so that point counts as full; for
        // example, a progress of 0.45 gives a target of 45.
        if (async.progress < 0.9f)
        {
            toProgress = (uint)(async.progress * 100);
        }
        else
        {
            toProgress = 100;
        }
        if (_nowprocess < toProgress)
        {
            _nowprocess++;
        }
        slider.value = (float)_nowprocess / 100;
        if (_nowprocess == 100)
        { 
            async.allowSceneActivation = true;
        }

    }
}
