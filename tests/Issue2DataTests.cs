/*
 * Exercises the data classes and the utility library with xUnit facts. Spreadsheet-style rows are
 * built as ArrayLists, handed to each type's parser, and the parsed fields are checked. Row pads a
 * row's cells to a fixed width with nulls. Sheet puts a one-cell header row in front, so a parser
 * that skips its first row sees only the data rows. Quest makes each quest component after
 * resetting the engine host and running one frame, so setup runs before initFromString. The
 * remaining facts call static helpers directly and share no state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Boo.Lang;
using CricketsUtilities;
using UnityEngine;
using Xunit;

// Issue 2: the first commit's data rows, tables, quests and utility library.
public class Issue2DataTests
{
	static ArrayList Row(int width, params object[] cells)
	{
		// Copying a null-filled array gives the list a Count equal to width, so the indexed writes
		// below stay in range. Cells not passed stay null and read as blank cells; passing more
		// cells than width throws, because an ArrayList indexer cannot grow the list.
		var row = new ArrayList(new object[width]);
		for (int i = 0; i < cells.Length; i++) row[i] = cells[i];
		return row;
	}

	static ArrayList Sheet(params ArrayList[] rows)
	{
		// The results below count only the data rows, so the parsers are expected to skip this
		// first row.
		var sheet = new ArrayList { Row(1, "header") };
		sheet.AddRange(rows);
		return sheet;
	}

	static T Quest<T>() where T : BattleQuestBase
	{
		// Resetting before AddComponent gives each quest an empty world; the step afterwards lets
		// the component's first-frame code run before the test sets it up.
		EngineHost.Reset();
		T q = new GameObject("quest").AddComponent<T>();
		EngineHost.Step(0.02f);
		return q;
	}

	[Fact]
	public void KillAndItemQuestsParseAndCountToGoal()
	{
		var kill = Quest<KillQuest>();
		// Kill quests take name:count:damageType, so a count that is not a number or a missing
		// field is rejected. Names match regardless of case. Only kills with the configured damage
		// type count, so the goal of 2 is reached on the second gear kill of a goblin.
		Assert.False(kill.initFromString("goblin:x:gear"));
		Assert.False(kill.initFromString("goblin:2"));
		Assert.True(kill.initFromString("Goblin:2:gear"));
		var goblin = new MobInfo { name = "GOBLIN" };
		// A troop kill of the right mob adds nothing.
		Assert.False(kill.performQuestAction(goblin, (int)MOB_DAMAGE_TYPES.TROOP));
		Assert.False(kill.performQuestAction(new MobInfo { name = "Orc" }, (int)MOB_DAMAGE_TYPES.GEAR));
		Assert.False(kill.performQuestAction(goblin, (int)MOB_DAMAGE_TYPES.GEAR));
		Assert.True(kill.performQuestAction(goblin, (int)MOB_DAMAGE_TYPES.GEAR));

		var item = Quest<ItemClickQuest>();
		// Item quests take name:count and add up the amounts passed: 2 plus 1 reaches the goal of
		// 3, with case ignored. An unlisted item adds nothing.
		Assert.False(item.initFromString("potion"));
		Assert.False(item.initFromString("potion:many"));
		Assert.True(item.initFromString("Potion:3"));
		Assert.False(item.performQuestAction("POTION", 2));
		Assert.False(item.performQuestAction("bread", 5));
		Assert.True(item.performQuestAction("potion", 1));
		// The name * accepts any item.
		Assert.True(item.initFromString("*:1"));
		Assert.True(item.performQuestAction("bread", 1));
	}

	[Fact]
	public void RuneClickAndThingQuestsParseAndCountToGoal()
	{
		var rune = Quest<SpecialRuneClickQuest>();
		// Rune quests take exactly two fields, so a third fails. Each matching click adds one, so
		// Bomb:2 completes on the second bomb click, case ignored.
		Assert.False(rune.initFromString("bomb:2:3"));
		Assert.False(rune.initFromString("bomb:two"));
		Assert.True(rune.initFromString("Bomb:2"));
		Assert.False(rune.performQuestAction("bomb"));
		Assert.False(rune.performQuestAction("fire"));
		Assert.True(rune.performQuestAction("BOMB"));

		var thing = Quest<ThingDestroyedQuest>();
		// Amounts add up, so 3 and then 2 reaches the goal of 5. A destroyed thing named * does
		// not count toward Rock.
		Assert.False(thing.initFromString("rock"));
		Assert.True(thing.initFromString("Rock:5"));
		Assert.False(thing.performQuestAction("rock", 3));
		Assert.False(thing.performQuestAction("*", 5));
		Assert.True(thing.performQuestAction("ROCK", 2));
	}

	[Fact]
	public void HealthAndRuneMatchQuestsParseAndCountToGoal()
	{
		var health = Quest<HealthChangeQuest>();
		// The goal is a signed total of health change: -20 and then -30 reaches -50. A change that
		// is not a number is rejected, and the total then still needs exactly -30 more.
		Assert.False(health.initFromString("lots"));
		Assert.True(health.initFromString("-50"));
		Assert.False(health.performQuestAction("-20"));
		Assert.False(health.performQuestAction("oops"));
		Assert.True(health.performQuestAction("-30"));

		var match = Quest<RuneMatchQuest>();
		// Rune-match setup needs four fields, with * allowed in the second. A non-numeric value in
		// any other numeric field fails.
		Assert.False(match.initFromString("fire:3"));
		Assert.False(match.initFromString("fire:x:2"));
		Assert.False(match.initFromString("fire:3:2:x"));
		Assert.True(match.initFromString("Fire:*:2:1"));
		// Every group carries three tile components; only the value and whether the player made
		// the match vary between calls.
		Func<string, bool, MatchedTileGroup> group = (v, player) => new MatchedTileGroup { groupValue = v, playerMatchedGroup = player,
			tiles = Enumerable.Range(0, 3).Select(i => new GameObject("t").AddComponent<Match3TileScript>()).ToList() };
		// Upper-case FIRE, an enemy's match and a water match all leave the quest open. Only the
		// second player match of lower-case fire completes it.
		Assert.False(match.performQuestAction(group("FIRE", true)));
		Assert.False(match.performQuestAction(group("fire", false)));
		Assert.False(match.performQuestAction(group("water", true)));
		Assert.False(match.performQuestAction(group("fire", true)));
		Assert.True(match.performQuestAction(group("fire", true)));
	}

	[Fact]
	public void MobRowsBecomeMobInfo()
	{
		// Only Goblin and Ogre become mobs. Hidden has a zero in its last numeric cell where Ogre
		// has one, Nothing has only a name, and Bosses is a path with no name after the folder.
		// Ogre counts as a boss from its Bosses path, and its sprite name is the last part of that
		// path.
		MobInfo[] mobs = MobInfo.makeMobData(Sheet(
			Row(16, "Goblin", 1.0, 5.0, "Small", 2.0, 12.0, "Fire,Water", 3.0, "Minions/Goblin", 1500.0, 1.0, "3,4"),
			Row(16, "Hidden", 1.0, 5.0, null, 2.0, 12.0, null, 3.0, "Minions/Hidden", 0.0, 0.0),
			Row(16, "Nothing"),
			Row(16, "Bosses", 1.0, 5.0, null, 2.0, 12.0, null, 3.0, "Bosses", 0.0, 1.0),
			Row(16, "Ogre", 1.0, 5.0, null, 2.0, 40.0, "none", 1.0, "Bosses/Ogre", 0.0, 1.0, "1")));
		Assert.Equal(new[] { "Goblin", "Ogre" }, mobs.Select(m => m.name));
		MobInfo goblin = mobs[0], ogre = mobs[1];
		Assert.False(goblin.isBoss);
		Assert.True(ogre.isBoss);
		Assert.Equal("Ogre", ogre.cardSpriteName);
		Assert.Equal("Bosses", ogre.getMobType());
		// Resistances come from the comma list "Fire,Water" and are matched regardless of case;
		// the cell "none" gives Ogre none.
		Assert.True(goblin.isResistant("WATER"));
		Assert.False(ogre.isResistant("fire"));
		// The cell "3,4" splits into two ints. A row without that cell leaves nameXY null.
		Assert.Equal(new[] { 3, 4 }, goblin.nameXY);
		Assert.Null(ogre.nameXY);
		// The 1500 cell becomes a delay of 1.5, so the cell is read in thousandths of a second.
		Assert.Equal(1.5f, goblin.damageDelay, 3);
		Assert.Equal(3, goblin.damage);
		Assert.True(goblin.canDropScroll);
	}

	[Fact]
	public void TroopAndWorkerRowsBecomeItems()
	{
		var troop = new TroopInfo();
		// The sprite name is Portrait plus the name with its spaces removed. Column 8 holds
		// key=value battle data separated by semicolons. A range such as 2-5 reads as a Vector2
		// and a plain number reads as a float. A key that is not listed returns the caller's
		// default.
		troop.fromArrayList(Row(9, "Stone Thrower", 10.0, 2.0, 3.0, 1.0, "Throws", 50.0, "Stoner", "damage=3;attackRange=2-5"));
		Assert.Equal("PortraitStoneThrower", troop.getSpriteName());
		Assert.Equal("Throws", troop.getDescription());
		Assert.Equal(TroopInfo.TroopType.Stoner, troop.troopType);
		Assert.Equal(3f, (float)troop.getBattleDataValue("damage", 0f));
		var range = (Vector2)troop.getBattleDataValue("attackRange", null);
		Assert.Equal(new[] { 2f, 5f }, new[] { range.x, range.y });
		Assert.Equal(7f, troop.getBattleDataValue("speed", 7f));
		// A trailing semicolon leaves an empty entry, and lookups still fall back to the default.
		troop.setString(8, "damage=3;");
		Assert.Equal(7f, troop.getBattleDataValue("speed", 7f));
		// Columns 1, 2 and 4 give purchase cost 10, food cost 2 and tier 1.
		Assert.Equal(2, troop.getResourceUnitCost("foodCost"));
		Assert.Equal(10, troop.getResourceUnitCost("purchaseCost"));
		Assert.Equal(1, troop.tierUnlocked);

		var worker = new WorkerInfo();
		// Worker rows use their own layout. The 99 in column 1 is not the purchase cost, which
		// comes from column 2 as 5; food cost 1 and population minimum 2 follow it. The
		// description sits in column 8.
		worker.fromArrayList(Row(9, "Wood Cutter", 99.0, 5.0, 1.0, 2.0, null, null, null, "Cuts"));
		Assert.Equal("PortraitWoodCutter", worker.spriteName);
		Assert.Equal(new[] { 5, 1, 2 }, new[] { worker.purchaseCost, worker.getResourceUnitCost("foodCost"), worker.populationMin });
		Assert.Equal("Cuts", worker.description);
	}

	[Fact]
	public void PolicyRowsGroupAnswersByQuestion()
	{
		// A row with a policy name starts a new policy, and a row without one adds an answer to
		// the policy above it. The answers array has more slots than are filled, so unused slots
		// stay null. Numbers after an answer are culture values, matched by name regardless of
		// case: the second Taxes answer's 3 in column 6 reads as Druidic, and War's 5 in column 5
		// reads as martial.
		StaticPolicyData[] policies = StaticPolicyData.makePolicyData(Sheet(
			Row(18, "Taxes", "Tax Day", "Raise?", 1.0, "Yes", 2.0, 0.0, 1.0, 0.0, null, "History"),
			Row(18, null, null, null, 1.0, "No", 0.0, 3.0),
			Row(18, "War", null, null, 2.0, "Fight", 5.0)));
		Assert.Equal(new[] { "Taxes", "War" }, policies.Select(p => p.policyName));
		Assert.Equal(new[] { "Yes", "No", null }, policies[0].answers.Take(3).Select(a => a?.answer));
		Assert.Equal(3, policies[0].answers[1].getCultureValue("Druidic"));
		Assert.Equal(5, policies[1].answers[0].getCultureValue("martial"));
	}

	[Fact]
	public void CitizenRowsBuildPartsAndActions()
	{
		var build = new BuildCitizenManager();
		// A letter list after the prefab turns one row into one part per letter, with each letter
		// added to the path, so "A,B" gives HatA and HatB. The nameless row makes no part.
		build.MakeCitizenData(Sheet(
			Row(5, "Hat", "male", "human", "Hats/Hat", "A,B"),
			Row(5, null, "male", "human", "Hats/Hat", "C"),
			Row(5, "Body", "both", "all", "Bodies/Body")));
		Assert.Equal(new[] { "Hats/HatA", "Hats/HatB", "Bodies/Body" }, build.INFO.Select(i => i.prefab.Replace("Prefabs/CitizensTroops/Citizens/", "")));
		// The "both" and "all" row fits any gender and race, and the filters ignore case. An empty
		// race filter still leaves both human hats. Option searches match any part of the full
		// prefab path, so "citizens" finds all three.
		Assert.Equal(new[] { "Body" }, build.getReducedList(null, "FEMALE", "Elf").Select(i => i.bodyPart));
		Assert.Equal(2, build.getReducedList("hat", "male", "").Length);
		Assert.Single(build.getOptionsList("hatb"));
		Assert.Equal(3, build.getOptionsList("citizens").Length);

		var action = new CitizenActionInfo();
		// Names become enum values by upper-casing them and replacing spaces with underscores. The
		// comma list of causes keeps its order, and the two numbers bound the citizen count.
		action.fromArrayList(Row(7, "Public Speaking", "Martial", "Speech", "Walking,Sleeping", 2.0, 5.0, "speak"));
		Assert.Equal(CITIZEN_ACTION.PUBLIC_SPEAKING, action.action);
		Assert.Equal(CITIZEN_CITY_TYPE_REQ.MARTIAL, action.requiredCityType);
		Assert.Equal(new[] { CITIZEN_ACTION.WALKING, CITIZEN_ACTION.SLEEPING }, action.causality);
		Assert.Equal(new[] { 2, 5 }, new[] { action.citizenCount_min, action.citizenCount_max });
	}

	[Fact]
	public void BestiaryPagesListMinionsThenBosses()
	{
		// Of sixteen mobs, the last three are bosses, and the one named Panicked Pokka stays out
		// of the book. Twelve minions fill page 1, the thirteenth minion goes to page 2, and the
		// bosses start on a page of their own, giving 3 pages. Pages count from 1 and slots from
		// 0; any page or slot outside that range returns null.
		var mobs = new List<MobInfo>();
		for (int i = 0; i < 16; i++)
		{
			var m = new MobInfo();
			m.setString(0, i == 15 ? "Panicked Pokka" : "Mob" + i);
			m.isBoss = i >= 13;
			mobs.Add(m);
		}
		var book = new BestiaryBookData();
		book.setData(mobs.ToArray(), null);
		Assert.Equal(3, book.totalPages);
		Assert.Equal(12, book.getMobsOnPage(1).Count);
		Assert.Equal(new[] { "Mob12" }, book.getMobsOnPage(2).Select(m => m.name));
		Assert.Equal(new[] { "Mob13", "Mob14" }, book.getMobsOnPage(3).Select(m => m.name));
		Assert.Equal("Mob14", book.getMobOnPage(3, 1).name);
		Assert.Equal("Mob11", book.getMobOnPage(1, 11).name);
		Assert.Null(book.getMobOnPage(3, 2));
		Assert.Null(book.getMobOnPage(1, 12));
		Assert.Null(book.getMobOnPage(4, 0));
		Assert.Null(book.getMobOnPage(0, 0));
	}

	[Fact]
	public void TablesOfLevelsMobsBackgroundsWavesAndNames()
	{
		var levels = new LevelData().LEVELS.Cast<Hash>().ToList();
		// The built-in table lists levels 1 to 55 in order, in consecutive areas whose sizes add
		// up to 55: 2+3+5+5+5+10+10+4+6+5.
		Assert.Equal(Enumerable.Range(1, 55), levels.Select(h => (int)h["level"]));
		var areas = levels.GroupBy(h => (string)h["levelName"]).Select(g => g.Key + ":" + g.Count());
		Assert.Equal(new[] { "The Old Tower: Training:2", "The Old Tower:3", "Not Cold:5", "Askagard:5", "Ruins of Triskele:5",
			"Chemer:10", "Troj:10", "Shontan:4", "Your Tower:6", "The Sundered Lands:5" }, areas);

		var mobs = new MobData().DATA.Cast<Hash>().ToList();
		Assert.Equal(new[] { "The Tutor", "Tiny Turtoom" }, mobs.Select(h => (string)h["name"]));
		Assert.Empty((Boo.Lang.List)mobs[0]["resists"]);
		Assert.Equal(new object[] { "fire", "water", "earth", "air", "void" }, ((Boo.Lang.List)mobs[1]["resists"]).ToArray());

		var bg = new Towerbackground();
		// A known key maps to its background name, and Basic maps to null.
		Assert.Equal("TheOneRing", bg.getBGName("one_ring"));
		Assert.Null(bg.getBGName("Basic"));

		// getRandomMob keeps handing out mobs while mobsLeftToSpawn lasts: two calls succeed on a
		// one-entry list, the third returns null, and the wave then reports done.
		var wave = new WaveData { mobsLeftToSpawn = 2, mobsToSpawn = new List<MobInfo> { new MobInfo() } };
		Assert.NotNull(wave.getRandomMob());
		Assert.NotNull(wave.getRandomMob());
		Assert.Null(wave.getRandomMob());
		Assert.True(wave.isWaveMobSpawnDone());
		Assert.InRange(wave.getSpawnTimeRandom(), 100, 999);

		// Only the first letter is raised.
		Assert.Equal("Goblin king", Strings.Capitalize("goblin king"));
	}

	[Fact]
	public void ArrayUtilsFindSumResizeAndEmptiness()
	{
		// Find returns the index or -1, Sum counts each true as 1, and ResizeArray either
		// truncates or pads with default values.
		Assert.Equal(1, ArrayUtils.Find("b", new[] { "a", "b" }));
		Assert.Equal(-1, ArrayUtils.Find("c", new[] { "a", "b" }));
		Assert.Equal(6, ArrayUtils.Sum(new[] { 1, 2, 3 }));
		Assert.Equal(2, ArrayUtils.Sum(new[] { true, false, true }));
		Assert.Equal(new[] { 1, 2 }, ArrayUtils.ResizeArray(2, new[] { 1, 2, 3 }));
		Assert.Equal(new[] { 1, 0, 0 }, ArrayUtils.ResizeArray(3, new[] { 1 }));
		Assert.True(ArrayUtils.IsNULLorEmpty((object[])null));
	}

	[Fact]
	public void MathUtilsRoundingPercentsAndRandomBounds()
	{
		// FindSign treats 0 as positive. RoundToNearest picks the closest listed value: 6 is 1
		// from 5 and 4 from 10. FindNearestIndex returns that value's index: 9 is nearest 10, at
		// index 2. PercentBetween gives 10 + 0.5 × 10 = 15, and PercentComplete gives (15 - 10) /
		// (30 - 10) = 0.25.
		Assert.Equal(-1f, MathUtils.FindSign(-4f));
		Assert.Equal(5f, MathUtils.RoundToNearest(6f, new[] { 1f, 5f, 10f }));
		Assert.Equal(2, MathUtils.FindNearestIndex(9f, new[] { 1f, 5f, 10f }));
		Assert.Equal(15f, MathUtils.PercentBetween(10f, 20f, 0.5f));
		Assert.Equal(0.25f, MathUtils.PercentComplete(10f, 30f, 15f));
		Assert.Null(MathUtils.ConvertObject<Exception>(new ArgumentException()));
		// A 0 percent chance never succeeds, and 100 always does.
		Assert.False(MathUtils.Rand100(0));
		Assert.True(MathUtils.Rand100(100));
		Assert.Equal(2, MathUtils.BagofNumbers(3, 0, 1));
		Assert.Equal(1f, MathUtils.FindSign(0f));
		// The candidate is a separately built string, so the comparison is by value.
		Assert.True(MathUtils.MultipleComparisons("ab", new[] { new string(new[] { 'a', 'b' }) }));
		// Five points from the origin to (4,0,0) with height 2: the middle point, at index 2,
		// peaks at 2, and the last point lands exactly on the end.
		Vector3[] arch = MathUtils.BuildArch(Vector3.zero, new Vector3(4, 0, 0), 2f, 5);
		Assert.Equal(2f, arch[2].y, 3);
		Assert.True(arch[4] == new Vector3(4, 0, 0));
		// Across 50 rolls a 2 turns up, so the upper bound can be rolled.
		Assert.Contains(2, Enumerable.Range(0, 50).Select(i => new MagicDice(1, 2).Roll()));
	}

	[Fact]
	public void StringUtilsSerializeTitleBetweenWidthAndContains()
	{
		var mob = new TroopInfo { name = "Archer", foodCost = 4 };
		// Serialization carries the fields through a Base64 string and back into a fresh object.
		TroopInfo back = StringUtils.DeserializeString(new TroopInfo(), StringUtils.SerializeToString(mob));
		Assert.Equal(new object[] { "Archer", 4 }, new object[] { back.name, back.foodCost });
		// The string ends with the stream's end record, not with unused buffer space.
		Assert.Equal(11, Convert.FromBase64String(StringUtils.SerializeToString(mob)).Last());
		// Small words stay lower case unless they come first, and the other words are title-cased
		// whatever their input case.
		Assert.Equal("The Lord of the Rings", StringUtils.ToTitleFormat("the LORD of the rings"));
		Assert.Equal("Red  Fox", StringUtils.ToTitleFormat("red  fox"));
		// Every bracketed span is returned in order; with true the delimiters are kept. An opener
		// that is never closed is dropped, and a closer before any opener is skipped.
		Assert.Equal(new[] { "b", "d" }, StringUtils.FindTextBetween("a[b]c[d]e", "[", "]"));
		Assert.Equal(new[] { "[b]" }, StringUtils.FindTextBetween("a[b]c", "[", "]", true));
		Assert.Equal(new[] { "b" }, StringUtils.FindTextBetween("a[b]c[d", "[", "]"));
		Assert.Equal(new[] { "c" }, StringUtils.FindTextBetween("a]b[c]", "[", "]"));
		// Lines break at spaces so each line fits the width: "aaa bbb" is 7 characters, over 4, so
		// it splits. At 5 each pair still overflows, giving three lines.
		Assert.Equal("aaa\nbbb", StringUtils.SetTextWidth("aaa bbb", 4));
		Assert.Equal("aaa\nbbb\nccc", StringUtils.SetTextWidth("aaa bbb ccc", 5));
		// An empty array must print without throwing.
		OutUtils.DataOutput(Pair.pair("none", new int[0]));
		// With & every term must occur; with | one is enough.
		Assert.True(StringUtils.StringContains("red fox", "&", "red", "fox"));
		Assert.False(StringUtils.StringContains("red fox", "&", "red", "dog"));
		Assert.True(StringUtils.StringContains("red fox", "|", "dog", "fox"));
	}

	[Fact]
	public void FileRegexHashAndInvokeUtils()
	{
		// A unique temp folder keeps runs apart. GetFileNames and GetSubdirectories with true
		// return bare names, and a folder that does not exist gives null instead of throwing.
		string dir = Path.Combine(Path.GetTempPath(), "issue2-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(dir, "sub"));
		File.WriteAllText(Path.Combine(dir, "pf_city"), "x");
		Assert.Equal(new[] { "pf_city" }, FileUtils.GetFileNames(dir, true));
		Assert.Equal(new[] { "sub" }, FileUtils.GetSubdirectories(dir, true));
		Assert.Null(FileUtils.GetFileNames(Path.Combine(dir, "none")));
		FileUtils.DeleteFile(Path.Combine(dir, "pf_city"));
		FileUtils.DeleteDirectory(Path.Combine(dir, "sub"));
		Assert.Empty(Directory.GetFileSystemEntries(dir));
		FileUtils.DeleteDirectory(dir);
		Assert.False(FileUtils.DirectoryExists(dir));

		Assert.True(RegexUtils.isMatch("pf_city", "^pf_"));

		// Arguments pair up as key and value, so an odd count gives null.
		Assert.Equal(2, HashUtils.Hash("a", 1, "b", 2)["b"]);
		Assert.Null(HashUtils.Hash("a", 1, "b"));

		var list = new System.Collections.Generic.List<int>();
		// Methods are called by name; an unknown name does nothing instead of throwing, so the
		// list holds only the 3.
		GeneralUtils.InvokeMember(list, "Add", new object[] { 3 });
		GeneralUtils.InvokeMember(list, "NoSuchMethod");
		Assert.Equal(new[] { 3 }, list);
	}
}
