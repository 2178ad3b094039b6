/*
 * Shows the running tournament as one game-list row. Its look, its text and its click target all
 * come from the tournament manager's state; refresh and OnClickBtn never read the TournamentGame
 * that setGame stores. A finished tournament opens the tournament end popup, and any other state
 * slides to the tournament screen.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ZenveVik.Utils;

public class UIGameListSlotTournament : UIGameListSlot
{
    public TournamentGame linkedTournamentGame;

    public void setGame(TournamentGame game)
    {
        linkedTournamentGame = game;
    }

    public override void refresh()
    {
        SpriteState spriteState = new SpriteState();

        // Choosing a favourite category, viewing results and finished share the turn sprites and
        // the state colour; any other state takes the waiting look.
        switch (Singleton<TournamentManager>.Instance.getState())
        {
            case GameConfig.TOURNAMENT_USER_STATE.SELECT_FAVORITE_CATEGORY:
            case GameConfig.TOURNAMENT_USER_STATE.VIEW_RESULT:
            case GameConfig.TOURNAMENT_USER_STATE.FINISH:
                button.button.image.sprite = sprTurnNormal;
                spriteState.highlightedSprite = sprTurnNormal;
                spriteState.pressedSprite = sprTurnPressed;
                spriteState.disabledSprite = sprTurnNormal;
                txtState.color = colWaiting;
                break;
            default:
                button.button.image.sprite = sprWaitingNormal;
                spriteState.highlightedSprite = sprWaitingNormal;
                spriteState.pressedSprite = sprWaitingPressed;
                spriteState.disabledSprite = sprWaitingNormal;
                break;
        }

        button.button.spriteState = spriteState;

        txtTitle.text = TextManager.GetText("tournament_title").ToUpper();

        // FINISH keeps the turn look but reads as finished; a state not listed here, unlike in the
        // sprite switch, keeps the previous state text.
        switch (Singleton<TournamentManager>.Instance.getState())
        {
            case GameConfig.TOURNAMENT_USER_STATE.SELECT_FAVORITE_CATEGORY:
            case GameConfig.TOURNAMENT_USER_STATE.VIEW_RESULT:
                txtState.text = TextManager.GetText("game_list_your_turn").ToUpper();
                break;
            case GameConfig.TOURNAMENT_USER_STATE.WAITING:
                txtState.text = TextManager.GetText("game_list_waiting").ToUpper();
                break;
            case GameConfig.TOURNAMENT_USER_STATE.FINISH:
                txtState.text = TextManager.GetText("game_list_finished").ToUpper();
                break;
        }
    }

    public override void OnClickBtn()
    {
        // This is the same FINISH test as in refresh, so a row showing finished opens the end
        // popup.
        if (Singleton<TournamentManager>.Instance.getState() == GameConfig.TOURNAMENT_USER_STATE.FINISH)
            Singleton<UIManager>.Instance.popupShow(UIManager.UIPOPUP.UIENDGAMETOURNAMENT);
        else 
            Singleton<UIManager>.Instance.goTo(UIManager.UIMENU.UIROWTOURNAMENT, UIManager.DIRECTION.RIGHT);
    }
}
