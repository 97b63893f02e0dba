/*
 * Card button in the choice grid holding a card's stats, which SpawnCArd and AI read after finding
 * this object by name. Name puts its sprite into deck slot chois, frees the card it replaces and
 * advances chois. TwoPlayer locks the slots and fixes chois at 7.
 */
using UnityEngine;
using UnityEngine.UI;

public class RetName : MonoBehaviour
{
    public int moveSpeed, damage, priceEleksir;
    public float speedStrelbi;
    public bool build;
    public bool zaklinanie;
    public float radiusCruga;
    public string tagVraga;
    public AllCardsSprite al;
    public static int chois = 0;
    bool choiseTwo = false;
    public int countCopy = 1;
    public int hp = 100;

    void Start()
    {
        // The child at index 1 must carry the Text that shows the price.
        transform.GetChild(1).GetComponent<Text>().text = priceEleksir.ToString();
        if(zaklinanie)
        {
            gameObject.SetActive(false);
        }
        // The object's name is the PlayerPrefs key; a value below 1, including a missing key (read
        // as 0), dims and disables the card.
        if(PlayerPrefs.GetInt(GetComponent<Image>().name) < 1)
        {
            gameObject.GetComponent<Image>().color = new Color(0.3f, 0.3f, 0.3f, 1f);
            gameObject.GetComponent<Button>().interactable = false;
        }
    }
    public void WhatIsChoise(int i)
    {
        chois = i;
    }
    public void TwoPlayer()
    {
        choiseTwo = true;
        Debug.Log("размерность " + al.ch.Length);
        for(int i = 0; i < al.ch.Length; i++)
        {
            al.ch[i].gameObject.GetComponent<Button>().interactable = false;
        }
        chois = 7;
    }
    /// <summary>
    /// Вытаскиваем имя выбранного префаба и вставляем в ChoiseCards
    /// </summary>
    public void Name()
    {
        if(!zaklinanie)
        {
            // A slot still showing the "Icon" sprite counts as empty; otherwise the grid card
            // whose sprite it holds is made clickable again.
            if (al.ch[chois].GetComponent<Image>().sprite.name == "Icon")
            {
                al.ch[chois].ChoseSprite(GetComponent<Image>().sprite.name);
            }
            else
            {
                for (int i = 0; i < al.allCards.Length; i++)
                {
                    if (al.allCards[i].sprite.name == al.ch[chois].GetComponent<Image>().sprite.name)
                    {
                        al.allCards[i].gameObject.GetComponent<Button>().interactable = true;
                        al.ch[chois].ChoseSprite(GetComponent<Image>().sprite.name);
                    }
                }
            }
            al.chosenCards[chois] = GetComponent<Image>().sprite;
            // chois advances through 0..7 and stops at 7, so later picks overwrite slot 7; after
            // TwoPlayer it never advances.
            if (chois < 7 && !choiseTwo)
            {
                chois++;
            }
            gameObject.GetComponent<Button>().interactable = false;
        }
        else
        {
            Debug.Log("Сюда вставить вызов таблички, что эта карта еще дорабатывается");
        }
    }
}
