/*
 * Shows system broadcast messages. For each message from BroadcastManager it sets the text,
 * activates the content and restarts both the fade-in and fade-out tweens; the content is hidden
 * when the fade-out completes. A new message restarts both tweens, so only the latest text is
 * shown.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SystemMsgPanel : MonoBehaviour {
    public GameObject myContent;
    public Text myMsgText;

    public DOTweenAnimation myFadein;
    public DOTweenAnimation myFadeout;

    void Start()
    {
        // Subscribes only if the broadcaster exists at Start; there is no later retry.
        if (BroadcastManager.Instance != null)
        {
            BroadcastManager.Instance.OnSystemMsg += HandleOnSystemMsg;
        }

        myFadeout.onComplete.AddListener(OnFadeoutFinish);
    }

    void OnDestroy()
    {
        if (BroadcastManager.Instance != null)
        {
            BroadcastManager.Instance.OnSystemMsg -= HandleOnSystemMsg;
        }
    }

    void HandleOnSystemMsg(string msg)
    {
        Show(msg);
    }

    void Show(string msg)
    {
        myMsgText.text = msg;
        myContent.SetActive(true);
        myFadein.DORestart();
        myFadeout.DORestart();
    }

    void OnFadeoutFinish()
    {
        myContent.gameObject.SetActive(false);
    }
}
