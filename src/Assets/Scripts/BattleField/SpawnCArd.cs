/*
 * Draggable inventory card for the player. When released above local y 300 with enough elixir in
 * Elicsir, it pays the price, copies the named card's RetName stats into the prefab and
 * instantiates it. It then takes the next card from inventory slot 4 and has NavigationBattle
 * redraw that slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpawnCArd : MonoBehaviour
{
    public AllCardsSprite al;
    public GameObject prefab;
    public GameObject spawn, spawnObject, canvas;
    public Text price;
    public string vragTag;
    public Elicsir el;
    void Start()
    {
        ReplacePrice();
    }
    void OnMouseUp()
    {
        // The price comes from the label set by ReplacePrice; e.g. 5 elixir and price "4" spawns
        // the unit and leaves 1, while 3 elixir only snaps the card back.
        if (gameObject.transform.localPosition.y > 300 && el.zapolnenie >= int.Parse(price.text))
        {
            el.zapolnenie -= int.Parse(price.text);
            spawnObject = GameObject.Find(gameObject.GetComponent<Image>().sprite.name);
            Debug.Log(gameObject.GetComponent<Image>().sprite.name);
            // Stats go into the prefab before Instantiate so that the clone picks them up.
            Change();
            Instantiate(prefab, gameObject.transform.position, Quaternion.identity, spawn.transform);
            gameObject.transform.localPosition = new Vector2(0, 0);
            GetComponent<Image>().sprite = al.inventorySlots[4].GetComponent<Image>().sprite;
            canvas.GetComponent<NavigationBattle>().NextCard();           
        }
        else
        {
            gameObject.transform.localPosition = new Vector2(0, 0);
        }
    }
    private void Update()
    {
        // Holding the a key refreshes the price every frame.
        if(Input.GetKey("a"))
        {
            ReplacePrice();
        }
    }
    void ReplacePrice()
    {
        spawnObject = GameObject.Find(gameObject.GetComponent<Image>().sprite.name);
        price.text = spawnObject.GetComponent<RetName>().priceEleksir.ToString();
    }
    void Change()
    {
        prefab.GetComponent<CardsII>().damage = spawnObject.GetComponent<RetName>().damage;
        prefab.GetComponent<CardsII>().moveSpeed = spawnObject.GetComponent<RetName>().moveSpeed;
        prefab.GetComponent<CardsII>().hp = spawnObject.GetComponent<RetName>().hp;
        prefab.GetComponent<CardsII>().radiusCruga = spawnObject.GetComponent<RetName>().radiusCruga;
        prefab.GetComponent<CardsII>().tagVraga = vragTag;
        prefab.GetComponent<CardsII>().zahvatSpeed = spawnObject.GetComponent<RetName>().speedStrelbi;
        prefab.GetComponent<CardsII>().bashnya = spawnObject.GetComponent<RetName>().build;
        prefab.GetComponent<CardsII>().counCopy = spawnObject.GetComponent<RetName>().countCopy;
        prefab.transform.GetChild(0).GetComponent<Image>().sprite = spawnObject.GetComponent<Image>().sprite;
        // Runs after this frame's sprite swap, so the label shows the new card's price.
        Invoke("ReplacePrice", 0.03f);
    }
}
