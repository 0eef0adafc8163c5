/*
 * Checks trigger overlaps against layer 8 and the shared gameOn flag.
 */
using UnityEngine;

public class PlayerDeath : MonoBehaviour
{

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.layer == 8)
        {
            if (GameManager.gameOn == true)
            {

            }
        }
    }
}
