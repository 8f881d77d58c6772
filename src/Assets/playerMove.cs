/*
 * Drives the player from shared varMan state, with one branch per gameState. State 0 resets timers
 * and shows the mesh. State 2 reads keys, eases toward a lane and runs the boost. State 3 plays
 * the crash by exploding the mesh in slow motion. OnTriggerEnter moves play from 2 to 3 on a block
 * hit and saves the best distance. It also starts boosts on item hits. bstStar keeps the player
 * immune to blocks for 0.3 s after a boost ends.
 */
using UnityEngine;

public class playerMove : MonoBehaviour {

	float currentSpdTmp;
	float breakTimer;
	public MeshExploder breakMesh;
	public MeshRenderer myMesh;
	public SkinnedMeshRenderer myMesh2;
	float bstStarTimer;
	bool bstStar;

	public UILabel debugHitLabel;

	void Start () {
		varMan.boostTimer = 0f;
		breakTimer = 0f;
		bstStarTimer = 0f;
		bstStar = false;
	}
	
	void Update () {
		if(varMan.gameState == 0){
			if(myMesh != null){
				myMesh.enabled = true;
			}else{
				myMesh2.enabled = true;
			}
			breakTimer = 0;
			varMan.boostTimer = 0;
			bstStarTimer = 0f;
			varMan.enabledBoost = false;
			bstStar = false;
		}else if(varMan.gameState == 2){



			if(!Application.isMobilePlatform){
				if(Input.GetKey(KeyCode.A)){
					varMan.currentPlayerPos = -1;
				}else if(Input.GetKey(KeyCode.D)){
					varMan.currentPlayerPos = 1;
				}
				if(Input.GetKeyDown(KeyCode.W)){
					varMan.selfBoost = true;
				}
			}



			if(varMan.currentPlayerPos == -1){
				this.transform.position += moveEase(-1.31f);

			}else if(varMan.currentPlayerPos == 1){
				this.transform.position += moveEase(1.31f);

			}else{
				this.transform.position += moveEase(0f);
			}

			if(varMan.enabledBoost){
				// A boostTimer of exactly 0 marks the first boost frame. The pre-boost speed is
				// saved for restoring, and time slows to 0.2 until the timer passes 0.1.
				if(varMan.boostTimer == 0){
					currentSpdTmp = varMan.curretSpd;
					Time.timeScale = 0.2f;

				}
				// Speed climbs by 5000 per scaled second until it is about 150 above the saved
				// speed. After 1.5 s the saved speed is restored and the grace window begins.
				if(varMan.curretSpd < currentSpdTmp + 150f){
					varMan.curretSpd += Time.deltaTime * 5000;
				}
				varMan.boostTimer += Time.deltaTime;
				if(varMan.boostTimer > 1.5f){
					varMan.boostTimer = 0;
					varMan.enabledBoost = false;
					varMan.curretSpd = currentSpdTmp;
					bstStar = true;
				} else if(varMan.boostTimer > 0.1f){

					Time.timeScale = 1.0f;
				}
			}
			if(bstStar){
				bstStarTimer += Time.deltaTime;
				if(bstStarTimer > 0.3f){
					bstStarTimer = 0f;
					bstStar = false;
				}
			}
		}else if(varMan.gameState == 3){
			// breakTimer is 0 only on the first crash frame, so the explosion and mesh hide run
			// once. Time returns to normal once 0.15 s has passed.
			if(breakTimer == 0){
				Time.timeScale = 0.1f;
				breakMesh.Explode();
				if(myMesh != null){
					myMesh.enabled = false;
				}else{
					myMesh2.enabled = false;
				}
			}else if(breakTimer > 0.15f){
				Time.timeScale = 1.0f;
			}
			breakTimer += Time.deltaTime;
		}
		

	}

	/// <summary>
	/// Returns one frame's step toward targetXpos. The target keeps the current y and z, so only
	/// the x gap counts. That gap is multiplied by 9 (16 in extreme mode) and by deltaTime, so
	/// movement slows near the lane. For example, a gap of 1.31 at a deltaTime of 0.016 gives a
	/// step of about 0.19.
	/// </summary>
	Vector3 moveEase(float targetXpos){
		Vector3 targetX = new Vector3(targetXpos,this.transform.position.y,this.transform.position.z);
		Vector3 direction = targetX - this.transform.position;
		float spd = 9f;
		if(varMan.extremeMode){
			spd = 16f;
		}
		Vector3 dest = direction * spd * Time.deltaTime;

		return dest;
	}

	void OnTriggerEnter(Collider col){
		debugHitLabel.text = col.tag;
		if(varMan.gameState == 2){
			if(col.tag == "block"){
				if(!varMan.enabledBoost){
					if(!bstStar){
						varMan.gameState = 3;

						if(varMan.extremeMode){
							if(PlayerPrefs.HasKey("scoreEx")){
								if(PlayerPrefs.GetInt("scoreEx")<varMan.curretDist){
									PlayerPrefs.SetInt("scoreEx",varMan.curretDist);
								}
							}else{
								PlayerPrefs.SetInt("scoreEx",varMan.curretDist);
					
							}
						}else{
							if(PlayerPrefs.HasKey("score")){
								if(PlayerPrefs.GetInt("score")<varMan.curretDist){
									PlayerPrefs.SetInt("score",varMan.curretDist);
								}
							}else{
								PlayerPrefs.SetInt("score",varMan.curretDist);
					
							}
						}
						SoundManager.Instance.PlaySE(2);
					}
				}
			}else if(col.tag == "item"){

				if(varMan.enabledBoost){
					// An item caught during a boost sets the timer to 0.1 rather than 0. This
					// restarts the 1.5 s count without saving the boosted speed as the one to
					// restore.
					varMan.boostTimer = 0.1f;
				}else{
					varMan.enabledBoost = true;
					varMan.boostTimer = 0;
					SoundManager.Instance.PlaySE(3);
				}
			} else if(col.tag == "item2"){
				if(!varMan.enabledBoost){
					varMan.enabledBoost = true;
					varMan.boostTimer = 0;
					SoundManager.Instance.PlaySE(3);
				}
			}
		}

	}

	void OnTriggerExit(){
		debugHitLabel.text = string.Empty;
	}
}
