/*
 * Drives the quest list: RefreshQuest recomputes each quest's slider, text and claim button from
 * PlayerPrefs counters raised elsewhere, and skokMinut counts minutes of the current session for
 * quests 3 and 4. A claimed quest is stored under its GameObject name plus "g", and its row is
 * hidden. Claiming needs Questi, then Money, then Gem, because Gem calls GiveReward with the
 * stored values. The arrays are indexed in parallel, so slot n of questi, txt, sl and bttn must
 * belong to one quest.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Quest : MonoBehaviour {
    public GameObject[] questi;
    public Text[] txt;
    public Slider[] sl;
    public Button[] bttn;
    float time;
    /// <summary>
    /// Slot mapping: selling goals use 5–7 and keeping goals 8–10 for 10, 50 and 100 cards, and
    /// slot 11 is the all-chests goal.
    /// </summary>
    public void RefreshQuest()
    {
        HundredOpensFreeChests();
        Save100k();
        SpentMoney250k();
        SellCards(10, 5);
        SellCards(50, 6);
        SellCards(100, 7);
        AddCards(10, 8);
        AddCards(50, 9);
        AddCards(100, 10);
        AllOpenChest();
    }
    int quest;
    int money;
    int gem;
    Navigation nvg;
    AudioSource collect;
    void Start()
    {
        // The timer runs only while "4g" is absent, and time starts at 0 each session because it
        // is a plain field.
        if (PlayerPrefs.HasKey("4g") == false)
        {
            StartCoroutine(skokMinut());
        }
        else
        {
            questi[3].SetActive(false);
        }
        for (int i = 0; i < questi.Length; i++)
        {
            if (PlayerPrefs.HasKey(questi[i].name + "g"))
            {
                questi[i].SetActive(false);
            }
        }
        nvg = FindObjectOfType<Navigation>();
        collect = GameObject.Find("StoreSound").GetComponent<AudioSource>();
    }
    /// <summary>
    /// Refreshes both time quests once a minute, and a button unlocks when time exceeds its goal:
    /// after the eleventh wait, time is 11 &gt; 10 and quest 3 becomes claimable.
    /// </summary>
    IEnumerator skokMinut()
    {
        if (PlayerPrefs.HasKey("2g"))
        {
            questi[2].SetActive(false);
        }
        while (true)
        {
            txt[3].text = "You are in the game " + time.ToString() + " minutes";
            txt[4].text = "You are in the game " + time.ToString() + " minutes";
            sl[3].maxValue = 10;
            sl[3].value = time;
            sl[4].maxValue = 25;
            sl[4].value = time;
            yield return new WaitForSeconds(60);
            time++;
            if (time > 10)
            {
                if (PlayerPrefs.HasKey("3g") == false)
                {
                    bttn[3].interactable = true;
                }
            }
            if (time > 25)
            {
                if (PlayerPrefs.HasKey("4g") == false)
                {
                    bttn[4].interactable = true;
                }
            }
        }
    }
    public void Questi(int i)
    {
        quest = i;
    }
    public void Money(int i)
    {
        money = i;
    }
    public void Gem(int i)
    {
        gem = i;
        GiveReward(quest, money, gem);
    }
    void GiveReward(int que, int money, int gem)
    {
        // The stored value is the index, but the checks shown test only whether the key exists.
        PlayerPrefs.SetInt(questi[que].name + "g", que);
        PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + money);
        PlayerPrefs.SetInt("gem", PlayerPrefs.GetInt("gem") + gem);
        questi[que].SetActive(false);
        nvg.RefreshMoney();
        collect.Play();
    }

    void HundredOpensFreeChests()
    {
        // "0count" is the open counter of chest 0 kept by OpenCase.
        if (PlayerPrefs.GetInt("0count") >= 100)
        {
            if (PlayerPrefs.HasKey("0g") == false)
            {
                bttn[0].interactable = true;
            }
        }
        if (PlayerPrefs.HasKey("0g"))
        {
            questi[0].SetActive(false);
        }
        txt[0].text = "Open " + PlayerPrefs.GetInt("0count").ToString() + " free chests";
        sl[0].maxValue = 100;
        sl[0].value = PlayerPrefs.GetInt("0count");
    }
    void Save100k()
    {
        if (PlayerPrefs.GetInt("money") >= 100000)
        {
            if (PlayerPrefs.HasKey("1g") == false)
            {
                bttn[1].interactable = true;
            }
        }
        if (PlayerPrefs.HasKey("1g"))
        {
            questi[1].SetActive(false);
        }
        txt[1].text = "Collected " + PlayerPrefs.GetInt("money").ToString() + " coins";
        sl[1].maxValue = 100000;
        sl[1].value = PlayerPrefs.GetInt("money");
    }
    void SpentMoney250k()
    {
        if (PlayerPrefs.GetInt("spentMoney") >= 250000)
        {
            bttn[2].interactable = true;
        }
        if (PlayerPrefs.HasKey("2g"))
        {
            questi[2].SetActive(false);
        }
        txt[2].text = "You spent " + PlayerPrefs.GetInt("spentMoney").ToString() + " coins";
        sl[2].maxValue = 250000;
        sl[2].value = PlayerPrefs.GetInt("spentMoney");
    }
    void SellCards(int all, int num)
    {
        if (PlayerPrefs.GetInt("Sell") >= all)
        {
            bttn[num].interactable = true;
        }
        if (PlayerPrefs.HasKey(num.ToString() + "g"))
        {
            questi[num].SetActive(false);
        }

        sl[num].maxValue = all;
        sl[num].value = PlayerPrefs.GetInt("Sell");
        txt[num].text = PlayerPrefs.GetInt("Sell").ToString() + " / " + all;
    }
    void AddCards(int all, int num)
    {
        if (PlayerPrefs.GetInt("Add") >= all)
        {
            bttn[num].interactable = true;
        }
        if (PlayerPrefs.HasKey(num.ToString() + "g"))
        {
            questi[num].SetActive(false);
        }

        sl[num].maxValue = all;
        sl[num].value = PlayerPrefs.GetInt("Add");
        txt[num].text = PlayerPrefs.GetInt("Add").ToString() + " / " + all;
    }
    /// <summary>
    /// Counts chest numbers 0–13 whose count key exists, meaning each was opened at least once. The
    /// button unlocks and the row can hide only when all 14 do.
    /// </summary>
    void AllOpenChest()
    {
        int opened = 0;
        for (int i = 0; i < 14; i++)
        {
            if (PlayerPrefs.HasKey(i.ToString() + "count"))
            {
                opened++;
            }
        }
        sl[11].maxValue = 14;
        sl[11].value = opened;
        if (opened == 14)
        {
            bttn[11].interactable = true;
            if (PlayerPrefs.HasKey("11g"))
            {
                questi[11].SetActive(false);
            }
        }
        txt[11].text = opened.ToString() + " / 14";
    }
    /// <summary>
    /// In debug builds, holding A wipes all PlayerPrefs and holding S adds 10 gems every frame.
    /// </summary>
    private void Update()
    {
        if (Input.GetKey("a") && Debug.isDebugBuild)
        {
            PlayerPrefs.DeleteAll();
        }
        if (Input.GetKey("s") && Debug.isDebugBuild)
        {
            PlayerPrefs.SetInt("gem", PlayerPrefs.GetInt("gem") + 10);
        }
    }
}
