/*
 * Runs a timed quiz round. Categories are taken from the static list one at a time, each becomes a
 * set of cards shown in order, and answers are recorded by question id until the categories run
 * out or the timer reaches zero. The static currentState gates the flow: Update counts down only
 * in QUESTIONS, and gameover sets END so the clock, nextQuestion and canUseJoker stop. refresh
 * resets per-round state, begin waits one second and sets up the first category, and gameover
 * sends the answers to GameManager or TournamentManager. The 50/50 and extra-time jokers each work
 * once per round.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class UIControllerQuestions : UIController {
	public enum STATE{
		START,
		CUTSCENE,
		QUESTIONS,
		FREEZING,
		END
	};
	/// <summary>
	/// Static, so it keeps its last value between rounds. refresh replaces it only in NORMAL mode,
	/// so a tournament round uses whatever value is left from before (60 at start).
	/// </summary>
	[HideInInspector] public static float roundTime = 60f;
	/// <summary>
	/// Shared by all instances. Update and changeTime only run the clock in QUESTIONS, which within
	/// this class only nextQuestion sets.
	/// </summary>
	public static UIControllerQuestions.STATE currentState = UIControllerQuestions.STATE.START;
	public GameObject prefabCard;
	[HideInInspector] public List<UICard> cards = new List<UICard> ();
	/// <summary>
	/// Maps question id to chosen answer index and is sent as-is by gameover; answering the same
	/// question twice would make Dictionary.Add throw.
	/// </summary>
	public Dictionary<int, int> answers = new Dictionary<int, int> ();
	[HideInInspector] public float currentTime = 0;
	[HideInInspector] public int currentScore = 0;
	/// <summary>
	/// Counts cards displayed across all categories of the round, shown against a fixed 7.
	/// </summary>
	[HideInInspector] private int currentCardsPlayed = 0;
	[HideInInspector] private bool hasUseJokerTime = false;
	/// <summary>
	/// True from displayCard until answer, so 50/50 can only be played on a card still awaiting its
	/// answer.
	/// </summary>
	public bool canPlay5050 = false;
	/// <summary>
	/// isJoker5050 marks 50/50 as active on the current card; hasUseJoker5050 keeps it to one use
	/// per round.
	/// </summary>
	[HideInInspector] public bool isJoker5050 = false;
	[HideInInspector] private bool hasUseJoker5050 = false;
	[HideInInspector] public UICard currentCard;
	/// <summary>
	/// Static queue of the categories left in the round; setupQuestionsForNextCategory removes them
	/// from the front.
	/// </summary>
	[HideInInspector] public static List<Category> categories;
	[HideInInspector] public Category currentCategory;
	public GameObject timeUpText;
	public UIViewQuestions getView(){
		return base.getView () as UIViewQuestions;
	}
	public UIHeaderQuestions getHeader(){
		return base.getHeader () as UIHeaderQuestions;
	}

	void Update () {
		if (currentState == UIControllerQuestions.STATE.QUESTIONS) {
			changeTime(-Time.deltaTime);
		}
	}

	/// <summary>
	/// roundTime is updated before it is copied into currentTime, so the settings value applies to
	/// this round.
	/// </summary>
	public override void refresh(){
		if (UIControllerCategories.currentMode == UIControllerCategories.MODE.NORMAL) {
			roundTime = Singleton<GameManager>.Instance.currentGame.settings.getRoundTime();
		}
		currentTime = UIControllerQuestions.roundTime;
		refreshTime ();
		this.currentCardsPlayed = 0;
		answers.Clear ();
		hasUseJokerTime = false;
		canPlay5050 = false;
		isJoker5050 = false;
		hasUseJoker5050 = false;
		currentScore = 0;
		this.getView ().containerJokers.reset ();
	}

	// Use this for initialization
	public override void begin () {
		// The clock doesn't run in START, so the one-second wait and the card setup cost no round
		// time.
		currentState = UIControllerQuestions.STATE.START;
		refreshScore ();
		refreshTime ();
		refreshCardCounter ();
		GameObjectUtils.DestroyChildren (getHeader().cards.transform);
		StartCoroutine (launchFirstCategory());
		timeUpText.SetActive (false);
	}

	public IEnumerator launchFirstCategory(){
		yield return new WaitForSeconds(1);
		this.setupQuestionsForNextCategory ();
	}

	public void setupQuestionsForNextCategory(){
		// Running out of categories is how a round normally ends.
		if (categories.Count == 0) {
			gameover ();
			return;
		}
		currentCategory = categories [0];
		cards.Clear ();
		GameObjectUtils.DestroyChildren (getHeader().cards.transform);
		List<Question> questions = new List<Question>();
		int nbQuestions = 0;
		// Normal mode takes its count from getTotalQuestions, based on the categories left before
		// this one is removed; tournament mode uses every question of the category.
		if (UIControllerCategories.currentMode == UIControllerCategories.MODE.NORMAL) {
			questions= Singleton<GameManager>.Instance.currentGame.getQuestionsByCategory (currentCategory.getId());
			nbQuestions= getTotalQuestions();
		}
		if (UIControllerCategories.currentMode == UIControllerCategories.MODE.TOURNAMENT) {
			questions= Singleton<TournamentManager>.Instance.currentGame.getQuestionsByCategory (currentCategory.getId());
			nbQuestions= questions.Count;
		}
		// Indices past the questions found are skipped with a warning, so fewer cards than
		// nbQuestions may appear.
		for (int i = 0; i < nbQuestions; i++) {
			if (i >= questions.Count) {
				Debug.LogWarning ("Questions: No questions found at:" + i);
				continue;
			}
			Question question = questions [i];
			UICard card = createCard (this.prefabCard);
			card.question = question;
			card.category = Singleton<GameManager>.Instance.getCategory (card.question.getCategory ().getId ());
			card.reset ();
			card.deactive ();
			card.refresh ();
			cards.Add (card);
		}
		// The category is removed only after the cards are built, since getTotalQuestions counts
		// it as still remaining.
		categories.RemoveAt (0);
		StartCoroutine(getView ().displayQuestions ());

	}

	/// <summary>
	/// Gives the cards per category in normal mode from the categories remaining. Starting with 3,
	/// the round plays 3, then 2, then 2 (for 1 left), 7 cards in all, matching the /7 counter. A
	/// count of 0 or more than 3 gives no cards.
	/// </summary>
	int getTotalQuestions(){
		switch (UIControllerQuestions.categories.Count) {
		case 3:
			return 3;
		case 2:
			return 2;
		case 1:
			return 2;
		default:
			return 0;
		}
	}

	public void deactive(){
		if (this.currentCard != null) {
			this.currentCard.deactive ();
		}
		this.getView().deactiveBtns ();
	}

	public void blockBtns(){
		if (this.currentCard != null) {
			this.currentCard.button.interactable = false;
		}
		this.getView().blockBtns ();
	}

	public UICard createCard(GameObject prefab){
		GameObject cardObject = GameObject.Instantiate (prefab);
		// SetParent keeps the world position, so local position and scale are reset to put the
		// card at the container's origin at unit size.
		cardObject.transform.SetParent (this.getHeader().cards.transform);
		cardObject.transform.localPosition = Vector3.zero;
		cardObject.transform.localScale = Vector3.one;
		return cardObject.GetComponent<UICard>();
	}

	/// <summary>
	/// currentCard is set to the last available card only to test whether one exists; showDeck then
	/// displays the first available card, which replaces it. With none left, the next category is
	/// set up or the game ends.
	/// </summary>
	public void newDeck(){
		currentCard = this.getLastAvailableCard();
		if (currentCard == null) {
			setupQuestionsForNextCategory();
			return;
		}
		showDeckNormal ();
	}

	public void showDeckNormal(){
		StartCoroutine (this.showDeck (cards));
	}

	/// <summary>
	/// Waits a frame after deactivating the buttons, then deactivates every available card and
	/// displays the first.
	/// </summary>
	protected IEnumerator showDeck(List<UICard> listCards){
		deactive ();
		yield return 0;
		int i = 0;
		foreach(UICard card in listCards){
			if (!card.isAvailable()) {
				continue;
			}
			card.deactive ();
			if (i == 0) {
				this.displayCard (card);
			}
			i++;
		}
		yield return 0;
	}

	/// <summary>
	/// Deactivates the current card and shows the next available card after it. When none follow,
	/// newDeck checks the whole list or moves on. If currentCard is not in cards, only the state
	/// changes.
	/// </summary>
	public void nextQuestion(){
		if (currentState == UIControllerQuestions.STATE.END) {
			return;
		}
		currentState = UIControllerQuestions.STATE.QUESTIONS;
		for (int i = 0; i < cards.Count; i++) {
			if (cards [i] == this.currentCard) {
				cards [i].deactive ();
				for (int j = i + 1; j < cards.Count; j++) {
					if (cards [j].isAvailable ()) {
						displayCard (cards [j]);
						return;
					}
				}
				this.newDeck ();
				return;
			}
		}
	}

	/// <summary>
	/// Each display counts toward the card counter and reopens 50/50 for this card.
	/// </summary>
	public void displayCard(UICard card){
		currentCard = card;
		currentCard.active ();
		currentCard.display ();
		this.refreshBtnsAnswer();
		this.refreshBtnsJoker ();
		canPlay5050 = true;
		currentCardsPlayed ++;
		refreshCardCounter ();
	}

	public void answer(int indexAnswer){
		currentCard.indexAnswer = indexAnswer;
		// The answer is recorded before scoring and is compared with the question's right_answer
		// integer.
		answers.Add (currentCard.question.getId (), indexAnswer);
		int solution = currentCard.question.getInt ("right_answer");
		bool isGoodAnswer = indexAnswer == solution;
		this.changeScore (isGoodAnswer);
		blockBtns ();
		// Clearing both flags means 50/50 stays closed until the next card is displayed, and that
		// card starts with normal answer buttons.
		canPlay5050 = false;
		isJoker5050 = false;
		StartCoroutine (getView().answer (isGoodAnswer, currentCard, indexAnswer, solution, this.getHeader().score.gameObject));
	}

	/// <summary>
	/// Submits the answers: to the match in normal mode; in tournament mode to the current round,
	/// which is then closed before its end popup shows.
	/// </summary>
	public void gameover(){
		this.getView ().gameover ();
		// END is set first so the clock, nextQuestion and canUseJoker stop before the request is
		// sent.
		currentState = UIControllerQuestions.STATE.END;
		this.deactive ();
		Task task = null;
		if (UIControllerCategories.currentMode == UIControllerCategories.MODE.NORMAL) {
			// The round index is captured for the end popup before submission, and each listed
			// server error code gets its own popup behaviour.
			UIPopupEndRow.gameRoundIndex = Singleton<GameManager>.Instance.currentGame.getLastRoundIndex ();
			task = Singleton<GameManager>.Instance.answerQuestions (answers, 0);
			Singleton<CanvasManager> .Instance.canvasServerInfo.setTaskEvent (task,new List<ServerInfoBehaviour>{ 
				new ServerInfoBehaviourMissingGame ("MISSING_GAME", Singleton<GameManager>.Instance.currentGame),
				new ServerInfoBehaviourCancel ("ROUND_TIME_UP").setTxtBtn1 (TextManager.GetText ("error_popup_btn_ok").ToUpper ()),
				new ServerInfoBehaviourCancel ("USER_CANT_PLAY").setTxtBtn1 (TextManager.GetText ("error_popup_btn_ok").ToUpper ()),
				new ServerInfoBehaviourCancel ("OPPONENT_GIVE_UP").setTxtBtn1 (TextManager.GetText ("error_popup_btn_ok").ToUpper ()),
				new ServerInfoBehaviourCancel ("USER_NOT_IN_GAME").setTxtBtn1 (TextManager.GetText ("error_popup_btn_ok").ToUpper ()),
				new ServerInfoBehaviourCancel ("DEFY_NOT_AVAILABLE").setTxtBtn1 (TextManager.GetText ("error_popup_btn_ok").ToUpper ()),
				new ServerInfoBehaviourRetryCancelHome ()
			});
			task.onTaskSucceeded += (Task obj) => {
				Singleton<UIManager>.Instance.popupShow(UIManager.UIPOPUP.UIENDROW);
			};
		}
		if (UIControllerCategories.currentMode == UIControllerCategories.MODE.TOURNAMENT) {
			// Tournament rounds store getIndex() - 1 for the end popup, and finishGame runs only
			// after the answers have been accepted.
			UIPopupEndRowTournament.gameRoundIndex = Singleton<TournamentManager>.Instance.getCurrentGame ().getIndex () - 1;
			task = Singleton<TournamentManager>.Instance.answerQuestions (answers, 0);
			Singleton<CanvasManager> .Instance.canvasServerInfo.setTaskEvent (task, new List<ServerInfoBehaviour>{ new ServerInfoBehaviourRetryCancelHome () });
			task.onTaskSucceeded += (Task obj) => {
				Task end = Singleton<TournamentManager>.Instance.finishGame ();
				Singleton<CanvasManager> .Instance.canvasServerInfo.setTaskEvent (end, new List<ServerInfoBehaviour>{ new ServerInfoBehaviourRetryCancelHome () });
				end.onTaskSucceeded += (Task sender) => {
					Singleton<UIManager>.Instance.popupShow(UIManager.UIPOPUP.UIENDROWTOURNAMENT);
				};
			};
		}

		// Makes the game list refresh from the server at its next begin.
		Singleton<QuizEngineManager> .Instance.needDispatchRefresh = true;
		Singleton<BgSound>.Instance.OnMatchEnd();
		Singleton<UISubHeader>.Instance.ChanceBgBanner(UISubHeader.BgBannerStatus.Banner1);
		Singleton<AudioManager>.Instance.playAudio ("36_Jingle_Wait_Round", 0.5f);
	}

	public void TimeOver(){
		timeUpText.SetActive (true);
		gameover ();
	}

	/// <summary>
	/// Requires a displayed, unanswered card and no earlier 50/50 this round; the joker use and the
	/// gold animation happen before the buttons refresh.
	/// </summary>
	public void joker5050(){
		if (hasUseJoker5050) {
			return;
		}
		if (!canPlay5050) {
			return;
		}
		Singleton<UserJokerManager>.Instance.use ();
		consumeJoker ();
		Singleton<AudioManager>.Instance.playAudio ("29_Joker_50-50", 0.5f);
		this.isJoker5050 = true;
		this.hasUseJoker5050 = true;
		this.refreshBtnsJoker ();
		this.refreshBtnsAnswer ();
		Singleton<Analytics>.Instance.GameplayEvent("UseJoker5050",1);
	}

	/// <summary>
	/// Guarded only by hasUseJokerTime; unlike joker5050, it needs no displayed card.
	/// </summary>
	public void jokerTimer(){
		if (hasUseJokerTime) {
			return;
		}
		Singleton<UserJokerManager>.Instance.use ();
		consumeJoker ();
		Singleton<AudioManager>.Instance.playAudio ("28_Joker_Time", 0.5f);
		// Adds 15 s, capped at roundTime. With a 60 s round and 40 s left, 20 s have passed, so
		// the time becomes 55. With 50 s left only 10 s have passed, so it goes back to 60.
		currentTime = (UIControllerQuestions.roundTime - currentTime) > 15f ? this.currentTime + 15f : UIControllerQuestions.roundTime;
		hasUseJokerTime = true;
		this.refreshBtnsJoker ();
		this.refreshBtnsAnswer ();
		Singleton<Analytics>.Instance.GameplayEvent("UseJokerTimer",1);
	}

	void consumeJoker(){
		this.StartCoroutine(getHeader().consumeGold(1));
	}

	public void changeScore(bool isGoodAnswer){
		if (isGoodAnswer) {
			this.currentScore++;
		}
		refreshScore ();
	}

	public void refreshScore(){
		getHeader().setScore (currentScore);
	}

	public void refreshCardCounter(){
		// The total is fixed at 7, matching a normal three-category round.
		getHeader().txtDeck.text = (this.currentCardsPlayed).ToString () + "/7";
	}

	public void changeTime(float time){
		if (currentState != UIControllerQuestions.STATE.QUESTIONS) {
			return;
		}
		currentTime += time;
		// Reaching zero ends the game once: gameover sets END, so later calls return at the state
		// check.
		if (currentTime <= 0) {
			Singleton<Analytics>.Instance.GameplayEvent("GameoverTimesUp",1);
			TimeOver ();
			return;
		}
		refreshTime ();
	}

	public void refreshTime(){
		getView ().refreshTime (currentTime);
	}

	public void refreshBtnsJoker(){
		UserJoker userJoker = Singleton<UserManager>.Instance.currentUser.joker;
		UIViewQuestions view = getView();
		view.containerJokers.refresh ();
		getHeader().refresh ();
		// Without enough gold for one joker, both buttons are disabled whether or not they were
		// used.
		if (Singleton<UserManager>.Instance.currentUser.currency.getGold () < Singleton<SettingsManager>.Instance.appSettings.getJokerGoldCost ()) {
			view.containerJokers.setActive5050 (false);
			view.containerJokers.setActiveTimer (false);
			return;
		}
		view.containerJokers.setActive5050 (canUseJoker (GameConfig.JOKER.FIFTY_FIFTY));
		view.containerJokers.setActiveTimer (canUseJoker (GameConfig.JOKER.MORE_TIME));
	}

	public void refreshBtnsAnswer(){
		// The 50/50 layout is applied only while all four buttons are interactable, so it isn't
		// redone over an answered or blocked card.
		if (isJoker5050) {
			bool isBtnsBlocked = false;
			for (int i = 0; i < 4; i++) {
				UIButtonAnswer btn = getView().getBtnAnswerById(i);
				if (!btn.button.interactable) {
					isBtnsBlocked = true;
					break;
				}
			}

			if (!isBtnsBlocked) {
				// The shuffled positions 1 to 4 and the right answer are passed to the view's
				// joker5050.
				List<int> idBtnIndex = new List<int>{1,2,3,4};
				idBtnIndex.Shuffle ();
				int solutionIndex = currentCard.question.getInt("right_answer");
				getView().setupBtnsForJoker ();
				getView().joker5050 (idBtnIndex,solutionIndex);
			}
		}
		if (!isJoker5050) {
			getView().refreshBtnsAnswer (currentCard.answersShuffled);
		}
	}

	/// <summary>
	/// Both jokers need a state other than END and at least one available card; each then allows
	/// one use per round.
	/// </summary>
	public bool canUseJoker(GameConfig.JOKER joker){
		if (currentState == UIControllerQuestions.STATE.END) {
			return false;
		}
		switch (joker) {
		case GameConfig.JOKER.FIFTY_FIFTY:
			if (getLastAvailableCard () == null) {
				return false;
			}
			return !hasUseJoker5050;
		case GameConfig.JOKER.MORE_TIME:
			if (getLastAvailableCard () == null) {
				return false;
			}
			return !hasUseJokerTime;
		}
		return false;
	}

	/// <summary>
	/// Returns the last available card in list order, or null when none is available.
	/// </summary>
	public UICard getLastAvailableCard(){
		UICard card = null;
		foreach (UICard c in cards) {
			if (c.isAvailable ()) {
				card = c;
			}
		}
		return card;
	}
}
