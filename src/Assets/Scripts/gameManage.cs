/*
 * Runs the main scene's game loop as a per-frame state machine on varMan.gameState. State 0 idles
 * on the title and floats the player and camera up. State 1 plays the ready sequence and lowers
 * them. State 2 advances speed and distance and spawns obstacles, bonuses and distance markers.
 * State 3 shows the score and returns to the title. Button handlers move between states: gameStart
 * or gameStartEx set state 1, and retryBtn sets state 0 and clears the distance. Settings use the
 * PlayerPrefs key "stgs", best records come from "score" and "scoreEx", and the skin picker
 * chooses which player Update moves and which prefabs it spawns.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityStandardAssets.ImageEffects;

public class gameManage : MonoBehaviour {
    public UILabel curretDistLabel;
    public TweenPosition twTitle;
    public TweenAlpha twTitleAlpha;
    public TweenPosition twGame;
    public TweenAlpha twDistLabel;
    public UILabel gameScoreLabel;
    public TweenAlpha twGameScore;
    public UILabel configGraLabel;
    public UILabel configSndLabel;
    public UILabel titleInfo;
    public UILabel titleRecord;
    public TweenPosition twReadyPos;
    public TweenAlpha twReadyAlpha;
    public TweenPosition twStartPos;
    public TweenAlpha twStartAlpha;
    public GameObject gameExBtn;
    public UISprite bstGage;
    public UISprite bstGageEx;
    public GameObject obstPrefab;
    public GameObject bonusPrefab;
    /// <summary>
    /// Seconds since the last spawn in state 2; it is compared against an interval that shrinks
    /// with distance or speed.
    /// </summary>
    private float objLoadTimer;
	/// <summary>
	/// The two most recent spawn lanes, newest at index 0; Update uses them to reroll a lane that
	/// would repeat a third time in a row.
	/// </summary>
	private int[] loadLog=new int[2];
    public GameObject mainCam;
    private GameObject playerObj;
    public GameObject[] playerObjAll=new GameObject[4];
    public GameObject[] sideObj=new GameObject[2];
    private float retryTimer;
    private float readyTimer;
    /// <summary>
    /// Limits the ready-phase BGM change to once per run; gameStart and gameStartEx clear it.
    /// </summary>
    private bool readyOnce;
    public VignetteAndChromaticAberration effVignette;
    public MotionBlur effBlur;
    public Bloom effBloom;
    public Material matBuild1;
    public Material matBuild2;
    public Material matItem2;
    public GameObject[] tutorialPanel=new GameObject[4];
    /// <summary>
    /// Index of the next tutorial step, 0 to 4; tutorialNext shows the panels in order and wraps
    /// back to 0.
    /// </summary>
    private int tutorialState;
    public GameObject[] moreAppBtns=new GameObject[2];
    private AppCCloud appCCloud;

    public TweenAlpha designTwAlpha;
    public UILabel designGetLabel;
    public UILabel designTitle;
    public GameObject[] designOutObjects=new GameObject[4];
    public GameObject[] designInObjects=new GameObject[4];
    public GameObject[] designSampleObjects=new GameObject[4];
    public GameObject designRemoveAdsInfo;
    /// <summary>
    /// Set by designEnter once an owned skin is chosen, and it blocks designLeft and designRight
    /// until designWinOpen clears it.
    /// </summary>
    private bool designSelectLock;

    //COOLアイテム取得によるスピードあっぷ
    private float addSpd;
    private float distRest; //1フレームに満たない距離の端数
    public GameObject[] addSpdBtns=new GameObject[2];
    public GameObject[] sublines = new GameObject[2];

    /// <summary>
    /// How many distance markers this run has spawned; it selects the next marker threshold in
    /// Update and is reset to 0 on every state-0 frame.
    /// </summary>
    private int numObjCount;

    private void Awake(){
		//アプリセンターの広告枠呼び出し
		if (varMan.gameLang == 0){
				// Awake runs before Start, so this test sees varMan.gameLang before loadSettings
				// applies the saved language; openOtherApps uses this object only when the
				// language is 0 on Android.
				appCCloud= new AppCCloud().Start();
		}
    }
	
    private void Start() {
        // Settings are loaded after varMan.initVar, so the saved values are applied last.
        varMan.initVar();
        loadSettings();
        varMan.curretSpd=5;
        objLoadTimer=0;
        retryTimer=0;
        tutorialState=0;
        addSpd=0;
        numObjCount=0;
        designSelectLock=false;
		if(varMan.gameLang==0){
        	titleInfo.text="スリーライン";
		}else{
			titleInfo.text="";
			// For non-Japanese play, the second more-apps button is shown instead of the first.
			moreAppBtns[0].SetActive(false);
			moreAppBtns[1].SetActive(true);
		}
        refreshRecord();
        // The first skin's player is the one Update moves until refreshDesign picks another.
        playerObj=playerObjAll[0];
        //BGM再生
        SoundManager.Instance.PlayBGM(UnityEngine.Random.Range(0,3));
    }

    private void Update() {
        //距離表示
        string tmpDist=varMan.curretDist.ToString();
        // Pads the distance to at least five digits, so 42 becomes 00042; values of five or more
        // digits are shown unchanged.
        while(tmpDist.Length<5){
            tmpDist="0"+tmpDist;
        }
        curretDistLabel.text=tmpDist;
        //ゲージ装填中はbstやCOOL補正をリセットしておく
        if(varMan.gameState==0){
			addSpd=0;
			bstGage.fillAmount=0;
            bstGageEx.fillAmount=0;
        }else if(varMan.gameState==2){
            //COOL残り時間処理
            if(varMan.selfBoost||varMan.selfBoost2){
                
                // While a COOL flag is set, addSpd rises by 500 per second and stops growing once
                // it reaches 50, which can overshoot by one frame's step (49.9 plus 0.016*500
                // gives 57.9). Afterwards it decays at 150 per second and is clamped at 0.
                if(addSpd<50){
                    addSpd+=Time.deltaTime*500;
                }
            }else if(addSpd>0){
                addSpd-=Time.deltaTime*150;
            }else{
                addSpd=0;
            }
            if(addSpd<0){
                addSpd=0;
            }
            //速度制御(通常map)
            float tmpSpdLimit=190;
            if(varMan.extremeMode){
                tmpSpdLimit=220;
            }
            // Without the boost flag, a speed below 30 is set to 5 plus a frame-dependent amount.
            // Between 30 and the limit, speed follows distance: at distance 5000 with addSpd 0,
            // normal mode gives 30+40 = 70 and extreme mode gives 90+40 = 130. Once the value
            // reaches the limit it is no longer recomputed. With the boost flag set, speed is left
            // unchanged here.
            if(varMan.curretSpd<30&&!varMan.enabledBoost){
                varMan.curretSpd=5+Time.deltaTime*4;
            }else if(varMan.curretSpd<tmpSpdLimit&&!varMan.enabledBoost){
                if(varMan.extremeMode){
                    varMan.curretSpd=90+varMan.curretDist*0.008f+addSpd;
                }else{
                    varMan.curretSpd=30+varMan.curretDist*0.008f+addSpd;
                }
            }
            // Distance advances only by whole units and the fraction carries over. At speed 70 and
            // 0.016 s per frame, 1.12 is added: 1 goes to curretDist and 0.12 stays in distRest.
            distRest+=varMan.curretSpd*Time.deltaTime;
            int tmpAddDist=Mathf.FloorToInt(distRest);
            varMan.curretDist+=tmpAddDist;
            distRest-=tmpAddDist;
            //メインゲージ演出
            float tmpGageMap=1.3f-varMan.boostTimer;
                    if(tmpGageMap>1f){
                        tmpGageMap=1;
                    }else if(tmpGageMap<0){
                        tmpGageMap=0;
                    }
                    if(!varMan.enabledBoost){
                        tmpGageMap=0;
                    }
            if(varMan.extremeMode){
                bstGageEx.fillAmount=tmpGageMap;
            }else{
                bstGage.fillAmount=tmpGageMap;
            }
            
        }else if(varMan.gameState==3){
            //以下、ミスった後処理
            varMan.curretSpd=5;
            //ゲージも全部とめる
            bstGage.fillAmount=0;
			bstGageEx.fillAmount=0;
        }
        //プレイヤーの座標演算(ゲージ装填中)
        if(varMan.gameState==0){
            // In state 0 the player and camera ease toward heights 6.51 and 7.62, each frame
            // closing 0.6 and 0.7 of the gap times deltaTime; the ready timer and marker count are
            // reset on every such frame.
            varMan.curretSpd=5;
            float tmpPlayerD=(6.51f-playerObj.transform.localPosition.y)*Time.deltaTime*0.6f;
            playerObj.transform.localPosition=new Vector3(0,playerObj.transform.localPosition.y+tmpPlayerD,-2.13f);
            float tmpCamD=(7.62f-mainCam.transform.localPosition.y)*Time.deltaTime*0.7f;
            mainCam.transform.localPosition=new Vector3(0,mainCam.transform.localPosition.y+tmpCamD,-7.24f);
            readyTimer=0;
            numObjCount=0;
        }else if(varMan.gameState==1){
            //構えシーン
            readyTimer+=Time.deltaTime;
            // After 2 seconds of the ready phase, the ready tweens play forward every frame.
            // readyOnce limits the BGM switch to one random track: 3 to 5 in extreme mode, 0 to 2
            // otherwise.
            if(readyTimer>2f){
                twReadyAlpha.PlayForward();
                twReadyPos.PlayForward();
                if(!readyOnce){
                    readyOnce=true;
                    //BGM変更
                    if(varMan.extremeMode){
                        SoundManager.Instance.PlayBGM(UnityEngine.Random.Range(3,6));
                    }else{
                        SoundManager.Instance.PlayBGM(UnityEngine.Random.Range(0,3));
                    }
                }
            }
            // The player sinks toward 0.4 and the camera toward 3.3. Once the player is at or
            // below 0.65, the game starts at speed 30 and readyTimer restarts for the start
            // tweens.
            if(playerObj.transform.localPosition.y>0.65f){
                float tmpPlayerD=(playerObj.transform.localPosition.y-0.4f)*Time.deltaTime*0.6f;
                playerObj.transform.localPosition=new Vector3(0,playerObj.transform.localPosition.y-tmpPlayerD,-2.13f);
                float tmpCamD=(mainCam.transform.localPosition.y-3.3f)*Time.deltaTime*0.7f;
                mainCam.transform.localPosition=new Vector3(0,mainCam.transform.localPosition.y-tmpCamD,-7.24f);
            }else{
                varMan.gameState=2;
                varMan.curretSpd=30;
                readyTimer=0;
            }
        }else if(varMan.gameState==2){
            //ゲームシーン
            if(readyTimer==0){
                twReadyAlpha.PlayReverse();
                twReadyPos.PlayReverse();
                twStartPos.PlayForward();
                twStartAlpha.PlayForward();
            }else if(readyTimer>2f){
                twStartPos.PlayReverse();
                twStartAlpha.PlayReverse();
            }
            readyTimer+=Time.deltaTime;
            objLoadTimer+=Time.deltaTime;
            //ボーナス決定
            float tmpTime=0.4f-varMan.curretDist*0.000011f;
            if(!varMan.enabledBoost){
                if(varMan.extremeMode){
                    tmpTime=0.44f-varMan.curretSpd*0.0015f;
                }else{
                    if(tmpTime<0.17f){
                        tmpTime=0.17f;
                    }
                }
            }else{
                tmpTime=0.35f;
            }
            if(objLoadTimer>tmpTime){
                //デザイン判定
                if(varMan.curretChooseDesign==1){
                    obstPrefab=Resources.Load("obstaclePrefab") as GameObject;
                    bonusPrefab=Resources.Load("bonusPrefab") as GameObject;
                }else if(varMan.curretChooseDesign==2){
                    obstPrefab=Resources.Load("obstaclePrefab2") as GameObject;
                    bonusPrefab=Resources.Load("bonusPrefab2") as GameObject;
                }else if(varMan.curretChooseDesign==3){
                    obstPrefab=Resources.Load("obstaclePrefab3") as GameObject;
                    bonusPrefab=Resources.Load("bonusPrefab3") as GameObject;
                }else if(varMan.curretChooseDesign==4){
                    obstPrefab=Resources.Load("obstaclePrefab4") as GameObject;
                    bonusPrefab=Resources.Load("bonusPrefab4") as GameObject;
                }
                //レールのどれかにオブジェクトを生成
                GameObject tmpObj=obstPrefab;
                // A bonus replaces the obstacle when the roll of 0 to 999 is below 200 in extreme
                // mode (20%) or below 20 otherwise (2%).
                int tmpRand=UnityEngine.Random.Range(0,1000);
                if(varMan.extremeMode){
                    if (tmpRand < 200) {
						tmpObj = bonusPrefab;
					}
                }else{
					if (tmpRand < 20) {
						tmpObj = bonusPrefab;
					}
                }
                
                //ランダムでレール位置決定
                int tmpRand2 = UnityEngine.Random.Range(0, 4);
                if(tmpRand2==loadLog[0]&&tmpRand2==loadLog[1]){
                    tmpRand2=UnityEngine.Random.Range(0,4);
                }
                //5000単位の数字オブジェクトを出現させる
				if(numObjCount==0&&varMan.curretDist>800){
					tmpRand2=4;
					numObjCount++;
					tmpObj=Resources.Load("nums/A1000") as GameObject;
					tmpObj.GetComponent<TextMesh>().text=""+1000;
				}else if(numObjCount==1&&varMan.curretDist>2300){
					tmpRand2=4;
					numObjCount++;
					tmpObj=Resources.Load("nums/A1000") as GameObject;
					tmpObj.GetComponent<TextMesh>().text=""+2500;
				}else if(numObjCount==2&&varMan.curretDist>4800){
					tmpRand2=4;
					numObjCount++;
					tmpObj=Resources.Load("nums/A1000") as GameObject;
					tmpObj.GetComponent<TextMesh>().text=""+5000;
				}else if(numObjCount==3&&varMan.curretDist>7300){
					tmpRand2=4;
					numObjCount++;
					tmpObj=Resources.Load("nums/A1000") as GameObject;
					tmpObj.GetComponent<TextMesh>().text=""+7500;
				}else if(numObjCount==4&&varMan.curretDist>9800){
				    tmpRand2=4;
					numObjCount++;
                    if(varMan.extremeMode){
                        tmpObj=Resources.Load("nums/A1000se") as GameObject;
                    }else{
                        tmpObj=Resources.Load("nums/A1000s") as GameObject;
                    }
					tmpObj.GetComponent<TextMesh>().text=""+10000;
				}else if(numObjCount==5&&varMan.curretDist>14800){
				    tmpRand2=4;
					numObjCount++;
					tmpObj=Resources.Load("nums/A1000") as GameObject;
					tmpObj.GetComponent<TextMesh>().text=""+15000;
				}else if(numObjCount==6&&varMan.curretDist>19800){
				    tmpRand2=4;
					numObjCount++;
                    if(varMan.extremeMode){
                        tmpObj=Resources.Load("nums/A1000se") as GameObject;
                    }else{
                        tmpObj=Resources.Load("nums/A1000s") as GameObject;
                    }
					tmpObj.GetComponent<TextMesh>().text=""+20000;
				}else if(numObjCount==7&&varMan.curretDist>29800){
				    tmpRand2=4;
					numObjCount++;
                    if(varMan.extremeMode){
                        tmpObj=Resources.Load("nums/A1000se") as GameObject;
                    }else{
                        tmpObj=Resources.Load("nums/A1000s") as GameObject;
                    }
					tmpObj.GetComponent<TextMesh>().text=""+30000;
				}else if(numObjCount==8&&varMan.curretDist>39800){
				    tmpRand2=4;
					numObjCount++;
                    if(varMan.extremeMode){
                        tmpObj=Resources.Load("nums/A1000se") as GameObject;
                    }else{
                        tmpObj=Resources.Load("nums/A1000s") as GameObject;
                    }
					tmpObj.GetComponent<TextMesh>().text=""+40000;
				}else if(numObjCount==9&&varMan.curretDist>49800){
				    tmpRand2=4;
					numObjCount++;
                    if(varMan.extremeMode){
                        tmpObj=Resources.Load("nums/A1000se") as GameObject;
                    }else{
                        tmpObj=Resources.Load("nums/A1000s") as GameObject;
                    }
					tmpObj.GetComponent<TextMesh>().text=""+50000;
				}
                if(tmpRand2 == 1){
                    Instantiate(tmpObj,new Vector3(-1.3f,0.48f,110),Quaternion.identity);
                }else if(tmpRand2 == 2){
                    Instantiate(tmpObj,new Vector3(0,0.48f,110),Quaternion.identity);
                }else if(tmpRand2 == 3){
                    Instantiate(tmpObj,new Vector3(1.3f,0.48f,110),Quaternion.identity);
                }else if(tmpRand2 == 4){
                    Instantiate(tmpObj,new Vector3(0,2f,110),Quaternion.identity);
                }
                // The history shifts after every tick, including lane-0 and marker ticks, and the
                // timer restarts only when a spawn was due.
                loadLog[1]=loadLog[0];
                loadLog[0]=tmpRand2;
                objLoadTimer=0;
            }
        }else if(varMan.gameState==3){
            //失敗後のタイトル戻り
            retryTimer+=Time.deltaTime;
			gameScoreLabel.text = varMan.curretDist.ToString ();
            if(retryTimer>1.5f){
                twGameScore.PlayForward();
                twGame.PlayReverse();
                twTitle.PlayForward();
                twDistLabel.PlayReverse();
            }
        }
    }

    /// <summary>
    /// Reads "stgs" as three single digits: language, graphics level and volume. For example, "129"
    /// means English, level 2 and AudioListener.volume 0.9. int.Parse throws on a non-digit and
    /// Substring throws on a string shorter than three characters; with no key, nothing is changed.
    /// </summary>
    private void loadSettings(){
        if (PlayerPrefs.HasKey ("stgs")) {
			string tmpStr=PlayerPrefs.GetString("stgs");
			int tmpLang=int.Parse(tmpStr.Substring(0,1));
			int tmpGraOld=int.Parse(tmpStr.Substring(1,1));
			int tmpSnd=int.Parse(tmpStr.Substring(2,1));
			//言語反映
			varMan.gameLang=tmpLang;
			if(varMan.gameLang==0){
				Localization.language="Japanese";
			}else{
				Localization.language="English";
			}
			//グラフィック反映
			varMan.graphicQuality=tmpGraOld;
			// Level 0 hides the side objects and turns off all three camera effects. Level 1 turns
			// off the effects but leaves the side objects alone. Level 2 sets only the label and
			// background, leaving the effect components as they are in the scene.
			if(varMan.graphicQuality==0){
				if(varMan.gameLang==0){
					configGraLabel.text="ひかえめ";
				}else{
					configGraLabel.text="Low";
				}
				sideObj[0].SetActive(false);
                sideObj[1].SetActive(false);
				effBloom.enabled=false;
				effBlur.enabled=false;
				effVignette.enabled=false;
				Camera.main.backgroundColor=new Color(0.9f,0.9f,0.9f);
			}else if(varMan.graphicQuality==1){
				if(varMan.gameLang==0){
					configGraLabel.text="ふつう";
				}else{
					configGraLabel.text="Mid";
				}
				effBloom.enabled=false;
				effBlur.enabled=false;
				effVignette.enabled=false;
				Camera.main.backgroundColor=new Color(0.88f,0.88f,0.88f);
			}else if(varMan.graphicQuality==2){
				if(varMan.gameLang==0){
					configGraLabel.text="きれい";
				}else{
					configGraLabel.text="High";
				}
				Camera.main.backgroundColor=new Color(0.784f,0.784f,0.784f);
			}
			//サウンド反映
			varMan.soundVolume=tmpSnd;
			// Volume steps of 0 to 9 map to 0.0 to 0.9.
			AudioListener.volume=varMan.soundVolume*0.1f;

		}
    }

    /// <summary>
    /// Writes the same three-digit format that loadSettings parses. Each field stays one character
    /// only while its value is 0 to 9, which the config handlers keep for quality (0 to 2) and
    /// volume (0 to 9).
    /// </summary>
    private void saveSettings(){
		//Save Logic
		string str = varMan.gameLang.ToString ()
			+ varMan.graphicQuality.ToString () 
			+ varMan.soundVolume.ToString ();
        PlayerPrefs.SetString("stgs",str);
    }

    /// <summary>
    /// Builds the title's best-record text and unlocks buttons. A stored "scoreEx" shows both
    /// records and unlocks the EX start and addSpdBtns. Otherwise, a "score" of 20000 or more
    /// unlocks EX and 5000 or more unlocks addSpdBtns, so 12000 unlocks only addSpdBtns. With
    /// neither key, the record reads 0.
    /// </summary>
    private void refreshRecord(){
        if (PlayerPrefs.HasKey("scoreEx")) {
			//EXが解禁済み
			if(varMan.gameLang==0){
            	titleRecord.text="[あなたの最高記録]\n"+PlayerPrefs.GetInt("score")+"\n[あなたの最高記録(EX)]\n"+PlayerPrefs.GetInt("scoreEx");
			}else{
				titleRecord.text="[Best Record]\n"+PlayerPrefs.GetInt("score")+"\n[Best Record(EX)]\n"+PlayerPrefs.GetInt("scoreEx");
			}
            gameExBtn.SetActive(true);
            addSpdBtns[0].SetActive(true);
            addSpdBtns[1].SetActive(true);
        }else if(PlayerPrefs.HasKey("score")){
            //スコアがある
			if(varMan.gameLang==0){
            	titleRecord.text="[あなたの最高記録]\n"+PlayerPrefs.GetInt("score");
			}else{
				titleRecord.text="[Best Record]\n"+PlayerPrefs.GetInt("score");
			}
            //EXトライの扉開放条件
            int tmpScore=PlayerPrefs.GetInt("score");
            if(tmpScore>=20000){
                gameExBtn.SetActive(true);
            }
            if(tmpScore>=5000){
                //COOLブースト解禁
                addSpdBtns[0].SetActive(true);
                addSpdBtns[1].SetActive(true);
            }
        }else{
			if(varMan.gameLang==0){
            	titleRecord.text="[あなたの最高記録]\n0";
			}else{
				titleRecord.text="[Best Record]\n0";
			}
        }
    }

    /// <summary>
    /// Expects num 1 to 4. It shows only the matching sample, player, outer and inner objects,
    /// points playerObj at that player so Update moves it, and labels the button by whether
    /// varMan.haveDesign[num] is set.
    /// </summary>
    private void refreshDesign(int num){
        //デザイン見本チェンジ
        designSampleObjects[0].SetActive(false);
        designSampleObjects[1].SetActive(false);
        designSampleObjects[2].SetActive(false);
        designSampleObjects[3].SetActive(false);
        designSampleObjects[num-1].SetActive(true);
        if(num==1){
			if(varMan.gameLang==0){
            	designTitle.text="[いつもの]";
			}else{
				designTitle.text="[Basic]";
			}
            playerObjAll[0].SetActive(true);
            playerObjAll[1].SetActive(false);
            playerObjAll[2].SetActive(false);
            playerObjAll[3].SetActive(false);
            designOutObjects[0].SetActive(true);
            designOutObjects[1].SetActive(false);
            designOutObjects[2].SetActive(false);
            designOutObjects[3].SetActive(false);
            designInObjects[0].SetActive(true);
            designInObjects[1].SetActive(false);
            designInObjects[2].SetActive(false);
            designInObjects[3].SetActive(false);
        }else if(num==2){
			if(varMan.gameLang==0){
            	designTitle.text="[逆走日和]";
			}else{
				designTitle.text="[Don't imitate]";
			}
            playerObjAll[0].SetActive(false);
            playerObjAll[1].SetActive(true);
            playerObjAll[2].SetActive(false);
            playerObjAll[3].SetActive(false);
            designOutObjects[0].SetActive(false);
            designOutObjects[1].SetActive(true);
            designOutObjects[2].SetActive(false);
            designOutObjects[3].SetActive(false);
            designInObjects[0].SetActive(false);
            designInObjects[1].SetActive(true);
            designInObjects[2].SetActive(false);
            designInObjects[3].SetActive(false);
        }else if(num==3){
			if(varMan.gameLang==0){
            	designTitle.text="[うみのなか]";
			}else{
				designTitle.text="[In the sea]";
			}
            playerObjAll[0].SetActive(false);
            playerObjAll[1].SetActive(false);
            playerObjAll[2].SetActive(true);
            playerObjAll[3].SetActive(false);
            designOutObjects[0].SetActive(false);
            designOutObjects[1].SetActive(false);
            designOutObjects[2].SetActive(true);
            designOutObjects[3].SetActive(false);
            designInObjects[0].SetActive(false);
            designInObjects[1].SetActive(false);
            designInObjects[2].SetActive(true);
            designInObjects[3].SetActive(false);
        }else if(num==4){
			if(varMan.gameLang==0){
            	designTitle.text="[キノコの森]";
			}else{
				designTitle.text="[Mushroom Forest]";
			}
            playerObjAll[0].SetActive(false);
            playerObjAll[1].SetActive(false);
            playerObjAll[2].SetActive(false);
            playerObjAll[3].SetActive(true);
            designOutObjects[0].SetActive(false);
            designOutObjects[1].SetActive(false);
            designOutObjects[2].SetActive(false);
            designOutObjects[3].SetActive(true);
            designInObjects[0].SetActive(false);
            designInObjects[1].SetActive(false);
            designInObjects[2].SetActive(false);
            designInObjects[3].SetActive(true);
        }
        playerObj=playerObjAll[num-1];
        //Getボタンの表記
        if(varMan.haveDesign[num]){
			if(varMan.gameLang==0){
            	designGetLabel.text="これにする";
			}else{
				designGetLabel.text="Choose this";
			}
        }else{
			if(varMan.gameLang==0){
            	designGetLabel.text="手に入れる";
			}else{
				designGetLabel.text="Get this";
			}
        }
    }

    /// <summary>
    /// Materials are shared assets, so setting their colours recolours every renderer that uses
    /// them. The normal palette and first subline are chosen, then state 1 starts the ready phase
    /// with timers and readyOnce cleared and the BGM stopped until the ready phase picks a track.
    /// </summary>
    public void gameStart(){
        matBuild1.SetColor("_Color",new Color(0.19f,0.66f,0.68f,1));
        matBuild1.SetColor("_SpecColor",new Color(1,0.184f,0,1));
        matBuild2.SetColor("_Color",new Color(0.22f,0.33f,0.48f,1));
        matBuild2.SetColor("_SpecColor",new Color(0.32f,0.46f,0.48f,1));
        matItem2.SetColor("_Color",new Color(0.38f,0.97f,1,1));
        sublines[0].SetActive(true);
        sublines[1].SetActive(false);
        varMan.gameState=1;
        retryTimer=0;
        objLoadTimer=0;
        varMan.extremeMode=false;
        readyOnce=false;
        SoundManager.Instance.StopBGM();
    }

    /// <summary>
    /// Same as gameStart but with the extreme palette, the second subline and extremeMode set,
    /// which raises the speed limit, base speed and bonus odds in Update.
    /// </summary>
    public void gameStartEx(){
        matBuild1.SetColor("_Color",new Color(0.12f,0.1f,0.06f,1));
        matBuild1.SetColor("_SpecColor",new Color(1,0,0.39f,1));
        matBuild2.SetColor("_Color",new Color(0.23f,0.23f,0.27f,1));
        matBuild2.SetColor("_SpecColor",new Color(0.36f,0.05f,0.36f,1));
        matItem2.SetColor("_Color",new Color(1,1,1,1));
        sublines[0].SetActive(false);
        sublines[1].SetActive(true);
        varMan.gameState=1;
        retryTimer=0;
        objLoadTimer=0;
        varMan.extremeMode=true;
        readyOnce=false;
        SoundManager.Instance.StopBGM();
    }

    public void retryBtn(){
        refreshRecord();
        //IADを表示する確率
        int tmpRand=Random.Range(0,1000); //0-999
        int tmpVal=700;
        if(varMan.curretDist<=2000){
            //かんたん
            tmpVal=1000;
        }else if(varMan.curretDist>=15000){
            //げきムズ
            tmpVal=300;
        }
        if(!varMan.haveDesign[2] && !varMan.haveDesign[3] &&
		!varMan.haveDesign[4] && tmpRand>tmpVal){
			if (Advertisement.IsReady()) {
            	Advertisement.Show();
			}
        }
        // Returning to state 0 resets the distance and its carried fraction, so the next run
        // starts from 00000.
        varMan.gameState=0;
        varMan.curretDist=0;
        distRest=0;
        twTitle.PlayReverse();
    }

    /// <summary>
    /// Steps the graphics level down by one, with no effect at 0. Going from 1 to 0 hides the side
    /// objects; going from 2 to 1 turns off the effects and sets the mid background. The change is
    /// stored only when configSaveData runs.
    /// </summary>
    public void configGraLeft(){
        if(varMan.graphicQuality==1){
            varMan.graphicQuality=0;
			if(varMan.gameLang==0){
            	configGraLabel.text="ひかえめ";
			}else{
				configGraLabel.text="Low";
			}
            sideObj[0].SetActive(false);
            sideObj[1].SetActive(false);
        }else if(varMan.graphicQuality==2){
            varMan.graphicQuality=1;
			if(varMan.gameLang==0){
            	configGraLabel.text="ふつう";
			}else{
				configGraLabel.text="Mid";
			}
            effBloom.enabled=false;
            effBlur.enabled=false;
            effVignette.enabled=false;
            Camera.main.backgroundColor=new Color(0.9f,0.9f,0.9f);
        }
    }

    /// <summary>
    /// Mirror of configGraLeft, with no effect at 2. Going from 0 to 1 shows the side objects;
    /// going from 1 to 2 turns the effects on and sets the darker background.
    /// </summary>
    public void configGraRight(){
        if(varMan.graphicQuality==0){
            varMan.graphicQuality=1;
			if(varMan.gameLang==0){
            	configGraLabel.text="ふつう";
			}else{
				configGraLabel.text="Mid";
			}
            sideObj[0].SetActive(true);
            sideObj[1].SetActive(true);
        }else if(varMan.graphicQuality==1){
            varMan.graphicQuality=2;
            if(varMan.gameLang==0){
            	configGraLabel.text="きれい";
			}else{
				configGraLabel.text="High";
			}
            effBloom.enabled=true;
            effBlur.enabled=true;
            effVignette.enabled=true;
            Camera.main.backgroundColor=new Color(0.784f,0.784f,0.784f);
        }
    }

    /// <summary>
    /// Volume stays within 0 to 9 and applies at once as a tenth of its value.
    /// </summary>
    public void configSndLeft(){
        if(varMan.soundVolume!=0){
            varMan.soundVolume--;
        }
        configSndLabel.text=""+varMan.soundVolume;
        AudioListener.volume=varMan.soundVolume*0.1f;
    }

    public void configSndRight(){
        if(varMan.soundVolume!=9){
            varMan.soundVolume++;
        }
        configSndLabel.text=""+varMan.soundVolume;
        AudioListener.volume=varMan.soundVolume*0.1f;
    }

    public void configSaveData(){
        saveSettings();
    }

    /// <summary>
    /// Each call advances one of five steps: step 0 opens panel 0, steps 1 to 3 swap to the next
    /// panel, and step 4 closes the last panel and wraps to 0.
    /// </summary>
    public void tutorialNext(){
        if(tutorialState==0){
            tutorialPanel[0].SetActive(true);
        }else if(tutorialState==1){
            tutorialPanel[0].SetActive(false);
            tutorialPanel[1].SetActive(true);
        }else if(tutorialState==2){
            tutorialPanel[1].SetActive(false);
            tutorialPanel[2].SetActive(true);
        }else if(tutorialState==3){
            tutorialPanel[2].SetActive(false);
            tutorialPanel[3].SetActive(true);
        }else if(tutorialState==4){
            tutorialPanel[3].SetActive(false);
        }
        if(tutorialState==4){
            tutorialState=0;
        }else{
            tutorialState++;
        }
    }

    /// <summary>
    /// Only Japanese play on Android opens the view, using the object created in Awake.
    /// </summary>
    public void openOtherApps(){
        if(varMan.gameLang==0){
			if(Application.platform == RuntimePlatform.Android){
				appCCloud.Ad.OpenAdView();
			}
        }
    }

    /// <summary>
    /// Opening the picker shows the current skin and unlocks browsing.
    /// </summary>
    public void designWinOpen(){
        refreshDesign(varMan.curretChooseDesign);
        rollingObject.isViewingDesign=true;
        designSelectLock=false;
    }

    /// <summary>
    /// Steps back through skins 1 to 4, wrapping from 1 to 4; the remove-ads note shows for every
    /// skin except 1.
    /// </summary>
    public void designLeft(){
        if(!designSelectLock){
            if(varMan.curretChooseDesign!=1){
                varMan.curretChooseDesign--;
                if(varMan.curretChooseDesign==1){
                    designRemoveAdsInfo.SetActive(false);
                }else{
                    designRemoveAdsInfo.SetActive(true);
                }
            }else{
                varMan.curretChooseDesign=4;
                designRemoveAdsInfo.SetActive(true);
            }
            refreshDesign(varMan.curretChooseDesign);
        }
    }

    /// <summary>
    /// Steps forward, wrapping from 4 to 1, with the same remove-ads note rule as designLeft.
    /// </summary>
    public void designRight(){
        if(!designSelectLock){
            if(varMan.curretChooseDesign!=4){
                varMan.curretChooseDesign++;
                designRemoveAdsInfo.SetActive(true);
            }else{
                varMan.curretChooseDesign=1;
                designRemoveAdsInfo.SetActive(false);
            }
            refreshDesign(varMan.curretChooseDesign);
        }
        
    }

    /// <summary>
    /// Only an owned skin can be confirmed: it fades out the picker, hides its sample and locks
    /// browsing. For an unowned skin, nothing happens here.
    /// </summary>
    public void designEnter(){
        if(varMan.haveDesign[varMan.curretChooseDesign]){
            twTitleAlpha.PlayReverse();
            designTwAlpha.PlayReverse();
            designSampleObjects[varMan.curretChooseDesign-1].SetActive(false);
            rollingObject.isViewingDesign=false;
            designSelectLock=true;
        }else{
            //インアプリから得る
        }
    }

    /// <summary>
    /// Runs the purchase restore, then redraws the picker so the button label matches
    /// varMan.haveDesign as it stands after the call.
    /// </summary>
    public void restoreBtn(){
        purchaseManage.restoreAct();
        refreshDesign(varMan.curretChooseDesign);
    }

    /// <summary>
    /// Button sound hooks: index 0 for the small sound and 1 for the large one.
    /// </summary>
    public void seSmallEnter(){
        SoundManager.Instance.PlaySE(0);
    }

    public void seLargeEnter(){
        SoundManager.Instance.PlaySE(1);
    }

}
