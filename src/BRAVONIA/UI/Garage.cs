/*
 * Drives the garage scene, where the player scrolls through cars, previews guns and saws, buys
 * locked items and starts a run. Scroller callbacks such as BuyCarDragEnd, GunDragEnd and
 * SawDragEnd only write the wanted part names into the *_InCustom fields. Each frame,
 * ChangePartsDetect compares those names with the old* names of what is actually built on the car
 * and starts one station hand animation for the first difference. ChangeParts then builds the new
 * part, and the isChange* flags and running hands keep the play button locked until every swap is
 * done. The rest wires tutorial triggers and debug helpers to the shared Main and InGame
 * singletons.
 */
namespace BRAVONIA.UI {
	using DG.Tweening;
	using milaTor.Widget;
	using GameDataEditor;
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.UI;
	public class Garage : GameDataInit {
		public const string menuAnalyticsName = "garage";

		public bool inNomalGarage = true;
		public Button playButton;
		/// <summary>
		/// 引导解锁后延迟开放
		/// </summary>
		public float finishUpDatePlayButtonDelay = 1f;
		/// <summary>
		/// Countdown in unscaled seconds; any negative value means no wait is pending, so -1 leaves
		/// the play button free from the start.
		/// </summary>
		[SerializeField, ReadOnly]
		float finishUpDatePlayButtonDelayLeft = -1f;

		/// <summary>
		/// Car records loaded from Main; nowCar is an index into this list, so it must be refreshed
		/// whenever the list is reloaded.
		/// </summary>
		public List<GDECarData> cars = new List<GDECarData>();
		public int nowCar;
		public BuyCarControl carControl;

		public BuyCarWeaponControl gunControl;
		public BuyCarWeaponControl sawControl;

		public static Garage single;

		public GameObject item;
		public GameObject car;
		public string upgradeSoundEffect = "upgrade";
		public float upgradeEffectUpOffset = 0.05f;
		/// <summary>
		/// The old* names describe the parts currently built on the car, while the *_InCustom names
		/// hold the player's preview choice; ChangePartsDetect starts a swap whenever a pair
		/// differs.
		/// </summary>
		string oldNowCarBodyName = "";
		public string oldNowSawName = "";
		public string oldNowGunName = "";
		public string nowCarName_InCustom = "";
		public string nowSawName_InCustom = "";
		public string nowGunName_InCustom = "";

		public GameObject gun;
		public GameObject saw;
		public Car carScript;
		/// <summary>
		/// Each isChange* flag is raised when a swap starts and cleared in ChangeParts; the
		/// matching *Runing field mirrors the station hand each frame for Inspector display.
		/// </summary>
		public bool isChangeCarBody;
		[SerializeField, ReadOnly]
		bool isChangeCarBodyRuning;
		public bool isChangeSaw;
		[SerializeField, ReadOnly]
		bool isChangeSawRuning;
		public bool isChangeGun;
		[SerializeField, ReadOnly]
		bool isChangeGunRuning;

		public Station station;

		public GarageUIShowHideManage uiManager;

		public RefitPanelControl refitPanelControl;
		public CarCardShow carCardShow;
		public UpgradePanel upgradePanel;
		public RefitBuyButton refitBuyButton;
		public int stationNumber = 1;

		public int garageLevel = 1;
		[I2.Loc.TermsPopup("")]
		public List<string> garageLevelNames = new List<string>();
		I2.Loc.Localize garageNameTextLocalize;
		public Text garageNameText;

		public BuyCarPanel BuyCarLock;
		public GarageAD GarageADCard;

		public List<string> dailyMissionKeyList = new List<string>();
		public Transform tempGunsParents;
		/// <summary>
		/// Hides the garage root while keeping its item root active, and hooks the car scroller so
		/// that a finished drag selects a car through BuyCarDragEnd.
		/// </summary>
		public override void GetExData() {
			base.GetExData();
			RegisterValue<bool>(inNomalGarage, "inNomalGarage");
			uiManager.garageRoot.setActive = false;
			uiManager.garageRoot.itemRoot.SetActive(true);
			carControl.scroller.DragEndEvent += BuyCarDragEnd;
			carControl.FreshView(true);
		}

		public override void SetExData(List<EasyPrefabsStringData> list) {
			base.SetExData(list);
		}

		/// <summary>
		/// Restores normal time scale, then schedules the UI refresh 0.1 s later through InitUI,
		/// shows the garage UI after its delay and lets InGame set up the level.
		/// </summary>
		public override void ResetState() {
			base.ResetState();
			TimeManager.scale = 1f;
			InitUI();
			uiManager.garageRoot.setActive = false;
			uiManager.garageRoot.itemRoot.SetActive(true);
			uiManager.DelayShowGarageUI();
			InitGarage();
			FirstPurchaseCheckButton.CheckAllButtonState();
		}

		/// <summary>
		/// Arms the play button lock; with the default 1 s the button stays disabled until about
		/// one real second has passed, because Update compares the countdown against zero.
		/// </summary>
		public void SetPlayButtonInteractableDelay() {
			finishUpDatePlayButtonDelayLeft = finishUpDatePlayButtonDelay;
		}

		void UpdatePlayButtonInteractableDelay() {
			if (finishUpDatePlayButtonDelayLeft >= 0f) {
				// Unscaled delta time keeps the countdown running even when Time.timeScale is
				// changed.
				finishUpDatePlayButtonDelayLeft -= Time.unscaledDeltaTime;
				if (finishUpDatePlayButtonDelayLeft < 0f) {
					//finish
					finishUpDatePlayButtonDelayLeft = -1f;
				}
			}
		}

		/// <summary>
		/// 有未解锁的车则返回true
		/// </summary>
		/// <returns></returns>
		public bool HasCarLockState() {
			// Returns true as soon as any car in the list is locked, and false for an empty list.
			for (int i = 0; i < cars.Count; i++) {
				if (!cars[i].isUnlock) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Stores the level, shows its localized name, records the station number and forwards the
		/// level to the station and the UI manager.
		/// </summary>
		public void SetGarageLevel(int _garageLevel, int _stationNumber) {
			garageLevel = _garageLevel;
			string name = GetGarageLevelName(_garageLevel);
			I2.Loc.Localize.SetText(ref garageNameTextLocalize, garageNameText, name);
			stationNumber = _stationNumber;
			station.SetGarageLevel(_garageLevel);
			uiManager.SetSceneName();
		}

		public string GetGarageLevelName(int _garageLevel) {
			// The index is clamped, so level 0 or below uses the first name and a level past the
			// end uses the last; with three names, level 5 gives Clamp(4, 0, 2) = 2.
			return garageLevelNames[Mathf.Clamp(_garageLevel - 1, 0, garageLevelNames.Count - 1)];
		}

		/// <summary>
		/// Maps grades 1 to 4 onto C, B, A and S; any other number yields "?".
		/// </summary>
		public static string GetCarLevel(int level = 1) {
			string carLevel = "";
			switch (level) {
				case 1:
					carLevel = "C";
					break;
				case 2:
					carLevel = "B";
					break;
				case 3:
					carLevel = "A";
					break;
				case 4:
					carLevel = "S";
					break;
				default:
					carLevel = "?";
					break;
			}
			return carLevel;
		}

		/// <summary>
		/// Test helper that sets all five upgrade levels of every car to 5.
		/// </summary>
		public void SetTestUpgradeInfo() {
			for (int i = 0; i < cars.Count; i++) {
				cars[i].wheellevel = 5;
				cars[i].motolevel = 5;
				cars[i].noslevel = 5;
				cars[i].rotatelevel = 5;
				cars[i].lucklevel = 5;
			}
		}

		/// <summary>
		/// Test helper; each call doubles the speed again, so two calls give four times the speed.
		/// </summary>
		public void SetTestUpgradeSpeed() {
			for (int i = 0; i < cars.Count; i++) {
				cars[i].carSpeed *= 2;
			}
		}

		public void SetTestDailyMission() {
			GDEDailyMissionData data;
			// The step i--, i++ leaves i at 0, so each pass resets and removes the first mission
			// until the list is empty.
			for (int i = 0; i < Main.Sington().dailyMissions.Count; i--, i++) {
				data = Main.Sington().dailyMissions[i];
				Main.Sington().ResetDailyMissionData(ref data);
				Main.Sington().dailyMissions.RemoveAt(i);
				MissionSystem.Sington().RemoveDailyMission(data);
			}
			// Adds each configured mission and sets its tracked counter to one less than the
			// mission's value.
			for (int i = 0; i < dailyMissionKeyList.Count; i++) {
				data = GetNewDailyMission(dailyMissionKeyList[i]);
				Main.Sington().dailyMissions.Add(data);
				MissionSystem.Sington().AddDailyMissionList(data);

				GDEMissionTypeDataKeys key = (GDEMissionTypeDataKeys) Enum.Parse(typeof (GDEMissionTypeDataKeys), data.missionType.Key);
				MissionSystem.Sington()[key] = data.value - 1;
			}
			// Saves only after the whole list has been rebuilt.
			Main.Sington().SaveDailyMissions();
		}

		/// <summary>
		/// Test helper that puts every active daily mission's counter one below its value.
		/// </summary>
		public void TestSetTestDailyMissionAlmostFinish() {
			GDEDailyMissionData data;
			for (int i = 0; i < Main.Sington().dailyMissions.Count; i++) {
				data = Main.Sington().dailyMissions[i];

				GDEMissionTypeDataKeys key = (GDEMissionTypeDataKeys) Enum.Parse(typeof (GDEMissionTypeDataKeys), data.missionType.Key);
				MissionSystem.Sington()[key] = data.value - 1;
			}
		}

		/// <summary>
		/// Marks every daily mission that is not in the active list as both unlocked and rewarded.
		/// </summary>
		public void SetOtherDailayUsed() {
			DataList data = Main.Sington().GetData();
			List<GDEDailyMissionData> othersDailys = data.dailyMissionDatas;
			for (int i = 0; i < othersDailys.Count; i++) {

				if (Main.Sington().dailyMissions.GetElementIndex(othersDailys[i]) == -1) {
					othersDailys[i].isUnlock = true;
					othersDailys[i].isReward = true;
				}
			}
		}

		/// <summary>
		/// 获得新的每日任务资料
		/// </summary>
		/// <returns></returns>
		public GDEDailyMissionData GetNewDailyMission(string key) {
			GDEDailyMissionData data = null;
			List<GDEDailyMissionData> otherDaily;
			DataList userData = Main.Sington().GetData();
			otherDaily = userData.dailyMissionDatas;

			// Takes the first mission record whose key matches.
			for (int i = 0; i < otherDaily.Count; i++) {
				if (otherDaily[i].Key == key) {
					data = otherDaily[i];
					break;
				}
			}
			// initValue is the mission's 1-based position among missions of the same type; a
			// mission that is third of its type gets 2 + 1 = 3.
			data.initValue = Main.GetListIndex<GDEDailyMissionData>(userData.GetDailyMissionsWithTypes(data.missionType), data) + 1;
			return data;
		}

		/// <summary>
		/// Test helper: clears the cooldown of every gun under tempGunsParents and makes each one
		/// fire.
		/// </summary>
		public void TestGunShotEffect() {
			Gun[] guns = tempGunsParents.GetComponentsInChildren<Gun>();
			for (int i = 0; i < guns.Length; i++) {
				if (guns[i].isInCD) {
					guns[i].CDOver();
				}
				guns[i].StartShot();
			}
		}

		public void CheckAndShowStationRewardTutorial() {
			CheckAndShowStationRewardTutorial(0);
		}
		public void CheckAndShowStationRewardTutorial(float additionDelay) {
			// Every tutorial check adds tutorialInterval to the extra delay; the overload without
			// a delay passes 0.
			InGameTutorial.CheckAndShowTutorialTrigger(InGameTutorial.TutorialTarget.StationReward, tutorialInterval + additionDelay);
		}

		public void CheckGunCustomTutorial() {
			CheckGunCustomTutorial(0);
		}

		public void CheckGunCustomTutorial(float additionDelay) {
			InGameTutorial.CheckAndShowTutorialTrigger(InGameTutorial.TutorialTarget.ChangeGunCustom, tutorialInterval + additionDelay);
		}

		/// <summary>
		/// Opens the gun refit view in tutorial mode and blocks clicks for 1.5 s, so input stays
		/// masked until the gun tutorial check runs after the 1 s open time.
		/// </summary>
		public void OpenGunCustomView() {
			refitPanelControl.refitButton.GetTargetButttonState(RefitButton.RefitType.Gun).isInTutorial = true;
			refitPanelControl.refitButton.OpenTargetStateView(RefitButton.RefitType.Gun);

			InGame.single.clickMask.SetMaskTime(refitButtonOpenDuration + .5f);
			DOVirtual.DelayedCall(refitButtonOpenDuration, () => {
				CheckInitShowGunTutorial();
			});
		}
		public void CheckInitShowGunTutorial() {
			InGameTutorial.CheckAndShowTutorialTrigger(InGameTutorial.TutorialTarget.ChangeGun, tutorialInterval);
		}

		public void CheckSawCustomTutorial() {
			CheckSawCustomTutorial(0);
		}

		public void CheckSawCustomTutorial(float additionDelay) {
			InGameTutorial.CheckAndShowTutorialTrigger(InGameTutorial.TutorialTarget.ChangeSawCustom, tutorialInterval + additionDelay);
		}

		/// <summary>
		/// Same sequence as OpenGunCustomView, for the saw refit view.
		/// </summary>
		public void OpenSawCustomView() {
			refitPanelControl.refitButton.GetTargetButttonState(RefitButton.RefitType.Saw).isInTutorial = true;
			refitPanelControl.refitButton.OpenTargetStateView(RefitButton.RefitType.Saw);
			InGame.single.clickMask.SetMaskTime(refitButtonOpenDuration + .5f);
			DOVirtual.DelayedCall(refitButtonOpenDuration, () => {
				CheckInitShowSawTutorial();
			});
		}

		public void CheckInitShowSawTutorial() {
			InGameTutorial.CheckAndShowTutorialTrigger(InGameTutorial.TutorialTarget.ChangeSaw, tutorialInterval);
		}

		public void CheckUpgradeCustomTutorial() {
			CheckUpgradeCustomTutorial(0);
		}

		public void CheckUpgradeCustomTutorial(float additionDelay) {
			InGameTutorial.CheckAndShowTutorialTrigger(InGameTutorial.TutorialTarget.ChangeUpgradeCustom, tutorialInterval + additionDelay);
		}

		/// <summary>
		/// Same sequence for the upgrade view; the upgrade tutorials begin with the wheel step.
		/// </summary>
		public void OpenUpgradeCustomView() {
			refitPanelControl.refitButton.GetTargetButttonState(RefitButton.RefitType.Upgarde).isInTutorial = true;
			refitPanelControl.refitButton.OpenTargetStateView(RefitButton.RefitType.Upgarde);

			InGame.single.clickMask.SetMaskTime(refitButtonOpenDuration + .5f);
			DOVirtual.DelayedCall(refitButtonOpenDuration, () => {
				single.CheckInitShowUpgradeTutorial_wheel();
			});
		}
		public void CheckInitShowUpgradeTutorial_wheel() {
			CheckInitShowUpgradeTutorial(UpgradeButton.upgradeType.wheel, InGameTutorial.TutorialTarget.UpgradeWheel);
		}
		public void CheckInitShowUpgradeTutorial_Moto() {
			CheckInitShowUpgradeTutorial(UpgradeButton.upgradeType.moto, InGameTutorial.TutorialTarget.UpgradeMoto);
		}		
		public void CheckInitShowUpgradeTutorial_Nos() {
			CheckInitShowUpgradeTutorial(UpgradeButton.upgradeType.nos, InGameTutorial.TutorialTarget.UpgradeNos);
		}
		public void CheckInitShowUpgradeTutorial_Rotation() {
			CheckInitShowUpgradeTutorial(UpgradeButton.upgradeType.rotate, InGameTutorial.TutorialTarget.UpgradeRotation);
		}
		public void CheckInitShowUpgradeTutorial_Luck() {
			CheckInitShowUpgradeTutorial(UpgradeButton.upgradeType.luck, InGameTutorial.TutorialTarget.UpgradeLuck);
		}
		/// <summary>
		/// Preselects the matching upgrade in the panel before the tutorial trigger so that the
		/// highlighted control is already chosen.
		/// </summary>
		void CheckInitShowUpgradeTutorial(UpgradeButton.upgradeType upgradeType, InGameTutorial.TutorialTarget tutorialType) {
			upgradePanel.SetTutorialUpdateChoose(upgradeType, tutorialType);
			InGameTutorial.CheckAndShowTutorialTrigger(tutorialType, tutorialInterval);
		}

		public void CheckAndShowMenuButtonTutorial() {
			CheckAndShowMenuButtonTutorial(0);
		}

		public void CheckAndShowMenuButtonTutorial(float additionDelay) {
			InGameTutorial.CheckAndShowTutorialTrigger(InGameTutorial.TutorialTarget.MenuButton, tutorialInterval + additionDelay);
		}


		public void CheckAndShowAchievementButtonTutorial() {
			InGameTutorial.CheckAndShowTutorialTrigger(InGameTutorial.TutorialTarget.AchievementButton, tutorialInterval);
		}

		public void CheckAndShowGameStartAfterUpgradeTutorial() {
			InGameTutorial.CheckAndShowTutorialTrigger(InGameTutorial.TutorialTarget.GameStartAfterUpgrade, tutorialInterval);
		}

		/// <summary>
		/// Registers the singleton before anything else, loads the car list and finds the index of
		/// the player's current car.
		/// </summary>
		void Awake() {
			single = this;
			Main.Sington();
			cars = Main.Sington().GetCarDataList(false);
			nowCar = GetNowcarNumber();
		}

		/// <summary>
		/// Base delay in seconds added to every tutorial trigger in this class.
		/// </summary>
		float tutorialInterval = .5f;

		void Start() {
			LoadingWidget.PushCover();
			// The station falls back to the Station singleton and then to a scene search when it
			// is not assigned.
			if (station == null) {
				station = Station.single;
			}

			InGame.CheckAndFindObjectOfType(ref station);
			// The notification name matches the public PurchaseRewardEvent method below.
			NotificationCenter.DefaultCenter.AddObserver(this, "PurchaseRewardEvent");
			playButton.onClick.AddListener(OnPlay);
		}

		public void SetPlayButton(bool _show = true) {
			playButton.gameObject.SetActive(_show);
		}

		/// <summary>
		/// Waits 0.1 s before jumping the scroller, so the refresh happens after the current
		/// frame's setup.
		/// </summary>
		public void InitUI() {
			Invoke("DelayInitUI", .1f);
		}

		void DelayInitUI() {
			carControl.JumpTo(nowCar, 0);
			FreshGarage();
		}

		public int GetNowcarNumber() {
			// A saved current car that is not in the list falls back to index 0.
			int number = cars.GetElementIndex(Main.Sington().GetUserData().nowcar);
			if (number == -1) {
				number = 0;
			}
			return number;
		}

		public void InitGarage() {
			InGame.single.InitLevel();
		}


		/// <summary>
		/// Refreshes coin unlock state, activates both weapon controls and loads the current car's
		/// equipped gun and saw into them.
		/// </summary>
		public void LoadWeaponData() {
			//检查金币是否满足解锁需求
			GarageUnlockCheck.single.CheckCoinReach();
			UnlockTypePanel.ToggleOjectActive(gunControl, true);
			UnlockTypePanel.ToggleOjectActive(sawControl, true);
			gunControl.LoadData(cars[nowCar].nowGun);
			sawControl.LoadData(cars[nowCar].nowSaw);
		}

		/// <summary>
		/// Returns the key to preselect and writes its index through index; types other than Gun
		/// and Saw return "" and leave index unchanged.
		/// </summary>
		public string GetTargetInitSelectWeapon(RefitButton.RefitType type, ref int index, bool isInTutorial) {
			switch (type) {
				case RefitButton.RefitType.Gun:
					return GetInitTargetNextLockItem(gunControl, cars[nowCar].nowGun, ref index, isInTutorial);
				case RefitButton.RefitType.Saw:
					return GetInitTargetNextLockItem(sawControl, cars[nowCar].nowSaw, ref index, isInTutorial);
				default:
					break;
			}
			return "";
		}

		/// <summary>
		/// Returns the stored, not the previewed, weapon key of the current car; other refit types
		/// give "".
		/// </summary>
		public string GetNowWeaponKey(RefitButton.RefitType type) {
			switch (type) {
				case RefitButton.RefitType.Gun:
					return cars[nowCar].nowGun;
				case RefitButton.RefitType.Saw:
					return cars[nowCar].nowSaw;
				default:
					break;
			}
			return "";
		}

		static string GetInitTargetNextLockItem(BuyCarWeaponControl weaponControl, string current, ref int index, bool isInTutorial) {
			List<GDEItemData> list = weaponControl.targetList;
			index = list.GetElementIndex(current);

			Debug.LogError("old Index " + index);
			// The scan starts one past the current item and wraps with modulo, so every item is
			// visited once and the current item is checked last. If nothing qualifies, index stays
			// at the current item, or goes to the first item if the current key is not in the list.
			for (int i = 1; i <= list.Count; i++) {
				GDEItemData itemData = list[(i + index) % list.Count];
				if (!itemData.isUnlock) {
					// In tutorial mode a locked item only qualifies when its unlock type allows
					// buying with coins.
					if (isInTutorial) {
						if (UnlockTypePanel.CoinUnlockAvailable(itemData.unLockItem.unlockType)) {
							index = (i + index) % list.Count;
							break;
						} else {
							continue;
						}
					} else {
						index = (i + index) % list.Count;
						break;
					}
				}
			}
			if (index < 0) {
				index = 0;
			}
			// In tutorial mode the player's money is raised to exactly the cost of a locked pick,
			// so the tutorial purchase can always go ahead.
			if (isInTutorial && !list[index].isUnlock && Main.Sington().GetUserData().money < list[index].unLockItem.coin) {
				Main.Sington().GetUserData().money = list[index].unLockItem.coin;
			}
			Debug.LogError("Select Next Item  -> index " + index + " -> Data " + list[index].Key + " -》 isInTutorial " + isInTutorial + " -> " + Time.realtimeSinceStartup);
			return list[index].Key;
		}

		/// <summary>
		/// A car choice made while a gun or saw hand is still moving is only cached;
		/// ChangePartsDetect replays it once every hand is idle.
		/// </summary>
		public void BuyCarDragEnd(int i) {
			if (station.changeGunHand.runing || station.changeSawHand.runing) {
				cacheChangeIndex = i;
				return;
			}
			cacheChangeIndex = -1;
			nowCar = i;
			if (cars[i].isUnlock) {
				// Only an unlocked car becomes Main's current car; a locked one is just previewed.
				Main.Sington().nowCar = cars[i].Key;
			}
			nowCarName_InCustom = cars[i].Key;
			nowGunName_InCustom = cars[i].nowGun;
			nowSawName_InCustom = cars[i].nowSaw;
			// Weapon old names are synced to the new car's own parts so no gun or saw swap starts,
			// and only the car body difference below starts the car swap.
			oldNowGunName = nowGunName_InCustom;
			oldNowSawName = nowSawName_InCustom;
			// Refit panels close only when the chosen car differs from the one built.
			if (oldNowCarBodyName != nowCarName_InCustom) {
				refitPanelControl.refitButton.Close();
				refitBuyButton.Close();
			}

			InGame.single.gameCamera.SetLockCamera();
			FreshGarage();
		}
		/// <summary>
		/// -1 means no car choice is waiting.
		/// </summary>
		int cacheChangeIndex = -1;

		/// <summary>
		/// The preview name always follows the scroller, but only an unlocked gun is saved as the
		/// car's equipped gun; SawDragEnd does the same for saws.
		/// </summary>
		public void GunDragEnd(int i) {
			nowGunName_InCustom = nowCarGunDatas()[i].Key;
			if (nowCarGunDatas()[i].isUnlock) {
				cars[nowCar].nowGun = nowCarGunDatas()[i].Key;
			}
		}

		public void SawDragEnd(int i) {
			nowSawName_InCustom = nowCarSawDatas()[i].Key;
			if (nowCarSawDatas()[i].isUnlock) {
				cars[nowCar].nowSaw = nowCarSawDatas()[i].Key;
			}
		}
		/// <summary>
		/// After a purchase the car data is reloaded, the view refreshed and both refit panels
		/// closed so they reopen with the new unlock state.
		/// </summary>
		public void PurchaseRewardEvent() {
			FreshData();
			FreshGarage();
			refitPanelControl.refitButton.Close();
			refitBuyButton.Close();
		}

		/// <summary>
		/// Replaces the list with a newly loaded one; nowCar is kept, so it must still be a valid
		/// index in the new list.
		/// </summary>
		public void FreshData() {
			cars.Clear();
			cars = Main.Sington().GetCarDataList(true);
		}

		[ContextMenu("FreshGarage")]
		public void FreshGarage() {
			carControl.FreshView(false);
			if (!cars[nowCar].isUnlock) {
				BuyCarLock.FillData(cars[nowCar]);
				BuyCarLock.SetAnalyticsItemKey(menuAnalyticsName);
			}

			if (cars[nowCar].isUnlock) {
				Main.Sington().nowCar = cars[nowCar].Key;
				BuyCarLock.HideBuyCar();
			} else {
				BuyCarLock.ShowBuyCar();
			}
		}

		/// <summary>
		/// Turning the effect on lifts the car by upgradeEffectUpOffset, 0.05 units by default, and
		/// plays the upgrade sound; the car part is skipped when no car exists.
		/// </summary>
		public void ToggleUpgradeEffect(bool isOn) {
			if (carScript != null) {
				if (isOn) {
					carScript.transform.Translate(Vector3.up* upgradeEffectUpOffset);
				}
				carScript.ToggleUpgradeEffect(isOn);
			}
			if (isOn) {
				SoundSetting.PlaySound(upgradeSoundEffect, 1, 1, 0);
			}
		}

		public void FreshCardShow(bool effectFlag = false) {
			carCardShow.FillData(cars[nowCar], effectFlag);
		}

		/// <summary>
		/// 用单例方法传出以避免车辆被其他刷新重建销毁
		/// </summary>
		/// <returns></returns>
		public Car CreatUserCar() {
			// Builds the car Main holds as current and returns it through carScript.
			nowCarName_InCustom = Main.Sington().nowCar;
			CreatCar();
			return carScript;
		}

		#region 创建汽车
		/// <summary>
		/// Replaces the car instance and syncs every old and preview name to the stored parts, so
		/// ChangePartsDetect sees no pending swap afterwards.
		/// </summary>
		void CreatCar() {
			if (car != null) {
				Destroy(car);
			}
			oldNowCarBodyName = nowCarName_InCustom;
			oldNowGunName = cars[nowCar].nowGun;
			oldNowSawName = cars[nowCar].nowSaw;
			nowGunName_InCustom = oldNowGunName;
			nowSawName_InCustom = oldNowSawName;

			if (!string.IsNullOrEmpty(nowCarName_InCustom)) {
				// Car prefabs are loaded by name from the CarBody resources folder and placed at
				// the station's car position with zero rotation.
				GameObject carBody = (GameObject) (Resources.Load("CarBody/" + nowCarName_InCustom));

				car = Instantiate(carBody, station.carPosition.position, Quaternion.Euler(Vector3.zero));
				carScript = car.GetComponent<Car>();
			}
			if (!string.IsNullOrEmpty(nowGunName_InCustom)) {
				CreatGun();
			} else if (gun != null) {
				Destroy(gun);
			}

			if (!string.IsNullOrEmpty(nowSawName_InCustom)) {
				CreatSaw();
				// The new saw starts outside custom mode.
				saw.GetComponent<Saw>().inCustom = false;
			} else if (saw != null) {
				Destroy(saw);
				carScript.ToggleSaws(false, true);
			}
			// After rebuilding, the game target, the card display and the upgrade panel all point
			// at the new car's data.
			InGame.single.SetTargetCar(carScript);
			FreshCardShow();
			upgradePanel.FillData(cars[nowCar]);
		}

		/// <summary>
		/// Builds the preview gun from the Gun resources folder and zeroes its local position,
		/// rotation and scale so it sits exactly on the car's mount.
		/// </summary>
		private void CreatGun() {
			if (gun != null) {
				Destroy(gun);
			}
			GameObject nowGunObject = Instantiate((GameObject) (Resources.Load("Gun/" + nowGunName_InCustom)));
			nowGunObject.transform.parent = carScript.GetGunTarget();
			nowGunObject.transform.localPosition = Vector3.zero;
			nowGunObject.transform.localEulerAngles = Vector3.zero;
			nowGunObject.transform.localScale = Vector3.one;
			carScript.gun = nowGunObject.GetComponent<Gun>();
			gun = nowGunObject;
		}

		/// <summary>
		/// Removing the old saw also turns off the car's saw state before the new one is added.
		/// </summary>
		private void CreatSaw() {
			if (saw != null) {
				Destroy(saw);
				carScript.ToggleSaws(false, true);
			}

			if (!string.IsNullOrEmpty(nowSawName_InCustom)) {
				UnityEngine.Object res = (GameObject) (Resources.Load("saw/" + nowSawName_InCustom));
				GameObject sawObj = (GameObject) (UnityEngine.Object.Instantiate(res));
				// The instance takes the resource's name, since the saw point is looked up by that
				// name and supplies the scale.
				sawObj.name = res.name;
				sawObj.transform.localScale = carScript.GetSawTarget().GetComponent<SawPoint>().GetAndSetSawPoint(sawObj.name).localScale;
				carScript.AddSaw(sawObj.GetComponent<Saw>());
				saw = sawObj;
			} else {
				Debug.Log("Main.Sington().nowSaw==null");
			}
		}
		#endregion

		/// <summary>
		/// Hides the ad card while the car hand moves, then unlocks play only when no swap is
		/// active and the delay countdown has run out.
		/// </summary>
		void Update() {
			ChangePartsDetect();
			if (station.changeCarHand.runing) {
				if (GarageADCard.isShow) {
					GarageADCard.Hide(false);
				}
			}
			UpdatePlayButtonInteractableDelay();
			playButton.interactable = !IsInCustom && finishUpDatePlayButtonDelayLeft < 0;
		}

		/// <summary>
		/// True while any swap is pending or any station hand is moving; OnPlay and the play button
		/// both honour it.
		/// </summary>
		bool IsInCustom;

		void ChangePartsDetect() {
			isChangeCarBodyRuning = station.changeCarHand.runing;
			isChangeGunRuning = station.changeGunHand.runing;
			isChangeSawRuning = station.changeSawHand.runing;

			// Any pending flag or moving hand blocks new swaps, so at most one part changes at a
			// time.
			if (isChangeSaw || isChangeGun || isChangeCarBody || isChangeCarBodyRuning || isChangeGunRuning || isChangeSawRuning) {
				IsInCustom = true;
				return;
			}
			IsInCustom = false;
			
			if(cacheChangeIndex != -1) {
				BuyCarDragEnd(cacheChangeIndex);
			}

			// Swaps are checked in the order gun, saw, car body, and only the first difference
			// starts in a given frame.
			if (oldNowGunName != nowGunName_InCustom && carScript.gun != null) {
				station.changeGunHand.target = gun.transform;
				station.changeGunHand.moveTarget = carScript.GetGunTarget();
				station.changeGunHand.SetTargetRootPosition();
				// The take-in argument tells the hand whether a new gun will follow, which is
				// false when the preview key is empty.
				station.changeGunHand.PlayTakeIn(!string.IsNullOrEmpty(nowGunName_InCustom));
				isChangeGun = true;
			} else if (oldNowGunName != nowGunName_InCustom) {
				isChangeGun = true;
				// Without a gun on the car there is nothing to take in, so ChangeParts builds the
				// new gun at once, as for a missing saw.
				station.changeGunHand.TakeInOver();
			} else if (oldNowSawName != nowSawName_InCustom) {
				if (saw != null) {
					isChangeSaw = true;

					Saw _saw = saw.GetComponent<Saw>();
					// The old saw is put into custom mode once the hand has taken it in.
					station.changeSawHand.takeInOKEvent = () => {
						_saw.inCustom = true;
					};

					station.changeSawHand.target = _saw.transform;
					station.changeSawHand.moveTarget = carScript.sawPointTransform.transform;
					station.changeSawHand.SetTargetRootPosition();
					station.changeSawHand.PlayTakeIn(!string.IsNullOrEmpty(nowSawName_InCustom));
				} else {
					Debug.Log(">>>>>>>>>>>>station.changeSawHand.TakeInOver();");
					isChangeSaw = true;
					station.changeSawHand.TakeInOver();
				}
			} else if (oldNowCarBodyName != nowCarName_InCustom) {
				if (saw != null) {
					saw.GetComponent<Saw>().inCustom = false;
				}
				InGame.single.gameCamera.SetCameraState(GameCamera.CameraState.GarageStatic);

				station.changeCarHand.target = car.transform;
				// The car hand moves towards a scene object named CarPosition, which is created
				// once and then reused, placed at the car's current position.
				if (!GameObject.Find("CarPosition")) {
					GameObject carPosition = new GameObject();
					carPosition.transform.position = car.transform.position;
					carPosition.name = "CarPosition";
					station.changeCarHand.moveTarget = carPosition.transform;
				} else {
					GameObject.Find("CarPosition").transform.position = car.transform.position;
					station.changeCarHand.moveTarget = GameObject.Find("CarPosition").transform;
				}
				station.changeCarHand.PlayTakeIn();
				isChangeCarBody = true;
			}
		}
		/// <summary>
		/// Restores physics on the car once a swap has made its rigidbody kinematic.
		/// </summary>
		public void DetectCarIsK() {
			if (car.GetComponent<Rigidbody2D>().isKinematic) {
				car.GetComponent<Rigidbody2D>().isKinematic = false;
			}
		}

		/// <summary>
		/// Builds each pending part and starts the hand's take-out; clearing a flag and setting its
		/// old name first lets ChangePartsDetect treat that part as settled.
		/// </summary>
		public void ChangeParts() {
			if (isChangeGun) {
				isChangeGun = false;
				oldNowGunName = nowGunName_InCustom;
				CreatGun();
				gun.transform.position = station.changeGunHand.fix.position;
				station.changeGunHand.target = gun.transform;
				station.changeGunHand.moveTarget = carScript.GetGunTarget();
				station.changeGunHand.SetTargetRootPosition();
				station.changeGunHand.PlayTakeOut();
			}
			if (isChangeSaw) {
				isChangeSaw = false;
				oldNowSawName = nowSawName_InCustom;
				CreatSaw();
				// An empty saw key leaves nothing to carry, so the hand is reset instead.
				if (!string.IsNullOrEmpty(nowSawName_InCustom)) {
					Saw _saw = saw.GetComponent<Saw>();
					_saw.inCustom = true;

					saw.transform.position = station.changeSawHand.downPoint.position;
					station.changeSawHand.target = saw.transform;

					station.changeSawHand.moveTarget = carScript.sawPointTransform.transform;
					station.changeSawHand.SetTargetRootPosition();
					station.changeSawHand.PlayTakeOut();

					// The saw stays in custom mode while carried and leaves it when the take-out
					// completes.
					station.changeSawHand.takeOutOKEvent = () => {
						_saw.inCustom = false;
					};
				} else {
					station.changeSawHand.Initialize();
				}
			}
			if (isChangeCarBody) {
				isChangeCarBody = false;
				CreatCar();
				car.transform.position = station.changeCarHand.fix.position;
				car.transform.transform.rotation = Quaternion.Euler(Vector3.zero);
				// The new car is kinematic so physics does not move it while the hand carries it,
				// and the hand's target point is raised by one unit.
				car.GetComponent<Rigidbody2D>().isKinematic = true;
				station.changeCarHand.target = car.transform;
				station.changeCarHand.moveTarget.Translate(0, 1, 0);
				station.changeCarHand.PlayTakeOut();
			}
		}

		public GDECarData nowCarData() {
			return cars[nowCar];
		}

		public List<GDEItemData> nowCarGunDatas() {
			return GetNowCarWeaponList(WeaponItemView.WeaponType.Gun);
		}
		public List<GDEItemData> nowCarSawDatas() {
			return GetNowCarWeaponList(WeaponItemView.WeaponType.Saw);
		}
		/// <summary>
		/// The weapon list comes from Main for the current car's key and the given weapon type.
		/// </summary>
		public List<GDEItemData> GetNowCarWeaponList(WeaponItemView.WeaponType targetType) {
			return Main.Sington().GetWeaponList(cars[nowCar].Key, targetType);
		}
		/// <summary>
		/// Any type other than Gun uses the saw list.
		/// </summary>
		public void ReplaceGunListData(GDEItemData data, WeaponItemView.WeaponType targetType) {
			List<GDEItemData> weaponList;
			switch (targetType) {
				case WeaponItemView.WeaponType.Gun:
					weaponList = Main.Sington()._allGunList;
					break;
				case WeaponItemView.WeaponType.Saw:
				default:
					weaponList = Main.Sington()._allSawList;
					break;
			}
			ReplaceFreshWeaponListData(ref weaponList, data);
		}

		/// <summary>
		/// Every entry with the same key but a different object is replaced by data, so lookups
		/// return the passed instance; data that reports null or empty is ignored.
		/// </summary>
		void ReplaceFreshWeaponListData(ref List<GDEItemData> list, GDEItemData data) {
			if (data.IsNullOrEmpty()) return;

			for (int i = 0; i < list.Count; i++) {
				if (list[i].Key == data.Key && !object.ReferenceEquals(list[i], data)) {
					list[i] = data;
				}
			}
		}

		float refitButtonOpenDuration = 1f;

		/// <summary>
		/// In the normal garage, while the FreeNos tutorial check is false, a pet purchase panel is
		/// shown first and its go button both closes the panel and drives the car out.
		/// </summary>
		public void OnPlay() {
			if(IsInCustom) {
				return;
			}
			if(inNomalGarage && !InGameTutorial.CheckTutorialTrigger(InGameTutorial.TutorialTarget.FreeNos)) {
				WidgetManager.Instance.Push(WidgetName.PetBuyPanel, isFmWidget: true, isShowMask: true, isHidePrivious: false, useCameraCache: false, isMeanwhileFm: true);
				PetBuyPanel petBuyPanel = (WidgetManager.Instance.GetWidget(WidgetName.PetBuyPanel) as PetBuyW).GetComponent<PetBuyPanel>();
				// The listener is added once per panel instance, so repeated plays do not stack
				// handlers.
				if (!petBuyPanel.hasAddAdditionAction) {
					petBuyPanel.hasAddAdditionAction = true;
					petBuyPanel.goButton.onClick.AddListener(() => {
						WidgetManager.Instance.Pop(WidgetName.PetBuyPanel, true);
						InGame.single.CarExitPark();
					});
				}
			} else {
				// Otherwise the car leaves after 0.1 s.
				DOVirtual.DelayedCall(.1f, () => {
					InGame.single.CarExitPark();
				});
			}
		}

		/// <summary>
		/// 退出Custom值还原如果改装的值没有解锁
		/// </summary>
		public void RestoreCarItems() {
			// A previewed gun or saw that is still locked falls back to the car's equipped one;
			// empty preview keys are kept.
			if(!string.IsNullOrEmpty(nowGunName_InCustom) && !GetItemData(nowGunName_InCustom).isUnlock) {
				nowGunName_InCustom = cars[nowCar].nowGun;
			}
			if (!string.IsNullOrEmpty(nowSawName_InCustom) && !GetItemData(nowSawName_InCustom).isUnlock) {
				nowSawName_InCustom = cars[nowCar].nowSaw;
			}
			// Both weapon controls also drop their cached purchase choice.
			gunControl.SetCacheBuyChooseItem(null, null);
			sawControl.SetCacheBuyChooseItem(null, null);
		}

		/// <summary>
		/// Looks up the item record by key in the game data dictionary.
		/// </summary>
		public GDEItemData GetItemData(string itemId) {
			GDEDataManager.DataDictionary.TryGetCustom(itemId, out GDEItemData data);
			return data;
		}
	}
}
