/*
 * Eases the navigation bar and footer indicator each frame toward target transforms chosen by
 * UpdTarget.
 */
using UnityEngine;

public class SwipeSystem : MonoBehaviour
{
    public GameObject navigBar;
    public GameObject footSlide;
    public Transform targetFoot;
    public Transform targetScreen;
    public Transform[] footerPos;
    public Transform[] screenPos;
    public Vector2 navigCoordinate;
    /// <summary>
    /// 1-based screen number, and UpdTarget reads screenPos and footerPos at posid - 1.
    /// </summary>
    public int posId = 2;
    // Update is called once per frame
    void Update()
    {
        if (Vector2.Distance(navigBar.transform.position, targetScreen.position) > 0)
        {
            // Each step is 5 × deltaTime × remaining distance, so motion slows near the target: at
            // distance 100 and deltaTime 0.02 it moves 10 units and leaves 90.
            navigBar.transform.position = Vector2.MoveTowards(navigBar.transform.position, targetScreen.position, Time.deltaTime * 5 * Vector2.Distance(navigBar.transform.position, targetScreen.position));
        }
        if (Vector2.Distance(footSlide.transform.position, targetFoot.position) > 0)
        {
            footSlide.transform.position = Vector2.MoveTowards(footSlide.transform.position, targetFoot.position, Time.deltaTime * 5 * Vector2.Distance(footSlide.transform.position, targetFoot.position));

        }
    }
    public void UpdTarget(int posid)
    {
        posId = posid;
        targetScreen = screenPos[posid - 1];
        targetFoot = footerPos[posid - 1];
    }
}
