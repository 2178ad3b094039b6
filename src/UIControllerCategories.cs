using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Deals the round's categories before the questions. A round the player has not started yet
/// first takes the player's favourite category (a tap on its card); the server then fills the
/// round, giving the favourite the extra card. The wheel lands on the category played first, the
/// decks go onto the category cards and play opens the questions.
/// </summary>
public class UIControllerCategories : UIController
{
	public enum MODE
	{
		BEGINNING,
		NORMAL,
		GAME,
		TOURNAMENT
	}

	/// <summary>
	/// Set before navigating here: NORMAL for a match round, TOURNAMENT for a tournament round.
	/// </summary>
	public static UIControllerCategories.MODE currentMode;

	/// <summary>
	/// One deck per category card, in card order.
	/// </summary>
	public List<UIButtonText> decks = new List<UIButtonText>();
	public UIWheelCategories wheel;
	/// <summary>
	/// The category ids of the cards, in the order the view filled them (the server may reorder the
	/// round's categories once the favourite is chosen).
	/// </summary>
	List<int> cardCategories = new List<int>();

	public UIViewCategories getView()
	{
		return base.getView() as UIViewCategories;
	}

	public override void refresh()
	{
		// Empty until the deal, which also keeps the wheel's pointer input open until then.
		UIControllerQuestions.categories = new List<Category>();
		cardCategories = getCardCategories();
		wheel.refresh();
	}

	public override void begin()
	{
		// begin runs again when the view regains focus; the deal is done only once.
		if (UIControllerQuestions.categories.Count == 0 && !needsFavorite())
			deal();
	}

	public void OnClickBtnCategory1()
	{
		selectFavorite(0);
	}

	public void OnClickBtnCategory2()
	{
		selectFavorite(1);
	}

	public void OnClickBtnCategory3()
	{
		selectFavorite(2);
	}

	/// <summary>
	/// The cards stay locked while the request runs; a failure unlocks them for another pick.
	/// </summary>
	void selectFavorite(int index)
	{
		if (!needsFavorite())
			return;
		setCardsActive(false);
		int idCategory = cardCategories[index];
		Task task;
		if (currentMode == MODE.TOURNAMENT)
			task = Singleton<TournamentManager>.Instance.selectFavoriteCategory(idCategory);
		else
			task = Singleton<GameManager>.Instance.selectFavoriteCategory(idCategory);
		Singleton<CanvasManager>.Instance.canvasServerInfo.setTaskEvent(task, new List<ServerInfoBehaviour> { new ServerInfoBehaviourOk() });
		task.onTaskSucceeded += (Task sender) => {
			deal();
		};
		task.onTaskFailed += (Task sender, Error error) => {
			setCardsActive(true);
		};
	}

	bool needsFavorite()
	{
		if (currentMode == MODE.TOURNAMENT)
			return Singleton<TournamentManager>.Instance.getState() == GameConfig.TOURNAMENT_USER_STATE.SELECT_FAVORITE_CATEGORY;
		Game game = Singleton<GameManager>.Instance.currentGame;
		return game.getLastRound().getAnswerState(game.myIndex()) == GameConfig.GAME_ANSWER_STATE.NONE;
	}

	/// <summary>
	/// Queues the round's categories for the questions, most questions first, so the favourite
	/// gets the 3 cards and the others 2 each. Each deck shows its card's question count.
	/// </summary>
	void deal()
	{
		List<Category> categories;
		if (currentMode == MODE.TOURNAMENT)
		{
			TournamentGame game = Singleton<TournamentManager>.Instance.currentGame;
			categories = game.getLastRound().getCategories(game.myIndex());
		}
		else
		{
			Game game = Singleton<GameManager>.Instance.currentGame;
			categories = game.getLastRound().getCategories(game.myIndex());
		}
		UIControllerQuestions.categories = categories.OrderByDescending(category => getQuestions(category.getId()).Count).ToList();

		for (int i = 0; i < decks.Count; i++)
		{
			decks[i].label.text = getQuestions(cardCategories[i]).Count.ToString();
			getView().moveDeck(decks[i], getView().categoryCards[i]);
		}
		Singleton<AudioManager>.Instance.playAudio("24_Distribution_Cards");

		wheel.idCategoryToSelect = UIControllerQuestions.categories[0].getId();
		wheel.begin();
		wheel.animStopWheel();
		getView().enableBtnPlay();
	}

	/// <summary>
	/// The category ids of the round, in the order the view fills the cards.
	/// </summary>
	List<int> getCardCategories()
	{
		if (currentMode == MODE.TOURNAMENT)
			return Singleton<TournamentManager>.Instance.getCurrentGame().getAvailableCategories();
		return Singleton<GameManager>.Instance.currentGame.getLastRound().getAvailableCategories();
	}

	List<Question> getQuestions(int idCategory)
	{
		if (currentMode == MODE.TOURNAMENT)
			return Singleton<TournamentManager>.Instance.currentGame.getQuestionsByCategory(idCategory);
		return Singleton<GameManager>.Instance.currentGame.getQuestionsByCategory(idCategory);
	}

	void setCardsActive(bool value)
	{
		foreach (GameObject card in getView().categoryCards)
			card.GetComponent<Button>().interactable = value;
	}

	public void play()
	{
		Singleton<UIManager>.Instance.goTo(UIManager.UIMENU.UIQUESTIONS, UIManager.DIRECTION.RIGHT);
	}
}
