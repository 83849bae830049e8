/*
 * Asks the helper for cross promotion, then shows the splash for three seconds and loads the
 * configured scene once the fade ends.
 */
using DoozyUI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ElriDexWinMain : MonoBehaviour
{
    [SerializeField]
    private string loadSceneName;
    // Use this for initialization
    void Start()
    {
        ElriDexHelper.instance.CrossPromotion();
        ElriDexGUIManager.Instance.ShowSplashWin(3.0f, () =>
        {
            SceneManager.LoadScene(loadSceneName);
        });
    }
}
