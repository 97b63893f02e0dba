/*
 * Scales this object from 255 toward x and, while not scrolling, eases the shared scroll content
 * so that this object moves toward the scroll rect's position.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ChestScale : MonoBehaviour
{
    public GameObject content;
    /// <summary>
    /// These statics are shared, so the last instance to run Start sets the content and scroll rect
    /// for all instances.
    /// </summary>
    static Transform trans;
    static Vector3 saveTr;
    public float x, t, o;
    static bool isScrolling = false;
    static ScrollRect sr;
    
    public ScrollRect srp;
    // Start is called before the first frame update
    void Start()
    {
        sr = srp;

        trans = content.GetComponent<Transform>();
        sr.inertia = true;
    }
    public void Scrolling(bool scroll)
    {
        isScrolling = scroll;
    }
    private void FixedUpdate()
    {
        // t rises by o per second and Lerp clamps it at 1; from t = 0 with o = 2, the scale
        // reaches x after 0.5 s.
        t += Time.deltaTime * o;
        float scale = Mathf.Lerp(255, x, t);
        transform.localScale = new Vector2(scale, scale);
        if (!isScrolling)
        {
            saveTr = trans.position + sr.transform.position - transform.position;
            trans.position = Vector3.Lerp(trans.position, saveTr, t);
        }
    }
}
