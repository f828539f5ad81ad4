/*
 * Replays a game as a timed stream of server step messages. Start sends the game-start operation
 * and launches PlayGame, which runs PlayRound again and again until the main game reports its end.
 * Each round waits for a round message, then dispatches its steps at their scheduled times to the
 * network listeners registered for their message types. Fastforward stops both coroutines and ends
 * the game at once. Exceptions from event subscribers and step handlers are logged instead of
 * stopping the coroutine.
 */
using System;
using System.Collections.Generic;
using Common;
using DG.Tweening;
using GodNetClient;
using GodNetClient.NetCore;
using UnityEngine;

public class GamePlayRequestRoundYieldObj:CustomYieldInstruction
{
    /// <summary>
    /// Keeps a coroutine suspended while no round message is queued.
    /// </summary>
    public override bool keepWaiting => MeManager.MainGame.RoundMsgList.Count == 0;
}

public class GamePlayManager : MonoBehaviour
{
    public static GamePlayManager Instance;

    private int RoundIndex;
    private int StepIndex;

    private bool Started;
    private bool myBusy;

    private Coroutine myPlayCoro;
    private Coroutine myRoundCoro;
    public bool IsGameEnd;

    public event Action OnGameStart;
    public event Action OnRoundEnd;
    public event Action OnGameEnd;

    private void Awake() {
        Instance = this;
    }

    void OnDestroy() {
        Instance = null;
    }

    void Start() {
        OperPlayerGameStart.DoOperation(MeManager.MainGame.Container.Id);
        myPlayCoro = StartCoroutine(PlayGame());
    }

    public void Fastforward() {
        if (myPlayCoro != null) {
            StopCoroutine(myPlayCoro);
        }
        if(myRoundCoro != null) {
            StopCoroutine(myRoundCoro);
        }

        GameEnd();
    }

    public System.Collections.IEnumerator PlayGame() {
        Started = true;
        try {
            OnGameStart?.Invoke();
        }
        catch (Exception ex) {
            LogUtils.Exception(ex, $"GamePlayManager OnGameStart exception");
        }

        while (true) {
            if (MeManager.MainGame.GameEnd.IsGameEnd) {
                GameEnd();
                break;
            }
            myRoundCoro = StartCoroutine(PlayRound());
            // Waiting on the round coroutine keeps rounds strictly sequential, and the end check
            // runs again before each new round.
            yield return myRoundCoro;
        }
    }

    private void GameEnd() {
        IsGameEnd = true;
        try {
            OnGameEnd?.Invoke();
        } catch (Exception ex) {
            LogUtils.Exception(ex, $"GamePlayManager OnGameEnd exception");
        }
    }

    public HashSet<int> StepEntitySet = new HashSet<int>();
    public System.Collections.IEnumerator PlayRound() {
        var roundMsg = MeManager.MainGame.GetRoundMsg();
        // With no queued round, a destroyed game stops every coroutine here and clears the game;
        // otherwise the coroutine waits for a message and fetches again.
        if (roundMsg == null) {
            if (MeManager.MainGame.GameDestroyed) {
                StopAllCoroutines();
                MeManager.Instance.Game = null;
                yield break;
            }
            yield return new GamePlayRequestRoundYieldObj();
            roundMsg = MeManager.MainGame.GetRoundMsg();
        }
        float roundStartTime = Time.time;
        foreach (var stepMsg in roundMsg.StepList) {
            // Step times are offsets from the round start in seconds, and only the remainder is
            // waited: Time 2.0 with 0.5 s elapsed waits 1.5 s, and a step already due runs at
            // once.
            var time = Mathf.Max(0, stepMsg.Time - (Time.time - roundStartTime));
            if (time > 0) {
                yield return new WaitForSeconds(time);
            }
            var command = stepMsg.MsgType;
            var msg = SerializeUtils.DeserializeSafe(stepMsg.Data);
            try {
                // Each step is handed to the listener for its message type as though it had
                // arrived from the network.
                MyNetwork.Instance.Network.GetMsgListener(command).Invoke(new NetMessage(){ data = msg });
            }
            catch (Exception ex) {
                LogUtils.Exception(ex, $"GamePlayManager handle msgType:{command} exception");
            }
        }
        try {
            OnRoundEnd?.Invoke();
        }
        catch (Exception ex) {
            LogUtils.Exception(ex, $"GamePlayManager OnRoundEnd exception");
        }
    }
}
