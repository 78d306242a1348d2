/*
 * Runs the driving HUD and its menus for the bus chosen by GlobalValues.activebus. Awake puts
 * panels, cameras and buttons into a starting state. Update polls that bus's BusController and
 * RCCCarControllerV2 every frame to refresh bars, texts, door knobs, warning audio and the labels
 * of the saved language. Button handlers spend or award the "GameCash" kept in PlayerPrefs, cycle
 * cameras, lights and wipers, open and close the door, and load scene 0 or 1. For rewarded videos,
 * an ROS RV handler requests a video and raises one ROS flag, OnRewardedV grants that flag's
 * reward, and OnRewardedClosed clears every flag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Most per-bus arrays below are indexed by GlobalValues.activebus, so each needs an entry for
/// every bus index in use (0 to 2 in the branches here). A missing entry throws as soon as that bus
/// is active.
/// </summary>
public class GameUIManager : MonoBehaviour {
	/// <summary>
	/// Static, so it survives a scene load and can be read without a reference to this component.
	/// gear() switches it between "gas" and "break", and RestartButton puts it back to "gas".
	/// </summary>
	public static string GearCheck = "gas";
	public GameObject GearUp,GearDown;
	public GameObject gearButton,gasButton,breakebutton;
	public GameObject pauseMenu,PauseButton;
	/// <summary>
	/// Two door buttons that are always shown and hidden together. Element 0 also carries the door
	/// state in its Image colour, red while closed and green while open, and DoorFunction compares
	/// that colour exactly.
	/// </summary>
	public GameObject[] BusDoorKnob;
	public GameObject viperButton;
	public GameObject gasStationPanel,RepairPanel;
	/// <summary>
	/// Per-bus camera rigs. CameraControl cycles follow, cockpit, top, down-facing and back to
	/// follow. doorcam is shown only while DoorFunction has the door open.
	/// </summary>
	public GameObject[] followCam,cockPitcam,topCam,downFacingCam,doorcam;
	/// <summary>
	/// Each passengers array needs at least five entries, because DoorFunction shows three or four
	/// of them and later hides the first five. audiolistener holds, per bus, the object whose
	/// AudioSource plays both the indicator clip and the warning clip. baseCollider is switched on
	/// only while the door is open.
	/// </summary>
	public GameObject[] passengers1,passengers2,passengers3,PassengerInsPoint,audiolistener,baseCollider;
	/// <summary>
	/// Wheel objects, one array per bus, whose WheelColliders DoorFunction turns off while the door
	/// is open: the first 4 of Wheels1, 6 of Wheels2 and 8 of Wheels3.
	/// </summary>
	public GameObject[] Wheels1,Wheels2,Wheels3;
	public GameObject FreModeDamageBar,CarriorModeDamageBar;
	public GameObject[] BusProblemPanel;
	public GameObject ROSPanel,MiniMapPanel,DashBoard;
	/// <summary>
	/// A pair swapped by DashUp and DashDown: element 1 shows while the dashboard is up, element 0
	/// while it is down.
	/// </summary>
	public GameObject[] DashButtons;
	public GameObject loadingScreen,MiniMapExpandCam;
	/// <summary>
	/// levelSideButtons[0] and [1] are the left and right arrows of the area picker. AreaButton
	/// holds four unlock buttons: 0 and 2 for the second area, 1 and 3 for the third.
	/// </summary>
	public GameObject[] blockInfo,levelSideButtons,AreaButton;
	public GameObject TutorialPanel,signalVText;
	public GameObject[] TutorialPanels,Drivers;
	public GameObject trafficSpawner;
	public GameObject[] RainAudioSource;
	/// <summary>
	/// Indexed by bus. leftLight and rightLight are the indicator lamps driven by BlinkLeft,
	/// BlinkRight and StopBlinking. The head lights are cycled by HeadLight.
	/// </summary>
	public Light[] leftLight,rightLight,leftHeadLight,rightHeadLight;
	/// <summary>
	/// Set to "Open" and "Close" by DoorFunction; it starts as "Move".
	/// </summary>
	public string DoorSts = "Move";
	/// <summary>
	/// Records which camera CameraControl last switched to: 0 cockpit, 1 top, 2 down-facing, 3
	/// follow. All four start false, so until the first switch DoorFunction neither hides nor
	/// restores a camera.
	/// </summary>
	public bool[ ] camStatus = new bool[4];
	/// <summary>
	/// The two indicator flags are true while that indicator is off and ready to be switched on.
	/// passengerDisabled is rewritten by Update every frame from whether the active bus's first
	/// passenger is hidden, and closing the door requires it.
	/// </summary>
	public bool leftIndicatorSts, rightIndicatorSts, passengerDisabled,RewardedVideoReady;
	/// <summary>
	/// Pending rewarded-video requests: 0 rescue (bus reset), 1 fuel, 2 repair. OnRewardedV grants
	/// the first raised one and OnRewardedClosed clears all three.
	/// </summary>
	public bool[] ROS = new bool[3];

	public Animator Dash;

	public GameManageR S_gameManger;
	public BusController[] S_busController;
	public RCCCarControllerV2[] S_rccController;
	public RCCCreateAudioSource S_RccCreateAudio;
	/// <summary>
	/// The indicator Image that is lit or blinking. Both indicator handlers and both blink
	/// coroutines read and change its colour, so only one indicator image is orange at a time.
	/// </summary>
	Image image;
	public Image doorImage,leftIndicatorImage, rightIndicatorImage, StartButton;

	public Sprite leftGearupImage,rightGearUpImage,leftGearDownImage,rightGearDownImage;
	/// <summary>
	/// Handle of the scene load started by LoadSceneOne or LoadScene, polled for progress every
	/// frame.
	/// </summary>
	AsyncOperation ao;

	public Slider loadingBar;
	public Button IndicatorLeftButton, IndicatorRightButton;
	public Button[] LevelButtons1, LevelButtons2, LevelButtons3, RVButton;

	public AudioClip XpMinus,CashRegister,warningSound,IndicatorLR;

	public Image busHealth, GasBar,freeBusHealthBar;

	public Image[]  IndicationArrow;

	public Text CurrentXp, GOXP, GOTrafficViolation, GOBusHealth, GOTotalXp, GOTotalCoins, 
			U_TotalStops, U_CompletedStops, TotalXp, F_TotalInGameCash, C_currentCash;

	public Text[] L_route,L_ToUnlcok;
	public Text L_city, L_terrain, L_highways, L_lowDamageReward,L_levelCompleted, L_totalEarned, L_signalViolation, L_coins, L_mainMenu,
		L_reload, L_nextLevel,L_tollgateFee;
	public Text[] L_pleaseTurnOffEngine,L_completeRoutestounlock;
	public Text L_Tutorial,L_Ignition,L_MiniMap,L_busStop, L_garage, L_followDirection,
		L_fuel,L_final,L_wellDone,L_Completed;
	public Text[] L_continue;
	public Text L_finish,L_outOfFuel,L_engineMalFunction,L_rescue,
		L_repair,L_refillFuel;


	/// <summary>
	/// Ad callbacks are subscribed here and removed in OnDestroy.
	/// </summary>
	void Awake(){
		if (!GoogleMobileAd.IsInited) {
			GoogleMobileAd.Init ();
		}
		// Requests a video now so that OnRewardVideoLoaded can enable the RV buttons once it has
		// arrived.
		GoogleMobileAd.LoadRewardedVideo ();
		GoogleMobileAd.controller.OnRewarded += OnRewardedV;
		GoogleMobileAd.controller.OnRewardedVideoLoaded += OnRewardVideoLoaded;
		GoogleMobileAd.controller.OnRewardedVideoAdClosed += OnRewardedClosed;

		// Hides all four area buttons, then shows only the pairs whose area is still locked.
		// PlayerPrefs.GetInt returns 0 for a missing key, so on a fresh save all four show. Once
		// Level2 is at least 1, buttons 0 and 2 stay hidden on later loads.
		for (int i = 0; i < 4; i++) {
			AreaButton [i].SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Level2") < 1) {
			AreaButton [0].SetActive (true);
			AreaButton [2].SetActive (true);
		}
		if (PlayerPrefs.GetInt ("Level3") < 1) {
			AreaButton [1].SetActive (true);
			AreaButton [3].SetActive (true);
		}

		signalVText.SetActive(false);
		// Other modes, such as "Tutorial" or "MiniMap", leave both damage bars as they are in the
		// scene.
		if (GlobalValues.GameMode == "Carrior") {
			FreModeDamageBar.SetActive(false);
			CarriorModeDamageBar.SetActive(true);
		} else if (GlobalValues.GameMode == "Free") {
			FreModeDamageBar.SetActive(true);
			CarriorModeDamageBar.SetActive(false);
		}
		// The level picker opens on the first area, so only the right arrow is offered.
		levelSideButtons[ 0 ].SetActive(false);
		levelSideButtons [1].SetActive(true);
		
		loadingScreen.SetActive(false);
		ROSPanel.SetActive(false);
		// Both indicators start off. image starts on the right indicator so that the first
		// indicator press has an Image to whiten.
		leftIndicatorSts = true;
		rightIndicatorSts = true;
		image = rightIndicatorImage;
		DashButtons [1].SetActive (true);
		DashButtons [0].SetActive (false);
		// The dashboard starts up, matching what DashUp sets.
		Dash.SetBool ("DashUp", true);
		GlobalValues.DashControl = true;
		// Shows exactly one follow camera, the one for the active bus. The indexed calls that
		// follow use activebus directly, so a value outside the arrays throws there.
		if (GlobalValues.activebus == 0) {
			followCam[0].SetActive(true);
			followCam[1].SetActive(false);
			followCam[2].SetActive(false);
		}else if(GlobalValues.activebus == 1){
			followCam[0].SetActive(false);
			followCam[1].SetActive(true);
			followCam[2].SetActive(false);
		}else if(GlobalValues.activebus == 2){
			followCam[0].SetActive(false);
			followCam[1].SetActive(false);
			followCam[2].SetActive(true);
		} 
		MiniMapPanel.SetActive(false );
		RepairPanel .SetActive (false);
		gasStationPanel. SetActive (false);
		// Only the follow camera stays on, which is where CameraControl's cycle starts.
		cockPitcam[GlobalValues.activebus].SetActive(false);
		topCam[GlobalValues.activebus].SetActive(false);
		downFacingCam[GlobalValues.activebus].SetActive(false);
		GearUp.SetActive (true);
		GearDown.SetActive (false);
		gasButton.SetActive (true);
		breakebutton.SetActive (false);
		pauseMenu.SetActive (false);
		BusDoorKnob [0].SetActive(false);
		BusDoorKnob [ 1 ].SetActive(false);
		// These colours are the door and wiper states: DoorFunction treats red as closed, and
		// WipeerFuction treats white as off.
		BusDoorKnob [0].GetComponent<Image>().color = Color.red;
		viperButton.GetComponent<Image>().color = Color.white;
	}

	void Start(){
		
	}
	void OnDestroy(){
		GoogleMobileAd.controller.OnRewarded -= OnRewardedV;
		GoogleMobileAd.controller.OnRewardedVideoLoaded -= OnRewardVideoLoaded;
		GoogleMobileAd.controller.OnRewardedVideoAdClosed -= OnRewardedClosed;
	}
	/// <summary>
	/// Preloading after a close keeps the RV buttons usable even when no reward was granted. A
	/// request that the closed video did not reward ends with it.
	/// </summary>
	public void OnRewardedClosed(){
		for (int i = 0; i < 3; i++) {
			ROS [i] = false;
		}
		GoogleMobileAd.LoadRewardedVideo ();
	}
	/// <summary>
	/// Grants the reward for whichever flag is raised, checked in the order rescue, fuel, repair,
	/// so one video grants at most one reward. Item and count are not read. The RV buttons stay
	/// disabled until OnRewardVideoLoaded fires for the next video.
	/// </summary>
	public void OnRewardedV(string Item,int count){
		for (int i = 0; i < 3; i++) {
			RVButton [i].interactable = false;
		}
		if (ROS [0]) {
			ROS [0] = false;
			Time.timeScale = 1;
			S_gameManger.ResetBus ();
		}else if(ROS [1]){
			ROS [1] = false;
			if (S_busController [GlobalValues.activebus].gas <= 0) {
				S_busController [GlobalValues.activebus].gas = 0.5f;
				ROSPanel.SetActive (false);
				Time.timeScale = 1;
				BusProblemPanel [0].SetActive (false);
				BusProblemPanel [0].SetActive (false);
			}
		}else if(ROS [2]){
			if (S_busController [GlobalValues.activebus].BusHealth <= 0) {
				S_busController [GlobalValues.activebus].BusHealth = 0.5f;
				ROSPanel.SetActive (false);
				Time.timeScale = 1;
				BusProblemPanel [1].SetActive (false);
				BusProblemPanel [0].SetActive (false);
			}
			ROS [2] = false;
		}
		// Requests the next video; its load event turns the buttons back on.
		GoogleMobileAd.LoadRewardedVideo ();
	}
	/// <summary>
	/// Needs at least three RVButton entries.
	/// </summary>
	public void OnRewardVideoLoaded(){
		for (int i = 0; i < 3; i++) {
			RVButton [i].interactable = true;
		}
	}
	/// <summary>
	/// Shows an interstitial. Callers in this class invoke it only when the "NoAds" key is "False".
	/// </summary>
	public void ShowBanner()
	{
		GoogleMobileAd.StartInterstitialAd ();
	}
	/// <summary>
	/// Shows the loaded video. Each ROS RV handler raises its flag right after calling this.
	/// </summary>
	public void ShowRewardVideo()
	{
		GoogleMobileAd.controller.ShowRewardedVideo();
	}
	/// <summary>
	/// An identifier built from the active scene name and this object's name. For example, scene
	/// "City" and object "HUD" give "City_HUD".
	/// </summary>
	public string sceneBannerId {
		get {
			return SceneManager.GetActiveScene().name + "_"+gameObject.name;
		}
	}

	/// <summary>
	/// Closes the tutorial popups: time resumes, every step object held by the game manager is
	/// hidden, and then audio is re-enabled.
	/// </summary>
	public void TOkButton(){
		Time.timeScale = 1;
		for (int i = 0; i < S_gameManger.TutorialsSteps.Length; i++) {
			S_gameManger.TutorialsSteps [i].SetActive (false);
		}
		S_gameManger.EnAbleAudioSource ();
	}

	/// <summary>
	/// Writes every localized label in one language. Update calls the matching LanguageN every
	/// frame from the "Lang" key, so the labels follow a change at once. L_completeRoutestounlock
	/// needs two entries; the other label arrays may be any length.
	/// </summary>
	public void Language1(){
		for (int i = 0; i < L_route.Length; i++) {
			L_route [i].text = "ROUTE";
		}
		L_city.text = "CITY ROUTES";
		L_terrain.text = "HILL ROUTES";
		L_highways.text = "HIGHWAY AND VILLAGE ROUTES";
		L_lowDamageReward.text = "LOW DAMAGE REWARD";
		L_levelCompleted.text = "LEVEL COMPLETED";
		L_totalEarned.text = "TOTAL EARNED";
		L_signalViolation.text = "SIGNAL VIOLATION";
		L_coins.text = "COINS";
		L_mainMenu.text = "MAINMENU";
		L_reload.text = "RESTART";
		L_nextLevel.text = "NEXT LEVEL";
		for (int i = 0; i < L_pleaseTurnOffEngine.Length; i++) {
			L_pleaseTurnOffEngine [i].text = "PLEASE TURN OFF THE ENGINE";
		}
		L_tollgateFee.text = "TOLL GATE FEE";
		L_completeRoutestounlock [ 0 ].text = "COMPLETE 1 - 6 ROUTES TO UNLOCK THIS AREA";
		L_completeRoutestounlock [ 1 ].text = "COMPLETE 1 - 10 ROUTES TO UNLOCK THIS AREA";
		L_outOfFuel.text = "OUT OF FUEL";
		L_engineMalFunction.text = "ENGINE MALFUNCTION";
		L_rescue.text = "RESCUE";
		L_repair.text = "REPAIR";
		L_refillFuel.text = "REFILL FUEL";

		L_Tutorial.text = "TUTORIAL";
		L_Ignition.text = "USE THE IGNITION TO START THE BUS";
		L_MiniMap.text = "USE THE MINIMAP IN THE DASHBOARD TO REACH YOUR DESTINATION AND TOUCH THE MINIMAP TO EXPAND";
		L_busStop.text = "SLOWDOWN AND STOP NEAR THE BUSSTOP TO PICKUP PASSENGERS";
		L_garage.text = "PARK THE BUS INFRONT OF THE GARAGE TO ENTER AND REPAIR THE BUS";
		L_followDirection.text = "NOW FOLLOW THE MINIMAP DIRECTIONS TO THE NEXT DESTINATION";
		L_fuel.text = "PARK NEAR A FUEL PUMP TO REFILL FUEL";
		L_final.text = "NOW FOLLOW THE MINIMAP TO REACH THE FINAL DESTINATION";
		L_wellDone.text = "WELL DONE...";
		L_Completed.text = "TUTORIAL COMPLETED";
		for (int i = 0; i < L_continue.Length; i++) {
			L_continue [i].text = "CONTINUE";
		}L_finish.text = "FINISH";
	}
	/// <summary>
	/// Writes the same set of labels as Language1, as every LanguageN method does. A new label has
	/// to be added to each of them, or it keeps whatever text was last written.
	/// </summary>
	public void Language2(){
		for (int i = 0; i < L_route.Length; i++) {
			L_route [i].text = "route";
		}
		L_city.text = "ville Itinéraires";
		L_terrain.text = "colline Itinéraires";
		L_highways.text = "Autoroutes et village Itinéraires";
		L_lowDamageReward.text = "Récompense à faible dégâts";
		L_levelCompleted.text = "Niveau terminé";
		L_totalEarned.text = "Total Gagné";
		L_signalViolation.text = "Violation de signal";
		L_coins.text = "pièces de monnaie";
		L_mainMenu.text = "menu principal";
		L_reload.text = "recharger";
		L_nextLevel.text = "niveau suivant";
		for (int i = 0; i < L_pleaseTurnOffEngine.Length; i++) {
			L_pleaseTurnOffEngine [i].text = "Éteignez le moteur";
		}
		L_tollgateFee.text = "Frais de péage";
		L_completeRoutestounlock [ 0 ].text = "Complétez les parcours 1 à 6 pour débloquer cette zone";
		L_completeRoutestounlock [ 1 ].text = "Complétez les parcours 1 à 10 pour débloquer cette zone";
		L_outOfFuel.text = "en panne d'essence";
		L_engineMalFunction.text = "Dysfonctionnement du moteur";
		L_rescue.text = "porter secours";
		L_repair.text = "réparation";
		L_refillFuel.text = "Recharger du carburant";

		L_Tutorial.text = "Didacticiel";
		L_Ignition.text = "Utiliser le contact pour démarrer le bus";
		L_MiniMap.text = "Utilisez la mini-carte dans le tableau de bord pour atteindre votre destination et appuyez sur le minimap pour étendre";
		L_busStop.text = "Ralentissez et arrête près du bus pour ramasser des passagers";
		L_garage.text = "Stationner le bus en face du garage pour entrer et réparer le bus";
		L_followDirection.text = "Suivez maintenant la direction minimale jusqu'à la prochaine destination";
		L_fuel.text = "Stationner près d'une pompe à carburant pour recharger le carburant";
		L_final.text = "Suivez maintenant les instructions dans le minimap pour atteindre la destination finale";
		L_wellDone.text = "bien joué";
		L_Completed.text = "Tutoriel complété";
		for (int i = 0; i < L_continue.Length; i++) {
			L_continue [i].text = "continuer";
		}L_finish.text = "terminer";
	}
	public void Language3(){
		for (int i = 0; i < L_route.Length; i++) {
			L_route [i].text = "Route";
		}
		L_city.text = "Stadt Routen";
		L_terrain.text = "Hügel Routen";
		L_highways.text = "Autobahnen und Dorf Routen";
		L_lowDamageReward.text = "Geringe Schadensbelastung";
		L_levelCompleted.text = "Level abgeschlossen";
		L_totalEarned.text = "insgesamt verdient";
		L_signalViolation.text = "Signalverletzung";
		L_coins.text = "Münzen";
		L_mainMenu.text = "Hauptmenü";
		L_reload.text = "neu laden";
		L_nextLevel.text = "nächste Ebene";
		for (int i = 0; i < L_pleaseTurnOffEngine.Length; i++) {
			L_pleaseTurnOffEngine [i].text = "Bitte schalten Sie den Motor aus";
		}
		L_tollgateFee.text = "Mautgebühr";
		L_completeRoutestounlock [ 0 ].text = "Komplette Strecken 1 bis 6, um diesen Bereich zu entsperren";
		L_completeRoutestounlock [ 1 ].text = "Komplette Strecken 1 bis 10, um diesen Bereich zu entsperren";
		L_outOfFuel.text = "das Benzin ist alle";
		L_engineMalFunction.text = "Motorstörung";
		L_rescue.text = "Rettung";
		L_repair.text = "reparieren";
		L_refillFuel.text = "Kraftstoff nachfüllen";

		L_Tutorial.text = "Tutorial";
		L_Ignition.text = "Verwenden Sie die Zündung, um den Bus zu starten";
		L_MiniMap.text = "Verwenden Sie die Minikarte im Armaturenbrett, um Ihr Ziel zu erreichen und berühren Sie die Minikarte zu erweitern";
		L_busStop.text = "Verlangsamung und Halt in der Nähe der Bushaltestelle, um Passagiere zu holen";
		L_garage.text = "Parken Sie den Bus vor der Garage, um den Bus zu betreten und zu reparieren";
		L_followDirection.text = "Folgen Sie nun der Minikarte Richtung zum nächsten Ziel";
		L_fuel.text = "Park in der Nähe einer Kraftstoffpumpe zum Nachfüllen von Kraftstoff";
		L_final.text = "Folgen Sie nun den Anweisungen in der Minikarte, um das endgültige Ziel zu erreichen";
		L_wellDone.text = "gut gemacht";
		L_Completed.text = "Tutorial abgeschlossen";
		for (int i = 0; i < L_continue.Length; i++) {
			L_continue [i].text = "fortsetzen";
		}L_finish.text = "Fertig";


	}
	public void Language4(){
		for (int i = 0; i < L_route.Length; i++) {
			L_route [i].text = "itinerario";
		}
		L_city.text = "città itinerari";
		L_terrain.text = "collina itinerari";
		L_highways.text = "Autostrade e villaggio itinerari";
		L_lowDamageReward.text = "Basso ricompensa danni";
		L_levelCompleted.text = "livello completato";
		L_totalEarned.text = "Totale guadagnato";
		L_signalViolation.text = "Violazione del segnale";
		L_coins.text = "monete";
		L_mainMenu.text = "menu principale";
		L_reload.text = "ricaricare";
		L_nextLevel.text = "livello successivo";
		for (int i = 0; i < L_pleaseTurnOffEngine.Length; i++) {
			L_pleaseTurnOffEngine [i].text = "Spegnere il motore";
		}
		L_tollgateFee.text = "Tassa di cancellazione";
		L_completeRoutestounlock [ 0 ].text = "Percorsi completi da 1 a 6 per sbloccare questa zona";
		L_completeRoutestounlock [ 1 ].text = "Percorsi completi da 1 a 10 per sbloccare questa zona";
		L_outOfFuel.text = "senza benzina";
		L_engineMalFunction.text = "Malfunzionamento del motore";
		L_rescue.text = "salvare";
		L_repair.text = "riparazione";
		L_refillFuel.text = "Ricaricare il carburante";

		L_Tutorial.text = "lezione";
		L_Ignition.text = "Utilizzare l'accensione per avviare il bus";
		L_MiniMap.text = "Utilizzare il minimap nel dashboard per raggiungere la destinazione e toccare il minimap per espandere";
		L_busStop.text = "Rallentare e fermarsi vicino al busstop per i passeggeri pickup";
		L_garage.text = "Parcheggiare l'autobus davanti al garage per entrare e riparare il bus";
		L_followDirection.text = "Ora seguire la direzione minimap alla destinazione successiva";
		L_fuel.text = "Parcheggiare vicino a una pompa di carburante per ricaricare il carburante";
		L_final.text = "Ora seguite le indicazioni del minimap per raggiungere la destinazione finale";
		L_wellDone.text = "Ben fatto";
		L_Completed.text = "Tutorial completato";
		for (int i = 0; i < L_continue.Length; i++) {
			L_continue [i].text = "Continua";
		}L_finish.text = "finire";
	}
	public void Language5(){
		for (int i = 0; i < L_route.Length; i++) {
			L_route [i].text = "маршрут";
		}
		L_city.text = "город маршруты";
		L_terrain.text = "холм маршруты";
		L_highways.text = "Шоссе и деревня маршруты";
		L_lowDamageReward.text = "Низкое вознаграждение за ущерб";
		L_levelCompleted.text = "уровень пройден";
		L_totalEarned.text = "Общий заработок";
		L_signalViolation.text = "Нарушение сигнала";
		L_coins.text = "монеты";
		L_mainMenu.text = "главное меню";
		L_reload.text = "перезагружать";
		L_nextLevel.text = "следующий уровень";
		for (int i = 0; i < L_pleaseTurnOffEngine.Length; i++) {
			L_pleaseTurnOffEngine [i].text = "Выключите двигатель";
		}
		L_tollgateFee.text = "Плата за проезд по воротам";
		L_completeRoutestounlock [ 0 ].text = "Полные маршруты от 1 до 6, чтобы разблокировать эту область";
		L_completeRoutestounlock [ 1 ].text = "Полные маршруты от 1 до 10, чтобы разблокировать эту область";
		L_outOfFuel.text = "Из топлива";
		L_engineMalFunction.text = "Неисправность двигателя";
		L_rescue.text = "спасение";
		L_repair.text = "ремонт";
		L_refillFuel.text = "Заправлять топливом";

		L_Tutorial.text = "руководство";
		L_Ignition.text = "Используйте зажигание, чтобы запустить шину";
		L_MiniMap.text = "Используйте миникарту на панели инструментов, чтобы добраться до места назначения, и нажмите миникарту, чтобы развернуть";
		L_busStop.text = "Замедление и остановка возле автобуса, чтобы забрать пассажиров";
		L_garage.text = "Парк автобус infront гаража для входа и ремонта автобуса";
		L_followDirection.text = "Теперь следуйте направлению мини-карты к следующему пункту назначения";
		L_fuel.text = "Парк рядом с топливным насосом для пополнения топлива";
		L_final.text = "Теперь следуйте указаниям в миникарте, чтобы добраться до конечного пункта назначения";
		L_wellDone.text = "отлично сработано";
		L_Completed.text = "Завершено учебное пособие";
		for (int i = 0; i < L_continue.Length; i++) {
			L_continue [i].text = "Продолжать";
		}L_finish.text = "Конец";
	}
	public void Language6(){
		for (int i = 0; i < L_route.Length; i++) {
			L_route [i].text = "ruta";
		}
		L_city.text = "ciudad rutas";
		L_terrain.text = "colina rutas";
		L_highways.text = "carreteras y pueblo rutas";
		L_lowDamageReward.text = "baja recompensa daños";
		L_levelCompleted.text = "nivel completado";
		L_totalEarned.text = "del total ganado";
		L_signalViolation.text = "violación de la señal";
		L_coins.text = "monedas";
		L_mainMenu.text = "mainMenu";
		L_reload.text = "recargar";
		L_nextLevel.text = "siguiente nivel";
		for (int i = 0; i < L_pleaseTurnOffEngine.Length; i++) {
			L_pleaseTurnOffEngine [i].text = "por favor apague el motor";
		}
		L_tollgateFee.text = "cuota de peaje";
		L_completeRoutestounlock [ 0 ].text = "Complete las rutas 1 a 6 para desbloquear esta zona";
		L_completeRoutestounlock [ 1 ].text = "Complete las rutas 1 a 10 para desbloquear esta zona";
		L_outOfFuel.text = "sin combustible";
		L_engineMalFunction.text = "mal funcionamiento del motor";
		L_rescue.text = "rescate";
		L_repair.text = "reparación";
		L_refillFuel.text = "recarga de combustible";

		L_Tutorial.text = "tutorial";
		L_Ignition.text = "Utilizar el encendido para arrancar el bus";
		L_MiniMap.text = "Utilice el minimapa en el salpicadero para llegar a su destino y toque el minimapa para expandir";
		L_busStop.text = "Desaceleración y parada cerca de la parada de autobús a pasajeros de recogida";
		L_garage.text = "Estacione el autobús enfrente del garaje para entrar y reparar el autobús";
		L_followDirection.text = "Ahora siga la dirección del minimap al siguiente destino";
		L_fuel.text = "Parque cerca de una bomba de combustible para llenar combustible";
		L_final.text = "Siga las instrucciones en el minimapa para llegar al destino final";
		L_wellDone.text = "bien hecho";
		L_Completed.text = "Tutorial completado";
		for (int i = 0; i < L_continue.Length; i++) {
			L_continue [i].text = "continuar";
		}L_finish.text = "terminar";
	}
	public void Language7(){
		for (int i = 0; i < L_route.Length; i++) {
			L_route [i].text = "rota";
		}
		L_city.text = "Şehir rotalar";
		L_terrain.text = "Tepe rotalar";
		L_highways.text = "Karayolları ve köy rotalar";
		L_lowDamageReward.text = "Düşük hasar ödülü";
		L_levelCompleted.text = "Seviye tamamlandı";
		L_totalEarned.text = "Toplam kazanılan";
		L_signalViolation.text = "Sinyal ihlali";
		L_coins.text = "madeni para";
		L_mainMenu.text = "ana menü";
		L_reload.text = "tekrar yüklemek";
		L_nextLevel.text = "sonraki seviye";
		for (int i = 0; i < L_pleaseTurnOffEngine.Length; i++) {
			L_pleaseTurnOffEngine [i].text = "Lütfen motoru kapat";
		}
		L_tollgateFee.text = "Otoyol ücreti ücreti";
		L_completeRoutestounlock [ 0 ].text = "Bu bölgenin kilidini açmak için 1 ila 6 arasındaki yolları tamamlayın";
		L_completeRoutestounlock [ 1 ].text = "Bu bölgenin kilidini açmak için 1 ila 10 arasındaki yolları tamamlayın";
		L_outOfFuel.text = "Benzin bitti";
		L_engineMalFunction.text = "Motor arızası";
		L_rescue.text = "kurtarmak";
		L_repair.text = "onarım";
		L_refillFuel.text = "Yakıt doldurmak";

		L_Tutorial.text = "öğretici";
		L_Ignition.text = "Otobüsü başlatmak için kontağı kullanın";
		L_MiniMap.text = "Hedefinize ulaşmak için gösterge tablosundaki minimap kullanın ve genişletmek için minimale dokunun";
		L_busStop.text = "Yavaşlama ve otobüs durağının yanında durarak yolcuları almaya";
		L_garage.text = "Otobüsü girmek ve onarmak için garajın önüne park edin";
		L_followDirection.text = "Şimdi bir sonraki varış noktasına gitmek için minimap yönünü takip et";
		L_fuel.text = "Yakıt doldurmak için bir yakıt pompasının yakınında park etme";
		L_final.text = "Nihai hedefe ulaşmak için minimaptaki talimatları izleyin";
		L_wellDone.text = "aferin";
		L_Completed.text = "Öğretici tamamlandı";
		for (int i = 0; i < L_continue.Length; i++) {
			L_continue [i].text = "devam et";
		}L_finish.text = "bitiş";
	}
	public void Language8(){
		for (int i = 0; i < L_route.Length; i++) {
			L_route [i].text = "Rute";
		}
		L_city.text = "kota Rute";
		L_terrain.text = "bukit Rute";
		L_highways.text = "Jalan raya dan desa Rute";
		L_lowDamageReward.text = "Hadiah kerusakan rendah";
		L_levelCompleted.text = "level selesai";
		L_totalEarned.text = "Total yang diperoleh";
		L_signalViolation.text = "Pelanggaran sinyal";
		L_coins.text = "Koin";
		L_mainMenu.text = "menu utama";
		L_reload.text = "Reload";
		L_nextLevel.text = "Tingkat berikutnya";
		for (int i = 0; i < L_pleaseTurnOffEngine.Length; i++) {
			L_pleaseTurnOffEngine [i].text = "Tolong matikan mesin";
		}
		L_tollgateFee.text = "Biaya gerbang tol";
		L_completeRoutestounlock [ 0 ].text = "Lengkapi rute 1 sampai 6 untuk membuka area ini";
		L_completeRoutestounlock [ 1 ].text = "Lengkapi rute 1 sampai 10 untuk membuka area ini";
		L_outOfFuel.text = "habis bensin";
		L_engineMalFunction.text = "Kerusakan mesin";
		L_rescue.text = "menyelamatkan";
		L_repair.text = "perbaikan";
		L_refillFuel.text = "Isi ulang bahan bakar";

		L_Tutorial.text = "Tutorial";
		L_Ignition.text = "Gunakan kunci kontak untuk memulai bus";
		L_MiniMap.text = "Gunakan minimap di dasbor untuk mencapai tujuan Anda dan sentuh minimap untuk memperluas";
		L_busStop.text = "Perlambatan dan berhenti di dekat busstop untuk penumpang pickup";
		L_garage.text = "Parkir bus di depan garasi untuk masuk dan memperbaiki bus";
		L_followDirection.text = "Sekarang ikuti petunjuk minimap ke tujuan selanjutnya";
		L_fuel.text = "Parkir di dekat pompa bahan bakar untuk mengisi bahan bakar";
		L_final.text = "Sekarang ikuti petunjuk di minimap untuk mencapai tujuan akhir";
		L_wellDone.text = "sudah selesai dilakukan dengan baik";
		L_Completed.text = "Tutorial selesai";
		for (int i = 0; i < L_continue.Length; i++) {
			L_continue [i].text = "terus";
		}L_finish.text = "selesai";
	}
	public void Language9(){
		for (int i = 0; i < L_route.Length; i++) {
			L_route [i].text = "Rota";
		}
		L_city.text = "cidade Rotas";
		L_terrain.text = "Colina Rotas";
		L_highways.text = "Rodovias e vila Rotas";
		L_lowDamageReward.text = "Baixa recompensa de dano";
		L_levelCompleted.text = "Nível concluído";
		L_totalEarned.text = "Total ganho";
		L_signalViolation.text = "Violação de sinal";
		L_coins.text = "moedas";
		L_mainMenu.text = "menu principal";
		L_reload.text = "recarregar";
		L_nextLevel.text = "próximo nível";

		for (int i = 0; i < L_pleaseTurnOffEngine.Length; i++) {
			L_pleaseTurnOffEngine [i].text = "Desligue o motor";
		}
		L_tollgateFee.text = "Taxa de pedágio";
		L_completeRoutestounlock [ 0 ].text = "Complete as rotas 1 a 6 para desbloquear esta área";
		L_completeRoutestounlock [ 1 ].text = "Complete as rotas 1 a 10 para desbloquear esta área";
		L_outOfFuel.text = "sem combustível";
		L_engineMalFunction.text = "Mau funcionamento do motor";
		L_rescue.text = "resgatar";
		L_repair.text = "reparar";
		L_refillFuel.text = "Recarregue combustível";

		L_Tutorial.text = "tutorial";
		L_Ignition.text = "Use a ignição para iniciar o ônibus";
		L_MiniMap.text = "Use o minimapa no painel para alcançar seu destino e toque o minimapa para expandir";
		L_busStop.text = "Desacelere e pare perto do ônibus para passageiros";
		L_garage.text = "Estacione o ônibus em frente da garagem para entrar e reparar o ônibus";
		L_followDirection.text = "Agora siga a direção de minimapa para o próximo destino";
		L_fuel.text = "Estacione perto de uma bomba de combustível para encher o combustível";
		L_final.text = "Agora siga as instruções no minimap para chegar ao destino final";
		L_wellDone.text = "bem feito";
		L_Completed.text = "Tutorial concluído";
		for (int i = 0; i < L_continue.Length; i++) {
			L_continue [i].text = "continuar";
		}L_finish.text = "terminar";
	}
	public void Language10(){
		for (int i = 0; i < L_route.Length; i++) {
			L_route [i].text = "trasa";
		}
		L_city.text = "velkoměsto tras";
		L_terrain.text = "kopec tras";
		L_highways.text = "dálnic a vesnice tras";
		L_lowDamageReward.text = "low poškození odměna";
		L_levelCompleted.text = "level dokončen";
		L_totalEarned.text = "Celková vydělal";
		L_signalViolation.text = "porušení signál";
		L_coins.text = "mince";
		L_mainMenu.text = "Hlavní menu";
		L_reload.text = "načíst";
		L_nextLevel.text = "next level";
		for (int i = 0; i < L_pleaseTurnOffEngine.Length; i++) {
			L_pleaseTurnOffEngine [i].text = "vypněte motor";
		}
		L_tollgateFee.text = "toll gate poplatek";
		L_completeRoutestounlock [ 0 ].text = "Dokončete trasy 1 až 6, abyste odemkli tuto oblast";
		L_completeRoutestounlock [ 1 ].text = "Dokončete trasy 1 až 10, abyste odemkli tuto oblast";
		L_outOfFuel.text = "z pohonných hmot";
		L_engineMalFunction.text = "porucha motoru";
		L_rescue.text = "záchrana";
		L_repair.text = "oprava";
		L_refillFuel.text = "paliva náplň";

		L_Tutorial.text = "tutorial";
		L_Ignition.text = "Použijte zapalování ke spuštění sběrnice";
		L_MiniMap.text = "Použijte minimap na palubní desce pro dosažení cílového cíle a dotkněte se minima pro rozšíření";
		L_busStop.text = "Zpomalení a zastavení poblíž autobusové zastávky pro cestující";
		L_garage.text = "Zaparkujte autobusem před garáží, abyste vstoupili a opravili autobus";
		L_followDirection.text = "Nyní postupujte podle směru minimap na další cíl";
		L_fuel.text = "Zaparkujte u palivového čerpadla, abyste naplnili palivo";
		L_final.text = "Nyní postupujte podle pokynů v minimapu, abyste dosáhli konečného cíle";
		L_wellDone.text = "Výborně";
		L_Completed.text = "Tutoriál dokončen";
		for (int i = 0; i < L_continue.Length; i++) {
			L_continue [i].text = "pokračovat";
		}L_finish.text = "Dokončit";

	}

	// Open New Area
	public void LevelLeftButton(){
		// Steps the level picker one area left. The first area has no left step, so nothing
		// happens there. RouteMode follows the shown area ("One", "Two" or "Three") and is what
		// ReloadSameLevel and GameOverHomeButton use to pick the level group. The left arrow hides
		// on the first area; the right arrow shows on every area but the last.
		if (S_gameManger.levelAreas [ 1 ].activeSelf) {
			GlobalValues.RouteMode = "One";
			S_gameManger.levelAreas [ 0 ].SetActive (true);
			S_gameManger.levelAreas [ 1 ].SetActive (false);
			S_gameManger.levelAreas [ 2 ].SetActive (false);
			levelSideButtons [ 0 ].SetActive(false);
			levelSideButtons [ 1 ].SetActive (true);
		} else if (S_gameManger.levelAreas [ 2 ].activeSelf) {
			GlobalValues.RouteMode = "Two";
			S_gameManger.levelAreas [ 0 ].SetActive (false);
			S_gameManger.levelAreas [ 1 ].SetActive (true);
			S_gameManger.levelAreas [ 2 ].SetActive (false);
			levelSideButtons [ 0 ].SetActive(true);
			levelSideButtons [ 1 ].SetActive (true);
		}
	}
	/// <summary>
	/// Buys the second area for 2000 saved cash; with less cash nothing happens. Level2 becomes 1,
	/// the block object is hidden and the two matching area buttons are hidden.
	/// </summary>
	public void Area1Unlock(){
		if (PlayerPrefs.GetFloat ("GameCash") >= 2000) {
			if (PlayerPrefs.GetString ("Audio") == "On") {
				AudioSource.PlayClipAtPoint (CashRegister, S_gameManger.Bus[GlobalValues.activebus].transform.position);
			}
			PlayerPrefs.SetFloat ("GameCash", PlayerPrefs.GetFloat ("GameCash") - 2000);
			PlayerPrefs.SetInt ("Level2",1);
			S_gameManger.BlockS [ 0 ].SetActive (false);
			// Runs only for i = 0, since Level2 was just set to 1, so only the first level of the
			// new area opens.
			for (int i = 0; i < PlayerPrefs.GetInt ("Level2"); i++) {
				LevelButtons2 [i].interactable = true;
			}
			AreaButton [0].SetActive (false);
			AreaButton [2].SetActive (false);
		}
	}
	/// <summary>
	/// The same purchase as Area1Unlock, for the third area at 3000 cash, using Level3, BlockS[1]
	/// and area buttons 1 and 3.
	/// </summary>
	public void Area2Unlock(){
		if(PlayerPrefs.GetFloat ("GameCash") >= 3000){
			if (PlayerPrefs.GetString ("Audio") == "On") {
				AudioSource.PlayClipAtPoint (CashRegister, S_gameManger.Bus[GlobalValues.activebus].transform.position);
			}
			PlayerPrefs.SetFloat ("GameCash", PlayerPrefs.GetFloat ("GameCash") - 3000);
			PlayerPrefs.SetInt ("Level3",1);
			S_gameManger.BlockS [ 1 ].SetActive (false);
			for (int i = 0; i < PlayerPrefs.GetInt ("Level3"); i++) {
				LevelButtons3 [i].interactable = true;
			}
			AreaButton [1].SetActive (false);
			AreaButton [3].SetActive (false);
		}
	}
	/// <summary>
	/// Steps the level picker one area right; on the last area nothing happens. Arrow visibility
	/// mirrors LevelLeftButton.
	/// </summary>
	public void LevelRightButton(){
		if (S_gameManger.levelAreas [ 0 ].activeSelf) {
			GlobalValues.RouteMode = "Two";
			S_gameManger.levelAreas [ 0 ].SetActive (false);
			S_gameManger.levelAreas [ 1 ].SetActive (true);
			S_gameManger.levelAreas [ 2 ].SetActive (false);
			levelSideButtons [ 0 ].SetActive(true);
			levelSideButtons [ 1 ].SetActive (true);
		} else if (S_gameManger.levelAreas [ 1 ].activeSelf) {
			GlobalValues.RouteMode = "Three";
			S_gameManger.levelAreas [ 0 ].SetActive (false);
			S_gameManger.levelAreas [ 1 ].SetActive (false);
			S_gameManger.levelAreas [ 2 ].SetActive (true);
			levelSideButtons [ 0 ].SetActive(true);
			levelSideButtons [ 1 ].SetActive (false);
		}
	}

	// Loding Scene
	IEnumerator LoadSceneOne(){
		// Loads scene 0 behind the loading screen. While allowSceneActivation is false, Unity
		// holds progress at 0.9. The bar therefore tracks 0 to 0.9, is set to 1 when that point is
		// reached, and the scene is then allowed to activate. The loop yields one frame per pass
		// until the load reports done.
		loadingScreen.SetActive(true);
		ao = SceneManager.LoadSceneAsync (0);
		ao.allowSceneActivation = false;
		while(! ao.isDone){
			loadingBar.value = ao.progress;
			if(ao.progress == 0.9f){
				loadingBar.value = 1f;
				ao.allowSceneActivation = true;
			}
			yield return null;
		}
	}
	/// <summary>
	/// Same as LoadSceneOne, but for scene 1; RestartButton starts it.
	/// </summary>
	IEnumerator LoadScene(){
		loadingScreen.SetActive(true);
		ao = SceneManager.LoadSceneAsync (1);
		ao.allowSceneActivation = false;
		while(! ao.isDone){
			loadingBar.value = ao.progress;
			if(ao.progress == 0.9f){
				loadingBar.value = 1f;
				ao.allowSceneActivation = true;
			}
			yield return null;
		}
	}

	// Dash
	public void DashUp(){
		// DashUp and DashDown swap the two dash buttons so that the one shown is the opposite
		// action, and set the animator's "DashUp" bool to match.
		DashButtons [1].SetActive (true);
		DashButtons [0].SetActive (false);
		Dash.SetBool ("DashUp", true);
	}
	public void DashDown(){
		DashButtons [0].SetActive (true);
		DashButtons [1].SetActive (false);
		Dash.SetBool ("DashUp", false);
	}

	// MiniMap
	public void MiniMapExpand(){
		// Opens the large map and places its camera 140 units up, over the bus. A bus at (12, 3,
		// -40) puts the camera at (12, 140, -40). Time runs at half speed until MiniMapCloseButton
		// restores 1 in the driving modes.
		MiniMapPanel.SetActive(true );
		MiniMapExpandCam.transform.position = new Vector3 (S_gameManger.Bus [GlobalValues.activebus].transform.position.x, 140, S_gameManger.Bus [GlobalValues.activebus].transform.position.z);
		Time.timeScale = 0.5f; 
	}
	/// <summary>
	/// Opens all three garage doors through the game manager's animators, so GarageDoor needs at
	/// least three entries.
	/// </summary>
	public void GarageDoorOpenFunction(){
		for (int i = 0; i < 3; i++) {
			S_gameManger.GarageDoor [ i ].SetBool ("OpenG", true); 
		}
	}
	// RosPanelButton
	public void ROSRepairButton(){
		// Paid repair from the ROS panel, acting only when health is at 0 or below. With at least
		// 50 cash, health becomes 0.5 and 50 is taken from both the saved cash and CurrentCoins.
		// The panels close, time resumes and the sound plays whether or not the charge was made.
		if(S_busController[GlobalValues.activebus].BusHealth <= 0){
			if (PlayerPrefs.GetFloat ("GameCash") >= 50) {
				S_busController [GlobalValues.activebus].BusHealth = 0.5f;
				PlayerPrefs.SetFloat ("GameCash", PlayerPrefs.GetFloat ("GameCash") - 50);
				S_gameManger.CurrentCoins -= 50;
			}
			Time.timeScale = 1;
			ROSPanel.SetActive(false );
			BusProblemPanel [1].SetActive(false );
			BusProblemPanel [0].SetActive(false );
			if (PlayerPrefs.GetString ("Audio") == "On") {
				AudioSource.PlayClipAtPoint (CashRegister, S_gameManger.Bus[GlobalValues.activebus].transform.position);
			}
		}
	}
	/// <summary>
	/// Garage repair, allowed only with health below 1 and the engine off. In the tutorial it is
	/// free, restores full health and moves TutorialSteps to 4. Elsewhere, full health costs 30
	/// from the saved cash and CurrentCoins, and with less than 30 health is unchanged. In every
	/// allowed case the repair panel closes and time resumes.
	/// </summary>
	public void repairButton(){
		if (S_busController [GlobalValues.activebus].BusHealth < 1 && !S_rccController [GlobalValues.activebus].engineRunning) {
			if (GlobalValues.GameMode == "Tutorial") {
				S_gameManger.TutorialSteps = 4;
				S_busController [GlobalValues.activebus].BusHealth = 1;
				AudioSource.PlayClipAtPoint (CashRegister, S_gameManger.Bus [GlobalValues.activebus].transform.position);
			}
			RepairPanel.SetActive (false);
			Time.timeScale = 1;
			if (GlobalValues.GameMode != "Tutorial") {
				if (PlayerPrefs.GetFloat ("GameCash") >= 30) {
					S_busController [GlobalValues.activebus].BusHealth = 1;
					PlayerPrefs.SetFloat ("GameCash", PlayerPrefs.GetFloat ("GameCash") - 30);
					S_gameManger.CurrentCoins -= 30;
				}
			}
			if (PlayerPrefs.GetString ("Audio") == "On") {
				AudioSource.PlayClipAtPoint (CashRegister, S_gameManger.Bus[GlobalValues.activebus].transform.position);
			}
		} 
	}
	// Toll Gate
	public void TollPay(){
		// Pays the 10-cash toll and opens the three gates on the side the bus controller reports,
		// "Left" or "Right". With any other side value, the money is taken and the panel hidden,
		// but no gate opens. With less than 10 cash nothing happens.
		if (PlayerPrefs.GetFloat ("GameCash") >= 10) {
			PlayerPrefs.SetFloat ("GameCash", PlayerPrefs.GetFloat ("GameCash") - 10);
			S_gameManger.CurrentCoins -= 10;
			S_gameManger.TollPanel.SetActive (false);
			if (S_busController [ GlobalValues.activebus ].TollGateSide == "Left") {
				for (int i = 0; i < 3; i++) {
					if (PlayerPrefs.GetString ("Audio") == "On") {
						AudioSource.PlayClipAtPoint (CashRegister, S_gameManger.Bus[GlobalValues.activebus].transform.position);
					}
					S_gameManger.TollGateLeft [ i ].SetBool ("gateOpen", true);
					StartCoroutine (GateCloseLeft ());
				}
			} else if (S_busController [ GlobalValues.activebus ].TollGateSide == "Right") {
				for (int i = 0; i < 3; i++) {
					if (PlayerPrefs.GetString ("Audio") == "On") {
						AudioSource.PlayClipAtPoint (CashRegister, S_gameManger.Bus[GlobalValues.activebus].transform.position);
					}
					S_gameManger.TollGateRight [ i ].SetBool ("RightDoorO", true);
					StartCoroutine (GateCloseRight ());
				}
			}
		}
	}
	/// <summary>
	/// WaitForSeconds counts scaled time, so the 15 seconds stretch while the game is paused or
	/// slowed. Only the close bool is set here; the open bool stays true.
	/// </summary>
	IEnumerator GateCloseRight(){
		yield return new WaitForSeconds (15);
		for (int i = 0; i < 3; i++) {
			S_gameManger.TollGateRight [i].SetBool ("RightDoorC" , true);
		}
	}
	/// <summary>
	/// Left-side counterpart of GateCloseRight, setting "gateClose" on all three left gates.
	/// </summary>
	IEnumerator GateCloseLeft(){
		yield return new WaitForSeconds (15);
		for (int i = 0; i < 3; i++) {
			S_gameManger.TollGateLeft [i].SetBool ("gateClose" , true);
		}
	}
	// Bus Door
	public void DoorFunction(){
		// Toggles the door based on the knob colour. Opening (red): controls and pause are hidden,
		// audio goes off, the base collider and door camera come on, the stop counts as completed,
		// wheel colliders are disabled, the door animates, the current camera is hidden and
		// passengers appear. Closing requires green plus passengerDisabled, meaning the first
		// passenger has already been hidden; otherwise a press does nothing.
		if (BusDoorKnob [0].GetComponent<Image>().color == Color.red) {
			S_gameManger.rccControlPanel.SetActive (false);
			PauseButton.SetActive (false);
			S_gameManger.DisAbleAudioSource ();
			baseCollider [GlobalValues.activebus].SetActive (true);
			doorcam [GlobalValues.activebus].SetActive (true);
			S_gameManger.L_CompletedStops += 1;
			DoorSts = "Open";

			// Each bus has its own wheel count: 4, 6 and 8.
			if (GlobalValues.activebus == 0) {
				for (int i = 0; i < 4; i++) {
					Wheels1 [ i ].GetComponent<WheelCollider> ().enabled = false;
				}
			} else if (GlobalValues.activebus == 1) {
				for (int i = 0; i < 6; i++) {
					Wheels2 [ i ].GetComponent<WheelCollider> ().enabled = false;
				}
			} else if (GlobalValues.activebus == 2) {
				for (int i = 0; i < 8; i++) {
					Wheels3 [ i ].GetComponent<WheelCollider> ().enabled = false;
				}
			}

			if (GlobalValues.activebus == 0) {
				S_gameManger.greenBusDoor.SetBool ("DoorOpen" , true);
			} else if (GlobalValues.activebus == 1) {
				S_gameManger.yellowBus.SetBool ("DoorOpen" , true);
			} else if (GlobalValues.activebus == 2) {
				S_gameManger.LGreenBus.SetBool ("DoorOpen" , true);
			}

			// Hides the camera that camStatus records as current, so the door camera is the only
			// view.
			if (camStatus [ 0 ]) {
				cockPitcam [ GlobalValues.activebus ].SetActive (false);
			} else if (camStatus [ 1 ]) {
					topCam [ GlobalValues.activebus ].SetActive (false);
			} else if (camStatus [ 2 ]) {
					downFacingCam [ GlobalValues.activebus ].SetActive (false);
			} else if (camStatus [ 3 ]) {
					followCam [ GlobalValues.activebus ].SetActive (false);
			}
					

			// Random.Range(3,5) returns 3 or 4 and is drawn again on every loop test. i = 0, 1 and
			// 2 always pass, i = 3 passes only when the draw is 4, and i = 4 never does, so three
			// or four passengers show.
			if (GlobalValues.activebus == 0) {
				for (int i = 0; i < Random.Range( 3,5 ); i++) {
					passengers1 [ i ].SetActive (true);
				}
			} else if (GlobalValues.activebus == 1) {
				for (int i = 0; i < Random.Range( 3,5 ); i++) {
					passengers2 [ i ].SetActive (true);
				}
			} else if (GlobalValues.activebus == 2) {
				for (int i = 0; i < Random.Range( 3,5 ); i++) {
					passengers3 [ i ].SetActive (true);
				}
			}
			BusDoorKnob [0].GetComponent<Image>().color = Color.green;

		} else if (BusDoorKnob [0].GetComponent<Image>().color == Color.green && passengerDisabled) {
			BusDoorKnob [0].GetComponent<Image>().color = Color.red;
				BusDoorKnob [ 0 ].SetActive(false);
				BusDoorKnob [ 1 ].SetActive(false);
				doorcam [GlobalValues.activebus].SetActive (false);
			if (PlayerPrefs.GetString ("Audio") == "On") {
				AudioSource[] audioSources = FindObjectsOfType <AudioSource> ();
				for (int i = 0; i < audioSources.Length; i++) {
					audioSources [i].enabled = true;
				}
				FindObjectOfType<AudioListener> ().enabled = true;
			}
			baseCollider [GlobalValues.activebus].SetActive (false);
			S_gameManger.rccControlPanel.SetActive (true);

			PauseButton.SetActive (true);
			S_gameManger.currentXp += 250;
			PlayerPrefs.SetFloat ("GameCash", PlayerPrefs.GetFloat ("GameCash") + 20);
			S_gameManger.CurrentCoins += 20;
			DoorSts = "Close";
			// Hides the first five passengers, which covers the most that opening can show.
			if (GlobalValues.activebus == 0) {
				for (int i = 0; i < 5; i++) {
					if (passengers1 [ i ].activeSelf) {
						passengers1 [i].SetActive (false);
					}
				}
			} else if (GlobalValues.activebus == 1) {
				for (int i = 0; i < 5; i++) {
					if (passengers2 [ i ].activeSelf) {
						passengers2 [i].SetActive (false);
					}
				}
			} else if (GlobalValues.activebus == 2) {
				for (int i = 0; i < 5; i++) {
					if (passengers3 [ i ].activeSelf) {
						passengers3 [i].SetActive (false);
					}
				}
			}
			if (GlobalValues.activebus == 0) {
				for (int i = 0; i < 4; i++) {
					Wheels1 [ i ].GetComponent<WheelCollider> ().enabled = true;
				}
			} else if (GlobalValues.activebus == 1) {
				for (int i = 0; i < 6; i++) {
					Wheels2 [ i ].GetComponent<WheelCollider> ().enabled = true;
				}
			} else if (GlobalValues.activebus == 2) {
				for (int i = 0; i < 8; i++) {
					Wheels3 [ i ].GetComponent<WheelCollider> ().enabled = true;
				}
			}
			if (GlobalValues.activebus == 0) {
				S_gameManger.greenBusDoor.SetBool ("DoorClose" , true);
			} else if (GlobalValues.activebus == 1) {
				S_gameManger.yellowBus.SetBool ("DoorClose" , true);
			} else if (GlobalValues.activebus == 2) {
				S_gameManger.LGreenBus.SetBool ("DoorClose" , true);
			}

			if (camStatus [ 0]) {
				cockPitcam [ GlobalValues.activebus ].SetActive (true);
			} else if (camStatus [ 1]) {
				topCam [ GlobalValues.activebus ].SetActive(true);
			} else if (camStatus [ 2]) {
				downFacingCam [ GlobalValues.activebus ].SetActive(true);
			} else if (camStatus [ 3]) {
				followCam [ GlobalValues.activebus ].SetActive(true);
			}
					
			// Toggles the engine of the first bus object found active, checked in order 0 to 2,
			// rather than indexing by activebus.
			if (S_gameManger.Bus [ 0 ].activeSelf) {
				S_rccController [ 0 ].KillOrStartEngine ();
			} else if (S_gameManger.Bus [ 1 ].activeSelf) {
				S_rccController [ 1 ].KillOrStartEngine ();
			} else if (S_gameManger.Bus [ 2 ].activeSelf) {
				S_rccController [ 2 ].KillOrStartEngine ();
			}
		}
	}
	// ROS Reward Video
	public void ROSRepairRV(){
		// Requests a repair video only when health is at 0 or below. The flag is raised after the
		// video is requested.
		if (S_busController [GlobalValues.activebus].BusHealth <= 0) {
			ShowRewardVideo ();
			ROS [2] = true;
		}
	}
	/// <summary>
	/// Rescue has no condition. print writes the flag to the log.
	/// </summary>
	public void ROSRescueRV(){
		ShowRewardVideo ();
		ROS [0] = true;
		print ("ros 0"+ROS [0]);
	}
	/// <summary>
	/// Requests a fuel video only when the tank is empty.
	/// </summary>
	public void ROSGasRV(){
		if (S_busController [GlobalValues.activebus].gas <= 0) {
			ShowRewardVideo ();
			ROS [1] = true;
		}
	}
	/// <summary>
	/// Only hides the panel; the time scale and the problem panels are left as they are.
	/// </summary>
	public void RosCloseButton(){
		ROSPanel.SetActive (false);
	}
	// REd Zone Problem
	public void ROSButton(){
		// Replaces both problem panels with the ROS panel, which offers rescue, repair and fuel.
		BusProblemPanel [0].SetActive (false);
		BusProblemPanel [1].SetActive (false);
		ROSPanel.SetActive (true);
	}
	public void GasStationFunction(){
		// Refuelling requires the engine off and, outside the tutorial, at least 1 cash.
		if (!S_rccController [GlobalValues.activebus].engineRunning && (GlobalValues.GameMode == "Tutorial" || PlayerPrefs.GetFloat ("GameCash") >= 1)) {
			// Each press costs 1 cash, free in the tutorial; without the cash nothing happens.
			// Within 0.1 of full, the tank is topped to exactly 1; otherwise it gains 0.1. For
			// example, 0.35 becomes 0.45, and 0.95 becomes 1. A full tank does nothing.
			if (S_busController [GlobalValues.activebus].gas >= 0.9f && S_busController [GlobalValues.activebus].gas != 1) {
				if (PlayerPrefs.GetString ("Audio") == "On") {
					AudioSource.PlayClipAtPoint (CashRegister, S_gameManger.Bus [GlobalValues.activebus].transform.position);
				}
				S_busController [GlobalValues.activebus].gas = 1;
				if (GlobalValues.GameMode != "Tutorial") {
					if (PlayerPrefs.GetFloat ("GameCash") >= 1) {
						PlayerPrefs.SetFloat ("GameCash", PlayerPrefs.GetFloat ("GameCash") - 1);
						S_gameManger.CurrentCoins -= 1;
					}
				}
			} else if (S_busController [GlobalValues.activebus].gas != 1) {
				if (PlayerPrefs.GetString ("Audio") == "On") {
					AudioSource.PlayClipAtPoint (CashRegister, S_gameManger.Bus [GlobalValues.activebus].transform.position);
				}
				S_busController [GlobalValues.activebus].gas += 0.1f;
				if (GlobalValues.GameMode != "Tutorial") {
					if (PlayerPrefs.GetFloat ("GameCash") >= 1) {
						PlayerPrefs.SetFloat ("GameCash", PlayerPrefs.GetFloat ("GameCash") - 1);
						S_gameManger.CurrentCoins -= 1;
					}
				} 
			}
		}
	}
	public void ROSResetBus(){
		// Paid reset for 10 cash, done through the game manager. Only the saved cash is reduced
		// here; CurrentCoins is left unchanged.
		if (PlayerPrefs.GetFloat ("GameCash") >= 10) {
			S_gameManger.ResetBus();
			if (PlayerPrefs.GetString ("Audio") == "On") {
				AudioSource.PlayClipAtPoint (CashRegister, S_gameManger.Bus[GlobalValues.activebus].transform.position);
			}
			PlayerPrefs.SetFloat ("GameCash", PlayerPrefs.GetFloat ("GameCash") - 10);
		}
	}
	public void ROSGasRefill(){
		// Paid refill for 20 cash, only when the tank is empty. The tank is set to half, the ROS
		// panel closes, and both cash values drop by 20.
		if (PlayerPrefs.GetFloat ("GameCash") >= 20 && S_busController [GlobalValues.activebus].gas <= 0) {
			if (PlayerPrefs.GetString ("Audio") == "On") {
				AudioSource.PlayClipAtPoint (CashRegister, S_gameManger.Bus[GlobalValues.activebus].transform.position);
			}
			S_busController [GlobalValues.activebus].gas = 0.5f;
			ROSPanel.SetActive(false );
			BusProblemPanel [0].SetActive(false );
			BusProblemPanel [0].SetActive(false );
			PlayerPrefs.SetFloat ("GameCash", PlayerPrefs.GetFloat ("GameCash") - 20);
			S_gameManger.CurrentCoins -= 20;
		}
	}
	// Wiper
	public void WipeerFuction(){
		// The button colour is the wiper state, white for off and green for on, and each press
		// flips it. Each bus drives its own animator with its own parameters. The green bus sets
		// "WipperOn"; the yellow bus sets "ViperOn" to turn on and "ViperOff" to turn off; the
		// last bus sets "ViperOn" true or false.
		if (GlobalValues.activebus == 0) {
			if (viperButton.GetComponent<Image> ().color == Color.white) {
				S_gameManger.GreenBusWipper.SetBool("WipperOn",true);
				viperButton.GetComponent<Image> ().color = Color.green;
			} else if (viperButton.GetComponent<Image> ().color == Color.green) {
				S_gameManger.GreenBusWipper.SetBool("WipperOn",false);
				viperButton.GetComponent<Image> ().color = Color.white;
			}
		} else if (GlobalValues.activebus == 1) {
			if (viperButton.GetComponent<Image>().color == Color.white) {
				S_gameManger.yellowBusWipper.SetBool("ViperOn", true);
				viperButton.GetComponent<Image>().color = Color.green;
			} else if (viperButton.GetComponent<Image>().color == Color.green) {
				S_gameManger.yellowBusWipper.SetBool("ViperOff", true);
				viperButton.GetComponent<Image>().color = Color.white;
			}
		} else if (GlobalValues.activebus == 2) {
			if (viperButton.GetComponent<Image> ().color == Color.white) {
				S_gameManger.LGreenBusWipper.SetBool("ViperOn",true);
				viperButton.GetComponent<Image> ().color = Color.green;
			} else if (viperButton.GetComponent<Image> ().color == Color.green) {
				S_gameManger.LGreenBusWipper.SetBool("ViperOn",false);
				viperButton.GetComponent<Image> ().color = Color.white;
			}
		}
	}

	// Camera Control
	public void CameraControl(){
		// Moves the active bus's view one step in the order follow, cockpit, top, down-facing,
		// follow, and records the new view in camStatus for DoorFunction. Only the first active
		// camera found is advanced. If none is active, as while the door camera is in use, nothing
		// changes.
		if ( followCam [ GlobalValues.activebus ].activeSelf) {
			camStatus [ 0 ] = true;
			camStatus [ 1 ] = false;
			camStatus [ 2 ] = false;
			camStatus [ 3 ] = false;
			cockPitcam [GlobalValues.activebus ].SetActive (true);
			followCam [GlobalValues.activebus ].SetActive (false);
		}
		else if ( cockPitcam[GlobalValues.activebus ].activeSelf) {
			camStatus [ 0 ] = false;
			camStatus [ 1 ] = true;
			camStatus [ 2 ] = false;
			camStatus [ 3 ] = false;
			topCam [GlobalValues.activebus ].SetActive (true);
			cockPitcam [GlobalValues.activebus ].SetActive (false);
		} else if ( topCam[GlobalValues.activebus ].activeSelf) {
			camStatus [ 0 ] = false;
			camStatus [ 1 ] = false;
			camStatus [ 2 ] = true;
			camStatus [ 3 ] = false;
			downFacingCam [ GlobalValues.activebus ].SetActive (true);
			topCam [GlobalValues.activebus ].SetActive (false);
		} else if ( downFacingCam[GlobalValues.activebus ].activeSelf) {
			camStatus [ 0 ] = false;
			camStatus [ 1 ] = false;
			camStatus [ 2 ] = false;
			camStatus [ 3 ] = true;
			followCam [GlobalValues.activebus ].SetActive (true);
			downFacingCam [ GlobalValues.activebus ].SetActive (false);
		}
	}
	// Indicator
	public void rightIndicator(){
		// Switching on cancels the left indicator: its button sprite is reset, the old image is
		// whitened and leftIndicatorSts is set true. image then moves to the right indicator and
		// is coloured orange (253, 141, 6) with full alpha, so BlinkRight starts by turning it
		// dark. When audio is on, the indicator clip loops on the bus's audio source.
		if (rightIndicatorSts) {
			rightIndicatorSts = false;
			IndicatorLeftButton.image.overrideSprite = leftGearupImage;
			if (PlayerPrefs.GetString ("Audio") == "On") {
				audiolistener [ GlobalValues.activebus ].GetComponent<AudioSource> ().clip = IndicatorLR;
				audiolistener [ GlobalValues.activebus ].GetComponent<AudioSource>().loop = true ;
				audiolistener [ GlobalValues.activebus ].GetComponent<AudioSource> ().enabled = true;
			}
			image.color = new Color32 (255, 255, 255, 255);
			leftIndicatorSts = true;
			image = rightIndicatorImage;

			IndicatorRightButton.image.overrideSprite = rightGearDownImage;
			image.color = new Color32 (253, 141, 6, 255);
			StopBlinking ();
			blink = StartCoroutine (BlinkRight ());
		} else {
			// Turning off silences the looping indicator clip on the active bus's audio source and
			// stops the blinking through StopBlinking.
			audiolistener [ GlobalValues.activebus ].GetComponent<AudioSource> ().enabled = false;
			IndicatorRightButton.image.overrideSprite = rightGearUpImage;
			image.color = new Color32 (255, 255, 255, 255);
			StopBlinking ();
			rightIndicatorSts = true;
		}
	}
	/// <summary>
	/// Mirror of rightIndicator for the left side. Switching on first resets the right button and
	/// its flag, then blinks the left image and lamp.
	/// </summary>
	public void LeftIndicatorButton(){
		if (leftIndicatorSts) {
			if (PlayerPrefs.GetString ("Audio") == "On") {
				audiolistener [ GlobalValues.activebus ].GetComponent<AudioSource> ().clip = IndicatorLR;
				audiolistener [ GlobalValues.activebus ].GetComponent<AudioSource> ().enabled = true;
				audiolistener [ GlobalValues.activebus ].GetComponent<AudioSource>().loop = true ;
			}
			leftIndicatorSts = false;
			IndicatorRightButton.image.overrideSprite = rightGearUpImage;
			image.color = new Color32 (255, 255, 255, 255);
			rightIndicatorSts = true;
			image = leftIndicatorImage;
			IndicatorLeftButton.image.overrideSprite = leftGearDownImage;
			image.color = new Color32 (253, 141, 6, 255);
			StopBlinking ();
			blink = StartCoroutine (BlinkLeft ());
		} else {
			audiolistener [ GlobalValues.activebus ].GetComponent<AudioSource> ().enabled = false;
			IndicatorLeftButton.image.overrideSprite = leftGearupImage;
			image.color = new Color32 (255, 255, 255, 255);
			StopBlinking ();
			leftIndicatorSts = true;
		}
	}
	// The running BlinkLeft or BlinkRight.
	Coroutine blink;
	/// <summary>
	/// Ends the running blinker and puts both lights out. Other coroutines, such as a pending gate
	/// close, go on.
	/// </summary>
	private void StopBlinking() {
		if (blink != null) {
			StopCoroutine (blink);
		}
		leftLight [ GlobalValues.activebus ].intensity = 0;
		rightLight [ GlobalValues.activebus ].intensity = 0;
	}
	/// <summary>
	/// Reads the image alpha as text. "1" turns the image and the left lamp off and "0" turns them
	/// on, each state held 0.2 seconds, so a full blink takes 0.4 seconds. Starting from the orange
	/// colour, alpha is 1, so the first 0.2 seconds are dark. Runs until StopBlinking stops it.
	/// </summary>
	IEnumerator BlinkLeft() {
		while (true) {
			switch (image.color.a.ToString ()) {
			case "0":
				image.color = new Color(image.color.r, image.color.g, image.color.b, 1f);
				leftLight [ GlobalValues.activebus ].intensity = 1;
				yield return new WaitForSeconds(0.2f);
				break;
			case "1":
				image.color = new Color(image.color.r, image.color.g, image.color.b, 0f);
				leftLight [ GlobalValues.activebus ].intensity = 0;
				yield return new WaitForSeconds(0.2f);
				break;
			}
		}
	}
	/// <summary>
	/// The same cycle as BlinkLeft, driving the right lamp.
	/// </summary>
	IEnumerator BlinkRight() {
		while (true) {
			switch (image.color.a.ToString ()) {
			case "0":
				image.color = new Color(image.color.r, image.color.g, image.color.b, 1f);
				rightLight [ GlobalValues.activebus ].intensity = 1;
				yield return new WaitForSeconds(0.2f);
				break;
			case "1":
				image.color = new Color(image.color.r, image.color.g, image.color.b, 0f);
				rightLight [ GlobalValues.activebus ].intensity = 0;
				yield return new WaitForSeconds(0.2f);
				break;
			}
		}
	}
	//Reload the same level
	public void ReloadSameLevel(){
		// Saves progress and then reloads the level scene. The interstitial shows first when
		// "NoAds" is "False".
		if (PlayerPrefs.GetString ( "NoAds" ) == "False") {
			ShowBanner ();
		}
		Time.timeScale = 1;
		// Finds the first locked button in the current route group whose LevelCheck flag is set,
		// then unlocks one more level and adds 0.06666667 to "Route"; the 15 LevelCheck flags
		// together add about 1. Example: in route One, with LevelButtons1[1] locked and
		// LevelCheck[0] set, "Level1" rises by one. A group's last level opens the next group only
		// while that group is at 0 or below. The third group's last level only adds to Route.
		if (GlobalValues.RouteMode == "One") {
			if (!LevelButtons1 [1].interactable && S_gameManger.LevelCheck[0]) {
				PlayerPrefs.SetInt ("Level1", PlayerPrefs.GetInt ("Level1") + 1);
				PlayerPrefs.SetFloat ("Route", PlayerPrefs.GetFloat ("Route") + 0.06666667f);
			} else if (!LevelButtons1 [2].interactable && S_gameManger.LevelCheck[1]) {
				PlayerPrefs.SetInt ("Level1", PlayerPrefs.GetInt ("Level1") + 1);
				PlayerPrefs.SetFloat ("Route", PlayerPrefs.GetFloat ("Route") + 0.06666667f);
			} else if (!LevelButtons1 [3].interactable && S_gameManger.LevelCheck[2]) {
				PlayerPrefs.SetInt ("Level1", PlayerPrefs.GetInt ("Level1") + 1);
				PlayerPrefs.SetFloat ("Route", PlayerPrefs.GetFloat ("Route") + 0.06666667f);
			} else if (!LevelButtons1 [4].interactable && S_gameManger.LevelCheck[3]) {
				PlayerPrefs.SetInt ("Level1", PlayerPrefs.GetInt ("Level1") + 1);
				PlayerPrefs.SetFloat ("Route", PlayerPrefs.GetFloat ("Route") + 0.06666667f);
			} else if (!LevelButtons1 [5].interactable && S_gameManger.LevelCheck[4]) {
				PlayerPrefs.SetInt ("Level1", PlayerPrefs.GetInt ("Level1") + 1);
				PlayerPrefs.SetFloat ("Route", PlayerPrefs.GetFloat ("Route") + 0.06666667f);
			} else if (S_gameManger.LevelCheck[5]) {
				if (PlayerPrefs.GetInt ("Level2") <= 0) {
					PlayerPrefs.SetInt ("Level2", 1);
					PlayerPrefs.SetFloat ("Route", PlayerPrefs.GetFloat ("Route") + 0.06666667f);
				}
			}
		} else if (GlobalValues.RouteMode == "Two") {
			if (!LevelButtons2 [1].interactable && S_gameManger.LevelCheck[6]) {
				PlayerPrefs.SetFloat ("Route", PlayerPrefs.GetFloat ("Route") + 0.06666667f);
				PlayerPrefs.SetInt ("Level2", PlayerPrefs.GetInt ("Level2") + 1);
			} else if (!LevelButtons2 [2].interactable && S_gameManger.LevelCheck[7]) {
				PlayerPrefs.SetFloat ("Route", PlayerPrefs.GetFloat ("Route") + 0.06666667f);
				PlayerPrefs.SetInt ("Level2", PlayerPrefs.GetInt ("Level2") + 1);
			} else if (!LevelButtons2 [3].interactable && S_gameManger.LevelCheck[8]) {
				PlayerPrefs.SetFloat ("Route", PlayerPrefs.GetFloat ("Route") + 0.06666667f);
				PlayerPrefs.SetInt ("Level2", PlayerPrefs.GetInt ("Level2") + 1);
			} else if (S_gameManger.LevelCheck[9]) {
				if (PlayerPrefs.GetInt ("Level3") <= 0) {
					PlayerPrefs.SetInt ("Level3", 1);
					PlayerPrefs.SetFloat ("Route", PlayerPrefs.GetFloat ("Route") + 0.06666667f);
				}
			}
		} else if (GlobalValues.RouteMode == "Three") {
			if (!LevelButtons3 [1].interactable && S_gameManger.LevelCheck[10]) {
				PlayerPrefs.SetFloat ("Route", PlayerPrefs.GetFloat ("Route") + 0.06666667f);
				PlayerPrefs.SetInt ("Level3", PlayerPrefs.GetInt ("Level3") + 1);
			} else if (!LevelButtons3 [2].interactable && S_gameManger.LevelCheck[11]) {
				PlayerPrefs.SetFloat ("Route", PlayerPrefs.GetFloat ("Route") + 0.06666667f);
				PlayerPrefs.SetInt ("Level3", PlayerPrefs.GetInt ("Level3") + 1);
			} else if (!LevelButtons3 [3].interactable && S_gameManger.LevelCheck[12]) {
				PlayerPrefs.SetFloat ("Route", PlayerPrefs.GetFloat ("Route") + 0.06666667f);
				PlayerPrefs.SetInt ("Level3", PlayerPrefs.GetInt ("Level3") + 1);
			} else if (!LevelButtons3 [4].interactable && S_gameManger.LevelCheck[13]) {
				PlayerPrefs.SetFloat ("Route", PlayerPrefs.GetFloat ("Route") + 0.06666667f);
				PlayerPrefs.SetInt ("Level3", PlayerPrefs.GetInt ("Level3") + 1);
			} else if ( S_gameManger.LevelCheck[14]) {
				PlayerPrefs.SetFloat ("Route", PlayerPrefs.GetFloat ("Route") + 0.06666667f);
			}
		}
		// Adds the run's XP total from the game manager to "PlayerXp", marks the next load as not
		// a reload, and saves the bus health under "BusHealth".
		PlayerPrefs.SetFloat ("PlayerXp", PlayerPrefs.GetFloat ("PlayerXp") + S_gameManger.GOTotalXP);
		PlayerPrefs.SetString ("levelReload", "No");
		PlayerPrefs.SetFloat ("BusHealth", S_busController [GlobalValues.activebus].BusHealth);
		SceneManager.LoadScene (1);
	}
	// Head Light
	public void HeadLight(){
		// The stored value names the setting this press applies. "Low" applies a short wide beam
		// (range 30, 80°, intensity 6) and moves to "High". "High" applies a long narrow beam (80,
		// 45°, 7) and moves to "Off". "Off" disables both lights and moves to "Low". Any other
		// value does nothing.
		if (GlobalValues.HeadLight == "Low") {
			leftHeadLight[ GlobalValues.activebus ].enabled = true;
			rightHeadLight[ GlobalValues.activebus ].enabled = true;
			leftHeadLight[ GlobalValues.activebus ].range = 30;
			leftHeadLight[ GlobalValues.activebus ].spotAngle = 80;
			leftHeadLight[ GlobalValues.activebus ].intensity = 6;
			rightHeadLight[ GlobalValues.activebus ].range = 30;
			rightHeadLight[ GlobalValues.activebus ].spotAngle = 80;
			rightHeadLight[ GlobalValues.activebus ].intensity = 6;
			GlobalValues.HeadLight = "High";
		} else if (GlobalValues.HeadLight == "High") {
			leftHeadLight[ GlobalValues.activebus ].enabled = true;
			rightHeadLight[ GlobalValues.activebus ].enabled = true;
			leftHeadLight[ GlobalValues.activebus ].range = 80;
			leftHeadLight[ GlobalValues.activebus ].spotAngle = 45;
			leftHeadLight[ GlobalValues.activebus ].intensity = 7;
			rightHeadLight[ GlobalValues.activebus ].range = 80;
			rightHeadLight[ GlobalValues.activebus ].spotAngle = 45;
			rightHeadLight[ GlobalValues.activebus ].intensity = 7;
			GlobalValues.HeadLight = "Off";
		} else if (GlobalValues.HeadLight == "Off") {
			leftHeadLight[ GlobalValues.activebus ].enabled = false;
			rightHeadLight[ GlobalValues.activebus ].enabled = false;
			GlobalValues.HeadLight = "Low";
		}
	}
	//gamemode1 or 2 completed panel close button this  fnction calls
	public void LevelUIClose(){
		// Closes a completion panel and returns to scene 0. In the tutorial it also sets the last
		// step, hides the step popups and saves "Tutorial" as "No".
		Time.timeScale = 1;
		if (GlobalValues.GameMode == "Tutorial") {
			S_gameManger.TutorialSteps = 7;
			for (int i = 0; i < S_gameManger.TutorialsSteps.Length; i++) {
				S_gameManger.TutorialsSteps [i].SetActive (false);
			}
			PlayerPrefs.SetString ("Tutorial", "No");
		}
		SceneManager.LoadScene (0);
	}
	//Brake mode and gas mode switch
	public void gear(){
		// Swaps between the gas button and the brake button and records the choice in GearCheck.
		// Update keeps the two buttons matching GearUp and GearDown every frame.
		if (GearUp.activeSelf) {
			GearUp.SetActive (false);
			breakebutton.SetActive (true);
			GearDown.SetActive (true);
			gasButton.SetActive (false);
			GearCheck = "break";
		} else if (GearDown.activeSelf) {
			GearUp.SetActive (true);
			breakebutton.SetActive (false);
			gasButton.SetActive (true);
			GearDown.SetActive (false);
			GearCheck = "gas";
		}

	}

	//when pausebutton is clicked Function
	public void PausemenuClicked(){
		// Pausing mutes every audio source and the listener found in the scene, and freezes time.
		// resumeButton turns them back on only when "Audio" is "On", so a muted game stays muted.
		FindObjectOfType<AudioListener> ().enabled = false;
		AudioSource[] audioSources = FindObjectsOfType <AudioSource> ();
		for (int i = 0; i < audioSources.Length; i++) {
			audioSources [i].enabled = false;
		}
		GlobalValues.pausemenu = true;
		pauseMenu.SetActive (true);
		Time.timeScale = 0;
		S_gameManger.rccControlPanel.SetActive (false);
	}
	/// <summary>
	/// Clears GlobalValues.pausemenu, hides the menu, restores normal time and shows the driving
	/// controls again.
	/// </summary>
	public void resumeButton(){
		if (PlayerPrefs.GetString ("Audio") == "On") {
			FindObjectOfType<AudioListener> ().enabled = true;
			AudioSource[] audioSources = FindObjectsOfType <AudioSource> ();
			for (int i = 0; i < audioSources.Length; i++) {
				audioSources [i].enabled = true;
			}
		}
		GlobalValues.pausemenu = false;
		pauseMenu.SetActive (false);
		Time.timeScale = 1;
		S_gameManger.rccControlPanel.SetActive (true);
	}
	// Game Over and PauseButton Home
	public void GameOverHomeButton(){
		// Applies the same progress rules as ReloadSameLevel, then returns to scene 0. Here the
		// interstitial is shown after progress is saved.
		Time.timeScale = 1;
		if (GlobalValues.RouteMode == "One") {
			if (!LevelButtons1 [1].interactable && S_gameManger.LevelCheck[0]) {
				PlayerPrefs.SetInt ("Level1", PlayerPrefs.GetInt ("Level1") + 1);
				PlayerPrefs.SetFloat ("Route", PlayerPrefs.GetFloat ("Route") + 0.06666667f);
			} else if (!LevelButtons1 [2].interactable && S_gameManger.LevelCheck[1]) {
				PlayerPrefs.SetInt ("Level1", PlayerPrefs.GetInt ("Level1") + 1);
				PlayerPrefs.SetFloat ("Route", PlayerPrefs.GetFloat ("Route") + 0.06666667f);
			} else if (!LevelButtons1 [3].interactable && S_gameManger.LevelCheck[2]) {
				PlayerPrefs.SetInt ("Level1", PlayerPrefs.GetInt ("Level1") + 1);
				PlayerPrefs.SetFloat ("Route", PlayerPrefs.GetFloat ("Route") + 0.06666667f);
			} else if (!LevelButtons1 [4].interactable && S_gameManger.LevelCheck[3]) {
				PlayerPrefs.SetInt ("Level1", PlayerPrefs.GetInt ("Level1") + 1);
				PlayerPrefs.SetFloat ("Route", PlayerPrefs.GetFloat ("Route") + 0.06666667f);
			} else if (!LevelButtons1 [5].interactable && S_gameManger.LevelCheck[4]) {
				PlayerPrefs.SetInt ("Level1", PlayerPrefs.GetInt ("Level1") + 1);
				PlayerPrefs.SetFloat ("Route", PlayerPrefs.GetFloat ("Route") + 0.06666667f);
			} else if (S_gameManger.LevelCheck[5]) {
				if (PlayerPrefs.GetInt ("Level2") <= 0) {
					PlayerPrefs.SetInt ("Level2", 1);
					PlayerPrefs.SetFloat ("Route", PlayerPrefs.GetFloat ("Route") + 0.06666667f);
				}
			}
		} else if (GlobalValues.RouteMode == "Two") {
			if (!LevelButtons2 [1].interactable && S_gameManger.LevelCheck[6]) {
				PlayerPrefs.SetFloat ("Route", PlayerPrefs.GetFloat ("Route") + 0.06666667f);
				PlayerPrefs.SetInt ("Level2", PlayerPrefs.GetInt ("Level2") + 1);
			} else if (!LevelButtons2 [2].interactable && S_gameManger.LevelCheck[7]) {
				PlayerPrefs.SetFloat ("Route", PlayerPrefs.GetFloat ("Route") + 0.06666667f);
				PlayerPrefs.SetInt ("Level2", PlayerPrefs.GetInt ("Level2") + 1);
			} else if (!LevelButtons2 [3].interactable && S_gameManger.LevelCheck[8]) {
				PlayerPrefs.SetFloat ("Route", PlayerPrefs.GetFloat ("Route") + 0.06666667f);
				PlayerPrefs.SetInt ("Level2", PlayerPrefs.GetInt ("Level2") + 1);
			} else if ( S_gameManger.LevelCheck[9]) {
				if (PlayerPrefs.GetInt ("Level3") <= 0) {
					PlayerPrefs.SetInt ("Level3", 1);
					PlayerPrefs.SetFloat ("Route", PlayerPrefs.GetFloat ("Route") + 0.06666667f);
				}
			}
		} else if (GlobalValues.RouteMode == "Three") {
			if (!LevelButtons3 [1].interactable && S_gameManger.LevelCheck[10]) {
				PlayerPrefs.SetFloat ("Route", PlayerPrefs.GetFloat ("Route") + 0.06666667f);
				PlayerPrefs.SetInt ("Level3", PlayerPrefs.GetInt ("Level3") + 1);
			} else if (!LevelButtons3 [2].interactable && S_gameManger.LevelCheck[11]) {
				PlayerPrefs.SetFloat ("Route", PlayerPrefs.GetFloat ("Route") + 0.06666667f);
				PlayerPrefs.SetInt ("Level3", PlayerPrefs.GetInt ("Level3") + 1);
			} else if (!LevelButtons3 [3].interactable && S_gameManger.LevelCheck[12]) {
				PlayerPrefs.SetFloat ("Route", PlayerPrefs.GetFloat ("Route") + 0.06666667f);
				PlayerPrefs.SetInt ("Level3", PlayerPrefs.GetInt ("Level3") + 1);
			} else if (!LevelButtons3 [4].interactable && S_gameManger.LevelCheck[13]) {
				PlayerPrefs.SetFloat ("Route", PlayerPrefs.GetFloat ("Route") + 0.06666667f);
				PlayerPrefs.SetInt ("Level3", PlayerPrefs.GetInt ("Level3") + 1);
			} else if ( S_gameManger.LevelCheck[14]) {
				PlayerPrefs.SetFloat ("Route", PlayerPrefs.GetFloat ("Route") + 0.06666667f);
			}
		}
		PlayerPrefs.SetFloat ("PlayerXp", PlayerPrefs.GetFloat ("PlayerXp") + S_gameManger.GOTotalXP);
		if (PlayerPrefs.GetString ( "NoAds" ) == "False") {
			ShowBanner ();
		}
		PlayerPrefs.SetString ("levelReload", "No");
		PlayerPrefs.SetFloat ("BusHealth", S_busController [GlobalValues.activebus].BusHealth);
		SceneManager.LoadScene (0);
	}
	//RestartButton Function for gameOver and gamePause
	public  void RestartButton(){
		// Restarts the current level. It resets the door, gear and panels, marks the load as a
		// reload in both GlobalValues and PlayerPrefs, starts the async load of scene 1, and turns
		// the engine off if it is running.
		if (PlayerPrefs.GetString ( "NoAds" ) == "False") {
			ShowBanner ();
		}
		BusDoorKnob [0].SetActive(false);
		BusDoorKnob [ 1 ].SetActive(false);
		S_gameManger.rccControlPanel.SetActive (false);
		S_gameManger.GameOverPanel.SetActive (false);
		GearUp.SetActive (true);
		GearDown.SetActive (false);
		breakebutton.SetActive (false);
		gasButton.SetActive (true);
		GearCheck = "gas";
		GlobalValues.LevelReload = "Yes";
		PlayerPrefs.SetString ("levelReload","Yes");
		StartCoroutine (LoadScene());
		if (GearDown.activeSelf) {
			GearDown.SetActive (false);
			GearUp.SetActive (true);
		}
		if (S_rccController [GlobalValues.activebus].engineRunning) {
			S_rccController [GlobalValues.activebus].KillOrStartEngine ();
		}
		// For each set LevelCheck flag i, stores "Level" plus i + 1 and loads scene 1. The checks
		// are not exclusive, so with several flags set the highest index decides the stored level
		// name.
		if (S_gameManger.LevelCheck [ 0 ]) {
			Time.timeScale = 1;
			GlobalValues.Level = "Level1";
			SceneManager.LoadScene (1);
			RCCCarControllerV2.levelResetCheck = true;
		}
		if (S_gameManger.LevelCheck [ 1 ]) {
			Time.timeScale = 1;
			GlobalValues.Level = "Level2";
			SceneManager.LoadScene (1);
			RCCCarControllerV2.levelResetCheck = true;
		}
		if (S_gameManger.LevelCheck [ 2 ]) {
			Time.timeScale = 1;
			GlobalValues.Level = "Level3";
			SceneManager.LoadScene (1);
			RCCCarControllerV2.levelResetCheck = true;
		}
		if (S_gameManger.LevelCheck [ 3 ]) {
			Time.timeScale = 1;
			GlobalValues.Level = "Level4";
			SceneManager.LoadScene (1);
			RCCCarControllerV2.levelResetCheck = true;
		}
		if (S_gameManger.LevelCheck [ 4 ]) {
			Time.timeScale = 1;
			GlobalValues.Level = "Level5";
			SceneManager.LoadScene (1);
			RCCCarControllerV2.levelResetCheck = true;
		}
		if (S_gameManger.LevelCheck [ 5 ]) {
			Time.timeScale = 1;
			GlobalValues.Level = "Level6";
			SceneManager.LoadScene (1);
			RCCCarControllerV2.levelResetCheck = true;
		}
		if (S_gameManger.LevelCheck [ 6 ]) {
			Time.timeScale = 1;
			SceneManager.LoadScene (1);
			GlobalValues.Level = "Level7";
			RCCCarControllerV2.levelResetCheck = true;
		}
		if (S_gameManger.LevelCheck [ 7 ]) {
			Time.timeScale = 1;
			SceneManager.LoadScene (1);
			GlobalValues.Level = "Level8";
			RCCCarControllerV2.levelResetCheck = true;
		}
		if (S_gameManger.LevelCheck [ 8 ]) {
			Time.timeScale = 1;
			SceneManager.LoadScene (1);
			GlobalValues.Level = "Level9";
			RCCCarControllerV2.levelResetCheck = true;

		}
		if (S_gameManger.LevelCheck [ 9 ]) {
			Time.timeScale = 1;
			GlobalValues.Level = "Level10";
			SceneManager.LoadScene (1);
			RCCCarControllerV2.levelResetCheck = true;
		}
		if (S_gameManger.LevelCheck [ 10 ]) {
			Time.timeScale = 1;
			SceneManager.LoadScene (1);
			GlobalValues.Level = "Level11";
			RCCCarControllerV2.levelResetCheck = true;
		}
		if (S_gameManger.LevelCheck [ 11 ]) {
			Time.timeScale = 1;
			SceneManager.LoadScene (1);
			GlobalValues.Level = "Level12";
			RCCCarControllerV2.levelResetCheck = true;
		}
		if (S_gameManger.LevelCheck [ 12 ]) {
			Time.timeScale = 1;
			SceneManager.LoadScene (1);
			GlobalValues.Level = "Level13";
			RCCCarControllerV2.levelResetCheck = true;

		}
		if (S_gameManger.LevelCheck [ 13 ]) {
			Time.timeScale = 1;
			SceneManager.LoadScene (1);
			GlobalValues.Level = "Level14";
			RCCCarControllerV2.levelResetCheck = true;
		}
		if (S_gameManger.LevelCheck [ 14 ]) {
			Time.timeScale = 1;
			SceneManager.LoadScene (1);
			GlobalValues.Level = "Level15";
			RCCCarControllerV2.levelResetCheck = true;
		}
	}

	// gamemode Panel Button MINIMAP and FREE
	public void MiniMapCloseButton(){
		// In "MiniMap" mode, closing returns to scene 0 through the loading screen. In the three
		// driving modes it hides the big map and undoes the half speed set by MiniMapExpand. Other
		// modes do nothing.
		if (GlobalValues.GameMode == "MiniMap") {
			StartCoroutine (LoadSceneOne());
		} else if (GlobalValues.GameMode == "Free" || GlobalValues.GameMode == "Carrior" || GlobalValues.GameMode == "Tutorial") {
			Time.timeScale = 1;
			MiniMapPanel.SetActive(false );
		}
	}

	void Update(){
		// In cockpit view the driver model is hidden and, for the "DRain" and "NRain" seasons,
		// screen drops are shown. Every other view restores the driver and hides the drops.
		if (cockPitcam [ GlobalValues.activebus ].activeSelf) {
			Drivers [ GlobalValues.activebus ].SetActive (false);
			if (GlobalValues.SeasonMode == "DRain" || GlobalValues.SeasonMode == "NRain") {
				S_gameManger.ScreenDrops [ GlobalValues.activebus ].SetActive (true);
			}
		} else {
			Drivers [ GlobalValues.activebus ].SetActive (true);
			 S_gameManger.ScreenDrops [ GlobalValues.activebus ].SetActive (false);
		}
		// Rewrites all labels every frame from "Lang". Any value outside 1 to 10, including 0 for
		// a missing key, leaves them as last written.
		if (PlayerPrefs.GetInt ("Lang") == 1) {
			Language1 ();
		} else if (PlayerPrefs.GetInt ("Lang") == 2) {
			Language2 ();
		} else if (PlayerPrefs.GetInt ("Lang") == 3) {
			Language3 ();
		} else if (PlayerPrefs.GetInt ("Lang") == 4) {
			Language4 ();
		} else if (PlayerPrefs.GetInt ("Lang") == 5) {
			Language5 ();
		} else if (PlayerPrefs.GetInt ("Lang") == 6) {
			Language6 ();
		} else if (PlayerPrefs.GetInt ("Lang") == 7) {
			Language7 ();
		} else if (PlayerPrefs.GetInt ("Lang") == 8) {
			Language8 ();
		} else if (PlayerPrefs.GetInt ("Lang") == 9) {
			Language9 ();
		} else if (PlayerPrefs.GetInt ("Lang") == 10) {
			Language10 ();
		}
		// Releasing A, B or C adds one to "Level1", "Level2" or "Level3". Holding Q marks every
		// stop of the active bus as reached.
		if( Input.GetKeyUp( KeyCode.A)){
			PlayerPrefs.SetInt ("Level1", PlayerPrefs.GetInt ("Level1") + 1);
		}
		if (Input.GetKeyUp (KeyCode.B)) {
			PlayerPrefs.SetInt ("Level2", PlayerPrefs.GetInt ("Level2") + 1);
		}
		if (Input.GetKeyUp (KeyCode.C)) {
			PlayerPrefs.SetInt ("Level3", PlayerPrefs.GetInt ("Level3") + 1);
		}
		if (Input.GetKey (KeyCode.Q)) {
			for (int i = 0; i < S_busController [ GlobalValues.activebus ].totalStops.Length; i++) {
				S_busController[GlobalValues.activebus].totalStops[ i ] = true;
			}
		}
		// The door knobs show only while the bus controller reports the bus is at a stop.
		if (S_busController [ GlobalValues.activebus ].busStopCol) {
			BusDoorKnob [ 0 ].SetActive(true);
			BusDoorKnob [ 1 ].SetActive(true);
		} else {
			BusDoorKnob [ 0 ].SetActive(false);
			BusDoorKnob [ 1 ].SetActive(false);
		}

		if (S_rccController [ GlobalValues.activebus ].engineRunning) {
			StartButton.color = Color.green;
		} else if (!S_rccController [ GlobalValues.activebus ].engineRunning) {
			StartButton.color = Color.red;
		}

		// The warning loop starts when health or fuel is at 0.2 or below. It stops once either
		// value is at least 0.25 and neither is at 0.2 or below. Between 0.2 and 0.25 nothing
		// changes, which keeps it from flickering. Only the warning clip is stopped, so the
		// indicator's clip plays on.
		if(S_busController [GlobalValues.activebus].BusHealth <= 0.2f || S_busController [GlobalValues.activebus].gas <= 0.2f){
			if (PlayerPrefs.GetString ("Audio") == "On") {
				audiolistener [GlobalValues.activebus].GetComponent<AudioSource>().clip = warningSound;
				audiolistener [GlobalValues.activebus].GetComponent<AudioSource>().loop = true;
				audiolistener [GlobalValues.activebus].GetComponent<AudioSource>().enabled = true;
			}
		}else if((S_busController [GlobalValues.activebus].BusHealth >= 0.25f || S_busController [GlobalValues.activebus].gas >= 0.25f) && audiolistener [GlobalValues.activebus].GetComponent<AudioSource>().clip == warningSound) {
			audiolistener [GlobalValues.activebus].GetComponent<AudioSource>().enabled = false;
		}

		// Counters and bars are read straight from the game manager, the saved cash and the bus
		// controller. Health and gas drive fillAmount, which Unity clamps to the range 0 to 1.
		CurrentXp.text = S_gameManger.currentXp + "";
		U_CompletedStops.text = S_gameManger.L_CompletedStops+"";
		U_TotalStops.text =	S_gameManger.L_TotalStops+"";
		F_TotalInGameCash.text = PlayerPrefs.GetFloat ("GameCash")+"";
		C_currentCash.text = PlayerPrefs.GetFloat ("GameCash")+"";
		busHealth.fillAmount = S_busController [GlobalValues.activebus].BusHealth;
		if (GlobalValues.GameMode == "Free") {
			freeBusHealthBar.fillAmount = S_busController [GlobalValues.activebus].BusHealth;
			TotalXp.text = PlayerPrefs.GetFloat ("PlayerXp")+ "";
		}
		GasBar.fillAmount = S_busController [GlobalValues.activebus].gas;
		// passengerDisabled mirrors whether the first passenger slot of the active bus is hidden;
		// DoorFunction requires it to be true to close the door.
		if (GlobalValues.activebus == 0) {
			if (!passengers1 [ 0 ].activeSelf) {
				passengerDisabled = true;
			} if (passengers1 [ 0 ].activeSelf) {
				passengerDisabled = false;
			}
		} else if (GlobalValues.activebus == 1) {
			if (!passengers2 [ 0 ].activeSelf) {
				passengerDisabled = true;
			} if (passengers2 [ 0 ].activeSelf) {
				passengerDisabled = false;
			}
		} else if (GlobalValues.activebus == 2) {
			if (!passengers3 [ 0 ].activeSelf) {
				passengerDisabled = true;
			} if (passengers3 [ 0 ].activeSelf) {
				passengerDisabled = false;
			}
		}
		if (GearUp.activeSelf) {
			gasButton.SetActive (true);
			breakebutton.SetActive (false);
		} else if (GearDown.activeSelf) {
			gasButton.SetActive (false);
			breakebutton.SetActive (true);
		}
		// Escape toggles the pause menu through the game manager's audio methods. Unlike
		// PausemenuClicked and resumeButton, this path leaves GlobalValues.pausemenu unchanged.
		if (Input.GetKeyUp (KeyCode.Escape)) {
			if (pauseMenu.activeSelf) {
				pauseMenu.SetActive (false);
				S_gameManger.EnAbleAudioSource ();
				Time.timeScale = 1;
				S_gameManger.rccControlPanel.SetActive (true);
			} else if(!pauseMenu.activeSelf){
				pauseMenu.SetActive (true);
				S_gameManger.DisAbleAudioSource ();
				Time.timeScale = 0;
				S_gameManger.rccControlPanel.SetActive (false);
			}
		}
	}
}
