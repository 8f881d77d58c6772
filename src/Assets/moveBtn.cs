/*
 * Turns presses on an on-screen button into shared input flags on varMan. OnPress only records the
 * press state, and Update rewrites the matching flag from it every frame and dims the sprite's
 * alpha while it is held.
 */
using UnityEngine;

public class moveBtn : MonoBehaviour {

	public bool isLeft;
	UISprite mySprite;
	bool isPressing;
	public bool isBstBtn;

	void Start () {
		mySprite = this.GetComponent<UISprite>();
		isPressing = false;
	}
	
	void Update () {
		if(isPressing){
			if(!isBstBtn){
				if(isLeft){
					varMan.currentPlayerPos = -1;
				}else{
					varMan.currentPlayerPos = 1;

				}
			}else{
				if(isLeft){
					varMan.selfBoost = true;
				}else{
					varMan.selfBoost2 = true;
				}
			}
			mySprite.color = new Color(0.2f,0.2f,0.2f,0.667f);
		}else{
			if(!isBstBtn){
				if(isLeft){
					// Both move buttons run this every frame, so releasing left resets the
					// position to 0 only when right is not holding it at 1.
					if(varMan.currentPlayerPos != 1){
						varMan.currentPlayerPos = 0;
					}
				}else{
					if(varMan.currentPlayerPos != -1){
						varMan.currentPlayerPos = 0;
					}
				}
			}else{
				if(isLeft){
					varMan.selfBoost = false;
				}else{
					varMan.selfBoost2 = false;
				}
			}
			mySprite.color = new Color(0.2f,0.2f,0.2f,1f);
		}
	
	}

	void OnPress(bool isDown){
		if(isDown){
			isPressing = true;
		}else{
			isPressing = false;
		}

		if(varMan.gameState == 2 && !isBstBtn){

			SoundManager.Instance.PlaySE(varMan.curretChooseDesign+3);
			rollingObject.bikeTimer = 0;
		}
		

	}


}
