using UnityEngine;
using UnityEngine.UI;

public class ArenaChose : MonoBehaviour
{
    public Sprite[] arens;
    public Button[] btns;
    public Button[] btnsBattle;
    private void Start()
    {
        if(PlayerPrefs.HasKey("Arena"))
        {
            // The saved Arena must be a valid index into arens. Arena 0 is used when none is
            // saved.
            gameObject.GetComponent<Image>().sprite = arens[PlayerPrefs.GetInt("Arena")];
        }
        else
        {
            gameObject.GetComponent<Image>().sprite = arens[0];
        }
    }
    /// <summary>
    /// Устнавливаем арену
    /// </summary>
    /// <param name="i">Номер арены</param>
    public void SetImg(int i)
    {
        gameObject.GetComponent<Image>().sprite = arens[i];
        PlayerPrefs.SetInt("Arena", i);
    }
    /// <summary>
    /// Запуск определенной битвы
    /// </summary>
    /// <param name="i">Номер битвы</param>
    public void StartBatt(int i)
    {
        // Read by CardsII.Set after a win to unlock the next battle.
        PlayerPrefs.SetInt("Battle", i );
    }
    /// <summary>
    /// Открываем битвы, доступные для игрока (в зависимости от выбранной арены)
    /// </summary>
    public void Get()
    {
        string arena = PlayerPrefs.GetInt("Arena").ToString();
        if(!PlayerPrefs.HasKey("AvailableBattle" + arena))
        {
            PlayerPrefs.SetInt("AvailableBattle" + arena, 1);
        }
        // The value counts open battles from the first one. For example, 3 enables
        // btnsBattle[0..2]. It defaults to 1, so the first battle is always open. Buttons are only
        // enabled here, never disabled.
        for(int i = 0; i < PlayerPrefs.GetInt("AvailableBattle" + arena); i++)
        {
            btnsBattle[i].interactable = true;
        }
    }
}
