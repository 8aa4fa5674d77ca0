using System;
using System.Collections;
using UnityEngine;

public class ScreenManager : MonoBehaviour
{
    // the table stages follow the game ids 0..9
    public enum StateGame
    {
        LOGIN, MENU, ROOM, PHOM, TLMN, XITO, MAUBINH, BACAY, LIENG, SAM, JOKER17, POKER, CHAN
    }

    public GameObject[] prefabStages;
    public LoginController login;
    public MenuController menu;
    public RoomController room;
    public StageController currentStage;
    public CasinoController currentCasino;
    public StateGame stateGame;
    public StateGame backState;

    public void OpenStage(StateGame state)
    {
        OpenStage(state, null);
    }

    public void OpenStage(StateGame state, Action onDone)
    {
        if (currentStage != null)
        {
            Destroy(currentStage.gameObject);
        }
        GameObject stage = Instantiate(prefabStages[(int)state]);
        stage.transform.SetParent(transform, false);
        currentStage = stage.GetComponent<StageController>();
        currentCasino = currentStage as CasinoController;
        // a table goes back to the screen it was opened from, a screen to the one before it
        backState = state > StateGame.ROOM ? stateGame : (StateGame)Math.Max(0, (int)state - 1);
        stateGame = state;
        NetworkUtil.GI().hold = true;
        StartCoroutine(afterStart(onDone));
    }

    // the stage's Start runs in the next frame; onDone waits for it
    IEnumerator afterStart(Action onDone)
    {
        yield return null;
        NetworkUtil.GI().hold = false;
        if (onDone != null) onDone();
    }

    public void SetCasino(int gameID, int numberPlayer, Action onLoaded)
    {
        OpenStage(StateGame.PHOM + gameID, onLoaded);
    }

    public void backButtonHandle()
    {
        if (stateGame == StateGame.ROOM)
        {
            OpenStage(backState);
        }
        // on a table it asks the server to leave: onResponseExit or my onUserExitTable answers
        else if (currentCasino != null)
        {
            SendData.onExitTable();
        }
    }
}
