/*
 * Opens the rate, like and more-games addresses set in the scene, and passes cross-promotion on to
 * Ads.instance; Awake publishes the copy as the static instance.
 */
using UnityEngine;

public class ElriDexHelper : MonoBehaviour
{
    [SerializeField]
    private string rateUrl;
    [SerializeField]
    private string likeUrl;
    [SerializeField]
    private string moreGamesUrl;

    public static ElriDexHelper instance = null;

    private void Awake()
    {
        // Each Awake overwrites instance, so the last copy woken wins; until then it is null.
        instance = this;
    }

    public void Rate()
    {
        Debug.Log("Rate ...");
        Application.OpenURL(rateUrl);
    }

    public void Like()
    {
        Debug.Log("Like ...");
        Application.OpenURL(likeUrl);
    }

    public void MoreGames()
    {
        Debug.Log("More games ...");
        Application.OpenURL(moreGamesUrl);
    }

    public void CrossPromotion()
    {
        Ads.instance.CheckForCrossPromotionAds();
    }
}
