// One short test for each thing the game does, played from the start as a player would.
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class JobTests : Play {
	[Fact]
	public void LanguageChoiceIsSavedAndLaterStartsGoStraightToMain(){
		Game.Boot();
		Assert.True(Game.language.containerLanguage.activeSelf);
		Ok("en");
		Assert.Equal("English", Localization.language);
		Assert.Equal(1, varMan.gameLang);
		Assert.Equal("115", PlayerPrefs.GetString("stgs"));
		Assert.Equal("main", EngineLoop.sceneName);
		Game.Boot();
		Assert.Equal("main", EngineLoop.sceneName);
		Assert.Equal("English", Localization.language);
	}

	[Fact]
	public void TitleAppliesTheSavedSettingsAndRecord(){
		Start(("stgs", "103"), ("score", "6000"));
		Assert.Equal("", Game.manage.titleInfo.text);
		Assert.False(Game.manage.moreAppBtns[0].activeSelf);
		Assert.True(Game.manage.moreAppBtns[1].activeSelf);
		Assert.Equal("Low", Game.manage.configGraLabel.text);
		Assert.False(Game.manage.sideObj[0].activeSelf);
		Assert.False(Game.manage.effBloom.enabled || Game.manage.effBlur.enabled || Game.manage.effVignette.enabled);
		Assert.Equal(0.9f, Camera.main.backgroundColor.r);
		Assert.Equal(0.3f, AudioListener.volume, 3);
		Assert.Equal("[Best Record]\n6000", Game.manage.titleRecord.text);
		Assert.True(Game.manage.addSpdBtns[0].activeSelf);
		Assert.Matches("^bgm[012]$", Game.Bgm());
	}

	[Fact]
	public void NormalRunComesDownReadiesAndSpawnsOnTheLanes(){
		Title();
		Ok("start");
		Assert.Equal(0.19f, Game.manage.matBuild1.GetColor("_Color").r);
		Assert.Equal("none", Game.Bgm());
		Game.Wait(2.5f);
		Assert.Equal(1, varMan.gameState);
		Assert.Contains("| Ready\n", Game.Screen());
		Assert.Matches("^bgm[012]$", Game.Bgm());
		Game.Wait(3.5f);
		Assert.Equal(2, varMan.gameState);
		int dist = varMan.curretDist;
		var spawned = Spawned(3);
		Assert.Equal(30 + varMan.curretDist * 0.008f, varMan.curretSpd, 0.5f);
		Assert.InRange(varMan.curretDist - dist, 89, 96);
		Assert.Matches("^0\\d{4}$", Game.manage.curretDistLabel.text);
		Assert.NotEmpty(spawned);
		Assert.All(spawned, o => Assert.Contains(o.name, new[]{"obstaclePrefab(Clone)", "bonusPrefab(Clone)"}));
		Assert.All(spawned, o => Assert.Contains(o.transform.position.x, new[]{-1.3f, 0f, 1.3f}));
	}

	[Fact]
	public void ExtremeRunIsFasterWithItsOwnColoursMusicAndGauge(){
		Start(("stgs", "012"), ("scoreEx", "1"));
		Ok("ex");
		Assert.True(varMan.extremeMode);
		Assert.True(Game.manage.sublines[1].activeSelf);
		Assert.False(Game.manage.sublines[0].activeSelf);
		Assert.Equal(0.12f, Game.manage.matBuild1.GetColor("_Color").r);
		Game.Wait(6);
		Assert.Equal(90 + varMan.curretDist * 0.008f, varMan.curretSpd, 0.5f);
		Assert.Matches("^bgm[345]$", Game.Bgm());
		Ok("left");
		Assert.True(Player.transform.position.x < -1f);
		Put("bonusPrefab", -1.3f, -1.5f);
		Game.Wait(0.1f);
		Assert.True(Game.manage.bstGageEx.fillAmount > 0);
		Assert.Equal(0, Game.manage.bstGage.fillAmount);
	}

	[Fact]
	public void SteeringHoldsTheLaneLeansTheBikeAndTakesDesktopKeys(){
		Title();
		Run();
		Heard();
		Ok("left");
		Assert.Equal("se4", Heard());
		Assert.True(Quaternion.Angle(Game.bike.bikeObj.transform.localRotation, Quaternion.identity) > 5);
		Game.Wait(1);
		Assert.Equal(-1.31f, Player.transform.position.x, 0.02f);
		Ok("center");
		Game.Wait(1);
		Assert.Equal(0f, Player.transform.position.x, 0.02f);
		Application.platform = RuntimePlatform.WindowsPlayer;
		Input.SetKey(KeyCode.D, true);
		Game.Wait(1);
		Assert.Equal(1.31f, Player.transform.position.x, 0.02f);
	}

	[Fact]
	public void CoolBoostAddsUpToFiftyWhileHeld(){
		Start(("stgs", "012"), ("score", "5000"));
		Run();
		Ok("cool");
		Game.Wait(0.2f);
		Assert.InRange(varMan.curretSpd - (30 + varMan.curretDist * 0.008f), 49, 59);
		Ok("center");
		Game.Wait(0.5f);
		Assert.Equal(30 + varMan.curretDist * 0.008f, varMan.curretSpd, 0.5f);
	}

	[Fact]
	public void ItemBoostsInSlowMotionAndAnotherItemExtendsIt(){
		Title();
		Run();
		float before = varMan.curretSpd;
		Put("bonusPrefab", 0, -1.5f);
		Game.Wait(0.05f);
		Assert.True(varMan.enabledBoost);
		Assert.Equal(0.2f, Time.timeScale);
		Assert.Contains("se3", Heard());
		Game.Wait(1);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(varMan.curretSpd >= before + 150);
		Assert.True(Game.manage.bstGage.fillAmount > 0);
		Put("obstaclePrefab", 0, -1.5f);
		Game.Wait(0.1f);
		Assert.Equal(2, varMan.gameState);
		Put("bonusPrefab", 0, -1.5f);
		Game.Wait(0.05f);
		Assert.True(varMan.boostTimer < 0.2f);
		Game.Wait(2);
		Assert.False(varMan.enabledBoost);
		Assert.True(varMan.curretSpd < before + 10);
	}

	[Fact]
	public void BlockInTheLaneEndsTheRunAtTopSpeedAndKeepsTheRecord(){
		Title();
		Run();
		Put("obstaclePrefab", 1.3f, -1.5f);
		Game.Wait(0.1f);
		Assert.Equal(2, varMan.gameState);
		foreach(scrollObject o in Object.FindObjectsOfType<scrollObject>().Where(o => o.isDelete)){
			Object.Destroy(o.gameObject);
		}
		Heard();
		varMan.curretDist = 25000;
		Put("obstaclePrefab", 0, 30);
		Game.Wait(0.3f);
		Assert.Equal(3, varMan.gameState);
		Assert.Equal(0.1f, Time.timeScale);
		Assert.Equal(1, MeshExploder.explodeCount);
		Assert.False(Player.GetComponent<MeshRenderer>().enabled);
		Assert.Contains("se2", Heard());
		Assert.Equal(varMan.curretDist, PlayerPrefs.GetInt("score"));
		Game.Wait(4);
		Assert.Contains("| " + varMan.curretDist + "\n", Game.Screen());
		Assert.Equal(1f, Game.manage.twTitle.tweenFactor);
	}

	[Fact]
	public void RetryGoesBackToTheTitleAndClearsTheTrack(){
		Title();
		Run();
		Game.Wait(1);
		Crash();
		Assert.Equal("no retry button on the screen now", Game.Do("retry"));
		Game.Wait(4);
		Ok("retry");
		Assert.Equal(0, varMan.gameState);
		Assert.Equal(0, varMan.curretDist);
		Assert.DoesNotContain(Object.FindObjectsOfType<scrollObject>(), o => o.isDelete);
		Assert.Equal("[あなたの最高記録]\n" + PlayerPrefs.GetInt("score"), Game.manage.titleRecord.text);
	}

	[Fact]
	public void GraphicsSettingSwitchesSceneryAndEffects(){
		Title();
		Ok("gfx-");
		Assert.Equal("ひかえめ", Game.manage.configGraLabel.text);
		Assert.False(Game.manage.sideObj[1].activeSelf);
		Ok("gfx+");
		Ok("gfx+");
		Assert.Equal("きれい", Game.manage.configGraLabel.text);
		Assert.True(Game.manage.sideObj[1].activeSelf);
		Assert.True(Game.manage.effBloom.enabled && Game.manage.effBlur.enabled && Game.manage.effVignette.enabled);
		Assert.Equal(0.784f, Camera.main.backgroundColor.r);
		Ok("gfx-");
		Assert.Equal("ふつう", Game.manage.configGraLabel.text);
		Assert.False(Game.manage.effBloom.enabled || Game.manage.effBlur.enabled || Game.manage.effVignette.enabled);
	}

	[Fact]
	public void SoundSettingStaysWithinZeroToNine(){
		Title();
		for(int i = 0; i < 5; i++){
			Ok("snd+");
		}
		Assert.Equal("9", Game.manage.configSndLabel.text);
		Assert.Equal(0.9f, AudioListener.volume, 3);
		for(int i = 0; i < 10; i++){
			Ok("snd-");
		}
		Assert.Equal("0", Game.manage.configSndLabel.text);
		Assert.Equal(0f, AudioListener.volume);
	}

	[Fact]
	public void SavedSettingsAreAppliedAtTheNextStart(){
		Title("en");
		Ok("gfx+");
		Ok("snd-");
		Ok("save");
		Assert.Equal("124", PlayerPrefs.GetString("stgs"));
		Game.Boot();
		Assert.Equal("High", Game.manage.configGraLabel.text);
		Assert.Equal(0.784f, Camera.main.backgroundColor.r);
		Assert.Equal(0.4f, AudioListener.volume, 3);
	}

	[Fact]
	public void TutorialShowsFourPanelsInTurnThenCloses(){
		Title();
		for(int i = 0; i < 4; i++){
			Ok("tutorial");
			Assert.Equal(i, System.Array.FindIndex(Game.manage.tutorialPanel, p => p.activeSelf));
			Assert.Single(Game.manage.tutorialPanel, p => p.activeSelf);
		}
		Ok("tutorial");
		Assert.DoesNotContain(Game.manage.tutorialPanel, p => p.activeSelf);
	}

	[Fact]
	public void DesignWindowWrapsAndAnOwnedDesignIsUsedInRuns(){
		Start(("stgs", "012"), ("o2", "1"));
		Ok("design");
		Assert.Equal("[いつもの]", Game.manage.designTitle.text);
		Assert.Equal("これにする", Game.manage.designGetLabel.text);
		Quaternion turned = Game.manage.designSampleObjects[0].transform.rotation;
		Game.Wait(0.5f);
		Assert.True(Quaternion.Angle(turned, Game.manage.designSampleObjects[0].transform.rotation) > 1);
		Ok("prev");
		Assert.Equal("[キノコの森]", Game.manage.designTitle.text);
		Assert.Equal("手に入れる", Game.manage.designGetLabel.text);
		Assert.True(Game.manage.designRemoveAdsInfo.activeSelf);
		Assert.True(Game.manage.playerObjAll[3].activeSelf);
		Ok("next");
		Assert.False(Game.manage.designRemoveAdsInfo.activeSelf);
		Ok("next");
		Assert.Equal("[逆走日和]", Game.manage.designTitle.text);
		Assert.True(Game.manage.designRemoveAdsInfo.activeSelf);
		Ok("choose");
		Assert.False(rollingObject.isViewingDesign);
		Run();
		Heard();
		Ok("left");
		Assert.Equal("se5", Heard());
		Assert.All(Spawned(2), o => Assert.EndsWith("Prefab2(Clone)", o.name));
	}

	[Fact]
	public void PurchaseAnswersUnpaid(){
		Title();
		Ok("design");
		Ok("next");
		Ok("buy");
		Ok("choose");
		Assert.False(varMan.haveDesign[2]);
		Assert.False(PlayerPrefs.HasKey("o2"));
		Assert.Equal("手に入れる", Game.manage.designGetLabel.text);
		Assert.True(rollingObject.isViewingDesign);
	}

	[Fact]
	public void PaidPurchaseUnlocksTheDesignAndIsLoadedAtTheNextStart(){
		Title();
		StoreInventory.marketPays = true;
		Ok("design");
		Ok("next");
		Ok("buy");
		Assert.True(varMan.haveDesign[2]);
		Assert.Equal(1, PlayerPrefs.GetInt("o2"));
		Assert.Equal("これにする", Game.manage.designGetLabel.text);
		Game.Boot();
		Assert.True(varMan.haveDesign[2]);
	}

	[Fact]
	public void RestoreUnlocksOwnedDesignsAndBalancesAreCheckedFourTimes(){
		Title();
		Ok("design");
		Ok("restore");
		Assert.Equal("未購入", Game.purchase.debugLabel.text);
		StoreInventory.balances["open03"] = 1;
		Ok("restore");
		Assert.Equal("3 restore", Game.purchase.debugLabel.text);
		Assert.True(varMan.haveDesign[3]);
		StoreInventory.balances["open04"] = 1;
		Game.Wait(3);
		Assert.True(varMan.haveDesign[4]);
		Game.Wait(10);
		StoreInventory.balances["open02"] = 1;
		Game.Wait(4);
		Assert.False(varMan.haveDesign[2]);
	}

	[Fact]
	public void OtherAppsOpenAppCForAJapanesePlayerOnAndroid(){
		Title();
		Ok("apps");
		Assert.Equal(1, AppCCloud.AdView.openCount);
		Start(("stgs", "112"));
		Ok("apps");
		Assert.Equal(0, AppCCloud.AdView.openCount);
	}

	[Fact]
	public void ButtonsSoundAndTheMusicChangesForTheRun(){
		Title();
		Assert.Matches("^bgm[012]$", Game.Bgm());
		Ok("tutorial");
		Assert.Equal("se0", Heard());
		Ok("start");
		Assert.Equal("se1", Heard());
		Assert.Equal("none", Game.Bgm());
		Game.Wait(3);
		Assert.Matches("^bgm[012]$", Game.Bgm());
	}

	[Fact]
	public void SceneryComesTowardTheBikeAndSpawnedObjectsGo(){
		Title();
		Run();
		Transform side = Game.manage.sideObj[1].transform;
		float z = side.position.z;
		Game.Wait(0.5f);
		Assert.Equal(z - varMan.curretSpd * 0.5f, side.position.z, 1f);
		Assert.Equal(varMan.curretSpd * 0.01f, Game.bike.myAnim.speed, 3);
		Assert.NotEqual(Quaternion.identity, Game.bike.rolObjects[0].transform.rotation);
		while(side.position.z >= -10){
			Game.Wait(1f / 60);
		}
		Assert.False(Game.manage.sideObj[1].GetComponent<MeshRenderer>().enabled);
		Game.Wait(1f / 60);
		Assert.Equal(110, side.position.z);
		Assert.True(Game.manage.sideObj[1].GetComponent<MeshRenderer>().enabled);
		Put("obstaclePrefab", 1.3f, -9);
		Game.Wait(0.1f);
		Assert.DoesNotContain(Object.FindObjectsOfType<scrollObject>(), o => o.isDelete && o.transform.position.z < -9);
	}
}
