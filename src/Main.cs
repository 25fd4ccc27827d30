/*
 * Persistent game hub reached through Sington, which creates an object named Main on first use.
 * Start keeps that object across scene loads. It lazily loads and caches game data: the user
 * record, the current car and scene records, the pet, gun and saw lists, the per-car weapon lists
 * and the DataList prefab. A cached record is reloaded when its key no longer matches the selected
 * key. It also builds daily missions, adjusts coin and gold balances, tracks limited unlock stock,
 * and wraps MasterAudio for music playlists and 2D or 3D sounds.
 */
using UnityEngine;
using System.Collections.Generic;
using BRAVONIA.UI;
using DarkTonic.MasterAudio;
using GameDataEditor;

public class Main : MonoBehaviour {

	// Use this for initialization
	private void Start ()
    {
        DontDestroyOnLoad(this.gameObject);
	}


    [SerializeField] GDEUserDataData _userData;
    /// <summary>
    /// The getter returns MusicMuted itself, so true means music is muted, and setting true mutes
    /// it.
    /// </summary>
    public bool isMuiscOn {
        get { return PersistentAudioSettings.MusicMuted == true; }
        set{ PersistentAudioSettings.MusicMuted = value; }
    }
    /// <summary>
    /// Same pattern for the mixer: true means muted.
    /// </summary>
    public bool isSoundOn{ 
        get { return PersistentAudioSettings.MixerMuted == true; } 
        set{ PersistentAudioSettings.MixerMuted = value; }
    }

    /// <summary>
    /// Loads the "UserData" record from the GDE data dictionary when nothing is cached or the
    /// cached Key is empty. It then refreshes the car and scene caches from the new record.
    /// </summary>
    public GDEUserDataData GetUserData()
    {
        if (_userData == null || string.IsNullOrEmpty(_userData.Key))
        {

            GDEDataManager.DataDictionary.TryGetCustom<string, object, GDEUserDataData>("UserData", out _userData);
            GetNowCarData();
            GetNowSceneData();
        }
        return _userData;
    }

    public int coins{ 
        get{ return GetUserData().money; } 
        set{ GetUserData().money = value; }
    }
    public string nowCar{ 
        get{ return GetUserData().nowcar; }
        // Setting nowCar refreshes the cached car record immediately, so nowHull, nowGun and
        // nowSaw then act on the new car.
        set{ GetUserData().nowcar = value; GetNowCarData (); } 
    }
    public string nowHull
    {
        // These three go through GetNowCarData, which prefers Garage.single's current car whenever
        // a garage exists.
        get { return GetNowCarData().nowHull; }
        set{ GetNowCarData().nowHull = value;}
    }
    public string nowGun
    {
        get { return GetNowCarData().nowGun; }
        set { GetNowCarData().nowGun = value; }
    }
    public string nowSaw
    {
        get { return GetNowCarData().nowSaw; }
        set { GetNowCarData().nowSaw = value; }
    }

    public string nowScene{
        get { return GetUserData().nowScene; } 
        set{GetUserData().nowScene = value;GetNowSceneData();}
    }
    [SerializeField] GDESceneData _nowSceneData;
    public GDESceneData GetNowSceneData()
    {
        // Reloads only when the cache is empty or keyed to a different scene. For example, after
        // nowScene is set to a new key, the next call fetches that scene's record.
        if (IsNullOrEmpty<GDESceneData>(_nowSceneData) || _nowSceneData.Key != nowScene)
        {
            _nowSceneData = TryGetCustom<GDESceneData>(nowScene);
        }
        return _nowSceneData;
    }
    public string pet{ 
        get { return GetUserData().nowPet; } 
        set { GetUserData().nowPet = value; } 
    }
    [SerializeField] List<GDEItemData> _AllPetsData = new List<GDEItemData>();
    public List<GDEItemData> AllPetsData
    {
        get{
            // Built once from all item data of type "Pet". Because an empty list triggers the
            // rebuild, a game with no pets repeats the scan on every access.
            if (_AllPetsData.Count == 0)
            {
                List<GDEItemData> itemsData = GetDataList<GDEItemData>();
                for (int i = 0; i < itemsData.Count; i++)
                {
                    if (itemsData [i].type == "Pet")
                        _AllPetsData.Add (itemsData[i]);
                }
                _AllPetsData.Sort (delegate (GDEItemData a, GDEItemData b) {
                    // Subtraction orders by garageLevel ascending; e.g. 2 - 5 is negative, so
                    // level 2 sorts before level 5.
                    return a.garageLevel - b.garageLevel;
                }); 
            }
            return _AllPetsData;
        }
    }
    private void Awake()
    {
		// Sington also calls this initialiser right after AddComponent.
		InitGDEDataManager ();
    }

    static void InitGDEDataManager()
    {
        GDEDataExtensions.InitGDEDataManager ();
    }

	/// <summary>
	/// This group of static helpers forwards its arguments unchanged to GDEDataExtensions.
	/// </summary>
	public static bool TryGetCustom<T>( string key,out T value) where T:IGDEData, new()
	{
		return  GDEDataExtensions.TryGetCustom<T> (key, out value);
	}

	public static T TryGetCustom<T>(string key) where T:IGDEData, new()
	{
		return  GDEDataExtensions.TryGetCustom<T> (key);
	}
		
	public static List<T> GetDataList<T> () where T : IGDEData, new()
	{
		return GDEDataExtensions.GetDataList<T> ();
	}

	public static List<T> GetDataList<T> (List<string> dataKeys) where T : IGDEData, new()
	{
		return GDEDataExtensions.GetDataList<T> (dataKeys);
	}

	public static int GetListIndex<T>( List<T> list,T data)where T:IGDEData, new()
	{
		return GDEDataExtensions.GetElementIndex<T> (list, data);
	}
	public static int GetListIndex<T>( List<T> list,string targetKey)where T:IGDEData, new()
	{
		return GDEDataExtensions.GetElementIndex<T> (list, targetKey);
	}
	public static List<string> GetKeysList<T>()where T : IGDEData
	{
		return GDEDataExtensions.GetKeysList<T> ();
	}

	public static List<string> GetKeysList<T>(List<T> dataValues)where T : IGDEData
	{
		return GDEDataExtensions.GetKeysList<T> (dataValues);
	}
	public static bool IsNullOrEmpty<T>(T value) where T : IGDEData, new()
	{
		return  GDEDataExtensions.IsNullOrEmpty<T> (value);
	}

    DataList gameDate;
    /// <summary>
    /// On the first call, instantiates the Resources prefab "GameDate/DataList" and runs Init on
    /// its DataList component. Later calls reuse that instance.
    /// </summary>
    public DataList GetData()
    {
        if (gameDate == null)
        {
            GameObject dataObject = (GameObject)Instantiate(Resources.Load("GameDate/DataList"));
            gameDate = dataObject.GetComponent<DataList>();
            gameDate.Init();
            return gameDate;
        }
        return gameDate;
    }

    public List<AchievementMission> GetMissionSortTypeArray()
    {
        return GetData().missionTypeMissionArrays;
    }

    public List<GDEMissionData> GetMissionsWithTypes(GDEMissionTypeData typeData)
    {
        return GetData().GetMissionsWithTypes(typeData);
    }

    [SerializeField] GDECarData _nowCarData;
    public GDECarData GetNowCarData(){

        // When Garage.single exists, its current car always wins and overwrites the cache.
        // Otherwise the cache reloads only when it is empty or keyed to a car other than nowCar.
        if (Garage.single != null)
            _nowCarData = Garage.single.nowCarData();
        else if (IsNullOrEmpty<GDECarData>(_nowCarData) || _nowCarData.Key != nowCar)
        {
            _nowCarData = GetCarDate(nowCar);
        }
        return _nowCarData;
    }

    public GDECarData GetCarDate(string carId)
    {
        // Looks the id up in the cached car list and logs LoadCarDataFail when the lookup yields
        // null.
        GDECarData carData = GDEDataExtensions.TryGetCustom<GDECarData>(GetCarDataList(), carId);
        if (carData == null)
            Debug.Log("LoadCarDataFail");
        return carData;
    }


    [SerializeField] List<GDECarData> _CarDataList;
    public List<GDECarData> GetCarDataList(bool forceReload = false)
    {
        // Reads the full car list once and reuses it. forceReload or an empty list reads it again.
        if (forceReload || _CarDataList == null || _CarDataList.Count == 0)
        {
            _CarDataList = GetDataList<GDECarData>();
    
        }
        return _CarDataList;
    }

    public List<GDEItemData> _allGunList = new List<GDEItemData>();
    public List<GDEItemData> _allSawList = new List<GDEItemData>();

    public void InitGunAndSawList()
    {
        // Rebuilds only when either list is empty. The rebuild clears both lists and both per-car
        // dictionaries first, so all four stay in step. Items are split by type "Gun" or "Saw",
        // then each car key is mapped to the items named in its gunList and sawList.
        if (_allGunList.Count == 0 || _allSawList.Count == 0)
        {
            _allGunList.Clear();
            _allSawList.Clear();
            carGunDictionary.Clear();
            carSawDictionary.Clear();
            List<GDEItemData> allItemList = GDEDataExtensions.GetDataList<GDEItemData>();
            for (int i = 0; i < allItemList.Count; i++)
            {
                if (allItemList[i].type == "Gun")
                    _allGunList.Add(allItemList[i]);
                else if (allItemList[i].type == "Saw")
                    _allSawList.Add(allItemList[i]);
            }
            List<GDECarData> carList = GetCarDataList();
            for (int i = 0; i < carList.Count; i++)
            {
                AddCarWeaponDiction(ref carGunDictionary, carList[i].Key, carList[i].gunList, _allGunList);
                AddCarWeaponDiction(ref carSawDictionary, carList[i].Key, carList[i].sawList, _allSawList);
            }
        }
    }
    Dictionary<string, List<GDEItemData>> carGunDictionary = new Dictionary<string, List<GDEItemData>>();
    Dictionary<string, List<GDEItemData>> carSawDictionary = new Dictionary<string, List<GDEItemData>>();
    void AddCarWeaponDiction(ref Dictionary<string, List<GDEItemData>> weaponDictionary, string carKey, List<string> weaponKeys, List<GDEItemData> allWeaponList)
    {
        // Resolves each weapon key against allWeaponList in the car's listed order, so the per-car
        // list keeps that ordering.
        List<GDEItemData> _weaponList = new List<GDEItemData>();
        for (int i = 0; i < weaponKeys.Count; i++)
        {
            _weaponList.Add(GDEDataExtensions.TryGetCustom<GDEItemData>(allWeaponList, weaponKeys[i]));
        }
        // InitGunAndSawList clears the dictionaries before a rebuild, so no car key is added twice.
        weaponDictionary.Add(carKey, _weaponList);
    }
    public List<GDEItemData> GetWeaponList(string carKey, WeaponItemView.WeaponType targetType)
    {
        InitGunAndSawList();
        // Makes sure the lists are built, then indexes the gun dictionary for Gun and the saw
        // dictionary for any other type. A car key missing from the dictionary throws
        // KeyNotFoundException.
        return (targetType == WeaponItemView.WeaponType.Gun ? carGunDictionary: carSawDictionary) [carKey];
    }
    public GDELevelUpData GetLevelUpDate(string itemId)
    {
        GDELevelUpData levelUpData;
        // Looks up the level-up record whose key is the item id directly in the GDE data
        // dictionary.
        GDEDataManager.DataDictionary.TryGetCustom<string,object,GDELevelUpData>(itemId,out levelUpData);
        return levelUpData;
    }
      
  

    public List<GDEDailyMissionData> dailyMissions{ 
        get { 
            // Runs once per session. It either fills an empty user list with three fresh missions,
            // or replaces each stored entry with the matching record from
            // DataList.dailyMissionDatas, then saves. Later reads return the user's list directly,
            // and the setter replaces the list and saves.
            if(!hasInitUserDailyMissions)
            {
                hasInitUserDailyMissions = true;
                List<GDEDailyMissionData> _missions = new List<GDEDailyMissionData>();
                if(GetUserData().dailyMission.Count == 0)
                {
                    // The list is the user's from the start, so each pick sees the earlier ones.
                    GetUserData().dailyMission = _missions;
                    _missions.Add(GetNewDailyMission());
                    _missions.Add(GetNewDailyMission());
                    _missions.Add(GetNewDailyMission()); 
                }
                else
                {
                    for(int i = 0;i < GetUserData().dailyMission.Count;i++){
                        _missions.Add(GDEDataExtensions.TryGetCustom<GDEDailyMissionData> (GetData().dailyMissionDatas, GetUserData().dailyMission[i].Key)); 
                    } 
                    GetUserData().dailyMission = _missions;
                }
                SaveDailyMissions(); 
            }
            return GetUserData().dailyMission; 
        } 
        set{
            GetUserData().dailyMission = value;
            SaveDailyMissions ();
        }
    }

    public void SaveDailyMissions ()
    {
        GetUserData().Set_dailyMission();
    }
    public GDEDailyMissionData RemoveFinishDailyMission()
    {
        // Removes only the first mission that is both unlocked and rewarded, tells MissionSystem,
        // saves and returns it. Returns null when no mission qualifies.
        for(int i = 0;i < dailyMissions.Count;i++)
        {
            if(dailyMissions[i].isUnlock && dailyMissions[i].isReward)
            {
                GDEDailyMissionData finishedMission =  dailyMissions[i];
                dailyMissions.Remove(finishedMission);
                MissionSystem.Sington ().RemoveDailyMission (finishedMission);
                SaveDailyMissions ();
                return finishedMission;
            }
        }
        return null;
    }
    public GDEDailyMissionData GetNewDailyMission()
    {
        // The user's lowDailyMissionPriority flag turns on the row-by-row mode below. The fallback
        // further down clears it once no fresh candidate remains.
        bool isPriorityMissionTypeArray = GetUserData().lowDailyMissionPriority;
        List<DailyMission> dailyMissionTypeMissionArrays = GetData().dailyMissionArrays;
        List<GDEDailyMissionData> dailyMissionDatas = GetData().dailyMissionDatas;
        List<GDEDailyMissionData> _notUnlocked = new List<GDEDailyMissionData>();
        int rowIndex = 0;
        int maxCheckIndex = 0;
        // Priority mode walks the per-type arrays row by row (rowIndex). It stops at the first row
        // that offers any candidate from a type not already in the user's missions. Candidates
        // must be locked and have initValue < 0.
        if (isPriorityMissionTypeArray)
        {
            for (int x = 0; x < dailyMissionTypeMissionArrays.Count; x++)
            {
                // maxCheckIndex is the length of the longest type array; e.g. arrays of 3, 5 and 2
                // missions give 5 rows to try.
                maxCheckIndex = Mathf.Max(maxCheckIndex, dailyMissionTypeMissionArrays[x].Count);
            }
            while (_notUnlocked.Count == 0 && rowIndex < maxCheckIndex)
            {
                for (int i = 0; i < dailyMissionTypeMissionArrays.Count; i++)
                {
                    if (MissionSystem.GetMissionIndex<GDEDailyMissionData>(dailyMissions,dailyMissionTypeMissionArrays [i].missionTypeData) == -1)
                    {
                        if (rowIndex < dailyMissionTypeMissionArrays[i].Count)
                        {
                            GDEDailyMissionData missionData = dailyMissionTypeMissionArrays[i][rowIndex];
                            if (!missionData.isUnlock && missionData.initValue < 0)
                            {
                                
                                _notUnlocked.Add(missionData);
                            }
                        }
                    }

                }
                rowIndex++;
            }

        } else
        {
            // Non-priority mode scans every daily mission whose type is not already held and keeps
            // those that are locked with initValue < 0.
            for (int i = 0; i < dailyMissionDatas.Count; i++)
            {
                if (MissionSystem.GetMissionIndex<GDEDailyMissionData>(dailyMissions,dailyMissionDatas[i].missionType) == -1)
                {
                    GDEDailyMissionData mission = dailyMissionDatas[i];
                    if (!mission.isUnlock && mission.initValue < 0)
                        _notUnlocked.Add(mission);
                }

            }
        }
        // Fallback when no fresh candidate exists: priority mode is switched off for later calls,
        // and every unlocked and rewarded mission is reset and offered again.
        if (_notUnlocked.Count <= 0)
        {
            GetUserData().lowDailyMissionPriority = false;
            for (int i = 0; i < dailyMissionDatas.Count; i++)
            {
                GDEDailyMissionData mission = dailyMissionDatas[i];
                if (mission.isUnlock && mission.isReward)
                {
                    ResetDailyMissionData (ref mission);
                    _notUnlocked.Add (mission);
                }
            }
        }

        // The integer Random.Range excludes its upper bound, giving 0 to count*100-1, and the
        // modulo folds that back into range. With 3 candidates, 0..299 is drawn and 157 % 3 picks
        // index 1.
        GDEDailyMissionData resultMission = _notUnlocked[Random.Range(0, _notUnlocked.Count * 100) % _notUnlocked.Count];
        // initValue becomes the mission's 1-based position among missions of its type (third gives
        // 3). Being non-negative, it no longer passes the < 0 candidate test.
        resultMission.initValue = GDEDataExtensions.GetElementIndex<GDEDailyMissionData>(
            GetData().GetDailyMissionsWithTypes(resultMission.missionType), resultMission) + 1;
        return resultMission;
    }
    public void ResetDailyMissionData(ref GDEDailyMissionData mission)
    {
        // Puts the mission back to its unstarted state: both counters -1, not rewarded and locked,
        // which makes it a candidate again.
        mission.initValue = -1;
        mission.currentValue = -1;
        Debug.Log ("ResetDailyMissionData :" + mission.Key);
        mission.isReward = false;
        mission.isUnlock = false;
    }
    bool hasInitUserDailyMissions;

    public bool CheckEnoughMoney(int targetValue)
    {
        // Checks the coin balance only, never gold.
        return CheckEnoughtMoney (targetValue, false);
    }
    public static void AddCoin(int value)
    {
        AdjustMoney (value, false, false);
    }
    public static void AddCoinWithVipCheck(int value)
    {
        // The value is multiplied by VipSystem's current ratio before being added; e.g. 50 at
        // ratio 2 adds 100.
        AdjustMoney (value * VipSystem.Sington ().NowCoinMultiRatio(), false, false);
    }
    public static void CheckVipAddCoin(int coin, bool useVipCoinMulti)
    {
        if (useVipCoinMulti)
            AddCoinWithVipCheck (coin);
        else
            AddCoin (coin);
    }



    public static void PlayMusic(string playlistName){
        // Every music call here targets the playlist controller named "~only~".
        MasterAudio.StartPlaylist ("~only~", playlistName);
    }
    public static void PlayNextClip()
    {
        MasterAudio.TriggerNextPlaylistClip ("~only~");
    }
    public static void FadeOutMusic(){
        // Both fades take 1 second, going to volume 0 or to volume 1.
        FadeMusic (0, 1);
    } 
    public static void FadeInMusic(){
        FadeMusic (1, 1);
    }
    public static void FadeMusic(float volume,float fadeTime){
        MasterAudio.FadePlaylistToVolume ("~only~", volume, fadeTime);
    }

    public AudioSource Play2DSound(string soundname,float volume = 1,float pitch = 1,float delay = 0,float starttime = 0)
    {
        // Plays a non-positional sound, seeks the playing variation to starttime and returns its
        // AudioSource. Returns null when MasterAudio returns no result.
        var result = MasterAudio.PlaySound (soundname, volume, pitch, delay);

        if(result != null)
        {
            result.ActingVariation.JumpToTime (starttime);
            return result.ActingVariation.VarAudio;
        }
        return null;
    }

    public AudioSource PlaySound (string soundname, Vector3 sposition, Transform parent,bool loop,float volume = 1,float pitch = 1,float delay = 0,float starttime = 0)
    {
        // Delegates to the overload below and sets looping only when a source came back.
        var source = PlaySound (soundname, sposition, parent, volume, pitch, delay, starttime);
        if (source != null)
        {
            source.loop = loop;
        }
        return source;
    }
    public AudioSource PlaySound(string soundname,Vector3 sposition,Transform parent,float volume = 1,float pitch = 1,float delay = 0,float starttime = 0)
        {
        // The sound follows parent, but its AudioSource is then moved to sposition after seeking
        // to starttime.
        var result = MasterAudio.PlaySound3DFollowTransform (soundname, parent, volume, pitch, delay);
        if (result != null) {
            result.ActingVariation.JumpToTime (starttime);
            result.ActingVariation.VarAudio.transform.position = sposition;
            return result.ActingVariation.VarAudio;
        }
        return null;
    }

    public AudioSource PlayCoinSound(int count = 1)
    {
        // A count above 0 plays "Coin"; zero or a negative count plays "buy".
        if (count > 0) {
            return Play2DSound ("Coin");
        } else {
            return Play2DSound ("buy");
        }
    }
    static Main _sington;
    public static Main Sington()
    {
        // Unity's null check also treats a destroyed component as null, so a new Main object is
        // created on the first call or after the old one is destroyed.
        if(_sington == null){
            var mainObject = new GameObject();
            mainObject.name = "Main";
            _sington = mainObject.AddComponent<Main>();
			InitGDEDataManager ();
            return _sington;
        }
        else
        {
            return _sington;
        }
    }
    public static bool CheckEnoughtMoney(GDEUnLockItemData item, bool isGoldMoney = false)
    {
        // Uses the item's gold price or its coin price, depending on isGoldMoney.
        return CheckEnoughtMoney(isGoldMoney? item.gold: item.coin, isGoldMoney);
    }
	public static bool CheckEnoughtMoney(int count, bool isGoldMoney = false)
    {
        // The comparison is inclusive, so a balance of 100 can afford a price of 100.
        return (isGoldMoney ? Main.Sington().GetUserData().gold : Main.Sington().GetUserData().money) >= count;
    }
    
    public static void EarnMoney(int count, bool playSoundEffect = true, bool isGoldMoney = false)
    {
        AdjustMoney(count, playSoundEffect, isGoldMoney);
    }
    public static bool PayMoeny(GDEUnLockItemData item, bool playSoundEffect = true ,bool isGoldMoney = false)
    {
        return PayMoeny(isGoldMoney? item.gold: item.coin, playSoundEffect ,isGoldMoney);
    }
	public static bool PayMoeny(int count , bool playSoundEffect = true ,bool isGoldMoney = false)
    {
        return AdjustMoney(-count, playSoundEffect, isGoldMoney);
    }
	public static bool AdjustMoney(int countOffset, bool playSoundEffect, bool isGoldMoney)
    {
        // Earnings always pass, and spending passes only when the balance covers -countOffset. For
        // example, money 90 with offset -100 fails and returns false. Gold changes directly. Money
        // changes unless infinite money is on and decreases are disallowed, and the result is
        // capped at InfiniteMoneyValue. The sound plays and true is returned even when the
        // deduction was skipped.
        if (countOffset >= 0 || CheckEnoughtMoney (-countOffset, isGoldMoney)) {
            if( isGoldMoney )
                Main.Sington().GetUserData().gold += countOffset;
            else if(countOffset > 0 || !Main.Sington().GetUserData().isInfiniteMoney || Main.Sington().GetUserData().isInfiniteAllowDecrease)
                Main.Sington().GetUserData().money = Mathf.Min (Main.Sington().GetUserData().money + countOffset, Main.Sington().GetUserData().InfiniteMoneyValue);
            if (playSoundEffect)
                MasterAudio.PlaySound (isGoldMoney ? "GoldBuy" : "Buy");
            return true;
        }
		return false;
	}

    public static bool CheckUnlockItemsAvailable(GDEUnLockItemData item )
    {
        // Only a goodCount of 0 means sold out; any other value, including -1, counts as
        // available.
        if (item.goodCount == 0)
            return false;
        return true;
    }
	public static void SellUnlockItems<T>(T item) where T : IGDEPropertyUnLockItem
    {
        SellUnlockItems(item.unLockItem);
    }
    public static void SellUnlockItems(GDEUnLockItemData item)
    {
        if (item == null) {
            Debug.LogError ("GDEUnLockItemData Item is null");
            return;
        }
        // A goodCount of -1 means unlimited stock and is left unchanged.
        if (item.goodCount == -1)
            return;

		if (item.goodCount > 0 )
        {
            // A positive count drops by one, and the sale cascades to the item named by
            // firstPurchaseUnlock under the same rules.
            item.goodCount -= 1;
            if (!string.IsNullOrEmpty(item.firstPurchaseUnlock))
            {
                GDEUnLockItemData linkedItem;
                GDEDataExtensions.TryGetCustom<GDEUnLockItemData>(item.firstPurchaseUnlock, out linkedItem);
                SellUnlockItems(linkedItem);
            }
                
        }else
        {
			// Zero stock reaching this point is logged as an error, and the count is left
			// unchanged.
			Debug.LogError (item.Key +" --> Good have been sell out. Shouldn't be selled again");
		}
	}

}
