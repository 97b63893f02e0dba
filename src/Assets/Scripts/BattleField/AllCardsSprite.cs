/*
 * Shared card sprites, deck arrays, inventory slots and card images that the battle scripts read
 * and write.
 */
using UnityEngine;
using UnityEngine.UI;

public class AllCardsSprite : MonoBehaviour
{
    public Sprite[] spr;
    public ChoiseCards[] ch;
    public Sprite[] chosenCards;
    public Sprite[] enemieChosenCards;
    public GameObject[] inventorySlots;
    public Image[] allCards;

}
