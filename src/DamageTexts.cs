/*
 * Keeps a pool of floating damage-number texts under one holder and shows one at a hit position.
 * Awake clones the holder's children and records each child's TextMesh.
 * InsertDamageTextToHitLocation takes the first inactive entry and styles it by hit type, and a
 * coroutine hides it one second later so it can be reused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DamageTexts : MonoBehaviour
{
    public List<TextMesh> damageTextsList;
    public GameObject textHolder;

    /// <summary>
    /// Set in Awake so other code can reach the pool; the last instance to wake overwrites it.
    /// </summary>
    public static DamageTexts instance;
    int clonesMade;

    public Color normalHitColor, headShotHitColor, criticalHitColor, headShotCritColor, selfDamageColor;

    private void Awake() {
        instance = this;
        foreach(Transform child in textHolder.transform){
            clonesMade++;
            Instantiate(child.gameObject ,textHolder.transform);
            // The count rises before this check, so the loop stops after the 51st clone.
            if(clonesMade > 50)
                break;
        }

        foreach(Transform child in textHolder.transform){
            // Each pooled holder must have a first child carrying both a TextMesh and a Renderer.
            damageTextsList.Add(child.transform.GetChild(0).gameObject.GetComponent<TextMesh>());
            child.transform.GetChild(0).GetComponent<Renderer>().sortingLayerName = "TouchFeedback";
        }
    }

    public void InsertDamageTextToHitLocation(Vector2 location, int damage, bool criticalHit, bool headshot, bool playerHit){
        foreach(TextMesh textMesh in damageTextsList){
            // An active holder is still showing, so if every holder is active, no text appears for
            // this hit.
            if(!textMesh.transform.parent.gameObject.activeInHierarchy){
                
                //styling
                if(criticalHit){
                    textMesh.fontSize = 40;
                    textMesh.color = criticalHitColor;
                    if(headshot)
                        textMesh.color = headShotCritColor;
                    else
                        textMesh.color = criticalHitColor;
                } else {
                    textMesh.fontSize = 20;
                    if(headshot)
                        textMesh.color = headShotHitColor;
                    else
                        textMesh.color = normalHitColor;
                }

                Vector2 pos = new Vector2(location.x, location.y + 0.5f);
                // Player hits override the size and color chosen above and raise the text 2.5
                // units instead of 0.5.
                if(playerHit){
                    textMesh.fontSize = 50;
                    textMesh.color = selfDamageColor;
                    pos = new Vector2(location.x, location.y + 2.5f);
                }

                
                textMesh.text = damage.ToString();
                textMesh.transform.parent.gameObject.SetActive(true);
                textMesh.transform.parent.gameObject.transform.position = pos;
                StartCoroutine(DisableAfter(textMesh.transform.parent.gameObject));
                break;
            }
        }
    }

    IEnumerator DisableAfter(GameObject objectToDisable){
        yield return new WaitForSeconds(1);
        objectToDisable.SetActive(false);
    }
}
