/*
 * Runs the chest-opening flow: setter methods store the card range and price, then NNumChest
 * (coins) or GNumChest (gems) charges the balance in PlayerPrefs and rolls a card index into
 * chose. AnimCase shows the chest and card sprites from AllSprite and the resale price. The player
 * then keeps the card (AddInventar) or sells it (Sell), and both read the same chose. FFirstCards,
 * LLastCards and PPrice must run before the chest-number call, because OpenChest reads the stored
 * fields. The counters raised here ("Sell", "Add", "spentMoney", per-chest "count") are the ones
 * Quest reads.
 */
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OpenCase : MonoBehaviour
{
    public AllSprite al;
    /// <summary>
    /// Card index drawn by OpenChest or DonateChest and read by AnimCase and Sell, so it must stay
    /// unchanged between the draw and the keep or sell choice.
    /// </summary>
    int chose;

    public GameObject panel;
    public GameObject coins;
    public GameObject gems;
    public GameObject closeChest;
    public GameObject opnChest;
    public GameObject choseCard;
    public GameObject whiteBg;

    public GameObject sell;
    public GameObject take;
    public Text priceOfSell;

    public GameObject rateUs;
    public GameObject butnOpn;

    /// <summary>
    /// Inclusive lower and exclusive upper bound for UnityEngine.Random.Range when drawing a card.
    /// </summary>
    private int firstCards;
    private int lastCards;
    private int numChest;
    private int price;

    Navigation nvg;

    AudioSource click;
    AudioSource storeS;

    Income income;
    /// <summary>
    /// The scene must contain GameObjects named "click" and "StoreSound" with AudioSource
    /// components, or these lookups throw.
    /// </summary>
    void Start()
    {
        income = FindObjectOfType<Income>();
        nvg = FindObjectOfType<Navigation>();
        click = GameObject.Find("click").GetComponent<AudioSource>();
        storeS = GameObject.Find("StoreSound").GetComponent<AudioSource>();
    }

    public GameObject mine;

    public void FFirstCards(int firstCards)
    {
        this.firstCards = firstCards;
    }
    public void LLastCards(int lastCards)
    {
        this.lastCards = lastCards;
    }
    public void NNumChest(int numChest)
    {
        this.numChest = numChest;

        OpenChest(firstCards, lastCards, numChest, price, false);
    }
    /// <summary>
    /// If the rate prompt is active, it is shrunk to zero scale rather than deactivated, so
    /// AddInventar or Sell can scale it back to 1.
    /// </summary>
    public void GNumChest(int numChest)
    {
        this.numChest = numChest;

        OpenChest(firstCards, lastCards, numChest, price, true);
        if (rateUs.activeSelf)
        {
            rateUs.transform.localScale = new Vector2(0, 0);
        }
    }
    public void PPrice(int price)
    {
        this.price = price;
    }

    public void OpenChest(int firstCards, int lastCards, int numChest, int price, bool isGem)
    {
        // Once "Adver" (raised on each successful open) reaches 7, an ad is requested on every
        // call, before the balance check.
        if (PlayerPrefs.GetInt("Adver") >= 7)
        {
            income.ShowAds(true);
        }
        // When the balance falls short, nothing is charged and only the matching currency's
        // animation plays.
        if ((price <= PlayerPrefs.GetInt("money") && isGem == false) || (price <= PlayerPrefs.GetInt("gem") && isGem == true))
        {
            PlayerPrefs.SetInt("Adver", PlayerPrefs.GetInt("Adver") + 1);
            click.Play();
            // Per-chest key such as "3count"; Quest counts these keys, and the first open creates
            // the key.
            PlayerPrefs.SetInt(numChest + "count", PlayerPrefs.GetInt(numChest + "count") + 1);
            if (PlayerPrefs.GetInt(numChest + "count") >= 4 && PlayerPrefs.HasKey("minePR") == false)
            {
                mine.SetActive(true);
            }
            FBEvent(numChest, "opn_chest", "IDChest", PlayerPrefs.GetInt(numChest + "count"));


            // Example: numChest 2 with range 0 to 22 gives chose 0–21, and on a coin flip of 1 it
            // adds Random.Range(2, 17), so 10 may become 15. Chests 4–5 always add this bonus, and
            // chests 6–16 never do.
            if (numChest <= 3)
            {
                chose = UnityEngine.Random.Range(firstCards, lastCards);
                if (UnityEngine.Random.Range(0, 2) == 1)
                {
                    chose += UnityEngine.Random.Range(numChest, 15 + numChest);
                }
            }
            if (numChest > 3 && numChest <= 5)
            {
                chose = UnityEngine.Random.Range(firstCards, lastCards);
                chose += UnityEngine.Random.Range(numChest, 15 + numChest);
            }
            if (numChest > 5 && numChest <= 16)
            {
                chose = UnityEngine.Random.Range(firstCards, lastCards);
            }

            if (isGem)
            {
                // Only coin spending counts toward "spentMoney".
                PlayerPrefs.SetInt("gem", PlayerPrefs.GetInt("gem") - price);
            }
            else
            {
                PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") - price);
                PlayerPrefs.SetInt("spentMoney", PlayerPrefs.GetInt("spentMoney") + price);
            }

            StartCoroutine(AnimCase(numChest));
        }
        else
        {
            if (isGem == true)
            {
                gems.GetComponent<Animation>().Play();
            }
            else
            {
                coins.GetComponent<Animation>().Play();
            }

            print("NoMoney");
        }

        nvg.RefreshMoney();
    }

    /// <summary>
    /// Logs an event through FB.LogAppEvent with one parameter named parametersName that carries
    /// valueGems, and value is the event's numeric value.
    /// </summary>
    public void FBEvent(int valueGems, string eventName, string parametersName, int value)
    {
        var parameters = new Dictionary<string, object>();
        parameters[parametersName] = valueGems;
        FB.LogAppEvent(eventName, value, parameters);
    }
    public void DonateChest(int price)
    {
        if (price <= PlayerPrefs.GetInt("gem"))
        {
            // Random.Range(68, 83) gives 68–82, so index 68 is priced at 5000 and the rest at
            // 15000. With too few gems, only the display refreshes.
            chose = UnityEngine.Random.Range(68, 83);
            PlayerPrefs.SetInt("gem", PlayerPrefs.GetInt("gem") - price);
            FBEvent(PlayerPrefs.GetInt("gem"), "opn_donate_chest", "GemsCount", 1);
            StartCoroutine(AnimCase(14));
        }
        nvg.RefreshMoney();
    }
    public void NavGoIn()
    {
        GetComponent<Animation>().Play("NavGoIn");
    }
    /// <summary>
    /// Navigation slides out unless the rate prompt is showing. After 0.25 s the resale label is
    /// set with the same tiers that Sell pays: chose up to 21 gives 250, 22–45 gives 500, 46–68
    /// gives 5000 and 69–83 gives 15000.
    /// </summary>
    IEnumerator AnimCase(int chest)
    {
        panel.SetActive(true);
        if (!rateUs.activeSelf)
            GetComponent<Animation>().Play("NavGoOut");

        yield return new WaitForSeconds(0.25f);

        if (chose <= 21)
        {
            priceOfSell.text = "250";
        }
        else
        {
            if (chose <= 45)
            {
                priceOfSell.text = "500";
            }
            else
            {
                if (chose <= 68)
                {
                    priceOfSell.text = "5000";
                }
                else
                {
                    if (chose <= 83)
                    {
                        priceOfSell.text = "15000";
                    }
                }
            }
        }



        panel.GetComponent<Animation>().Play("Glowing");
        closeChest.GetComponent<Image>().sprite = al.chests[chest];
        opnChest.GetComponent<Image>().sprite = al.chestsOpn[chest];
        choseCard.GetComponent<Image>().sprite = al.cards[chose];
    }

    /// <summary>
    /// The kept card's count is stored under its sprite name, so sprite names serve as PlayerPrefs
    /// keys, and "Add" feeds the Quest card goals.
    /// </summary>
    public void AddInventar()
    {
        sell.SetActive(false);
        take.SetActive(false);
        click.Play();
        PlayerPrefs.SetInt(choseCard.GetComponent<Image>().sprite.name, PlayerPrefs.GetInt(choseCard.GetComponent<Image>().sprite.name) + 1);
        panel.SetActive(false);
        opnChest.SetActive(false);
        Debug.Log(choseCard.GetComponent<Image>().sprite.name + " "
            + PlayerPrefs.GetInt(choseCard.GetComponent<Image>().sprite.name));
        PlayerPrefs.SetInt("Add", PlayerPrefs.GetInt("Add") + 1);
        // The prompt shows when "rate" reaches 180 and "isRate" is absent, otherwise the
        // navigation slides back in. After NoMoreOpen, butnOpn is disabled.
        if (PlayerPrefs.GetInt("rate") >= 180 && PlayerPrefs.HasKey("isRate") == false)
        {
            rateUs.SetActive(true);
            if (PlayerPrefs.HasKey("OpenOne"))
            {
                butnOpn.GetComponent<Button>().interactable = false;
            }
        }
        else
            NavGoIn();

        if (rateUs.activeSelf)
        {
            rateUs.transform.localScale = new Vector2(1, 1);
        }
    }
    public void Sell()
    {
        sell.SetActive(false);
        take.SetActive(false);
        storeS.Play();
        // Example: chose 50 falls in 46–68 and pays 5000 coins.
        int price = 0;
        if (chose <= 21)
        {
            price += 250;
        }
        else
        {
            if (chose <= 45)
            {
                price += 500;
            }
            else
            {
                if (chose <= 68)
                {
                    price += 5000;
                }
                else
                {
                    if (chose <= 83)
                    {
                        price += 15000;
                    }
                }
            }
        }

        PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + price);

        PlayerPrefs.SetInt("Sell", PlayerPrefs.GetInt("Sell") + 1);
        panel.SetActive(false);
        opnChest.SetActive(false);

        nvg.RefreshMoney();
        if (PlayerPrefs.GetInt("rate") >= 180 && PlayerPrefs.HasKey("isRate") == false)
        {
            rateUs.SetActive(true);
            if (PlayerPrefs.HasKey("OpenOne"))
            {
                butnOpn.GetComponent<Button>().interactable = false;
            }
        }
        else
            NavGoIn();

        if (rateUs.activeSelf)
        {
            rateUs.transform.localScale = new Vector2(1, 1);
        }
    }

    /// <summary>
    /// After a fixed 2 s delay, grants 10 gems for "gem" and 1000 coins for any other string.
    /// </summary>
    IEnumerator ShowAdGems(string what)
    {
        yield return new WaitForSeconds(2f);
        if (what == "gem")
        {
            PlayerPrefs.SetInt("gem", PlayerPrefs.GetInt("gem") + 10);
        }
        else
        {
            PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + 1000);
        }
        nvg.RefreshMoney();
    }

    public void PlusValue(string sort)
    {
        // When no ad is ready nothing happens, and the reward timer does not wait for the ad to
        // finish.
        if (income.IsReady())
        {
            income.ShowAds(false);
            StartCoroutine(ShowAdGems(sort));
        }
    }

    public void Rate()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.Nortevik.TheChestSimulator");
        // "isRate" stops AddInventar and Sell from showing the prompt again.
        PlayerPrefs.SetInt("isRate", 1);
    }
    public void Later()
    {
        rateUs.SetActive(false);
        GetComponent<Animation>().Play("NavGoIn");
        // The prompt returns only after "rate" climbs back to 180.
        PlayerPrefs.SetInt("rate", 0);
    }
    public void NoMoreOpen()
    {
        PlayerPrefs.SetInt("OpenOne", 1);
        butnOpn.GetComponent<Button>().interactable = false;
    }
}
