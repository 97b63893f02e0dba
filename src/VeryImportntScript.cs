/*
 * Opens the registration panel until a "nickname" is saved and shows the saved nickname in two
 * labels. Register stores names longer than three characters.
 */
using UnityEngine;
using UnityEngine.UI;

public class VeryImportntScript : MonoBehaviour
{
    public GameObject panel;
    public GameObject reg;
    public GameObject warning;
    public Text nick;
    public Text nick2;
    void Start()
    {
        if (PlayerPrefs.HasKey("nickname") == false)
        {
            reg.SetActive(true);
        }
        SetNick();
    }

    public void SetNick()
    {
        nick.text = PlayerPrefs.GetString("nickname");
        nick2.text = PlayerPrefs.GetString("nickname");
    }

    public void Close()
    {
        panel.SetActive(false);
    }
    public void Act()
    {
        panel.SetActive(true);
    }

    /// <summary>
    /// Needs at least four characters: "Bob" plays the warning instead. The labels are not updated
    /// here and keep their old text until SetNick runs.
    /// </summary>
    public void Register(Text nick)
    {
        if (nick.text.Length > 3)
        {
            PlayerPrefs.SetString("nickname", nick.text);
            reg.SetActive(false);
        }
        else
        {
            warning.SetActive(true);
            warning.GetComponent<Animation>().Play();
        }
    }
}
