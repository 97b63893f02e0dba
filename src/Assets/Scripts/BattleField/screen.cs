/*
 * While dragged, moves the object to the cursor's world point from the main camera, at z -8.
 */
using UnityEngine;
using UnityEngine.UI;

public class screen : MonoBehaviour
{
    void OnMouseDrag()
    {
        Vector2 cursor;
        cursor = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        gameObject.transform.position = new Vector3(cursor.x, cursor.y, -8);
    }
}
