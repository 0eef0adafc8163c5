/*
 * Highlights a store-scroll element while it lies near the horizontal screen centre, writing its
 * sibling index each frame into whichever WeaponManager highlight fields its flags select. The
 * playAnim flag makes the centred effects run once per entry into that band: tutorial tip
 * toggling, background animation, a tick sound and Animator state 1. Leaving the band sets state 0
 * and re-arms the flag.
 */
using UnityEngine;

public class WeaponElementScript : MonoBehaviour {
	public bool thisElementHasWeapon;
	public bool thisElementHasAccessory;
	public bool thisElementHasIapStoreItem;
	public bool thisElementHasBackground;
	public string backgroundRequirementString;
	public int backgroundRequirementAmount;
	public bool playAnim;

	private float middleOfScreen;
	private float distanceLimit;
	private int siblingIndexi;

	void Awake(){
		// The index is read once, so the highlight values keep the position the element had at
		// Awake.
		siblingIndexi = gameObject.transform.GetSiblingIndex ();

		playAnim = false;
		// The first child starts armed, so it plays its centred effects on its first frame.
		if (siblingIndexi == 0) {
			playAnim = true;
		}

		// Screen.width/2 is integer division, e.g. width 1080 gives 540 and a limit near 162, so
		// the element counts as centred within about 162 units either side.
		middleOfScreen = Screen.width/2;
		distanceLimit =  middleOfScreen/3.3333f;
	}

	void Update () {
		float distanceFromMiddleOfScreen = Mathf.Abs (transform.position.x - middleOfScreen);

		if(distanceFromMiddleOfScreen < distanceLimit){
			if(thisElementHasWeapon){
				WeaponManager.highlightedWeaponInStore = siblingIndexi;
			}

			if(thisElementHasAccessory){
				WeaponManager.highlightedAccessoryInStore = siblingIndexi;
			}

			if(thisElementHasIapStoreItem){
				WeaponManager.highlightedIapStoreItemInStore = siblingIndexi;
			}

			if(thisElementHasBackground){
				WeaponManager.highlightedBackgroundItemInStore = siblingIndexi;
			}

			if(playAnim){
				if(!GameManager.completedUpgradeAction && thisElementHasWeapon){
					// The upgrade tip shows only on the first weapon, when the next level meets
					// its requirement and currency is at least 100.
					if(siblingIndexi == 0 && (GameManager.playerLevel + 1) >= WeaponManager.instance.weaponLevelRequirements[0] && GameManager.currency >= 100){
						GameManager.instance.upgradeTipObject.SetActive (true);
					}
					else{
						GameManager.instance.upgradeTipObject.SetActive (false);
					}
				}

				if(!GameManager.completedEquipWeaponAction && thisElementHasWeapon){
					if(siblingIndexi == 1 && (GameManager.playerLevel + 1) >= WeaponManager.instance.weaponLevelRequirements[1]){
						GameManager.instance.equipWeaponTipObject.SetActive (true);
					}
					else{
						GameManager.instance.equipWeaponTipObject.SetActive (false);
					}
				}

				if(!GameManager.completedEquipItemAction && thisElementHasAccessory){
					if(siblingIndexi == 0 && (GameManager.waveRecord - 1) >= WeaponManager.instance.accessoryWaveRequirements[0]){
						GameManager.instance.equipItemTipObject.SetActive (true);
					}
					else{
						GameManager.instance.equipItemTipObject.SetActive (false);
					}
				}

				if(thisElementHasBackground){
					if(WorldManager.selectedBackgroundNumber == siblingIndexi){
						// Background state 1 when this background is the selected one, otherwise
						// -2.
						WeaponManager.instance.backgroundStoreUiHolder.transform.GetChild (siblingIndexi).GetChild (1).GetChild (3).GetChild (1).GetChild(0).GetComponent<Animator> ().SetInteger ("State", 1);
					}
					else{
						WeaponManager.instance.backgroundStoreUiHolder.transform.GetChild (siblingIndexi).GetChild (1).GetChild (3).GetChild (1).GetChild(0).GetComponent<Animator> ().SetInteger ("State", -2);
					}
				}

				SoundManager.instance.ScrollTickSound ();

				playAnim = false;
				gameObject.GetComponent<Animator> ().SetInteger ("State", 1);

				if(!thisElementHasIapStoreItem){
					// Weapons and accessories hide child 3, backgrounds hide child 2.
					int infoObjectIndex = 3;
					if(thisElementHasBackground){
						infoObjectIndex = 2;
					}

					if(gameObject.transform.GetChild (infoObjectIndex).gameObject.activeInHierarchy){
						gameObject.transform.GetChild (infoObjectIndex).gameObject.SetActive (false); //inactive the required info object
					}
				}
			}
		}
		else{
			gameObject.GetComponent<Animator> ().SetInteger ("State", 0);
			playAnim = true;
		}
	}
}
