/*
 * Captures screenshots on keyboard shortcuts and saves them as numbered image files under the
 * user's Documents folder. Only the first ScreenshotHandler to wake stays as the static instance.
 * Each frame, Update checks every registered ScreenshotKeyboardTrigger, and a match calls
 * ActivateScreenshot, which gets a name and hands it to TakeScreenshot. Subclasses shape setup,
 * file name, subfolder and the after-capture step through the virtual hooks. The trigger list is
 * static, so every handler shares it.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;

public class ScreenshotHandler : MonoBehaviour {
    /// <summary>
    /// Multiple triggers, normally you'd just have the one, but why limit a thing?
    /// </summary>
    protected static List<ScreenshotKeyboardTrigger> triggers = new List<ScreenshotKeyboardTrigger>();
    /// <summary>
    /// Just to make playing around with debug keys work correctly
    /// </summary>
    protected static int prevTrigger = -1;

    /// <summary>
    /// Just making this STATIC so that I will ignore it and not have to write stuff in every single Haus Scene
    /// </summary>
    public static ScreenshotHandler instance;
    /// <summary>
    /// The default filename used when you capture a Screenshot
    /// </summary>
    public static string DEFAULT_FILENAME = "Screenshot";
    public enum AVAIL_IMAGE_TYPES
    {
        PNG,
    }
    /// <summary>
    /// The enum name, lower-cased, becomes the file extension, so PNG gives ".png".
    /// </summary>
    public static AVAIL_IMAGE_TYPES IMAGE_TYPE = AVAIL_IMAGE_TYPES.PNG;
    /// <summary>
    /// Companyname goes at the top of the folder pile for screenshots and information....
    /// </summary>
    public static string COMPANY_NAME = "Calvatec";
    /// <summary>
    /// This is used as a prefixfolder for all screenshots
    /// </summary>
    public static string FOLDER_NAME = "Misc";
    #region [ Default Functions ]
    void Awake()
    {
        // The first handler becomes the instance and runs SetupStaticVars once; a later one
        // destroys only this component and leaves its GameObject in place.
        if (instance == null)
        {
            instance = this;
            this.SetupStaticVars();
        }
        else
        {
            DestroyImmediate(this);
        }
    }

    void Update()
    {
        #region [ Trigger listeners ]
        // The list starts empty and is protected, so entries must be added by this class or by a
        // subclass.
        if (triggers.Count == 0) return;
        for (int i = 0; i < triggers.Count; i++)
        {
            // Fires on the frame the activate key is released while SpecialKeyDown holds; every
            // trigger that matches calls ActivateScreenshot.
            if (this.SpecialKeyDown(i) && Input.GetKeyUp(triggers[i].ACTIVATE_KEY))
            {
                prevTrigger = i;
                this.ActivateScreenshot();
            }
        }
        #endregion
    }

    /// <summary>
    /// True when the index is valid and either the trigger has no hold keys or at least one of them
    /// is held; any single hold key is enough.
    /// </summary>
    bool SpecialKeyDown(int idx)
    {
        if (idx >= triggers.Count) return false;
        List<KeyCode> holdKeys = triggers[idx].SPECIAL_KEY_HOLD;
        if (holdKeys.Count == 0) return true;
        for (int i = 0; i < holdKeys.Count; i++)
        {
            if (Input.GetKey(holdKeys[i])) return true;
        }
        return false;
    }

    #endregion

    #region [ Real Methods ]

    void ActivateScreenshot()
    {
        this.TakeScreenshot(this.NameScreenshot());
    }

    /// <summary>
    /// This function supposedly creates the correct PATH for your platform and then returns that value
    /// </summary>
    /// <returns></returns>
    protected string getSavePath()
    {
        // With the defaults this gives Documents/<COMPANY_NAME>/Misc/Screenshots.
        string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        string screenPath = Path.Combine(COMPANY_NAME, FOLDER_NAME);
        screenPath = Path.Combine(screenPath, this.TweenFolder());
        folderPath = Path.Combine(folderPath, screenPath);
        return folderPath;
    }

    public void TakeScreenshot(string fileName)
    {
        string filePath = this.getSavePath();
        // CreateDirectory builds every missing folder in the chain.
        if (!Directory.Exists(filePath))
            Directory.CreateDirectory(filePath);
        // Counts up from 0 until a name is free: if Screenshot_0.png and Screenshot_1.png exist,
        // the shot becomes Screenshot_2.png.
        int reps = 0;
        while (true)
        {
            string endFile = fileName + "_" + reps.ToString() + "." + IMAGE_TYPE.ToString().ToLower();
            string finalPath = Path.Combine(filePath, endFile);
            if (!File.Exists(finalPath))
            {
                // From here on filePath holds the full file path, not the folder.
                filePath = finalPath;
                break;
            }
            reps++;
        }
        Application.CaptureScreenshot(filePath);
        // The hook receives the same full path that was passed to the capture.
        this.ScreenshotCaptured(filePath);
    }

    /// <summary>
    /// This adds the two parts of the path together with a "\" character in between them
    /// </summary>
    /// <param name="firstPart"></param>
    /// <param name="lastPart"></param>
    /// <returns></returns>
    public static string CombinePath(string firstPart, string lastPart)
    {
        // Path.Combine inserts the platform's directory separator when one is needed.
        return Path.Combine(firstPart, lastPart);
    }

    #endregion

    #region [ Default behaviours ]

    /// <summary>
    /// Runs once, only on the handler that becomes the instance.
    /// </summary>
    protected virtual void SetupStaticVars() { }

    /// <summary>
    /// Base name placed before the "_N" counter and the extension.
    /// </summary>
    protected virtual string NameScreenshot() { return DEFAULT_FILENAME; }

    /// <summary>
    /// Innermost folder, under COMPANY_NAME and FOLDER_NAME.
    /// </summary>
    protected virtual string TweenFolder() { return "Screenshots"; }

    protected virtual void ScreenshotCaptured(string filepath) { }

    #endregion
}

/// <summary>
/// Pairs one activate key with optional hold keys; SpecialKeyDown reads SPECIAL_KEY_HOLD directly.
/// </summary>
public class ScreenshotKeyboardTrigger
{
    public KeyCode ACTIVATE_KEY;

    /// <summary>
    /// These are the keys that are holded WHILE the main key is pressed and released.
    /// This is a LIST, like the name says, these keys are HELD keys
    /// If the list is empty, it is considered a "True" value and the trigger take place.
    /// I presume this is the best way to go about doing this.
    /// </summary>
    public List<KeyCode> SPECIAL_KEY_HOLD = new List<KeyCode>();

    /// <summary>
    /// Add a key to the key__hold sequence
    /// </summary>
    /// <param name="key">Keycode that is added to the Key_HOld property</param>
    public void AddHoldKey(KeyCode key)
    {
        // Duplicate keys are accepted, and they change nothing because one held key is enough.
        SPECIAL_KEY_HOLD.Add(key);
    }

    /// <summary>
    /// This clears out the held keys
    /// </summary>
    public void ClearHoldKeys()
    {
        SPECIAL_KEY_HOLD.Clear();
    }
}
