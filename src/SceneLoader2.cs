/*
 * Loads the LOBBY_HOLDEM scene asynchronously as soon as this object starts. Activation of the
 * scene is held back until a caller releases it through the static Instance.
 */
using System.Collections;
using System.Collections.Generic;
using TALRAREL.Sound;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader2:MonoBehaviour
{
    public static SceneLoader2 Instance;
    AsyncOperation asyncLoadScene;
    string strNextScene = SceneLoader.GetSceneKey(SCENE.LOBBY_HOLDEM);

    private void Awake()
    {
        // Instance always points at the loader that woke most recently.
        Instance = this;
    }

    void Start()
    {
        StartCoroutine(LoadSceneProcess());
    }

    IEnumerator LoadSceneProcess()
    {
        asyncLoadScene = SceneManager.LoadSceneAsync(strNextScene);
        asyncLoadScene.allowSceneActivation = false;

        // While activation is held, Unity stops progress at 0.9 and isDone stays false. The loop
        // therefore polls every frame until activation is allowed.
        while (!asyncLoadScene.isDone)
        {
            float fProgress = asyncLoadScene.progress;
            float f = asyncLoadScene.progress;
            yield return null;
        }
    }

    public void EnableSceneActivation()
    {
        // Until Start has begun the load, this field is null and the call does nothing.
        if (asyncLoadScene != null)
        {
            asyncLoadScene.allowSceneActivation = true;
        }
    }

    public void ActivateLoadedScene()
    {
        if (asyncLoadScene != null)
        {
            asyncLoadScene.allowSceneActivation = true;
        }
    }
}
