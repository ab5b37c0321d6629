/*
 * Drives one level-pack button in a menu. SetLevelSequence, SetUpColorBadge and
 * SetupCompletionTick supply the pack, colours and prefabs, and all three must run before Sync,
 * because Sync and the methods it calls dereference what they store. Sync reads the pack's
 * completion, purchase and unlock state into three cached flags. UpdateTick, UpdateButtonFace and
 * UpdateColorBadge then read those flags to redraw the tick, label, backing sprite, difficulty
 * marker, icon grid, price and overlays. A click starts a purchase attempt and, for an unlocked
 * pack, opens level select; destroying the button cancels any pending purchase on its pack.
 */
using UnityEngine;
using useful;

public class MenuButtonLevelPack : MonoBehaviour 
{
    /// <summary>
    /// Label Y positions. Sync picks one by the purchased-and-unlocked flag, then UpdateButtonFace
    /// picks again by the purchased flag, so the later choice is the one that stays.
    /// </summary>
    private const float UNLOCKED_LABEL_Y_POS = 54.0f;
    private const float LOCKED_LABEL_Y_POS = 34.0f;
    /// <summary>
    /// Description Y while the pack is unpurchased, chosen by whether the pack is free or the store
    /// can show its product with a price.
    /// </summary>
    private const float UNAVAILABLE_DESCRIPTION_Y_POS = -18;
    private const float AVAILABLE_DESCRIPTION_Y_POS = -18;

    /// <summary>
    /// Price label position, chosen by comparing the measured price width with WIDTH_OF_LONG_PRICE.
    /// </summary>
    public UnityEngine.Vector3 pricePositionWhenShort;

    public UnityEngine.Vector3 pricePositionWhenLong;
    // purchase and selection

    public UIPanel mainPanel;
    public UILabel label;
    public UILabel price;
    public UILabel difficulty;
    public UILabel description;
    public UISprite sprite;
    public UISprite whiteFlashOverLay;
    public UISprite difficultyBorder;
    /// <summary>
    /// Assigned to the backing sprite once the pack is purchased and unlocked, so incompleteSprite
    /// is looked up in this atlas.
    /// </summary>
    public UIAtlas atlasWithIncompleteSprite;
    /// <summary>
    /// A new instance is built on each UpdateButtonFace call while the pack is purchased and
    /// unlocked.
    /// </summary>
    public LevelPackIconsMesh levelPackIconsMeshPrefab;
    /// <summary>
    /// Shown only when the pack is purchased but not yet unlocked, and tinted to the badge colour.
    /// </summary>
    public GameObject purchaseButNotUnloclObj;

    // level sequence
    private LevelPackIconsMesh levelPackIconsMesh;
    /// <summary>
    /// Set by SetLevelSequence. Most methods dereference it without a check, so it must be set
    /// before Sync or any click.
    /// </summary>
    private LevelSequence levelSequence;

    //button face
    public string completeSprite = "MenuPackComplete";
    
    /// <summary>
    /// Sprite name shown on the backing sprite once the pack is purchased and unlocked.
    /// </summary>
    public string incompleteSprite = "MenuPackIncomplete";
    /// <summary>
    /// Z and Y offsets applied when the level icon grid is centred in UpdateButtonFace.
    /// </summary>
    public float zOffsetIconsMesh = -20f;
    public float yOffsetLevelIcons = -24f;

    /// <summary>
    /// Threshold in NGUI relative-size units times the label's x scale.
    /// </summary>
    public const float WIDTH_OF_LONG_PRICE = 120f;

    // state tracking
    private bool hasCompleted = false;
    /// <summary>
    /// These three flags are refreshed by each Sync and read by the update methods that follow it.
    /// </summary>
    private bool hasPurchased = false;
    private bool hasCompletedPrevious = false;
    private bool hasPurchasedAndUnlocked = false;
    private bool isFlashingButton = false;
    
    // tick variables
    private Vector3 tickPosition;
    /// <summary>
    /// Final tick scale. PlayTickAnim starts at a quarter of this (21.5 × 16.75), grows to 1.25
    /// times it, then settles back.
    /// </summary>
    private Vector3 tickTargetScale = new Vector3(86, 67, 1);
    private UISprite tickPrefab;
    private UISprite tick;
    /// <summary>
    /// Stops a second tick animation from starting while one is running.
    /// </summary>
    private bool isTickAnimating = false;
    
    // badge props
    private LevelSequenceColors sequenceColorRef;
    /// <summary>
    /// While its pack's purchase state stays the same, UpdatePurchaseDisplay keeps at most one of
    /// these two overlays in existence.
    /// </summary>
    private UISprite purchasedOverlay;
    private UISprite unpurchasedOverlay;
    private UISprite unpurchasedOverlayPrefab;
    private UISprite purchasedOverlayPrefab;
    private Vector3 unpurchasedOverlayPosition;
    private Vector3 purchasedOverlayPosition;
    
    public LevelSequence GetLevelSequence
    {
        get {
            return levelSequence;
        }
    }
    
    /// <summary>
    /// Passed to the level-select screen on click.
    /// </summary>
    private int packNumber
    {
        get {
            return levelSequence.packNumber;
        }
    }

    public void SetLevelSequence( LevelSequence sequence  )
    {
        levelSequence = sequence;
    }

    /// <summary>
    /// Stores the colour source, overlay prefabs and positions for UpdatePurchaseDisplay. Sync
    /// fails without it because UpdateColorBadge reads sequenceColorRef.
    /// </summary>
    public void SetUpColorBadge(LevelSequenceColors colors,
                                UISprite unpurchasedOverlayPrefab, 
                                Vector3 unpurchasedOverlayPosition,
                                UISprite purchasedOverlayPrefab,
                                Vector3 purchasedOverlayPosition)
    {
        sequenceColorRef = colors;
        this.unpurchasedOverlayPrefab = unpurchasedOverlayPrefab;
        this.purchasedOverlayPrefab = purchasedOverlayPrefab;
        this.unpurchasedOverlayPosition = unpurchasedOverlayPosition;
        this.purchasedOverlayPosition = purchasedOverlayPosition;
    }

    public void SetupCompletionTick(UISprite tickPrefab, Vector3 tickPosition)
    {
        this.tickPrefab = tickPrefab;
        this.tickPosition = tickPosition;
    }
    

    /// <summary>
    /// The tick is visible only when the pack is completed and purchased-and-unlocked. A freshly
    /// completed pack gets the animation; otherwise the tick is created if needed and simply
    /// enabled.
    /// </summary>
    private void UpdateTick(bool hasCompleted)
    {
        if(hasCompleted && hasPurchasedAndUnlocked)
        {
           if( isTickAnimating == false  && levelSequence.didJustCompleteSequence )
           {              
               // Clearing the flag before starting means the next Sync shows a static tick instead
               // of replaying the animation.
               levelSequence.didJustCompleteSequence = false;
               StartCoroutine( PlayTickAnim() );
           }
           else
           {
               if( tick == null )
               {
                   CreateTick();
               }
               tick.enabled = true;
           }
        }
        else
        {
            // Otherwise the tick is hidden but kept for reuse.
            if( tick != null )
            {
               tick.enabled = false;   
            }
        }
    }
    
    private void CreateTick()
    {
       tick = Instantiate( tickPrefab ) as UISprite;
       tick.transform.parent = mainPanel.transform;
       tick.transform.localPosition = tickPosition;
       tick.transform.localScale = tickTargetScale;
    }
    

    /// <summary>
    /// Waits 0.75 s, then scales the tick from quarter size up to 1.25× over 0.4 s, then down to
    /// full size over 0.25 s. Lerp clamps its factor, so a last frame past the duration still ends
    /// on the target.
    /// </summary>
    private System.Collections.IEnumerator PlayTickAnim()
    {
        isTickAnimating = true;
        float t = 0.0f;
        float delay = 0.75f;

        if (tick == null) 
        {
  
            // Created hidden so it does not show during the delay; its scale is set after the
            // wait.
            tick = Instantiate( tickPrefab ) as UISprite;
            tick.transform.parent = mainPanel.transform;
            tick.transform.localPosition = tickPosition;
            
            tick.enabled = false;
        }

        while(t < delay)
        {
            t += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        
        Vector3 tickStartScale = new Vector3(21.5f, 16.75f, 1);
        // Worked value: 86 × 1.25 = 107.5 and 67 × 1.25 = 83.75.
        Vector2 tickMidScale = (tickTargetScale * 1.25f);
        tick.transform.localScale = tickStartScale; 
        tick.enabled = true;
        
        t = 0.0f;
        float tweenTime = 0.4f;

        while(t < tweenTime)
        {
            t += Time.deltaTime;
            tick.transform.localScale = Vector3.Lerp(tickStartScale, tickMidScale, t / tweenTime);
            yield return new WaitForEndOfFrame();
        }
        
        tick.transform.localScale = tickMidScale;
        t = 0.0f;
        tweenTime = 0.25f;
        
        while(t < tweenTime)
        {
            t += Time.deltaTime;
            tick.transform.localScale = Vector3.Lerp(tickMidScale, tickTargetScale, t / tweenTime);
            yield return new WaitForEndOfFrame();
        }
        
        tick.transform.localScale = tickTargetScale;
        isTickAnimating = false;
    }
    
    private void UpdateButtonFace()
    {
        Debug.Log("UpdateButtonFace");
        label.text  = levelSequence.Name;

        // packBackingName is for the silloette
        if( hasPurchasedAndUnlocked )
        {
            sprite.atlas = atlasWithIncompleteSprite;
            sprite.spriteName = incompleteSprite;
        }
        else if( !string.IsNullOrEmpty( levelSequence.packBackingName ))
        {
            sprite.spriteName = levelSequence.packBackingName;
        }

        // For a pack that is not hard, the difficulty label and border are destroyed and nulled,
        // so every later null check skips them on subsequent Syncs.
        if( !levelSequence.IsPackHard )
        {

            if(difficulty != null)
            {
                difficulty.text = string.Empty;
                Destroy(difficulty.gameObject);
                difficulty = null;
            }
            
            if(difficultyBorder != null)
            {
                difficultyBorder.color = Color.clear;
                Destroy(difficultyBorder.gameObject);
                difficultyBorder = null;
            }
        }
        else 
        {
            // On a hard pack, the exact text "Hard" is shown in upper case.
            if( difficulty != null && difficulty.text.Equals("Hard"))
            {
               difficulty.text = "HARD"; 
            }
        }
        
        // purchase and unlocked - it's the little mesh thing
        if( hasPurchased )
        {
            // The previous grid is destroyed on every call so repeated Syncs do not stack meshes.
            if( levelPackIconsMesh != null)
            {
                Destroy( levelPackIconsMesh.gameObject );
            }
            
            // prefab not instantiated if we haven't unlocked it yet
            if( hasPurchasedAndUnlocked )
            {
                levelPackIconsMesh = Instantiate( levelPackIconsMeshPrefab ) as LevelPackIconsMesh;
                levelPackIconsMesh.BuildMeshes( levelSequence );
                levelPackIconsMesh.transform.parent = mainPanel.transform;
                
                levelPackIconsMesh.transform.localScale = new Vector3(15, 15, 1);
                
                // little border around the grid
                if(difficultyBorder != null)
                {
                    // For a hard pack, the border shows around the grid only in this state.
                    difficultyBorder.color = Color.white;
                }
                
                // centre our icons for this pack
                // numRows depends on number of levels in pack
                int cols = Mathf.Min( levelPackIconsMesh.numCols, levelSequence.boardData.Length);
                int rows = Mathf.CeilToInt( (float)levelSequence.boardData.Length / cols );
                float width = (cols / 2f) * levelPackIconsMesh.transform.localScale.x;
                float height = (rows / 2f) * levelPackIconsMesh.transform.localScale.y;
                float x_pos = -width;
                float y_pos = yOffsetLevelIcons + height;
                
                levelPackIconsMesh.transform.localPosition = new Vector3(x_pos, y_pos, zOffsetIconsMesh);
                
                description.text = string.Empty;
            }
			else
			{
				 description.text = Strings.levelLockNew2;
			}
            
            
            // Once purchased, no price is shown and the label moves to the unlocked height.
            price.text = string.Empty;
            label.transform.localPosition = new Vector3(label.transform.localPosition.x, UNLOCKED_LABEL_Y_POS, label.transform.localPosition.z);
        }
        else // state before purchased
        {
            if(difficultyBorder != null)
            {
                difficultyBorder.color = Color.clear;
            }

            description.text = Strings.levelLockNew1;
            // A non-empty formatted price is cached in the store and positioned by its rendered
            // width.
            price.text = StoreKit.GetFormattedPrice(levelSequence.productIdentifier);

            if( !string.IsNullOrEmpty(price.text))
            {
                StoreKit.GetInstance().SetCachedPrice(levelSequence.productIdentifier, price.text);

				// this may not be necessary but uses relative sizes, bit wasteful this every update
                bool isLongPrice = price.relativeSize.x * price.transform.localScale.x > WIDTH_OF_LONG_PRICE;
                price.transform.localPosition = isLongPrice ? pricePositionWhenLong : pricePositionWhenShort;
            }
            
            float descriptionY = (levelSequence.isLevelPackFree || StoreKit.GetInstance().CanDisplayProductWithPrice(levelSequence.productIdentifier))
                ? AVAILABLE_DESCRIPTION_Y_POS
                : UNAVAILABLE_DESCRIPTION_Y_POS;
			
            description.transform.localPosition = new Vector3(description.transform.localPosition.x, descriptionY, description.transform.localPosition.z);
            label.transform.localPosition = new Vector3(label.transform.localPosition.x, LOCKED_LABEL_Y_POS, label.transform.localPosition.z);
        }

        // flush changes
        if( description.Changed )
        {
            // Relayout is done only for labels whose content changed this call.
            description.MakePixelPerfect();
        }
        if( label.Changed )
        {
            label.MakePixelPerfect();
        }
    }

    /// <summary>
    /// Refreshes the state flags, then redraws tick, face and badge in that order. All three read
    /// the flags set here.
    /// </summary>
    public void Sync()
    {
        // get dynamic state
        Debug.Log("Sync");
        
        hasCompleted = levelSequence.HasCompletedSequence();
        // "Purchased" means the pack is unlocked. "Purchased and unlocked" also requires the
        // previous pack to be passed.
        hasPurchased = levelSequence.HasUnlockedPack();
        hasPurchasedAndUnlocked =  levelSequence.HasUnlockAndPassedPreviousPack();

        Debug.Log("hasCompleted" + hasCompleted);
        Debug.Log("hasPurchased" + hasPurchased);
        Debug.Log("HasUnlockAndPassedPreviousPack" + hasPurchasedAndUnlocked);
        // update display
        if(hasPurchasedAndUnlocked)
        {
            label.transform.localPosition = new Vector3(label.transform.localPosition.x, UNLOCKED_LABEL_Y_POS, label.transform.localPosition.z);
        }
        else
        {
            label.transform.localPosition = new Vector3(label.transform.localPosition.x, LOCKED_LABEL_Y_POS, label.transform.localPosition.z);
        }

        UpdateTick(hasCompleted);
        UpdateButtonFace();
        UpdateColorBadge();
    }
    

    /// <summary>
    /// A purchased pack creates the purchased overlay once, whitens the label, removes the padlock
    /// overlay and shows the indicator only until unlocked. An unpurchased pack reverses this. An
    /// overlay's colour is applied only when it is created.
    /// </summary>
    public void UpdatePurchaseDisplay(Color spriteColour, Color labelColour)
    {
        //purchased, remove padlock and replace colour
        if( hasPurchased )
        {
            if( purchasedOverlay == null )
            {
                //instantiate new one
                purchasedOverlay = Instantiate( purchasedOverlayPrefab ) as UISprite;
                purchasedOverlay.color = spriteColour; 

                AttachPrefabInstance( purchasedOverlay.gameObject, purchasedOverlayPosition );
            }

            if( label != null )
            {
               label.color = Color.white; 
            }
            
            if( unpurchasedOverlay != null )
            {
                Destroy( unpurchasedOverlay.gameObject );
                unpurchasedOverlay = null;
            }

            if( !hasPurchasedAndUnlocked )
            {
                purchaseButNotUnloclObj.SetActive( true );

                // make the indicator  the same color as the background
                purchaseButNotUnloclObj.GetComponent<UISprite>().color = spriteColour;
            }
            else
            {
                purchaseButNotUnloclObj.SetActive( false );
            }
        }
        else //not purchased, reinstate the padlock
        {

            if( unpurchasedOverlay == null )
            {
                unpurchasedOverlay = Instantiate( unpurchasedOverlayPrefab ) as UISprite;
                unpurchasedOverlay.color = GetSpriteColor();
                AttachPrefabInstance( unpurchasedOverlay.gameObject, unpurchasedOverlayPosition );
            }
            
            if( label != null )
            {
               label.color = labelColour; 
            }

            
            if(purchasedOverlay != null  )
            {
              Destroy( purchasedOverlay.gameObject );
              purchasedOverlay = null;   
            }

            purchaseButNotUnloclObj.SetActive( false );

        }
    }
    
    /// <summary>
    /// Assigning transform.parent keeps world scale, which changes localScale, so the prefab's
    /// local scale is saved and restored around reparenting.
    /// </summary>
    private void AttachPrefabInstance( GameObject prefabInstance, Vector3 localPos )
    {
        Vector3 scale = prefabInstance.transform.localScale;
        
        prefabInstance.transform.parent = mainPanel.transform;
        prefabInstance.transform.localPosition = localPos;
        prefabInstance.transform.localScale = scale;
    }

    /// <summary>
    /// NGUI click handler. It needs a UIDragPanelContents on the same object, and a click that ends
    /// a drag is ignored.
    /// </summary>
    private void OnClick()
    {
        // ignore if we're dragging
        if(this.GetComponent<UIDragPanelContents>().draggablePanel.dragStarted)
        {
            return;
        }
        
        if(MenuManager.MenuInputEnabled)
        {
            // A purchase attempt is started on every enabled click, then an unlocked pack also
            // opens level select.
            StartCoroutine( levelSequence.AttemptPurchasePack(this) );
            
            if(hasPurchasedAndUnlocked)
            {
               MenuManager.GotoLevelSelectScreen(levelSequence, packNumber);
            }
        }
        else
        {

       }   
    }
    
    /// <summary>
    /// Runs only when the store can transact and menu input is on. Input is disabled while the
    /// dialog is up, and the dialog is shown a frame after creation and polled each frame. On OK it
    /// waits for the purchase attempt, and either way input is enabled again.
    /// </summary>
    private System.Collections.IEnumerator RepurchaseRefundedItemDialog()
    {
        if( StoreKit.GetInstance().CanPerformTransaction && 
            MenuManager.MenuInputEnabled )
        {
            MenuManager.DisableMenuInput();
            SmartAlert smartAlert = SmartAlert.CreateAlertDialog(
                Strings.TransactionCancelledHeading, 
                Strings.TransactionCancelledMessage,
                Strings.InfoDialogDismiss,
                Strings.Cancel);

            yield return new WaitForEndOfFrame();
            smartAlert.ShowAlert();

            while( !smartAlert.HasResponse() )
            {
                yield return new WaitForEndOfFrame();
            }

            if( smartAlert.GetResponseAndDie() == SmartAlert.State.OK )
            {
                yield return StartCoroutine( levelSequence.AttemptPurchasePack(this) );
            }

            MenuManager.EnableMenuInput();
        }
    }

    public  void Resync()
    {

    }

    /// <summary>
    /// Tweens the flash overlay's colour. The clamped Lerp ends on toCol even if the last frame
    /// runs past duration.
    /// </summary>
    private System.Collections.IEnumerator FadeColor(Color fromCol, Color toCol, float duration )
    {
        float time = 0.0f;
        
        while( time < duration )
        {
            time += Time.deltaTime;
            whiteFlashOverLay.color = Color.Lerp(fromCol, toCol, time / duration );
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Paired with the removals in OnDestroy so the static events do not keep calling a destroyed
    /// button.
    /// </summary>
    protected void Awake()
    {
        StoreKit.storeKitUpdated += Resync;
        iCloudSync.iCloudUpdated += Resync;
    }

    protected void OnDestroy()
    {
        StoreKit.storeKitUpdated -= Resync;
        iCloudSync.iCloudUpdated -= Resync;
        
        // The check covers a button destroyed before SetLevelSequence was called.
        if( levelSequence != null)
        {
            levelSequence.CancelPurchase();
        }
    }

    /// <summary>
    /// Feeds the sequence's label and badge colours into UpdatePurchaseDisplay. It needs
    /// SetUpColorBadge to have run.
    /// </summary>
    public void UpdateColorBadge()
    {
        Color labelCol = sequenceColorRef.GetFontColorForSequence( levelSequence );
        Color badgeCol = GetSpriteColor();

        UpdatePurchaseDisplay( badgeCol, labelCol );        
    }

    public Color GetSpriteColor()
    {
        return sequenceColorRef.GetBadgeColorForSequence( levelSequence );
    }
}
