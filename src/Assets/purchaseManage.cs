/*
 * Connects design unlocks to the Soomla store. Start subscribes to store events, initializes the
 * store with purchaseContainer and restores unlocks saved in PlayerPrefs. Purchases, finished
 * restores and a timed balance poll in Update all set varMan.haveDesign entries 2 to 4.
 * purchaseStart begins a market purchase for the chosen design.
 */
using UnityEngine;
using System.Collections.Generic;
using Soomla.Store;

public class purchaseManage : MonoBehaviour {
	public UILabel debugLabel;
	public UILabel designGetLabel;

	float restoreTimer;
	int restoreCount;

	void Start () {
		StoreEvents.OnSoomlaStoreInitialized += OnSoomlaStoreInitialized;
		StoreEvents.OnMarketPurchase += OnMarketPurchase;
		StoreEvents.OnRestoreTransactionsFinished += OnRestoreTransactionsFinished;


		SoomlaStore.Initialize(new purchaseContainer());

		restoreTimer = 0;
		restoreCount = 0;

		// Only the presence of keys o2 to o4 matters, and OnMarketPurchase writes them. The index
		// matches the design number.
		if(PlayerPrefs.HasKey("o2")){
			varMan.haveDesign[2] = true;

		}

		if(PlayerPrefs.HasKey("o3")){
			varMan.haveDesign[3] = true;
			
		}

		if(PlayerPrefs.HasKey("o4")){
			varMan.haveDesign[4] = true;
			
		}

	}


	void Update () {
		restoreTimer += Time.deltaTime;
		// Runs every 3 s while restoreCount is 0 to 3, so the balance check happens four times:
		// about 3, 6, 9 and 12 s after start.
		if(restoreTimer > 3 && restoreCount <= 3){
			restoreTimer = 0;
			restoreCount++;
			if(StoreInventory.GetItemBalance("open02") >= 1) {
				varMan.haveDesign[2] = true;
				debugLabel.text = "2 restore";
			}
			if(StoreInventory.GetItemBalance("open03") >= 1) {
				varMan.haveDesign[3] = true;
				debugLabel.text = "3 restore";
			}
			if(StoreInventory.GetItemBalance("open04") >= 1) {
				varMan.haveDesign[4] = true;
				debugLabel.text = "4 restore";
			}
		}
	}
	
	public void OnSoomlaStoreInitialized() {      

		
		// Start the MarketBillingService.
		// Starting it in the background is ONLY supported on Android.
		SoomlaStore.StartIabServiceInBg();
		debugLabel.text = "Android サービス開始";
	}
	
	void OnDestroy() {
		
		// Stop the MarketBillingService.
		// Stopping it in the background is ONLY supported on Android.
		SoomlaStore.StopIabServiceInBg();
	}
	
	/// <summary>
	/// Unlocks the design in memory and persists a PlayerPrefs flag that Start reads next launch.
	/// The label change runs for every purchase, including item ids not matched here.
	/// </summary>
	public  void OnMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra) {
		debugLabel.text = pvi.ItemId;
		if(pvi.ItemId == "open02"){
			varMan.haveDesign[2] = true;
			PlayerPrefs.SetInt("o2",1);
		}else if(pvi.ItemId == "open03"){
			varMan.haveDesign[3] = true;
			PlayerPrefs.SetInt("o3",1);
		}else if(pvi.ItemId == "open04"){
			varMan.haveDesign[4] = true;
			PlayerPrefs.SetInt("o4",1);
		}

		if(varMan.gameLang == 0){
			designGetLabel.text = "これにする";
			
		}else{
			designGetLabel.text = "Choose this";
		}
	}

	/// <summary>
	/// On success this checks the same balances as Update. The debug label ends up showing the
	/// highest restored id.
	/// </summary>
	public void OnRestoreTransactionsFinished(bool success) {  
		
		if(success){
			debugLabel.text = "未購入";
			
			if(StoreInventory.GetItemBalance("open02") >= 1) {
				varMan.haveDesign[2] = true;
				debugLabel.text = "2 restore";
			}
			if(StoreInventory.GetItemBalance("open03") >= 1) {
				varMan.haveDesign[3] = true;
				debugLabel.text = "3 restore";
			}
			if(StoreInventory.GetItemBalance("open04") >= 1) {
				varMan.haveDesign[4] = true;
				debugLabel.text = "4 restore";
			}
		}else{
			debugLabel.text = "リストア失敗";
		}
	}	

	public void purchaseStart(){
		// Buys only when the chosen design is not owned. Designs other than 2 to 4 do nothing, and
		// a store exception is shown on the debug label instead of propagating.
		if(!varMan.haveDesign[varMan.curretChooseDesign]){
			try{
				if(varMan.curretChooseDesign == 2){
					StoreInventory.BuyItem(purchaseContainer.OPENITEM_2.ItemId);
					
				}else if(varMan.curretChooseDesign == 3){
					StoreInventory.BuyItem(purchaseContainer.OPENITEM_3.ItemId);
					
				}else if(varMan.curretChooseDesign == 4){
					StoreInventory.BuyItem(purchaseContainer.OPENITEM_4.ItemId);
					
				}
			}catch(System.Exception e){
				debugLabel.text = e.Message;
			}
		}
	}

	public static void restoreAct(){
		SoomlaStore.RestoreTransactions();
	}
}
