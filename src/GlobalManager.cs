/*
 * Keeps one manager alive across scene loads that holds system settings and the current city's
 * player data. On the first Awake it loads both and applies the cursor, volume, quality and
 * resolution; any later copy destroys itself. While it runs, it ticks the player data about once a
 * second and covers every camera while the application is unfocused. It saves both sets of data on
 * quit.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class GlobalManager : TOEMonoBehavior {
    /// <summary>
    /// This flag is static, so it outlives scene loads: the first GlobalManager to wake keeps
    /// itself, and every later copy is destroyed in Awake.
    /// </summary>
    private static bool instanced = false;
	static readonly string BUILD_DATE = "15.02.13";
	public static string[] GAME_VERSION = {"1","05",BUILD_DATE};
	/// <summary>
	/// Update calls playerData.timeTick once each time this many seconds of frame time have built
	/// up.
	/// </summary>
	public static float TICK_MAX = 1.0f; //seconds
	
	public GameObject CameraBlockerQuad, SceneChangePrefab;

	/// <summary>
	/// These are quads parented under each camera while the application is unfocused;
	/// setCamsBlocked destroys them and builds them again on every focus change.
	/// </summary>
	private List<GameObject> blockers;
	private float tickCounter;
    public PlayerInfo playerData;
    public GlobalData globalData;

    public Texture2D generalCursor;
    public GameDataManager gameDataManager;
    public bool mainSceneStarted;
    /// <summary>
    /// This holds the scene that was active when LoadLevel was last called, and is empty until
    /// then.
    /// </summary>
    private string _prevScene;
    public string previousScene
    {
        get
        {
            return _prevScene;
        }
    }
    /// <summary>
    /// The level the next battle fights (1 to 55 of LevelData) and whether it is an Infinity Tower
    /// run: set by the conquest map's towers, read by BattleFieldLogic when the battle starts. Not saved.
    /// </summary>
    public int selectedLevel { get; set; }
    public bool selectedInfinityTower { get; set; }

    void Awake() {
        tickCounter = 0.0f;
		DontDestroyOnLoad(this.gameObject);
        
        if (!instanced) {            
			instanced = true;
            mainSceneStarted = false;
            _prevScene = string.Empty;
            selectedLevel = 1;
            gameDataManager = GameDataManager.Instance();
            
            // If no system data could be loaded, a default GlobalData is written out at once so
            // the next start finds a file.
            globalData = gameDataManager.loadSystemData();
			if (globalData == null)
            {
                globalData = new GlobalData();

                UnityEngine.Debug.Log("Global data null.  Saving default. new data");
				save();
			}

            playerData = null;
            // A recorded last city is tried first. Otherwise the save folder is scanned, and the
            // first file that loads with a city name wins. A failed load also removes that file's
            // entry and clears lastPlayedCity.
            if (globalData.lastPlayedCity != null)
            {
                loadPlayerData(globalData.lastPlayedCity);
            }
            else
            {
                string[] cityFiles = CheckSaveLocationForCityNames();

                if (cityFiles != null && cityFiles.Length > 0)
                {
                    for (int i = 0; i < cityFiles.Length; i++)
                    {
                        loadPlayerData(cityFiles[i]);
                        if (playerData != null && playerData.cityName != null)
                        {
                            globalData.lastPlayedCity = cityFiles[i];
                            break;
                        }
                    }
                }
            }

            // When nothing loads, the game falls back to a fresh reset PlayerInfo. lastPlayedCity
            // is cleared so it does not point at a file that could not be read.
            if (playerData == null)
            {
                globalData.lastPlayedCity = null;
                playerData = new PlayerInfo();
				playerData.reset(false);
            }
			// deletePlayerData and setPlayerData set this reference again whenever they replace
			// playerData.
			playerData.gameDataManager = gameDataManager;

			if( TOEMonoBehavior.GLOBAL_MANAGER == null )
            {
                TOEMonoBehavior.GLOBAL_MANAGER = this;

            } else {
                UnityEngine.Debug.Log("GLOBAL MAANAGER Already set?!");
            }
            
            if (generalCursor)
            {
                Cursor.SetCursor(generalCursor, Vector2.zero, CursorMode.Auto);
            }

            // A screenshot handler is added only if no other handler has registered an instance.
            if (ScreenshotHandler.instance == null)
            {
                this.gameObject.AddComponent<ToE2ScreenshotHandler>().globalManager = this;
            }

            AudioSceneController.getController("sound").UpdateVolume();

            //check vs. games that don't start with main menu 
            if (Application.loadedLevelName != Strings.SCENE_MAIN)
            {
                mainSceneStarted = true;
            }

            // The saved quality name is matched against Unity's quality level names; if nothing
            // matches, the current level stays.
            string[] qualityNames = QualitySettings.names;
            for (int i = 0; i < qualityNames.Length; i++)
            {
                if (qualityNames[i] == globalData.quality)
                {
                    QualitySettings.SetQualityLevel(i);
                    break;
                }
            }

            globalData.UpdateResolutionDisplay(false);
            
            this.gameObject.AddComponent<AltEnter_Watcher>();
		}
		else {
			// DestroyImmediate removes the duplicate before any of its other callbacks run.
			DestroyImmediate(this.gameObject);
		}
	}

	/// <summary>
	/// Without a GameDataManager this does nothing.
	/// </summary>
	public void save()
    {
        if (gameDataManager != null)
        {
            gameDataManager.saveSystemData(globalData);
        }
	}

    /// <summary>
    /// Any current player data is cleaned up first. On success the data is updated, and the file is
    /// recorded as last played, saving only when it changed. On failure playerData stays null and
    /// the file is dropped from playerDataFiles.
    /// </summary>
    public void loadPlayerData(string fname)
    {
        if (playerData != null)
        {
            playerData.cleanUp();
            playerData = null;
        }

        playerData = gameDataManager.loadPlayerData(fname);
        if (playerData != null)
        {
            playerData.updateAfterLoad();
            UnityEngine.Debug.Log("Player data loaded and updated...");

            if (fname != globalData.lastPlayedCity)
            {
                globalData.lastPlayedCity = fname;
                save();
            }
        }
        else {
            UnityEngine.Debug.Log("PLAYER DATA BROKEN!");
            globalData.lastPlayedCity = null;
            if( globalData.playerDataFiles.ContainsKey(fname) )
            {
                globalData.playerDataFiles.Remove(fname);
            }
            save();
        }
    }
	
	/// <summary>
	/// removePlayerDataFile returns another city's filename or null. The game loads that city, or
	/// starts from a fresh reset PlayerInfo when there is none.
	/// </summary>
	public void deletePlayerData()
    {
		string newCityFilename = globalData.removePlayerDataFile(playerData.dataFilename);
        gameDataManager.deletePlayerData(playerData);
        
        if(newCityFilename != null)
        {
			loadPlayerData(newCityFilename);
		}
        else
        {
			globalData.lastPlayedCity = null;
			playerData = new PlayerInfo();
			playerData.reset(false);
		}
        
		if(playerData != null){
			playerData.gameDataManager = gameDataManager;
		}
	}

    /// <summary>
    /// If the given data matches the current file, this defers to the parameterless overload and
    /// returns null. Otherwise it unregisters that file and returns whatever filename
    /// removePlayerDataFile gives.
    /// </summary>
    public string deletePlayerData(PlayerInfo playerInf)
    {
        string newCityFilename = null;

        if (playerInf != null && playerData != null && playerInf.dataFilename == playerData.dataFilename)
        {
            deletePlayerData();//delete current player
        }
        else
        {
            if (playerInf != null)
            {
                newCityFilename = globalData.removePlayerDataFile(playerInf.dataFilename);
            }

            gameDataManager.deletePlayerData(playerInf);
        }

        return newCityFilename;
    }

    /// <summary>
    /// Data without a city name is skipped. On the first save, a filename is derived from the city
    /// name and recorded as last played, and system data is saved before the player file is
    /// written.
    /// </summary>
    public void savePlayerData()
    {
        if (playerData == null)
        {
            return;
        }

        string cityName = playerData.cityName;
        if (cityName == null)
        {
            return;//can't save it without a name
        }

        if (playerData.dataFilename == null)
        {
            string filename = globalData.getNewPlayerDataFilename(cityName);
            playerData.dataFilename = filename;
            UnityEngine.Debug.Log("Saved GLOBAL MANAGER from Player Data Save. " + filename);
            globalData.lastPlayedCity = filename;
            save();
        }

        if (gameDataManager != null && playerData != null)
        {
            gameDataManager.savePlayerData(playerData);
        }
        else
        {
            UnityEngine.Debug.Log("GameDataManager or playerData NULL!");
        }
    }

    /// <summary>
    /// The old data is cleaned up before being replaced, and the new filename becomes the last
    /// played city in the saved system data.
    /// </summary>
    public void setPlayerData(PlayerInfo pd)
    {
        if (playerData != null)
        {
            playerData.cleanUp();
            playerData = null;
        }

        playerData = pd;
        playerData.gameDataManager = gameDataManager;

        globalData.lastPlayedCity = pd.dataFilename;
        save();
    }

    void OnLevelWasLoaded(int level)
    {
		AudioSceneController.getController("sound").UpdateVolume();

		this.closeModal();
        if( Application.loadedLevelName == Strings.SCENE_CITY )
        {
            // The flag is set before syncing, then overwritten with the sync result. A false
            // result makes the next city scene load try again.
            if (!this.steamChecked)
            {//Check Steam for Completed Achievements...
                this.steamChecked = true;//force this to only fire once...

				if(this.playerData.policies.lockedCulture != null)
				{
					this.playerData.achievements.cultureSet(this.playerData.policies.lockedCulture.ToLower() );
				} 
				this.playerData.achievements.CompareAchievementsToStats();
                this.steamChecked = this.playerData.achievements.SyncSteamAchievements();
            }
        }
    }

    /// <summary>
    /// If a scene-change prefab is assigned, its FadeBetweenScenes does the load; otherwise the
    /// load happens at once.
    /// </summary>
    public void LoadLevel(string level)
    {
        _prevScene = Application.loadedLevelName;
        if (SceneChangePrefab != null)
        {
            GameObject go = Instantiate(SceneChangePrefab) as GameObject;
            go.GetComponent<FadeBetweenScenes>().FadeTo(level);
        }
        else {
            Application.LoadLevel(level);
        }
    }

    void Start( )
    {
		// The main menu starts its overture and runs data recovery; every other scene starts its
		// scene music instead.
		if(Application.loadedLevelName == Strings.SCENE_MAIN )
        {
			MainSceneOverture.StartOverture();

            DataRecovery.PerformDataRecovery();
		} else {
            SceneMusicManager.StartPlaying();
		}
	}
	void Update( )
    {
		// With 0.3 second frames, the counter reaches 1.2 on the fourth frame, timeTick fires, and
		// the counter resets to 0, so the extra 0.2 is dropped.
		tickCounter += Time.deltaTime;
		if(tickCounter >= TICK_MAX)
        {
			if(playerData != null)
            {
				playerData.timeTick( );
			}
			tickCounter = 0.0f;
		}
	}
	private bool steamChecked = false;

	void OnApplicationQuit(){
        savePlayerData();
        save();
    }
	
	/// <summary>
	/// Losing focus covers the cameras, and regaining it removes the covers. APPFOCUSED lets
	/// OnMouseEnter clear input while unfocused.
	/// </summary>
	void OnApplicationFocus(bool tf) {
		setCamsBlocked(!tf);
		APPFOCUSED = tf;
	}
	void OnMouseEnter(){
		if(!APPFOCUSED){
			Input.ResetInputAxes();
		}
	}

    /// <summary>
    /// Existing blockers are always destroyed first, so calling this with false simply uncovers the
    /// cameras.
    /// </summary>
    private void setCamsBlocked(bool tf)
    {
		if(blockers != null)
        {
			for(int i=0; i < blockers.Count; i++)
            {
				Destroy(blockers[i]);
			}
		}
		blockers = new List<GameObject>();

		if(tf)
        {
			foreach(Camera c in Camera.allCameras)
            {
				GameObject go = NGUITools.AddChild(c.gameObject,CameraBlockerQuad);
				blockers.Add(go);
				Transform ct = c.transform;
				float dist = c.nearClipPlane;

				// A UI camera gets a large quad 500 units back in local z. Other cameras get a
				// quad turned toward the camera and placed 0.01 inside the near clip plane, then
				// moved by scene-specific offsets.
				if(c.GetComponent<UICamera>() != null)
                {
					go.transform.localPosition = new Vector3(0,0,-500);
					go.transform.localScale = new Vector3(4000,4000,200);
				}else{
					Transform ot = go.transform;
					ot.localScale = new Vector3(250,250,250);
					ot.LookAt(ct);
					ot.position = ct.position - ot.up * (dist-0.01f);
                    if (Application.loadedLevelName == Strings.SCENE_BESTIARY)
                    {
                        ot.localPosition = new Vector3(0, 0, 0.1f);
                    }
                    else if (Application.loadedLevelName == Strings.SCENE_CITY)
                    {
                        ot.localPosition = new Vector3(0, 9.3f, 6);
                    }
                    else {

                        // In scenes without their own offset, the quad's world z is forced to 0.5
                        // and its x and y are kept.
                        ot.position = new Vector3(ot.position.x, ot.position.y, 0.5f);
                    }
				}
			}
		}
	}

    /// <summary>
    /// Files containing the player extension are kept with the extension stripped, and only names
    /// starting with pf_ remain. This returns null if the listing fails and an empty array if
    /// nothing matches.
    /// </summary>
    private string[] CheckSaveLocationForCityNames()
    {
        string[] cityFiles = CricketsUtilities.FileUtils.GetFileNames(Application.persistentDataPath, true);
        if (cityFiles == null)
        {
            UnityEngine.Debug.Log("cityFiles = null"); 
            return null;
        }

        List<string> cityFilesTxt = new List<string>();
        for (int i = 0; i < cityFiles.Length; i++ )
        {
            string fname = cityFiles[i];
            if (fname.Contains(GameDataManager.PLAYER_FILE_EXT))
            {
                fname = fname.Replace(GameDataManager.PLAYER_FILE_EXT, string.Empty);

                if (CricketsUtilities.RegexUtils.isMatch(fname, "^pf_"))
                {
                    cityFilesTxt.Add(fname);
                }
            }
        }

        return cityFilesTxt.ToArray();
    }
}

/// <summary>
/// A scene containing this instancer gets the manager prefab if no object named _GlobalManager
/// exists. The rename lets later Find calls see it.
/// </summary>
public class GlobalManagerInstancer : MonoBehaviour {
	void Awake () {
		if(!GameObject.Find("_GlobalManager")){
			GameObject go = Instantiate(Resources.Load("prefabs/_GlobalManager")) as GameObject;
			go.name = "_GlobalManager";
		}
    }
}
