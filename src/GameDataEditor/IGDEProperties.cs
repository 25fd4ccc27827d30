/*
 * A record exposes a field to shared code by implementing the matching interface here, as
 * GDEUserDataData does with money and gold and GDEMissionTypeData does with info. A call through
 * an interface reaches the class's own property, so on these records a value set through the
 * interface is saved exactly like a direct assignment.
 */
namespace GameDataEditor
{
	/// <summary>
	/// One interface per GDE field, so code can work on any record that has that field.
	/// </summary>
	public interface IGDEPropertyIcon
	{
		string icon { get; set; }
	}

	public interface IGDEPropertyAvailable
	{
		bool available { get; set; }
	}

	public interface IGDEPropertyUnLockItem
	{
		/// <summary>
		/// Some fields hold whole records rather than scalars, like this one and missionType, so
		/// their getters return another GDE record.
		/// </summary>
		GDEUnLockItemData unLockItem { get; set; }
	}

	public interface IGDEPropertyShowDuration
	{
		int showDuration { get; set; }
	}

	public interface IGDEPropertyNormalWaitTime
	{
		int normalWaitTime { get; set; }
	}

	public interface IGDEPropertyPurchaseWaitTime
	{
		int purchaseWaitTime { get; set; }
	}

	public interface IGDEPropertyDistance
	{
		float distance { get; set; }
	}

	public interface IGDEPropertyGarageLevel
	{
		int garageLevel { get; set; }
	}

	public interface IGDEPropertyTypeName
	{
		string TypeName { get; set; }
	}

	public interface IGDEPropertyGoodCount
	{
		int goodCount { get; set; }
	}

	public interface IGDEPropertyUnlockType
	{
		GDEUnlockTypeData unlockType { get; set; }
	}

	public interface IGDEPropertyItemType
	{
		GDEItemTypeData itemType { get; set; }
	}

	public interface IGDEPropertyFirstPurchaseListOrder
	{
		int firstPurchaseListOrder { get; set; }
	}

	public interface IGDEPropertyOutletsPurchaseListOrder
	{
		int outletsPurchaseListOrder { get; set; }
	}

	public interface IGDEPropertyCoin
	{
		int coin { get; set; }
	}

	public interface IGDEPropertyGold
	{
		int gold { get; set; }
	}

	public interface IGDEPropertyUsd
	{
		/// <summary>
		/// Typed as string rather than a number, so a caller that needs an amount does its own
		/// conversion.
		/// </summary>
		string usd { get; set; }
	}

	public interface IGDEPropertyPurchaseId
	{
		string purchaseId { get; set; }
	}

	public interface IGDEPropertyFirstPurchaseUnlock
	{
		string firstPurchaseUnlock { get; set; }
	}

	public interface IGDEPropertyFirstPurchaseIcon
	{
		string firstPurchaseIcon { get; set; }
	}

	public interface IGDEPropertyInfo
	{
		string info { get; set; }
	}

	public interface IGDEPropertyShowName
	{
		/// <summary>
		/// Implemented by GDESceneData, whose setter saves each change.
		/// </summary>
		string showName { get; set; }
	}

	public interface IGDEPropertyIsReward
	{
		bool isReward { get; set; }
	}

	public interface IGDEPropertyIsUnlock
	{
		bool isUnlock { get; set; }
	}

	public interface IGDEPropertyMissionType
	{
		GDEMissionTypeData missionType { get; set; }
	}

	public interface IGDEPropertyMissionName
	{
		string missionName { get; set; }
	}

	public interface IGDEPropertyValue
	{
		/// <summary>
		/// value and currentValue are floats, while money and gold are ints, so code that mixes
		/// them needs a conversion.
		/// </summary>
		float value { get; set; }
	}

	public interface IGDEPropertyMoney
	{
		int money { get; set; }
	}

	public interface IGDEPropertyMark
	{
		string mark { get; set; }
	}

	public interface IGDEPropertyCurrentValue
	{
		float currentValue { get; set; }
	}
}
