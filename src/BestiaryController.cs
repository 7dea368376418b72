/*
 * Drives the bestiary book. It builds turnable pages one at a time, paints each page texture by
 * copying mob card sprites out of an atlas, and moves pages between a left and a right stack as
 * the player clicks the page edges. Start loads the book data and caches the atlas pixels. Update
 * waits out the book's opening animation, adds the first page a third of the way through it, and
 * then steps a small state machine of curling, turning and idle. Clicks arrive directly or through
 * BookClickHandler colliders, whose names choose a page turn or a card.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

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
  /// <summary>
  /// Copy of the whole atlas texture's pixels, read once in Start; setPageCards indexes it as rows
  /// of atlas width.
  /// </summary>
  private Color32[] mobCardPixels;
  private BestiarySceneController sceneController;
  private BestiaryController.BOOK_STATES currentState;
  private float pagesTime;
  private bool pagesAdded;
  private bool isMouseOver;
  /// <summary>
  /// PNG bytes of the blank page, loaded into every new page texture as its background.
  /// </summary>
  private byte[] sourceBG;
  /// <summary>
  /// Overwritten with the book's total page count on each hasMaxPages call.
  /// </summary>
  private int maxPages = 25;
  /// <summary>
  /// The last entry of each stack is the top page; only that page is curled, turned and kept
  /// active.
  /// </summary>
  private List<TurnPageController> LeftPageStack;
  private List<TurnPageController> RightPageStack;
  private TurnPageController activePage;
  /// <summary>
  /// True while a turn or the opening animation runs; Update clears it once nothing is animating
  /// and then hides the covered pages.
  /// </summary>
  private bool pageTurnAnimating;
  /// <summary>
  /// Set by a click and consumed on the next Update, which starts the turn.
  /// </summary>
  private bool scalingDown;
  private BestiaryBookData bookData;
  private BookClickHandler[] cardClickables;
  public GameObject ColliderItems;
  /// <summary>
  /// Counts every card slot painted, so that unknown mobs cycle through the sketch names.
  /// </summary>
  private int cardCounter;
  /// <summary>
  /// Sprite names drawn in place of mobs the player does not own.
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

  /// <summary>
  /// Finds the scene controller, resets state and builds the book data. pageTurnAnimating starts
  /// true, so Update does nothing but wait until the opening animation has finished.
  /// </summary>
  private void Start()
  {
    this.sceneController = UnityEngine.Object.FindObjectOfType(typeof (BestiarySceneController)) as BestiarySceneController;
    this.pagesTime = 0.0f;
    this.pagesAdded = false;
    this.maxPages = 25;
    this.pageTurnAnimating = true;
    this.currentState = BestiaryController.BOOK_STATES.NONE;
    this.isMouseOver = false;
    this.LeftPageStack = new List<TurnPageController>();
    this.RightPageStack = new List<TurnPageController>();
    if (this.TheBook)
      this.TheBook.animation.Play();
    // Encoded once here so that each page can reload the same background through LoadImage.
    this.sourceBG = this.BlankPage.EncodeToPNG();
    UnityEngine.Texture2D texture = (UnityEngine.Texture2D) this.MobCardAtlas.GetComponent<UIAtlas>().texture;
    // GetPixels32 requires the atlas texture to be readable.
    this.mobCardPixels = texture.GetPixels32();
    this.bookData = new BestiaryBookData();
    this.bookData.setData(this.getGameData().mobData, this.getPlayerData());
  }

  private void Update()
  {
    // Copies the private state into the public field every frame.
    this.visibleBookState = this.currentState;
    if (this.TheBook.animation.isPlaying)
    {
      this.pagesTime += Time.deltaTime;
      // Adds the first page once, a third of the way into the book animation; pagesAdded stops it
      // from repeating.
      if (this.pagesTime > this.TheBook.animation.clip.length / 3.0 && !this.pagesAdded)
      {
        this.pagesAdded = true;
        this.addPage();
      }
    }
    // A click set scalingDown. Restacking first places the moved page in its new stack, and then
    // its turn starts.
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
      // Once both the page turn and the opening animation are done, the covered pages are hidden.
      if (this.pageTurnAnimating && (this.activePage == null || !this.activePage.isTurning()) && !this.TheBook.animation.isPlaying)
      {
        this.pageTurnAnimating = false;
        this.disableNonVisible();
      }
      if (this.pageTurnAnimating || this.TheBook.animation.isPlaying)
        return;
      // While the mouse is over the book, the top page on the edge under the pointer curls; over
      // the middle strip nothing curls.
      if (this.currentState == BestiaryController.BOOK_STATES.CURL_PAGE)
      {
        TurnPageController turnPageController = null;
        if (this.isRightEdgeMouse())
        {
          if (this.RightPageStack.Count > 0)
            turnPageController = this.RightPageStack[this.RightPageStack.Count - 1];
        }
        else if (this.isLeftEdgeMouse() && this.LeftPageStack.Count > 0)
          turnPageController = this.LeftPageStack[this.LeftPageStack.Count - 1];
        if (!turnPageController)
          return;
        turnPageController.Curl();
      }
      else
      {
        // After a turn has finished, clears the active page and returns to CURL_PAGE or NONE
        // depending on whether the mouse is still over the book.
        if (this.currentState != BestiaryController.BOOK_STATES.LEFT_TO_RIGHT && this.currentState != BestiaryController.BOOK_STATES.RIGHT_TO_LEFT || !(this.activePage != null) || this.activePage.animation.isPlaying)
          return;
        this.disableNonVisible();
        this.activePage = null;
        if (this.isMouseOver)
          this.currentState = BestiaryController.BOOK_STATES.CURL_PAGE;
        else
          this.currentState = BestiaryController.BOOK_STATES.NONE;
      }
    }
  }

  /// <summary>
  /// Instantiates a page under the book, puts it on top of the right stack, paints its cards and
  /// restacks. The page number comes from the stack counts read inside setPageCards after the add,
  /// so the first page made is page 1.
  /// </summary>
  private TurnPageController addPage()
  {
    GameObject pageObj = UnityEngine.Object.Instantiate(this.TurnablePage) as GameObject;
    pageObj.transform.parent = this.TheBook.transform;
    pageObj.transform.position = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
    pageObj.transform.localPosition = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
    pageObj.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
    pageObj.transform.localRotation = UnityEngine.Quaternion.identity;
    TurnPageController turnPageController = pageObj.GetComponent<TurnPageController>();
    turnPageController.isRightSide = true;
    this.RightPageStack.Add(turnPageController);
    this.setPageCards(pageObj.transform.Find("TurnPage"));
    this.restackPages();
    return turnPageController;
  }

  private void restackPages()
  {
    int leftIndex = 0;
    foreach (TurnPageController page in this.LeftPageStack)
    {
      // Each later page sits 0.0001 higher so that it draws over the ones below: the first page is
      // at y 0.0051, the second at 0.0052.
      page.transform.localPosition = new UnityEngine.Vector3(0.0f, 0.005f + (leftIndex + 1) * 0.0001f, 0.0f);
      // Turns back on the stack that a turning page uncovers, since disableNonVisible may have
      // hidden those pages.
      if (this.currentState == BestiaryController.BOOK_STATES.LEFT_TO_RIGHT)
        page.gameObject.SetActive(true);
      ++leftIndex;
      page.name = "PageLeftSide";
    }
    int rightIndex = 0;
    foreach (TurnPageController page in this.RightPageStack)
    {
      page.name = "PageRightSide";
      page.transform.localPosition = new UnityEngine.Vector3(0.0f, 0.005f + (rightIndex + 1) * 0.0001f, 0.0f);
      if (this.currentState == BestiaryController.BOOK_STATES.RIGHT_TO_LEFT)
        page.gameObject.SetActive(true);
      ++rightIndex;
    }
  }

  /// <summary>
  /// Paints up to twelve mob cards onto a fresh copy of the blank page texture, then adds that
  /// texture as an extra material on the page renderer.
  /// </summary>
  private void setPageCards(UnityEngine.Transform renderObj)
  {
    int pageCount = this.getPageCount();
    // The page number equals the number of pages built so far, so this must run after the page has
    // been added to a stack.
    List<MobInfo> mobsOnPage = this.bookData.getMobsOnPage(pageCount);
    int rightPageX = 572;
    int gap = 40;
    // Slots 0-5 lie on the right half (x 572 and 788) and slots 6-11 on the left half (x 40 and
    // 256), each in rows at y 632, 336 and 40. SetPixel counts y from the bottom, so y 632 is the
    // top row.
    UnityEngine.Vector2[] slotOrigins = new UnityEngine.Vector2[12]
    {
      new UnityEngine.Vector2(rightPageX, gap * 3 + 512),
      new UnityEngine.Vector2(rightPageX + 256 - 40, gap * 3 + 512),
      new UnityEngine.Vector2(rightPageX, gap * 2 + 256),
      new UnityEngine.Vector2(rightPageX + 256 - 40, gap * 2 + 256),
      new UnityEngine.Vector2(rightPageX, gap),
      new UnityEngine.Vector2(rightPageX + 256 - 40, gap),
      new UnityEngine.Vector2(40f, gap * 3 + 512),
      new UnityEngine.Vector2(256f, gap * 3 + 512),
      new UnityEngine.Vector2(40f, gap * 2 + 256),
      new UnityEngine.Vector2(256f, gap * 2 + 256),
      new UnityEngine.Vector2(40f, gap),
      new UnityEngine.Vector2(256f, gap)
    };
    Material material = UnityEngine.Object.Instantiate(this.CardMaterial) as Material;
    material.name = "pageMat" + pageCount.ToString();
    Texture2D pageTexture = new Texture2D(1024, 1024);
    pageTexture.LoadImage(this.sourceBG);
    material.SetTexture("_MainTex", pageTexture);
    UIAtlas atlas = this.MobCardAtlas.GetComponent<UIAtlas>();
    int width = atlas.texture.width;
    Color32[] atlasPixels = this.mobCardPixels;
    int slot = 0;
    BeastManager bestiary = this.getPlayerData().bestiary;
    foreach (MobInfo mob in mobsOnPage)
    {
      string inName = mob.cardSpriteName;
      // Unowned mobs draw a sketch chosen by the counter's next value, so the 14 sketches repeat
      // in turn.
      if (!bestiary.ownsBeast(mob.name))
        inName = this.BlankCardNames[(this.cardCounter + 1) % this.BlankCardNames.Length];
      UIAtlas.Sprite sprite = atlas.GetSprite(inName);
      if (sprite != null)
      {
        UnityEngine.Vector2 slotOrigin = slotOrigins[slot];
        Rect outer = sprite.outer;
        float spriteX = outer.x;
        float spriteY = outer.y;
        int spriteHeight = (int) outer.height;
        int spriteWidth = (int) outer.width;
        // Converts the sprite's top-down y into a bottom-up pixel row using the fixed values 2048
        // and 256: a sprite at y 0 begins at row 1792.
        int firstRow = 2048 - Mathf.FloorToInt(spriteY) - 256;
        for (int row = 0; row < spriteHeight; ++row)
        {
          for (int col = 0; col < spriteWidth; ++col)
          {
            int pixelIndex = (row + firstRow) * width + (col + Mathf.FloorToInt(spriteX));
            pageTexture.SetPixel(col + (int) slotOrigin.x, row + (int) slotOrigin.y, atlasPixels[pixelIndex]);
          }
        }
      }
      // The slot advances even when the sprite is missing, which leaves that place blank.
      ++slot;
      ++this.cardCounter;
    }
    // Apply uploads the SetPixel changes. The texture then goes into a new material appended after
    // the renderer's existing materials.
    pageTexture.Apply();
    Material[] oldMaterials = renderObj.renderer.materials;
    Material[] newMaterials = new Material[oldMaterials.Length + 1];
    for (int index = 0; index < oldMaterials.Length; ++index)
      newMaterials[index] = oldMaterials[index];
    material.SetTexture("_MainTex", pageTexture);
    newMaterials[oldMaterials.Length] = material;
    renderObj.renderer.materials = newMaterials;
  }

  private void OnMouseDown()
  {
    // Ignored while an earlier click is still waiting for Update to start its turn.
    if (this.scalingDown)
      return;
    TurnPageController turnPageController = null;
    if (this.isRightEdgeMouse())
    {
      if (this.RightPageStack.Count <= 0)
        return;
      // The top right page moves to the left stack at once; its turn animation plays when Update
      // sees scalingDown.
      TurnPageController item = this.RightPageStack[this.RightPageStack.Count - 1];
      this.currentState = BestiaryController.BOOK_STATES.RIGHT_TO_LEFT;
      this.RightPageStack.Remove(item);
      this.LeftPageStack.Add(item);
      // Pages are built lazily: a new right page is made only when the right stack empties and the
      // book is not yet full.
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
    // Clicks over the middle strip, or on an empty side, change nothing.
    if (!turnPageController)
      return;
    this.activePage = turnPageController;
    this.scalingDown = true;
  }

  /// <summary>
  /// Entering arms curling; Update reads isMouseOver after a turn to pick the next state.
  /// </summary>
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
  /// Collider names containing Turn act as page edges. Names such as CardLeft3 or CardRight3 choose
  /// a card. A card name without a numeric suffix makes int.Parse throw.
  /// </summary>
  public void HandleMouseDown(BookClickHandler gobj)
  {
    string colliderName = gobj.gameObject.name;
    if (colliderName.IndexOf("Turn") > -1)
    {
      this.OnMouseDown();
    }
    else
    {
      int pageOffset = 1;
      int slot = -1;
      if (colliderName.IndexOf("CardLeft") > -1)
      {
        pageOffset = -1;
        string cardNumber = colliderName.Replace("CardLeft", string.Empty);
        // CardLeft1 is slot 6 on page LeftPageStack.Count, the page lying on the left. CardRight1
        // is slot 0 on the next page, the one lying on the right. These match the left-half and
        // right-half slot origins in setPageCards.
        slot = int.Parse(cardNumber) + 5;
      }
      else if (colliderName.IndexOf("CardRight") > -1)
      {
        pageOffset = 0;
        string cardNumber = colliderName.Replace("CardRight", string.Empty);
        slot = int.Parse(cardNumber) - 1;
      }
      // Any other name leaves slot -1, which getMobOnPage rejects with null.
      MobInfo mobOnPage = this.bookData.getMobOnPage(this.LeftPageStack.Count + 1 + pageOffset, slot);
      // Only owned mobs open the showcase, so sketch cards do nothing when clicked.
      if (mobOnPage == null || !this.getPlayerData().bestiary.ownsBeast(mobOnPage.name))
        return;
      this.sceneController.ZoomChangeUp();
      this.sceneController.showCaseMob(mobOnPage);
    }
  }

  public void HandleMouseEnter(BookClickHandler gobj)
  {
    // Only page-edge colliders pass hover on.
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
  /// Projects the pointer into world space at this object's distance from the first camera whose
  /// name contains "Main ".
  /// </summary>
  private UnityEngine.Vector3 mouseLoc()
  {
    UnityEngine.Vector3 mousePosition = Input.mousePosition;
    UnityEngine.Camera first = null;
    foreach (UnityEngine.Camera cam in UnityEngine.Camera.allCameras)
    {
      if (cam.name.IndexOf("Main ") > -1)
      {
        first = cam;
        break;
      }
    }
    mousePosition.z = UnityEngine.Vector3.Distance(this.transform.position, first.transform.position);
    return first.ScreenToWorldPoint(mousePosition);
  }

  private bool isRightSideMouse()
  {
    return this.mouseLoc().x >= 0.0;
  }

  private bool isLeftSideMouse()
  {
    return this.mouseLoc().x <= 0.0;
  }

  /// <summary>
  /// The edge tests leave a dead strip around the spine, from x -0.04 to 0.038, where clicks and
  /// curls do nothing.
  /// </summary>
  private bool isLeftEdgeMouse()
  {
    return this.mouseLoc().x <= -0.0399999991059303;
  }

  private bool isRightEdgeMouse()
  {
    return this.mouseLoc().x >= 0.0379999987781048;
  }

  /// <summary>
  /// Refreshes maxPages from the book data and reports whether every page has been built.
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
  /// Leaves only the top page of each stack active.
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

  /// <summary>
  /// NONE is idle and CURL_PAGE is hovering; the other two mark the direction of a running turn.
  /// </summary>
  public enum BOOK_STATES
  {
    NONE,
    CURL_PAGE,
    RIGHT_TO_LEFT,
    LEFT_TO_RIGHT,
  }
}
