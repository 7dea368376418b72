/*
 * Configures the base screenshot handler with folder and file names and two Alt-held key triggers.
 * The P trigger takes a plain screenshot, and the D trigger also writes a system-spec log beside
 * the image. Files and subfolders are named after the player's city name after it has been
 * sanitised.
 */
using UnityEngine;

public class ToE2ScreenshotHandler : ScreenshotHandler
{
    public GlobalManager globalManager;

    private int debugTriggerIndex = 1;

    protected override void SetupStaticVars()
    {
        FOLDER_NAME = "Reignmaker";
        DEFAULT_FILENAME = "Reignmaker_Screenshot";

        ScreenshotKeyboardTrigger trigger1 = new ScreenshotKeyboardTrigger();
        trigger1.AddHoldKey(KeyCode.LeftAlt);
        trigger1.AddHoldKey(KeyCode.RightAlt);
        trigger1.ACTIVATE_KEY = KeyCode.P;
        triggers.Add(trigger1);

        ScreenshotKeyboardTrigger trigger2 = new ScreenshotKeyboardTrigger();
        trigger2.AddHoldKey(KeyCode.LeftAlt);
        trigger2.AddHoldKey(KeyCode.RightAlt);
        trigger2.ACTIVATE_KEY = KeyCode.D;
        triggers.Add(trigger2);

        // Attaches the component whose static BuildDataLog is called for D captures.
        gameObject.AddComponent<SystemSpecDebugLog>();        
    }

    protected override string NameScreenshot()
    {
        string cityName = getCityName();

        // A city of "New Rome" gives "New_Rome-Reignmaker_Screenshot". An empty name falls back to
        // the base naming.
        if (cityName != string.Empty)
        {
            return cityName + "-" + DEFAULT_FILENAME;
        }

        return base.NameScreenshot();
    }

    protected override string TweenFolder()
    {
        string cityName = getCityName();
        return CombinePath("Screenshots", cityName);
    }

    protected override void ScreenshotCaptured(string filepath)
    {
        Debug.Log("Screenshot Captured and Saved to\n" + filepath);
        // A prevTrigger of -1 means no trigger was recorded. The log is only written for the D
        // trigger, and its name comes from the image path, so "a.png" becomes "a_Log.txt".
        if (prevTrigger != -1 && triggers[prevTrigger].ACTIVATE_KEY == KeyCode.D)
        {
            string logFilename = filepath.Replace(".png", "_Log.txt");
            SystemSpecDebugLog.BuildDataLog(logFilename);
        }
    }

    private string getCityName()
    {
        if (globalManager != null)
        {
            PlayerInfo pI = globalManager.getPlayerData();
            // A null city name is treated as empty.
            string currCityName = pI.cityName ?? string.Empty;

            //Need to remove ' ' => '_' and '/' => '' and '\' => ''
            currCityName = currCityName.Replace(" ", "_");
            // Path separators and the characters <, > and |, which Windows rejects in file names,
            // are removed so the name stays a single valid path segment.
            currCityName = currCityName.Replace("/", string.Empty).Replace("\\", string.Empty);
            currCityName = currCityName.Replace("<", string.Empty).Replace(">", string.Empty);
            currCityName = currCityName.Replace("|", string.Empty);

            return currCityName;
        }

        return string.Empty;
    }
}
