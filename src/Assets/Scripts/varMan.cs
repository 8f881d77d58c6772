//全シーン共通の変数
public static class varMan {
	//設定(stgsに保存)
	public static int gameLang = 0; //0:日本語 1:English
	public static int graphicQuality = 1; //0:ひかえめ 1:ふつう 2:きれい
	public static int soundVolume = 5; //0-9
	//デザイン所持(1-4、1は最初から)
	public static bool[] haveDesign = new bool[]{false, true, false, false, false};
	public static int curretChooseDesign = 1;

	//プレイ中の値
	public static float curretSpd;
	public static int curretDist;
	public static int gameState; //0:タイトル 1:構え 2:ゲーム 3:ミス
	public static bool extremeMode;
	public static bool enabledBoost;
	public static float boostTimer;
	public static bool selfBoost;
	public static bool selfBoost2;
	public static int currentPlayerPos; //-1:左 0:中央 1:右

	//プレイ中の値だけ戻す(設定と所持デザインはそのまま)
	public static void initVar(){
		curretSpd = 0;
		curretDist = 0;
		gameState = 0;
		extremeMode = false;
		enabledBoost = false;
		boostTimer = 0;
		selfBoost = false;
		selfBoost2 = false;
		currentPlayerPos = 0;
		curretChooseDesign = 1;
	}
}
