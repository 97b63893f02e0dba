/*
 * Player elixir meter: a coroutine adds one unit every two seconds while the value is below 12,
 * and Update copies the value into the slider and label each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Elicsir : MonoBehaviour
{
    [SerializeField] AllCardsSprite al;
    public Slider sl;
    public float zapolnenie;
    public Text txt;
    // Start is called before the first frame update
    void Start()
    {
        sl.maxValue = 12;
        StartCoroutine(EliksirPlus());
    }

    // Update is called once per frame
    void Update()
    {
        sl.value = zapolnenie;
        // Format "0.#" shows at most one decimal, e.g. 4 as "4" and 4.5 as "4.5".
        txt.text = zapolnenie.ToString("0.#");
    }
   IEnumerator EliksirPlus()
    {
        while (true)
        {
            yield return new WaitForSeconds(2);            
            if (zapolnenie < 12)
            {
                zapolnenie++;
            }
        }
    }
}
