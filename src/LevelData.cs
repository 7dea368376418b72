/*
 * Builds a fixed table of level settings. The constructor fills LEVELS with 55 Hash entries, one
 * per level, each holding the same seven keys. The protected area-name fields are initialized
 * before the constructor body runs, so their strings are already set when each entry's "levelName"
 * is filled in. Runs of consecutive entries that share a name field form an area. Within an area,
 * "waves" and "mobcount" stay constant except in the training area and in Chemer, so these
 * settings change area by area. The constructor is the only code here that touches LEVELS.
 */
using System;
using Boo.Lang;

/// <summary>
/// Serialization writes the area-name fields along with LEVELS, so a saved copy keeps the names it
/// was built with.
/// </summary>
[Serializable]
public class LevelData {

	/// <summary>
	/// Each area name is copied into its levels' "levelName" when the constructor runs. Reassigning
	/// one of these fields later, even in a subclass constructor, leaves LEVELS unchanged. Levels
	/// sharing a field form one area: 2 training, 3 Old Tower, 5 each for the next three, 10 each
	/// for Chemer and Troj, 4 Shontan, 6 Your Tower, 5 Sundered Lands.
	/// </summary>
	protected string TRAINING_TOWER = "The Old Tower: Training";
	/// <summary>
	/// Levels 3 to 5 all have 2 waves and mobcount 10. Level 3 still uses the "small_basic" map,
	/// which makes it the last entry on that map; levels 4 and 5, and every later level, use
	/// "basic".
	/// </summary>
	protected string OLD_TOWER     = "The Old Tower";
	/// <summary>
	/// Levels 6 to 10 keep the Old Tower's 2 waves but raise mobcount from 10 to 15. That makes
	/// LEVELS[5], which is level 6, the first entry with mobcount 15.
	/// </summary>
	protected string NOT_COLD      = "Not Cold";
	/// <summary>
	/// Levels 11 to 15 raise waves from 2 to 3 while mobcount stays at 15. Compared with the area
	/// before it, this area changes only the wave count.
	/// </summary>
	protected string ASKAGARD      = "Askagard";
	/// <summary>
	/// Levels 16 to 20 keep Askagard's 3 waves and raise mobcount to 20. Only the final area
	/// reaches that mobcount again.
	/// </summary>
	protected string TRISKELE_RUINS = "Ruins of Triskele";
	/// <summary>
	/// Levels 21 to 30 all have 4 waves, but mobcount is 10 for levels 21 to 25 and 15 for levels
	/// 26 to 30. Apart from the training area, this is the only area whose mobcount changes partway
	/// through, so an edit here has to keep both halves in mind.
	/// </summary>
	protected string CHEMER        = "Chemer";
	/// <summary>
	/// Levels 31 to 40 are ten entries that differ only in "level", each with 5 waves and mobcount
	/// 15. Only Chemer matches this area's size of ten levels.
	/// </summary>
	protected string TROJ          = "Troj";
	/// <summary>
	/// Levels 41 to 44 raise waves to 6 while mobcount drops back to 10. This is the same drop that
	/// happens between the Ruins of Triskele and Chemer. Only the training area and the Old Tower
	/// are smaller than this area.
	/// </summary>
	protected string SHONTAN       = "Shontan";
	/// <summary>
	/// Levels 45 to 50 keep Shontan's 6 waves and raise mobcount from 10 to 15. This repeats the
	/// step from the Old Tower to Not Cold, where the wave count stays the same and only mobcount
	/// rises.
	/// </summary>
	protected string YOUR_TOWER    = "Your Tower";
	/// <summary>
	/// Levels 51 to 55 are the last entries in the table. They have 7 waves, the most of any level,
	/// with mobcount 20. Level 55 sits at LEVELS[54], so the list holds 55 entries, and a level
	/// number above 55 has no matching index.
	/// </summary>
	protected string SUNDERED_LANDS = "The Sundered Lands";


	/// <summary>
	/// One list per LevelData instance, filled by the constructor. Anything that adds, removes or
	/// edits entries changes what every other holder of this instance sees.
	/// </summary>
	public List LEVELS;

	/// <summary>
	/// Only level 1 uses "tutorial" and only levels 2 and 3 use "small_basic"; every later level
	/// uses "basic". Every "towerhp" is 100 and no level sets "boss" to true.
	/// </summary>
	public LevelData(){
		// Index i holds level i + 1, so the "level" values must stay 1..55 in order with no gaps
		// or repeats; inserting a level means renumbering every later entry. Each Hash stores
		// plain objects under string keys, so readers must cast, e.g. (int)h["waves"] or
		// (bool)h["boss"], and a misspelt key is not caught at compile time.
		LEVELS = new List(new object[] {
			new Hash { {"level",  1}, {"levelName", TRAINING_TOWER},  {"map", "tutorial"},    {"waves", 1}, {"mobcount",  1}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level",  2}, {"levelName", TRAINING_TOWER},  {"map", "small_basic"}, {"waves", 1}, {"mobcount",  5}, {"towerhp", 100}, {"boss", false} },

			new Hash { {"level",  3}, {"levelName", OLD_TOWER},      {"map", "small_basic"}, {"waves", 2}, {"mobcount", 10}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level",  4}, {"levelName", OLD_TOWER},      {"map", "basic"},       {"waves", 2}, {"mobcount", 10}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level",  5}, {"levelName", OLD_TOWER},      {"map", "basic"},       {"waves", 2}, {"mobcount", 10}, {"towerhp", 100}, {"boss", false} },

			new Hash { {"level",  6}, {"levelName", NOT_COLD},       {"map", "basic"},       {"waves", 2}, {"mobcount", 15}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level",  7}, {"levelName", NOT_COLD},       {"map", "basic"},       {"waves", 2}, {"mobcount", 15}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level",  8}, {"levelName", NOT_COLD},       {"map", "basic"},       {"waves", 2}, {"mobcount", 15}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level",  9}, {"levelName", NOT_COLD},       {"map", "basic"},       {"waves", 2}, {"mobcount", 15}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level", 10}, {"levelName", NOT_COLD},       {"map", "basic"},       {"waves", 2}, {"mobcount", 15}, {"towerhp", 100}, {"boss", false} },

			new Hash { {"level", 11}, {"levelName", ASKAGARD},       {"map", "basic"},       {"waves", 3}, {"mobcount", 15}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level", 12}, {"levelName", ASKAGARD},       {"map", "basic"},       {"waves", 3}, {"mobcount", 15}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level", 13}, {"levelName", ASKAGARD},       {"map", "basic"},       {"waves", 3}, {"mobcount", 15}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level", 14}, {"levelName", ASKAGARD},       {"map", "basic"},       {"waves", 3}, {"mobcount", 15}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level", 15}, {"levelName", ASKAGARD},       {"map", "basic"},       {"waves", 3}, {"mobcount", 15}, {"towerhp", 100}, {"boss", false} },

			new Hash { {"level", 16}, {"levelName", TRISKELE_RUINS}, {"map", "basic"},       {"waves", 3}, {"mobcount", 20}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level", 17}, {"levelName", TRISKELE_RUINS}, {"map", "basic"},       {"waves", 3}, {"mobcount", 20}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level", 18}, {"levelName", TRISKELE_RUINS}, {"map", "basic"},       {"waves", 3}, {"mobcount", 20}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level", 19}, {"levelName", TRISKELE_RUINS}, {"map", "basic"},       {"waves", 3}, {"mobcount", 20}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level", 20}, {"levelName", TRISKELE_RUINS}, {"map", "basic"},       {"waves", 3}, {"mobcount", 20}, {"towerhp", 100}, {"boss", false} },

			new Hash { {"level", 21}, {"levelName", CHEMER},         {"map", "basic"},       {"waves", 4}, {"mobcount", 10}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level", 22}, {"levelName", CHEMER},         {"map", "basic"},       {"waves", 4}, {"mobcount", 10}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level", 23}, {"levelName", CHEMER},         {"map", "basic"},       {"waves", 4}, {"mobcount", 10}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level", 24}, {"levelName", CHEMER},         {"map", "basic"},       {"waves", 4}, {"mobcount", 10}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level", 25}, {"levelName", CHEMER},         {"map", "basic"},       {"waves", 4}, {"mobcount", 10}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level", 26}, {"levelName", CHEMER},         {"map", "basic"},       {"waves", 4}, {"mobcount", 15}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level", 27}, {"levelName", CHEMER},         {"map", "basic"},       {"waves", 4}, {"mobcount", 15}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level", 28}, {"levelName", CHEMER},         {"map", "basic"},       {"waves", 4}, {"mobcount", 15}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level", 29}, {"levelName", CHEMER},         {"map", "basic"},       {"waves", 4}, {"mobcount", 15}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level", 30}, {"levelName", CHEMER},         {"map", "basic"},       {"waves", 4}, {"mobcount", 15}, {"towerhp", 100}, {"boss", false} },

			new Hash { {"level", 31}, {"levelName", TROJ},           {"map", "basic"},       {"waves", 5}, {"mobcount", 15}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level", 32}, {"levelName", TROJ},           {"map", "basic"},       {"waves", 5}, {"mobcount", 15}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level", 33}, {"levelName", TROJ},           {"map", "basic"},       {"waves", 5}, {"mobcount", 15}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level", 34}, {"levelName", TROJ},           {"map", "basic"},       {"waves", 5}, {"mobcount", 15}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level", 35}, {"levelName", TROJ},           {"map", "basic"},       {"waves", 5}, {"mobcount", 15}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level", 36}, {"levelName", TROJ},           {"map", "basic"},       {"waves", 5}, {"mobcount", 15}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level", 37}, {"levelName", TROJ},           {"map", "basic"},       {"waves", 5}, {"mobcount", 15}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level", 38}, {"levelName", TROJ},           {"map", "basic"},       {"waves", 5}, {"mobcount", 15}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level", 39}, {"levelName", TROJ},           {"map", "basic"},       {"waves", 5}, {"mobcount", 15}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level", 40}, {"levelName", TROJ},           {"map", "basic"},       {"waves", 5}, {"mobcount", 15}, {"towerhp", 100}, {"boss", false} },

			new Hash { {"level", 41}, {"levelName", SHONTAN},        {"map", "basic"},       {"waves", 6}, {"mobcount", 10}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level", 42}, {"levelName", SHONTAN},        {"map", "basic"},       {"waves", 6}, {"mobcount", 10}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level", 43}, {"levelName", SHONTAN},        {"map", "basic"},       {"waves", 6}, {"mobcount", 10}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level", 44}, {"levelName", SHONTAN},        {"map", "basic"},       {"waves", 6}, {"mobcount", 10}, {"towerhp", 100}, {"boss", false} },

			new Hash { {"level", 45}, {"levelName", YOUR_TOWER},     {"map", "basic"},       {"waves", 6}, {"mobcount", 15}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level", 46}, {"levelName", YOUR_TOWER},     {"map", "basic"},       {"waves", 6}, {"mobcount", 15}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level", 47}, {"levelName", YOUR_TOWER},     {"map", "basic"},       {"waves", 6}, {"mobcount", 15}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level", 48}, {"levelName", YOUR_TOWER},     {"map", "basic"},       {"waves", 6}, {"mobcount", 15}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level", 49}, {"levelName", YOUR_TOWER},     {"map", "basic"},       {"waves", 6}, {"mobcount", 15}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level", 50}, {"levelName", YOUR_TOWER},     {"map", "basic"},       {"waves", 6}, {"mobcount", 15}, {"towerhp", 100}, {"boss", false} },

			new Hash { {"level", 51}, {"levelName", SUNDERED_LANDS}, {"map", "basic"},       {"waves", 7}, {"mobcount", 20}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level", 52}, {"levelName", SUNDERED_LANDS}, {"map", "basic"},       {"waves", 7}, {"mobcount", 20}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level", 53}, {"levelName", SUNDERED_LANDS}, {"map", "basic"},       {"waves", 7}, {"mobcount", 20}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level", 54}, {"levelName", SUNDERED_LANDS}, {"map", "basic"},       {"waves", 7}, {"mobcount", 20}, {"towerhp", 100}, {"boss", false} },
			new Hash { {"level", 55}, {"levelName", SUNDERED_LANDS}, {"map", "basic"},       {"waves", 7}, {"mobcount", 20}, {"towerhp", 100}, {"boss", false} }
		}, true);
	}
}
