/*
 * Holds a flag that Disable raises for 0.1 s; while it is set, each CardsII toggles its object
 * every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UpdateEnemies : MonoBehaviour
{
    public bool updating;
    public IEnumerator Disable()
    {
        Debug.Log("Disable");
        updating = true;
        yield return new WaitForSeconds(0.1f);
        updating = false;
    }
}
