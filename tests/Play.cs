// Helpers for the tests: each plays the game through example/'s host and scenes, from empty PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play {
	static readonly string prefs = Path.Combine(Path.GetTempPath(), "threeline-tests-prefs.txt");

	protected Play(){
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefs);
		File.Delete(prefs);
	}

	// a first start, the language chosen: on the title
	protected static void Title(string lang = "jp"){
		Game.Boot();
		UnityEngine.Random.InitState(3);
		Ok(lang);
	}

	// a start with these saved (a null value is not saved)
	protected static void Start(params (string key, string value)[] saved){
		Game.Boot();
		foreach((string key, string value) in saved.Where(s => s.value != null)){
			PlayerPrefs.SetString(key, value);
		}
		Game.Boot();
		UnityEngine.Random.InitState(3);
	}

	protected static void Ok(string command){
		Assert.Null(Game.Do(command));
	}

	// from the title until the run begins
	protected static void Run(string command = "start"){
		Ok(command);
		while(varMan.gameState == 1){
			Game.Wait(0.1f);
		}
		Assert.Equal(2, varMan.gameState);
	}

	protected static GameObject Player { get { return Game.manage.playerObjAll.First(p => p.activeSelf); } }

	protected static void Put(string prefab, float x, float z){
		UnityEngine.Object.Instantiate(Resources.Load(prefab), new Vector3(x, 0.48f, z), Quaternion.identity);
	}

	protected static void Crash(){
		Put("obstaclePrefab", Player.transform.position.x, -1.5f);
		Game.Wait(0.1f);
		Assert.Equal(3, varMan.gameState);
	}

	// the SEs played since the last call
	protected static string Heard(){
		string se = string.Join(" ", AudioSource.played.Select(c => c.name));
		AudioSource.played.Clear();
		return se;
	}

	// what gameManage spawns on the track in that time, in order
	protected static List<GameObject> Spawned(float seconds){
		List<GameObject> seen = new List<GameObject>();
		for(int i = 0; i < seconds * 60; i++){
			Game.Wait(1f / 60);
			seen.AddRange(UnityEngine.Object.FindObjectsOfType<scrollObject>().Where(o => o.isDelete).Select(o => o.gameObject).Except(seen));
		}
		return seen;
	}
}
