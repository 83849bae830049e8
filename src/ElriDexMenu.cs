using DoozyUI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ElriDexMenu : MonoBehaviour {

    /// <summary>
    /// Each button needs ElriDexHelper.instance to exist when clicked.
    /// </summary>
    public void btRate_clicked()
    {
        ElriDexHelper.instance.Rate();
    }

    public void btLike_clicked()
    {
        ElriDexHelper.instance.Like();
    }

    public void btMoreGames_clicked()
    {
        ElriDexHelper.instance.MoreGames();
    }
}
