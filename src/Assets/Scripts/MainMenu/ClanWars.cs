/*
 * Saves a clan name of at least four characters and opens the wars screen, otherwise plays a
 * warning; in debug builds holding A clears the saved name.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClanWars : MonoBehaviour
{
    public GameObject warning, can;
    public void SetName(Text claname)
    {
        if(claname.text.Length >= 4)
        {
            PlayerPrefs.SetString("clanName", claname.text);
            can.GetComponent<Navigation>().OpenWars();
        }
        else
        {
            warning.SetActive(true);
            warning.GetComponent<Animation>().Play();
        }
    }
    private void Update()
    {
        if (Input.GetKey("a") && Debug.isDebugBuild)
        {
            PlayerPrefs.DeleteKey("clanName");
        }
    }
}
