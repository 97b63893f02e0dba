/*
 * A 2D trigger that enables the ChestScale on each collider while inside, and on exit disables it,
 * zeroes t, sets scale 255 and plays the "Roulet" sound.
 */
using UnityEngine;

public class trigg : MonoBehaviour {
    GameObject go;
    AudioSource click;
	void Start()
	{
        click = GameObject.Find("Roulet").GetComponent<AudioSource>();
	}
    void OnTriggerEnter2D(Collider2D coll)
    {
        coll.GetComponent<ChestScale>().enabled = true;
    }
	void OnTriggerExit2D(Collider2D coll)
	{
        coll.GetComponent<ChestScale>().enabled = false;
        coll.GetComponent<ChestScale>().t = 0;
        coll.transform.localScale = new Vector2(255,255);
        click.Play();
    }
}
