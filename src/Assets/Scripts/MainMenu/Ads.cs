/*
 * Menu buttons that open external pages and grant gems the first time each is used. A PlayerPrefs
 * key per button makes each reward one-time. Afterwards the Navigation found in Start redraws the
 * currency, and most rewards also log an app event with the new gem total.
 */
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;

public class Ads : MonoBehaviour
{
    Navigation nvg;
    // Start is called before the first frame update
    void Start()
    {
        nvg = FindObjectOfType<Navigation>();
    }
    public void OpenWindow()
    {
        Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");
        if (!PlayerPrefs.HasKey("OpenWindow"))
        {
            // Twelve gems the first time only, with the OpenWindow key marking the reward as
            // claimed.
            PlayerPrefs.SetInt("gem", PlayerPrefs.GetInt("gem") + 12);
            PlayerPrefs.SetInt("OpenWindow", 1);
            FBEvent(PlayerPrefs.GetInt("gem"), "OpenYOUTUBE", "GemsCount");
            nvg.RefreshMoney();
        }
    }
    /// <summary>
    /// Logs eventName with the gem total as the value, and again under parametersName as a
    /// parameter.
    /// </summary>
    public void FBEvent(int valueGems, string eventName, string parametersName)
    {
        var parameters = new Dictionary<string, object>();
        parameters[parametersName] = valueGems;
        FB.LogAppEvent(
            eventName,
            valueGems,
            parameters
        );
    }
    public void OpenInst()
    {
        Application.OpenURL("https://www.instagram.com/example_studio/");
        if (!PlayerPrefs.HasKey("OpenInst"))
        {
            PlayerPrefs.SetInt("gem", PlayerPrefs.GetInt("gem") + 15);
            PlayerPrefs.SetInt("OpenInst", 1);
            FBEvent(PlayerPrefs.GetInt("gem"), "OpenINST", "GemsCount");
            nvg.RefreshMoney();
        }
    }
    public void OpenChest()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.TheChestSimulator");
        if (!PlayerPrefs.HasKey("OpenChest"))
        {
            // Unlike the other buttons, this reward logs no app event.
            PlayerPrefs.SetInt("gem", PlayerPrefs.GetInt("gem") + 10);
            PlayerPrefs.SetInt("OpenChest", 1);
            nvg.RefreshMoney();
        }
    }
    public void OpenMine()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.CubeLabirintHD");
        if (!PlayerPrefs.HasKey("OpenMine"))
        {
            // The largest one-time reward, 70 gems.
            PlayerPrefs.SetInt("gem", PlayerPrefs.GetInt("gem") + 70);
            PlayerPrefs.SetInt("OpenMine", 1);
            FBEvent(PlayerPrefs.GetInt("gem"), "OpenMine", "GemsCount");
            nvg.RefreshMoney();
        }
    }
}
