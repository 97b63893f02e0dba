/*
 * Battle menu navigation: stores the difficulty level that AI.Sort reads, checks that all eight
 * deck slots in AllCardsSprite are filled before moving on, and deals random cards from that deck
 * into the five inventory slots. Restart and Exit both reload scene index 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NavigationBattle : MonoBehaviour
{
    [Header("Objects")]
    public GameObject ChoiseScene, GameScene, colodaOne, colodaTwo;
    public GameObject mainMenu;
    public AllCardsSprite al;
    public Text warning;
    private string[] inventoryCards;
    public int level = 1;
    Income income;

    void Start()
    {
        // Found once here, so ViewAds needs an Income object in the scene at start.
        income = FindObjectOfType<Income>();
    }
    /// <summary>
    /// Перезапускает сцену
    /// </summary>
    public void Restart()
    {
        SceneManager.LoadScene(0);
    }
    /// <summary>
    /// Устанавливает уровень "сложности"
    /// </summary>
    /// <param name="lvl">Уровень от 1 до 3</param>
    public void SetLevel(int lvl)
    {
        level = lvl;
    }
    /// <summary>
    /// Запускает рекламу
    /// </summary>
    public void ViewAds()
    {
        income.ShowAds(false);
    }
    /// <summary>
    /// Проверка на заполненность колод и активация второй колоды
    /// </summary>
    public void NextColoda()
    {
        bool check = true;
        // The first empty deck slot shows the warning and stops the check.
        for(int i = 0; i < 8; i++)
        {
            if(al.chosenCards[i] == null)
            {
                check = false;
                warning.gameObject.SetActive(true);
                break;
            }
        }
        if(check)
        {
            colodaOne.SetActive(false);
            colodaTwo.SetActive(true);
        }
        
    }
    /// <summary>
    /// Определяем карты в инвентаре для игры
    /// </summary>
    public void RandomCards()
    {
        for(int i = 0; i < 5; i++)
        {
            // Each slot draws independently from the eight chosen cards, so duplicates can appear.
            al.inventorySlots[i].GetComponent<Image>().sprite = al.chosenCards[Random.Range(0, 8)];
        }      
    }
    /// <summary>
    /// Рандомно выбираем карту для следующей позиции инвентаря
    /// </summary>
    public void NextCard()
    {
        // Slot 4 serves as the next-card preview: SpawnCArd copies its sprite before calling this,
        // and then the slot is redrawn.
        al.inventorySlots[4].GetComponent<Image>().sprite = al.chosenCards[UnityEngine.Random.Range(0, 8)];
    }

    public void ChoiseSchene()
    {
        // Leaving the main menu only reveals the choice screen, without the deck check.
        if (mainMenu.activeSelf)
        {
            
            mainMenu.SetActive(false);
            ChoiseScene.transform.localScale = new Vector3(1, 1);
            return;
        }
        bool check = true;
        for (int i = 0; i < 8; i++)
        {
            if (al.chosenCards[i] == null)
            {
                check =  false;
                warning.gameObject.SetActive(true);
                break;
            }
        }
        // A scale x above 0.5 marks the choice screen as shown. With a full deck it hides the
        // choice screen and opens the game; otherwise the choice screen stays or comes back.
        if (ChoiseScene.transform.localScale.x > 0.5f && check)
        {
            ChoiseScene.transform.localScale = new Vector3(0, 0);
            GameScene.SetActive(true);
        }
        else
        {
            ChoiseScene.transform.localScale = new Vector3(1, 1);
            GameScene.SetActive(false);
        }
    }
    public void Exit()
    {
        SceneManager.LoadScene(0);
    }
}
