/*
 * Floating bonus bubble. ResetThisBooster picks a random icon and places the bubble at height 15.
 * The first bullet to enter it spends one of that bullet's hits, hides the bubble, plays particles
 * and switches the object off after one second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BoosterScript : MonoBehaviour
{
    public SpriteRenderer boosterBubble;
    public SpriteRenderer boosterIconSpriteRenderer;
    int boosterId;
    public List<Sprite> boosterSpritesList;
    public CircleCollider2D collideri;
    public ParticleSystem particles;

    public void ResetThisBooster()
    {
        // The integer overload excludes the upper bound, so the result is a valid list index.
        boosterId = Random.Range(0, boosterSpritesList.Count);
        boosterIconSpriteRenderer.sprite = boosterSpritesList[boosterId];
        collideri.enabled = true;
        boosterIconSpriteRenderer.enabled = true;
        boosterBubble.enabled = true;
        // Integer Range gives x from -10 to 9.
        gameObject.transform.position = new Vector2(Random.Range(-10, 10), 15f);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag.Contains("Bullet"))
        {
            col.gameObject.GetComponent<AmmoScript>().Hit();
            boosterBubble.enabled = false;
            boosterIconSpriteRenderer.enabled = false;
            particles.Play();
            collideri.enabled = false;
            StartCoroutine("DisableAfter");
        }
    }

    IEnumerator DisableAfter()
    {
        yield return new WaitForSeconds(1f);
        gameObject.SetActive(false);
    }
}
