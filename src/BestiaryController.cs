using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives the animated book. Pages sit in left and right stacks and are turned by clicks near the
/// edges, and each page's card images are painted into its own texture.
/// </summary>
public class BestiaryController : TOEMonoBehavior
{
  public BestiaryController.BOOK_STATES visibleBookState;
  public GameObject TurnablePage;
  public GameObject TheBook;
  public GameObject MobCardAtlas;
  public Texture2D CardTexture;
  public Texture2D MobNames;
  public Texture2D BlankPage;
  public Material CardMaterial;
  private Color32[] mobCardPixels;
  private BestiarySceneController sceneController;
  private BestiaryController.BOOK_STATES currentState;
  private float pagesTime;
  private bool pagesAdded;
  private bool isMouseOver;
  private byte[] sourceBG;
  private int maxPages = 25;
  private List<TurnPageController> LeftPageStack;
  private List<TurnPageController> RightPageStack;
  private TurnPageController activePage;
  private bool pageTurnAnimating;
  private bool scalingDown;
  private BestiaryBookData bookData;
  private BookClickHandler[] cardClickables;
  public GameObject ColliderItems;
  private int cardCounter;
  /// <summary>
  /// Sketch sprites shown in place of mobs the player does not own, rotated by cardCounter.
  /// </summary>
  private string[] BlankCardNames = new string[14]
  {
    "Unknown_Sketch1",
    "Unknown_Sketch2",
    "Unknown_Sketch3",
    "Unknown_Sketch4",
    "Unknown_Sketch5",
    "Unknown_Sketch6",
    "Unknown_Sketch7",
    "Unknown_Sketch8",
    "Unknown_Sketch9",
    "Unknown_Sketch10",
    "Unknown_Sketch11",
    "Unknown_Sketch12",
    "Unknown_Sketch13",
    "Unknown_Sketch14"
  };

  private void Start()
  {
    System.Type type = (System.Type) typeof (BestiarySceneController);
    this.sceneController = UnityEngine.Object.FindObjectOfType(type) as BestiarySceneController;
    this.pagesTime = 0.0f;
    this.pagesAdded = false;
    this.maxPages = 25;
    // Starts true so Update waits for the opening animation before any curl or turn.
    this.pageTurnAnimating = true;
    this.currentState = BestiaryController.BOOK_STATES.NONE;
    this.isMouseOver = false;
    this.LeftPageStack = new List<TurnPageController>();
    this.RightPageStack = new List<TurnPageController>();
    if ((bool) ((UnityEngine.Object) this.TheBook))
      this.TheBook.animation.Play();
    // Encoded once; each new page decodes it into its own texture, so painting one page leaves the
    // others untouched.
    this.sourceBG = this.BlankPage.EncodeToPNG();
    UIAtlas component = this.MobCardAtlas.GetComponent<UIAtlas>();
    UnityEngine.Texture2D texture = (UnityEngine.Texture2D) component.texture;
    // Atlas pixels are read once and reused for every page's card copy.
    this.mobCardPixels = texture.GetPixels32();
    this.bookData = new BestiaryBookData();
    this.bookData.setData(this.getGameData().mobData, this.getPlayerData());
  }

  private void Update()
  {
    this.visibleBookState = this.currentState;
    if (this.TheBook.animation.isPlaying)
    {
      this.pagesTime += Time.deltaTime;
      // The first page is added once, a third of the way through the book's opening animation.
      if ((double) this.pagesTime > (double) this.TheBook.animation.clip.length / 3.0 && !this.pagesAdded)
      {
        this.pagesAdded = true;
        this.addPage();
      }
    }
    // A click only sets scalingDown. The next Update restacks first, so positions reflect the new
    // stacks before the page turns. The inner test always passes because the flag was just
    // cleared.
    if (this.scalingDown)
    {
      this.scalingDown = false;
      if (!this.scalingDown)
      {
        this.restackPages();
        this.activePage.Turn();
        this.pageTurnAnimating = true;
      }
    }
    else
    {
      // Once the turn and the book animation have both finished, only the top page of each stack
      // is left active.
      if (this.pageTurnAnimating && ((UnityEngine.Object) this.activePage == (UnityEngine.Object) null || !this.activePage.isTurning()) && !this.TheBook.animation.isPlaying)
      {
        this.pageTurnAnimating = false;
        this.disableNonVisible();
      }
      // Curling and state changes wait until nothing is animating.
      if (this.pageTurnAnimating || this.TheBook.animation.isPlaying)
        return;
      // While hovering, the top page on the edge under the mouse curls.
      if (this.currentState == BestiaryController.BOOK_STATES.CURL_PAGE)
      {
        TurnPageController turnPageController = (TurnPageController) null;
        if (this.isRightEdgeMouse())
        {
          if (this.RightPageStack.Count > 0)
            turnPageController = this.RightPageStack[this.RightPageStack.Count - 1];
        }
        else if (this.isLeftEdgeMouse() && this.LeftPageStack.Count > 0)
          turnPageController = this.LeftPageStack[this.LeftPageStack.Count - 1];
        if (!(bool) ((UnityEngine.Object) turnPageController))
          return;
        turnPageController.Curl();
      }
      else
      {
        // After a turn ends, the book returns to curling if the mouse is still over it, and
        // otherwise to idle.
        if (this.currentState != BestiaryController.BOOK_STATES.LEFT_TO_RIGHT && this.currentState != BestiaryController.BOOK_STATES.RIGHT_TO_LEFT || !((UnityEngine.Object) this.activePage != (UnityEngine.Object) null) || this.activePage.animation.isPlaying)
          return;
        this.disableNonVisible();
        this.activePage = (TurnPageController) null;
        if (this.isMouseOver)
          this.currentState = BestiaryController.BOOK_STATES.CURL_PAGE;
        else
          this.currentState = BestiaryController.BOOK_STATES.NONE;
      }
    }
  }

  /// <summary>
  /// New pages always go on top of the right stack. The page is added before setPageCards, so its
  /// count includes itself and the first page shows book page 1.
  /// </summary>
  private TurnPageController addPage()
  {
    GameObject gameObject = UnityEngine.Object.Instantiate((UnityEngine.Object) this.TurnablePage) as GameObject;
    gameObject.transform.parent = this.TheBook.transform;
    gameObject.transform.position = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
    gameObject.transform.localPosition = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
    gameObject.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
    gameObject.transform.localRotation = UnityEngine.Quaternion.identity;
    TurnPageController turnPageController = gameObject.GetComponent<TurnPageController>();
    turnPageController.isRightSide = true;
    this.RightPageStack.Add(turnPageController);
    this.setPageCards(gameObject.transform.Find("TurnPage"));
    this.restackPages();
    return turnPageController;
  }

  private void restackPages()
  {
    int num1 = 0;
    TurnPageController turnPageController1 = (TurnPageController) null;
    foreach (TurnPageController leftPageStack in this.LeftPageStack)
    {
      // Later entries sit higher. The third page is at y 0.0053, so the last in each list draws on
      // top.
      leftPageStack.transform.localPosition = new UnityEngine.Vector3(0.0f, 0.005f + (float) (num1 + 1) * 0.0001f, 0.0f);
      // Pages on the side being uncovered are shown during the turn; disableNonVisible hides them
      // again afterwards.
      if (this.currentState == BestiaryController.BOOK_STATES.LEFT_TO_RIGHT)
        leftPageStack.gameObject.SetActive(true);
      ++num1;
      turnPageController1 = leftPageStack;
      turnPageController1.name = "PageLeftSide";
    }
    int num2 = 0;
    TurnPageController turnPageController2 = (TurnPageController) null;
    foreach (TurnPageController rightPageStack in this.RightPageStack)
    {
      turnPageController2 = rightPageStack;
      turnPageController2.name = "PageRightSide";
      turnPageController2.transform.localPosition = new UnityEngine.Vector3(0.0f, 0.005f + (float) (num2 + 1) * 0.0001f, 0.0f);
      if (this.currentState == BestiaryController.BOOK_STATES.RIGHT_TO_LEFT)
        turnPageController2.gameObject.SetActive(true);
      ++num2;
    }
  }

  /// <summary>
  /// Copies up to 12 card sprites from the atlas into a fresh 1024x1024 texture and appends it as
  /// an extra material on the page renderer.
  /// </summary>
  private void setPageCards(UnityEngine.Transform renderObj)
  {
    int pageCount = this.getPageCount();
    List<MobInfo> mobsOnPage = this.bookData.getMobsOnPage(pageCount);
    int val1 = 572;
    int num1 = 40;
    // Slot origins in texture pixels, bottom-left based. Slots 0 to 5 use x 572 and 788, slots 6
    // to 11 use x 40 and 256, and rows fall at y 632, 336 and 40.
    UnityEngine.Vector2[] vector2Array = new UnityEngine.Vector2[12]
    {
      new UnityEngine.Vector2((float) val1, (float) (num1 * 3 + 512)),
      new UnityEngine.Vector2((float) (val1 + 256 - 40), (float) (num1 * 3 + 512)),
      new UnityEngine.Vector2((float) val1, (float) (num1 * 2 + 256)),
      new UnityEngine.Vector2((float) (val1 + 256 - 40), (float) (num1 * 2 + 256)),
      new UnityEngine.Vector2((float) val1, (float) num1),
      new UnityEngine.Vector2((float) (val1 + 256 - 40), (float) num1),
      new UnityEngine.Vector2(40f, (float) (num1 * 3 + 512)),
      new UnityEngine.Vector2(256f, (float) (num1 * 3 + 512)),
      new UnityEngine.Vector2(40f, (float) (num1 * 2 + 256)),
      new UnityEngine.Vector2(256f, (float) (num1 * 2 + 256)),
      new UnityEngine.Vector2(40f, (float) num1),
      new UnityEngine.Vector2(256f, (float) num1)
    };
    Material material = UnityEngine.Object.Instantiate((UnityEngine.Object) this.CardMaterial) as Material;
    material.name = "pageMat" + pageCount.ToString();
    Texture2D texture2D1 = new Texture2D(1024, 1024);
    texture2D1.LoadImage(this.sourceBG);
    material.SetTexture("_MainTex", (UnityEngine.Texture) texture2D1);
    UIAtlas component = this.MobCardAtlas.GetComponent<UIAtlas>();
    int width = component.texture.width;
    Color32[] color32Array = this.mobCardPixels;
    int index1 = 0;
    BeastManager bestiary = this.getPlayerData().bestiary;
    foreach (MobInfo mob in mobsOnPage)
    {
      string inName = mob.cardSpriteName;
      // Unowned mobs get a sketch chosen by the running cardCounter, so consecutive blank cards
      // differ.
      if (!bestiary.ownsBeast(mob.name))
        inName = this.BlankCardNames[(this.cardCounter + 1) % this.BlankCardNames.Length];
      UIAtlas.Sprite sprite = component.GetSprite(inName);
      if (sprite != null)
      {
        UnityEngine.Vector2 vector2 = vector2Array[index1];
        Rect outer = sprite.outer;
        float f1 = outer.x;
        float f2 = outer.y;
        int num2 = (int) outer.height;
        int num3 = (int) outer.width;
        // Converts the sprite's top-based y into a bottom-based row, using a 2048-high atlas and a
        // 256-high card. For example, outer.y 0 starts at row 1792.
        int num4 = 2048 - Mathf.FloorToInt(f2) - 256;
        for (int index2 = 0; index2 < num2; ++index2)
        {
          for (int index3 = 0; index3 < num3; ++index3)
          {
            // Index into the flat GetPixels32 array, row by row from the bottom, with width being
            // the atlas width.
            int index4 = (index2 + num4) * width + (index3 + Mathf.FloorToInt(f1));
            Color color = (Color) color32Array[index4];
            texture2D1.SetPixel(index3 + (int) vector2.x, index2 + (int) vector2.y, color);
          }
        }
      }
      ++index1;
      ++this.cardCounter;
    }
    // Uploads the SetPixel writes; until then the page shows only the blank background.
    texture2D1.Apply();
    Material[] materials1 = renderObj.renderer.materials;
    // renderer.materials hands back a copy, so a longer array holding the page material is built
    // and assigned back.
    Material[] materials2 = new Material[materials1.Length + 1];
    for (int index = 0; index < materials1.Length; ++index)
      materials2[index] = materials1[index];
    material.SetTexture("_MainTex", (UnityEngine.Texture) texture2D1);
    materials2[materials1.Length] = material;
    renderObj.renderer.materials = materials2;
  }

  /// <summary>
  /// Ignored while a turn is pending. A right-edge click moves the top right page to the left
  /// stack, and a left-edge click moves it back. Update then starts the actual turn.
  /// </summary>
  private void OnMouseDown()
  {
    if (this.scalingDown)
      return;
    TurnPageController turnPageController = (TurnPageController) null;
    if (this.isRightEdgeMouse())
    {
      if (this.RightPageStack.Count <= 0)
        return;
      TurnPageController item = this.RightPageStack[this.RightPageStack.Count - 1];
      this.currentState = BestiaryController.BOOK_STATES.RIGHT_TO_LEFT;
      this.RightPageStack.Remove(item);
      this.LeftPageStack.Add(item);
      // Adds a page when the right side empties, until the book holds totalPages pages.
      if (this.RightPageStack.Count == 0 && !this.hasMaxPages())
        this.addPage();
      turnPageController = item;
    }
    else if (this.isLeftEdgeMouse() && this.LeftPageStack.Count > 0)
    {
      TurnPageController item = this.LeftPageStack[this.LeftPageStack.Count - 1];
      this.currentState = BestiaryController.BOOK_STATES.LEFT_TO_RIGHT;
      this.LeftPageStack.Remove(item);
      this.RightPageStack.Add(item);
      turnPageController = item;
    }
    if (!(bool) ((UnityEngine.Object) turnPageController))
      return;
    this.activePage = turnPageController;
    this.scalingDown = true;
  }

  private void OnMouseEnter()
  {
    this.currentState = BestiaryController.BOOK_STATES.CURL_PAGE;
    this.isMouseOver = true;
  }

  private void OnMouseExit()
  {
    this.currentState = BestiaryController.BOOK_STATES.NONE;
    this.isMouseOver = false;
  }

  /// <summary>
  /// The collider name decides the action: names containing "Turn" turn pages, and "CardLeftN" or
  /// "CardRightN" pick a card. With 2 pages on the left, CardRight1 maps to page 3 slot 0, and
  /// CardLeft1 to page 2 slot 6.
  /// </summary>
  public void HandleMouseDown(BookClickHandler gobj)
  {
    string str = gobj.gameObject.name;
    if (str.IndexOf("Turn") > -1)
    {
      this.OnMouseDown();
    }
    else
    {
      int num1 = 1;
      int num2 = -1;
      if (str.IndexOf("CardLeft") > -1)
      {
        num1 = -1;
        string oldValue = str.Replace("CardLeft", string.Empty);
        // The collider name must end in an integer, or int.Parse throws.
        int num4 = int.Parse(oldValue);
        num2 = num4 + 5;
      }
      else if (str.IndexOf("CardRight") > -1)
      {
        num1 = 0;
        string oldValue = str.Replace("CardRight", string.Empty);
        int num4 = int.Parse(oldValue);
        num2 = num4 - 1;
      }
      MobInfo mobOnPage = this.bookData.getMobOnPage(this.LeftPageStack.Count + 1 + num1, num2);
      // Only owned mobs open the showcase.
      if (mobOnPage == null || !this.getPlayerData().bestiary.ownsBeast(mobOnPage.name))
        return;
      this.sceneController.ZoomChangeUp();
      this.sceneController.showCaseMob(mobOnPage);
    }
  }

  public void HandleMouseEnter(BookClickHandler gobj)
  {
    if (gobj.gameObject.name.IndexOf("Turn") <= -1)
      return;
    this.OnMouseEnter();
  }

  public void HandleMouseExit(BookClickHandler gobj)
  {
    if (gobj.gameObject.name.IndexOf("Turn") <= -1)
      return;
    this.OnMouseExit();
  }

  /// <summary>
  /// Uses the first camera whose name contains "Main ", and projects the mouse to this object's
  /// distance from it to get a world position.
  /// </summary>
  private UnityEngine.Vector3 mouseLoc()
  {
    UnityEngine.Vector3 mousePosition = Input.mousePosition;
    UnityEngine.Camera first = (UnityEngine.Camera) null;
    foreach (UnityEngine.Camera allCamera in UnityEngine.Camera.allCameras)
    {
      if (allCamera.name.IndexOf("Main ") > -1)
      {
        first = allCamera;
        break;
      }
    }
    float num = UnityEngine.Vector3.Distance(this.transform.position, first.transform.position);
    mousePosition.z = num;
    return first.ScreenToWorldPoint(mousePosition);
  }

  private bool isRightSideMouse()
  {
    return (double) this.mouseLoc().x >= 0.0;
  }

  private bool isLeftSideMouse()
  {
    return (double) this.mouseLoc().x <= 0.0;
  }

  /// <summary>
  /// Edges are world x at or below -0.04 on the left and at or above 0.038 on the right; between
  /// them nothing curls or turns.
  /// </summary>
  private bool isLeftEdgeMouse()
  {
    return (double) this.mouseLoc().x <= -0.0399999991059303;
  }

  private bool isRightEdgeMouse()
  {
    return (double) this.mouseLoc().x >= 0.0379999987781048;
  }

  /// <summary>
  /// maxPages is overwritten with the data's page count on each call, so the initial 25 only holds
  /// until the first check.
  /// </summary>
  private bool hasMaxPages()
  {
    this.maxPages = this.bookData.totalPages;
    return this.RightPageStack.Count + this.LeftPageStack.Count >= this.maxPages;
  }

  private int getPageCount()
  {
    return this.RightPageStack.Count + this.LeftPageStack.Count;
  }

  /// <summary>
  /// Only the top page of each stack stays active.
  /// </summary>
  private void disableNonVisible()
  {
    for (int index = 0; index < this.RightPageStack.Count - 1; ++index)
      this.RightPageStack[index].gameObject.SetActive(false);
    if (this.RightPageStack.Count > 0)
      this.RightPageStack[this.RightPageStack.Count - 1].gameObject.SetActive(true);
    for (int index = 0; index < this.LeftPageStack.Count - 1; ++index)
      this.LeftPageStack[index].gameObject.SetActive(false);
    if (this.LeftPageStack.Count <= 0)
      return;
    this.LeftPageStack[this.LeftPageStack.Count - 1].gameObject.SetActive(true);
  }

  public enum BOOK_STATES
  {
    NONE,
    CURL_PAGE,
    RIGHT_TO_LEFT,
    LEFT_TO_RIGHT,
  }
}
