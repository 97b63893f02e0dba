/*
 * Drives the main menu screen: each tab method switches the same set of panels and background
 * highlights so one section shows at a time, then plays a click sound. Start must run first, since
 * it seeds the "rate" counter and starts a coroutine that keeps raising it, and it finds the audio
 * sources that the tab methods and SetGems play. Currency, clan name and one-time flags live in
 * PlayerPrefs, and RefreshMoney copies the balances into the labels after each change. A gem
 * purchase is two calls: SetGold stores the coin amount, then SetGems spends gems and credits it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Navigation : MonoBehaviour
{

    public GameObject scroll;
    public GameObject menu;
    public GameObject invent;
    public GameObject qvests;
    public GameObject shop;
    public GameObject free;
    public GameObject storBG;
    public GameObject chestBG;
    public GameObject inventBG;
    public GameObject questBG;
    public Text gem;
    public Text coins;

    public GameObject batBtn;
    public GameObject firstVhod;
    public GameObject clanWars;
    public GameObject info;
    public GameObject can;

    public GameObject minePR;

    public Sprite store;
    public Sprite chest;
    public Sprite inventory;
    public Sprite quests;

    public Sprite storeAct;
    public Sprite chestAct;
    public Sprite inventAct;
    public Sprite questsAct;
    public Text nameClan;
    public Text nameClan2;


    public GameObject chestBtn;
    public GameObject invBtn;
    public GameObject questBtn;
    public GameObject storeBtn;
    AudioSource click;
    AudioSource storeS;

    void Start()
    {
        // Seeds "rate" only when neither key exists, so an existing count or the "isRate" flag is
        // left alone.
        if (PlayerPrefs.HasKey("rate") == false && PlayerPrefs.HasKey("isRate") == false)
        {
            PlayerPrefs.SetInt("rate", 0);
        }
        // Adds 1 to "rate" every second while this object lives; for example, 60 seconds on this
        // screen raise the stored value by 60.
        StartCoroutine(RateCount());

        RefreshMoney();
        // Found by object name, so the scene needs objects named "click" and "StoreSound" with an
        // AudioSource, or the tab methods and SetGems fail.
        click = GameObject.Find("click").GetComponent<AudioSource>();
        storeS = GameObject.Find("StoreSound").GetComponent<AudioSource>();

        if (PlayerPrefs.HasKey("clanName"))
        {
            nameClan.text = PlayerPrefs.GetString("clanName");
            nameClan2.text = PlayerPrefs.GetString("clanName");
        }
    }
    /// <summary>
    /// Shows the promo panel only while "minePR" is absent, that is, until Check(1) has run once.
    /// </summary>
    void MinePR()
    {
        if (PlayerPrefs.HasKey("minePR") == false)
        {
            minePR.SetActive(true);
        }
    }
    /// <summary>
    /// Passing 1 accepts the offer, and any other value just closes the panel. The first accept
    /// grants 300 gems and sets "minePR" and "OpenMine", so 50 gems become 350 and a second accept
    /// adds nothing. Every accept opens the store page.
    /// </summary>
    public void Check(int i)
    {
        if (i == 1 && PlayerPrefs.HasKey("minePR") == false)
        {
            PlayerPrefs.SetInt("gem", PlayerPrefs.GetInt("gem") + 300);
            PlayerPrefs.SetInt("minePR", 1);
            PlayerPrefs.SetInt("OpenMine", 1);
        }
        if (i == 1)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.Nortevik.CubeLabirintHD");
        }
        minePR.SetActive(false);
        RefreshMoney();
    }
    /// <summary>
    /// The loop has no exit; it ends only when Unity stops the coroutine, for example when this
    /// object is destroyed.
    /// </summary>
    IEnumerator RateCount()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            PlayerPrefs.SetInt("rate", PlayerPrefs.GetInt("rate") + 1);
        }
    }
    /// <summary>
    /// Missing keys read as 0.
    /// </summary>
    public void RefreshMoney()
    {
        coins.text = PlayerPrefs.GetInt("money").ToString();
        gem.text = PlayerPrefs.GetInt("gem").ToString();
    }
    /// <summary>
    /// The four tab methods set the same eleven objects, so a panel added to the menu has to be
    /// switched in all four. This one turns on only inventBG and invent.
    /// </summary>
    public void OpenInventory()
    {
        firstVhod.SetActive(false);
        clanWars.SetActive(false);
        storBG.SetActive(false);
        chestBG.SetActive(false);
        inventBG.SetActive(true);
        questBG.SetActive(false);
        shop.SetActive(false);
        qvests.SetActive(false);
        free.SetActive(false);
        scroll.SetActive(false);
        invent.SetActive(true);
        click.Play();
    }
    public void OpenQvests()
    {
        firstVhod.SetActive(false);
        clanWars.SetActive(false);
        storBG.SetActive(false);
        chestBG.SetActive(false);
        inventBG.SetActive(false);
        questBG.SetActive(true);
        shop.SetActive(false);
        qvests.SetActive(true);
        free.SetActive(false);
        scroll.SetActive(false);
        invent.SetActive(false);
        click.Play();
    }
    public void OpenShop()
    {
        firstVhod.SetActive(false);
        clanWars.SetActive(false);
        storBG.SetActive(true);
        chestBG.SetActive(false);
        inventBG.SetActive(false);
        questBG.SetActive(false);
        shop.SetActive(true);
        qvests.SetActive(false);
        free.SetActive(false);
        scroll.SetActive(false);
        invent.SetActive(false);
        click.Play();
    }
    /// <summary>
    /// Also reloads the clan name so that a name saved since Start appears. This is the only tab
    /// that shows scroll.
    /// </summary>
    public void OpenChests()
    {
        if (PlayerPrefs.HasKey("clanName"))
        {
            nameClan.text = PlayerPrefs.GetString("clanName");
            nameClan2.text = PlayerPrefs.GetString("clanName");
        }
        firstVhod.SetActive(false);
        clanWars.SetActive(false);
        click.Play();
        storBG.SetActive(false);
        chestBG.SetActive(true);
        inventBG.SetActive(false);
        questBG.SetActive(false);
        shop.SetActive(false);
        qvests.SetActive(false);
        free.SetActive(false);
        scroll.SetActive(true);
        invent.SetActive(false);
    }
    /// <summary>
    /// Without a saved clan name, this opens the first-entry panel instead of clan wars. It leaves
    /// the other tabs as they are.
    /// </summary>
    public void OpenWars()
    {
        if (!PlayerPrefs.HasKey("clanName"))
        {
            firstVhod.SetActive(true);
        }
        else
        {
            if (PlayerPrefs.HasKey("clanName"))
            {
                nameClan.text = PlayerPrefs.GetString("clanName");
                nameClan2.text = PlayerPrefs.GetString("clanName");
            }
            clanWars.SetActive(true);
            firstVhod.SetActive(false);
        }
    }

    /// <summary>
    /// Coins credited by the next SetGems call. It starts at 0 and is not cleared after a purchase.
    /// </summary>
    int gold;
    public void SetGold(int gold)
    {
        this.gold = gold;
    }
    /// <summary>
    /// Buys only when the gem balance covers the price. After SetGold(500), SetGems(20) with 30
    /// gems gives 500 more money and leaves 10 gems; with 10 gems nothing changes and no sound
    /// plays.
    /// </summary>
    public void SetGems(int gems)
    {
        if (PlayerPrefs.GetInt("gem") >= gems)
        {
            PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + gold);
            PlayerPrefs.SetInt("gem", PlayerPrefs.GetInt("gem") - gems);
            storeS.Play();
            RefreshMoney();
        }
    }
    /// <summary>
    /// Plays the default clip while batBtn is hidden and the "OutBat" clip while it is shown.
    /// </summary>
    public void Anim(GameObject go)
    {
        if (!batBtn.activeSelf)
            go.GetComponent<Animation>().Play();
        else
        {
            go.GetComponent<Animation>().Play("OutBat");
        }
    }
    public void StartBattle()
    {
        SceneManager.LoadScene(1);
    }
    /// <summary>
    /// Before "BattleAtLeastOne" exists, this plays can's default animation and shows info after
    /// 0.5 seconds instead of loading build index 1.
    /// </summary>
    public void Battle()
    {
        if (PlayerPrefs.HasKey("BattleAtLeastOne"))
        {
            SceneManager.LoadScene(1);
        }
        else
        {
            StartCoroutine(InfoOn());
            can.GetComponent<Animation>().Play();
        }

    }

    IEnumerator InfoOn()
    {
        yield return new WaitForSeconds(0.5f);
        info.SetActive(true);
    }

    /// <summary>
    /// Hides info and plays "NavGoIn" on the same object that Battle animated.
    /// </summary>
    public void Cancel()
    {
        info.SetActive(false);
        can.GetComponent<Animation>().Play("NavGoIn");
    }
}
