/*
 * Spins a row of three category cards like a slot reel. refresh deals random categories at x -360,
 * 0 and 360. After begin, Update slides each card right every frame and sends any card past x 480
 * back three widths with a new random category. selectCategory arms the reel: the next card to
 * wrap shows idCategoryToSelect, the wrap after that locks it, and tweens settle it in the center.
 * animStopWheel slows the reel before arming, and animReload restarts it and arms it again 1.5 s
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ZenveVik.Utils;

public class UIWheelCategories : MonoBehaviour 
{
    public UICategory category1;
    public UICategory category2;
    public UICategory category3;

    public UIButtonText btnGo;

    public float scrollingSpeed;
    public float startScrollingSpeed;
    public bool isScrolling = true;

    /// <summary>
    /// Selection runs as flags for the next card that wraps: canSelectCorrectCategory is set first,
    /// then swapped for canLock once the target card is placed.
    /// </summary>
    public bool canSelectCorrectCategory;
    public bool canLock;

    public UICategory selectedCategory;

    public int idCategoryToSelect;

    private bool isActive;

    /// <summary>
    /// These are chosen at lock time: middle is the target card, left is the card that wrapped
    /// after it, and right is the remaining one.
    /// </summary>
    private UICategory leftCategory;
    private UICategory middleCategory;
    private UICategory rightCategory;

    public GameObject cardPlaceholder;
	
	void Start () 
    {
        // Keeps the inspector speed as the base that launchScrolling and animReload return to and
        // animStopWheel divides by three.
        startScrollingSpeed = scrollingSpeed;
	}

    public UIViewCategories getViewCategories()
    {
        return Singleton<UIManager>.Instance.getView(UIManager.UIMENU.UICATEGORIES) as UIViewCategories;
    }

    void Update ()
    {
        if (!isActive)
            return;

        if (!isScrolling)
            return;

        updateCategory(category1);
        updateCategory(category2);
        updateCategory(category3);
    }

    public void reset()
    {
        isScrolling = true;
        canSelectCorrectCategory = false;
        canLock = false;
        isActive = false;
    }

    public void begin()
    {
        launchScrolling();
        isActive = true;
    }

    public void launchScrolling()
    {
        isScrolling = true;
        scrollingSpeed = startScrollingSpeed;
    }

    public void refresh()
    {
        // reset clears isActive, so the freshly placed cards stay still until begin.
        reset();
        chooseRandomCategory(category1);
        chooseRandomCategory(category2);
        chooseRandomCategory(category3);

        category1.transform.DOLocalMoveX(-360, 0);
        category2.transform.DOLocalMoveX(0, 0);
        category3.transform.DOLocalMoveX(360, 0);
    }

    void chooseRandomCategory(UICategory category)
    {
        category.refresh(Singleton<GameManager>.Instance.categories[Random.Range(0, Singleton<GameManager>.Instance.categories.Count)]);
    }

    void updateCategory(UICategory category)
    {
        // The distance is rounded to whole units per frame: a speed of 1000 at 60 fps gives 16.67,
        // so 17, and under 0.5 units a frame nothing moves.
        float distance = Mathf.Round(scrollingSpeed * Time.deltaTime);

        if (category.transform.localPosition.x >= 480)
        {
            float categoryWidth = 358;

            chooseRandomCategory(category);

            // Subtracting three widths (1074) keeps the overshoot: a card at 482 moving 17 lands
            // at -575.
            category.transform.localPosition = new Vector3(category.transform.localPosition.x + distance - (categoryWidth * 3), 0, 0);

            if (canSelectCorrectCategory)
                selectCorrectCategory(category);
            else if (canLock)
                lockCategory(category);
        }
        else
        {
            category.transform.localPosition = new Vector3(category.transform.localPosition.x + distance, 0, 0);
        }
    }

    public void selectCategory()
    {
        canSelectCorrectCategory = true;
    }

    void selectCorrectCategory(UICategory category)
    {
        // On the armed wrap, this card shows idCategoryToSelect and becomes the middle card; the
        // next wrap then triggers the lock.
        category.refresh(Singleton<GameManager>.Instance.getCategory(idCategoryToSelect));
        canSelectCorrectCategory = false;
        canLock = true;
        middleCategory = category;
    }

    void lockCategory(UICategory category)
    {
        canLock = false;

        leftCategory = category;

        if (category1 != leftCategory && category1 != middleCategory)
            rightCategory = category1;

        if (category2 != leftCategory && category2 != middleCategory)
            rightCategory = category2;

        if (category3 != leftCategory && category3 != middleCategory)
            rightCategory = category3;

        float categoryWidth = 358;

        selectedCategory = middleCategory;

        // All three cards tween for 0.8 s to -358, 0 and 358; the middle card is selected, and
        // scrolling stops, only when its tween completes.
        DOTween.To(() => leftCategory.transform.localPosition, y => leftCategory.transform.localPosition = y, new Vector3(-categoryWidth, 0f, 0f), 0.8f).OnComplete(() => leftCategory.unselect());
        DOTween.To(() => rightCategory.transform.localPosition, y => rightCategory.transform.localPosition = y, new Vector3(categoryWidth, 0f, 0f), 0.8f).OnComplete(() => rightCategory.unselect());
        DOTween.To(() => middleCategory.transform.localPosition, y => middleCategory.transform.localPosition = y, new Vector3(0f, 0f, 0f), 0.8f).OnComplete(() => { middleCategory.select(); isScrolling = false; });

        // This is set before the tweens run, so Update stops moving cards while they settle.
        isActive = false;
    }

    public IEnumerator animReload()
    {
        category1.unselect();
        category2.unselect();
        category3.unselect();

        isScrolling = true;
        isActive = true;

        DOTween.To(() => scrollingSpeed, y => scrollingSpeed = y, startScrollingSpeed, 0.3f).SetEase(Ease.OutSine);
        yield return new WaitForSeconds(1.5f);
        selectCategory();

        yield return 0;
    }

    public void animStopWheel()
    {
        float animStopWheelDuration = 0.3F;
        // Eases to a third of the base speed in 0.3 s, and arms the selection only once that tween
        // completes.
        DOTween.To(() => scrollingSpeed, y => scrollingSpeed = y, startScrollingSpeed / 3.0f, animStopWheelDuration).SetEase(Ease.OutSine).OnComplete(() => selectCategory());
    }

	public void OnPointerDown()
	{
		// The pointer handlers do nothing while UIControllerQuestions.categories holds any entry,
		// or before any card has been locked as selected.
		if (UIControllerQuestions.categories.Count > 0)
			return;
		
        if (selectedCategory == null)
            return;

        selectedCategory.pointerDown();
    }

    public void OnPointerUp()
    {
		if (UIControllerQuestions.categories.Count > 0)
			return;
		
        if (selectedCategory == null)
            return;

        selectedCategory.pointerUp();
    }

    public void OnPointerClick()
    {
		if (UIControllerQuestions.categories.Count > 0)
			return;
		
        if (selectedCategory == null)
            return;
		
		// Focus happens only in BEGINNING mode, but both sounds play on every click that passes
		// the checks.
		if (UIControllerCategories.currentMode == UIControllerCategories.MODE.BEGINNING)
			selectedCategory.focus();

        Singleton<AudioManager>.Instance.playAudio("23_Favorite_Category");
        Singleton<AudioManager>.Instance.playAudio("24_Distribution_Cards");
    }
}
