using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UpdateEnemies : MonoBehaviour
{
    public IEnumerator Disable()
    {
        Debug.Log("Disable");
        gameObject.isStatic = true;
        yield return new WaitForSeconds(0.1f);
        gameObject.isStatic = false;
    }
}
