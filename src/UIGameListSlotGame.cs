/*
 * Draws one game-list row for a Game, which setGame must assign before refresh or a click. refresh
 * reads the user's state in that game twice, once for the button sprites and once for the state
 * text. The title is built from the two players, the score and the game type. A click makes the
 * game current, then opens the end-game popup for a finished game or slides to the score screen.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ZenveVik.Utils;

public class UIGameListSlotGame : UIGameListSlot
{
    public Game linkedGame;

    public void setGame(Game game)
    {
        linkedGame = game;
    }

    public override void refresh()
    {
        // It starts empty, so a user state that no case below matches leaves the button with no
        // transition sprites and its current image.
        SpriteState spriteState = new SpriteState();

        switch (linkedGame.getUserState(UserManager.myId()))
        {
            case GameConfig.GAME_USER_STATE.YOUR_TURN:
                button.button.image.sprite = sprTurnNormal;
                spriteState.highlightedSprite = sprTurnNormal;
                spriteState.pressedSprite = sprTurnPressed;
                spriteState.disabledSprite = sprTurnNormal;
                // Only this case sets the state colour; the other cases leave the text colour as
                // it was.
                txtState.color = colWaiting;
                break;
            case GameConfig.GAME_USER_STATE.WAITING:
                button.button.image.sprite = sprWaitingNormal;
                spriteState.highlightedSprite = sprWaitingNormal;
                spriteState.pressedSprite = sprWaitingPressed;
                spriteState.disabledSprite = sprWaitingNormal;
                break;
            case GameConfig.GAME_USER_STATE.WIN:
            case GameConfig.GAME_USER_STATE.LOSE:
            case GameConfig.GAME_USER_STATE.WIN_GIVE_UP:
            case GameConfig.GAME_USER_STATE.LOSE_GIVE_UP:
                button.button.image.sprite = sprWaitingNormal;
                spriteState.highlightedSprite = sprWaitingNormal;
                spriteState.pressedSprite = sprWaitingPressed;
                spriteState.disabledSprite = sprWaitingNormal;
                break;
        }

        // SpriteState is a struct, so it is filled first and then assigned back to the button in
        // one step.
        button.button.spriteState = spriteState;

        string myNickname = linkedGame.getMe().getNickname();
        // The title shows the upper-cased localized label for the user in place of the nickname.
        myNickname = TextManager.GetText("account_nickname_me").ToUpper();
        string opponentNickname = linkedGame.getOpponent().getNickname();

        if (opponentNickname == string.Empty)
            opponentNickname = TextManager.GetText("account_nickname_random");

        txtTitle.text = myNickname + " VS " + opponentNickname;

        // The score is added after the first round, with the user's score first: scores 3 and 1
        // give "<me> VS <opponent> (3-1)".
        if (linkedGame.getLastRoundIndex() > 0)
            txtTitle.text += " (" + linkedGame.getScore(linkedGame.myIndex()) + "-" + linkedGame.getScore(linkedGame.opponentIndex()) + ")";

        // DEFY games put a localized prefix in front of the full title, score included.
        if(linkedGame.getType() == GameConfig.GAME_TYPE.DEFY)
            txtTitle.text = TextManager.GetText("error_request_game_defy_accept_title").ToUpper() + " - " + txtTitle.text;

        switch (linkedGame.getUserState(UserManager.myId()))
        {
            case GameConfig.GAME_USER_STATE.YOUR_TURN:
                txtState.text = TextManager.GetText("game_list_your_turn").ToUpper();
                break;
            case GameConfig.GAME_USER_STATE.WAITING:
                txtState.text = TextManager.GetText("game_list_waiting").ToUpper();
                break;
            case GameConfig.GAME_USER_STATE.WIN:
            case GameConfig.GAME_USER_STATE.LOSE:
            case GameConfig.GAME_USER_STATE.WIN_GIVE_UP:
            case GameConfig.GAME_USER_STATE.LOSE_GIVE_UP:
                txtState.text = TextManager.GetText("game_list_finished").ToUpper();
                break;
        }

        // Hours is only the hours part of the span, so 26 h 5 min left gives the values 02 and 05.
        System.TimeSpan timeSpan = linkedGame.dateExpire - System.DateTime.Now;

        // The time left is added only for unfinished games whose expiry is still ahead.
        if (!linkedGame.isFinihed() && timeSpan.TotalSeconds > 0)
            txtState.text += " " + StringUtils.Format(TextManager.GetText("game_list_time"), timeSpan.Hours.ToString("00"), timeSpan.Minutes.ToString("00"));
    }

    public override void OnClickBtn()
    {
        Singleton<GameManager>.Instance.setCurrentGame(linkedGame, false);

        if (linkedGame.isFinihed())
            Singleton<UIManager>.Instance.popupShow(UIManager.UIPOPUP.UIENDGAME);
        else 
            Singleton<UIManager>.Instance.goTo(UIManager.UIMENU.UIROWSCORE, UIManager.DIRECTION.RIGHT);
    }
}
