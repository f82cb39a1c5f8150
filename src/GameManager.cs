/*
 * Runs a two-player match as a state machine over GAMESTATE: a splash and 2x2 menu, a tutorial
 * where both players confirm with A, a timed round, and a win screen that reloads the scene.
 * Update advances the current state each frame. It drives fades by evaluating animation curves
 * against one shared time counter and by toggling boolean flags that mark which fade is running.
 * OnGUI draws the matching overlay, tinted by guiAlpha. Players are held as PlayerData entries
 * built in Start from playersGO; their PlayerController components get a reference back to this
 * manager and are respawned through delayed coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {
	
	//----------VARIABLES----------//
	public List<GameObject> playersGO = new List<GameObject>();
	/// <summary>
	/// One flag per player, set when that player presses A in the tutorial; both must be true to
	/// start the round, and StartGameAfterPause clears them.
	/// </summary>
	private bool[] playerPressesA = new bool[2];
	
	/// <summary>
	/// Per-player guard so only one RespawnPlayerAfterPause coroutine runs per death; set when the
	/// coroutine starts and cleared when it respawns the player.
	/// </summary>
	private bool[] isRespawning = new bool[2];
	
	/// <summary>
	/// Menu moves to Tutorial after the start fade-out, Tutorial to Game once both players press A,
	/// Game to EndScreen when the timer runs out, and EndScreen reloads the scene instead of
	/// setting Menu.
	/// </summary>
	public enum GAMESTATE {Menu, Tutorial, Game, EndScreen};
	public GAMESTATE currentGamestate;
	
	public GameObject camera;
	
	//styling
	public GUISkin customGuiSkin;
	
	// texture
	public Texture2D tex_winScreenPlayer1;
	public Texture2D tex_winScreenPlayer2;
	public Texture2D tex_creditsScreen;
	
	public Texture2D tex_menuScreen;
	public Texture2D tex_startScreen;
	public Texture2D tex_storyScreen;
	public Texture2D tex_buttonA;
	public Texture2D tex_buttonAPressed;
	public Texture2D tex_buttonB;
	public Texture2D tex_player1;
	public Texture2D tex_player2;
	public Texture2D tex_textForButtonPress1;
	public Texture2D tex_textForButtonPress2;
	
	public Texture2D tex_credits;
	public Texture2D tex_creditsSelected;
	public Texture2D tex_exit;
	public Texture2D tex_exitSelected;
	public Texture2D tex_start;
	public Texture2D tex_startSelected;
	public Texture2D tex_story;
	public Texture2D tex_storySelected;

	public Texture2D tex_textPlayer1Wins;
	public Texture2D tex_textPlayer2Wins;

	// END texture

	// GUI texture
	public GUITexture startScreen;
	public GUITexture menuScreen;
	// END GUI texture

	public GameObject gameMusic;
	public GameObject winMusic;
	public GameObject godSpeakSound;

	// winScreen
	public GUITexture winScreen;

	/// <summary>
	/// True while StartGameAfterPause is pending, so the tutorial does not start a second coroutine
	/// on the frames before the state switches.
	/// </summary>
	private bool waitingToStart = false;
	
	/// <summary>
	/// Built in Start with one entry per playersGO object; Game and EndScreen read indices 0 and 1
	/// directly, so at least two players must be assigned.
	/// </summary>
	private List<PlayerData> players = new List<PlayerData>();
	
	/// <summary>
	/// Cleared when the tutorial hands off to Game, so Game respawns both players on its first
	/// frame.
	/// </summary>
	private bool playersSpawned = false;
	
	/// <summary>
	/// timer is reset to timePerRound on every tutorial frame and counts down during Game; reaching
	/// zero ends the round.
	/// </summary>
	private float timePerRound = 60f;
	private float timer;
	
	private GameObject gameMusicGO;
	private GameObject winMusicGO;
	private GameObject menuMusicGO;
	
	/// <summary>
	/// Each setup flag makes a state's one-time music setup run only on the first frame spent in
	/// that state.
	/// </summary>
	private bool setupMenu = false;
	private bool setupGame = false;
	private bool setupWinScreen = false;
	
	/// <summary>
	/// Each fade flag marks a transition that Update advances every frame until time passes its
	/// end, then clears; showMenu records that the splash has already been dismissed.
	/// </summary>
	private bool showMenu = false;
	private bool fadeInMenu = false;
	private bool fadeInNew = false;
	private bool fadeOutScreens = false;
	private bool fadeInGUIInGame = false;
	private bool fadeBackToMenu = false;
	private bool fadeWinScreenIn = false;
	private bool fadeInNewGame = false;
	
	/// <summary>
	/// Gates A/B presses and menu navigation; starting a fade turns it off and finishing one turns
	/// it back on, so presses mid-transition are ignored.
	/// </summary>
	private bool enableInputMenu = true;

	/// <summary>
	/// Alpha applied to OnGUI drawing through GUI.color, set from the fade curves each frame.
	/// </summary>
	private float guiAlpha;
	/// <summary>
	/// Two-key curves built in Start: the splash curves span 2 seconds and the quick ones 0.5
	/// seconds, rising from 0 to 1 or falling from 1 to 0.
	/// </summary>
	AnimationCurve splashFadeOut;
	AnimationCurve splashFadeIn;
	AnimationCurve quickFadeIn;
	AnimationCurve quickFadeOut;
	
	/// <summary>
	/// Seconds elapsed in the current fade, shared by all fades; each fade resets it to 0 when it
	/// finishes so the next one starts its curve from the beginning.
	/// </summary>
	private float time = 0f;

	/// <summary>
	/// Set only when player 1 scores strictly more, so a tie shows player 2 as the winner.
	/// </summary>
	private bool player1Won;

	[SerializeField] int scorePlayer1 = 0;
	[SerializeField] int scorePlayer2 = 0;

	/// <summary>
	/// Menu cursor over the 2x2 grid drawn by OnGUI: 0 start and 1 credits on the top row, 2 story
	/// and 3 exit on the bottom; exactly one entry is true at a time.
	/// </summary>
	private bool[] buttonSelected = new bool[] {true, false, false, false};
	
	//----------END VARIABLES----------//
	
	
	
	//----------START/UPDATE----------//
	void Start () {
		// Stretches the splash and menu textures to the full screen; the inset is offset by half
		// the screen so the rectangle is centred on the texture's position.
		startScreen.GetComponent<GUITexture>().pixelInset = new Rect(-Screen.width/2f,-Screen.height/2f,Screen.width,Screen.height);
		menuScreen.GetComponent<GUITexture>().pixelInset = new Rect(-Screen.width/2f,-Screen.height/2f,Screen.width,Screen.height);    	

		buttonSelected[0] = true;
		buttonSelected[1] = false;
		buttonSelected[2] = false;
		buttonSelected[3] = false;

		// setup fadein
		Keyframe[] keys = new Keyframe[2];
		// Keys at times 0 and 2 give a 2 second fade, matching the time > 2.0 checks in Update
		// that end each splash fade.
		keys[0] = new Keyframe(0, 0f);
		keys[1] = new Keyframe(2, 1f);
		keys[0].inTangent = 0f;
		keys[0].outTangent = 0f;
		keys[1].inTangent = 2f;
		keys[1].outTangent = 2f;
		splashFadeIn = new AnimationCurve(keys);

		// setup quick fadein
		Keyframe[] key = new Keyframe[2];
		key[0] = new Keyframe(0, 0f);
		// Same shape squeezed into 0.5 seconds; the win screen uses it for guiAlpha so the text is
		// fully shown well before the 2 second screen fade ends.
		key[1] = new Keyframe(0.5f, 1f);
		key[0].inTangent = 0f;
		key[0].outTangent = 0f;
		key[1].inTangent = 2f;
		key[1].outTangent = 2f;
		quickFadeIn = new AnimationCurve(key);

		// setup fadeout
		Keyframe[] key2 = new Keyframe[2];
		// Mirror of the fade-in: the value falls from 1 at time 0 to 0 at time 2.
		key2[0] = new Keyframe(0, 1f);
		key2[1] = new Keyframe(2, 0f);
		key2[0].inTangent = 0f;
		key2[0].outTangent = 0f;
		key2[1].inTangent = -2f;
		key2[1].outTangent = -2f;
		splashFadeOut = new AnimationCurve(key2);

		// setup quick fadeout
		Keyframe[] key3 = new Keyframe[2];
		key3[0] = new Keyframe(0, 1f);
		key3[1] = new Keyframe(0.5f, 0f);
		key3[0].inTangent = 0f;
		key3[0].outTangent = 0f;
		key3[1].inTangent = -2f;
		key3[1].outTangent = -2f;
		quickFadeOut = new AnimationCurve(key3);
		
		if(camera == null)
		{
			Debug.LogError("Put in MainCamera into this script. On gameObject: " + this.gameObject.name);
		}
		
		//Creates the two players
		for(int i = 0; i < playersGO.Count; i++)
		{
			// The index i becomes the id that UpdateScore matches against the PLAYER enum, so the
			// order of playersGO must follow that enum's values.
			PlayerData player = new PlayerData();
			
			player.id = i;
			player.playerGO = playersGO[i];
			player.score = 0;
			
			// Gives each controller a reference to this manager.
			player.playerGO.GetComponent<PlayerController>()._gameManager = this;
			
			players.Add(player);
		}
	}
	
	/// <summary>
	/// Adds score to the entry whose index equals the enum value cast to int; a value with no
	/// matching index changes nothing, and a negative score lowers the total.
	/// </summary>
	public void UpdateScore(PlayerController.PLAYER player, int score)
	{
		for (int i = 0; i < players.Count; i++) {
			if(i == (int)player){
				players[i].score += score;
			}
		}
	}
	
	void Update () {
		switch(currentGamestate)
		{
		case GAMESTATE.Menu:

			// PLAY MUSIC
			if(setupMenu == false){
				// stop all music
				if(winMusicGO != null) Destroy(winMusicGO);
				if(gameMusicGO != null) Destroy(gameMusicGO);
				// start menu music
				menuMusicGO = Instantiate( winMusic, Vector3.zero, Quaternion.identity) as GameObject;
				menuMusicGO.GetComponent<AudioSource>().volume = 0f;
				setupMenu = true;
			}

			// fade in menu
			if(fadeInMenu) {

				// STARTING GUI
				guiAlpha = splashFadeIn.Evaluate(time);

				// MUSIC
				menuMusicGO.GetComponent<AudioSource>().volume = splashFadeIn.Evaluate(time);

				// hide splash screen
				Color col1 = startScreen.GetComponent<GUITexture>().color;
				startScreen.GetComponent<GUITexture>().color = new Color(col1.r, col1.g, col1.b, splashFadeOut.Evaluate(time));

				// show menu
				Color col2 = menuScreen.GetComponent<GUITexture>().color;
				menuScreen.GetComponent<GUITexture>().color = new Color(col2.r, col2.g, col2.b, splashFadeIn.Evaluate(time));

				time += Time.deltaTime;
				if(time > 2.0){
					enableInputMenu = true;
					fadeInMenu = false;
					time = 0;
				}
			}

			// Return from the credits or story screen: the same 2 second crossfade, reusing
			// startScreen, which holds whichever of those textures was shown.
			if(fadeBackToMenu) {
				
				// STARTING GUI
				guiAlpha = splashFadeIn.Evaluate(time);

				// hide story / credits screen
				Color col1 = startScreen.GetComponent<GUITexture>().color;
				startScreen.GetComponent<GUITexture>().color = new Color(col1.r, col1.g, col1.b, splashFadeOut.Evaluate(time));
				
				// show menu
				Color col2 = menuScreen.GetComponent<GUITexture>().color;
				menuScreen.GetComponent<GUITexture>().color = new Color(col2.r, col2.g, col2.b, splashFadeIn.Evaluate(time));
				
				time += Time.deltaTime;
				if(time > 2.0){
					enableInputMenu = true;
					fadeBackToMenu = false;
					time = 0;
				}
			}

			// Opens credits or story by crossfading the menu out and startScreen in; input stays
			// enabled here, so B can start fadeBackToMenu.
			if(fadeInNew) {

				// hide menu
				guiAlpha = splashFadeOut.Evaluate(time);
				Color col1 = menuScreen.GetComponent<GUITexture>().color;
				menuScreen.GetComponent<GUITexture>().color = new Color(col1.r, col1.g, col1.b, splashFadeOut.Evaluate(time));
				
				// show story/credits screen
				Color col2 = startScreen.GetComponent<GUITexture>().color;
				startScreen.GetComponent<GUITexture>().color = new Color(col2.r, col2.g, col2.b, splashFadeIn.Evaluate(time));
				
				time += Time.deltaTime;
				if(time > 2.0){
					fadeInNew = false;
					time = 0;
				}
			}

			// Start was chosen: menu and music fade out over 2 seconds, then both screens are
			// forced fully transparent and the state moves to Tutorial with the in-game GUI fade
			// already armed.
			if(fadeOutScreens){

				guiAlpha = splashFadeOut.Evaluate(time);
				menuMusicGO.GetComponent<AudioSource>().volume = splashFadeOut.Evaluate(time);

				// hide last gui image
				Color col = menuScreen.GetComponent<GUITexture>().color;
				menuScreen.GetComponent<GUITexture>().color = new Color(col.r, col.g, col.b, splashFadeOut.Evaluate(time));

				Color col2 = startScreen.GetComponent<GUITexture>().color;
				startScreen.GetComponent<GUITexture>().color = new Color(col2.r, col2.g, col2.b, 0);

				time += Time.deltaTime;
				if(time > 2.0){
					fadeOutScreens = false;
					fadeInGUIInGame = true;

					startScreen.GetComponent<GUITexture>().color = new Color(col2.r, col2.g, col2.b, 0);
					menuScreen.GetComponent<GUITexture>().color = new Color(col2.r, col2.g, col2.b, 0);

					time = 0;
					currentGamestate = GAMESTATE.Tutorial;
				}
			}
			

			// MENU INPUT
			if(Input.GetButtonDown("A_1") || Input.GetButtonDown("A_2")){
				
				if(enableInputMenu) // gives input user only
				{
					// The first A press only dismisses the splash; since it also clears
					// enableInputMenu, the check below fails and the same press cannot pick a menu
					// button.
					if(showMenu == false){
						showMenu = true;
						fadeInMenu = true;
						enableInputMenu = false;

						// The spawned sound object is destroyed 2.8 seconds later.
						Destroy(Instantiate( godSpeakSound, Vector3.zero, Quaternion.identity), 2.8f);
					}

					if(enableInputMenu) {
						// select your button
						if(buttonSelected[0]) {
							// start game
							setupGame = false;
							fadeOutScreens = true;
							enableInputMenu = false;
						} else if(buttonSelected[1]) {
							// show credits
							startScreen.GetComponent<GUITexture>().texture = tex_creditsScreen;
							fadeInNew = true;
						} else if(buttonSelected[2]) {
							// show story
							startScreen.GetComponent<GUITexture>().texture = tex_storyScreen;
							fadeInNew = true;
						} else if(buttonSelected[3]) {
							// quit the game, unity doesnt support this on PC apperently :/ 
						}
					}
				}
			}
			
			
			// MENU INPUT BACK BUTTON (B)
			if(Input.GetButtonDown("B_1") || Input.GetButtonDown("B_2")){
				if(enableInputMenu) // gives input user only
				{
					fadeBackToMenu = true;
				}
			}

			// MENU BUTTON NAVIGATION
			// SIDE TO SIDE NAVIGATION
			if(enableInputMenu)
			{
				// Any D-pad or stick axis on either pad beyond ±0.4 counts as a move. Right moves
				// 0 to 1 or 2 to 3, left reverses it, and at the grid's edge the selection stays
				// put, so holding the stick has no repeated effect.
				if(Input.GetAxis("DPad_XAxis_1") > 0.4f || Input.GetAxis("R_XAxis_1") > 0.4f || Input.GetAxis("L_XAxis_1") > 0.4f || Input.GetAxis("DPad_XAxis_2") > 0.4f || Input.GetAxis("R_XAxis_2") > 0.4f || Input.GetAxis("L_XAxis_2") > 0.4f) {
					if(buttonSelected[0]) {
						buttonSelected[0] = false;
						buttonSelected[1] = true;
					}
					
					if (buttonSelected[2]){
						buttonSelected[2] = false;
						buttonSelected[3] = true;
					}

				} 
				if(Input.GetAxis("DPad_XAxis_1") < -0.4f || Input.GetAxis("R_XAxis_1") < -0.4f || Input.GetAxis("L_XAxis_1") < -0.4f || Input.GetAxis("DPad_XAxis_2") < -0.4f || Input.GetAxis("R_XAxis_2") < -0.4f || Input.GetAxis("L_XAxis_2") < -0.4f) {
					if(buttonSelected[1]) {
						buttonSelected[1] = false;
						buttonSelected[0] = true;
					}
					if (buttonSelected[3]){
						buttonSelected[3] = false;
						buttonSelected[2] = true;
					}
				}
				
				// UP DOWN NAVIGATION
				if(Input.GetAxis("DPad_YAxis_1") < -0.4f || Input.GetAxis("R_YAxis_1") < -0.4f || Input.GetAxis("L_YAxis_1") < -0.4f || Input.GetAxis("DPad_YAxis_2") < -0.4f || Input.GetAxis("R_YAxis_2") < -0.4f || Input.GetAxis("L_YAxis_2") < -0.4f) {
					if(buttonSelected[2]) {
						buttonSelected[2] = false;
						buttonSelected[0] = true;
					}
					if(buttonSelected[3]) {
						buttonSelected[3] = false;
						buttonSelected[1] = true;
					}
				}
				if(Input.GetAxis("DPad_YAxis_1") > 0.4f || Input.GetAxis("R_YAxis_1") > 0.4f || Input.GetAxis("L_YAxis_1") > 0.4f || Input.GetAxis("DPad_YAxis_2") > 0.4f || Input.GetAxis("R_YAxis_2") > 0.4f || Input.GetAxis("L_YAxis_2") > 0.4f) {
					if(buttonSelected[0]) {
						buttonSelected[0] = false;
						buttonSelected[2] = true;
					}
					if(buttonSelected[1]) {
						buttonSelected[1] = false;
						buttonSelected[3] = true;
					}
				} 
			}
				break;
		case GAMESTATE.Tutorial:
			
			//START TUTORIAL MUSIC
			if(!setupGame)
			{
				Destroy(menuMusicGO);
				gameMusicGO = Instantiate( gameMusic, Vector3.zero, Quaternion.identity) as GameObject;
				gameMusicGO.GetComponent<AudioSource>().volume = 0;
				setupGame = true;
			}

			// fade in game
			if(fadeInGUIInGame) {
				
				// STARTING GUI
				guiAlpha = splashFadeIn.Evaluate(time);

				// STARTING MUSIC
				gameMusicGO.GetComponent<AudioSource>().volume = splashFadeIn.Evaluate(time) <= 1.0f? splashFadeIn.Evaluate(time) : 1f;

				time += Time.deltaTime;
				if(time > 1.0f) {
					enableInputMenu = true;
				}
				if(time > 2.0f){
					guiAlpha = 1.0f;
					fadeInGUIInGame = false;
					time = 0;
				}
			}
			

			// A press counts only once input is enabled, and each flag stays true until the round
			// starts, so players can confirm in either order.
			if(Input.GetButtonDown("A_1") && enableInputMenu){
				playerPressesA[0] = true;
			}
			
			if(Input.GetButtonDown("A_2") && enableInputMenu){
				playerPressesA[1] = true;
			}

			// Both players ready: start the 1 second pause once, guarded by waitingToStart, and
			// lock input.
			if(playerPressesA[0] == true && playerPressesA[1] == true && waitingToStart == false){
				playersSpawned = false;
				StartCoroutine("StartGameAfterPause");
				waitingToStart = true;

				enableInputMenu = false;
			}
			
			// Reset on every tutorial frame, so the round always starts from the full
			// timePerRound.
			timer = timePerRound;
			
			break;
			
		case GAMESTATE.Game:

			{ // braced: C# gives a switch section's locals the whole switch as their scope
			Color col = menuScreen.GetComponent<GUITexture>().color;
			menuScreen.GetComponent<GUITexture>().color = new Color(col.r, col.g, col.b, 0);

			Color col2 = startScreen.GetComponent<GUITexture>().color;
			startScreen.GetComponent<GUITexture>().color = new Color(col2.r, col2.g, col2.b, 0);
			}

			guiAlpha = 1.0f;

			//Respawning the two players only once in the tutorial, and then when the game is over, we can respawn eventually
			if(!playersSpawned)
			{
				players[0].playerGO.GetComponent<PlayerController>().Respawn();
				players[1].playerGO.GetComponent<PlayerController>().Respawn();
				playersSpawned = true;
			}
			
			//We wait for 2 seconds after the player has been killed before respawning it. This is for special FX
			for(int i = 0; i < players.Count; i++)
			{
				// A dead player gets one delayed respawn; isRespawning stops a new coroutine from
				// starting on every frame of the 2 second wait.
				if(players[i].playerGO.GetComponent<PlayerController>().isDead && !isRespawning[i])
				{
					StartCoroutine(RespawnPlayerAfterPause(i));
					isRespawning[i] = true;
				}
			}
			
			//The game timer, when it runs out, we swtich to the ENDSCREEN
			if(timer > 0f) 
			{
				timer -= Time.deltaTime;
			}
			else {

				// check who won and set the OBJ
				if(players[0].score>players[1].score) {
					player1Won = true;
				} else {
					player1Won = false;
				}
				
				// destroy any left over rockpiles
				players[0].playerGO.GetComponent<PlayerController>().ResetKill();
				players[1].playerGO.GetComponent<PlayerController>().ResetKill();
				// setupWinScreen is cleared so EndScreen runs its one-time setup on its first
				// frame.
				timer = 0;
				currentGamestate = GAMESTATE.EndScreen;
				setupMenu = false;
				setupWinScreen = false;
				
				// send to win screen.
				
			}
			
			break;
			
		case GAMESTATE.EndScreen:

			// One-time setup: picks the winner's texture, hides the GUI, and replaces game music
			// with a win-music instance at zero volume to be faded in.
			if(setupWinScreen  == false){
				winScreen.GetComponent<GUITexture>().texture = (player1Won)? tex_winScreenPlayer1 : tex_winScreenPlayer2;
				guiAlpha = 0;

				// trigger end screen
				fadeWinScreenIn = true;

				//MUSIC
				Destroy(gameMusicGO);
				winMusicGO = Instantiate( winMusic, Vector3.zero, Quaternion.identity) as GameObject;
				winMusicGO.GetComponent<AudioSource>().volume = 0;
				setupWinScreen = true;
			}

			if(fadeWinScreenIn) {

				// GUI alpha follows the 0.5 second quick curve while the screen and music follow
				// the 2 second curve; input returns at 2 seconds.
				guiAlpha = quickFadeIn.Evaluate(time);

				// SCREEN
				Color col1 = winScreen.GetComponent<GUITexture>().color;
				winScreen.GetComponent<GUITexture>().color = new Color(col1.r, col1.g, col1.b, splashFadeIn.Evaluate(time));

				// WIN MUSIC
				winMusicGO.GetComponent<AudioSource>().volume = splashFadeIn.Evaluate(time) <= 1.0f? splashFadeIn.Evaluate(time) : 1f;

				time += Time.deltaTime;
				if(time > 2.0f){
					guiAlpha = 1;
					fadeWinScreenIn = false;
					time = 0;
					enableInputMenu = true;
				}
			}

			//MENU INPUT
			if(Input.GetButtonDown("B_1") || Input.GetButtonDown("B_2") || ((Input.GetButtonDown("A_1") || Input.GetButtonDown("A_2")) && enableInputMenu)){
				enableInputMenu = false;
				fadeInNewGame = true;

				players[0].score = 0;
				players[1].score = 0;
			}

			// Crossfades the win screen out and startScreen in over 2 seconds, then reloads the
			// currently loaded scene through Application.LoadLevel.
			if(fadeInNewGame) {
				
				// hide win screen
				guiAlpha = quickFadeOut.Evaluate(time);
				Color col1 = startScreen.GetComponent<GUITexture>().color;
				winScreen.GetComponent<GUITexture>().color = new Color(col1.r, col1.g, col1.b, splashFadeOut.Evaluate(time));
				// show start screen
				col1 = startScreen.GetComponent<GUITexture>().color;
				startScreen.GetComponent<GUITexture>().color = new Color(col1.r, col1.g, col1.b, splashFadeIn.Evaluate(time));
				
				time += Time.deltaTime;
				if(time > 2.0){
					Application.LoadLevel(Application.loadedLevel);
				}
			}

			break;
		default:
			break;
		}
	}
	//----------END START/UPDATE----------//
	
	
	
	//----------FUNCTIONS----------//
	
	//Wait two seconds then respawn, a bit ugly
	IEnumerator RespawnPlayerAfterPause(int player)
	{
		// Waits 2 seconds, respawns the player at the given index and clears its isRespawning flag
		// so a later death can start a new wait; an index outside players changes nothing.
		yield return new WaitForSeconds(2);
		
		for(int i = 0; i < players.Count; i++)
		{
			if(i == player)
			{
				players[i].playerGO.GetComponent<PlayerController>().Respawn();
				isRespawning[i] = false;
			}
		}
	}
	
	IEnumerator StartGameAfterPause()
	{
		// Delays the switch to Game by 1 second, then clears both ready flags so a later tutorial
		// visit needs fresh presses.
		yield return new WaitForSeconds(1);
		currentGamestate = GAMESTATE.Game;
		waitingToStart = false;

		playerPressesA[0] = false;
		playerPressesA[1] = false;
	}
	
	//Gui stuff for the different gamestates
	void OnGUI() {

		// guiAlpha fades every GUI element drawn below; EndScreen changes the tint colour per
		// element but keeps this alpha.
		GUI.color = new Color(1, 1, 1, guiAlpha);
		
		GUI.skin = customGuiSkin;
	
		switch(currentGamestate)
		{
		case GAMESTATE.Menu:
			// Layout works in eighths of the screen width. On a 1920-wide screen the area starts
			// at x 240 and is 1440 wide; each row has a 120 margin, a 480-wide button, a 240 gap,
			// then the second button at 480, or 360 for exit.
			GUILayout.BeginArea(new Rect(Screen.width/8f*1f, (Screen.height/8f)*3f, Screen.width/8f*6f, (Screen.height/8f)*4f));
			{
					GUILayout.BeginVertical();
					{
						GUILayout.BeginHorizontal();
						{
							GUILayout.Space(Screen.width/8f*0.5f);
							// The cursor is shown only by swapping in the selected texture for the
							// slot buttonSelected marks.
							if(buttonSelected[0]) GUILayout.Label(tex_startSelected, GUILayout.Width(Screen.width/8f*2f)); else GUILayout.Label(tex_start, GUILayout.Width(Screen.width/8f*2f));
							GUILayout.Space(Screen.width/8f*1f);
							if(buttonSelected[1]) GUILayout.Label(tex_creditsSelected, GUILayout.Width(Screen.width/8f*2f)); else GUILayout.Label(tex_credits, GUILayout.Width(Screen.width/8f*2f));
						}
						GUILayout.EndHorizontal();
						GUILayout.BeginHorizontal();
						{
							GUILayout.Space(Screen.width/8f*0.5f);
							if(buttonSelected[2]) GUILayout.Label(tex_storySelected, GUILayout.Width(Screen.width/8f*2f)); else GUILayout.Label(tex_story, GUILayout.Width(Screen.width/8f*2f));
							GUILayout.Space(Screen.width/8f*1f);
							if(buttonSelected[3]) GUILayout.Label(tex_exitSelected, GUILayout.Width(Screen.width/8f*1.5f)); else GUILayout.Label(tex_exit, GUILayout.Width(Screen.width/8f*1.5f));
						}
						GUILayout.EndHorizontal();
					}
					GUILayout.EndVertical();
			}
			GUILayout.EndArea();
		break;
			
		case GAMESTATE.Tutorial:

			// show quickly how to play
			GUI.Box(new Rect(Screen.width/8f*1f,Screen.height/4f,Screen.width/8f*6f,Screen.height/2f), string.Empty);

			// let player know what to do
			// what the buttons mean
			GUI.Label(new Rect(Screen.width/8f*1f,Screen.height/4f,Screen.width/8f*5f,Screen.height/2f), tex_textForButtonPress1);
			GUI.Label(new Rect(Screen.width/8f*1f,Screen.height/10f,Screen.width/8f*5f,Screen.height/2f), tex_textForButtonPress2);

			GUI.Label(new Rect(Screen.width/8f*1.5f,Screen.height/2.7f,Screen.width/8f*2f,Screen.height/2),tex_player1);
			GUI.Label(new Rect(Screen.width/8f*4.5f,Screen.height/2.7f,Screen.width/8f*2f,Screen.height/2),tex_player2);

			// buttons
			GUI.Label(new Rect(Screen.width/8f*2f,Screen.height/2f,Screen.width/8f*6f,Screen.height/2), (playerPressesA[0])? tex_buttonAPressed : tex_buttonA);
			GUI.Label(new Rect(Screen.width/8f*5f,Screen.height/2f,Screen.width/8f*6f,Screen.height/2), (playerPressesA[1])? tex_buttonAPressed : tex_buttonA);
			break;
		case GAMESTATE.Game:
			GUILayout.BeginArea(new Rect(Screen.width/8f*1f,Screen.height/32f, Screen.width/8f*2f, Screen.height/16f));
			{
				GUILayout.Label("Player 1: " + players[0].score);	
			}
			GUILayout.EndArea();

			GUILayout.BeginArea(new Rect(Screen.width/8f*3f,Screen.height/32f, Screen.width/8f*2f, Screen.height/16f));
			{
				// Rounds to two decimals: 42.3456 becomes 4234.56, rounds to 4235, and shows as
				// 42.35.
				GUILayout.Label("Time left: " + (Mathf.Round(timer * 100)/100));	
			}
			GUILayout.EndArea();

			GUILayout.BeginArea(new Rect(Screen.width/8f*5.5f,Screen.height/32f, Screen.width/8f*2f, Screen.height/16f));
			{
				GUILayout.Label("Player 2: " + players[1].score);	
			}
			GUILayout.EndArea();
			break;
		case GAMESTATE.EndScreen:
			// Scores are drawn in black and the win text in white, all at guiAlpha.
			GUI.color = new Color(0, 0, 0, guiAlpha);

			GUILayout.BeginArea(new Rect(Screen.width/8f*1f,Screen.height/32f, Screen.width/8f*2f, Screen.height/16f));
			{
				GUILayout.Label("Player 1: " + players[0].score);	
			}
			GUILayout.EndArea();

			GUI.color = new Color(1, 1, 1, guiAlpha);

			// win text for when
			GUI.Label(new Rect(Screen.width/8f*1f,Screen.height/2.5f, Screen.width/8f*6f, Screen.height/3),(player1Won)? tex_textPlayer1Wins : tex_textPlayer2Wins);

			GUI.color = new Color(0, 0, 0, guiAlpha);

			GUILayout.BeginArea(new Rect(Screen.width/8f*5.5f,Screen.height/32f, Screen.width/8f*2f, Screen.height/16f));
			{
				GUILayout.Label("Player 2: " + players[1].score);	
			}
			GUILayout.EndArea();
			break;
		default:
			break;
		}
		
	}
	
	// Plays sound immediatly and destorys afterwards
	// Pass the game object with the sound clip
	
	// CALL:
	// PlaySoundClipPlayOnce( soundGameObject );
	
	void PlaySoundClipPlayOnce (GameObject go)
	{
		// Spawns a copy of the given prefab at the origin and destroys it 0.1 seconds later, which
		// cuts off any sound on it at that point.
		Destroy( Instantiate( go, Vector3.zero, Quaternion.identity), 0.1f);
	}
	
	// Delays the "playOnce"
	// Pass the seconds, as well as the game object with the sound clip.
	
	// CALL:
	// PlaySoundClipOverTime( 2, soundGameObject );
	
	void PlaySoundClipOverTime (float seconds, GameObject go)
	{
		// Same as above with a caller-chosen lifetime in seconds; the prefab's own components
		// decide whether and when it plays.
		Destroy( Instantiate( go, Vector3.zero, Quaternion.identity), seconds);
	}
	
	//----------END FUNCTIONS----------//
}
