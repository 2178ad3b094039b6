// The start's part that a loaded scene would play: it creates the game's objects as the scene would
// hold them (managers, canvases, every view with its controller, the header and sub-header
// templates, the popups, the main menu) and the prefabs with the children the code looks up by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds everything in one call to Build. Popups, views and controllers are found by reflection
/// and matched to their enum ids through their type names, so a new UIPopup or UIView subclass is
/// placed on its own once its name matches an id. Build then hands both canvases to CanvasManager.
/// Next, fillScene wires the lists and prefabs, reaching views and controllers by id through the
/// UIManager singleton. Last, every empty public Sprite field gets a blank sprite. Each parentless
/// object is kept in roots, which is all that Everything and blankArt walk.
/// </summary>
public static class Scene
{
	/// <summary>
	/// All of these are added, in this order, to the single Managers object made in Build.
	/// </summary>
	static readonly Type[] managers =
	{
		typeof(CoroutineManager), typeof(DynamoManager), typeof(LanguageManager), typeof(UICategoriesColor),
		typeof(AudioManager), typeof(BgSound), typeof(Analytics), typeof(UIManager), typeof(SettingsManager),
		typeof(QuizEngineManager), typeof(LeaderboardManager), typeof(UserFriendManager), typeof(UserJokerManager),
		typeof(UserCurrencyManager), typeof(UserAdsManager), typeof(HeyzapManager), typeof(InAppManager),
		typeof(AchievementLibrary), typeof(AchievementManager), typeof(AuthManager), typeof(UserManager),
		typeof(GameManager), typeof(TournamentManager)
	};

	/// <summary>
	/// Lists which UIMENU screens each header or sub-header template serves, and Build copies each
	/// array into that template's ids. A screen may appear under more than one template, as
	/// UIGENERIC and UICATEGORIES do.
	/// </summary>
	static readonly Dictionary<Type, UIManager.UIMENU[]> templateIds = new Dictionary<Type, UIManager.UIMENU[]>
	{
		{ typeof(UIHeaderGeneric), new[] { UIManager.UIMENU.UIGENERIC } },
		{ typeof(UIHeaderHome), new[] { UIManager.UIMENU.UIGAMELIST } },
		{ typeof(UIHeaderConnect), new[] { UIManager.UIMENU.UICONNECTSCREEN, UIManager.UIMENU.UICONNECTLOGIN, UIManager.UIMENU.UICONNECTSIGNUP, UIManager.UIMENU.UICONNECTPSEUDO } },
		{ typeof(UIHeaderCategories), new[] { UIManager.UIMENU.UICATEGORIES } },
		{ typeof(UIHeaderQuestions), new[] { UIManager.UIMENU.UIQUESTIONS } },
		{ typeof(UIHeaderRowScore), new[] { UIManager.UIMENU.UIROWSCORE, UIManager.UIMENU.UIROWTOURNAMENT } },
		{ typeof(UIHeaderCustomize), new[] { UIManager.UIMENU.UICUSTOMIZE, UIManager.UIMENU.UIGIFTMACHINE, UIManager.UIMENU.UISHOP } },
		{ typeof(UISubHeaderGeneric), new[] { UIManager.UIMENU.UIGENERIC } },
		{ typeof(UISubHeaderQuestions), new[] { UIManager.UIMENU.UIQUESTIONS, UIManager.UIMENU.UICATEGORIES } },
		{ typeof(UISubHeaderRowscore), new[] { UIManager.UIMENU.UIROWSCORE } },
		{ typeof(UISubHeaderRowTournament), new[] { UIManager.UIMENU.UIROWTOURNAMENT } },
		{ typeof(UISubHeaderCustomize), new[] { UIManager.UIMENU.UICUSTOMIZE, UIManager.UIMENU.UIGIFTMACHINE, UIManager.UIMENU.UISHOP } },
	};

	public static UIMainMenu mainMenu;
	/// <summary>
	/// The inactive root that every Prefab call parents to, so the templates under it stay inactive
	/// in the hierarchy.
	/// </summary>
	static Transform prefabs;
	/// <summary>
	/// Every object built without a parent; Everything walks only these.
	/// </summary>
	static readonly List<GameObject> roots = new List<GameObject>();

	public static void Build()
	{
		// Cleared first, so after a second Build, Everything and blankArt see only the newest
		// objects.
		roots.Clear();
		GameObject root = new GameObject("Managers");
		roots.Add(root);
		foreach (Type type in managers)
			root.AddComponent(type);

		prefabs = new GameObject("Prefabs").transform;
		prefabs.gameObject.SetActive(false);
		roots.Add(prefabs.gameObject);

		CanvasPopup canvasPopup = Add<CanvasPopup>(null, "CanvasPopup");
		canvasPopup.gameObject.AddComponent<Canvas>();
		// The generic popup has no subclass of its own, so it is added by hand.
		Add<UIPopup>(canvasPopup.popups.transform, "UIPopupGeneric").id = UIManager.UIPOPUP.UIGENERIC;
		foreach (Type type in Types<UIPopup>())
		{
			UIManager.UIPOPUP id;
			// The type name loses its first seven characters, is upper-cased and is prefixed with
			// UI, and the result must name a UIPOPUP member: UIPopupEndRowTournament gives
			// UIENDROWTOURNAMENT. Subclasses with no such member are not placed.
			if (Enum.TryParse("UI" + type.Name.Substring("UIPopup".Length).ToUpperInvariant(), out id))
				((UIPopup)Add(type, canvasPopup.popups.transform, type.Name)).id = id;
		}

		CanvasMainscreen mainscreen = Add<CanvasMainscreen>(null, "CanvasMainscreen");
		mainscreen.container.AddComponent<UIAutoResize>();
		mainscreen.GetComponent<RectTransform>().sizeDelta = new Vector2(640, 1136);
		// Screens the sub-header reaches that have no view class of their own.
		foreach (UIManager.UIMENU id in new[] { UIManager.UIMENU.UICUSTOMIZE, UIManager.UIMENU.UISHOP, UIManager.UIMENU.UIGIFTMACHINE })
			Add<UIView>(mainscreen.content.transform, id.ToString()).id = id;
		foreach (Type type in Types<UIView>())
		{
			UIManager.UIMENU id;
			// Same naming rule as for popups: UIViewQuestions gives UIQUESTIONS. View types with
			// no matching UIMENU member are not placed on the canvas.
			if (!Enum.TryParse("UI" + type.Name.Substring("UIView".Length).ToUpperInvariant(), out id))
				continue;
			UIView view = (UIView)Add(type, mainscreen.content.transform, type.Name);
			view.id = id;
			// The controller is looked up by name in UIController's assembly: UIViewQuestions
			// pairs with UIControllerQuestions, which goes on the same object with the same id. If
			// no such class exists, the view gets no controller.
			Type controller = typeof(UIController).Assembly.GetType("UIController" + type.Name.Substring("UIView".Length));
			if (controller != null)
				((UIController)view.gameObject.AddComponent(controller)).id = id;
		}
		// Created before the templates, because they are parented to it.
		mainscreen.subHeader = Add<UISubHeader>(mainscreen.transform, "subHeader");
		foreach (KeyValuePair<Type, UIManager.UIMENU[]> template in templateIds)
		{
			// Types whose name starts with UISubHeader go under the sub-header; every other
			// template goes under the canvas's header.
			Transform parent = template.Key.Name.StartsWith("UISubHeader") ? mainscreen.subHeader.transform : mainscreen.header.transform;
			((UITemplate)Add(template.Key, parent, template.Key.Name)).ids = template.Value.ToList();
		}
		mainMenu = Add<UIMainMenu>(mainscreen.transform, "UIMainMenu");

		CanvasManager canvasManager = Add<CanvasManager>(null, "CanvasManager");
		canvasManager.canvasPopup = canvasPopup;
		canvasManager.canvasMainscreen = mainscreen;

		// Runs only after every view and controller is placed, since it fetches them by id through
		// the UIManager singleton.
		fillScene(mainscreen);
		// Runs last, so the art check also covers the components that fillScene adds.
		foreach (Component component in Everything())
			blankArt(component);
	}

	/// <summary>What the scene's inspector would have set: prefabs, lists of slots and their children.</summary>
	static void fillScene(CanvasMainscreen mainscreen)
	{
		UIControllerGameList gameList = Controller<UIControllerGameList>(UIManager.UIMENU.UIGAMELIST);
		// Each Prefab call makes its own separate object under the inactive prefabs root.
		gameList.prefabGame = Prefab<UIGameListSlotGame>().gameObject;
		gameList.prefabTournament = Prefab<UIGameListSlotTournament>().gameObject;
		gameList.prefabFreeSlot = Prefab<UIGameListSlot>().gameObject;

		Controller<UIControllerQuestions>(UIManager.UIMENU.UIQUESTIONS).prefabCard = Prefab<UICard>().gameObject;
		// Every answer button under the questions view, inactive ones included, gets a CanvasGroup
		// unless it already has one.
		foreach (UIButtonAnswer answer in View<UIViewQuestions>(UIManager.UIMENU.UIQUESTIONS).GetComponentsInChildren<UIButtonAnswer>(true).Where(answer => answer.GetComponent<CanvasGroup>() == null))
			answer.gameObject.AddComponent<CanvasGroup>();

		UIControllerRowScore rowScore = Controller<UIControllerRowScore>(UIManager.UIMENU.UIROWSCORE);
		rowScore.prefabRound = Prefab<UIRowScoreRound>().gameObject;
		rowScore.prefabRound.GetComponent<UIRowScoreRound>().prefabScore = Prefab<UIScore>().gameObject;
		rowScore.prefabBtnPlay = Prefab<UIButtonText>().gameObject;
		// The round rows and their play button fade.
		rowScore.prefabRound.AddComponent<CanvasGroup>();
		rowScore.prefabBtnPlay.AddComponent<CanvasGroup>();
		UIControllerRowTournament rowTournament = Controller<UIControllerRowTournament>(UIManager.UIMENU.UIROWTOURNAMENT);
		rowTournament.prefabRound = Prefab<UIRowTournamentRound>().gameObject;
		// The tournament round reuses the very same UIScore prefab object that the row-score round
		// holds.
		rowTournament.prefabRound.GetComponent<UIRowTournamentRound>().prefabScore = rowScore.prefabRound.GetComponent<UIRowScoreRound>().prefabScore;
		rowTournament.prefabBtnPlay = rowScore.prefabBtnPlay;
		rowTournament.prefabRound.AddComponent<CanvasGroup>();
		// This is the same button prefab that got a CanvasGroup above, and the check keeps it from
		// getting a second one.
		if (rowTournament.prefabBtnPlay.GetComponent<CanvasGroup>() == null)
			rowTournament.prefabBtnPlay.AddComponent<CanvasGroup>();

		UIControllerTrophies trophies = Controller<UIControllerTrophies>(UIManager.UIMENU.UITROPHIES);
		// Prefab<RectTransform> adds no component; Add hands back the new object's own transform.
		trophies.prefabCase = Prefab<RectTransform>().gameObject;
		trophies.prefabTrophy = Prefab<UIViewTrophiesSocle>().gameObject;

		UIHeaderQuestions headerQuestions = mainscreen.header.GetComponentInChildren<UIHeaderQuestions>(true);
		// Two separate objects, both named Text under the prefabs root.
		headerQuestions.prefabLblGold = Prefab<Text>().gameObject;
		headerQuestions.prefabLblJoker = Prefab<Text>().gameObject;

		UIFRIEND friend = Prefab<UIFRIEND>();
		Children<Text>(friend.transform, "Name", "ScoreText");
		Children<Button>(friend.transform, "BtnRemove", "BtnChallenge");
		Children<Image>(friend.transform, "Picture");
		View<UIViewFriendsList>(UIManager.UIMENU.UIFRIENDSLIST).FriendPrefab = friend.gameObject;

		UIViewCategories categories = View<UIViewCategories>(UIManager.UIMENU.UICATEGORIES);
		// Card1 to Card3 sit under the container, each with a Text child and a Symbol child, and
		// they join categoryCards in that order.
		foreach (Button card in Children<Button>(categories.container.transform, "Card1", "Card2", "Card3"))
		{
			Children<Text>(card.transform, "Text");
			Children<Image>(card.transform, "Symbol");
			categories.categoryCards.Add(card.gameObject);
		}
		// The decks hang directly under the view, not under its container.
		Controller<UIControllerCategories>(UIManager.UIMENU.UICATEGORIES).decks.AddRange(Children<UIButtonText>(categories.transform, "Deck1", "Deck2", "Deck3"));
		Controller<UIControllerCategories>(UIManager.UIMENU.UICATEGORIES).wheel.scrollingSpeed = 1200;

		UIViewStatistics statistics = View<UIViewStatistics>(UIManager.UIMENU.UISTATISTICS);
		statistics.CategoryContainerList = new List<Transform>();
		// Seven containers, Category1 to Category7, each holding Name and Stat texts and a
		// Progress image, listed in order.
		for (int i = 1; i <= 7; i++)
		{
			Transform container = new GameObject("Category" + i).transform;
			container.SetParent(statistics.transform);
			Children<Text>(container, "Name", "Stat");
			Children<Image>(container, "Progress");
			statistics.CategoryContainerList.Add(container);
		}

		// Names("Slot", 10) gives Slot1 to Slot10; the loop below also gives each slot an Image.
		View<UIViewRanking>(UIManager.UIMENU.UIRANKING).slotsRank.AddRange(Children<UIViewRankingSlot>(View<UIViewRanking>(UIManager.UIMENU.UIRANKING).transform, Names("Slot", 10)));
		foreach (UIViewRankingSlot slot in View<UIViewRanking>(UIManager.UIMENU.UIRANKING).slotsRank)
			slot.gameObject.AddComponent<Image>();
		UIViewRedeem redeem = View<UIViewRedeem>(UIManager.UIMENU.UIREDEEM);
		// The list keeps the Active child of each step button, not the button itself.
		redeem.ActiveStepsList = Children<Button>(redeem.transform, "Step1", "Step2").Select(step => Add<RectTransform>(step.transform, "Active").gameObject).ToList();
		redeem.BtnRedeem.gameObject.AddComponent<UIButtonText>();
		UIViewRowTournament viewRowTournament = View<UIViewRowTournament>(UIManager.UIMENU.UIROWTOURNAMENT);
		viewRowTournament.dotsRight.AddRange(Children<Image>(viewRowTournament.transform, Names("Life", 3)));
		// Taken from the CanvasPopup singleton's popups, inactive ones included.
		UIPopupEndRowTournament endRowTournament = Singleton<CanvasPopup>.Instance.popups.GetComponentInChildren<UIPopupEndRowTournament>(true);
		endRowTournament.dotsRight.AddRange(Children<Image>(endRowTournament.transform, Names("Life", 3)));
		// Every UICamembert built so far, prefabs included, gets
		// UserCurrencyManager.CAMEMBERT_FULL slices named from Slice1 upward.
		foreach (UICamembert camembert in Everything().OfType<UICamembert>())
			camembert.slices.AddRange(Children<RectTransform>(camembert.transform, Names("Slice", UserCurrencyManager.CAMEMBERT_FULL)).Select(slice => slice.gameObject));
	}

	static string[] Names(string prefix, int count)
	{
		// Numbering starts at 1: Names("Life", 3) gives Life1, Life2, Life3, and a count of 0
		// gives an empty array.
		return Enumerable.Range(1, count).Select(i => prefix + i).ToArray();
	}

	static IEnumerable<Type> Types<T>()
	{
		// Returns the concrete subclasses of T in UIManager's assembly, T itself excluded, in the
		// order the assembly lists them.
		return typeof(UIManager).Assembly.GetTypes().Where(type => typeof(T).IsAssignableFrom(type) && !type.IsAbstract && type != typeof(T));
	}

	static IEnumerable<Component> Everything()
	{
		// Every component under every root, inactive objects included, read lazily each time it is
		// enumerated.
		return roots.SelectMany(root => root.GetComponentsInChildren<Component>(true));
	}

	static T Controller<T>(UIManager.UIMENU id) where T : UIController
	{
		// Throws an invalid cast if the controller registered for the id is of another type.
		return (T)Singleton<UIManager>.Instance.getController(id);
	}

	static T View<T>(UIManager.UIMENU id) where T : UIView
	{
		return (T)Singleton<UIManager>.Instance.getView(id);
	}

	static T Add<T>(Transform parent, string name) where T : Component
	{
		return (T)Add(typeof(T), parent, name);
	}

	static Component Add(Type type, Transform parent, string name)
	{
		GameObject go = new GameObject(name);
		// Parentless objects are remembered as roots so that Everything can reach them.
		if (parent != null)
			go.transform.SetParent(parent);
		else
			roots.Add(go);
		// Popups get their CanvasGroup before the popup component itself is added.
		if (typeof(UIPopup).IsAssignableFrom(type))
			go.AddComponent<CanvasGroup>();
		// A transform cannot be added as a component, so the object's own transform is returned
		// instead.
		return type == typeof(RectTransform) ? go.transform : go.AddComponent(type);
	}

	static T Prefab<T>() where T : Component
	{
		return Add<T>(prefabs, typeof(T).Name);
	}

	static List<T> Children<T>(Transform parent, params string[] names) where T : Component
	{
		return names.Select(name => Add<T>(parent, name)).ToList();
	}

	/// <summary>Missing art is a blank placeholder: every sprite field still empty gets one named after the field.</summary>
	static void blankArt(Component component)
	{
		// Only public instance fields whose declared type is exactly Sprite are filled; properties
		// and non-public fields are left alone.
		foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			// A field named iconGold would get a 1-by-1 sprite whose texture is also named
			// iconGold, with its pivot at the corner.
			if (field.FieldType == typeof(Sprite) && field.GetValue(component) == null)
				field.SetValue(component, Sprite.Create(new Texture2D(1, 1) { name = field.Name }, new Rect(0, 0, 1, 1), Vector2.zero));
		}
	}
}
