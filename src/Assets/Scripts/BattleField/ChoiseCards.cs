/*
 * Deck slot that shows a card picked by sprite name and lights its frame while it is selected.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChoiseCards : MonoBehaviour
{
    public AllCardsSprite al;
    public GameObject ramka;
    public void ChoseSprite(string nameCards)
    {
        for (int i = 0; i < al.spr.Length; i++)
        {   
            if(al.spr[i].name == nameCards)
            {
                GetComponent<Image>().sprite = al.spr[i];
                break;
            }
        }
    }
    private void Update()
    {
        // The object's name must parse as an integer slot index, e.g. "3", which is matched each
        // frame against RetName.chois.
        if(RetName.chois == int.Parse(gameObject.name))
        {
            ramka.SetActive(true);
        }
        else
        {
            ramka.SetActive(false);
        }
    }
}
