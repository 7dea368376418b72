/*
 * Holds the game's display text, scene names, resource and building labels, citizen option lists
 * and colour tags as static fields. It also has one helper that upper-cases the first letter of a
 * string. The fields are public and not readonly, so any code can reassign them at runtime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Strings stored in Game.
/// </summary>
public class Strings
{
	#region GLOBAL STRINGS
	public static string MENU_PLAY = "Play";
	public static string MENU_PROFILE = "Profile";
	public static string MENU_MAIN_MENU = "Main Menu";
	public static string MENU_RESUME = "Resume";
	public static string MENU_OPTIONS = "Options";
	public static string MENU_QUIT = "Quit";
	public static string MENU_SURRENDER = "Surrender";
	public static string MENU_RESTART = "Restart";

	// Scenes
	public static string SCENE_MAIN = "Main";
	public static string SCENE_CITY = "HomeCity";
	public static string SCENE_CONQUEST = "ConquestMap";
	public static string SCENE_CREDITS = "Credits";
	public static string SCENE_BATTLE = "Battle";
	public static string SCENE_BESTIARY = "Bestiary";
	public static string SCENE_CITY_CREATE = "CityCreate";
	public static string SCENE_CITY_MANAGE = "CityManage";

	// Battle words
	public static string NEXT_WAVE = "Next Wave Approaching!!";
	public static string LEVEL_COMPLETE = "Level Obliterated!!!";

	// available resources (and our starting resources)
	public static string RESOURCE_ORE = "Ore";
	public static string RESOURCE_FOOD = "Food";
	public static string RESOURCE_WOOD = "Lumber";
	public static string RESOURCE_TIME = "Time";
	/// <summary>
	/// The key names this resource coin, but it is displayed as "Triads".
	/// </summary>
	public static string RESOURCE_COIN = "Triads";
	
	public static string HARVEST_LUMBER = "Produces Lumber";
	public static string HARVEST_ORE = "Produces Ore";
	public static string HARVEST_FOOD = "Produces Food";
	public static string PURPOSE_GRANARY = "Stores Food";
	public static string PURPOSE_ARMORY = "Research Gear";
	public static string PURPOSE_BLACKSMITH = "Build Gear";
	public static string PURPOSE_LIBRARY = "Research Spells";
	/// <summary>
	/// The embedded newline splits this label onto two lines.
	/// </summary>
	public static string PURPOSE_TOWNHALL = "Worker & Troop\nManagement";

	// buildings
	public static string BUILDING_FARM = "Farm";
	/// <summary>
	/// Building display names. The WORKER_ fields below give most buildings a worker title, but
	/// there is none for the town hall, blacksmith or granary.
	/// </summary>
	public static string BUILDING_TOWNHALL = "Town Hall";
	public static string BUILDING_BLACKSMITH = "Blacksmith";
	public static string BUILDING_LIBRARY = "Library";
	public static string BUILDING_FOUNDRY = "Foundry";
	public static string BUILDING_ARMORY = "Armory";
	public static string BUILDING_LUMBERMILL = "Lumber Mill";
	public static string BUILDING_GRANARY = "Granary";

	// workers available
	public static string WORKER_FARM = "Farmer";
	public static string WORKER_LUMBERMILL = "Lumberjack";
	public static string WORKER_LIBRARY = "Scholar";
	public static string WORKER_ARMORY = "Armsmaster";
	public static string WORKER_FOUNDARY = "Smelter";
	
	/// <summary>
	/// Each resource has five named tiers, numbered 1 to 5 in the field names, and this holds for
	/// wood, ore and food alike.
	/// </summary>
	public static string RESOURCE_WOOD_1 = "Ragwood";
	public static string RESOURCE_WOOD_2 = "Corkwood";
	public static string RESOURCE_WOOD_3 = "Ironwood";
	public static string RESOURCE_WOOD_4 = "Everwood";
	public static string RESOURCE_WOOD_5 = "Diaxwood";

	public static string RESOURCE_ORE_1 = "Copper";
	public static string RESOURCE_ORE_2 = "Iron";
	public static string RESOURCE_ORE_3 = "Mithril";
	public static string RESOURCE_ORE_4 = "Borgium";
	public static string RESOURCE_ORE_5 = "Primordium";

	public static string RESOURCE_FOOD_1 = "Cabbage";
	public static string RESOURCE_FOOD_2 = "Corn";
	public static string RESOURCE_FOOD_3 = "Pumpkin";
	public static string RESOURCE_FOOD_4 = "Tomato";
	public static string RESOURCE_FOOD_5 = "Eggplant";
	#endregion	
		
	#region PLAYER HOMECITY
	public static string CITY_NAME_MITRALON = "Mitralon";
	public static string CITY_NAME_KATAYVAN = "Katayvan";
	/// <summary>
	/// The display name keeps its apostrophe and "ae" spelling, while the field name uses TARAKHET.
	/// </summary>
	public static string CITY_NAME_TARAKHET = "Ta'Raekhet";
	
	// City descriptions
	public static string CITY_DESC_MITRALON = "Mitralon is a city of granite type stone. She represents the greatest that civilization has to offer.";
	public static string CITY_DESC_KATAYVAN = "Katayvan exists as a world in the desert. Sands blow against the walls of this city constantly.";
	public static string CITY_DESC_TARAKHET = "Ta'Raekhet's surrounding jungles constantly make attempt to overtake the city.";

	// Player cultures
	public static string CITY_CULTURE_REPUBLIC = "Republic";
	public static string CITY_CULTURE_MARTIAL = "Martial";
	public static string CITY_CULTURE_DRUIDIC = "Druidic";
	public static string CITY_CULTURE_ELEMENTAL = "Elemental";
	#endregion

	#region PROFILE SCREEN

	public static string PROFILE_HEADER_INSTRUCTIONS = "Instructions";
	/// <summary>
	/// Newlines provide the spacing. The 15-character limit it mentions is only text here and is
	/// not enforced by this class.
	/// </summary>
	public static string PROFILE_NEW_CITY_INSTRUCTIONS = "* Select a city Name. You have 15 characters.\n\n* Select a city type.  Different cities have different appearances.";
	#endregion

	#region BATTLE

	public static string TILE_EFFECT_CORRUPT = "Corrupt";
	public static string TILE_EFFECT_EMPOWERED = "Empowered";
	public static string TILE_EFFECT_BLOCKED = "Blocked";

	/// <summary>
	/// Special tile identifiers are single words with no spaces, unlike the display labels above.
	/// </summary>
	public static string SPECIAL_TILE_HEAL = "HealRune";
	public static string SPECIAL_TILE_TRIAD = "TriadRune";
	public static string SPECIAL_TILE_TREASURE = "TreasureRune";
	public static string SPECIAL_TILE_SMALL_BOMB = "SmallBombRune";
	public static string SPECIAL_TILE_ULTRA_BOMB = "UltraBombRune";
    #endregion
    	
   /// <summary>
   /// These are arrays, so element order is fixed here; for example, index 0 of CITIZEN_INFO_GENDER
   /// is "Male" and index 1 is "Female".
   /// </summary>
   public static string[] CITIZEN_INFO_GENDER = new string[] {"Male", "Female"};
   public static string[] CITIZEN_INFO_SPECIES = new string[] {"Human", "Salamae", "Dwarf", "Trulloc", "Lukoi", "Talayi", "Catfolk"};
   public static string[] CITIZEN_INFO_BODY_PART = new string[] {"Head", "Body", "Hat", "Accessory" };
   
   /// <summary>
   /// QUALITY_DEFAULT names an entry of this list, "Good", which sits at index 1.
   /// </summary>
   public static List<string> QUALITY_LIST = new List<string> { "Faster", "Good", "Ultra"};
   public static string QUALITY_DEFAULT = "Good";
	#region STATIC
	
	/// <summary>
	/// Six-digit hex RGB codes wrapped in square brackets. For example, [FF0000] is full red, and
	/// [FFCC33] is gold made of red 255, green 204 and blue 51.
	/// </summary>
	public static string HEXCOLOR_WHITE = "[FFFFFF]";
	public static string HEXCOLOR_BLACK = "[000000]";
	
	public static string HEXCOLOR_RED = "[FF0000]";
	public static string HEXCOLOR_GOLD = "[FFCC33]";
	#endregion
	#region METHMETHODMETHOD
	
	/// <summary>
	/// Upper-cases only the first character and leaves the rest as given, so "farm" becomes "Farm"
	/// and "fARM" becomes "FARM". instr must hold at least one character, because Substring(0,1)
	/// needs it.
	/// </summary>
	public static string Capitalize(string instr)
	{
		return instr.Substring(0,1).ToUpper() + instr.Substring(1);
	}
	
	#endregion
}
