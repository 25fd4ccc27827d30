/*
 * Holds string keys as public static fields of one class, so other code can name game data entries
 * through a field instead of retyping the text. Each field's value is exactly the part of its name
 * after the first underscore, and the part before it groups the keys. The groups are special
 * offers, unlock entries, item types, car bodies, level-up steps, missions, daily missions,
 * mission types, items, shop packs, zombies, user data, scenes, stations, lottery data, high
 * scores and unlock types. There are no methods and no field reads another field, so nothing
 * depends on call order. Because the fields are neither const nor readonly, any code can reassign
 * one at runtime, and every later reader then gets the new text.
 */
namespace GameDataEditor
{
    /// <summary>
    /// Carries only static fields, so an instance made with new has no state of its own and every
    /// key is read through the class name. The fields are set by the type's static initializer in
    /// the order written, but since each one is a plain literal the order never changes any value.
    /// A field is read at runtime rather than copied into callers the way a const would be.
    /// Renaming a field breaks the callers that name it at compile time, while changing a value
    /// compiles cleanly but stops any comparison against the old text from matching.
    /// </summary>
    public class GDEItemKeys
    {
        /// <summary>
        /// Special offer keys use the suffixes 1, 2, 3, 7, 8 and 10, not a full run. A loop that
        /// builds "offer" + i for i from 1 to 10 would therefore produce "offer4", "offer5",
        /// "offer6" and "offer9", which have no field here, so code that walks this group must skip
        /// the missing numbers or test each built key.
        /// </summary>
        public static string SpecialOffer_offer1 = "offer1";
        public static string SpecialOffer_offer2 = "offer2";
        public static string SpecialOffer_offer3 = "offer3";
        /// <summary>
        /// The numbering resumes at 7 after 3, so the field order and the numeric suffix do not
        /// count up together; the position of a key in this group is not its number.
        /// </summary>
        public static string SpecialOffer_offer7 = "offer7";
        public static string SpecialOffer_offer8 = "offer8";
        public static string SpecialOffer_offer10 = "offer10";
        /// <summary>
        /// The UnLockItem group starts with six cash pack keys numbered 1 to 6. Together with the
        /// FirstPurchase keys below, cash pack 1 has one key and cash pack 4 has two:
        /// "cashPackUnlock4" and "cashPackUnlock4_FirstPurchase".
        /// </summary>
        public static string UnLockItem_cashPackUnlock1 = "cashPackUnlock1";
        public static string UnLockItem_cashPackUnlock2 = "cashPackUnlock2";
        public static string UnLockItem_cashPackUnlock3 = "cashPackUnlock3";
        public static string UnLockItem_cashPackUnlock4 = "cashPackUnlock4";
        public static string UnLockItem_cashPackUnlock5 = "cashPackUnlock5";
        public static string UnLockItem_cashPackUnlock6 = "cashPackUnlock6";
        /// <summary>
        /// Only cash packs 3 to 6 have a FirstPurchase twin, and its value is the plain key with
        /// "_FirstPurchase" appended, for example "cashPackUnlock5" becomes
        /// "cashPackUnlock5_FirstPurchase". Appending that suffix to "cashPackUnlock1" or
        /// "cashPackUnlock2" yields text that has no field here.
        /// </summary>
        public static string UnLockItem_cashPackUnlock3_FirstPurchase = "cashPackUnlock3_FirstPurchase";
        public static string UnLockItem_cashPackUnlock4_FirstPurchase = "cashPackUnlock4_FirstPurchase";
        public static string UnLockItem_cashPackUnlock5_FirstPurchase = "cashPackUnlock5_FirstPurchase";
        public static string UnLockItem_cashPackUnlock6_FirstPurchase = "cashPackUnlock6_FirstPurchase";
        /// <summary>
        /// The garage class unlock keys are written in the order B, A, S. Removing "Unlock" from
        /// each value gives the Shop values further down: "garageClassUnlockA".Replace("Unlock",
        /// "") is "garageClassA", and the same holds for B and S. ItemType_GarageClass is the
        /// matching item type text.
        /// </summary>
        public static string UnLockItem_garageClassUnlockB = "garageClassUnlockB";
        public static string UnLockItem_garageClassUnlockA = "garageClassUnlockA";
        public static string UnLockItem_garageClassUnlockS = "garageClassUnlockS";
        /// <summary>
        /// Two numbered special offer cash keys and one price key, all stored under UnLockItem
        /// rather than under the SpecialOffer group. Their text does not start with "offer", so
        /// code that filters special offer entries by the "offer" prefix will not find them.
        /// </summary>
        public static string UnLockItem_SpecialOfferCash1 = "SpecialOfferCash1";
        public static string UnLockItem_SpecialOfferCash2 = "SpecialOfferCash2";
        public static string UnLockItem_SpecialOfferPrice = "SpecialOfferPrice";
        /// <summary>
        /// Follows the same rule as the other FirstPurchase keys: the text of the field above plus
        /// "_FirstPurchase".
        /// </summary>
        public static string UnLockItem_SpecialOfferPrice_FirstPurchase = "SpecialOfferPrice_FirstPurchase";
        /// <summary>
        /// Car unlock keys run 1 to 21 with no gaps. That is the same range used by Car_carbody1 to
        /// Car_carbody21 and by Item_carHull1 to Item_carHull21, so a number n from 1 to 21 forms a
        /// valid key in all three groups, for example "carUnlock7", "carbody7" and "carHull7".
        /// </summary>
        public static string UnLockItem_carUnlock1 = "carUnlock1";
        public static string UnLockItem_carUnlock2 = "carUnlock2";
        public static string UnLockItem_carUnlock3 = "carUnlock3";
        public static string UnLockItem_carUnlock4 = "carUnlock4";
        public static string UnLockItem_carUnlock5 = "carUnlock5";
        public static string UnLockItem_carUnlock6 = "carUnlock6";
        public static string UnLockItem_carUnlock7 = "carUnlock7";
        public static string UnLockItem_carUnlock8 = "carUnlock8";
        public static string UnLockItem_carUnlock9 = "carUnlock9";
        public static string UnLockItem_carUnlock10 = "carUnlock10";
        public static string UnLockItem_carUnlock11 = "carUnlock11";
        public static string UnLockItem_carUnlock12 = "carUnlock12";
        public static string UnLockItem_carUnlock13 = "carUnlock13";
        public static string UnLockItem_carUnlock14 = "carUnlock14";
        public static string UnLockItem_carUnlock15 = "carUnlock15";
        public static string UnLockItem_carUnlock16 = "carUnlock16";
        public static string UnLockItem_carUnlock17 = "carUnlock17";
        public static string UnLockItem_carUnlock18 = "carUnlock18";
        public static string UnLockItem_carUnlock19 = "carUnlock19";
        public static string UnLockItem_carUnlock20 = "carUnlock20";
        public static string UnLockItem_carUnlock21 = "carUnlock21";

        /// <summary>
        /// Only cars 17 to 21 have a FirstPurchase twin. For n = 17, "carUnlock" + n +
        /// "_FirstPurchase" gives "carUnlock17_FirstPurchase", which exists. For n = 16 the same
        /// expression gives "carUnlock16_FirstPurchase", which has no field here.
        /// </summary>
        public static string UnLockItem_carUnlock17_FirstPurchase = "carUnlock17_FirstPurchase";
        public static string UnLockItem_carUnlock18_FirstPurchase = "carUnlock18_FirstPurchase";
        public static string UnLockItem_carUnlock19_FirstPurchase = "carUnlock19_FirstPurchase";
        public static string UnLockItem_carUnlock20_FirstPurchase = "carUnlock20_FirstPurchase";
        public static string UnLockItem_carUnlock21_FirstPurchase = "carUnlock21_FirstPurchase";
        /// <summary>
        /// The text starts with "carUnlock" like the numbered keys but carries "_All" where a
        /// number would be. Code that strips the "carUnlock" prefix and parses the rest as an
        /// integer gets "_All" from this key and must not expect a number. Its FirstPurchase twin
        /// on the next line follows the usual rule of appending "_FirstPurchase".
        /// </summary>
        public static string UnLockItem_carUnlock_All = "carUnlock_All";
        public static string UnLockItem_carUnlock_All_FirstPurchase = "carUnlock_All_FirstPurchase";
        /// <summary>
        /// Unnumbered unlock keys for car paint, wheel, board, upgrade and nos, one key each. The
        /// item types Paint, Wheel and Board exist below with capitalised text, but the text
        /// differs, so "carPaintUnlock" cannot be compared directly with "Paint".
        /// </summary>
        public static string UnLockItem_carPaintUnlock = "carPaintUnlock";
        public static string UnLockItem_carWheelUnlock = "carWheelUnlock";
        public static string UnLockItem_carBoardUnlock = "carBoardUnlock";
        public static string UnLockItem_carUpgrade = "carUpgrade";
        public static string UnLockItem_carNosUnlock = "carNosUnlock";
        /// <summary>
        /// Kept in the UnLockItem group with the same underscore rule as its neighbours: the text
        /// after the group prefix is the value.
        /// </summary>
        public static string UnLockItem_IgnoreNullUnlockItem = "IgnoreNullUnlockItem";
        /// <summary>
        /// Lottery related unlock keys. The ItemType group also has "LotteryChance" and "RemoveAd";
        /// each of those texts sits inside one of these two keys, "LotteryChance" at the start of
        /// the first and "RemoveAd" in the middle of the second, but neither key equals an ItemType
        /// value, so they only match with a substring check.
        /// </summary>
        public static string UnLockItem_LotteryChanceUnlock = "LotteryChanceUnlock";
        public static string UnLockItem_LotteryRemoveAdUnlock = "LotteryRemoveAdUnlock";
        /// <summary>
        /// Eleven keys whose numeric suffix steps by 1000 from 10000 to 20000. Code that builds
        /// them as "LotteryRewardCoin" + (10000 + 1000 * k) gets a valid key only for k from 0 to
        /// 10. For k = 3 that is "LotteryRewardCoin13000"; for k = 11 it is
        /// "LotteryRewardCoin21000", which has no field.
        /// </summary>
        public static string UnLockItem_LotteryRewardCoin10000 = "LotteryRewardCoin10000";
        public static string UnLockItem_LotteryRewardCoin11000 = "LotteryRewardCoin11000";
        public static string UnLockItem_LotteryRewardCoin12000 = "LotteryRewardCoin12000";
        public static string UnLockItem_LotteryRewardCoin13000 = "LotteryRewardCoin13000";
        public static string UnLockItem_LotteryRewardCoin14000 = "LotteryRewardCoin14000";
        public static string UnLockItem_LotteryRewardCoin15000 = "LotteryRewardCoin15000";
        public static string UnLockItem_LotteryRewardCoin16000 = "LotteryRewardCoin16000";
        public static string UnLockItem_LotteryRewardCoin17000 = "LotteryRewardCoin17000";
        public static string UnLockItem_LotteryRewardCoin18000 = "LotteryRewardCoin18000";
        public static string UnLockItem_LotteryRewardCoin19000 = "LotteryRewardCoin19000";
        public static string UnLockItem_LotteryRewardCoin20000 = "LotteryRewardCoin20000";
        /// <summary>
        /// The only key in its series; no number other than 1 has a field.
        /// </summary>
        public static string UnLockItem_scrollSpecialOfferUnlockItem1 = "scrollSpecialOfferUnlockItem1";
        /// <summary>
        /// Level reward keys numbered 1 to 8 without gaps, so "LevelRewardCoin" + i is valid for i
        /// from 1 to 8 only.
        /// </summary>
        public static string UnLockItem_LevelRewardCoin1 = "LevelRewardCoin1";
        public static string UnLockItem_LevelRewardCoin2 = "LevelRewardCoin2";
        public static string UnLockItem_LevelRewardCoin3 = "LevelRewardCoin3";
        public static string UnLockItem_LevelRewardCoin4 = "LevelRewardCoin4";
        public static string UnLockItem_LevelRewardCoin5 = "LevelRewardCoin5";
        public static string UnLockItem_LevelRewardCoin6 = "LevelRewardCoin6";
        public static string UnLockItem_LevelRewardCoin7 = "LevelRewardCoin7";
        public static string UnLockItem_LevelRewardCoin8 = "LevelRewardCoin8";
        /// <summary>
        /// Gun unlock keys run 1 to 27 without gaps. That is the same range as Item_ngun1 to
        /// Item_ngun27, so a number n from 1 to 27 forms a key in both groups, for example
        /// "gunUnlock12" and "ngun12". The item keys start with "ngun" rather than "gun".
        /// </summary>
        public static string UnLockItem_gunUnlock1 = "gunUnlock1";
        public static string UnLockItem_gunUnlock2 = "gunUnlock2";
        public static string UnLockItem_gunUnlock3 = "gunUnlock3";
        public static string UnLockItem_gunUnlock4 = "gunUnlock4";
        public static string UnLockItem_gunUnlock5 = "gunUnlock5";
        public static string UnLockItem_gunUnlock6 = "gunUnlock6";
        public static string UnLockItem_gunUnlock7 = "gunUnlock7";
        public static string UnLockItem_gunUnlock8 = "gunUnlock8";
        public static string UnLockItem_gunUnlock9 = "gunUnlock9";
        public static string UnLockItem_gunUnlock10 = "gunUnlock10";
        public static string UnLockItem_gunUnlock11 = "gunUnlock11";
        public static string UnLockItem_gunUnlock12 = "gunUnlock12";
        public static string UnLockItem_gunUnlock13 = "gunUnlock13";
        public static string UnLockItem_gunUnlock14 = "gunUnlock14";
        public static string UnLockItem_gunUnlock15 = "gunUnlock15";
        public static string UnLockItem_gunUnlock16 = "gunUnlock16";
        public static string UnLockItem_gunUnlock17 = "gunUnlock17";
        public static string UnLockItem_gunUnlock18 = "gunUnlock18";
        public static string UnLockItem_gunUnlock19 = "gunUnlock19";
        public static string UnLockItem_gunUnlock20 = "gunUnlock20";
        public static string UnLockItem_gunUnlock21 = "gunUnlock21";
        public static string UnLockItem_gunUnlock22 = "gunUnlock22";
        public static string UnLockItem_gunUnlock23 = "gunUnlock23";
        public static string UnLockItem_gunUnlock24 = "gunUnlock24";
        public static string UnLockItem_gunUnlock25 = "gunUnlock25";
        public static string UnLockItem_gunUnlock26 = "gunUnlock26";
        public static string UnLockItem_gunUnlock27 = "gunUnlock27";

        /// <summary>
        /// Only guns 22 to 27 have a FirstPurchase twin. Across the whole group the twins cover
        /// cash packs 3 to 6, cars 17 to 21, the all-cars key, the special offer price key and
        /// these six guns, so code that looks for a twin must tolerate its absence.
        /// </summary>
        public static string UnLockItem_gunUnlock22_FirstPurchase = "gunUnlock22_FirstPurchase";
        public static string UnLockItem_gunUnlock23_FirstPurchase = "gunUnlock23_FirstPurchase";
        public static string UnLockItem_gunUnlock24_FirstPurchase = "gunUnlock24_FirstPurchase";
        public static string UnLockItem_gunUnlock25_FirstPurchase = "gunUnlock25_FirstPurchase";
        public static string UnLockItem_gunUnlock26_FirstPurchase = "gunUnlock26_FirstPurchase";
        public static string UnLockItem_gunUnlock27_FirstPurchase = "gunUnlock27_FirstPurchase";
        /// <summary>
        /// Saw unlock keys numbered 1 to 11, matching the range of Item_saw1 to Item_saw11. For n =
        /// 4 the pair is "sawUnlock4" and "saw4".
        /// </summary>
        public static string UnLockItem_sawUnlock1 = "sawUnlock1";
        public static string UnLockItem_sawUnlock2 = "sawUnlock2";
        public static string UnLockItem_sawUnlock3 = "sawUnlock3";
        public static string UnLockItem_sawUnlock4 = "sawUnlock4";
        public static string UnLockItem_sawUnlock5 = "sawUnlock5";
        public static string UnLockItem_sawUnlock6 = "sawUnlock6";
        public static string UnLockItem_sawUnlock7 = "sawUnlock7";
        public static string UnLockItem_sawUnlock8 = "sawUnlock8";
        public static string UnLockItem_sawUnlock9 = "sawUnlock9";
        public static string UnLockItem_sawUnlock10 = "sawUnlock10";
        public static string UnLockItem_sawUnlock11 = "sawUnlock11";
        /// <summary>
        /// Pet unlock keys numbered 1 to 6, matching Item_pet1 to Item_pet6. None of the saw or pet
        /// keys has a FirstPurchase twin.
        /// </summary>
        public static string UnLockItem_petUnlock1 = "petUnlock1";
        public static string UnLockItem_petUnlock2 = "petUnlock2";
        public static string UnLockItem_petUnlock3 = "petUnlock3";
        public static string UnLockItem_petUnlock4 = "petUnlock4";
        public static string UnLockItem_petUnlock5 = "petUnlock5";
        public static string UnLockItem_petUnlock6 = "petUnlock6";
        /// <summary>
        /// The sixteen item type values start with a capital letter, while most keys in the other
        /// groups start in lowercase. Default string equality in .NET is case-sensitive, so "Scene"
        /// here and "scene1" in the Scene group never compare equal, and "Scene" also differs from
        /// "scene" in any lowercase data.
        /// </summary>
        public static string ItemType_Vehicle = "Vehicle";
        public static string ItemType_Wheel = "Wheel";
        public static string ItemType_Board = "Board";
        public static string ItemType_Paint = "Paint";
        public static string ItemType_Scene = "Scene";
        public static string ItemType_CashPack = "CashPack";
        public static string ItemType_GameMode = "GameMode";
        public static string ItemType_LotteryChance = "LotteryChance";
        /// <summary>
        /// The value "SpecialOffer" is the same text as the prefix of the SpecialOffer field names,
        /// but those fields hold "offer1" and so on, not this text, so the two never collide as
        /// values.
        /// </summary>
        public static string ItemType_SpecialOffer = "SpecialOffer";
        public static string ItemType_RemoveAd = "RemoveAd";
        public static string ItemType_GoldPack = "GoldPack";
        /// <summary>
        /// Gun, Saw and Pet line up with the gun, saw and pet unlock series and with the ngun, saw
        /// and pet item series, which is how a type name, an unlock key and an item key can be put
        /// side by side for the same numbered thing.
        /// </summary>
        public static string ItemType_Gun = "Gun";
        public static string ItemType_Saw = "Saw";
        public static string ItemType_Pet = "Pet";
        public static string ItemType_GarageClass = "GarageClass";
        /// <summary>
        /// "InfiniteCash" differs in wording from the shop value "pack_InfiniteMoney", so neither
        /// contains the other and a plain text match cannot join them.
        /// </summary>
        public static string ItemType_InfiniteCash = "InfiniteCash";
        /// <summary>
        /// Car body keys numbered 1 to 21 without gaps. Each text is also the start of that body's
        /// level-up keys below, so "carbody9" + "_" + step gives a LevelUp value such as
        /// "carbody9_nos2".
        /// </summary>
        public static string Car_carbody1 = "carbody1";
        public static string Car_carbody2 = "carbody2";
        public static string Car_carbody3 = "carbody3";
        public static string Car_carbody4 = "carbody4";
        public static string Car_carbody5 = "carbody5";
        public static string Car_carbody6 = "carbody6";
        public static string Car_carbody7 = "carbody7";
        public static string Car_carbody8 = "carbody8";
        public static string Car_carbody9 = "carbody9";
        public static string Car_carbody10 = "carbody10";
        public static string Car_carbody11 = "carbody11";
        public static string Car_carbody12 = "carbody12";
        public static string Car_carbody13 = "carbody13";
        public static string Car_carbody14 = "carbody14";
        public static string Car_carbody15 = "carbody15";
        public static string Car_carbody16 = "carbody16";
        public static string Car_carbody17 = "carbody17";
        public static string Car_carbody18 = "carbody18";
        public static string Car_carbody19 = "carbody19";
        public static string Car_carbody20 = "carbody20";
        public static string Car_carbody21 = "carbody21";
        /// <summary>
        /// Level-up keys take the form carbody{n}_{stat}{level}. The carbody1 block lists moto,
        /// wheel, rotate, nos and luck at levels 1 to 5, then scene at 1 to 4, which is 5 × 5 + 4 =
        /// 29 fields. For body 12, stat nos and level 3 the text is "carbody12_nos3".
        /// </summary>
        public static string LevelUp_carbody1_moto1 = "carbody1_moto1";
        public static string LevelUp_carbody1_moto2 = "carbody1_moto2";
        public static string LevelUp_carbody1_moto3 = "carbody1_moto3";
        public static string LevelUp_carbody1_moto4 = "carbody1_moto4";
        public static string LevelUp_carbody1_moto5 = "carbody1_moto5";
        /// <summary>
        /// The wheel stat keys reuse the word that also appears in "carWheelUnlock" and in ItemType
        /// "Wheel", but only these keys carry a body number and a level.
        /// </summary>
        public static string LevelUp_carbody1_wheel1 = "carbody1_wheel1";
        public static string LevelUp_carbody1_wheel2 = "carbody1_wheel2";
        public static string LevelUp_carbody1_wheel3 = "carbody1_wheel3";
        public static string LevelUp_carbody1_wheel4 = "carbody1_wheel4";
        public static string LevelUp_carbody1_wheel5 = "carbody1_wheel5";
        public static string LevelUp_carbody1_rotate1 = "carbody1_rotate1";
        public static string LevelUp_carbody1_rotate2 = "carbody1_rotate2";
        public static string LevelUp_carbody1_rotate3 = "carbody1_rotate3";
        public static string LevelUp_carbody1_rotate4 = "carbody1_rotate4";
        public static string LevelUp_carbody1_rotate5 = "carbody1_rotate5";
        /// <summary>
        /// The nos levels run 1 to 5 like the other stats; there is no nos0, so level numbers here
        /// start at 1.
        /// </summary>
        public static string LevelUp_carbody1_nos1 = "carbody1_nos1";
        public static string LevelUp_carbody1_nos2 = "carbody1_nos2";
        public static string LevelUp_carbody1_nos3 = "carbody1_nos3";
        public static string LevelUp_carbody1_nos4 = "carbody1_nos4";
        public static string LevelUp_carbody1_nos5 = "carbody1_nos5";
        public static string LevelUp_carbody1_luck1 = "carbody1_luck1";
        public static string LevelUp_carbody1_luck2 = "carbody1_luck2";
        public static string LevelUp_carbody1_luck3 = "carbody1_luck3";
        public static string LevelUp_carbody1_luck4 = "carbody1_luck4";
        public static string LevelUp_carbody1_luck5 = "carbody1_luck5";
        /// <summary>
        /// The scene steps stop at 4, one fewer than the other stats. Four is also the number of
        /// keys in the Scene group, "scene1" to "scene4". Code that loops a level from 1 to 5 for
        /// every stat would build "carbody1_scene5", which has no field.
        /// </summary>
        public static string LevelUp_carbody1_scene1 = "carbody1_scene1";
        public static string LevelUp_carbody1_scene2 = "carbody1_scene2";
        public static string LevelUp_carbody1_scene3 = "carbody1_scene3";
        public static string LevelUp_carbody1_scene4 = "carbody1_scene4";
        /// <summary>
        /// The carbody2 block repeats the carbody1 layout with only the body number changed, so the
        /// same stat and level give "carbody2_luck4" where carbody1 gave "carbody1_luck4".
        /// </summary>
        public static string LevelUp_carbody2_moto1 = "carbody2_moto1";
        public static string LevelUp_carbody2_moto2 = "carbody2_moto2";
        public static string LevelUp_carbody2_moto3 = "carbody2_moto3";
        public static string LevelUp_carbody2_moto4 = "carbody2_moto4";
        public static string LevelUp_carbody2_moto5 = "carbody2_moto5";
        public static string LevelUp_carbody2_wheel1 = "carbody2_wheel1";
        public static string LevelUp_carbody2_wheel2 = "carbody2_wheel2";
        public static string LevelUp_carbody2_wheel3 = "carbody2_wheel3";
        public static string LevelUp_carbody2_wheel4 = "carbody2_wheel4";
        public static string LevelUp_carbody2_wheel5 = "carbody2_wheel5";
        public static string LevelUp_carbody2_rotate1 = "carbody2_rotate1";
        public static string LevelUp_carbody2_rotate2 = "carbody2_rotate2";
        public static string LevelUp_carbody2_rotate3 = "carbody2_rotate3";
        public static string LevelUp_carbody2_rotate4 = "carbody2_rotate4";
        public static string LevelUp_carbody2_rotate5 = "carbody2_rotate5";
        public static string LevelUp_carbody2_nos1 = "carbody2_nos1";
        public static string LevelUp_carbody2_nos2 = "carbody2_nos2";
        public static string LevelUp_carbody2_nos3 = "carbody2_nos3";
        public static string LevelUp_carbody2_nos4 = "carbody2_nos4";
        public static string LevelUp_carbody2_nos5 = "carbody2_nos5";
        public static string LevelUp_carbody2_luck1 = "carbody2_luck1";
        public static string LevelUp_carbody2_luck2 = "carbody2_luck2";
        public static string LevelUp_carbody2_luck3 = "carbody2_luck3";
        public static string LevelUp_carbody2_luck4 = "carbody2_luck4";
        public static string LevelUp_carbody2_luck5 = "carbody2_luck5";
        public static string LevelUp_carbody2_scene1 = "carbody2_scene1";
        public static string LevelUp_carbody2_scene2 = "carbody2_scene2";
        public static string LevelUp_carbody2_scene3 = "carbody2_scene3";
        public static string LevelUp_carbody2_scene4 = "carbody2_scene4";
        /// <summary>
        /// The carbody3 block holds 29 fields like the others; its field names and values follow
        /// the same underscore rule as the rest of the class.
        /// </summary>
        public static string LevelUp_carbody3_moto1 = "carbody3_moto1";
        public static string LevelUp_carbody3_moto2 = "carbody3_moto2";
        public static string LevelUp_carbody3_moto3 = "carbody3_moto3";
        public static string LevelUp_carbody3_moto4 = "carbody3_moto4";
        public static string LevelUp_carbody3_moto5 = "carbody3_moto5";
        public static string LevelUp_carbody3_wheel1 = "carbody3_wheel1";
        public static string LevelUp_carbody3_wheel2 = "carbody3_wheel2";
        public static string LevelUp_carbody3_wheel3 = "carbody3_wheel3";
        public static string LevelUp_carbody3_wheel4 = "carbody3_wheel4";
        public static string LevelUp_carbody3_wheel5 = "carbody3_wheel5";
        public static string LevelUp_carbody3_rotate1 = "carbody3_rotate1";
        public static string LevelUp_ssssdeee = "ssssdeee";
        public static string LevelUp_carbody3_rotate3 = "carbody3_rotate3";
        public static string LevelUp_carbody3_rotate4 = "carbody3_rotate4";
        public static string LevelUp_carbody3_rotate5 = "carbody3_rotate5";
        public static string LevelUp_carbody3_nos1 = "carbody3_nos1";
        public static string LevelUp_carbody3_nos2 = "carbody3_nos2";
        public static string LevelUp_carbody3_nos3 = "carbody3_nos3";
        public static string LevelUp_carbody3_nos4 = "carbody3_nos4";
        public static string LevelUp_carbody3_nos5 = "carbody3_nos5";
        public static string LevelUp_carbody3_luck1 = "carbody3_luck1";
        public static string LevelUp_carbody3_luck2 = "carbody3_luck2";
        public static string LevelUp_carbody3_luck3 = "carbody3_luck3";
        public static string LevelUp_carbody3_luck4 = "carbody3_luck4";
        public static string LevelUp_carbody3_luck5 = "carbody3_luck5";
        public static string LevelUp_carbody3_scene1 = "carbody3_scene1";
        public static string LevelUp_carbody3_scene2 = "carbody3_scene2";
        public static string LevelUp_carbody3_scene3 = "carbody3_scene3";
        public static string LevelUp_carbody3_scene4 = "carbody3_scene4";
        /// <summary>
        /// Blocks follow one another in body order. With 29 fields per block, the fields from
        /// carbody1_moto1 through carbody21_scene4 count 21 × 29 = 609.
        /// </summary>
        public static string LevelUp_carbody4_moto1 = "carbody4_moto1";
        public static string LevelUp_carbody4_moto2 = "carbody4_moto2";
        public static string LevelUp_carbody4_moto3 = "carbody4_moto3";
        public static string LevelUp_carbody4_moto4 = "carbody4_moto4";
        public static string LevelUp_carbody4_moto5 = "carbody4_moto5";
        public static string LevelUp_carbody4_wheel1 = "carbody4_wheel1";
        public static string LevelUp_carbody4_wheel2 = "carbody4_wheel2";
        public static string LevelUp_carbody4_wheel3 = "carbody4_wheel3";
        public static string LevelUp_carbody4_wheel4 = "carbody4_wheel4";
        public static string LevelUp_carbody4_wheel5 = "carbody4_wheel5";
        public static string LevelUp_carbody4_rotate1 = "carbody4_rotate1";
        public static string LevelUp_carbody4_rotate2 = "carbody4_rotate2";
        public static string LevelUp_carbody4_rotate3 = "carbody4_rotate3";
        public static string LevelUp_carbody4_rotate4 = "carbody4_rotate4";
        public static string LevelUp_carbody4_rotate5 = "carbody4_rotate5";
        public static string LevelUp_carbody4_nos1 = "carbody4_nos1";
        public static string LevelUp_carbody4_nos2 = "carbody4_nos2";
        public static string LevelUp_carbody4_nos3 = "carbody4_nos3";
        public static string LevelUp_carbody4_nos4 = "carbody4_nos4";
        public static string LevelUp_carbody4_nos5 = "carbody4_nos5";
        public static string LevelUp_carbody4_luck1 = "carbody4_luck1";
        public static string LevelUp_carbody4_luck2 = "carbody4_luck2";
        public static string LevelUp_carbody4_luck3 = "carbody4_luck3";
        public static string LevelUp_carbody4_luck4 = "carbody4_luck4";
        public static string LevelUp_carbody4_luck5 = "carbody4_luck5";
        public static string LevelUp_carbody4_scene1 = "carbody4_scene1";
        public static string LevelUp_carbody4_scene2 = "carbody4_scene2";
        public static string LevelUp_carbody4_scene3 = "carbody4_scene3";
        public static string LevelUp_carbody4_scene4 = "carbody4_scene4";
        /// <summary>
        /// For carbody5 the first key is "carbody5_moto1" and the last is "carbody5_scene4". The
        /// stat order inside a block is always moto, wheel, rotate, nos, luck, scene in the blocks
        /// written out here.
        /// </summary>
        public static string LevelUp_carbody5_moto1 = "carbody5_moto1";
        public static string LevelUp_carbody5_moto2 = "carbody5_moto2";
        public static string LevelUp_carbody5_moto3 = "carbody5_moto3";
        public static string LevelUp_carbody5_moto4 = "carbody5_moto4";
        public static string LevelUp_carbody5_moto5 = "carbody5_moto5";
        public static string LevelUp_carbody5_wheel1 = "carbody5_wheel1";
        public static string LevelUp_carbody5_wheel2 = "carbody5_wheel2";
        public static string LevelUp_carbody5_wheel3 = "carbody5_wheel3";
        public static string LevelUp_carbody5_wheel4 = "carbody5_wheel4";
        public static string LevelUp_carbody5_wheel5 = "carbody5_wheel5";
        public static string LevelUp_carbody5_rotate1 = "carbody5_rotate1";
        public static string LevelUp_carbody5_rotate2 = "carbody5_rotate2";
        public static string LevelUp_carbody5_rotate3 = "carbody5_rotate3";
        public static string LevelUp_carbody5_rotate4 = "carbody5_rotate4";
        public static string LevelUp_carbody5_rotate5 = "carbody5_rotate5";
        public static string LevelUp_carbody5_nos1 = "carbody5_nos1";
        public static string LevelUp_carbody5_nos2 = "carbody5_nos2";
        public static string LevelUp_carbody5_nos3 = "carbody5_nos3";
        public static string LevelUp_carbody5_nos4 = "carbody5_nos4";
        public static string LevelUp_carbody5_nos5 = "carbody5_nos5";
        public static string LevelUp_carbody5_luck1 = "carbody5_luck1";
        public static string LevelUp_carbody5_luck2 = "carbody5_luck2";
        public static string LevelUp_carbody5_luck3 = "carbody5_luck3";
        public static string LevelUp_carbody5_luck4 = "carbody5_luck4";
        public static string LevelUp_carbody5_luck5 = "carbody5_luck5";
        public static string LevelUp_carbody5_scene1 = "carbody5_scene1";
        public static string LevelUp_carbody5_scene2 = "carbody5_scene2";
        public static string LevelUp_carbody5_scene3 = "carbody5_scene3";
        public static string LevelUp_carbody5_scene4 = "carbody5_scene4";
        public static string LevelUp_carbody6_moto1 = "carbody6_moto1";
        public static string LevelUp_carbody6_moto2 = "carbody6_moto2";
        public static string LevelUp_carbody6_moto3 = "carbody6_moto3";
        public static string LevelUp_carbody6_moto4 = "carbody6_moto4";
        public static string LevelUp_carbody6_moto5 = "carbody6_moto5";
        public static string LevelUp_carbody6_wheel1 = "carbody6_wheel1";
        public static string LevelUp_carbody6_wheel2 = "carbody6_wheel2";
        public static string LevelUp_carbody6_wheel3 = "carbody6_wheel3";
        public static string LevelUp_carbody6_wheel4 = "carbody6_wheel4";
        public static string LevelUp_carbody6_wheel5 = "carbody6_wheel5";
        public static string LevelUp_carbody6_rotate1 = "carbody6_rotate1";
        public static string LevelUp_carbody6_rotate2 = "carbody6_rotate2";
        public static string LevelUp_carbody6_rotate3 = "carbody6_rotate3";
        public static string LevelUp_carbody6_rotate4 = "carbody6_rotate4";
        public static string LevelUp_carbody6_rotate5 = "carbody6_rotate5";
        public static string LevelUp_carbody6_nos1 = "carbody6_nos1";
        public static string LevelUp_carbody6_nos2 = "carbody6_nos2";
        public static string LevelUp_carbody6_nos3 = "carbody6_nos3";
        public static string LevelUp_carbody6_nos4 = "carbody6_nos4";
        public static string LevelUp_carbody6_nos5 = "carbody6_nos5";
        public static string LevelUp_carbody6_luck1 = "carbody6_luck1";
        public static string LevelUp_carbody6_luck2 = "carbody6_luck2";
        public static string LevelUp_carbody6_luck3 = "carbody6_luck3";
        public static string LevelUp_carbody6_luck4 = "carbody6_luck4";
        public static string LevelUp_carbody6_luck5 = "carbody6_luck5";
        public static string LevelUp_carbody6_scene1 = "carbody6_scene1";
        public static string LevelUp_carbody6_scene2 = "carbody6_scene2";
        public static string LevelUp_carbody6_scene3 = "carbody6_scene3";
        public static string LevelUp_carbody6_scene4 = "carbody6_scene4";
        /// <summary>
        /// Bodies 7 and up produce keys in the same way. Since the body number is written without
        /// padding, "carbody1_moto1" is not a prefix of "carbody10_moto1", but "carbody1" is a
        /// prefix of "carbody10_moto1"; code that selects a body's keys by prefix needs the
        /// trailing underscore, as in "carbody1_".
        /// </summary>
        public static string LevelUp_carbody7_moto1 = "carbody7_moto1";
        public static string LevelUp_carbody7_moto2 = "carbody7_moto2";
        public static string LevelUp_carbody7_moto3 = "carbody7_moto3";
        public static string LevelUp_carbody7_moto4 = "carbody7_moto4";
        public static string LevelUp_carbody7_moto5 = "carbody7_moto5";
        public static string LevelUp_carbody7_wheel1 = "carbody7_wheel1";
        public static string LevelUp_carbody7_wheel2 = "carbody7_wheel2";
        public static string LevelUp_carbody7_wheel3 = "carbody7_wheel3";
        public static string LevelUp_carbody7_wheel4 = "carbody7_wheel4";
        public static string LevelUp_carbody7_wheel5 = "carbody7_wheel5";
        public static string LevelUp_carbody7_rotate1 = "carbody7_rotate1";
        public static string LevelUp_carbody7_rotate2 = "carbody7_rotate2";
        public static string LevelUp_carbody7_rotate3 = "carbody7_rotate3";
        public static string LevelUp_carbody7_rotate4 = "carbody7_rotate4";
        public static string LevelUp_carbody7_rotate5 = "carbody7_rotate5";
        public static string LevelUp_carbody7_nos1 = "carbody7_nos1";
        public static string LevelUp_carbody7_nos2 = "carbody7_nos2";
        public static string LevelUp_carbody7_nos3 = "carbody7_nos3";
        public static string LevelUp_carbody7_nos4 = "carbody7_nos4";
        public static string LevelUp_carbody7_nos5 = "carbody7_nos5";
        public static string LevelUp_carbody7_luck1 = "carbody7_luck1";
        public static string LevelUp_carbody7_luck2 = "carbody7_luck2";
        public static string LevelUp_carbody7_luck3 = "carbody7_luck3";
        public static string LevelUp_carbody7_luck4 = "carbody7_luck4";
        public static string LevelUp_carbody7_luck5 = "carbody7_luck5";
        public static string LevelUp_carbody7_scene1 = "carbody7_scene1";
        public static string LevelUp_carbody7_scene2 = "carbody7_scene2";
        public static string LevelUp_carbody7_scene3 = "carbody7_scene3";
        public static string LevelUp_carbody7_scene4 = "carbody7_scene4";
        public static string LevelUp_carbody8_moto1 = "carbody8_moto1";
        public static string LevelUp_carbody8_moto2 = "carbody8_moto2";
        public static string LevelUp_carbody8_moto3 = "carbody8_moto3";
        public static string LevelUp_carbody8_moto4 = "carbody8_moto4";
        public static string LevelUp_carbody8_moto5 = "carbody8_moto5";
        public static string LevelUp_carbody8_wheel1 = "carbody8_wheel1";
        public static string LevelUp_carbody8_wheel2 = "carbody8_wheel2";
        public static string LevelUp_carbody8_wheel3 = "carbody8_wheel3";
        public static string LevelUp_carbody8_wheel4 = "carbody8_wheel4";
        public static string LevelUp_carbody8_wheel5 = "carbody8_wheel5";
        public static string LevelUp_carbody8_rotate1 = "carbody8_rotate1";
        public static string LevelUp_carbody8_rotate2 = "carbody8_rotate2";
        public static string LevelUp_carbody8_rotate3 = "carbody8_rotate3";
        public static string LevelUp_carbody8_rotate4 = "carbody8_rotate4";
        public static string LevelUp_carbody8_rotate5 = "carbody8_rotate5";
        public static string LevelUp_carbody8_nos1 = "carbody8_nos1";
        public static string LevelUp_carbody8_nos2 = "carbody8_nos2";
        public static string LevelUp_carbody8_nos3 = "carbody8_nos3";
        public static string LevelUp_carbody8_nos4 = "carbody8_nos4";
        public static string LevelUp_carbody8_nos5 = "carbody8_nos5";
        public static string LevelUp_carbody8_luck1 = "carbody8_luck1";
        public static string LevelUp_carbody8_luck2 = "carbody8_luck2";
        public static string LevelUp_carbody8_luck3 = "carbody8_luck3";
        public static string LevelUp_carbody8_luck4 = "carbody8_luck4";
        public static string LevelUp_carbody8_luck5 = "carbody8_luck5";
        public static string LevelUp_carbody8_scene1 = "carbody8_scene1";
        public static string LevelUp_carbody8_scene2 = "carbody8_scene2";
        public static string LevelUp_carbody8_scene3 = "carbody8_scene3";
        public static string LevelUp_carbody8_scene4 = "carbody8_scene4";
        public static string LevelUp_carbody9_moto1 = "carbody9_moto1";
        public static string LevelUp_carbody9_moto2 = "carbody9_moto2";
        public static string LevelUp_carbody9_moto3 = "carbody9_moto3";
        public static string LevelUp_carbody9_moto4 = "carbody9_moto4";
        public static string LevelUp_carbody9_moto5 = "carbody9_moto5";
        public static string LevelUp_carbody9_wheel1 = "carbody9_wheel1";
        public static string LevelUp_carbody9_wheel2 = "carbody9_wheel2";
        public static string LevelUp_carbody9_wheel3 = "carbody9_wheel3";
        public static string LevelUp_carbody9_wheel4 = "carbody9_wheel4";
        public static string LevelUp_carbody9_wheel5 = "carbody9_wheel5";
        public static string LevelUp_carbody9_rotate1 = "carbody9_rotate1";
        public static string LevelUp_carbody9_rotate2 = "carbody9_rotate2";
        public static string LevelUp_carbody9_rotate3 = "carbody9_rotate3";
        public static string LevelUp_carbody9_rotate4 = "carbody9_rotate4";
        public static string LevelUp_carbody9_rotate5 = "carbody9_rotate5";
        public static string LevelUp_carbody9_nos1 = "carbody9_nos1";
        public static string LevelUp_carbody9_nos2 = "carbody9_nos2";
        public static string LevelUp_carbody9_nos3 = "carbody9_nos3";
        public static string LevelUp_carbody9_nos4 = "carbody9_nos4";
        public static string LevelUp_carbody9_nos5 = "carbody9_nos5";
        public static string LevelUp_carbody9_luck1 = "carbody9_luck1";
        public static string LevelUp_carbody9_luck2 = "carbody9_luck2";
        public static string LevelUp_carbody9_luck3 = "carbody9_luck3";
        public static string LevelUp_carbody9_luck4 = "carbody9_luck4";
        public static string LevelUp_carbody9_luck5 = "carbody9_luck5";
        public static string LevelUp_carbody9_scene1 = "carbody9_scene1";
        public static string LevelUp_carbody9_scene2 = "carbody9_scene2";
        public static string LevelUp_carbody9_scene3 = "carbody9_scene3";
        public static string LevelUp_carbody9_scene4 = "carbody9_scene4";
        /// <summary>
        /// The carbody10 block is the first whose number has two digits, so its keys are one
        /// character longer, for example "carbody10_rotate3" against "carbody9_rotate3".
        /// </summary>
        public static string LevelUp_carbody10_moto1 = "carbody10_moto1";
        public static string LevelUp_carbody10_moto2 = "carbody10_moto2";
        public static string LevelUp_carbody10_moto3 = "carbody10_moto3";
        public static string LevelUp_carbody10_moto4 = "carbody10_moto4";
        public static string LevelUp_carbody10_moto5 = "carbody10_moto5";
        public static string LevelUp_carbody10_wheel1 = "carbody10_wheel1";
        public static string LevelUp_carbody10_wheel2 = "carbody10_wheel2";
        public static string LevelUp_carbody10_wheel3 = "carbody10_wheel3";
        public static string LevelUp_carbody10_wheel4 = "carbody10_wheel4";
        public static string LevelUp_carbody10_wheel5 = "carbody10_wheel5";
        public static string LevelUp_carbody10_rotate1 = "carbody10_rotate1";
        public static string LevelUp_carbody10_rotate2 = "carbody10_rotate2";
        public static string LevelUp_carbody10_rotate3 = "carbody10_rotate3";
        public static string LevelUp_carbody10_rotate4 = "carbody10_rotate4";
        public static string LevelUp_carbody10_rotate5 = "carbody10_rotate5";
        public static string LevelUp_carbody10_nos1 = "carbody10_nos1";
        public static string LevelUp_carbody10_nos2 = "carbody10_nos2";
        public static string LevelUp_carbody10_nos3 = "carbody10_nos3";
        public static string LevelUp_carbody10_nos4 = "carbody10_nos4";
        public static string LevelUp_carbody10_nos5 = "carbody10_nos5";
        public static string LevelUp_carbody10_luck1 = "carbody10_luck1";
        public static string LevelUp_carbody10_luck2 = "carbody10_luck2";
        public static string LevelUp_carbody10_luck3 = "carbody10_luck3";
        public static string LevelUp_carbody10_luck4 = "carbody10_luck4";
        public static string LevelUp_carbody10_luck5 = "carbody10_luck5";
        public static string LevelUp_carbody10_scene1 = "carbody10_scene1";
        public static string LevelUp_carbody10_scene2 = "carbody10_scene2";
        public static string LevelUp_carbody10_scene3 = "carbody10_scene3";
        public static string LevelUp_carbody10_scene4 = "carbody10_scene4";
        public static string LevelUp_carbody11_moto1 = "carbody11_moto1";
        public static string LevelUp_carbody11_moto2 = "carbody11_moto2";
        public static string LevelUp_carbody11_moto3 = "carbody11_moto3";
        public static string LevelUp_carbody11_moto4 = "carbody11_moto4";
        public static string LevelUp_carbody11_moto5 = "carbody11_moto5";
        public static string LevelUp_carbody11_wheel1 = "carbody11_wheel1";
        public static string LevelUp_carbody11_wheel2 = "carbody11_wheel2";
        public static string LevelUp_carbody11_wheel3 = "carbody11_wheel3";
        public static string LevelUp_carbody11_wheel4 = "carbody11_wheel4";
        public static string LevelUp_carbody11_wheel5 = "carbody11_wheel5";
        public static string LevelUp_carbody11_rotate1 = "carbody11_rotate1";
        public static string LevelUp_carbody11_rotate2 = "carbody11_rotate2";
        public static string LevelUp_carbody11_rotate3 = "carbody11_rotate3";
        public static string LevelUp_carbody11_rotate4 = "carbody11_rotate4";
        public static string LevelUp_carbody11_rotate5 = "carbody11_rotate5";
        public static string LevelUp_carbody11_nos1 = "carbody11_nos1";
        public static string LevelUp_carbody11_nos2 = "carbody11_nos2";
        public static string LevelUp_carbody11_nos3 = "carbody11_nos3";
        public static string LevelUp_carbody11_nos4 = "carbody11_nos4";
        public static string LevelUp_carbody11_nos5 = "carbody11_nos5";
        public static string LevelUp_carbody11_luck1 = "carbody11_luck1";
        public static string LevelUp_carbody11_luck2 = "carbody11_luck2";
        public static string LevelUp_carbody11_luck3 = "carbody11_luck3";
        public static string LevelUp_carbody11_luck4 = "carbody11_luck4";
        public static string LevelUp_carbody11_luck5 = "carbody11_luck5";
        public static string LevelUp_carbody11_scene1 = "carbody11_scene1";
        public static string LevelUp_carbody11_scene2 = "carbody11_scene2";
        public static string LevelUp_carbody11_scene3 = "carbody11_scene3";
        public static string LevelUp_carbody11_scene4 = "carbody11_scene4";
        public static string LevelUp_carbody12_moto1 = "carbody12_moto1";
        public static string LevelUp_carbody12_moto2 = "carbody12_moto2";
        public static string LevelUp_carbody12_moto3 = "carbody12_moto3";
        public static string LevelUp_carbody12_moto4 = "carbody12_moto4";
        public static string LevelUp_carbody12_moto5 = "carbody12_moto5";
        public static string LevelUp_carbody12_wheel1 = "carbody12_wheel1";
        public static string LevelUp_carbody12_wheel2 = "carbody12_wheel2";
        public static string LevelUp_carbody12_wheel3 = "carbody12_wheel3";
        public static string LevelUp_carbody12_wheel4 = "carbody12_wheel4";
        public static string LevelUp_carbody12_wheel5 = "carbody12_wheel5";
        public static string LevelUp_carbody12_rotate1 = "carbody12_rotate1";
        public static string LevelUp_carbody12_rotate2 = "carbody12_rotate2";
        public static string LevelUp_carbody12_rotate3 = "carbody12_rotate3";
        public static string LevelUp_carbody12_rotate4 = "carbody12_rotate4";
        public static string LevelUp_carbody12_rotate5 = "carbody12_rotate5";
        public static string LevelUp_carbody12_nos1 = "carbody12_nos1";
        public static string LevelUp_carbody12_nos2 = "carbody12_nos2";
        public static string LevelUp_carbody12_nos3 = "carbody12_nos3";
        public static string LevelUp_carbody12_nos4 = "carbody12_nos4";
        public static string LevelUp_carbody12_nos5 = "carbody12_nos5";
        public static string LevelUp_carbody12_luck1 = "carbody12_luck1";
        public static string LevelUp_carbody12_luck2 = "carbody12_luck2";
        public static string LevelUp_carbody12_luck3 = "carbody12_luck3";
        public static string LevelUp_carbody12_luck4 = "carbody12_luck4";
        public static string LevelUp_carbody12_luck5 = "carbody12_luck5";
        public static string LevelUp_carbody12_scene1 = "carbody12_scene1";
        public static string LevelUp_carbody12_scene2 = "carbody12_scene2";
        public static string LevelUp_carbody12_scene3 = "carbody12_scene3";
        public static string LevelUp_carbody12_scene4 = "carbody12_scene4";
        public static string LevelUp_carbody13_moto1 = "carbody13_moto1";
        public static string LevelUp_carbody13_moto2 = "carbody13_moto2";
        public static string LevelUp_carbody13_moto3 = "carbody13_moto3";
        public static string LevelUp_carbody13_moto4 = "carbody13_moto4";
        public static string LevelUp_carbody13_moto5 = "carbody13_moto5";
        public static string LevelUp_carbody13_wheel1 = "carbody13_wheel1";
        public static string LevelUp_carbody13_wheel2 = "carbody13_wheel2";
        public static string LevelUp_carbody13_wheel3 = "carbody13_wheel3";
        public static string LevelUp_carbody13_wheel4 = "carbody13_wheel4";
        public static string LevelUp_carbody13_wheel5 = "carbody13_wheel5";
        public static string LevelUp_carbody13_rotate1 = "carbody13_rotate1";
        public static string LevelUp_carbody13_rotate2 = "carbody13_rotate2";
        public static string LevelUp_carbody13_rotate3 = "carbody13_rotate3";
        public static string LevelUp_carbody13_rotate4 = "carbody13_rotate4";
        public static string LevelUp_carbody13_rotate5 = "carbody13_rotate5";
        public static string LevelUp_carbody13_nos1 = "carbody13_nos1";
        public static string LevelUp_carbody13_nos2 = "carbody13_nos2";
        public static string LevelUp_carbody13_nos3 = "carbody13_nos3";
        public static string LevelUp_carbody13_nos4 = "carbody13_nos4";
        public static string LevelUp_carbody13_nos5 = "carbody13_nos5";
        public static string LevelUp_carbody13_luck1 = "carbody13_luck1";
        public static string LevelUp_carbody13_luck2 = "carbody13_luck2";
        public static string LevelUp_carbody13_luck3 = "carbody13_luck3";
        public static string LevelUp_carbody13_luck4 = "carbody13_luck4";
        public static string LevelUp_carbody13_luck5 = "carbody13_luck5";
        public static string LevelUp_carbody13_scene1 = "carbody13_scene1";
        public static string LevelUp_carbody13_scene2 = "carbody13_scene2";
        public static string LevelUp_carbody13_scene3 = "carbody13_scene3";
        public static string LevelUp_carbody13_scene4 = "carbody13_scene4";
        public static string LevelUp_carbody14_moto1 = "carbody14_moto1";
        public static string LevelUp_carbody14_moto2 = "carbody14_moto2";
        public static string LevelUp_carbody14_moto3 = "carbody14_moto3";
        public static string LevelUp_carbody14_moto4 = "carbody14_moto4";
        public static string LevelUp_carbody14_moto5 = "carbody14_moto5";
        public static string LevelUp_carbody14_wheel1 = "carbody14_wheel1";
        public static string LevelUp_carbody14_wheel2 = "carbody14_wheel2";
        public static string LevelUp_carbody14_wheel3 = "carbody14_wheel3";
        public static string LevelUp_carbody14_wheel4 = "carbody14_wheel4";
        public static string LevelUp_carbody14_wheel5 = "carbody14_wheel5";
        public static string LevelUp_carbody14_rotate1 = "carbody14_rotate1";
        public static string LevelUp_carbody14_rotate2 = "carbody14_rotate2";
        public static string LevelUp_carbody14_rotate3 = "carbody14_rotate3";
        public static string LevelUp_carbody14_rotate4 = "carbody14_rotate4";
        public static string LevelUp_carbody14_rotate5 = "carbody14_rotate5";
        public static string LevelUp_carbody14_nos1 = "carbody14_nos1";
        public static string LevelUp_carbody14_nos2 = "carbody14_nos2";
        public static string LevelUp_carbody14_nos3 = "carbody14_nos3";
        public static string LevelUp_carbody14_nos4 = "carbody14_nos4";
        public static string LevelUp_carbody14_nos5 = "carbody14_nos5";
        public static string LevelUp_carbody14_luck1 = "carbody14_luck1";
        public static string LevelUp_carbody14_luck2 = "carbody14_luck2";
        public static string LevelUp_carbody14_luck3 = "carbody14_luck3";
        public static string LevelUp_carbody14_luck4 = "carbody14_luck4";
        public static string LevelUp_carbody14_luck5 = "carbody14_luck5";
        public static string LevelUp_carbody14_scene1 = "carbody14_scene1";
        public static string LevelUp_carbody14_scene2 = "carbody14_scene2";
        public static string LevelUp_carbody14_scene3 = "carbody14_scene3";
        public static string LevelUp_carbody14_scene4 = "carbody14_scene4";
        public static string LevelUp_carbody15_moto1 = "carbody15_moto1";
        public static string LevelUp_carbody15_moto2 = "carbody15_moto2";
        public static string LevelUp_carbody15_moto3 = "carbody15_moto3";
        public static string LevelUp_carbody15_moto4 = "carbody15_moto4";
        public static string LevelUp_carbody15_moto5 = "carbody15_moto5";
        public static string LevelUp_carbody15_wheel1 = "carbody15_wheel1";
        public static string LevelUp_carbody15_wheel2 = "carbody15_wheel2";
        public static string LevelUp_carbody15_wheel3 = "carbody15_wheel3";
        public static string LevelUp_carbody15_wheel4 = "carbody15_wheel4";
        public static string LevelUp_carbody15_wheel5 = "carbody15_wheel5";
        public static string LevelUp_carbody15_rotate1 = "carbody15_rotate1";
        public static string LevelUp_carbody15_rotate2 = "carbody15_rotate2";
        public static string LevelUp_carbody15_rotate3 = "carbody15_rotate3";
        public static string LevelUp_carbody15_rotate4 = "carbody15_rotate4";
        public static string LevelUp_carbody15_rotate5 = "carbody15_rotate5";
        public static string LevelUp_carbody15_nos1 = "carbody15_nos1";
        public static string LevelUp_carbody15_nos2 = "carbody15_nos2";
        public static string LevelUp_carbody15_nos3 = "carbody15_nos3";
        public static string LevelUp_carbody15_nos4 = "carbody15_nos4";
        public static string LevelUp_carbody15_nos5 = "carbody15_nos5";
        public static string LevelUp_carbody15_luck1 = "carbody15_luck1";
        public static string LevelUp_carbody15_luck2 = "carbody15_luck2";
        public static string LevelUp_carbody15_luck3 = "carbody15_luck3";
        public static string LevelUp_carbody15_luck4 = "carbody15_luck4";
        public static string LevelUp_carbody15_luck5 = "carbody15_luck5";
        public static string LevelUp_carbody15_scene1 = "carbody15_scene1";
        public static string LevelUp_carbody15_scene2 = "carbody15_scene2";
        public static string LevelUp_carbody15_scene3 = "carbody15_scene3";
        public static string LevelUp_carbody15_scene4 = "carbody15_scene4";
        /// <summary>
        /// The carbody16 block is the first whose number has a FirstPurchase-free car unlock
        /// counterpart ending below 17; from carbody17 on, the matching car unlock number also has
        /// a FirstPurchase twin.
        /// </summary>
        public static string LevelUp_carbody16_moto1 = "carbody16_moto1";
        public static string LevelUp_carbody16_moto2 = "carbody16_moto2";
        public static string LevelUp_carbody16_moto3 = "carbody16_moto3";
        public static string LevelUp_carbody16_moto4 = "carbody16_moto4";
        public static string LevelUp_carbody16_moto5 = "carbody16_moto5";
        public static string LevelUp_carbody16_wheel1 = "carbody16_wheel1";
        public static string LevelUp_carbody16_wheel2 = "carbody16_wheel2";
        public static string LevelUp_carbody16_wheel3 = "carbody16_wheel3";
        public static string LevelUp_carbody16_wheel4 = "carbody16_wheel4";
        public static string LevelUp_carbody16_wheel5 = "carbody16_wheel5";
        public static string LevelUp_carbody16_rotate1 = "carbody16_rotate1";
        public static string LevelUp_carbody16_rotate2 = "carbody16_rotate2";
        public static string LevelUp_carbody16_rotate3 = "carbody16_rotate3";
        public static string LevelUp_carbody16_rotate4 = "carbody16_rotate4";
        public static string LevelUp_carbody16_rotate5 = "carbody16_rotate5";
        public static string LevelUp_carbody16_nos1 = "carbody16_nos1";
        public static string LevelUp_carbody16_nos2 = "carbody16_nos2";
        public static string LevelUp_carbody16_nos3 = "carbody16_nos3";
        public static string LevelUp_carbody16_nos4 = "carbody16_nos4";
        public static string LevelUp_carbody16_nos5 = "carbody16_nos5";
        public static string LevelUp_carbody16_luck1 = "carbody16_luck1";
        public static string LevelUp_carbody16_luck2 = "carbody16_luck2";
        public static string LevelUp_carbody16_luck3 = "carbody16_luck3";
        public static string LevelUp_carbody16_luck4 = "carbody16_luck4";
        public static string LevelUp_carbody16_luck5 = "carbody16_luck5";
        public static string LevelUp_carbody16_scene1 = "carbody16_scene1";
        public static string LevelUp_carbody16_scene2 = "carbody16_scene2";
        public static string LevelUp_carbody16_scene3 = "carbody16_scene3";
        public static string LevelUp_carbody16_scene4 = "carbody16_scene4";
        public static string LevelUp_carbody17_moto1 = "carbody17_moto1";
        public static string LevelUp_carbody17_moto2 = "carbody17_moto2";
        public static string LevelUp_carbody17_moto3 = "carbody17_moto3";
        public static string LevelUp_carbody17_moto4 = "carbody17_moto4";
        public static string LevelUp_carbody17_moto5 = "carbody17_moto5";
        public static string LevelUp_carbody17_wheel1 = "carbody17_wheel1";
        public static string LevelUp_carbody17_wheel2 = "carbody17_wheel2";
        public static string LevelUp_carbody17_wheel3 = "carbody17_wheel3";
        public static string LevelUp_carbody17_wheel4 = "carbody17_wheel4";
        public static string LevelUp_carbody17_wheel5 = "carbody17_wheel5";
        public static string LevelUp_carbody17_rotate1 = "carbody17_rotate1";
        public static string LevelUp_carbody17_rotate2 = "carbody17_rotate2";
        public static string LevelUp_carbody17_rotate3 = "carbody17_rotate3";
        public static string LevelUp_carbody17_rotate4 = "carbody17_rotate4";
        public static string LevelUp_carbody17_rotate5 = "carbody17_rotate5";
        public static string LevelUp_carbody17_nos1 = "carbody17_nos1";
        public static string LevelUp_carbody17_nos2 = "carbody17_nos2";
        public static string LevelUp_carbody17_nos3 = "carbody17_nos3";
        public static string LevelUp_carbody17_nos4 = "carbody17_nos4";
        public static string LevelUp_carbody17_nos5 = "carbody17_nos5";
        public static string LevelUp_carbody17_luck1 = "carbody17_luck1";
        public static string LevelUp_carbody17_luck2 = "carbody17_luck2";
        public static string LevelUp_carbody17_luck3 = "carbody17_luck3";
        public static string LevelUp_carbody17_luck4 = "carbody17_luck4";
        public static string LevelUp_carbody17_luck5 = "carbody17_luck5";
        public static string LevelUp_carbody17_scene1 = "carbody17_scene1";
        public static string LevelUp_carbody17_scene2 = "carbody17_scene2";
        public static string LevelUp_carbody17_scene3 = "carbody17_scene3";
        public static string LevelUp_carbody17_scene4 = "carbody17_scene4";
        public static string LevelUp_carbody18_moto1 = "carbody18_moto1";
        public static string LevelUp_carbody18_moto2 = "carbody18_moto2";
        public static string LevelUp_carbody18_moto3 = "carbody18_moto3";
        public static string LevelUp_carbody18_moto4 = "carbody18_moto4";
        public static string LevelUp_carbody18_moto5 = "carbody18_moto5";
        public static string LevelUp_carbody18_wheel1 = "carbody18_wheel1";
        public static string LevelUp_carbody18_wheel2 = "carbody18_wheel2";
        public static string LevelUp_carbody18_wheel3 = "carbody18_wheel3";
        public static string LevelUp_carbody18_wheel4 = "carbody18_wheel4";
        public static string LevelUp_carbody18_wheel5 = "carbody18_wheel5";
        public static string LevelUp_carbody18_rotate1 = "carbody18_rotate1";
        public static string LevelUp_carbody18_rotate2 = "carbody18_rotate2";
        public static string LevelUp_carbody18_rotate3 = "carbody18_rotate3";
        public static string LevelUp_carbody18_rotate4 = "carbody18_rotate4";
        public static string LevelUp_carbody18_rotate5 = "carbody18_rotate5";
        public static string LevelUp_carbody18_nos1 = "carbody18_nos1";
        public static string LevelUp_carbody18_nos2 = "carbody18_nos2";
        public static string LevelUp_carbody18_nos3 = "carbody18_nos3";
        public static string LevelUp_carbody18_nos4 = "carbody18_nos4";
        public static string LevelUp_carbody18_nos5 = "carbody18_nos5";
        public static string LevelUp_carbody18_luck1 = "carbody18_luck1";
        public static string LevelUp_carbody18_luck2 = "carbody18_luck2";
        public static string LevelUp_carbody18_luck3 = "carbody18_luck3";
        public static string LevelUp_carbody18_luck4 = "carbody18_luck4";
        public static string LevelUp_carbody18_luck5 = "carbody18_luck5";
        public static string LevelUp_carbody18_scene1 = "carbody18_scene1";
        public static string LevelUp_carbody18_scene2 = "carbody18_scene2";
        public static string LevelUp_carbody18_scene3 = "carbody18_scene3";
        public static string LevelUp_carbody18_scene4 = "carbody18_scene4";
        public static string LevelUp_carbody19_moto1 = "carbody19_moto1";
        public static string LevelUp_carbody19_moto2 = "carbody19_moto2";
        public static string LevelUp_carbody19_moto3 = "carbody19_moto3";
        public static string LevelUp_carbody19_moto4 = "carbody19_moto4";
        public static string LevelUp_carbody19_moto5 = "carbody19_moto5";
        public static string LevelUp_carbody19_wheel1 = "carbody19_wheel1";
        public static string LevelUp_carbody19_wheel2 = "carbody19_wheel2";
        public static string LevelUp_carbody19_wheel3 = "carbody19_wheel3";
        public static string LevelUp_carbody19_wheel4 = "carbody19_wheel4";
        public static string LevelUp_carbody19_wheel5 = "carbody19_wheel5";
        public static string LevelUp_carbody19_rotate1 = "carbody19_rotate1";
        public static string LevelUp_carbody19_rotate2 = "carbody19_rotate2";
        public static string LevelUp_carbody19_rotate3 = "carbody19_rotate3";
        public static string LevelUp_carbody19_rotate4 = "carbody19_rotate4";
        public static string LevelUp_carbody19_rotate5 = "carbody19_rotate5";
        public static string LevelUp_carbody19_nos1 = "carbody19_nos1";
        public static string LevelUp_carbody19_nos2 = "carbody19_nos2";
        public static string LevelUp_carbody19_nos3 = "carbody19_nos3";
        public static string LevelUp_carbody19_nos4 = "carbody19_nos4";
        public static string LevelUp_carbody19_nos5 = "carbody19_nos5";
        public static string LevelUp_carbody19_luck1 = "carbody19_luck1";
        public static string LevelUp_carbody19_luck2 = "carbody19_luck2";
        public static string LevelUp_carbody19_luck3 = "carbody19_luck3";
        public static string LevelUp_carbody19_luck4 = "carbody19_luck4";
        public static string LevelUp_carbody19_luck5 = "carbody19_luck5";
        public static string LevelUp_carbody19_scene1 = "carbody19_scene1";
        public static string LevelUp_carbody19_scene2 = "carbody19_scene2";
        public static string LevelUp_carbody19_scene3 = "carbody19_scene3";
        public static string LevelUp_carbody19_scene4 = "carbody19_scene4";
        public static string LevelUp_carbody20_moto1 = "carbody20_moto1";
        public static string LevelUp_carbody20_moto2 = "carbody20_moto2";
        public static string LevelUp_carbody20_moto3 = "carbody20_moto3";
        public static string LevelUp_carbody20_moto4 = "carbody20_moto4";
        public static string LevelUp_carbody20_moto5 = "carbody20_moto5";
        public static string LevelUp_carbody20_wheel1 = "carbody20_wheel1";
        public static string LevelUp_carbody20_wheel2 = "carbody20_wheel2";
        public static string LevelUp_carbody20_wheel3 = "carbody20_wheel3";
        public static string LevelUp_carbody20_wheel4 = "carbody20_wheel4";
        public static string LevelUp_carbody20_wheel5 = "carbody20_wheel5";
        public static string LevelUp_carbody20_rotate1 = "carbody20_rotate1";
        public static string LevelUp_carbody20_rotate2 = "carbody20_rotate2";
        public static string LevelUp_carbody20_rotate3 = "carbody20_rotate3";
        public static string LevelUp_carbody20_rotate4 = "carbody20_rotate4";
        public static string LevelUp_carbody20_rotate5 = "carbody20_rotate5";
        public static string LevelUp_carbody20_nos1 = "carbody20_nos1";
        public static string LevelUp_carbody20_nos2 = "carbody20_nos2";
        public static string LevelUp_carbody20_nos3 = "carbody20_nos3";
        public static string LevelUp_carbody20_nos4 = "carbody20_nos4";
        public static string LevelUp_carbody20_nos5 = "carbody20_nos5";
        public static string LevelUp_carbody20_luck1 = "carbody20_luck1";
        public static string LevelUp_carbody20_luck2 = "carbody20_luck2";
        public static string LevelUp_carbody20_luck3 = "carbody20_luck3";
        public static string LevelUp_carbody20_luck4 = "carbody20_luck4";
        public static string LevelUp_carbody20_luck5 = "carbody20_luck5";
        public static string LevelUp_carbody20_scene1 = "carbody20_scene1";
        public static string LevelUp_carbody20_scene2 = "carbody20_scene2";
        public static string LevelUp_carbody20_scene3 = "carbody20_scene3";
        public static string LevelUp_carbody20_scene4 = "carbody20_scene4";
        /// <summary>
        /// Last block. carbody21 matches the highest Car and carHull number, so no level-up key
        /// exists for a body number above 21.
        /// </summary>
        public static string LevelUp_carbody21_moto1 = "carbody21_moto1";
        public static string LevelUp_carbody21_moto2 = "carbody21_moto2";
        public static string LevelUp_carbody21_moto3 = "carbody21_moto3";
        public static string LevelUp_carbody21_moto4 = "carbody21_moto4";
        public static string LevelUp_carbody21_moto5 = "carbody21_moto5";
        public static string LevelUp_carbody21_wheel1 = "carbody21_wheel1";
        public static string LevelUp_carbody21_wheel2 = "carbody21_wheel2";
        public static string LevelUp_carbody21_wheel3 = "carbody21_wheel3";
        public static string LevelUp_carbody21_wheel4 = "carbody21_wheel4";
        public static string LevelUp_carbody21_wheel5 = "carbody21_wheel5";
        public static string LevelUp_carbody21_rotate1 = "carbody21_rotate1";
        public static string LevelUp_carbody21_rotate2 = "carbody21_rotate2";
        public static string LevelUp_carbody21_rotate3 = "carbody21_rotate3";
        public static string LevelUp_carbody21_rotate4 = "carbody21_rotate4";
        public static string LevelUp_carbody21_rotate5 = "carbody21_rotate5";
        public static string LevelUp_carbody21_nos1 = "carbody21_nos1";
        public static string LevelUp_carbody21_nos2 = "carbody21_nos2";
        public static string LevelUp_carbody21_nos3 = "carbody21_nos3";
        public static string LevelUp_carbody21_nos4 = "carbody21_nos4";
        public static string LevelUp_carbody21_nos5 = "carbody21_nos5";
        public static string LevelUp_carbody21_luck1 = "carbody21_luck1";
        public static string LevelUp_carbody21_luck2 = "carbody21_luck2";
        public static string LevelUp_carbody21_luck3 = "carbody21_luck3";
        public static string LevelUp_carbody21_luck4 = "carbody21_luck4";
        public static string LevelUp_carbody21_luck5 = "carbody21_luck5";
        public static string LevelUp_carbody21_scene1 = "carbody21_scene1";
        public static string LevelUp_carbody21_scene2 = "carbody21_scene2";
        public static string LevelUp_carbody21_scene3 = "carbody21_scene3";
        public static string LevelUp_carbody21_scene4 = "carbody21_scene4";
        /// <summary>
        /// Achievement mission keys numbered 1 to 76 without gaps, spelled "archimentMission" in
        /// both field name and value. A key built from another spelling will not match.
        /// </summary>
        public static string Mission_archimentMission1 = "archimentMission1";
        public static string Mission_archimentMission2 = "archimentMission2";
        public static string Mission_archimentMission3 = "archimentMission3";
        public static string Mission_archimentMission4 = "archimentMission4";
        public static string Mission_archimentMission5 = "archimentMission5";
        public static string Mission_archimentMission6 = "archimentMission6";
        public static string Mission_archimentMission7 = "archimentMission7";
        public static string Mission_archimentMission8 = "archimentMission8";
        public static string Mission_archimentMission9 = "archimentMission9";
        public static string Mission_archimentMission10 = "archimentMission10";
        public static string Mission_archimentMission11 = "archimentMission11";
        public static string Mission_archimentMission12 = "archimentMission12";
        public static string Mission_archimentMission13 = "archimentMission13";
        public static string Mission_archimentMission14 = "archimentMission14";
        public static string Mission_archimentMission15 = "archimentMission15";
        public static string Mission_archimentMission16 = "archimentMission16";
        public static string Mission_archimentMission17 = "archimentMission17";
        public static string Mission_archimentMission18 = "archimentMission18";
        public static string Mission_archimentMission19 = "archimentMission19";
        public static string Mission_archimentMission20 = "archimentMission20";
        public static string Mission_archimentMission21 = "archimentMission21";
        public static string Mission_archimentMission22 = "archimentMission22";
        public static string Mission_archimentMission23 = "archimentMission23";
        public static string Mission_archimentMission24 = "archimentMission24";
        public static string Mission_archimentMission25 = "archimentMission25";
        public static string Mission_archimentMission26 = "archimentMission26";
        public static string Mission_archimentMission27 = "archimentMission27";
        public static string Mission_archimentMission28 = "archimentMission28";
        public static string Mission_archimentMission29 = "archimentMission29";
        /// <summary>
        /// The numbering continues straight on; "archimentMission" + i is valid for every i from 1
        /// to 76 and for no other i.
        /// </summary>
        public static string Mission_archimentMission30 = "archimentMission30";
        public static string Mission_archimentMission31 = "archimentMission31";
        public static string Mission_archimentMission32 = "archimentMission32";
        public static string Mission_archimentMission33 = "archimentMission33";
        public static string Mission_archimentMission34 = "archimentMission34";
        public static string Mission_archimentMission35 = "archimentMission35";
        public static string Mission_archimentMission36 = "archimentMission36";
        public static string Mission_archimentMission37 = "archimentMission37";
        public static string Mission_archimentMission38 = "archimentMission38";
        public static string Mission_archimentMission39 = "archimentMission39";
        public static string Mission_archimentMission40 = "archimentMission40";
        public static string Mission_archimentMission41 = "archimentMission41";
        public static string Mission_archimentMission42 = "archimentMission42";
        public static string Mission_archimentMission43 = "archimentMission43";
        public static string Mission_archimentMission44 = "archimentMission44";
        public static string Mission_archimentMission45 = "archimentMission45";
        public static string Mission_archimentMission46 = "archimentMission46";
        public static string Mission_archimentMission47 = "archimentMission47";
        public static string Mission_archimentMission48 = "archimentMission48";
        public static string Mission_archimentMission49 = "archimentMission49";
        public static string Mission_archimentMission50 = "archimentMission50";
        public static string Mission_archimentMission51 = "archimentMission51";
        public static string Mission_archimentMission52 = "archimentMission52";
        public static string Mission_archimentMission53 = "archimentMission53";
        public static string Mission_archimentMission54 = "archimentMission54";
        public static string Mission_archimentMission55 = "archimentMission55";
        public static string Mission_archimentMission56 = "archimentMission56";
        public static string Mission_archimentMission57 = "archimentMission57";
        public static string Mission_archimentMission58 = "archimentMission58";
        public static string Mission_archimentMission59 = "archimentMission59";
        public static string Mission_archimentMission60 = "archimentMission60";
        public static string Mission_archimentMission61 = "archimentMission61";
        public static string Mission_archimentMission62 = "archimentMission62";
        public static string Mission_archimentMission63 = "archimentMission63";
        public static string Mission_archimentMission64 = "archimentMission64";
        public static string Mission_archimentMission65 = "archimentMission65";
        public static string Mission_archimentMission66 = "archimentMission66";
        public static string Mission_archimentMission67 = "archimentMission67";
        public static string Mission_archimentMission68 = "archimentMission68";
        public static string Mission_archimentMission69 = "archimentMission69";
        public static string Mission_archimentMission70 = "archimentMission70";
        public static string Mission_archimentMission71 = "archimentMission71";
        public static string Mission_archimentMission72 = "archimentMission72";
        public static string Mission_archimentMission73 = "archimentMission73";
        public static string Mission_archimentMission74 = "archimentMission74";
        public static string Mission_archimentMission75 = "archimentMission75";
        public static string Mission_archimentMission76 = "archimentMission76";
        /// <summary>
        /// Daily mission keys numbered 1 to 80 without gaps, four more than the achievement
        /// missions, so one index cannot be used for both groups past 76.
        /// </summary>
        public static string DailyMission_dailyMission1 = "dailyMission1";
        public static string DailyMission_dailyMission2 = "dailyMission2";
        public static string DailyMission_dailyMission3 = "dailyMission3";
        public static string DailyMission_dailyMission4 = "dailyMission4";
        public static string DailyMission_dailyMission5 = "dailyMission5";
        public static string DailyMission_dailyMission6 = "dailyMission6";
        public static string DailyMission_dailyMission7 = "dailyMission7";
        public static string DailyMission_dailyMission8 = "dailyMission8";
        public static string DailyMission_dailyMission9 = "dailyMission9";
        public static string DailyMission_dailyMission10 = "dailyMission10";
        public static string DailyMission_dailyMission11 = "dailyMission11";
        public static string DailyMission_dailyMission12 = "dailyMission12";
        public static string DailyMission_dailyMission13 = "dailyMission13";
        public static string DailyMission_dailyMission14 = "dailyMission14";
        public static string DailyMission_dailyMission15 = "dailyMission15";
        public static string DailyMission_dailyMission16 = "dailyMission16";
        public static string DailyMission_dailyMission17 = "dailyMission17";
        public static string DailyMission_dailyMission18 = "dailyMission18";
        public static string DailyMission_dailyMission19 = "dailyMission19";
        public static string DailyMission_dailyMission20 = "dailyMission20";
        public static string DailyMission_dailyMission21 = "dailyMission21";
        public static string DailyMission_dailyMission22 = "dailyMission22";
        public static string DailyMission_dailyMission23 = "dailyMission23";
        public static string DailyMission_dailyMission24 = "dailyMission24";
        public static string DailyMission_dailyMission25 = "dailyMission25";
        public static string DailyMission_dailyMission26 = "dailyMission26";
        public static string DailyMission_dailyMission27 = "dailyMission27";
        public static string DailyMission_dailyMission28 = "dailyMission28";
        public static string DailyMission_dailyMission29 = "dailyMission29";
        public static string DailyMission_dailyMission30 = "dailyMission30";
        public static string DailyMission_dailyMission31 = "dailyMission31";
        public static string DailyMission_dailyMission32 = "dailyMission32";
        public static string DailyMission_dailyMission33 = "dailyMission33";
        public static string DailyMission_dailyMission34 = "dailyMission34";
        public static string DailyMission_dailyMission35 = "dailyMission35";
        public static string DailyMission_dailyMission36 = "dailyMission36";
        public static string DailyMission_dailyMission37 = "dailyMission37";
        public static string DailyMission_dailyMission38 = "dailyMission38";
        public static string DailyMission_dailyMission39 = "dailyMission39";
        public static string DailyMission_dailyMission40 = "dailyMission40";
        public static string DailyMission_dailyMission41 = "dailyMission41";
        /// <summary>
        /// The series continues unbroken; "dailyMission" + i is valid for every i from 1 to 80.
        /// </summary>
        public static string DailyMission_dailyMission42 = "dailyMission42";
        public static string DailyMission_dailyMission43 = "dailyMission43";
        public static string DailyMission_dailyMission44 = "dailyMission44";
        public static string DailyMission_dailyMission45 = "dailyMission45";
        public static string DailyMission_dailyMission46 = "dailyMission46";
        public static string DailyMission_dailyMission47 = "dailyMission47";
        public static string DailyMission_dailyMission48 = "dailyMission48";
        public static string DailyMission_dailyMission49 = "dailyMission49";
        public static string DailyMission_dailyMission50 = "dailyMission50";
        public static string DailyMission_dailyMission51 = "dailyMission51";
        public static string DailyMission_dailyMission52 = "dailyMission52";
        public static string DailyMission_dailyMission53 = "dailyMission53";
        public static string DailyMission_dailyMission54 = "dailyMission54";
        public static string DailyMission_dailyMission55 = "dailyMission55";
        public static string DailyMission_dailyMission56 = "dailyMission56";
        public static string DailyMission_dailyMission57 = "dailyMission57";
        public static string DailyMission_dailyMission58 = "dailyMission58";
        public static string DailyMission_dailyMission59 = "dailyMission59";
        public static string DailyMission_dailyMission60 = "dailyMission60";
        public static string DailyMission_dailyMission61 = "dailyMission61";
        public static string DailyMission_dailyMission62 = "dailyMission62";
        public static string DailyMission_dailyMission63 = "dailyMission63";
        public static string DailyMission_dailyMission64 = "dailyMission64";
        public static string DailyMission_dailyMission65 = "dailyMission65";
        public static string DailyMission_dailyMission66 = "dailyMission66";
        public static string DailyMission_dailyMission67 = "dailyMission67";
        public static string DailyMission_dailyMission68 = "dailyMission68";
        public static string DailyMission_dailyMission69 = "dailyMission69";
        public static string DailyMission_dailyMission70 = "dailyMission70";
        public static string DailyMission_dailyMission71 = "dailyMission71";
        public static string DailyMission_dailyMission72 = "dailyMission72";
        public static string DailyMission_dailyMission73 = "dailyMission73";
        public static string DailyMission_dailyMission74 = "dailyMission74";
        public static string DailyMission_dailyMission75 = "dailyMission75";
        public static string DailyMission_dailyMission76 = "dailyMission76";
        public static string DailyMission_dailyMission77 = "dailyMission77";
        public static string DailyMission_dailyMission78 = "dailyMission78";
        public static string DailyMission_dailyMission79 = "dailyMission79";
        public static string DailyMission_dailyMission80 = "dailyMission80";
        /// <summary>
        /// Mission type values are written in Chinese, and the field names carry the same text
        /// after "MissionType_", which C# allows as identifiers; the source file encoding must keep
        /// these characters intact. This first value has no partner, unlike most entries below.
        /// </summary>
        public static string MissionType_多久到达中转站 = "多久到达中转站";
        /// <summary>
        /// From here most types come in pairs: a value starting with "单场" and the same text without
        /// it. For example "单场爆头".Substring(2) is "爆头", which is another value here. There are 20
        /// such pairs.
        /// </summary>
        public static string MissionType_单场分数 = "单场分数";
        public static string MissionType_分数 = "分数";
        public static string MissionType_单场距离 = "单场距离";
        public static string MissionType_距离 = "距离";
        public static string MissionType_单场游戏时间 = "单场游戏时间";
        public static string MissionType_游戏时间 = "游戏时间";
        public static string MissionType_单场杀僵尸 = "单场杀僵尸";
        public static string MissionType_杀僵尸 = "杀僵尸";
        /// <summary>
        /// Another pair following the same rule: removing the two-character prefix from the first
        /// value yields the second value.
        /// </summary>
        public static string MissionType_单场爆头 = "单场爆头";
        public static string MissionType_爆头 = "爆头";
        public static string MissionType_单场断头 = "单场断头";
        public static string MissionType_断头 = "断头";
        public static string MissionType_单场前空翻 = "单场前空翻";
        public static string MissionType_前空翻 = "前空翻";
        public static string MissionType_单场后空翻 = "单场后空翻";
        public static string MissionType_后空翻 = "后空翻";
        public static string MissionType_单场双杀 = "单场双杀";
        public static string MissionType_双杀 = "双杀";
        public static string MissionType_单场三杀 = "单场三杀";
        public static string MissionType_三杀 = "三杀";
        public static string MissionType_单场飞跃僵尸 = "单场飞跃僵尸";
        public static string MissionType_飞跃僵尸 = "飞跃僵尸";
        public static string MissionType_单场碾压僵尸 = "单场碾压僵尸";
        public static string MissionType_碾压僵尸 = "碾压僵尸";
        /// <summary>
        /// These paired values contain the numbers as Chinese characters, not digits, so no numeric
        /// parsing applies to them.
        /// </summary>
        public static string MissionType_单场双翻次数 = "单场双翻次数";
        public static string MissionType_双翻次数 = "双翻次数";
        public static string MissionType_单场三翻次数 = "单场三翻次数";
        public static string MissionType_三翻次数 = "三翻次数";
        public static string MissionType_单场枪杀 = "单场枪杀";
        public static string MissionType_枪杀 = "枪杀";
        public static string MissionType_单场空中枪杀 = "单场空中枪杀";
        public static string MissionType_空中枪杀 = "空中枪杀";
        public static string MissionType_单场滞空时间 = "单场滞空时间";
        public static string MissionType_滞空时间 = "滞空时间";
        public static string MissionType_单场获得金币 = "单场获得金币";
        public static string MissionType_获得金币 = "获得金币";
        /// <summary>
        /// The longest value in the group; its unprefixed partner on the next line follows the same
        /// pairing rule.
        /// </summary>
        public static string MissionType_单场获得旋转代币数 = "单场获得旋转代币数";
        public static string MissionType_获得旋转代币数 = "获得旋转代币数";
        /// <summary>
        /// This value has no partner starting with "单场", so code that derives the prefixed form of
        /// every unprefixed type would produce text with no field here.
        /// </summary>
        public static string MissionType_每日任务完成数 = "每日任务完成数";
        /// <summary>
        /// A pair again, followed by one more unpaired value. Counting gives 20 pairs plus 3
        /// unpaired values, 43 in all.
        /// </summary>
        public static string MissionType_单场车辆爆炸 = "单场车辆爆炸";
        public static string MissionType_车辆爆炸 = "车辆爆炸";
        public static string MissionType_累计局数 = "累计局数";
        /// <summary>
        /// Item keys for guns run from "ngun1" to "ngun27", starting with "n", while the matching
        /// unlock keys start with "gunUnlock". Both ranges are 1 to 27.
        /// </summary>
        public static string Item_ngun1 = "ngun1";
        public static string Item_ngun2 = "ngun2";
        public static string Item_ngun3 = "ngun3";
        public static string Item_ngun4 = "ngun4";
        public static string Item_ngun5 = "ngun5";
        public static string Item_ngun6 = "ngun6";
        public static string Item_ngun7 = "ngun7";
        public static string Item_ngun8 = "ngun8";
        public static string Item_ngun9 = "ngun9";
        public static string Item_ngun10 = "ngun10";
        public static string Item_ngun11 = "ngun11";
        public static string Item_ngun12 = "ngun12";
        public static string Item_ngun13 = "ngun13";
        public static string Item_ngun14 = "ngun14";
        public static string Item_ngun15 = "ngun15";
        public static string Item_ngun16 = "ngun16";
        public static string Item_ngun17 = "ngun17";
        public static string Item_ngun18 = "ngun18";
        public static string Item_ngun19 = "ngun19";
        public static string Item_ngun20 = "ngun20";
        public static string Item_ngun21 = "ngun21";
        public static string Item_ngun22 = "ngun22";
        public static string Item_ngun23 = "ngun23";
        public static string Item_ngun24 = "ngun24";
        public static string Item_ngun25 = "ngun25";
        public static string Item_ngun26 = "ngun26";
        public static string Item_ngun27 = "ngun27";
        /// <summary>
        /// Car hull keys numbered 1 to 21, the same range as Car_carbody and the car unlock keys.
        /// The hull text starts with "carHull", a different word from "carbody".
        /// </summary>
        public static string Item_carHull1 = "carHull1";
        public static string Item_carHull2 = "carHull2";
        public static string Item_carHull3 = "carHull3";
        public static string Item_carHull4 = "carHull4";
        public static string Item_carHull5 = "carHull5";
        public static string Item_carHull6 = "carHull6";
        public static string Item_carHull7 = "carHull7";
        public static string Item_carHull8 = "carHull8";
        public static string Item_carHull9 = "carHull9";
        public static string Item_carHull10 = "carHull10";
        public static string Item_carHull11 = "carHull11";
        public static string Item_carHull12 = "carHull12";
        public static string Item_carHull13 = "carHull13";
        public static string Item_carHull14 = "carHull14";
        public static string Item_carHull15 = "carHull15";
        public static string Item_carHull16 = "carHull16";
        public static string Item_carHull17 = "carHull17";
        public static string Item_carHull18 = "carHull18";
        public static string Item_carHull19 = "carHull19";
        public static string Item_carHull20 = "carHull20";
        public static string Item_carHull21 = "carHull21";
        /// <summary>
        /// Saw item keys numbered 1 to 11 without gaps, matching the saw unlock range.
        /// </summary>
        public static string Item_saw1 = "saw1";
        public static string Item_saw2 = "saw2";
        public static string Item_saw3 = "saw3";
        public static string Item_saw4 = "saw4";
        public static string Item_saw5 = "saw5";
        public static string Item_saw6 = "saw6";
        public static string Item_saw7 = "saw7";
        public static string Item_saw8 = "saw8";
        public static string Item_saw9 = "saw9";
        public static string Item_saw10 = "saw10";
        public static string Item_saw11 = "saw11";
        /// <summary>
        /// Pet item keys numbered 1 to 6 without gaps, matching the pet unlock range.
        /// </summary>
        public static string Item_pet1 = "pet1";
        public static string Item_pet2 = "pet2";
        public static string Item_pet3 = "pet3";
        public static string Item_pet4 = "pet4";
        public static string Item_pet5 = "pet5";
        public static string Item_pet6 = "pet6";


        /// <summary>
        /// Shop pack keys run 1 to 5, while the cash pack unlock keys run 1 to 6, so "pack" + 6 has
        /// no field even though "cashPackUnlock6" exists.
        /// </summary>
        public static string Shop_pack1 = "pack1";
        public static string Shop_pack2 = "pack2";
        public static string Shop_pack3 = "pack3";
        public static string Shop_pack4 = "pack4";
        public static string Shop_pack5 = "pack5";
        /// <summary>
        /// The one shop pack key with a word in place of a number; code that parses the text after
        /// "pack" as a number gets "_InfiniteMoney" here.
        /// </summary>
        public static string Shop_pack_InfiniteMoney = "pack_InfiniteMoney";
        /// <summary>
        /// Shop garage class keys are the unlock keys with "Unlock" removed, in the same B, A, S
        /// order.
        /// </summary>
        public static string Shop_garageClassB = "garageClassB";
        public static string Shop_garageClassA = "garageClassA";
        public static string Shop_garageClassS = "garageClassS";
        /// <summary>
        /// Zombie keys: "nzombie1" to "nzombie4", then a second series where the first entry has no
        /// number. Building "nzombiefly" + i gives "nzombiefly2" and "nzombiefly3" for i = 2 and 3,
        /// but "nzombiefly1" for i = 1, which has no field; the first entry is plain "nzombiefly".
        /// </summary>
        public static string Zombie_nzombie1 = "nzombie1";
        public static string Zombie_nzombie2 = "nzombie2";
        public static string Zombie_nzombie3 = "nzombie3";
        public static string Zombie_nzombie4 = "nzombie4";
        public static string Zombie_nzombiefly = "nzombiefly";
        public static string Zombie_nzombiefly2 = "nzombiefly2";
        public static string Zombie_nzombiefly3 = "nzombiefly3";
        /// <summary>
        /// The only key in its group, and the value repeats the group name.
        /// </summary>
        public static string UserData_UserData = "UserData";
        /// <summary>
        /// Scene keys numbered 1 to 4, lowercase, so they differ in case from ItemType "Scene".
        /// </summary>
        public static string Scene_scene1 = "scene1";
        public static string Scene_scene2 = "scene2";
        public static string Scene_scene3 = "scene3";
        public static string Scene_scene4 = "scene4";
        /// <summary>
        /// Station keys numbered 1 to 6 without gaps.
        /// </summary>
        public static string Station_station1 = "station1";
        public static string Station_station2 = "station2";
        public static string Station_station3 = "station3";
        public static string Station_station4 = "station4";
        public static string Station_station5 = "station5";
        public static string Station_station6 = "station6";
        /// <summary>
        /// Lottery data keys numbered 1 to 9 and starting with a capital "L", unlike most lowercase
        /// keys. A key built as "lottery" + i does not match, because comparison is case-sensitive
        /// by default.
        /// </summary>
        public static string LotteryData_Lottery1 = "Lottery1";
        public static string LotteryData_Lottery2 = "Lottery2";
        public static string LotteryData_Lottery3 = "Lottery3";
        public static string LotteryData_Lottery4 = "Lottery4";
        public static string LotteryData_Lottery5 = "Lottery5";
        public static string LotteryData_Lottery6 = "Lottery6";
        public static string LotteryData_Lottery7 = "Lottery7";
        public static string LotteryData_Lottery8 = "Lottery8";
        public static string LotteryData_Lottery9 = "Lottery9";
        /// <summary>
        /// High score keys numbered 1 to 10 without gaps. Like the other number series here, they
        /// have no leading zeros, so "HighScore10" sorts before "HighScore2" in an ordinal string
        /// sort.
        /// </summary>
        public static string HighScore_HighScore1 = "HighScore1";
        public static string HighScore_HighScore2 = "HighScore2";
        public static string HighScore_HighScore3 = "HighScore3";
        public static string HighScore_HighScore4 = "HighScore4";
        public static string HighScore_HighScore5 = "HighScore5";
        public static string HighScore_HighScore6 = "HighScore6";
        public static string HighScore_HighScore7 = "HighScore7";
        public static string HighScore_HighScore8 = "HighScore8";
        public static string HighScore_HighScore9 = "HighScore9";
        public static string HighScore_HighScore10 = "HighScore10";
        /// <summary>
        /// Unlock type values: three base words, Coin, Dollar and WatchAd, plus Gift and three
        /// combinations joined by "And". Splitting "CoinAndWatchAd" on "And" gives "Coin" and
        /// "WatchAd", both base values. None of the base words contains "And", so the split is
        /// unambiguous for every value here.
        /// </summary>
        public static string UnlockType_Coin = "Coin";
        public static string UnlockType_Dollar = "Dollar";
        public static string UnlockType_WatchAd = "WatchAd";
        public static string UnlockType_CoinAndDollar = "CoinAndDollar";
        public static string UnlockType_CoinAndWatchAd = "CoinAndWatchAd";
        /// <summary>
        /// "Gift" is the only value here that is neither a base word used in a combination nor a
        /// combination itself.
        /// </summary>
        public static string UnlockType_Gift = "Gift";
        /// <summary>
        /// This combination pairs Dollar with WatchAd. Together with CoinAndDollar and
        /// CoinAndWatchAd, each pair of the three base words appears exactly once, always with the
        /// word that comes first in the base list written first.
        /// </summary>
        public static string UnlockType_DollarAndWatchAd = "DollarAndWatchAd";
    }

}
