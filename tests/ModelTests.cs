// The data tables as the game's model classes read them: lookups by id, the default for an unknown id, the parsed kinds.
using System.IO;
using System.Linq;
using Play;
using Xunit;

/// <summary>
/// Each test loads the tables again through LoadTables and reads them only through the model
/// singletons' lookup methods. For an unknown id, those methods return a default record, and the
/// tests check that default instead of expecting an exception.
/// </summary>
public class ModelTests
{
	/// <summary>StartScene's data layer loads every table in its models' Awake.</summary>
	static void LoadTables()
	{
		// Starting the host runs the game's model loading. Check.NoErrors then fails the test at
		// once if a table logged an error, not later at a lookup.
		Host.Start(Path.Combine(Path.GetTempPath(), "fishing-tests", "models"), true);
		Check.NoErrors();
	}

	[Fact]
	public void QuestTablesGiveEachQuestItsModeTargetAndDialogAndEachProgressionItsWeight()
	{
		LoadTables();
		MainQuestModel.MainQuestClass quest = MainQuestModel.Instance.GetQuest(10);
		// One tuple compares six fields of quest 10 together, so a failure shows all of them side
		// by side.
		Assert.Equal((9, 2, 3, 1001, 2, 1), (quest._eventProgressionId, quest._fishLocation, quest._fishingSIte, quest._fishId, quest._fishSubId, quest._fishingMode));
		// The fish list is kept as one string, as the table holds it, not parsed into entries.
		Assert.Equal("1001-2,6-1", quest._fishList);
		// An unknown quest id gives an empty quest whose id is 0.
		Assert.Equal(0, MainQuestModel.Instance.GetQuest(99)._questId);
		// Event progression 10 owns quests 11 and 12, returned in that order.
		Assert.Equal(new[] { 11, 12 }, MainQuestModel.Instance.getEventProgressionQuestIds(10).ToArray());

		Assert.Equal(2, EventProgressionModel.Instance.getEventProgression(10)._weight);
		// Unlike the quest lookup, an unknown progression falls back to a non-empty record: id 1,
		// chapter 0, weight 1.
		EventProgressionModel.EventProgressionClass unknown = EventProgressionModel.Instance.getEventProgression(99);
		Assert.Equal((1, 0, 1), (unknown._eventProgressionId, unknown._chapter, unknown._weight));

		DialogFinishModel.DialogFinishStruct dialog = DialogFinishModel.Instance.GetDialog(1);
		// The success lines come back as a list in table order.
		Assert.Equal(new[] { "Dialog 1 success 1", "Dialog 1 success 2" }, dialog.successDialog.ToArray());
		Assert.Equal(0, DialogFinishModel.Instance.GetDialog(99).dialogId);
		Assert.True(EventCommonModel.Instance.CheckIsEventExist(1));
		// Event id 0 counts as absent.
		Assert.False(EventCommonModel.Instance.CheckIsEventExist(0));
	}

	[Fact]
	public void FishTablesGiveSpeciesSubSpeciesLevelsAndSites()
	{
		LoadTables();
		Assert.Equal((3, "Fish1001"), (FishModel.Instance.GetFishData(1001).fishType, FishModel.Instance.GetFishData(1001).fishName));
		// An unknown fish id gives a record whose fishId is 0.
		Assert.Equal(0, FishModel.Instance.GetFishData(99).fishId);
		FishModel.FishSubStructure sub = FishModel.Instance.GetFishSubData(1, 2);
		Assert.Equal(("Fish 1-2", 2, 4f), (sub.subName, sub.level, sub.maxWeight));
		// A missing sub-species gives a record with a null name, not an error.
		Assert.Null(FishModel.Instance.GetFishSubData(1, 9).subName);
		FishModel.FishLevel level = FishModel.Instance.GetFishLevelData(2);
		Assert.Equal((200, 70, 2f), (level._hp, level._fatiqueForce, level._minWeight));
		Assert.Equal(0, FishModel.Instance.GetFishLevelData(99)._level);

		FishingSiteModel.SiteStruct site = FishingSiteModel.Instance.GetSiteData(1, 2);
		Assert.Equal((1, 2, 1, -100f), (site.locationId, site.siteId, site.depthCount, site.BgPos2));
		// An unknown location and site fall back to location 1, site 1.
		Assert.Equal((1, 1), (FishingSiteModel.Instance.GetSiteData(9, 9).locationId, FishingSiteModel.Instance.GetSiteData(9, 9).siteId));
		// Every fish placed at a site must exist in the fish table, so none of them may hit the
		// id-0 default.
		Assert.All(FishingSiteModel.Instance.fishes, f => Assert.NotEqual(0, FishModel.Instance.GetFishData(f.fishId).fishId));
		Assert.Contains(FishingSiteModel.Instance.aquariumFishes, f => f.fishId == 1001 && f.siteid == 3);
	}

	[Fact]
	public void RodTablesGiveRodsByIdAndClassTheirLevelsExpAbilitiesAndClassRules()
	{
		LoadTables();
		RodModel.RodStructure rod = RodModel.Instance.GetRodData("D2");
		Assert.Equal(('D', "D3", 50, 1, 1), (rod.rodClass, rod.fusionItem, rod.fusionPercent, rod.locReq, rod.siteReq));
		// An unknown rod id gives an empty rodId, the string form of the id-0 default used
		// elsewhere.
		Assert.Equal(string.Empty, RodModel.Instance.GetRodData("X9").rodId);
		// Class D's four rods come back in order, and a class with no rods gives an empty list.
		Assert.Equal(new[] { "D1", "D2", "D3", "D4" }, RodModel.Instance.GetRodByClass('D').Select(r => r.rodId).ToArray());
		Assert.Empty(RodModel.Instance.GetRodByClass('Z'));
		RodModel.RodLevel level = RodModel.Instance.GetRodLevelData("D1", 2);
		Assert.Equal(("D12", 14, 120), (level.levelId, level.damage, level.lineStrength));
		// A level past the rod's range gives an empty levelId.
		Assert.Equal(string.Empty, RodModel.Instance.GetRodLevelData("D1", 99).levelId);
		Assert.Equal(new[] { 1 }, RodModel.Instance.GetRodLevelData("D1", 1).ability.ToArray());
		// Only the span between class D's minimum and maximum level is checked, so both bounds can
		// move as long as they stay eight apart.
		Assert.Equal(8, RodModel.Instance.GetRodClassData('D').maxLevel - RodModel.Instance.GetRodClassData('D').minLevel);
		Assert.Equal(("Ability 1", 5), (RodAbilityModel.Instance.GetRodAbilityData(1).effectDesc, RodAbilityModel.Instance.GetRodAbilityData(1).value));
	}

	[Fact]
	public void ShopTablesGiveItemsPacksBoatLevelsAndAquariumOdds()
	{
		LoadTables();
		ItemsModel.ItemsModelClass spear = ItemsModel.Instance.GetItemsData(1);
		Assert.Equal(("Burning Spear", 100), (spear._sname, spear._price));
		Assert.Equal(0, ItemsModel.Instance.GetItemsData(99)._id);
		// Packs are found by their purchase id string; an unknown id, checked next, gives iapId 0.
		IAPModel.IAPStructure pack = IAPModel.Instance.GetIAPbyPurchased("pearl_1");
		Assert.Equal((1, 50, 0.99f), (pack.iapType, pack.iapAmount, pack.iapPrice));
		Assert.Equal(0, IAPModel.Instance.GetIAPbyPurchased("none").iapId);
		Assert.Equal((500, 60), (BoatModel.Instance.GetBoatLevelData(1).cost, BoatModel.Instance.GetBoatLevelData(1).time));
		AquariumModel.AquariumData aquarium = AquariumModel.Instance.GetAquariumData(1);
		Assert.Equal((5, 10), (aquarium.time, aquarium.cost));
		// The aquarium reward thresholds rise in order and end at 100.
		Assert.Equal(new[] { 50, 70, 85, 95, 98, 100 }, aquarium.pReward.ToArray());
		// Only the first item reward's percentage is checked.
		Assert.Equal(25, AquariumModel.Instance.itemRewards[0].percentage);
	}

	[Fact]
	public void TownTablesGiveLocationsNpcsAndTheLoadingScreensTips()
	{
		LoadTables();
		Assert.Equal("Location 2", LocationModel.Instance.GetLocsData(2).locName);
		Assert.Equal("NPC 1", NPCQuestModel.Instance.GetNPCData(1).name);
		// Conservation and mechanic tips are separate lists, each looked up by its own id.
		Assert.Equal("Message 1", LoadingScreenModel.Instance.GetConservation(1).message);
		Assert.Equal("Tip 2", LoadingScreenModel.Instance.GetMechanic(2).message);
		// An unknown conservation id gives id 0.
		Assert.Equal(0, LoadingScreenModel.Instance.GetConservation(99).id);
	}
}
