// The rules the jobs rest on: records, buttons, speed and spawns, signs, retry ads.
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class RuleTests : Play {
	[Theory]
	[InlineData("4999", null, false, false)]
	[InlineData("5000", null, true, false)]
	[InlineData("20000", null, true, true)]
	[InlineData("0", "1", true, true)]
	public void CoolAndExButtonsOpenByRecord(string score, string scoreEx, bool cool, bool ex){
		Start(("stgs", "012"), ("score", score), ("scoreEx", scoreEx));
		Assert.Equal(cool, Game.manage.addSpdBtns[0].activeSelf && Game.manage.addSpdBtns[1].activeSelf);
		Assert.Equal(ex, Game.manage.gameExBtn.activeSelf);
		Assert.Equal(scoreEx != null, Game.manage.titleRecord.text.Contains("[あなたの最高記録(EX)]\n" + scoreEx));
	}

	[Theory]
	[InlineData("start", "score")]
	[InlineData("ex", "scoreEx")]
	public void RecordIsKeptOnlyWhenBeaten(string run, string key){
		Start(("stgs", "012"), ("score", "99999"), ("scoreEx", "99999"));
		Run(run);
		Crash();
		Assert.Equal(99999, PlayerPrefs.GetInt(key));
		Game.Wait(4);
		Ok("retry");
		Run(run);
		varMan.curretDist = 100000;
		Crash();
		Assert.Equal(varMan.curretDist, PlayerPrefs.GetInt(key));
	}

	// spawns with the bike out of the way
	static System.Collections.Generic.List<GameObject> Spawns(string run, int dist, float seconds){
		Start(("stgs", "012"), ("scoreEx", "1"));
		Run(run);
		Player.GetComponent<Collider>().enabled = false;
		varMan.curretDist = dist;
		return Spawned(seconds);
	}

	[Fact]
	public void SpawnsComeFasterWithDistanceAndExBringsMoreItems(){
		int near = Spawns("start", 0, 10).Count;
		int far = Spawns("start", 30000, 10).Count;
		Assert.True(far > 1.8 * near, near + " then " + far);
		Assert.True(Spawns("start", 0, 20).Count(o => o.tag == "item") < 3);
		var ex = Spawns("ex", 0, 20);
		Assert.InRange(ex.Count(o => o.tag == "item") / (float)ex.Count, 0.1f, 0.35f);
	}

	[Theory]
	[InlineData("start", "nums/A1000s(Clone)")]
	[InlineData("ex", "nums/A1000se(Clone)")]
	public void MilestoneSignsComeInOrder(string run, string bigSign){
		var signs = Spawns(run, 60000, 4).Where(o => o.GetComponent<TextMesh>() != null).ToList();
		Assert.Equal(new[]{"1000", "2500", "5000", "7500", "10000", "15000", "20000", "30000", "40000", "50000"}, signs.Select(o => o.GetComponent<TextMesh>().text));
		Assert.All(signs, o => Assert.Equal(2f, o.transform.position.y));
		Assert.Equal(new[]{"10000", "20000", "30000", "40000", "50000"}, signs.Where(o => o.name == bigSign).Select(o => o.GetComponent<TextMesh>().text));
	}

	[Fact]
	public void RetryAdNeverAtShortRunsNorOnceADesignIsBought(){
		Title();
		Assert.Equal(0, Ads(2000));
		Assert.InRange(Ads(2001), 30, 90);
		Assert.InRange(Ads(15000), 110, 170);
		Start(("stgs", "012"), ("o3", "1"));
		Assert.Equal(0, Ads(15000));
	}

	// ads shown in 200 retries after runs of that distance
	static int Ads(int dist){
		Advertisement.shownCount = 0;
		for(int i = 0; i < 200; i++){
			varMan.curretDist = dist;
			Game.manage.retryBtn();
		}
		return Advertisement.shownCount;
	}
}
