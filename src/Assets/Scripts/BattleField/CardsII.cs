/*
 * Drives one battlefield card that walks toward a target. While an enemy-tagged collider overlaps
 * its circle, it strikes that enemy's CardsII on a timer. Update picks targets, FixedUpdate moves
 * the card, and the setDamage coroutine started in OnTriggerEnter2D deals the hits. Losing contact
 * pulses the shared UpdateEnemies flag so every card re-detects its contacts. A card at zero
 * health is deactivated, and CheckEnd decides win or loss by which tower tags still exist.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using static UnityEngine.Mathf;

public class CardsII : MonoBehaviour
{
    public int moveSpeed, damage;
    public float radiusCruga;
    public float zahvatSpeed;
    public string tagVraga;

    public bool krug = false, obhodReki = false;
    public Slider sl;
    public GameObject go, activator, theEnd1, theEnd2;
    public int hp = 100;

    bool canDamage;
    GameObject[] mas;
    Vector2 napr;
    int i;
    float na;
    Image im;
    UpdateEnemies ue;
    public bool move = true;
    public string towerTag;
    public bool bashnya = false;
    public bool zaklinan = false;
    public int counCopy = 1;
    void Start()
    {
        if (bashnya)
        {
            move = false;
        }
        AI.endGame = GameObject.FindWithTag("MyTower") == null || GameObject.FindWithTag("VragTower") == null;
        im = GetComponent<Image>();
        activator = GameObject.Find("Activator");
        theEnd1 = GameObject.Find("EndGameWin");
        theEnd2 = GameObject.Find("EndGamePorozhenie");
        go = gameObject;
        RectTransform rt = GetComponent<RectTransform>();
        // Rect and collider share one radius, so radiusCruga 50 gives a 100 by 100 image and a
        // collider of radius 50.
        rt.sizeDelta = new Vector2(radiusCruga * 2, radiusCruga * 2);
        gameObject.GetComponent<CircleCollider2D>().radius = radiusCruga;
        ue = activator.GetComponent<UpdateEnemies>();
        // The slider's maximum is the starting hp, so the bar begins full.
        sl.maxValue = hp;
        sl.value = hp;
    }
    /// <summary>
    /// Проверка на конец игры
    /// </summary>
    public void CheckEnd()
    {
        // The loss check runs first and sets AI.endGame, so if both towers are gone the win branch
        // is skipped.
        if(GameObject.FindWithTag("MyTower") == null)
        {
            AI.endGame = true;
            theEnd2.transform.localScale = new Vector2(1, 1);
        }
        if (GameObject.FindWithTag("VragTower") == null && !AI.endGame)
        {
            // The 1500 reward is paid once, since AI.endGame blocks this branch on later calls.
            PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + 1500);
            AI.endGame = true;
            theEnd1.transform.localScale = new Vector2(1, 1);
            Set();
        }
        Debug.Log("CheckedEnd");
    }
    public void Set()
    {
        string arena = PlayerPrefs.GetInt("Arena").ToString();
        // Unlocks the battle after the current one for this arena: arena 2, battle 3 stores
        // AvailableBattle2 = 4, and ArenaChose.Get then enables the first four battle buttons.
        PlayerPrefs.SetInt("AvailableBattle" + arena, PlayerPrefs.GetInt("Battle") + 1);
    }
    /// <summary>
    /// Получаем урон
    /// </summary>
    /// <param name="damag">Полученный урон</param>
    public void Damage(int damag)
    {
        // A card already at zero or below is only hidden and rechecked, and no further damage is
        // subtracted.
        if(hp <= 0)
        {
            gameObject.SetActive(false);
            CheckEnd();
        }
        else
        {
            hp -= damag;
            sl.value = hp;
            if (hp <= 0)
            {
                gameObject.SetActive(false);
                CheckEnd();
            }
        }
    }
    void UpdateTheEnemies()
    {
        // Deactivating stops the damage coroutine, and reactivating lets overlapping triggers fire
        // OnTriggerEnter2D again.
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }
    // Update is called once per frame
    void Update()
    {
        if(!go.activeSelf)
        {
            // The target has been deactivated, so this card no longer counts as in contact and may
            // retarget below.
            krug = false;          
        }
        if(ue.updating)
        {
            UpdateTheEnemies();
        }
        if (!krug && !bashnya)
        {
            // Takes the first object found with the enemy tag and chases that object's parent.
            if (GameObject.FindWithTag(tagVraga) != null)
            {
                go = GameObject.FindWithTag(tagVraga).transform.parent.gameObject;
                move = true;
            }
        }
    }
    private void FixedUpdate()
    {
        // Each step is Time.deltaTime * moveSpeed * 0.05, so with moveSpeed 20 and a 0.02 s fixed
        // step the card moves 0.02 units per step.
        if(move)
        transform.position = Vector2.MoveTowards(this.transform.position, go.transform.position, Time.deltaTime * moveSpeed * 0.05f);
    }
    IEnumerator setDamage()
    {
        // Each cycle lasts zahvatSpeed plus 0.05 s. Child 0 pulses to 1.3 and back to 1.1, then
        // the target takes damage, and the loop ends once krug turns false.
        while (krug)
        {
            yield return new WaitForSeconds(zahvatSpeed);
            transform.GetChild(0).localScale = new Vector2(1.3f, 1.3f);
            yield return new WaitForSeconds(0.05f);
            transform.GetChild(0).localScale = new Vector2(1.1f, 1.1f);
            go.GetComponent<CardsII>().Damage(damage);
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == tagVraga)
        {
            if(!bashnya)
            {
                move = false;
            }
            krug = true;
            go = other.transform.parent.gameObject;
            // Stopping coroutines first keeps only one damage loop running when enemies touch in
            // turn.
            StopAllCoroutines();
            StartCoroutine(setDamage());
            im.enabled = false;
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if(other.tag == tagVraga)
        {
            if(!bashnya)
            {
                move = true;
                // Pointing go at itself keeps MoveTowards from moving the card until Update finds
                // a new enemy.
                go = gameObject;
            }
            
            krug = false;
            // Raises the shared flag for 0.1 s so every card refreshes its contacts.
            ue.StartCoroutine("Disable");
            Debug.Log("Куда он делася? Я " + gameObject.name);
        }
    }
}
