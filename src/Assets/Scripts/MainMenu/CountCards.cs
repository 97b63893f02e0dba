/*
 * Inventory panel in which each entry in allObje is a card whose count lives in PlayerPrefs under
 * the entry's name. Start caches each entry's label and hooks up its sell button. Refresh shows
 * the counts and tints owned cards white, and Sell turns one copy into money.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CountCards : MonoBehaviour
{
    public GameObject[] allObje;
    private Text[] txt;
    AudioSource sell;
    Navigation nvg;
    public Image[] spr;
    Color32 clr;
    Color32 oldColr;
    void Start()
    {
        clr = new Color32(255, 255, 255, 255);
        oldColr = new Color32(31, 36, 120, 255);
        txt = new Text[allObje.Length];
        sell = GameObject.Find("SellInventar").GetComponent<AudioSource>();
        nvg = FindObjectOfType<Navigation>();
        for (int i = 0; i < allObje.Length; i++)
        {
            // The label and sell button sit at fixed child paths, so the entry hierarchy must keep
            // this layout.
            txt[i] = allObje[i].transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>();
            allObje[i].transform.GetChild(0).GetChild(1).GetComponent<Button>().onClick.AddListener(Sell);
        }
    }
    public void Refresh()
    {
        for (int i = 0; i < allObje.Length; i++)
        {
            txt[i].text = "You have: " + PlayerPrefs.GetInt(allObje[i].name);
            if(PlayerPrefs.GetInt(allObje[i].name) >= 1)
            {
                spr[i].color = clr;
            }
            else
            {
                spr[i].color = oldColr;
            }
        }
    }
    public void Sell()
    {
        int index = 0;
        for(int i = 0; i < allObje.Length; i++)
        {
            // The clicked button sits two levels under its entry, so its grandparent's name
            // identifies which card is sold.
            if (EventSystem.current.currentSelectedGameObject.transform.parent.parent.name == allObje[i].name)
            {
                index = i;
                break;
            }
        }
        if (PlayerPrefs.GetInt(allObje[index].name) >= 1)
        {
            PlayerPrefs.SetInt(allObje[index].name, PlayerPrefs.GetInt(allObje[index].name) - 1);
            PlayerPrefs.SetInt("Sell", PlayerPrefs.GetInt("Sell") + 1);
            // Entries from index 22 on sell for 500, and earlier ones sell for 200.
            if (index > 21)
            {
                PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + 500);
            }
            else
            {
                PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + 200);
            }
            sell.Play();
            nvg.RefreshMoney();
        }
        // Refresh runs even when nothing was sold, keeping labels and tints current.
        Refresh();
    }
}
