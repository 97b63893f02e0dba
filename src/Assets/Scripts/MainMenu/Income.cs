/*
 * Keeps one persistent object that initializes ads and the Facebook SDK, reports app activation at
 * launch and on resume, and shows an ad when one is ready.
 */
using UnityEngine;
using Facebook.Unity;
using UnityEngine.Advertisements;

public class Income : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // A second copy, for example from reloading the scene, is destroyed so the first one
        // stays.
        if(FindObjectsOfType<Income>().Length > 1)
        {
            Destroy(gameObject);
        }
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        DontDestroyOnLoad(gameObject);
    }
    private void Awake()
    {
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else
        {
            FB.Init(() =>
            {
                FB.ActivateApp();
            });
        }
    }
    private void OnApplicationPause(bool pauseStatus)
    {
        // A false pauseStatus means the app has resumed, so activation is reported again.
        if (!pauseStatus)
        {
            if (FB.IsInitialized)
            {
                FB.ActivateApp();
            }
            else
            {
                FB.Init(() =>
                {
                    FB.ActivateApp();
                });
            }
        }
    }
    /// <summary>
    /// Запускаем рекламу
    /// </summary>
    /// <param name="adverNull">Проверка на конец доступных реклам</param>
    public void ShowAds(bool adverNull)
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
            // When adverNull is set, the Adver counter is reset to 0 after the ad is shown.
            if (adverNull)
            {
                PlayerPrefs.SetInt("Adver", 0);
            }
        }
    }
    /// <summary>
    /// Отдает значение, готова ли реклама
    /// </summary>
    public bool IsReady()
    {
        return Advertisement.IsReady();
    }
}
