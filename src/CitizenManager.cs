using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CricketsUtilities;

/// <summary>
/// Starts the city's people: fills the regions of the city's culture with citizens, hands
/// walkers that finished a walk a new region, keeps the mouse position for the citizens' hover
/// checks and now and then gives an on-screen citizen a thought.
/// </summary>
public class CitizenManager : TOEMonoBehavior
{
	public static CitizenManager instance;
	/// <summary>
	/// Set once the city's type and culture are known and its regions are filled.
	/// </summary>
	public static bool citySet;
	public static Vector3 currentMousePosition;

	private static string CITIZEN_PREFAB = "Prefabs/CitizensTroops/Citizen";
	private static string BUBBLE_PREFAB = "Prefabs/CitizensTroops/ThoughtBubble";
	private static string NAMEPLATE_PREFAB = "Prefabs/CitizensTroops/NamePlate";
	private static Vector2 THOUGHT_DELAY = new Vector2(5.0f, 15.0f);

	public RegionContainer regionContainer;
	protected int _cultureValue;
	public CITIZEN_CITY_TYPE_REQ currentCityType;

	private CitizenRegion[] regions;
	private List<Citizen> citizens = new List<Citizen>();
	/// <summary>The citizenNames sheet's rows: a name and its gender.</summary>
	private List<string[]> genderNames = new List<string[]>();
	/// <summary>The thoughts of the data, one for each CITIZEN_THOUGHT that has a row.</summary>
	private List<CitizenThoughtInfo> thoughts = new List<CitizenThoughtInfo>();
	private float thoughtCountdown;

	public int cultureValue
	{
		get { return _cultureValue; }
	}

	void Awake()
	{
		instance = this;
		citySet = false;
	}

	void Start()
	{
		PlayerInfo player = getPlayerData();
		string culture = player.policies.lockedCulture;
		currentCityType = (culture == null) ? CITIZEN_CITY_TYPE_REQ.NONE : getEnum(culture.ToUpper());
		_cultureValue = player.policies.getCultureValue(culture);
		ArrayList rows = GameDataManager.loadSheet("citizenNames");
		for (int i = 1; i < rows.Count; i++)
		{
			ArrayList row = (ArrayList)rows[i];
			genderNames.Add(new string[] { (string)row[0], (string)row[1] });
		}
		foreach (CITIZEN_THOUGHT kind in Enum.GetValues(typeof(CITIZEN_THOUGHT)))
		{
			CitizenThoughtInfo info = getGameData().citizenDataManager.GetCitizenThoughtInfo(kind.ToString());
			if (info != null)
			{
				thoughts.Add(info);
			}
		}

		regions = regionContainer.getRegions(currentCityType, true);
		for (int i = 0; i < regions.Length; i++)
		{
			int population = UnityEngine.Random.Range(regions[i].Min_Pop, regions[i].Max_Pop + 1);
			for (int j = 0; j < population; j++)
			{
				regions[i].AddCitizen(BuildCitizen());
			}
		}
		citySet = true;
		thoughtCountdown = Unity3DUtils.RandomRange(THOUGHT_DELAY);
	}

	void Update()
	{
		currentMousePosition = Input.mousePosition;
		// While the game is paused (the system menu or a tutorial is up), no one thinks, as no one walks.
		if (!citySet || isGamePaused)
		{
			return;
		}
		thoughtCountdown = Mathf.Max(thoughtCountdown - Time.deltaTime, 0);
		if (thoughtCountdown == 0)
		{
			thoughtCountdown = Unity3DUtils.RandomRange(THOUGHT_DELAY);
			GiveThought();
		}
	}

	/// <summary>
	/// A citizen of random gender and species with a name and one look of each body part from the
	/// citizen data.
	/// </summary>
	private Citizen BuildCitizen()
	{
		string gender = Strings.CITIZEN_INFO_GENDER[UnityEngine.Random.Range(0, Strings.CITIZEN_INFO_GENDER.Length)];
		string species = Strings.CITIZEN_INFO_SPECIES[UnityEngine.Random.Range(0, Strings.CITIZEN_INFO_SPECIES.Length)];

		GameObject go = Instantiate(Resources.Load(CITIZEN_PREFAB)) as GameObject;
		Citizen ctzn = go.GetComponent<Citizen>();
		List<string> names = genderNames.FindAll(n => n[1] == gender).ConvertAll(n => n[0]);
		ctzn.SetPersonalInfo(names[UnityEngine.Random.Range(0, names.Count)], gender, species);
		BuildCitizenManager builder = getGameData().citizenDataManager.getCitizenBuilder();
		for (int i = 0; i < Strings.CITIZEN_INFO_BODY_PART.Length; i++)
		{
			CitizenBodyPartInfo[] looks = builder.getReducedList(Strings.CITIZEN_INFO_BODY_PART[i], gender, species);
			if (looks.Length > 0)
			{
				GameObject part = Resources.Load(looks[UnityEngine.Random.Range(0, looks.Length)].prefab) as GameObject;
				if (part != null)
				{
					NGUITools.AddChild(go, part);
				}
			}
		}
		citizens.Add(ctzn);
		return ctzn;
	}

	/// <summary>
	/// A random on-screen citizen without a bubble thinks a random thought and voices it.
	/// </summary>
	private void GiveThought()
	{
		List<Citizen> free = citizens.FindAll(c => c != null && c.isOnScreen && !c.bubble);
		if (free.Count == 0 || thoughts.Count == 0)
		{
			return;
		}
		Citizen ctzn = free[UnityEngine.Random.Range(0, free.Count)];
		CitizenThoughtInfo thought = thoughts[UnityEngine.Random.Range(0, thoughts.Count)];
		GameObject bubbleObj = Instantiate(Resources.Load(BUBBLE_PREFAB)) as GameObject;
		bubbleObj.GetComponent<ThoughtBubble>().thought = thought;
		if (ctzn.AWildThoughtAppears(bubbleObj))
		{
			ctzn.VoiceSoundFX(thought);
		}
		else if (bubbleObj != null)
		{
			Destroy(bubbleObj);
		}
	}

	/// <summary>
	/// Parses an upper-case name such as "REPUBLIC"; an unknown name throws.
	/// </summary>
	public static CITIZEN_CITY_TYPE_REQ getEnum(string val)
	{
		return (CITIZEN_CITY_TYPE_REQ)Enum.Parse(typeof(CITIZEN_CITY_TYPE_REQ), val);
	}

	/// <summary>
	/// The one name plate that citizens share, placed at pos and showing name.
	/// </summary>
	public static GameObject buildNamePlate(Vector3 pos, string name)
	{
		GameObject plate = Instantiate(Resources.Load(NAMEPLATE_PREFAB)) as GameObject;
		plate.transform.position = pos;
		plate.GetComponentInChildren<UILabel>().text = name;
		return plate;
	}

	/// <summary>
	/// A citizen that walked out of its region joins a random region of the city with room; with no
	/// room anywhere it leaves the city. A portal's walkers only go on through the portals, so none
	/// is sent into a portal.
	/// </summary>
	public void FindNewRegion(Citizen ctzn)
	{
		List<CitizenRegion> open = new List<CitizenRegion>(regions).FindAll(r => !r.RegionFull && r.teleporter == null);
		if (open.Count == 0)
		{
			citizens.Remove(ctzn);
			Destroy(ctzn.gameObject);
			return;
		}
		open[UnityEngine.Random.Range(0, open.Count)].AddCitizen(ctzn);
	}
}
