/*
 * Drives the in-level UI. It switches which dfPanel in gameUIPanel is visible and ties each switch
 * to Time.timeScale and the CritterEscape gameplay flags. It also spends the four item counts in
 * xmGameData when their buttons are pressed. Awake loads prices and ratings, picks the title or
 * HUD screen, syncs the music toggle and fills the item labels. The end screens run as coroutines
 * that stage animation, sound and panel reveals. Other scripts reach it through the static
 * instance, and the store flow records a return page in storeFromType so that StoreBack can
 * restore it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class xmGameUI : MonoBehaviour
{
	/// <summary>
	/// Each value is also the index of its panel in gameUIPanel, so StartTitle is slot 1 and
	/// LuckyBox2 is slot 10; no value selects slot 0.
	/// </summary>
	public enum GameUIType
	{
		StartTitle = 1,
		HUD,
		Pause,
		Help,
		Store,
		End,
		End2,
		Loading,
		LuckyBox1,
		LuckyBox2,
	}
	
	/// <summary>
	/// Set by the first instance to wake; later copies leave it pointing at that first one.
	/// </summary>
	public static xmGameUI instance;
	
	public GameUIType gameUiType = GameUIType.HUD;
	
	public bool is13Gift = false;
	
	#region 数据
	public dfTabstrip tabStrip;
	
	/// <summary>
	/// Page that StoreBack returns to. Only the ToStore overloads taking a fromType change it, so
	/// the StorePageType-only overload keeps whatever value was stored last.
	/// </summary>
	public GameUIType storeFromType;
	
	public dfPanel[] gameUIPanel;
	
	public dfButton pauseMusicBt;
	
	public dfButton pauseAudioBt;
	
	public dfLabel UIItem1Number;
	
	public dfLabel UIItem2Number;
	
	public dfLabel UIItem3Number;
	
	public dfLabel UIItem4Number;
	
	
	public dfPanel topPanel;
	
	public dfPanel buttomPanel;
	
	public xmHatPowerSlider hatSlider;
	#endregion
	
	//游戏时使用道具次数统计用
	public bool usedProps = false;
	/// <summary>
	/// Per-session usage counters, raised only by the matching BuyItem method below.
	/// </summary>
	public int usedItem1Num = 0;
	public int usedItem2Num = 0;
	public int usedItem3Num = 0;
	public int usedItem4Num = 0;
	
	void Awake(){
		if(instance == null){
			instance = this;
		}
		xmGameData.InitPrice();
		xmGameData.InitEvaluate();
		
		// InitTitle runs before InitMenu, so InitMenu's chapter check has the final say over the
		// top and bottom panels.
		InitTitle();
		InitMenu();
		
		UpdateItemUI();
		
		CritterEscape.ResetLevelStats();
	}
	
	// Use this for initialization
	void Start () {
		CritterEscape.SetThemeToBase();
	}

	void InitTitle() {
	
		// Chapter 0, or a level listed in titleByLevel, opens on the title panel with time frozen.
		// Any other level goes straight to the HUD, which sets timeScale back to 1.
		if(xmGameData.selectChapterNum == 0){
			ShowTitle();
			Time.timeScale = 0;
		} else if(xmGameData.titleByLevel.ContainsKey(xmGameData.selectLevelNum)){
			ShowTitle();
			Time.timeScale = 0;
		}else{
			topPanel.IsVisible = true;
			buttomPanel.IsVisible = true;
			ToPage(GameUIType.HUD);
		}
		
		
		// GetInt returns 0 for a missing key, so with no saved setting the music starts muted. The
		// SetInt calls rewrite the stored value as exactly 0 or 1.
		if(PlayerPrefs.GetInt("musicvolume") == 0){
			pauseMusicBt.Opacity = 0.5f;
			PlayerPrefs.SetInt("musicvolume", 0);
			CritterEscape.DisableMusic();
			CritterEscape.IsMuted = true;
		}else{
			pauseMusicBt.Opacity = 1.0f;
			PlayerPrefs.SetInt("musicvolume", 1);				
			CritterEscape.EnableMusic();
			CritterEscape.IsMuted = false;
		}
	}
	
	
	/// <summary>
	/// WaitForSeconds counts scaled time, so the two seconds only pass while timeScale is above
	/// zero.
	/// </summary>
	IEnumerator ToLoading() {
		yield return new WaitForSeconds(2f);
		instance.ToPage(GameUIType.Loading);
	}
	/// <summary>
	/// Toggles the stored setting. A value of 0 becomes 1, with music on and the button at full
	/// opacity; any other value becomes 0, with music off and the button at half opacity.
	/// </summary>
	public void PauseMusic(){

		if(PlayerPrefs.GetInt("musicvolume") == 0){
			pauseMusicBt.Opacity = 1.0f;
			PlayerPrefs.SetInt("musicvolume", 1);				
			CritterEscape.EnableMusic();
			CritterEscape.IsMuted = false;
		}else{
			pauseMusicBt.Opacity = 0.5f;
			PlayerPrefs.SetInt("musicvolume", 0);
			CritterEscape.DisableMusic();
			CritterEscape.IsMuted = true;
		}
	}
	
	
	public void UpdateItemUI(){
		UIItem1Number.Text = xmGameData.gameItem1Num.ToString();
		UIItem2Number.Text = xmGameData.gameItem2Num.ToString();
		UIItem3Number.Text = xmGameData.gameItem3Num.ToString();
		UIItem4Number.Text = xmGameData.gameItem4Num.ToString();
	}
	
	private void ShowTitle(){
		for(int i = 0; i < gameUIPanel.Length; i++){
			if(gameUIPanel[i] != null){
				gameUIPanel[i].IsVisible = false;
			}
		}
		// StartTitle is index 1, so the array needs at least two entries.
		gameUIPanel[(int)GameUIType.StartTitle].IsVisible = true;
	}
	/// <summary>
	/// Works on a raw index instead of the enum: it hides every non-null panel, then shows the one
	/// at toPage.
	/// </summary>
	private void SetPage(int toPage){
		for(int i = 0; i < gameUIPanel.Length; i++){
			if(gameUIPanel[i] != null){
				gameUIPanel[i].IsVisible = false;
			}
		}
		gameUIPanel[toPage].IsVisible = true;
	}	
	
	/// <summary>
	/// The loop starts at 1 and has no null check, so every slot from index 1 to the end of the
	/// array must be assigned.
	/// </summary>
	public void ToPage(GameUIType type){
		for(int i = 1; i < gameUIPanel.Length; i++){
			if(i == (int)type){
				gameUIPanel[i].IsVisible = true;
			}else{
				gameUIPanel[i].IsVisible = false;
			}
		}
		// HUD resumes play at normal speed. Pause stops gameplay and freezes time; for example,
		// coming from the HUD it turns GameplayActive from true to false and timeScale from 1 to
		// 0. Store keeps time running but marks gameplay inactive. Other types change only panel
		// visibility.
		if(type == GameUIType.HUD){
			CritterEscape.GameplayActive = true;
			CritterEscape.GameplayEnded = false;
			if(Time.timeScale != 1) {
				Time.timeScale = 1f;
			}
		}else if(type == GameUIType.Pause){
			if(CritterEscape.GameplayActive){
				CritterEscape.GameplayActive = false;
			}
			if(CritterEscape.GameplayEnded) {
				CritterEscape.GameplayEnded = false;
			}
			if(Time.timeScale == 1) {
				Time.timeScale = 0f;
			}
		}else if (type == GameUIType.Store){
			if (Time.timeScale != 1) {
				Time.timeScale = 1f;
			}
			if(CritterEscape.GameplayActive){
				CritterEscape.GameplayActive = false;
			}
		}
	}
	
	//检查菜单
	public void InitMenu(){
		if(xmGameData.selectChapterNum == 0){
			Debug.Log("Hide UI");
			topPanel.IsVisible = false;
			buttomPanel.IsVisible = false;
		}else{
			topPanel.IsVisible = true;
			buttomPanel.IsVisible = true;
		}
	}

	
	/// <summary>
	/// In the overloads below, the StorePageType value is used directly as the tab index of
	/// tabStrip.
	/// </summary>
	public void ToStore(GameUIType fromType){
		storeFromType = fromType;
		ToPage(GameUIType.Store);
	}
	public void ToStore(Menu.StorePageType storeType){
		tabStrip.SelectedIndex = (int)storeType;
		ToPage(GameUIType.Store);
	}
	public void ToStore(GameUIType fromType, Menu.StorePageType storeType){
		storeFromType = fromType;
		tabStrip.SelectedIndex = (int)storeType;
		ToPage(GameUIType.Store);
	}
	/// <summary>
	/// Goes back through ToPage, so returning to the HUD also restores timeScale 1 and active
	/// gameplay.
	/// </summary>
	public void StoreBack(){
		ToPage(storeFromType);
	}
	
	/// <summary>
	/// Hides every panel, then plays the xmGameEnd open animation if it has one; xmGameEnd.instance
	/// itself must exist.
	/// </summary>
	public IEnumerator ShowEnd(){
		for(int i = 0; i < gameUIPanel.Length; i++){
			if(gameUIPanel[i] != null){
				gameUIPanel[i].IsVisible = false;
			}
		}
		yield return new WaitForSeconds(0.01f);
		if(xmGameEnd.instance.anim != null){
			xmGameEnd.instance.anim.SetBool("open", true);
		}
		CritterEscape.PlaySound(CritterEscape.sOpenTrunk, Vector3.zero);
		// The two-second wait lets the open animation and sound play before the End panel appears
		// and xmGameEnd initialises.
		yield return new WaitForSeconds(2);
		gameUIPanel[(int)GameUIType.End].IsVisible = true;
		xmGameEnd.instance.Init();
		CritterEscape.PlaySound(CritterEscape.sCompleteLevel, Vector3.zero);
	}
	
	//新结算页面
	public IEnumerator ShowEnd2(){
		for(int i = 0; i < gameUIPanel.Length; i++){
			if(gameUIPanel[i] != null){
				gameUIPanel[i].IsVisible = false;
			}
		}
		yield return new WaitForSeconds(0.01f);
		gameUIPanel[(int)GameUIType.End2].IsVisible = true;
		// When the chapter-5 slot given by GetChapterLevelNum(5) still has zero stars, 25 is added
		// to the string-held crystal count (for example "120" becomes "145"). That slot is then
		// set to 5 in both chapter-5 arrays, so later calls skip the reward.
		if(xmGameData.level5StarNum[xmGameData.GetChapterLevelNum(5)] == 0){
			xmGameData.currentCrystal = (int.Parse(xmGameData.currentCrystal) + 25).ToString();
			xmGameData.level5StarNum[xmGameData.GetChapterLevelNum(5)] = 5;
			xmGameData.chapter5LevelDatas[xmGameData.GetChapterLevelNum(5)] = 5;
		}
		
		// Marks the played chapter level with the value 1, then saves this change and the reward
		// above together.
		xmGameData.level5StarNum[xmGameData.selectChapterLevelNum] = 1;
		xmGameData.SaveLevelData();

	}
	
	
	/// <summary>
	/// Callback for the dialog's first button: closes it and resumes normal time and gameplay.
	/// </summary>
	void Close(){
		Time.timeScale = 1;
		CritterEscape.GameplayActive = true;
		MessageItem.instance.Close();
	}
	/// <summary>
	/// Passes HUD as the return page, so StoreBack later resumes play at normal speed.
	/// </summary>
	void BuyMoreItems(){
		MessageItem.instance.Close();
		instance.ToStore(GameUIType.HUD, Menu.StorePageType.items);
	}
	
	/// <summary>
	/// The four BuyItem methods follow one pattern. Each does nothing while MightyMuck is active,
	/// which also covers item 4 itself. With stock it decrements the count, counts the use,
	/// triggers the player effect and refreshes the labels. Without stock it sets a near-zero
	/// timeScale and opens a dialog wired to Close and BuyMoreItems, but only when
	/// MessageItem.instance exists.
	/// </summary>
	public void BuyItem1(){
		if(CritterEscape.Player.MightyMuckActive){
			return;
		}
		if(xmGameData.gameItem1Num > 0){
			xmGameData.gameItem1Num -- ;
			usedItem1Num++;
			CritterEscape.Player.ActivateLightning();
			instance.UpdateItemUI();
			usedProps = true;
		}else{
			if(MessageItem.instance != null){
				Time.timeScale = 0.00000000000000001f;
				CritterEscape.GameplayActive = false;
				MessageItem.instance.Init(string.Empty,"道具不足\n是否进入商店购买","返回","确定",Close,BuyMoreItems);
			}
		}
	}
	public void BuyItem2(){
		if(CritterEscape.Player.MightyMuckActive){
			return;
		}
		if(xmGameData.gameItem2Num > 0){
			xmGameData.gameItem2Num -- ;
			usedItem2Num++;
			usedProps = true;
			CritterEscape.Player.ActivateGhost();
			instance.UpdateItemUI();
		}else{
			if(MessageItem.instance != null){
				Time.timeScale = 0.00000000000000001f;
				CritterEscape.GameplayActive = false;
				MessageItem.instance.Init(string.Empty, "道具不足\n是否进入商店购买","返回","确定",Close,BuyMoreItems);
			}
		}
	}
	public void BuyItem3(){
		if(CritterEscape.Player.MightyMuckActive){
			return;
		}
		if(xmGameData.gameItem3Num > 0){
			usedProps = true;
			xmGameData.gameItem3Num -- ;
			usedItem3Num++;
			CritterEscape.Player.ActivateInfiniHulk();
			instance.UpdateItemUI();
		}else{
			if(MessageItem.instance != null){
				Time.timeScale = 0.00000000000000001f;
				CritterEscape.GameplayActive = false;
				MessageItem.instance.Init(string.Empty,"道具不足\n是否进入商店购买","返回","确定",Close,BuyMoreItems);
			}
		}
	}
	public void BuyItem4(){
		if(CritterEscape.Player.MightyMuckActive){
			return;
		}
		if(xmGameData.gameItem4Num > 0){
			usedProps = true;
			xmGameData.gameItem4Num -- ;
			usedItem4Num++;
			CritterEscape.Player.ActivateMightyMuck();
			instance.UpdateItemUI();
		}else{
			if(MessageItem.instance != null){
				Time.timeScale = 0.00000000000000001f;
				CritterEscape.GameplayActive = false;
				MessageItem.instance.Init(string.Empty, "道具不足\n是否进入商店购买","返回","确定",Close,BuyMoreItems);
			}
		}
	}
	void Update() {
	
			// Unity reports the Android back button as Escape. Level data is saved on every press,
			// but the game pauses only during active gameplay, so a press while already paused
			// changes nothing else.
			if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu)){
				xmGameData.SaveLevelData();
				if(CritterEscape.GameplayActive){
					Time.timeScale = 0.00000000000000001f;
					CritterEscape.GameplayActive = false;
					ToPage(GameUIType.Pause);
				}
			}
	}
	
	/// <summary>
	/// Calls ShowToast on the current Android activity through UnityPlayer, so it only works where
	/// that Java activity defines the method. The using block disposes the Java class reference
	/// afterwards.
	/// </summary>
	private void BuySuccess(){
		using(AndroidJavaClass jc= new AndroidJavaClass 
			("com.unity3d.player.UnityPlayer"))    
		{    
			AndroidJavaObject jo = 
				jc.GetStatic<AndroidJavaObject>("currentActivity");    
			jo.Call("ShowToast", new object[]{"购买成功"});    
		}  
	}
}
