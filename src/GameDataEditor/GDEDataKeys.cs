namespace GameDataEditor
{
	/// <summary>
	/// The MissionType entry keys in data order; a member's name is its entry key.
	/// </summary>
	public enum GDEMissionTypeDataKeys
	{
		多久到达中转站,
		单场分数,
		分数,
		单场距离,
		距离,
		单场游戏时间,
		游戏时间,
		单场杀僵尸,
		杀僵尸,
		单场爆头,
		爆头,
		单场断头,
		断头,
		单场前空翻,
		前空翻,
		单场后空翻,
		后空翻,
		单场双杀,
		双杀,
		单场三杀,
		三杀,
		单场飞跃僵尸,
		飞跃僵尸,
		单场碾压僵尸,
		碾压僵尸,
		单场双翻次数,
		双翻次数,
		单场三翻次数,
		三翻次数,
		单场枪杀,
		枪杀,
		单场空中枪杀,
		空中枪杀,
		单场滞空时间,
		滞空时间,
		单场获得金币,
		获得金币,
		单场获得旋转代币数,
		获得旋转代币数,
		每日任务完成数,
		单场车辆爆炸,
		车辆爆炸,
		累计局数
	}

	/// <summary>
	/// The UnlockType entry keys; a member's name is its entry key. Walk is the type of a reward
	/// that unlocks no items (FirstPurchaseTipW).
	/// </summary>
	public enum GDEUnlockTypeDataKeys
	{
		Coin,
		Dollar,
		WatchAd,
		CoinAndDollar,
		CoinAndWatchAd,
		Gift,
		DollarAndWatchAd,
		Walk
	}

	/// <summary>
	/// The ItemType entry keys; a member's name is its entry key.
	/// </summary>
	public enum GDEItemTypeDataKeys
	{
		Vehicle,
		Wheel,
		Board,
		Paint,
		Scene,
		CashPack,
		GameMode,
		LotteryChance,
		SpecialOffer,
		RemoveAd,
		GoldPack,
		Gun,
		Saw,
		Pet,
		GarageClass,
		InfiniteCash
	}
}
