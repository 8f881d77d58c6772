/*
 * Spins attached objects each frame and leans the bike toward the current lane. rolObjects[0]
 * turns at rates proportional to varMan.curretSpd, with direction and axes chosen by rolRev,
 * horizontalOnly and designViewRotateOnly. Slots 1 and 2 spin at fixed rates, and the animator
 * speed follows curretSpd. moveBtn resets the static bikeTimer on each press and release during
 * play, so each lane change leans the bike for 0.6 s before it settles upright.
 */
using UnityEngine;

public class rollingObject : MonoBehaviour {
	public bool rolRev;
	public bool horizontalOnly;
	public GameObject[] rolObjects = new GameObject[4];
	public GameObject bikeObj;
	int backPos;
	public Transform bikeLeft;
	public Transform bikeRight;
	public static float bikeTimer;
	public Animator myAnim;
	public static bool isViewingDesign;
	public bool designViewRotateOnly;

	void Start () {
		backPos = 0;
	}
	
	void Update () {
		if(rolObjects[0] != null){
			if(rolRev){
				// In the menu (gameState 0) this object spins only while a design is being viewed.
				// Otherwise it snaps back to the identity rotation.
				if(designViewRotateOnly && varMan.gameState == 0){
					if(isViewingDesign){
						backPos = 0;
						rolObjects[0].transform.Rotate(Vector3.up * Time.deltaTime * varMan.curretSpd*3);
					}else{
						rolObjects[0].transform.localRotation = Quaternion.identity;
					}
				}else if(!designViewRotateOnly){
					rolObjects[0].transform.Rotate (Vector3.up * Time.deltaTime * varMan.curretSpd*1.1f);		
				}
				if(!horizontalOnly){
					rolObjects[0].transform.Rotate(Vector3.right * Time.deltaTime * varMan.curretSpd*0.9f);
				}
			}else{
				rolObjects[0].transform.Rotate (Vector3.up * Time.deltaTime *  -varMan.curretSpd*0.9f);			
				if(!horizontalOnly){
					rolObjects[0].transform.Rotate (Vector3.right * Time.deltaTime * -varMan.curretSpd*1.1f);
				}
			}
		}
		if(rolObjects[1] != null){
			rolObjects[1].transform.Rotate(Vector3.up * Time.deltaTime * 100);
			rolObjects[1].transform.Rotate(Vector3.right * Time.deltaTime * -100);
		}
		if(rolObjects[2] != null){

			rolObjects[2].transform.Rotate(Vector3.up * Time.deltaTime * -50);
			rolObjects[2].transform.Rotate(Vector3.right * Time.deltaTime * 50);
		}
		
		if(bikeObj != null){
			bikeTimer += Time.deltaTime;

			if(varMan.currentPlayerPos == 1){
				backPos = 1;
				if(bikeTimer < 0.6f){
					// A Slerp factor of 0.3 closes 30% of the remaining angle each frame, so the
					// lean eases in rather than jumping.
					bikeObj.transform.localRotation = Quaternion.Slerp(bikeObj.transform.localRotation, bikeRight.transform.localRotation, 0.3f);
				}else{
					bikeObj.transform.localRotation = Quaternion.Slerp(bikeObj.transform.localRotation, Quaternion.identity, 0.3f);
				}
			}else if(varMan.currentPlayerPos == -1){
				backPos = -1;
				if(bikeTimer < 0.6f){
					bikeObj.transform.localRotation = Quaternion.Slerp(bikeObj.transform.localRotation, bikeLeft.transform.localRotation, 0.3f);
				}else{
					bikeObj.transform.localRotation = Quaternion.Slerp(bikeObj.transform.localRotation, Quaternion.identity, 0.3f);
				}
			}else{
				// On returning to the centre lane, the bike leans away from the side it came from.
				// backPos remembers the last side used.
				if(backPos == 1){
					if(bikeTimer < 0.6f){
						bikeObj.transform.localRotation = Quaternion.Slerp(bikeObj.transform.localRotation, bikeLeft.transform.localRotation, 0.3f);
					}else{
						bikeObj.transform.localRotation = Quaternion.Slerp(bikeObj.transform.localRotation, Quaternion.identity, 0.3f);
					}
				}else if(backPos == -1){
					if(bikeTimer < 0.6f){
						bikeObj.transform.localRotation = Quaternion.Slerp(bikeObj.transform.localRotation, bikeRight.transform.localRotation, 0.3f);
					}else{
						bikeObj.transform.localRotation = Quaternion.Slerp(bikeObj.transform.localRotation, Quaternion.identity, 0.3f);
					}
				}
			}
		}
		if(myAnim != null){
			// For example, a curretSpd of 100 plays the animation at normal speed 1.
			myAnim.speed = varMan.curretSpd*0.01f;
		}
	}
}
