/*
 * Enemy player for the battle. Sort reads the difficulty from NavigationBattle, fills
 * AllCardsSprite's enemy deck with eight random non-spell cards, picks a first card and starts an
 * elixir timer. Each tick adds one elixir and calls Spawn. Once elixir covers the picked card's
 * price and endGame is false, Spawn copies that card's stats into the prefab, instantiates it and
 * picks the next card by sprite name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AI : MonoBehaviour
{
    public float elicsirVraga;
    public Sprite[] potok;
    public static bool endGame;
    public AllCardsSprite al;
    int Numb;
    public GameObject spawnObj, parent, prefab, canvas;

    int secs;
    int level;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Sort()
    {
        level = canvas.GetComponent<NavigationBattle>().level;
        // Seconds per elixir tick: level 1 gives 3, level 2 gives 2 and level 3 gives 1; any other
        // level leaves secs unchanged.
        if (level == 1)
        {
            secs = 3;
        }
        else if(level == 2)
        {
            secs = 2;
        }
        else if (level == 3)
        {
            secs = 1;
        }
        // Stops the previous timer so that repeated Sort calls do not run several elixir loops at
        // once.
        StopAllCoroutines();
        StartCoroutine(EliksirPlus());
        System.Random rnd = new System.Random();
        for (int i = 0; i < 8; i++)
        {
            int rand = 0;
            // Higher levels draw from a wider index range (0–42, 0–65, 0–81), so allCards must
            // hold at least that many entries.
            if (level == 1)
            {
                rand = rnd.Next(0, 43);
            }
            else if(level == 2)
            {
                rand = rnd.Next(0, 66);
            }
            else if (level == 3)
            {
                rand = rnd.Next(0, 82);
            }
            if (!al.allCards[rand].gameObject.GetComponent<RetName>().zaklinanie)
            {
                al.enemieChosenCards[i] = al.allCards[rand].sprite;
            }
            else
            {
                // Spell cards are rejected and the same slot is drawn again; duplicates of
                // non-spell cards are allowed.
                i--;
            }
        }
        potok = al.enemieChosenCards;
        string value = potok[Random.Range(0, 8)].name;
        spawnObj = GameObject.Find(value);
    }

    public void Spawn()
    {
        if(elicsirVraga >= spawnObj.GetComponent<RetName>().priceEleksir && !endGame)
        {
            elicsirVraga -= spawnObj.GetComponent<RetName>().priceEleksir;
            // Integer Random.Range excludes the upper bound, so x falls in -2..1 and y in 0..3.
            Vector2 pos = new Vector2(Random.Range(-2, 2), Random.Range(0, 4));
            // Change must run before Instantiate because the clone copies the prefab's values at
            // that moment.
            Change();        
        Instantiate(prefab, pos, Quaternion.identity, parent.transform);
        string value = potok[Random.Range(0, 8)].name;
        Debug.Log(value);
        spawnObj = GameObject.Find(value);
            if(spawnObj == null)
            {
                Debug.Log("wtf?????");
            }
        }
    }
    void Change()
    {
        prefab.GetComponent<CardsII>().damage = spawnObj.GetComponent<RetName>().damage;
        prefab.GetComponent<CardsII>().moveSpeed = spawnObj.GetComponent<RetName>().moveSpeed;
        prefab.GetComponent<CardsII>().hp = spawnObj.GetComponent<RetName>().hp;
        prefab.GetComponent<CardsII>().radiusCruga = spawnObj.GetComponent<RetName>().radiusCruga;
        prefab.GetComponent<CardsII>().tagVraga = "MyCards";
        prefab.GetComponent<CardsII>().zahvatSpeed = spawnObj.GetComponent<RetName>().speedStrelbi;
        prefab.GetComponent<CardsII>().bashnya = spawnObj.GetComponent<RetName>().build;
        prefab.GetComponent<CardsII>().counCopy = spawnObj.GetComponent<RetName>().countCopy;
        prefab.transform.GetChild(0).GetComponent<Image>().sprite = spawnObj.GetComponent<Image>().sprite;
        Invoke("ReplacePrice", 0.03f);
    }
    IEnumerator EliksirPlus()
    {
        while (true)
        {
            yield return new WaitForSeconds(secs);
            elicsirVraga ++;
            Spawn();
        }
    }
}
