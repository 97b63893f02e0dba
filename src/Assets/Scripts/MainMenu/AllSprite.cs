using UnityEngine;
/// <summary>
/// Здесь хранятся все спрайты
/// </summary>
public class AllSprite : MonoBehaviour
{
    public Sprite[] chests, cards, chestsOpn;
}
