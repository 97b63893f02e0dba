/*
 * Shows the integer stored under PrefsName in this object's Text; UpdChests re-reads it.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenCount : MonoBehaviour
{
    public string PrefsName;
    Text txt;

    void Start()
    {
        txt = GetComponent<Text>();
        UpdChests();
    }

    public void UpdChests()
    {
        txt.text = PlayerPrefs.GetInt(PrefsName).ToString();
    }
}
