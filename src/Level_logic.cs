/*
 * Runs one level from start to end. Begin finds the scene's panels by name and reads the saved
 * level for the current slot, then either starts enemy spawning or opens a scripted tutorial that
 * pauses time. Tutorial_Order advances the tutorial one step at a time through the Tutorial
 * coroutine, whose steps toggle markers, input, the UI event mask and time scale. Pickups flow
 * into CollectItem(Item), which tallies gold and ore and flashes the collect panel. Win and Fail
 * do nothing once over_flag is set, and every ending sets it, so only the first ending shows its
 * panel and credits gold and ore; Begin must run before all of these.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
public class Level_logic : MonoBehaviour {

	/// <summary>
	/// When true, Begin opens the tutorial instead of starting enemy spawning, and Tutorial does
	/// nothing while it is false.
	/// </summary>
	public bool isTutorial;

	public Level_Type level_type;

	public GameObject tutorialPanel;
	private TouchFliter touchFilter;

	/// <summary>
	/// Loaded from the slot's saved level in Begin; it selects the tutorial script and Map_name,
	/// and each win raises it by one.
	/// </summary>
	public int level;
	public UI_Prompt_l pl;
	
	public LineRenderer lr;

	/// <summary>
	/// Set in level 1's tutorial only when a Tutorial_Line exists; it lets Update redraw the guide
	/// line every frame.
	/// </summary>
	public bool canUpdate;

	Transform start_point;
	Transform target_point;
	RTSBarbarian barbarian;
	RTSRanger ranger;

	private UICamera camera;

	UILabel tutorialPanel_Msg;

	public GameObject Tutorial_Mark;

	// 收集的钱，钻石
	public int win_money;
	public int failure_money;

	/// <summary>
	/// Ore counts for this level, summed by CollectItem(Item) and credited to Stone when the level
	/// is won.
	/// </summary>
	public int iron_stone, silver_stone, gold_stone;

	int slotId;
	/// <summary>
	/// Set by whichever ending runs first; Win and Fail return at once while it is set.
	/// </summary>
	bool over_flag;

	/// <summary>
	/// For SaveAlly levels, Begin moves this to the Cage and turns it toward Root.
	/// </summary>
	public Transform wait_save_ally;

	public string map_name = string.Empty;

	/// <summary>
	/// An explicit map_name takes priority. When it is empty, the scene is chosen from the level in
	/// bands of ten: level 25 falls in 21 to 30 and gives Scene3, and level 10 still gives Demo1.
	/// Levels above 40 fall through to the empty map_name.
	/// </summary>
	public string Map_name{
		get { 
			if(map_name == string.Empty){
				if(level <= 10){
					return "Demo1";
				}
				else if(level > 10 && level <= 20){
					return "Scene2";
				}
				else if(level > 20 && level <= 30){
					return "Scene3";
				}
				else if(level > 30 && level <= 40){
					return "Scene4";
				}
			}
			return map_name; 
		}
	}


	public void Awake(){
		
	}

	private SlotManage sm;
	GameObject winPanel, failurePanel, mask_layer, win_particle, collect_panel;
	public Stone stone;
	/// <summary>
	/// The step that Tutorial_Order runs next. Begin sets it to 1 for tutorials, and Tutorial sets
	/// it to step+1 after each step.
	/// </summary>
	public int currentStep;
	/// <summary>
	/// Set at the end of Win, so a second Win does nothing.
	/// </summary>
	bool won;
	GameObject win_font;
	bool failed;
	AudioSource audio_source;
	public AudioClip audio_won;
	/// <summary>
	/// Icon of the ore kind the win panel shows, chosen in CollectItem(Item).
	/// </summary>
	Texture stone_icon;
	UILabel collect_label;
	UITexture collect_texture;
	
	/// <summary>
	/// Must be called before Tutorial, Win, Fail or CollectItem, because it looks up every panel
	/// they use by its exact scene name.
	/// </summary>
	public void  Begin () {


		winPanel = GameObject.Find("Panel - Win");
		failurePanel = GameObject.Find("Panel - Failure");
		mask_layer = GameObject.Find("Panel - mask");
		win_font = GameObject.Find("Sprite  - winFont");
		win_particle = GameObject.Find("shengli-particle");
		collect_panel = GameObject.Find("Collect  Gold Panel");

		stone = GetComponent<Stone>();

		collect_label= collect_panel.GetComponentInChildren<UILabel>();
		collect_texture = collect_panel.GetComponentInChildren<UITexture>();

		// When the win text's scale tween finishes, it calls PlayAudioWon on this object.
		win_font.GetComponent<TweenScale>().eventReceiver = gameObject;
		win_font.GetComponent<TweenScale>().callWhenFinished = "PlayAudioWon";

		sm = new SlotManage();
		slotId = sm.GetSlotId();
		over_flag = false;
		failed = false;
		// Reads the same slot<id>game_level key that LevelManager writes.
		level = PlayerPrefs.GetInt("slot" + slotId +"game_level");

		Debug.Log("ll slot:" + slotId);
		touchFilter = GameObject.Find("_TouchFliter").GetComponent<TouchFliter>();
		start_point =GameObject.Find("Root").transform ;

		if (level_type==Level_Type.SaveAlly) {
			Transform cage = GameObject.Find ("Cage").transform;
			wait_save_ally.position=cage.position;
			wait_save_ally.LookAt(start_point);
		}
		if (isTutorial) {
			// Tutorial_Order will run step 1 first.
			currentStep=1;
			
			// 打开Tuorial	
			tutorialPanel.transform.localPosition=Vector3.zero;

			if (pl!=null) {
				pl.Begin();
			}
			camera =GameObject.Find("Camera").GetComponent<UICamera>();
			tutorialPanel_Msg = tutorialPanel.transform.FindChild("Label - prompt").GetComponent<UILabel>();
			// The panel is reparented under Anchor-Center and then zeroed again, because setting
			// the parent keeps the world position.
			tutorialPanel.transform.parent = GameObject.Find ("Anchor-Center").transform;
			tutorialPanel.transform.localPosition=Vector3.zero;
			// Input stays off until a tutorial step turns it back on.
			touchFilter.canTouch=false;
			switch (level) {
			case 1:
				// Only Point1's marker shows at first, and all three points are rearmed.
				GameObject.Find("Tutorial_Point1").GetComponent<Tutorial_point>().child.SetActive(true);
				GameObject.Find("Tutorial_Point1").GetComponent<Tutorial_point>().Rearm();
				
				GameObject.Find("Tutorial_Point2").GetComponent<Tutorial_point>().child.SetActive(false);
				GameObject.Find("Tutorial_Point2").GetComponent<Tutorial_point>().Rearm();
				
				GameObject.Find("Tutorial_Point3").GetComponent<Tutorial_point>().child.SetActive(false);
				GameObject.Find("Tutorial_Point3").GetComponent<Tutorial_point>().Rearm();
				// 画一条线指向 出兵口
				GameObject tutorialLine = GameObject.Find("Tutorial_Line");
				// canUpdate turns on only when the line exists, and lr is then taken from it.
				if(tutorialLine != null){
					canUpdate = true;
					lr = tutorialLine.GetComponent<LineRenderer>();
				}

				lr.enabled = true;
				
				GameObject point1 = GameObject.Find("Tutorial_Point1");
				if(point1 != null){
					target_point = point1.transform;
				}

				GameObject.Find("Panel-AllyInfo").SetActive(false);
				tutorialPanel_Msg.text = Localization.Localize("Level1_1");
				// Pauses the game until step 1 hides the panel and sets the time scale back to 1.
				Time.timeScale = 0f;

				break;
			case 2:
				GameObject.Find("Panel-AllyInfo").SetActive(false);
				tutorialPanel_Msg.text = Localization.Localize("Level2_1");


				
				// Root's parent carries either a barbarian or a ranger; whichever is found gets
				// its skill timer set in steps 1 and 3.
				barbarian = GameObject.Find("Root").transform.parent.GetComponent<RTSBarbarian>();
				ranger = GameObject.Find("Root").transform.parent.GetComponent<RTSRanger>();
				// UI events now reach only layer 29, and the OK button is moved to that layer, so
				// it is the one clickable control.
				camera.eventReceiverMask = 1 << 29;
				
				tutorialPanel.transform.FindChild("Button - OK").gameObject.layer = 29;
				
				touchFilter.canTouch = false;
				Time.timeScale = 0f;

				break;
			case 3:
				tutorialPanel_Msg.text = Localization.Localize("Level3_1");
				
				Time.timeScale = 0f;
				camera.eventReceiverMask = 1 << 29;
				
				tutorialPanel.transform.FindChild("Button - OK").gameObject.layer = 29;
				Time.timeScale = 0f;
				break;
			default:
				break;
			}

			
		}
		else{
			// Outside tutorials spawning starts at once; in a tutorial, a later step starts it.
			StartCoroutine(GameObject.Find("_EnemySpawn").GetComponent<EnemySpawner>().Begin());
		}

	}

	/// <summary>
	/// While canUpdate is set in level 1, this draws the guide line from Root to the current target
	/// point; steps 2 and 3 move the target to Point2 and then Point3.
	/// </summary>
	void Update(){
		if(canUpdate){
			if(level == 1 ){
				if(lr != null){
					lr.SetPosition(0,start_point.position);
				}
				lr.SetPosition(1,target_point.position);
			}
		}
	}
	/// <summary>
	/// Runs one step of the current level's tutorial, and steps with no case only advance
	/// currentStep. A step hides the panel by moving it to x 2000, and shows it again by putting it
	/// back at the origin. Because currentStep is set after the switch, a step 999 that waits
	/// updates it only when the coroutine finishes.
	/// </summary>
	public IEnumerator Tutorial(int step){
		Debug.Log("ll level" + level +",ll currentStep:" + currentStep + ",step:" + step);
		if(isTutorial){
			if(level == 1){
				switch(step){
				case 1:
					Debug.Log("setp 1");
					// Step 1 closes the opening prompt, turns input back on and resumes play.
					tutorialPanel.transform.localPosition = new Vector3(2000f,0f,0f);
					touchFilter.canTouch = true;
					Time.timeScale = 1f;
					break;
				case 2:
					Debug.Log("setp 2");
					
					// Step 2 moves the marker and the guide line's target to Point2.
					GameObject.Find("Tutorial_Point1").GetComponent<Tutorial_point>().child.SetActive(false);
					
					GameObject.Find("Tutorial_Point2").GetComponent<Tutorial_point>().child.SetActive(true);
					
					GameObject.Find("Tutorial_Point3").GetComponent<Tutorial_point>().child.SetActive(false);
					
					target_point =GameObject.Find("Tutorial_Point2").transform;
					break;
				case 3:
					// Step 3 moves them on to Point3.
					Debug.Log("setp 3");
					GameObject.Find("Tutorial_Point3").GetComponent<Tutorial_point>().child.SetActive(true);
					GameObject.Find("Tutorial_Point2").GetComponent<Tutorial_point>().child.SetActive(false);
					target_point =GameObject.Find("Tutorial_Point3").transform;
					break;
				case 4:
					// Step 4 hides the last marker, starts enemy spawning and turns off the guide
					// line.
					Debug.Log("setp 4");
					GameObject.Find("Tutorial_Point3").GetComponent<Tutorial_point>().child.SetActive(false);
					StartCoroutine(GameObject.Find("_EnemySpawn").GetComponent<EnemySpawner>().Begin());
					lr.enabled = false;
					break;
				case 5:
					// Step 5 shows the second prompt and pauses the game; step 6 closes it and
					// resumes play.
					Debug.Log("setp 5");
					tutorialPanel_Msg.text = Localization.Localize("Level1_2");
					tutorialPanel.transform.localPosition = new Vector3(0f,0f,-1f);
					touchFilter.canTouch = false;
					Time.timeScale = 0f;
					break;
				case 6:
					Debug.Log("setp 6");
					tutorialPanel.transform.localPosition = new Vector3(2000f,0f,0f);
					touchFilter.canTouch = true;
					Time.timeScale = 1f;
					break;		
				case 999:
					// Step 999 ends the level as a win. over_flag blocks Win and Fail, and after 3
					// seconds the items left on the map are collected so the totals below include
					// them.
					Debug.Log("setp 999");					
					over_flag = true;
					yield return new WaitForSeconds(3f);
					
					touchFilter.canTouch = false;
					camera.eventReceiverMask = 1 << 29;
					GameObject go = GameObject.Find("Panel - Win");
					CollectItem();

					yield return new WaitForSeconds(1.5f);
					Transform stone_panel = winPanel.transform.FindChild("Stone - Panel");
					Transform gold_panel = winPanel.transform.FindChild("Gold - Panel");
					
					// Only one ore kind is shown, in the order gold, iron, silver; every ore
					// collected is credited.
					if(gold_stone != 0 ){
						if(stone_panel){
							stone_panel.GetComponentInChildren<UITexture>().mainTexture = stone_icon;
							stone_panel.GetComponentInChildren<UILabel>().text = gold_stone.ToString();
							stone.AddGold(gold_stone);
							stone.AddIron(iron_stone);
							stone.AddSilver(silver_stone);
						}
					}
					else if(iron_stone != 0 ){
						if(stone_panel){
							stone_panel.GetComponentInChildren<UITexture>().mainTexture = stone_icon;
							stone_panel.GetComponentInChildren<UILabel>().text = iron_stone.ToString();
							stone.AddIron(iron_stone);
							stone.AddSilver(silver_stone);
						}
					}
					else if(silver_stone != 0 ){
						if(stone_panel){
							stone_panel.GetComponentInChildren<UITexture>().mainTexture = stone_icon;
							stone_panel.GetComponentInChildren<UILabel>().text = silver_stone.ToString();
							stone.AddSilver(silver_stone);
						}
					}
					else{
						stone_panel.gameObject.SetActive(false);
					}
					
					// The gold label is set only when some gold was won.
					if(win_money != 0 ){
						if(gold_panel){
							gold_panel.GetComponentInChildren<UILabel>().text = win_money.ToString();
						}
					}
					
					
					// Brings the win panel to the centre, keeping its depth, and fades it in.
					go.transform.localPosition = new Vector3(0f,0f,go.transform.localPosition.z);
					go.GetComponent<TweenAlpha>().Play(true);
					
					yield return new WaitForSeconds(0.5f);
					
					// The win text then scales in, and its finish calls PlayAudioWon.
					win_font.transform.localPosition = new Vector3(0f,125f,-5f);
					win_font.GetComponent<TweenScale>().Play(true);
					yield return new WaitForSeconds(0.5f);
					win_particle.GetComponent<ParticleSystem>().Play();
					
					
					// The Hero button is moved to layer 29, the only layer that still receives UI
					// events.
					GameObject heroButton = GameObject.Find("Button - Hero");
					heroButton.layer = 29;
					
					// The saved level advances only after the panel is shown, and the gold credit
					// comes after that.
					level++;
					PlayerPrefs.SetInt("slot" + slotId +"game_level", level);
					
					Win_Money();
					
					break;
					
				}
			}
			else if(level == 2){
				// Level 2 alternates between closing a prompt and pausing on the next one. Steps
				// 1, 4 and 7 call Next_Order(0) while time is still paused from the step before.
				// Steps 2, 5 and 8 call Next, turn input on and resume play.
				switch(step){
				case 1:
					Debug.Log("case 1");
					tutorialPanel.transform.localPosition = new Vector3(2000f,0f,0f);
					StartCoroutine(GameObject.Find("_EnemySpawn").GetComponent<EnemySpawner>().Begin());
					pl.Next_Order(0);
					// 蛮子增加自动释放技能1开始cd
					if(barbarian){
						barbarian.f1cdPlus = Time.time;
					}
					else if(ranger){
						ranger.f1cdPlus = Time.time;
					}
					break;
				case 2:
					Debug.Log("case 2");
					pl.Next();
					Time.timeScale = 1f;
					touchFilter.canTouch = true;
					// While play runs, the event mask is back on layer 8; steps 3 and 6 narrow it
					// to layer 29 again for the prompt.
					camera.eventReceiverMask = 1 << 8;
					break;
				case 3:
					Debug.Log("case 3");
					tutorialPanel_Msg.text = Localization.Localize("Level2_2");
					tutorialPanel.transform.localPosition = new Vector3(0f,0f,0f);
					camera.eventReceiverMask = 1 << 29;
					touchFilter.canTouch = false;
					Time.timeScale = 0f;
					// 蛮子增加自动释放技能1开始cd
					if(barbarian){
						barbarian.f1cdPlus = Time.time;
					}
					else if(ranger){
						ranger.f1cdPlus = Time.time;
					}
					break;
				case 4:
					Debug.Log("case 4");
					tutorialPanel.transform.localPosition = new Vector3(2000f,0f,0f);
					pl.Next_Order(0);
					break;
				case 5:
					Debug.Log("case 5");
					pl.Next();
					Time.timeScale = 1f;
					touchFilter.canTouch = true;
					camera.eventReceiverMask = 1 << 8;
					break;
				case 6:
					Debug.Log("case 6");
					tutorialPanel_Msg.text = Localization.Localize("Level2_3");
					tutorialPanel.transform.localPosition = new Vector3(0f,0f,0f);
					camera.eventReceiverMask = 1 << 29;
					touchFilter.canTouch = false;
					Time.timeScale = 0f;
					break;
				case 7:
					Debug.Log("case 7");
					camera.eventReceiverMask = 1 << 8;
					tutorialPanel.transform.localPosition = new Vector3(2000f,0f,0f);
					pl.Next_Order(0);
					
					break;
				case 8:
					Debug.Log("case 8");
					pl.Next();
					Time.timeScale = 1f;
					touchFilter.canTouch = true;
					break;
				// Same win sequence as in level 1, except that the Barrack button, not the Hero
				// button, is moved to layer 29.
				case 999:
					over_flag = true;

					Debug.Log("case 999");
					
					yield return new WaitForSeconds(3f);
					
					touchFilter.canTouch = false;
					camera.eventReceiverMask = 1 << 29;
					GameObject go = GameObject.Find("Panel - Win");
					CollectItem();	
					yield return new WaitForSeconds(1.5f);
					Transform stone_panel = winPanel.transform.FindChild("Stone - Panel");
					Transform gold_panel = winPanel.transform.FindChild("Gold - Panel");
					
					if(gold_stone != 0 ){
						if(stone_panel){
							stone_panel.GetComponentInChildren<UITexture>().mainTexture = stone_icon;
							stone_panel.GetComponentInChildren<UILabel>().text = gold_stone.ToString();
							stone.AddGold(gold_stone);
							stone.AddIron(iron_stone);
							stone.AddSilver(silver_stone);
						}
					}
					else if(iron_stone != 0 ){
						if(stone_panel){
							stone_panel.GetComponentInChildren<UITexture>().mainTexture = stone_icon;
							stone_panel.GetComponentInChildren<UILabel>().text = iron_stone.ToString();
							stone.AddIron(iron_stone);
							stone.AddSilver(silver_stone);
						}
					}
					else if(silver_stone != 0 ){
						if(stone_panel){
							stone_panel.GetComponentInChildren<UITexture>().mainTexture = stone_icon;
							stone_panel.GetComponentInChildren<UILabel>().text = silver_stone.ToString();
							stone.AddSilver(silver_stone);
						}
					}
					else{
						stone_panel.gameObject.SetActive(false);
					}
					
					if(win_money != 0 ){
						if(gold_panel){
							gold_panel.GetComponentInChildren<UILabel>().text = win_money.ToString();
						}
					}
					
					
					go.transform.localPosition = new Vector3(0f,0f,go.transform.localPosition.z);
					go.GetComponent<TweenAlpha>().Play(true);
					
					yield return new WaitForSeconds(0.5f);
					
					win_font.transform.localPosition = new Vector3(0f,125f,-5f);
					win_font.GetComponent<TweenScale>().Play(true);
					yield return new WaitForSeconds(0.5f);
					win_particle.GetComponent<ParticleSystem>().Play();
					
					
					GameObject barrackButton = GameObject.Find("Button - Barrack");
					barrackButton.layer = 29;
					
					level++;
					PlayerPrefs.SetInt("slot" + slotId +"game_level", level);
					Win_Money();
					break;
					
				}
			}
			else if(level == 3){
				// Level 3 follows level 2's pattern for its two prompts.
				switch(step){
				case 1:
					Debug.Log("case 1");
					StartCoroutine(GameObject.Find("_EnemySpawn").GetComponent<EnemySpawner>().Begin());
					tutorialPanel.transform.localPosition = new Vector3(2000f,0f,0f);
					pl.Next_Order(0);
					touchFilter.canTouch = false;
					break;
				case 2:
					Debug.Log("case 2");
					pl.Next();
					Time.timeScale = 1f;
					touchFilter.canTouch = true;
					camera.eventReceiverMask = 1 << 8;
					break;
				case 3:
					Debug.Log("case 3");
					tutorialPanel.transform.localPosition = new Vector3(0f,0f,0f);
					camera.eventReceiverMask = 1 << 29;
					touchFilter.canTouch = false;
					tutorialPanel_Msg.text = Localization.Localize("Level3_2");
					Time.timeScale = 0f;
					break;
				case 4:
					Debug.Log("case 4");
					tutorialPanel.transform.localPosition = new Vector3(2000f,0f,0f);
					pl.Next_Order(0);
					touchFilter.canTouch = false;
					break;
				case 5:
					Debug.Log("case 5");
					pl.Next();
					Time.timeScale = 1f;
					touchFilter.canTouch = true;
					camera.eventReceiverMask = 1 << 8;
					
					break;
				case 999:
					// Step 999 does not set over_flag here, so Win, which checks it, runs the
					// ending.
					camera.eventReceiverMask = 1 << 29;
					GameObject heroButton = GameObject.Find("Button - Hero");
					heroButton.layer = 29;														
					StartCoroutine(Win());
					break;
					
				}
			}
			// E.g. after step 8, a call with step 9 matches no case and only moves currentStep to
			// 10.
			currentStep = step+1;
		}
	}

	/// <summary>
	/// Runs the step stored in currentStep, so repeated calls walk through the tutorial in order.
	/// </summary>
	public void Tutorial_Order(){
		StartCoroutine (Tutorial (currentStep));
	}

	/// <summary>
	/// Credits the whole win_money to the "gold" balance through Unibiller.
	/// </summary>
	public void Win_Money(){
		Unibiller.CreditBalance("gold", win_money);
	}

	public void Failure_Money(){
		// Credits half of win_money, rounded up: 15 gives 7.5 and credits 8, and 0 credits 0.
		Unibiller.CreditBalance("gold", Mathf.CeilToInt(win_money /2f));
	}

	/// <summary>
	/// Plays the win sequence once. The next level is saved at once and play slows; 3 seconds
	/// later, the items left are collected, and ore and gold are shown and credited. Time freezes 3
	/// seconds after the panel appears.
	/// </summary>
	public IEnumerator Win(){
		if(!over_flag){
			if(!won){
				// Progress is saved before any wait in this sequence.
				level = level + 1;
				PlayerPrefs.SetInt("slot" + slotId +"game_level", level);
				over_flag = true;
				// WaitForSeconds counts scaled time, so the 1 second below lasts 2.5 real seconds
				// at 0.4 speed.
				Time.timeScale = 0.4f;
				
				yield return new WaitForSeconds(1f);
				Time.timeScale = 1f;
				
				GameObject go = GameObject.Find("Panel - Win");
				
				
				
				
				yield return new WaitForSeconds(3f);
				
				touchFilter.canTouch = false;
				
				
				// Must run before the totals are read, because it adds the items still on the map
				// to the ore counts and win_money.
				CollectItem();
				

				Transform stone_panel = winPanel.transform.FindChild("Stone - Panel");
				Transform gold_panel = winPanel.transform.FindChild("Gold - Panel");
				
				// E.g. 2 gold ore and 3 iron ore show 2 beside the gold icon, while Stone is
				// credited both amounts.
				if(gold_stone != 0 ){
					if(stone_panel){
						stone_panel.GetComponentInChildren<UITexture>().mainTexture = stone_icon;
						stone_panel.GetComponentInChildren<UILabel>().text = gold_stone.ToString();
						stone.AddGold(gold_stone);
						stone.AddIron(iron_stone);
						stone.AddSilver(silver_stone);
					}
				}
				else if(iron_stone != 0 ){
					if(stone_panel){
						stone_panel.GetComponentInChildren<UITexture>().mainTexture = stone_icon;
						stone_panel.GetComponentInChildren<UILabel>().text = iron_stone.ToString();
						stone.AddIron(iron_stone);
						stone.AddSilver(silver_stone);
					}
				}
				else if(silver_stone != 0 ){
					if(stone_panel){
						stone_panel.GetComponentInChildren<UITexture>().mainTexture = stone_icon;
						stone_panel.GetComponentInChildren<UILabel>().text = silver_stone.ToString();
						stone.AddSilver(silver_stone);
					}
				}
				else{
					stone_panel.gameObject.SetActive(false);
				}
				
				if(win_money != 0 ){
					if(gold_panel){
						gold_panel.GetComponentInChildren<UILabel>().text = win_money.ToString();
					}
				}



				
				
				// 播放获取的奖励
				go.transform.localPosition = new Vector3(0f,0f,go.transform.localPosition.z);
				go.GetComponent<TweenAlpha>().Play(true);
				
				yield return new WaitForSeconds(0.5f);
				
				win_font.transform.localPosition = new Vector3(0f,125f,-5f);
				win_font.GetComponent<TweenScale>().Play(true);
				yield return new WaitForSeconds(0.5f);
				
				win_particle.GetComponent<ParticleSystem>().Play();
				
				// Gold is credited only after the panel and its effects have started.
				Win_Money();
				won = true;
				
				yield return new WaitForSeconds(3f);
	
				
				// Freezes the game once the win panel has been shown for 3 seconds.
				Time.timeScale =0f;
				
				
				
				
			}
		}
	}


	/// <summary>
	/// Shows the failure panel with half the collected gold and credits that half, then freezes
	/// time after 1.5 seconds. over_flag is set at once, so a later Win or a second Fail does
	/// nothing.
	/// </summary>
	public IEnumerator Fail(){
		Debug.Log("over flag:" + over_flag);
		if(!over_flag){

			if(failed){
				yield return null;
			}
			else{
				over_flag = true;

				// Brings the mask panel to the origin before the failure panel appears.
				mask_layer.transform.localPosition = new Vector3(0f,0f,0f);

				// Only x changes, so the panel keeps its height and depth.
				failurePanel.transform.localPosition = new Vector3(0f,failurePanel.transform.localPosition.y,failurePanel.transform.localPosition.z);
				// Shows the same rounded-up half that Failure_Money credits.
				failurePanel.transform.FindChild("Gold - Panel").GetComponentInChildren<UILabel>().text = Mathf.CeilToInt(win_money /2f).ToString();
				failurePanel.GetComponent<UITweener>().Play(true);
				
				Failure_Money();
				
				yield return new WaitForSeconds(1.5f);
				failed = true;
				Time.timeScale = 0f;
			}
			

			
			

		}
	}

	// This function plays audio
	public void PlayAudioWon()
	{
		// Runs when the win text's scale tween, wired up in Begin, finishes; the clip plays once
		// on Main Camera's AudioSource.
		audio_source = GameObject.Find("Main Camera").GetComponent<AudioSource>();
		
		audio_source.PlayOneShot(audio_won);
	}





	// 播放究竟拿到了什么
	private void CollectItem(){

		// Takes every ItemCollider still in the scene. Each Collect reports back to
		// CollectItem(Item) and destroys its object, so the totals include them once this loop
		// ends.
		Object[] items = FindObjectsOfType(typeof(ItemCollider));
		
		foreach (ItemCollider coll in items){
			
			// 如果是英雄碎片，什么都不做，要自己点击才行
			if(coll.item.kind != ItemsKind.hero_piece){
				coll.Collect();
			}
		}
		
	}

	/// <summary>
	/// Adds one item's value to the running totals and flashes the collect panel; gems and unlisted
	/// kinds only show the panel. ItemCollider.Collect calls this both for pickups during play and
	/// for the sweep at the end of a level.
	/// </summary>
	public void CollectItem(Item item){
		int value = item.Item_value;

		// 统计数据
		switch(item.kind){
		case ItemsKind.gold:
			Debug.Log("gold");
			// E.g. two gold items worth 10 and 5 leave win_money at 15, which Win_Money credits in
			// full or Failure_Money halves to 8.
			win_money = win_money + value;
			break;
		case ItemsKind.gem:
			Debug.Log("gem");
			break;
		case ItemsKind.gold_stone:
			Debug.Log("gold_stone");
			gold_stone = gold_stone + value;
			// The win panel shows gold, else iron, else silver ore, so the icon is of that kind.
			stone_icon = item.Icon;
			break;
		case ItemsKind.iron_stone:
			Debug.Log("iron_stone");
			iron_stone = iron_stone + value;
			// Collection order does not matter: a gold icon always replaces an iron one, and iron
			// is skipped once gold is held.
			if(gold_stone == 0)
				stone_icon = item.Icon;
			break;
		case ItemsKind.silver_stone:
			Debug.Log("silver_stone");
			silver_stone = silver_stone + value;
			if(gold_stone == 0 && iron_stone == 0)
				stone_icon = item.Icon;
			break;
		}


		// 显示收集栏
		collect_label.text = "x" + value.ToString();
		collect_texture.mainTexture = item.Icon;
		// Reset before Play restarts both tweens from their start, so every item replays the panel
		// animation.
		collect_panel.GetComponent<TweenPosition>().Reset();
		collect_panel.GetComponent<TweenAlpha>().Reset();
		collect_panel.GetComponent<TweenPosition>().Play(true);
		collect_panel.GetComponent<TweenAlpha>().Play(true);
		
	}


}
