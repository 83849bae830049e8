/*
 * Shows a splash panel that fades out and a loading panel that is switched on or off on demand.
 * Awake publishes the component as the static Instance and sets both panels to their starting
 * states. ShowSplashWin starts a coroutine that keeps the splash visible for the given time, fades
 * its alpha to zero, deactivates it and then calls the caller's callback.
 */
using DoozyUI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ElriDexGUIManager : MonoBehaviour
{
    public delegate void SplashWinDel();

    [SerializeField]
    private CanvasGroup splashWin;
    [SerializeField]
    private GameObject loadingWin;

    public static ElriDexGUIManager Instance = null;
    private void Awake()
    {
        // Each Awake overwrites Instance, so with several copies in a scene the last one to wake
        // wins.
        Instance = this;
        if (splashWin != null)
        {
            splashWin.gameObject.SetActive(true);            
        }

        if (loadingWin != null)
        {
            loadingWin.SetActive(false);
        }
    }

    void Start()
    {

    }

    public void ShowSplashWin(float time = 2.0f, SplashWinDel callback = null)
    {
        StartCoroutine(_ShowSplashWin(time,callback));
    }

    private IEnumerator _ShowSplashWin(float t, SplashWinDel callback)
    {
        if (splashWin != null)
        {
            splashWin.gameObject.SetActive(true);

            yield return new WaitForSeconds(t);

            float time = 1.0f;
            splashWin.alpha = 1;
            // Alpha follows the remaining time from 1 down to 0, so the fade lasts about one
            // second whatever the frame rate; at 60 fps that is roughly 60 frames.
            while (time > 0)
            {
                time -= Time.deltaTime;
                splashWin.alpha = time;
                yield return null;
            }

            splashWin.gameObject.SetActive(false);
        }

        // The callback also runs when splashWin is not assigned, and then it runs at once, without
        // the wait.
        if (callback != null)
        {
            callback();
        }
    }

    public void ShowLoadingWin(bool show)
    {
        if (loadingWin == null)
        {
            return;
        }

        if (show)
        {
            loadingWin.SetActive(true);
        }
        else
        {
            loadingWin.SetActive(false);
        }
    }
}
