/*
 * Shows the language choice on first launch and otherwise opens the "main" scene at once, treating
 * any saved "stgs" key as a finished setup.
 */
using UnityEngine;

public class languageSelect : MonoBehaviour {
    public GameObject containerLanguage;
    public GameObject containerLoading;
	// Use this for initialization
	void Start () {
        //セーブデータ確認
        if(PlayerPrefs.HasKey("stgs")){
            //いずれかのキーがあるのならデータはあるのでそのままmainを表示して終了
            Application.LoadLevel("main");
        }else{
            //はじめての利用なので言語を呼びだす
            containerLanguage.SetActive(true);
            containerLoading.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void chooseJp(){
        Localization.language="Japanese";
		varMan.gameLang=0;
		// Saves the same three-digit settings string that gameManage.loadSettings parses, so main
		// picks up the chosen language; quality and volume are whatever varMan holds now.
		string str = varMan.gameLang.ToString ()
			+ varMan.graphicQuality.ToString () 
				+ varMan.soundVolume.ToString ();
		PlayerPrefs.SetString("stgs",str);
        containerLanguage.SetActive(false);
        containerLoading.SetActive(true);
        Application.LoadLevel("main");
    }

    public void chooseEn(){
        Localization.language="English";
		varMan.gameLang=1;
		string str = varMan.gameLang.ToString ()
			+ varMan.graphicQuality.ToString () 
				+ varMan.soundVolume.ToString ();
		PlayerPrefs.SetString("stgs",str);
        containerLanguage.SetActive(false);
        containerLoading.SetActive(true);
        Application.LoadLevel("main");
    }
}
