/*
 * Builds and runs a sideways-scrolling hat picker. Setup loads the atlases for the current
 * language and creates one card of sprites for each hat id, in the order 998, owned hats, then
 * locked hats. Redraw and UpdateIcons place every sprite from the shared scroll offset TouchX.
 * Most state is static, so the static Setup, Redraw and Close work without an instance, while the
 * MonoBehaviour instance reads input through a per-frame coroutine that calls DoUpdate and
 * DoClick. Dragging moves TouchX, and after release DoUpdate eases it to the nearest page. Owned
 * cards equip a hat, locked cards go through a confirmation alert into PurchaseItem, and Setup
 * must run before any layout or input code, since all of it dereferences the sprites Setup
 * creates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The static sprite fields are assigned in Setup, pushed onto the layer it creates, and shared by
/// the static layout methods and the instance input code.
/// </summary>
public class CustomizationMenu : MonoBehaviour {
	
	/// <summary>
	/// Full-screen black drawn at 0.6 alpha behind the cards.
	/// </summary>
	public static Sprite BG;
	public static Sprite CenterPanel;
	public static Sprite ButtonBack;
	public static Sprite TitleText;
	/// <summary>
	/// Full-screen black kept at alpha 0 until a purchase or dialogue dims the screen to 0.85.
	/// Close sets it to null, which is why the alert handlers test it before use.
	/// </summary>
	public static Sprite LoadingBG;
	public static Sprite CurrencyContainer;
	public static Sprite StoreButton;
	/// <summary>
	/// One border shared by all cards. UpdateIcons moves it onto the card whose hat name equals
	/// CritterEscape.ActiveHat.
	/// </summary>
	public static Sprite EquippedBorder;

	/// <summary>
	/// These pieces of the out-of-crystals dialogue start hidden at alpha 0 or scale 0, and only
	/// DisplayPurchaseDialogue shows them.
	/// </summary>
	public static Sprite PP_TCB;
	public static Sprite PP_BuyButton;
	public static Sprite PP_CancelButton;
	public static GUIPanel PurchasePanel;
	public static Sprite PurchaseDialogue;
	public static TextLabel CurrencyCounter;

	/// <summary>
	/// Per-card sprites and labels keyed by hat id. Setup adds one entry to each dictionary for
	/// every id in OrderedSet, so UpdateIcons can index them directly.
	/// </summary>
	public static Dictionary<int, TextLabel> Prices;
	public static Dictionary<int, Sprite> Containers;
	public static Dictionary<int, Sprite> Logos;
	public static Dictionary<int, Sprite> TypeIcons;
	public static Dictionary<int, Sprite> Titles;
	public static Dictionary<int, Sprite> Descriptions;
	public static Dictionary<int, Sprite> PriceContainers;
	
	/// <summary>
	/// Card display order. A card's index in this list is its page number, so card i is drawn
	/// i*nDist to the right of TouchX.
	/// </summary>
	public static List<int> OrderedSet;

	/// <summary>
	/// Serves both as the highest hat id read from PlayerPrefs and as the last page index in the
	/// scroll limits. With 998 in front, the list holds TotalPages+1 cards at indices 0 to
	/// TotalPages.
	/// </summary>
	public static int TotalPages = 17;
	public static float dMod = 0.3f; // modifier from page size in relation to screen size

	public static CustomizationMenu CustomizationMenuInstance = null;

	/// <summary>
	/// Page index set by Setup to the equipped hat's card and recomputed each frame by DoUpdate
	/// from TouchX.
	/// </summary>
	public static float activePage = 0;
	/// <summary>
	/// Horizontal scroll offset in pixels. A value of 0 centres the first card, and page p is
	/// centred when TouchX equals -p*nDist.
	/// </summary>
	public static float TouchX = 0;
	/// <summary>
	/// Sign of the last non-zero drag step: 1 when the finger moved left, -1 when it moved right.
	/// DoUpdate uses it to choose which neighbouring page to snap toward.
	/// </summary>
	public static float TouchXAccel = 0f;
	/// <summary>
	/// Holds the previous frame's snapOffset, so cards are repositioned only while a drag is active
	/// or the snap is still moving.
	/// </summary>
	public static float lastDistance = 0f;

	/// <summary>
	/// Holding is true while a drag is scrolling the cards. HoldCounter adds up real seconds
	/// between held frames, measured from LastHoldTime.
	/// </summary>
	public static bool Holding = false;
	public static float HoldCounter = 0;
	public static float LastHoldTime = 0;
	
	protected bool introAnimationStarted = false;
	
	protected bool showingHelp = false;
	protected float startTime = 0f;
	protected float lastTime = 0f;

	/// <summary>
	/// Id of the sprite layer created by Setup.
	/// </summary>
	public static int mLoadingLayer = 0;

	/// <summary>
	/// Touch positions with y measured down from the top of the screen, matching the ScreenPosition
	/// rects. mouseHold holds the previous frame's position, which DoClick uses for drag deltas.
	/// </summary>
	protected Vector2 mouseDown = Vector2.zero;
	protected Vector2 mouseUp = Vector2.zero;
	protected Vector2 mouseHold = Vector2.zero;

	/// <summary>
	/// Button state from the last two frames. Comparing them detects press, hold and release.
	/// </summary>
	protected bool mouseDownLastFrame = false;
	protected bool mouseDownThisFrame = false;

	/// <summary>
	/// Set when a tap starts a coroutine. While it is set, releases are not treated as taps, so one
	/// card or button cannot fire twice.
	/// </summary>
	protected bool isTapped = false;
	
	/// <summary>
	/// Id of the hat awaiting a Yes/No answer from the alert. -1 means no purchase is pending.
	/// </summary>
	public static int ConfirmationId = -1;
	private static Material HUDAtlas;
	private static Material mCustomizationAtlas;

	/// <summary>
	/// While ActiveDialogue is set, taps go to the dialogue and dragging is off. While
	/// CannotSkipDialogue is set, DoClick is skipped and alert buttons cannot dismiss the dialogue.
	/// </summary>
	public static bool ActiveDialogue = false;
	public static bool CannotSkipDialogue = false;
	
	/// <summary>
	/// Time.time at Setup. Close reports the elapsed time.
	/// </summary>
	public static float TimeStarted = 0;

	/// <summary>
	/// Clears any existing layers, builds the whole screen on one new layer, lays it out once, and
	/// returns that layer id.
	/// </summary>
	public static int Setup()
	{
		SpriteCollection.RemoveLayers();
		
		// Both material paths use the current language twice, once as the folder name and once as
		// the file suffix.
		HUDAtlas = UnityEngine.Resources.Load("GUI/Materials/"+CritterEscape.CurrentLanguage+"/mHUDAtlas_"+CritterEscape.CurrentLanguage) as Material;
		mCustomizationAtlas =  UnityEngine.Resources.Load("GUI/Materials/"+CritterEscape.CurrentLanguage+"/mCustomizationAtlas_"+CritterEscape.CurrentLanguage) as Material;
	

		 
		int layer = SpriteCollection.AddLayer();
		mLoadingLayer = layer;
		
		// Cleared here so a dialogue left open by an earlier visit cannot block input.
		ActiveDialogue = false;
		CannotSkipDialogue = false;

		BG = new Sprite(mCustomizationAtlas);
		SpriteCollection.PushBack(layer, BG);
		BG.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_Black);
		BG.Alpha = 0.6f;
		
		CenterPanel = new Sprite(mCustomizationAtlas);
		SpriteCollection.PushBack(layer, CenterPanel);
		CenterPanel.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_DimmerSlice);

		TitleText = new Sprite(mCustomizationAtlas);
		SpriteCollection.PushBack(layer, TitleText);
		TitleText.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_TEXT_HeadingCustomize);
		
		StoreButton = new Sprite(mCustomizationAtlas);
		SpriteCollection.PushBack(layer, StoreButton);
		StoreButton.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_StoreButton);

		CurrencyContainer = new Sprite(mCustomizationAtlas);
		SpriteCollection.PushBack(layer, CurrencyContainer);
		CurrencyContainer.TexturePosition = GUIAtlas.CustomizationAtlas_GRAPHIC_CurrencyContainer;

		CurrencyCounter = new TextLabel(layer, mCustomizationAtlas, GUIAtlas.CustomizationAtlas_NUMBERS_CurrencyFont);
		// Uses the same "C " prefix as the price labels. UpdateCurrencyCounter rebuilds the same
		// text later.
		CurrencyCounter.SetText("C "+CritterEscape.PlayerCrystals.ToString());
		
		EquippedBorder = new Sprite(mCustomizationAtlas);
		SpriteCollection.PushBack(layer, EquippedBorder);
		EquippedBorder.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_ItemEquipped);
		EquippedBorder.Scale = 1.15f;
		
		Containers = new Dictionary<int, Sprite>();
		Logos = new Dictionary<int, Sprite>();
		TypeIcons = new Dictionary<int, Sprite>();
		Titles = new Dictionary<int, Sprite>();
		Descriptions = new Dictionary<int, Sprite>();
		PriceContainers = new Dictionary<int, Sprite>();

		Prices = new Dictionary<int, TextLabel>();
		
		// Produces the owned-first order. Id 998 comes first, then owned hats in ascending order,
		// then locked ones in ascending order. For example, owning only 5 and 12 gives 998, 5, 12,
		// 1, 2, 3, 4, 6 … 17.
		int numOwned = 0;
		OrderedSet = new List<int>();
		OrderedSet.Add(998);
		
		for(int i = 1; i <= TotalPages; i++)
		{
			if(PreviewLabs.PlayerPrefs.GetInt("HAT"+i.ToString())==1)
			{
				numOwned++;
				OrderedSet.Add(i);
			}
		}
		for(int i = 1; i <= TotalPages; i++)
		{
			if(PreviewLabs.PlayerPrefs.GetInt("HAT"+i.ToString())!=1)
			{
				OrderedSet.Add(i);
			}
		}
		string hatOrder = "Hat Order: [ ";
		int pageIndex = 0;
		// Besides creating the card, each pass checks the hat name against the equipped hat, so
		// the screen opens on that card's page.
		foreach(int id in OrderedSet)
		{
			string name = GetNameForHatId(id);
			if(name==CritterEscape.ActiveHat)
			{
				activePage=pageIndex;
			}
			pageIndex++;
			hatOrder += id + ", ";
			Sprite Container = new Sprite(mCustomizationAtlas);
			SpriteCollection.PushBack(layer, Container);
			Container.TexturePosition = GetContainerRectForCustomization(id);
			Container.Scale = 1.15f;
			Containers.Add(id, Container);
			
			Sprite Logo;
			Sprite TypeButton;
			Sprite title;
			Sprite desc;
			// The rect getters return HUD-atlas entries for Pirate and Goggles (ids 16 and 17), so
			// these three sprites must sample that material instead of the customization atlas.
			if(name=="Pirate" || name=="Goggles")
			{
				Logo = new Sprite(HUDAtlas);
				title = new Sprite(HUDAtlas);
				desc = new Sprite(HUDAtlas);
			}
			else
			{
				Logo = new Sprite(mCustomizationAtlas);
				title = new Sprite(mCustomizationAtlas);
				desc = new Sprite(mCustomizationAtlas);
			}
			SpriteCollection.PushBack(layer, Logo);
			Logo.TexturePosition = GetLogoRectForCustomization(id);
			Logo.Scale = 1.15f;
			Logos.Add(id, Logo);

			TypeButton = new Sprite(mCustomizationAtlas);
			SpriteCollection.PushBack(layer, TypeButton);
			TypeButton.TexturePosition = GetTypeRectForCustomization(id);
			TypeIcons.Add(id, TypeButton);
			
			SpriteCollection.PushBack(layer, title);
			title.TexturePosition = GetTitleRectForCustomization(id);
			Titles.Add(id, title);
			
			SpriteCollection.PushBack(layer, desc);
			desc.TexturePosition = GetDescriptionRectForCustomization(id);
			Descriptions.Add(id, desc);
			
			Sprite PriceContainer = new Sprite(mCustomizationAtlas);
			SpriteCollection.PushBack(layer, PriceContainer);
			PriceContainer.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_CurrencyContainerSmall);
			PriceContainers.Add(id, PriceContainer);
			
			TextLabel PriceLabel = new TextLabel(layer, mCustomizationAtlas, GUIAtlas.CustomizationAtlas_NUMBERS_CurrencyFont);
			// Tightens the spacing between digits in the small price label.
			PriceLabel.Kerning = -2;
			PriceLabel.SetText(GetPriceForListing(id));
			Prices.Add(id, PriceLabel);
			
			// Sets the visual state. Card 998 hides its price and shows a full-opacity logo. Owned
			// hats hide the price. Locked hats keep the price visible and dim the logo to 0.45.
			if(id==999)
			{
			}
			else if(id==998)
			{
				PriceContainer.Alpha = 0f;
				PriceLabel.SetAlpha(0);
				Logo.Alpha = 1f;
			}
			else if(PreviewLabs.PlayerPrefs.GetInt("HAT"+id.ToString())==1)
			{
				PriceContainer.Alpha = 0f;
				PriceLabel.SetAlpha(0);
			}
			else
			{
				Logo.Alpha = 0.45f;
			}
		}
		
		hatOrder+="]";
		Debug.Log(hatOrder);
		ButtonBack = new Sprite(mCustomizationAtlas);
		SpriteCollection.PushBack(layer, ButtonBack);
		ButtonBack.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_BackButton);
		
		LoadingBG = new Sprite(mCustomizationAtlas);
		SpriteCollection.PushBack(layer, LoadingBG);
		LoadingBG.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_Black);
		LoadingBG.Alpha = 0f;

		// Panel size is given in reference units (550 by 280) and scaled by AspectMod like all
		// other layout.
		PurchasePanel = new GUIPanel(layer, HUDAtlas, GUIAtlas.HUDAtlas_9SLICE_Standard);
		PurchasePanel.SetSize(new Vector2(550*GUIAtlas.AspectMod.x, 280*GUIAtlas.AspectMod.y));
		PurchasePanel.SetAlpha(0f);

		PP_TCB = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(layer, PP_TCB);
		PP_TCB.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_OutofMoneyCritter);
		PP_TCB.Alpha = 0f;
		
		PP_BuyButton = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(layer, PP_BuyButton);
		PP_BuyButton.TexturePosition = new Rect(GUIAtlas.HUDAtlas_TEXT_BuyMoreNowButton);
		// The buttons start at scale 0. DisplayPurchaseDialogue animates the buy button's scale
		// from 0 to 1.
		PP_BuyButton.Scale = 0f;
		
		PP_CancelButton = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(layer, PP_CancelButton);
		PP_CancelButton.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_CancelPurchaseButton);
		PP_CancelButton.Scale = 0f;
		
		PurchaseDialogue = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(layer, PurchaseDialogue);
		PurchaseDialogue.TexturePosition = new Rect(GUIAtlas.HUDAtlas_TEXT_YouAreOutOfCrystals);
		PurchaseDialogue.Alpha = 0f;

		TimeStarted = Time.time;
		
		// Opens with the equipped card centred. With width 1000 and dMod 0.3, nDist is 300, so
		// activePage 3 gives TouchX -900, and UpdateIcons puts card 3 at -900 + 300*3 = 0, the
		// centre.
		TouchX = Screen.width*dMod*-activePage;
		// Cleared so DoUpdate's easing starts from this exact page offset instead of continuing a
		// stale drag.
		Holding = false;
		Redraw(Screen.width, Screen.height);
		return layer;
	}

	/// <summary>
	/// Places the fixed elements for the given screen size, scaling reference sizes by AspectMod.
	/// Rect y grows downward, so a y of v - height puts an element at the bottom edge. Card and
	/// counter placement is left to UpdateIcons and UpdateCurrencyCounter.
	/// </summary>
	public static void Redraw(int screenWidth, int screenHeight)
	{
		float h = (float)screenWidth;
		float v = (float)screenHeight;
		float hM = h * 0.5f; // horizontal middle
		float vM = v * 0.5f; // vertical middle
		float hMod = GUIAtlas.AspectMod.x; // modifier for screen scaling
		float vMod = GUIAtlas.AspectMod.y; // modifier for screen scaling
		
		BG.ScreenPosition = new Rect(0, 0, screenWidth, screenHeight);
		LoadingBG.ScreenPosition = new Rect(0, 0, screenWidth, screenHeight);

		// A full-width strip centred vertically, raised by 20 reference units.
		CenterPanel.ScreenPosition = new Rect(0, vM - ((CenterPanel.TexturePosition.height*0.5f) + 20f) * vMod, screenWidth, (CenterPanel.TexturePosition.height*vMod));
		
		// Pinned to the bottom-right corner.
		StoreButton.ScreenPosition = new Rect(h - StoreButton.TexturePosition.width*hMod, v - StoreButton.TexturePosition.height*vMod, StoreButton.TexturePosition.width*hMod, StoreButton.TexturePosition.height*vMod);
		
		// Centred horizontally, with its bottom edge 44 reference units above the screen bottom.
		CurrencyContainer.ScreenPosition = new Rect(hM - CurrencyContainer.TexturePosition.width*0.5f*hMod, v - (CurrencyContainer.TexturePosition.height + 44f)*vMod, CurrencyContainer.TexturePosition.width*hMod, CurrencyContainer.TexturePosition.height*vMod);
		
		TitleText.ScreenPosition = new Rect(hM-TitleText.TexturePosition.width*0.5f*hMod, vM - (TitleText.TexturePosition.height*0.5f + 227f)*vMod, TitleText.TexturePosition.width*hMod, TitleText.TexturePosition.height*vMod);
		
		// Centres the back button 65 reference units in from the left and bottom edges. For
		// example, with hMod 1 and a 100-wide texture, x is 65 - 50 = 15.
		ButtonBack.ScreenPosition = new Rect((65f - ButtonBack.TexturePosition.width*0.5f)*hMod, v - (65f + ButtonBack.TexturePosition.height*0.5f)*vMod, ButtonBack.TexturePosition.width*hMod, ButtonBack.TexturePosition.height*vMod);

		PurchasePanel.SetPosition(new Vector2(hM, vM-5f*vMod));

		UpdateIcons();
		UpdateCurrencyCounter();
	}
	
	/// <summary>
	/// Lays out every card's sprites centred on hM + cardX, where cardX = TouchX + nDist*index.
	/// Vertical offsets are reference units measured from the screen middle, with offsets shifting
	/// the whole card up.
	/// </summary>
	public static void UpdateIcons()
	{
		float n = Screen.width;
		float nDist = n * dMod;
		float v = Screen.height;
		float hM = n * 0.5f; // horizontal middle
		float vM = v * 0.5f; // vertical middle
		float hMod = GUIAtlas.AspectMod.x; // modifier for screen scaling
		float vMod = GUIAtlas.AspectMod.y; // modifier for screen scaling
		
		float offsets = 35f;

		float cardIndex=0;
		foreach(int id in OrderedSet)
		{
			// With width 1000, nDist is 300. TouchX of -450 puts card 1 at -150 and card 2 at
			// +150, halfway between two pages.
			float cardX = TouchX + nDist*cardIndex;
			cardIndex++;
				
			Containers[id].ScreenPosition = new Rect(cardX + hM - Containers[id].TexturePosition.width*hMod*0.5f, vM - (Containers[id].TexturePosition.height*0.5f + offsets)*vMod, Containers[id].TexturePosition.width*hMod, Containers[id].TexturePosition.height*vMod);
			Prices[id].SetPosition(new Rect(cardX + hM - Prices[id].TotalWidth*0.5f*hMod, vM - (Prices[id].TotalHeight*0.5f + offsets - 98f)*vMod, 0f, 0f));
			PriceContainers[id].ScreenPosition = new Rect(cardX + hM - PriceContainers[id].TexturePosition.width*hMod*0.5f, vM - (PriceContainers[id].TexturePosition.height*0.5f + offsets - 98f)*vMod, PriceContainers[id].TexturePosition.width*hMod, PriceContainers[id].TexturePosition.height*vMod);
			Logos[id].ScreenPosition = new Rect(cardX + hM - Logos[id].TexturePosition.width*hMod*0.5f, vM - (Logos[id].TexturePosition.height*0.5f - 2f + offsets)*vMod, Logos[id].TexturePosition.width*hMod, Logos[id].TexturePosition.height*vMod);
			// The type icon sits 83 reference units right of the card centre, 70 units above the
			// container centre.
			TypeIcons[id].ScreenPosition = new Rect(cardX + hM - (TypeIcons[id].TexturePosition.width*0.5f - 83)*hMod, vM - (TypeIcons[id].TexturePosition.height*0.5f + 70f + offsets)*vMod, TypeIcons[id].TexturePosition.width*hMod, TypeIcons[id].TexturePosition.height*vMod);
			Titles[id].ScreenPosition = new Rect(cardX + hM - Titles[id].TexturePosition.width*hMod*0.5f, vM - (Titles[id].TexturePosition.height*0.5f + offsets + 102f)*vMod, Titles[id].TexturePosition.width*hMod, Titles[id].TexturePosition.height*vMod);
			Descriptions[id].ScreenPosition = new Rect(cardX + hM - Descriptions[id].TexturePosition.width*hMod*0.5f, vM - (Descriptions[id].TexturePosition.height*0.5f + offsets - 163f)*vMod, Descriptions[id].TexturePosition.width*hMod, Descriptions[id].TexturePosition.height*vMod);

			// The border moves only when a card matches the equipped hat. If none matches, it
			// stays where it was last put.
			if(CritterEscape.ActiveHat == GetNameForHatId(id))
			{
				EquippedBorder.ScreenPosition = new Rect(cardX + hM - EquippedBorder.TexturePosition.width*hMod*0.5f, vM - (EquippedBorder.TexturePosition.height*0.5f + offsets)*vMod, EquippedBorder.TexturePosition.width*hMod, EquippedBorder.TexturePosition.height*vMod);
			}
		}
	}
	
	/// <summary>
	/// Re-centres after setting the text, because TotalWidth changes with the number of digits.
	/// </summary>
	public static void UpdateCurrencyCounter()
	{
		CurrencyCounter.SetText("C "+CritterEscape.PlayerCrystals.ToString());
		CurrencyCounter.SetPosition(new Rect(Screen.width * 0.5f - CurrencyCounter.TotalWidth*0.5f*GUIAtlas.AspectMod.x, Screen.height - (CurrencyCounter.TotalHeight + 51f)*GUIAtlas.AspectMod.y, 0f, 0f));
	}

	/// <summary>
	/// Tears the screen down. LoadingBG is nulled first so late alert callbacks see null. The time
	/// since Setup is reported under "Time Logged In Store".
	/// </summary>
	public static void Close()
	{
		LoadingBG = null;
		SpriteCollection.RemoveLayers();
		CritterEscape.TrackEvent("Time Logged In Store", Time.time-TimeStarted, true);
		Debug.Log("CustomizationMenu was closed");
		
		if(CustomizationMenuInstance!=null)
		{
			Debug.Log("Unregistering from Currency Update event");
		}
	}

	/// <summary>
	/// Returns the scroll to the first card. Nothing moves until UpdateIcons runs again.
	/// </summary>
	public static void ResetPositions()
	{
		activePage = 0;
		TouchX = 0;
	}

	// Use this for initialization
	void Awake() 
	{
		// Registers this instance and starts the per-frame loop. Leaving startTime at 0 lets
		// HandleIntroAnimations stamp its own start on its first call.
		CustomizationMenuInstance = this;
		startTime = 0;
		lastTime = Time.realtimeSinceStartup;
		StartCoroutine(CoroutineUpdate());
	}

	void Start() 
	{
	}

	void OnDestroy() {
		Debug.Log("CustomizationMenu Instance was destroyed");
	}

	/// <summary>
	/// Grows the counter to double size while fading it out over 0.5 s, then restores scale 1 and
	/// alpha 1 after 0.6 s of real time, so the already updated value reappears. Real time keeps
	/// the wait independent of Time.timeScale.
	/// </summary>
	IEnumerator AnimateCurrencyCounter()
	{
		CurrencyCounter.AnimateScale(2f, 0.5f, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT);
		CurrencyCounter.AnimateAlpha(0f, 0.5f, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT);
		
		float startTime = Time.realtimeSinceStartup;
		float timeElapsed = Time.realtimeSinceStartup - startTime;
		while(timeElapsed < 0.6f)
		{
			timeElapsed = Time.realtimeSinceStartup - startTime;
			yield return null;
		}
		
		CurrencyCounter.SetScale(1f);
		CurrencyCounter.SetAlpha(1f);
	}
	/// <summary>
	/// Receives the text of the alert button pressed. With a pending ConfirmationId, "Yes" starts
	/// PurchaseItem and "No" cancels; ActiveDialogue stays set during the purchase. With no pending
	/// id, any button closes the dialogue unless it is unskippable.
	/// </summary>
	void AlertButtonClicked(string text)
	{
		if(ConfirmationId != -1) {
			if(text == "Yes") { 
				StartCoroutine(PurchaseItem(ConfirmationId)); 
			} else if(text=="No") {
				ConfirmationId = -1;
				ActiveDialogue = false;
			}
		} else if(!CannotSkipDialogue) {
			ActiveDialogue = false;
			if(LoadingBG!=null) {
				LoadingBG.Alpha = 0;
			}
		}
	}
	/// <summary>
	/// Dismissing the alert without a button closes the dialogue and clears the dim layer, unless
	/// the dialogue is unskippable.
	/// </summary>
	void AlertButtonCanceled()
	{
		if(!CannotSkipDialogue) {
			ActiveDialogue = false;
			if(LoadingBG!=null) {
				LoadingBG.Alpha = 0;
			}
		}
	}
	/// <summary>
	/// WaitForEndOfFrame resumes once per rendered frame, so input, snapping and the intro timer
	/// each run once per frame until the component is destroyed.
	/// </summary>
	IEnumerator CoroutineUpdate() {
		while(true)
		{
			yield return new WaitForEndOfFrame();
			DoUpdate();
			HandleIntroAnimations();
		}
	}
	
	void DoUpdate()
	{
		// Escape goes to the pause menu and skips the rest of the frame, including the snap.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			CritterEscape.DisplayMenu("PauseMenu");
			return;
		}
		else if(Input.GetKeyDown(KeyCode.Menu))
		{
			return;
		}
		else
		{
			// mouseDownLastFrame is stored even when DoClick is skipped. A press made during an
			// unskippable dialogue then reads as a hold, not a new press, once input resumes.
			mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);
			if(!CannotSkipDialogue) {
				DoClick();
			}
			mouseDownLastFrame = mouseDownThisFrame;
		}
		
		float n = Screen.width;
		float nDist = n * dMod;
		// snapOffset is how far TouchX sits past the page boundary toward 0. With nDist 300 and
		// TouchX -950, it is 50, so easing pulls TouchX up to -900 (page 3). A positive overscroll
		// of TouchX 100 gives -100, which pulls back to 0.
		float snapOffset = -TouchX % nDist;
		// After a leftward drag that passes 20% of a page, the snap targets the next page instead.
		// TouchX -1000 gives 100 > 60, which becomes -200 and eases to -1200. The TotalPages bound
		// stops this past the last page.
		if(snapOffset>nDist*0.2f && TouchXAccel > 0 && TouchX > TotalPages*-nDist) {
			snapOffset = (nDist - snapOffset) * -1f;
		}
		// After a rightward drag, the snap returns to the higher page unless the drag passed 20%.
		// TouchX -1150 gives 250 > 240, which becomes -50 and eases back to -1200, while -1100
		// keeps 200 and eases to -900.
		if(snapOffset>nDist*0.8f && TouchXAccel < 0) {
			snapOffset = (nDist - snapOffset) * -1f;
		}
		
		// For example, TouchX -950 with nDist 300 gives round(3.17), which is page 3.
		activePage = Mathf.Round(Mathf.Abs(TouchX) / nDist);
		if(!Holding) {
			// Moves by the remaining distance times 5 per second of real time, about one twelfth
			// of it per frame at 60 fps.
			TouchX += snapOffset * (Time.realtimeSinceStartup - lastTime) * 5f;
			if(Mathf.Abs(snapOffset) < 1f) {
				// Once under a pixel away, lands exactly on the page multiple so the easing ends.
				TouchX = Mathf.Round(TouchX / nDist) * nDist;
			}
		}

		// Skips re-layout once the cards have settled and no drag is under way.
		if(Holding || snapOffset != lastDistance) {
			UpdateIcons();
		}
		lastTime = Time.realtimeSinceStartup;
		lastDistance = snapOffset;
	}
	
	public void DoClick()
	{
	    float x = Input.mousePosition.x;
	    
	    // OnMouseDown
	    
	    if (mouseDownLastFrame && mouseDownThisFrame)
	    {
			if(!ActiveDialogue) {
			    // Scrolling starts only after HoldCounter passes 0.05 s, so a short touch does not
			    // move the cards.
			    if(HoldCounter>0.05f)
			    {	
					float n = Screen.width;
					float nDist = n * dMod;
					// This is the movement since the previous frame, because mouseHold is reset to
					// the current position at the end of every DoClick.
					float dragDelta = mouseHold.x - x;
					TouchX -= dragDelta;
					
					// Overscroll is limited to 0.48 of a page past either end. With nDist 300 that
					// is TouchX at most 144, or at least (17 + 0.48) * -300 = -5244.
					if(TouchX > nDist*0.48f)
					{
						TouchX = nDist*0.48f;
					}
					if(TouchX < (TotalPages+0.48f)*nDist*-1)
					{
						TouchX = (TotalPages+0.48f)*nDist*-1;
					}
					
					// A zero delta keeps the previous direction.
					if(dragDelta>0)
					    TouchXAccel = 1f;
					else if(dragDelta<0)
					    TouchXAccel = -1f;
				    Holding = true;
			    }
				
				HoldCounter += Time.realtimeSinceStartup-LastHoldTime;
				LastHoldTime = Time.realtimeSinceStartup;
			}
	    }
	    else
	    {
			// Any frame without a two-frame hold resets the counter and ends the drag.
			HoldCounter = 0;
			Holding = false;
		}
	
	    // OnMouseDown - Fires once when they touch an icon
	
	    if (!mouseDownLastFrame && mouseDownThisFrame)
	    {
	        // Records where the press started. Release tests require both the press and release
	        // points inside the same rect.
	        mouseHold = new Vector2(x, Screen.height - Input.mousePosition.y);
	    	mouseDown = new Vector2(x, Screen.height - Input.mousePosition.y);
	    	
	    }
	    	    	
	    // OnMouseUp
	    if (mouseDownLastFrame && !mouseDownThisFrame)
	    {
			// Button was released this frame.
			LastHoldTime = Time.realtimeSinceStartup;
		    mouseUp = new Vector2(x, Screen.height - Input.mousePosition.y);
		    
		    if (HoldCounter < 1 && !isTapped)
		    {
				if(!ActiveDialogue) {
					bool handled = false;
					// Checks are made in order: back, currency container, store, then cards. The
					// handled flag stops later checks once one fires.
					if(ButtonBack.ScreenPosition.Contains(mouseDown))
				    {
					    if (ButtonBack.ScreenPosition.Contains(mouseUp))
					    {
							StartCoroutine("BackHit");
							handled = true;
					    }
				    }
					if(!handled && CurrencyContainer.ScreenPosition.Contains(mouseDown))
					{
						if (CurrencyContainer.ScreenPosition.Contains(mouseUp))
						{
							DisplayPurchaseDialogue(true);
							handled = true;
						}
					}
				    if(!handled && StoreButton.ScreenPosition.Contains(mouseDown))
					{
						if (StoreButton.ScreenPosition.Contains(mouseUp))
						{
							// The store needs a network connection. Offline, only an alert is
							// shown.
							if(Application.internetReachability == NetworkReachability.NotReachable) {
								CritterEscape.ShowAlert("No internet connection!","The Store requires an internet connection, please try again later.", "Okay");
							} else {							
								StoreMenu.ReturnToCustomizationMenu = true;
								CritterEscape.DisplayMenu("StoreMenu");
							}
							handled = true;
						}
					}
					if(!handled) 
				    {
						// Id 999 buys all hats, id 998 and owned hats equip through ItemHit, and
						// locked hats open the 200-crystal confirmation.
						foreach(KeyValuePair<int, Sprite> kvp in Containers)
						{
						    if(kvp.Value.ScreenPosition.Contains(mouseDown))
						    {
							    if (kvp.Value.ScreenPosition.Contains(mouseUp))
							    {
									if(kvp.Key == 999) {
										ActiveDialogue = true;
										StartCoroutine(PurchaseAllItems(kvp.Key));
									} else if(kvp.Key == 998) { 
									    StartCoroutine(ItemHit(kvp.Key, kvp.Value));
									} else if(PreviewLabs.PlayerPrefs.GetInt("HAT"+kvp.Key.ToString())==1) {									
									    StartCoroutine(ItemHit(kvp.Key, kvp.Value));
									} else { 
										ActiveDialogue = true;
										ConfirmPurchaseItem(kvp.Key);
									}
							    }
						    }
						}
					}
				} else if(!CannotSkipDialogue) {
					if(PP_BuyButton.ScreenPosition.Contains(mouseDown) && PP_BuyButton.ScreenPosition.Contains(mouseUp)) {
						if(Application.internetReachability == NetworkReachability.NotReachable) {
							CritterEscape.ShowAlert("No internet connection!","The Store requires an internet connection, please try again later.", "Okay");
							DisablePurchaseDialogue();
						} else {
							StoreMenu.ReturnToCustomizationMenu = true;
							CritterEscape.DisplayMenu("StoreMenu");
						}
					} else { 
						DisablePurchaseDialogue();
					}
				}
		    }
		}
	    // Updated every frame so the next frame's drag delta is measured from here.
	    mouseHold = new Vector2(x, Screen.height - Input.mousePosition.y);
	    // OnMouseMove
	}

	/// <summary>
	/// Equipping the already worn hat or card 998 equips "Basic" instead, so tapping the worn hat
	/// takes it off. UpdateIcons moves the border before the thump plays. After 0.4 real seconds
	/// the menu switches to PauseMenu.
	/// </summary>
	IEnumerator ItemHit(int id, Sprite theButton)
	{
		isTapped = true;
		CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
		string name = GetNameForHatId(id);
		
		if(name == CritterEscape.ActiveHat || id == 998) {
			CritterEscape.Player.ActivateHat("Basic");
		} else {
			CritterEscape.Player.ActivateHat(name);
		}
		
		UpdateIcons();
		// The thump starts and ends at the sprite's current scale, so the card returns to its
		// normal size.
		SelrolinGUIInterpolation.InterpolateGUI(theButton, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(theButton.Scale, 0, 0), new Vector3(theButton.Scale, 0, 0), 2f);
		SelrolinGUIInterpolation.InterpolateGUI(EquippedBorder, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(EquippedBorder.Scale, 0, 0), new Vector3(EquippedBorder.Scale, 0, 0), 2f);

		float startTime = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup - startTime < 0.4f)
		{
			yield return null;
		}
		CritterEscape.DisplayMenu("PauseMenu");
	}
	
	IEnumerator BackHit()
	{
		// Blocks further taps during the 0.4 s delay before returning to PauseMenu.
		isTapped = true;
		SelrolinGUIInterpolation.InterpolateGUI(ButtonBack, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1, 0, 0), new Vector3(1f, 0, 0), 2f);
		CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
		
		float startTime = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup - startTime < 0.4f)
		{
			yield return null;
		}
		
		CritterEscape.DisplayMenu("PauseMenu");
	}
	
	public void HandleIntroAnimations()
	{
		// The first call stamps the start time. About 0.1 s later the flag is set once.
		if(startTime==0)
		{
			startTime = Time.realtimeSinceStartup;
		}
		
		float timeElapsed = Time.realtimeSinceStartup - startTime;
		
		if (timeElapsed > 0.1f && introAnimationStarted==false)
		{
			introAnimationStarted = true;
		}
	}
	
	/// <summary>
	/// Stores the id for AlertButtonClicked. The 200 in the prompt matches the amount PurchaseItem
	/// checks and charges.
	/// </summary>
	void ConfirmPurchaseItem(int id) {
		ConfirmationId = id;
		CritterEscape.ShowAlert("Purchase", "Buy the " + GetNameForHatId(id) + " hat for 200 crystals?", new List<string> { "Yes", "No" });
	}
	
	/// <summary>
	/// Dims the screen and plays a thump and sound, then waits 0.4 real seconds. With at least 200
	/// crystals, it records the spend, persists ownership under the same "HAT"+id key Setup reads,
	/// equips the hat and goes to PauseMenu. Otherwise it shows the out-of-crystals dialogue.
	/// Either way the pending id is cleared.
	/// </summary>
	IEnumerator PurchaseItem(int id)
	{
		isTapped = true;
		LoadingBG.Alpha = 0.85f;
		SelrolinGUIInterpolation.InterpolateGUI(Containers[id], SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(Containers[id].Scale, 0, 0), new Vector3(Containers[id].Scale, 0, 0), 2f);
		CritterEscape.PlaySound(CritterEscape.sPurchase, Vector3.zero);
		
		float startTime = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup - startTime < 0.4f)
		{
			yield return null;
		}
		if(CritterEscape.PlayerCrystals >= 200) {
			// The spend is added to PlayerCrystalsSpent and the counter is rebuilt right after,
			// before its pop animation.
			CritterEscape.PlayerCrystalsSpent += 200;
			UpdateCurrencyCounter();
			StartCoroutine("AnimateCurrencyCounter");
			CritterEscape.TrackEvent("Purchased Hat: "+GetNameForHatId(id));
			Debug.Log("Purchasing Hat["+id+"]: "+GetNameForHatId(id));
			PreviewLabs.PlayerPrefs.SetInt("HAT"+id.ToString(), 1);
			CritterEscape.Player.ActivateHat(GetNameForHatId(id));
			CritterEscape.PlaySound(CritterEscape.sPurchase, Vector3.zero);
			isTapped = false;
			LoadingBG.Alpha = 0;
			CritterEscape.DisplayMenu("PauseMenu");
		} else {
			isTapped = false;
			DisplayPurchaseDialogue();
		}
		ConfirmationId = -1;
	}
		
	/// <summary>
	/// Same flow as PurchaseItem with a 1000-crystal cost. On success it marks ids 1 through 14 as
	/// owned, then switches to NONE and back to CustomizationMenu so the cards can be rebuilt with
	/// their new lock state.
	/// </summary>
	IEnumerator PurchaseAllItems(int id)
	{
		isTapped = true;
		LoadingBG.Alpha = 0.85f;
		SelrolinGUIInterpolation.InterpolateGUI(Containers[id], SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(Containers[id].Scale, 0, 0), new Vector3(Containers[id].Scale, 0, 0), 2f);
		CritterEscape.PlaySound(CritterEscape.sPurchase, Vector3.zero);
		
		float startTime = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup - startTime < 0.4f)
		{
			yield return null;
		}
		if(CritterEscape.PlayerCrystals >= 1000) {
			CritterEscape.PlayerCrystalsSpent += 1000;
			UpdateCurrencyCounter();
			StartCoroutine("AnimateCurrencyCounter");
			Debug.Log("Purchasing All Hats");
			for(int i = 1; i <= 14; i++) {
				PreviewLabs.PlayerPrefs.SetInt("HAT"+i.ToString(), 1);
			}		
			CritterEscape.PlaySound(CritterEscape.sPurchase, Vector3.zero);
			isTapped = false;
			LoadingBG.Alpha = 0;
			CritterEscape.DisplayMenu("NONE");
			CritterEscape.DisplayMenu("CustomizationMenu");
		} else {
			isTapped = false;
			DisplayPurchaseDialogue();
		}
	}
	
	/// <summary>
	/// Shorthand for the out-of-crystals text, used after a failed purchase.
	/// </summary>
	public void DisplayPurchaseDialogue() {	DisplayPurchaseDialogue(false); }

	/// <summary>
	/// Shows the dialogue. isContainer picks the need-more-crystals text for a tap on the currency
	/// counter; otherwise the out-of-crystals text is used. It first hides everything so repeated
	/// calls restart the fades from zero.
	/// </summary>
	public void DisplayPurchaseDialogue(bool isContainer)
	{
		DisablePurchaseDialogue();

		float screenX = Screen.width;
		float screenY = Screen.height;
		float hM = screenX * 0.5f; // horizontal middle
		float vM = screenY * 0.5f; // vertical middle
		float hMod = GUIAtlas.AspectMod.x; // modifier for screen scaling
		float vMod = GUIAtlas.AspectMod.y; // modifier for screen scaling

		LoadingBG.Alpha = 0.85f;
		ActiveDialogue = true;
		PP_BuyButton.Alpha = 1f;

		if(isContainer) {
			PurchaseDialogue.TexturePosition = new Rect(GUIAtlas.HUDAtlas_TEXT_NeedMoreCrystals);
		} else {
			PurchaseDialogue.TexturePosition = new Rect(GUIAtlas.HUDAtlas_TEXT_YouAreOutOfCrystals);
		}
		PurchaseDialogue.ScreenPosition = new Rect(hM-PurchaseDialogue.TexturePosition.width*0.5f*hMod, vM-(PurchaseDialogue.TexturePosition.height*0.5f - 20f)*vMod, PurchaseDialogue.TexturePosition.width*hMod, PurchaseDialogue.TexturePosition.height*vMod);
		PP_TCB.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_OutofMoneyCritter);
		PP_BuyButton.TexturePosition = new Rect(GUIAtlas.HUDAtlas_TEXT_BuyMoreNowButton);
		
		// The critter image sits 132 reference units above the centre and the buy button 140 below
		// it.
		PP_TCB.ScreenPosition = new Rect(hM-PP_TCB.TexturePosition.width*.5f*hMod, vM-(PP_TCB.TexturePosition.height*.5f+132f)*vMod, PP_TCB.TexturePosition.width*hMod, PP_TCB.TexturePosition.height*vMod);
		PP_BuyButton.ScreenPosition = new Rect(hM-PP_BuyButton.TexturePosition.width*.5f*hMod, vM-(PP_BuyButton.TexturePosition.height*.5f-140f)*vMod, PP_BuyButton.TexturePosition.width*hMod, PP_BuyButton.TexturePosition.height*vMod);
		
		SelrolinGUIInterpolation.InterpolateGUI(PurchaseDialogue, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0,0,0), new Vector3(1,0,0), 0.3f);
		SelrolinGUIInterpolation.InterpolateGUI(PP_TCB, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0,0,0), new Vector3(1,0,0), 0.2f);
		// The buy button grows from scale 0 to 1 with an elastic curve over 1.2 s. Only its
		// ScreenPosition, set above, is used for hit tests.
		SelrolinGUIInterpolation.InterpolateGUI(PP_BuyButton, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, new Vector3(0,0,0), new Vector3(1,0,0), 1.2f);
		PurchasePanel.AnimateAlpha(1f, 0.2f, SelrolinGUIInterpolation.InterpolationTypes.EASEIN);
	}
	
	/// <summary>
	/// Hides every dialogue piece, removes the dim layer and reopens the cards to taps and drags.
	/// </summary>
	public void DisablePurchaseDialogue() {
		LoadingBG.Alpha = 0;
		ActiveDialogue = false;
		PP_TCB.Alpha = 0;
		PP_BuyButton.Scale = 0;		PP_BuyButton.Alpha = 0;
		PP_CancelButton.Scale = 0; PP_CancelButton.Alpha = 0;
		PurchasePanel.SetAlpha(0);
		PurchaseDialogue.Alpha = 0;
	}

	/// <summary>
	/// Ids 13, 14 and 15 are labelled "C 0". Every other id, including 998 and 999, is labelled "C
	/// 200".
	/// </summary>
	public static string GetPriceForListing(int id)
	{
		if(id==13 || id==14 || id==15) {
			return "C 0";
		} else { 
			return "C 200";
		}
	}
	
	/// <summary>
	/// These names are compared with CritterEscape.ActiveHat and passed to ActivateHat. Setup also
	/// matches "Pirate" and "Goggles" to pick the atlas. Id 998 falls to "Unknown".
	/// </summary>
	public static string GetNameForHatId(int id)
	{
		switch (id)
		{
		case 1:
			return "Clown";
		case 2:
			return "Cowboy";
		case 3:
			return "Fire";
		case 4:
			return "Fruit";
		case 5:
			return "Hazmat";
		case 6:
			return "Headphones";
		case 7:
			return "Kilowatt";
		case 8:
			return "Nerd";
		case 9:
			return "Ninja";
		case 10:
			return "Tophat";
		case 11:
			return "Viking";
		case 12:
			return "Winged";
		case 13:
			return "Ninjette";
		case 14:
			return "Brutus";
		case 15:
			return "Santa";		
		case 16:
			return "Pirate";
		case 17:
			return "Goggles";
		case 999:
			return "All Hats";
		default:
			return "Unknown";
		}
	}
	
	/// <summary>
	/// Ids 998 and 999 and owned hats get the purchased frame. Any other id gets the locked frame.
	/// </summary>
	public static Rect GetContainerRectForCustomization(int id)
	{
		if(id==999 || id==998)
		{
			return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_ItemPurchased);
		}
		if(PreviewLabs.PlayerPrefs.GetInt("HAT"+id.ToString())==1)
		{
			return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_ItemPurchased);
		}

		return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_ItemLocked);
	}
	
	/// <summary>
	/// Ids 16 and 17 return HUD-atlas rects, which Setup pairs with the HUD material. Unlisted ids,
	/// like 998, get the helmet art.
	/// </summary>
	public static Rect GetLogoRectForCustomization(int id)
	{
		switch (id)
		{
			case 1:
				return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_JesterIllusCut);
			case 2:
				return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_CowboyIllusCut);
			case 3:
				return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_FiremanIllusCut);
			case 4:
				return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_FruitBasketIllusCut);
			case 5:
				return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_HazmatIllusCut);
			case 6:
				return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_McCritterIllusCut);
			case 7:
				return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_KilowattIllusCut);
			case 8:
				return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_ScientistIllusCut);
			case 9:
				return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_NinjaIllusCut);
			case 10:
				return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_TopHatIllusCut);
			case 11:
				return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_VikingHelmetIllusCut);
			case 12:
				return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_HermesIllusCut);
			case 13:
				return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_NinjetteIllusCut);
			case 14:
				return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_BrutusIllusCut);
			case 15:
				return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_SantaIllusCut);
			case 16:
				return new Rect(GUIAtlas.HUDAtlas_GRAPHIC_PirateIllusCut);
			case 17:
				return new Rect(GUIAtlas.HUDAtlas_GRAPHIC_GogglesIllusCut);
			case 998:
				return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_HelmetIllusCut);
			case 999:
				return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_BuyAllIllusCut);
			default:
				return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_HelmetIllusCut);
		}
	}
	
	/// <summary>
	/// Each hat maps to one of two icons. Ids 998 and 999 fall to an empty rect, so their cards
	/// show no icon.
	/// </summary>
	public static Rect GetTypeRectForCustomization(int id)
	{
		switch (id)
		{
			case 1:
				return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_MusicIcon);
			case 2:
				return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_MusicIcon);
			case 3:
				return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_ShieldIcon);
			case 4:
				return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_MusicIcon);
			case 5:
				return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_ShieldIcon);
			case 6:
				return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_MusicIcon);
			case 7:
				return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_ShieldIcon);
			case 8:
				return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_ShieldIcon);
			case 9:
				return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_ShieldIcon);
			case 10:
				return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_MusicIcon);
			case 11:
				return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_MusicIcon);
			case 12:
				return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_ShieldIcon);
			case 13:
				return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_MusicIcon);
			case 14:
				return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_MusicIcon);
			case 15:
				return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_MusicIcon);
			case 16:
				return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_MusicIcon);
			case 17:
				return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_ShieldIcon);
			default:
				return new Rect(0,0,0,0);
		}
	}
	
	/// <summary>
	/// Ids 16 and 17 use HUD-atlas text. Unknown ids get an empty rect.
	/// </summary>
	public static Rect GetTitleRectForCustomization(int id)
	{
		switch (id)
		{
			case 1:
				return new Rect(GUIAtlas.CustomizationAtlas_TEXT_Jester);
			case 2:
				return new Rect(GUIAtlas.CustomizationAtlas_TEXT_Cowboy);
			case 3:
				return new Rect(GUIAtlas.CustomizationAtlas_TEXT_Fireman);
			case 4:
				return new Rect(GUIAtlas.CustomizationAtlas_TEXT_FruitBasket);
			case 5:
				return new Rect(GUIAtlas.CustomizationAtlas_TEXT_Hazmat);
			case 6:
				return new Rect(GUIAtlas.CustomizationAtlas_TEXT_McCritter);
			case 7:
				return new Rect(GUIAtlas.CustomizationAtlas_TEXT_Kilowatt);
			case 8:
				return new Rect(GUIAtlas.CustomizationAtlas_TEXT_Scientist);
			case 9:
				return new Rect(GUIAtlas.CustomizationAtlas_TEXT_Ninja);
			case 10:
				return new Rect(GUIAtlas.CustomizationAtlas_TEXT_TopHat);
			case 11:
				return new Rect(GUIAtlas.CustomizationAtlas_TEXT_Viking);
			case 12:
				return new Rect(GUIAtlas.CustomizationAtlas_TEXT_Hermes);
			case 13:
				return new Rect(GUIAtlas.CustomizationAtlas_TEXT_Ninjette);
			case 14:
				return new Rect(GUIAtlas.CustomizationAtlas_TEXT_Brutus);
			case 15:
				return new Rect(GUIAtlas.CustomizationAtlas_TEXT_Santa);
			case 16:
				return new Rect(GUIAtlas.HUDAtlas_TEXT_Pirate);
			case 17:
				return new Rect(GUIAtlas.HUDAtlas_TEXT_Goggles);
			case 998:
				return new Rect(GUIAtlas.CustomizationAtlas_TEXT_Helmet);
			case 999:
				return new Rect(GUIAtlas.CustomizationAtlas_TEXT_BuyAll);
			default:
				return new Rect(0,0,0,0);
		}
	}
	
	/// <summary>
	/// Ids 16 and 17 use HUD-atlas text. Unknown ids get an empty rect, which draws nothing.
	/// </summary>
	public static Rect GetDescriptionRectForCustomization(int id)
	{
		switch (id)
		{
			case 1:
				return new Rect(GUIAtlas.CustomizationAtlas_TEXT_ClassClown);
			case 2:
				return new Rect(GUIAtlas.CustomizationAtlas_TEXT_CountryWestern);
			case 3:
				return new Rect(GUIAtlas.CustomizationAtlas_TEXT_ProtectAgainstFire);
			case 4:
				return new Rect(GUIAtlas.CustomizationAtlas_TEXT_HaveTropicalTime);
			case 5:
				return new Rect(GUIAtlas.CustomizationAtlas_TEXT_ProtectAgainstOoze);
			case 6:
				return new Rect(GUIAtlas.CustomizationAtlas_TEXT_GrooveBeat);
			case 7:
				return new Rect(GUIAtlas.CustomizationAtlas_TEXT_ProtectAgainstLasers);
			case 8:
				return new Rect(GUIAtlas.CustomizationAtlas_TEXT_MakeFriendsScientists);
			case 9:
				return new Rect(GUIAtlas.CustomizationAtlas_TEXT_BeStealthy);
			case 10:
				return new Rect(GUIAtlas.CustomizationAtlas_TEXT_ShowcaseClassicStyle);
			case 11:
				return new Rect(GUIAtlas.CustomizationAtlas_TEXT_FeelThunder);
			case 12:
				return new Rect(GUIAtlas.CustomizationAtlas_TEXT_MoveFaster);
			case 13:
				return new Rect(GUIAtlas.CustomizationAtlas_TEXT_NinjetteDesc);
			case 14:
				return new Rect(GUIAtlas.CustomizationAtlas_TEXT_BrutusDesc);
			case 15:
				return new Rect(GUIAtlas.CustomizationAtlas_TEXT_SantaDesc);
			case 16:
				return new Rect(GUIAtlas.HUDAtlas_TEXT_PirateDesc);
			case 17:
				return new Rect(GUIAtlas.HUDAtlas_TEXT_GogglesDesc);
			case 998:
				return new Rect(GUIAtlas.CustomizationAtlas_TEXT_HelmetDesc);
			case 999:
				return new Rect(GUIAtlas.CustomizationAtlas_TEXT_BuyAllOutfits);
			default:
				return new Rect(0,0,0,0);
		}
	}
}
