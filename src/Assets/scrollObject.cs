/*
 * Scrolls an object toward -z at varMan.curretSpd times scrollSpdCoe and recycles it. Past z -10
 * it is destroyed if isDelete is set. Otherwise it is hidden and parked at z 110, reappears the
 * next frame and scrolls back in. Objects with isDelete are also destroyed whenever gameState is
 * 0.
 */
using UnityEngine;

public class scrollObject : MonoBehaviour {

	MeshRenderer myMesh;
	SkinnedMeshRenderer myMesh2;

	bool isHidden;
	public bool isDelete;
	public float scrollSpdCoe = 1;

	void Start () {
		isHidden = false;
		myMesh = this.gameObject.GetComponent<MeshRenderer>();
		if(myMesh == null){
			myMesh2 = this.gameObject.GetComponent<SkinnedMeshRenderer>();
		}
	}

	void Update () {


		if(!isHidden){
			this.transform.Translate(Vector3.forward*Time.deltaTime*-varMan.curretSpd*scrollSpdCoe);

		}else{
			this.transform.position = new Vector3(this.transform.position.x,this.transform.position.y,110);
		}

		if(this.transform.position.z < -10){
			if(isDelete){
				Destroy(this.gameObject);
			}else{
				isHidden = true;
				if(myMesh != null){
					myMesh.enabled = false;
				}else{
					myMesh2.enabled = false;
				}
			}
		}else if(this.transform.position.z >= 110){

			isHidden = false;
			if(myMesh != null){
				myMesh.enabled = true;
			}else{
				myMesh2.enabled = true;
			}

		}

		if(varMan.gameState == 0 && isDelete){
			Destroy(this.gameObject);

		}
	}
}
