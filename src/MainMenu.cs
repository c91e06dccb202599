/*
 * Drives the main menu through IMGUI. Awake starts reading an optional language file, and
 * LateUpdate waits for the splash screen to report that it has run before enabling input. OnGUI
 * draws only while displayMenu is set by displayMainMenu, and it blends the layers with alpha
 * values computed from fade start times, each held at -1 while idle. Play, gallery and help switch
 * the music and start a timed fade; when a fade ends, the menu hides itself and hands over to
 * WorldLevelPicker or PicturesSlider on the same object. A language overlay and sound and
 * fullscreen toggles sit on top, and eraseSave deletes stored progress keys.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Expects EngineGUI, WorldLevelPicker, PicturesSlider and OptionsRollingPanel on the same
/// GameObject, and scene objects named LocalizationManager and AudioSfxSource, because Start and
/// OnGUI fetch them by type or by name.
/// </summary>
public class MainMenu : MonoBehaviour {
	public GUISkin skin;
	public GUISkin alternateSkin; //if necessary, we can use this skin if we want the background graphics not to be affected by the new graphical interface
	public Texture2D splashScreenTexture; //background texture
	public Texture2D panelTexture; //panel texture displaying buttons
	public Texture2D additionnalTexture; //additional texture for polishing visual quality
	public Texture2D frameTexture; //texture representing the lines that we always see in the edge of the game.
	public string helpText = "Aide"; //help text, to display on the help popup
	public string creditsText = "Credits"; //credits text
	/// <summary>
	/// Help and Gallery draw nothing themselves: OnGUI uses them to start the gallery fade, and it
	/// reads the value again when that fade ends to tell PicturesSlider which mode to open.
	/// </summary>
	private PopUp displayPopUp = PopUp.None; //which popup should we show
	private bool displayMenu = false; //should the game display the menu? To know if the player is in the menu-mode or in-game mode
	private Vector2 scrollPos = Vector2.zero; //scroll position of the credits or options popup
	/// <summary>
	/// Set by Play when the tutorial is done, or by displayMainMenu when returning from the
	/// tutorial. While it runs, the background stays opaque and foregroundAlpha is interpolated
	/// from 1 to 0.
	/// </summary>
	private float startMenuFade = -1; //start time of the fade between the menu and the actual game, -1 when inactive
	/// <summary>
	/// Seconds, shared by the menu fade-in from fadeStart and the fade out to the level picker; the
	/// foreground fade-in uses twice this value.
	/// </summary>
	private float menuFadeDuration = 1;
	private Rect menuScreenRect; //screen area of the menu
	private float fadeStart; //start time of the fade-in of the menu
	/// <summary>
	/// When false, as set by useBackgroundFade, the background is drawn at full alpha at once while
	/// the logo and buttons still fade in.
	/// </summary>
	private bool backgroundFade=true; //activates/deactivates the background fade-in of the menu
	public Texture2D helpTexture; //texture of the menu's help panel
	public Texture2D blackPixelTexture; //a black pixel exported and resized with the texture importer
	public Texture2D blackPixelTextureTransparent; //a transparent black pixel exported and resized with the texture importer
	public Texture2D logo; //game logo
	public WorldsCalcomania worldsPrefab; //the WorldsCalcomania prefab, where all worlds are stored and managed
	private LocalizationManager localizationManager; //our localization manager
	private AudioSource audioSource; //used to mute
	private AudioSource audioSfxSource; //used to mute
	public AudioClip clicSound; //the sound when clicking on the main menu
	public AudioClip music; //the menu's music
	public AudioClip musicAmbiance; //the ingame music
	public AudioClip hoverClip; //the sound when hovering on the main menu's buttons
	/// <summary>
	/// One timer serves both Help and Gallery, and it is started at most once per visit by their
	/// popup cases.
	/// </summary>
	private float displayGalleryTimer = -1; //start time of the fade to the gallery or help, -1 when inactive
	private float displayGalleryFadeDuration = 1f; //one second
	/// <summary>
	/// Computed once in Start from the screen size at that moment.
	/// </summary>
	private Rect flagsArea; //screen area of the language flags
	public Texture2D solraroLogo; //school logo in the menu
	private SplashScreenManager splashScreenManager; //Used to test if the splash screen has run and then to display the main menu
	/// <summary>
	/// Set at the end of loadExternLanguage whether or not the file could be read.
	/// </summary>
	public bool externLoadDone = false; //is the external language load done
	private bool splashOver = false; //is the splash screen over

	/// <summary>
	/// Set by LateUpdate once the splash has run and by displayMainMenu(true), and cleared by
	/// displayMainMenu(false). It gates the raw mouse-up path of the four menu buttons and the
	/// sound, fullscreen and language buttons.
	/// </summary>
	bool startMenu = false; //menu input is only taken into account once this is true
	public GUISkin testSkin;

	//used to play the hover sound only once per button hover
	bool hoverPlayRect = false;
	bool hoverGalleryRect = false;
	bool hoverHelpRect = false;
	bool hoverExitRect = false;
	
	/// <summary>
	/// A non-empty identifier hides the language button and overlay, and it makes getLanguage
	/// ignore its argument.
	/// </summary>
	public LanguageInformation singleLanguage; //language forced by the external language file
	/// <summary>
	/// Set to 0 and 1 when the overlay opens and to 1 and 0 when a flag or back is pressed, so the
	/// same fade code runs in both directions.
	/// </summary>
	private float oldValue = 0; //start alpha of the language screen fade
	private float newValue = 1; //end alpha of the language screen fade
	/// <summary>
	/// Stays true through the closing fade and is cleared in displayLanguagesGUI only when that
	/// fade ends with no popup open.
	/// </summary>
	bool displayLanguagesChooseScreen = false; //used to display the language buttons instead of our logo
	private float displayLanguages = -1; //start time of the language screen fade, -1 when inactive
	private float displayLanguagesFadeDuration = 0.8f; //used to determine how long will be fading the screen
	public LanguageInformation[] languages; //available languages
	
	/// <summary>
	/// The splash manager is looked up here so LateUpdate can poll it; the language file read runs
	/// as a coroutine and finishes on a later frame.
	/// </summary>
	public virtual void  Awake (){
		displayMenu=false;
		
		splashScreenManager = (SplashScreenManager)FindObjectOfType(typeof(SplashScreenManager));
		
		StartCoroutine(loadExternLanguage());
	}
	
	/// <summary>
	/// Latches once: after splashDisplayed turns true, splashOver stops this from setting startMenu
	/// again; later, displayMainMenu(true) sets it each time the menu is shown again.
	/// </summary>
	public virtual void  LateUpdate (){
		if(splashScreenManager != null) {
			if(splashScreenManager.splashDisplayed==true && splashOver==false){
				splashOver=true; startMenu = true;
			}
		}
	}
	
	public virtual IEnumerator  loadExternLanguage (){//load our external language
		string url=Application.dataPath+"/Conf/language.txt";
		WWW lang = new WWW("file://"+url);
		yield return lang;
		
		if(lang.error==null && lang.text!=null && lang.text!=""){
			singleLanguage.identifier = lang.text;
			switch(lang.text){
			case "english":
				singleLanguage.id = 0;
				break;
			case "french":
				singleLanguage.id = 1;
				break;
			case "german":
				singleLanguage.id = 2;
				break;
			case "spanish":
				singleLanguage.id = 3;
				break;
			case "italian":
				singleLanguage.id = 4;
				break;
			}
		}
		
		externLoadDone = true;
	}
	
	/// <summary>
	/// Menu music starts only when the effects source is not muted, and otherwise the music source
	/// is muted too, so both sources begin in the same mute state.
	/// </summary>
	public virtual void  Start (){
		menuScreenRect = new Rect(0,0,Screen.width,Screen.height);
		localizationManager = (LocalizationManager)GameObject.Find("LocalizationManager").GetComponent(typeof(LocalizationManager));
		audioSfxSource = GameObject.Find("AudioSfxSource").GetComponent(typeof(AudioSource)) as AudioSource;
		audioSource = ((EngineGUI)GetComponent(typeof(EngineGUI))).audioSource;
		
		audioSource.clip = music;
		if(audioSfxSource.mute) audioSource.mute = true;
		else audioSource.Play();
		
		// Flags are 9% of the screen width each, with a 1.5% gap between them. With 3 languages on
		// a 1000x600 screen, the area starts at x = 500 - 135 = 365 and y = 300 - 90 = 210, and it
		// is 270 + 45 = 315 wide and 180 high.
		flagsArea = new Rect(Screen.width/2 - (Screen.width*0.09f * languages.Length) / 2, Screen.height/2 - (Screen.height * 0.3f)/2, (Screen.width*0.09f * languages.Length + Screen.width*0.015f * languages.Length), Screen.height * 0.3f);
	}
	
	/// <summary>
	/// Runs once per IMGUI event, so several times a frame. Every alpha is recomputed from
	/// Time.time on each call, so fades depend only on their start times. On Android, Escape quits
	/// before anything is drawn.
	/// </summary>
	public virtual void  OnGUI (){
		if(Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape)) Application.Quit();
		
		else if(displayMenu){
			GUI.skin=skin;

			// rowGap stays 0, so the button rows below are spaced by exactly buttonHeight.
			// viewMarginX and viewMarginY give 10% margins for the Credits and Options scroll
			// views, which add viewExtra to their size, and contentScreens makes their content
			// three screens tall.
			float rowGap=0;
			float viewMarginX=0.1f;
			float viewMarginY=0.1f;
			float viewHeight=1 - 2*viewMarginY;
			int contentScreens=3;
			float viewWidth=1 - 2*viewMarginX; //size 80% of the screen
			float viewExtra=0.03f;
			float backgroundAlpha = 1.0f;
			// backgroundAlpha becomes the alpha of the background and frame, and foregroundAlpha
			// the alpha of the logo, side texture, buttons and popups.
			float foregroundAlpha = 1.0f;
			
			// The panel is 75% of the screen height and 1.5613 times as wide as it is tall. It
			// sits against the right edge and starts at 40% of the screen height, so its lower
			// part extends past the bottom. On a 1000x600 screen it is 450 high and about 702.6
			// wide, at x ≈ 297.4, y = 240.
			Rect buttonCenter = new Rect(Screen.width-Screen.height*0.75f*1.5613f, Screen.height-Screen.height*0.6f, Screen.height*0.75f*1.5613f, Screen.height*0.75f);
			float logoMenuOffset = buttonCenter.height*0.17f;
			float rightButtonOffset = buttonCenter.width*0.05f;
			float buttonSizeRatio = 6.11f;
			float buttonWidth = buttonCenter.width*0.52f;
			// Buttons are 52% of the panel width, with a width-to-height ratio of 6.11; in the
			// example that is 365.3 by about 59.8, before the 0.9 width factor applied below.
			float buttonHeight = buttonWidth/buttonSizeRatio;
			
			//---------------------------
			// NEW BACKGROUND
			// --------------------------
			
			GUI.BeginGroup(menuScreenRect); //begin a group for the fade
			// Three exclusive states are handled here: a play fade in progress, a play fade just
			// finished, or the normal menu fade-in driven by fadeStart.
			if(startMenuFade!= -1 && Time.time < (startMenuFade + menuFadeDuration) ) {
				backgroundAlpha=1.0f; //so we don't see through
				foregroundAlpha = Interpolation.sqrtInterpolate(1, 0, menuFadeDuration, startMenuFade); //this math function allows us to switch from 1 to 0 progressively
			} 
			else if(startMenuFade != -1 && Time.time >= (startMenuFade + menuFadeDuration)){
				// startMenuFade is reset so this branch runs only once. The menu then hides, which
				// clears startMenu again, and WorldLevelPicker takes over. Both alphas are zeroed
				// so nothing visible is drawn for the rest of this call.
				startMenu = true;
				startMenuFade=-1;//make sure it will not start next time
				displayMainMenu(false,false);
				((WorldLevelPicker)GetComponent(typeof(WorldLevelPicker))).displayWorldLevelPicker(true);
				backgroundAlpha=0;foregroundAlpha=0;
			}
			else{
				// The background interpolates 0 to 1 with menuFadeDuration from fadeStart, and the
				// foreground with twice that duration.
				if(backgroundFade) backgroundAlpha = Interpolation.linearInterpolate(0, 1, menuFadeDuration, fadeStart);
				else backgroundAlpha = 1.0f;
				foregroundAlpha = Interpolation.linearInterpolate(0, 1, menuFadeDuration*2, fadeStart);
			}
			
			
			//--------------------------
			// GALLERY DISPLAY
			//-------------------------
			
			if(displayGalleryTimer != -1 && Time.time - displayGalleryTimer < displayGalleryFadeDuration){
				// Overrides the background alpha set above with a 1 to 0 fade; foregroundAlpha is
				// left as computed.
				backgroundAlpha = Interpolation.linearInterpolate(1, 0, displayGalleryFadeDuration, displayGalleryTimer);
			}
			else if(displayGalleryTimer != -1 && Time.time - displayGalleryTimer >= displayGalleryFadeDuration){
				//and now that our fade is finished,
				displayGalleryTimer = -1; 
				// The menu hides and PicturesSlider opens in its gallery mode only when the popup
				// is Gallery. displayPopUp keeps its value, so if the menu is shown again before
				// resetDisplayPopUp, the Help or Gallery case restarts this fade at once.
				displayMainMenu(false,false);
				((PicturesSlider)GetComponent(typeof(PicturesSlider))).display(true,displayPopUp==PopUp.Gallery);
			}
			
			//--------------------------
			// DESIGN
			//-------------------------
			
			// GUI.color is global IMGUI state and each block sets only its alpha, so draw order
			// decides each layer's alpha: background at backgroundAlpha, logo and side textures at
			// foregroundAlpha, frame at backgroundAlpha, then everything after at foregroundAlpha.
			Color c = GUI.color;
			c.a = backgroundAlpha;
			GUI.color = c;	//fade the background

			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), splashScreenTexture); //background image
			Color nc = GUI.color;
			nc.a = foregroundAlpha;
			GUI.color = nc;
			// The logo is 60% of the screen width with a 3.84 width-to-height ratio, and it is
			// hidden while the centred language flags are shown.
			if(!displayLanguagesChooseScreen) GUI.DrawTexture(new Rect(Screen.width/2 - Screen.width*0.6f/2,Screen.height*0.25f,Screen.width*0.6f,Screen.width*0.6f/3.84f), logo);
			GUI.DrawTexture(new Rect(0,0,Screen.height*0.70729f,Screen.height), additionnalTexture); //additionnal texture stacked on the background one
			
			// Drawn only when assigned, near the bottom left corner: 15% of the screen width with
			// a 2.5 width-to-height ratio, 2% of the screen height above the bottom edge.
			if(solraroLogo!=null) GUI.DrawTexture(new Rect(Screen.width*0.025f,Screen.height-Screen.width*0.15f/2.5f-Screen.height*0.02f,Screen.width*0.15f,Screen.width*0.15f/2.5f),solraroLogo);
			
			Color c2 = GUI.color;
			c2.a = backgroundAlpha;
			GUI.color = c2;
			
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), frameTexture);//this texture made of lines
			
			Color c3 = GUI.color;
			c3.a = foregroundAlpha;
			GUI.color = c3;

			// Only None draws the four buttons. Help and Gallery start the shared fade timer once,
			// ChooseLanguage starts the overlay fade once, and Credits and Options draw a
			// scrolling box with a back button.
			switch (displayPopUp){
			case PopUp.None:
				GUI.BeginGroup(buttonCenter,"");
				GUI.skin = testSkin;
				GUI.skin = skin;
				GUI.DrawTexture(new Rect(0,0,buttonCenter.width,buttonCenter.height),panelTexture); //we draw the texture in the group center
				// Coordinates here are local to the buttonCenter group. Each button is 90% of
				// buttonWidth wide, and a square icon of side buttonHeight is drawn right after
				// it, using the hover style while the pointer is inside.
				Rect playButton = new Rect(buttonCenter.width-buttonCenter.width*0.5f - rightButtonOffset,logoMenuOffset,buttonWidth*0.9f,buttonHeight);
				// Plays the hover clip on entry only. The flag stays set while the pointer remains
				// inside, so repeated OnGUI calls do not replay the sound; while effects are
				// muted, the sound is skipped and the flag is left alone.
				if(playButton.Contains(Event.current.mousePosition) && !audioSfxSource.mute && !hoverPlayRect){
					audioSfxSource.PlayOneShot(hoverClip); hoverPlayRect=true;
				}
				else if(!playButton.Contains(Event.current.mousePosition)) hoverPlayRect=false; 

				string style = "playIcon";
				bool overPlay = false;
				if(playButton.Contains(Event.current.mousePosition)){overPlay=true; style = "playIconHover";}
				// A click counts through GUI.Button or through a mouse-up inside the rect read
				// from Input, on the mouse-up event alone so that it counts once; the second path
				// applies only while startMenu is true.
				if((GUI.Button(playButton,localizationManager.GetText("MENU_PLAY"),"continueButton")) || (overPlay && Input.GetMouseButtonUp(0) && Event.current.type == EventType.MouseUp && startMenu)){
					// Marks that the player wants to play and switches to the in-game music. With
					// the tutorial done, the fade to the level picker starts; otherwise the Help
					// popup opens, which leads through the gallery fade to PicturesSlider in its
					// non-gallery mode.
					PlayerData pData = PlayerData.GetInstance();
					bool isTutoDone=pData.isTutorialDone ();
					pData.wantsToPlay=true;
					if(!audioSfxSource.mute)audioSfxSource.PlayOneShot(clicSound);
					audioSource.Stop();
					audioSource.clip = musicAmbiance;
					audioSource.Play();
					
					if(isTutoDone) startMenuFade = Time.time;
					else displayPopUp=PopUp.Help;
				}
				GUI.Box(new Rect(playButton.x+playButton.width*0.9f,playButton.y,playButton.height,playButton.height),"",style);
				
				Rect galleryButton = new Rect(buttonCenter.width-buttonCenter.width*0.5f - rightButtonOffset,logoMenuOffset+(rowGap+buttonHeight),buttonWidth*0.9f,buttonHeight); //same as the play button, one row lower
				if(galleryButton.Contains(Event.current.mousePosition) && !audioSfxSource.mute && !hoverGalleryRect){
					audioSfxSource.PlayOneShot(hoverClip); hoverGalleryRect=true;
				}
				else if(!galleryButton.Contains(Event.current.mousePosition)) hoverGalleryRect=false;
				
				style = "galleryIcon";
				bool overGallery = false;
				if(galleryButton.Contains(Event.current.mousePosition)){overGallery=true;style = "galleryIconHover";}
				if((GUI.Button(galleryButton,localizationManager.GetText("MENU_GALLERY"),"galleryButton"))||(overGallery && Input.GetMouseButtonUp(0) && Event.current.type == EventType.MouseUp && startMenu)){
					if(!audioSfxSource.mute)audioSfxSource.PlayOneShot(clicSound);
					// The fade itself starts on the next OnGUI call, when the switch reaches the
					// Gallery case.
					displayPopUp=PopUp.Gallery;
					audioSource.Stop();
					audioSource.clip = musicAmbiance;
					audioSource.Play();
				}
				GUI.Box(new Rect(galleryButton.x+galleryButton.width*0.9f,galleryButton.y,galleryButton.height,galleryButton.height),"",style);
				
				// Rows sit at 0, 1, 2 and 3 times buttonHeight below logoMenuOffset; with the
				// example sizes, help is 2 × 59.8 = 119.6 below play.
				Rect helpButton = new Rect(buttonCenter.width-buttonCenter.width*0.5f - rightButtonOffset,logoMenuOffset+(rowGap+buttonHeight)*2,buttonWidth*0.9f,buttonHeight);
				if(helpButton.Contains(Event.current.mousePosition)  && !audioSfxSource.mute && !hoverHelpRect ){
					audioSfxSource.PlayOneShot(hoverClip); hoverHelpRect=true;
				}
				else if(!helpButton.Contains(Event.current.mousePosition)) hoverHelpRect=false;
				
				style = "helpIcon";
				bool overHelp = false;
				if(helpButton.Contains(Event.current.mousePosition)){overHelp=true;style = "helpIconHover";}
				if((GUI.Button(helpButton,localizationManager.GetText("MENU_HELP"),"helpButton")) || (overHelp && Input.GetMouseButtonUp(0) && Event.current.type == EventType.MouseUp && startMenu)){
					if(!audioSfxSource.mute)audioSfxSource.PlayOneShot(clicSound);
					displayPopUp=PopUp.Help;
					audioSource.Stop();
					audioSource.clip = musicAmbiance;
					audioSource.Play();
				}
				GUI.Box(new Rect(helpButton.x+helpButton.width*0.9f,helpButton.y,helpButton.height,helpButton.height),"",style);
				
				Rect exitButton = new Rect(buttonCenter.width-buttonCenter.width*0.5f - rightButtonOffset,logoMenuOffset+(rowGap+buttonHeight)*3,buttonWidth*0.9f,buttonHeight);
				if(exitButton.Contains(Event.current.mousePosition)  && !audioSfxSource.mute && !hoverExitRect ){
					audioSfxSource.PlayOneShot(hoverClip); hoverExitRect=true;
				}
				else if(!exitButton.Contains(Event.current.mousePosition)) hoverExitRect=false;
				
				style = "exitIcon";
				bool overExit = false;
				if(exitButton.Contains(Event.current.mousePosition)){overExit=true;style = "exitIconHover";}
				// Exit quits directly, without the click sound.
				if((GUI.Button(exitButton,localizationManager.GetText("MENU_EXIT"),"quitButton")) || (overExit && Input.GetMouseButtonUp(0) && Event.current.type == EventType.MouseUp && startMenu)) Application.Quit();

				GUI.Box(new Rect(exitButton.x+exitButton.width*0.9f,exitButton.y,exitButton.height,exitButton.height),"",style);
				
				GUI.EndGroup();
				break;
			case PopUp.Help:
				if(displayMenu==true && displayGalleryTimer==-1) displayGalleryTimer = Time.time;
				break;
			case PopUp.Credits:
				// The view is 83% of the screen in each direction, starting 10% from the left and
				// top. The content is 80% wide and three screens tall, so scrolling is vertical.
				scrollPos = GUI.BeginScrollView (	new Rect(Screen.width*viewMarginX, Screen.height*viewMarginY, Screen.width*(viewWidth+viewExtra), Screen.height*(viewHeight+viewExtra)), 
					scrollPos,
					new Rect(0, 0, Screen.width*viewWidth, Screen.height*contentScreens )
				);
				GUI.Box(new Rect(0,0,Screen.width*viewWidth,Screen.height*contentScreens), creditsText);
				GUI.EndScrollView();
				// The back button uses alternateSkin, and skin is restored after it. Leaving
				// resets scrollPos, which Credits and Options share.
				GUI.skin = alternateSkin;
				if(GUI.Button(new Rect(10,10, Screen.height*0.1f,Screen.height*0.1f) ,"","backButton")){
					displayPopUp=PopUp.None;
					scrollPos = Vector2.zero;
				}
				GUI.skin = skin;
				break;
			case PopUp.Options:
				scrollPos = GUI.BeginScrollView (	new Rect(Screen.width*viewMarginX, Screen.height*viewMarginY, Screen.width*(viewWidth+viewExtra), Screen.height*(viewHeight+viewExtra)), 
					scrollPos, 
					new Rect(0, 0, Screen.width*viewWidth, Screen.height*contentScreens )
				);
				GUI.Box(new Rect(0,0,Screen.width*viewWidth,Screen.height*contentScreens), "Options");
				GUI.EndScrollView();
				GUI.skin = alternateSkin;
				if(GUI.Button(new Rect(10,10, Screen.height*0.1f,Screen.height*0.1f) ,"","backButton")){
					displayPopUp=PopUp.None;
					scrollPos = Vector2.zero;
				}
				GUI.skin = skin;
				break;
			case PopUp.Gallery:
				if(displayMenu==true && displayGalleryTimer==-1) displayGalleryTimer = Time.time;
				break;
			case PopUp.ChooseLanguage:
				// Starts the overlay fade only once per opening; displayLanguagesChooseScreen then
				// keeps displayLanguagesGUI running at the end of OnGUI.
				if(displayLanguages==-1 && !displayLanguagesChooseScreen) {displayLanguages=Time.time;displayLanguagesChooseScreen=true;}
				break;
			}
			
			// The group is closed before the toggles, which are drawn in screen coordinates with
			// the alpha left by the last block.
			GUI.EndGroup();

			string style2 = !audioSource.mute?"soundOffToggle":"soundOnToggle";
			if(GUI.Button(new Rect(Screen.width-Screen.height*0.2f, Screen.height*0.04f, Screen.height*0.15f, Screen.height*0.15f), "", style2) && startMenu){
				// Both sources flip together, so they stay in step only as long as they started in
				// step, as Start arranges.
				audioSource.mute = !audioSource.mute; audioSfxSource.mute = !audioSfxSource.mute;
			}
			string fs = !Screen.fullScreen?"fullScreenOff":"fullScreenOn";
			if(GUI.Button(new Rect(Screen.width-Screen.height*0.2f*1.8f- Screen.height*0.1f, Screen.height*0.04f + Screen.height*0.15f/2 - Screen.height*0.1f/2, Screen.height*0.1f, Screen.height*0.1f), "", fs) && startMenu) Screen.fullScreen = !Screen.fullScreen;
			
			// With no forced language, the shared chooseLanguageButton style is rewritten on every
			// call to show the current language's flags, which changes every control drawn with
			// that style.
			if(singleLanguage.identifier==""){
				skin.GetStyle("chooseLanguageButton").normal.background = localizationManager.currentLanguage.flagTexture;
				skin.GetStyle("chooseLanguageButton").hover.background = localizationManager.currentLanguage.flagTextureSelected;
			}
			if((singleLanguage.identifier=="") && GUI.Button(new Rect(Screen.width-Screen.height*0.2f - Screen.height*0.15f, Screen.height*0.04f + Screen.height*0.15f/4, Screen.height*0.15f, Screen.height*0.15f/2), "", "chooseLanguageButton") && startMenu){
				oldValue=0;
				newValue=1;
				displayPopUp=PopUp.ChooseLanguage;
			}
			// Drawn last so it covers the menu and the toggles.
			if(displayLanguagesChooseScreen && singleLanguage.identifier==""){
				displayLanguagesGUI();
			}
		}
	}
	
	/// <summary>
	/// Opens PicturesSlider from outside the menu flow: it disables EngineGUI and hides the options
	/// panel first, and it does not hide the main menu.
	/// </summary>
	public virtual void  displayHelpExtern (){
		((EngineGUI)GetComponent(typeof(EngineGUI))).enabled=false;
		((OptionsRollingPanel)GetComponent(typeof(OptionsRollingPanel))).displayPanel(false);
		((PicturesSlider)GetComponent(typeof(PicturesSlider))).display(true,displayPopUp==PopUp.Gallery);
	}
	
	/// <summary>
	/// Fades the overlay alpha from oldValue to newValue over 0.8 s. When a fade ends, the timer
	/// resets, and after a closing fade the overlay stops being drawn. While no fade runs,
	/// overlayAlpha stays 1, so an opened overlay remains fully visible.
	/// </summary>
	public virtual void  displayLanguagesGUI (){
		float overlayAlpha = 1;
		// The caller's alpha is saved here and restored at the end.
		float uiAlpha = GUI.color.a;
		
		if(displayLanguages!=-1 && Time.time - displayLanguages < displayLanguagesFadeDuration){
			overlayAlpha = Interpolation.linearInterpolate(oldValue, newValue, displayLanguagesFadeDuration, displayLanguages);
		}
		else if(displayLanguages!=-1){
			displayLanguages=-1;
			if(displayPopUp==PopUp.None) displayLanguagesChooseScreen = false;
		}
		Color c = GUI.color;
		c.a = overlayAlpha;
		GUI.color = c;
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), blackPixelTextureTransparent);	//draw the black background
		GUI.BeginGroup(flagsArea);
		
		// The shared flagButton style is rewritten before each button so every flag gets its own
		// textures, and the chosen language shows its selected texture. Flag i sits at i × 10.5%
		// of the screen width, for example x = 210 for i = 2 on a 1000-wide screen.
		for(int i=0; i<languages.Length; i++){	//draw the selected or normal flag depending on the chosen language
			Rect flagButton = new Rect(i*Screen.width*0.09f + Screen.width*0.015f *i,0,Screen.width*0.09f,Screen.width*0.09f/2);
			GUIStyle currentStyle = skin.GetStyle("flagButton");
			if(((LocalizationManager)GameObject.Find("LocalizationManager").GetComponent(typeof(LocalizationManager))).chosenLanguage == languages[i].identifier) currentStyle.normal.background = languages[i].flagTextureSelected;
			else currentStyle.normal.background = languages[i].flagTexture;
			
			currentStyle.hover.background = languages[i].flagTextureSelected;
			
			// Applies and saves the language, then starts the closing fade. The flags stay drawn
			// and clickable until that fade ends.
			if(GUI.Button(flagButton, "","flagButton")){
				((LocalizationManager)GameObject.Find("LocalizationManager").GetComponent(typeof(LocalizationManager))).setCurrentLanguage(languages[i]);
				EasySave.saveString(languages[i].identifier,"language");
				oldValue=1;
				newValue=0;
				displayLanguages = Time.time;
				displayPopUp=PopUp.None;
			}
		}
		GUI.EndGroup();
		
		if(GUI.Button(new Rect(Screen.width*0.025f,Screen.height*0.025f,Screen.height*0.1f,Screen.height*0.1f),"","backButton")){
			oldValue=1;
			newValue=0;
			displayLanguages = Time.time;
			displayPopUp=PopUp.None;
		}
		
		Color uColor = GUI.color;
		uColor.a = uiAlpha;
		GUI.color = uColor;	//restore the previous alpha
	}
	
	/// <summary>
	/// Builds one WorldProgression per world only to use its levelScores length as the level count.
	/// It then deletes each world's score and access keys and each level's score and achievement
	/// keys, named like World-0level3score. Only indexes within the prefab's current counts are
	/// visited.
	/// </summary>
	public virtual void  eraseSave (){//erase all saved progression
		if(EncryptedPlayerPrefs.HasKey("JokerCount")){EncryptedPlayerPrefs.DeleteKey("JokerCount");}
		int worldsImported=worldsPrefab.worldsAssets.Length;
		WorldProgression[] worldProgression= new WorldProgression[worldsImported];
		for(int worldIndex=0;worldIndex<worldsImported;worldIndex++) worldProgression[worldIndex]= new WorldProgression(worldsPrefab.worldsAssets[worldIndex].levels.Length);
		
		for(int worldIndex=0;worldIndex<worldProgression.Length;worldIndex++){//Erase world savings
			if (EncryptedPlayerPrefs.HasKey ("World-" + worldIndex+"score")) EncryptedPlayerPrefs.DeleteKey ("World-" + worldIndex+"score");
			if (EncryptedPlayerPrefs.HasKey ("World-" + worldIndex+"hasAccess")) EncryptedPlayerPrefs.DeleteKey ("World-" + worldIndex+"hasAccess");
			for(int levelIndex=0;levelIndex<worldProgression[worldIndex].levelScores.Length;levelIndex++){
				if(EncryptedPlayerPrefs.HasKey ("World-"+worldIndex+"level"+levelIndex+"score")) EncryptedPlayerPrefs.DeleteKey ("World-" + worldIndex+"level"+levelIndex+"score");
				if(EncryptedPlayerPrefs.HasKey ("World-" + worldIndex+"level"+levelIndex+"achievements")) EncryptedPlayerPrefs.DeleteKey ("World-" + worldIndex+"level"+levelIndex+"achievements");
			}
		}
	}
	
	public virtual void  useBackgroundFade (bool b){
		backgroundFade = b;
	}
	/// <summary>
	/// Showing the menu restarts the menu music only when another clip is loaded. It then starts
	/// either the play fade, when returning from the tutorial, which goes straight on to the level
	/// picker, or the normal fade-in. Showing sets startMenu, and hiding clears it.
	/// </summary>
	public virtual void  displayMainMenu ( bool b,   bool backFromTuto ){//do you want to display the main menu or not.
		displayMenu = b;
		menuScreenRect.y = 0;
		if(b){
			startMenu = true;
			if(audioSource.clip != music){
				audioSource.clip = music; 
				audioSource.Play();
			}
			if(backFromTuto) startMenuFade = Time.time;
			else fadeStart = Time.time;
		}else{
			startMenu = false; //so we don't accidently start the game
		}
	}
	public virtual void  resetDisplayPopUp (){displayPopUp = PopUp.None;}
	/// <summary>
	/// When a language is forced, its identifier replaces langName; the first entry in languages
	/// with a matching identifier is returned.
	/// </summary>
	public virtual LanguageInformation  getLanguage ( string langName  ){ //return the language file or null if not found
		string identifier = langName;
		if(singleLanguage.identifier != "") identifier = singleLanguage.identifier;
		
		for(int i=0; i<languages.Length; i++) if(languages[i].identifier == identifier) return languages[i];
		return null;
	}
}
