/*
 * When a body whose tag contains "Bullet" collides, calls its AmmoScript.Hit() and plays a
 * shield-hit sound.
 */
using System;
using System.Linq;
using UnityEngine;

public class ShieldScript : MonoBehaviour
{
    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag.Contains("Bullet"))
        {
            col.gameObject.GetComponent<AmmoScript>().Hit();
            SoundManager.instance.ShieldHitSound();
        }
    }
}
