/*
 * Base popup that shows myMemoObj and closes it with a fade. Show restarts the popup cleanly if it
 * is already open, records the time and, when myCloseByMouseUp is set, subscribes to
 * MapTouchInput's release event. Close unsubscribes, plays the fade-out and hides the object after
 * myFadeoutTime. Disabling the component hides an open popup at once and drops the subscription.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MemoObj : MonoBehaviour
{
    public Button myBtn;

    public GameObject myMemoObj;

    public UIEnableEffectPrefab myEnableEffect;

    public UIEffectListPrefab myFadeoutEffect;

    /// <summary>
    /// Seconds to wait after starting the fade before hiding the popup.
    /// </summary>
    public float myFadeoutTime;
	
    public Button myCloseBtn;

    private float myShowTime;

    public bool myCloseByMouseUp = true;
    
    private bool myClosing = false;

    protected virtual void Awake()
    {
        if (myBtn != null)
        {
            myBtn.onClick.AddListener(HandleOnClick);
        }

        if (myCloseBtn != null)
        {
            myCloseBtn.onClick.AddListener(HandleOnCloseClick);
        }
    }

    private void OnDisable()
    {
        if (MapTouchInput.Instance != null)
        {
            MapTouchInput.Instance.OnUp -= HandleOnMouseUp;
        }

        if (myMemoObj != null && myMemoObj.activeSelf)
        {
            StopAllCoroutines();
            myFadeoutEffect.Stop();
            myEnableEffect.Stop();
            myMemoObj.SetActive(false);
        }
    }
    
    public void Show()
    {
        myClosing = false;
        if (myMemoObj.activeSelf)
        {
            StopAllCoroutines();
            myFadeoutEffect.Stop();
            myMemoObj.SetActive(false);
        }
        myMemoObj.SetActive(true);
        myShowTime = Time.time;

        if (myCloseByMouseUp && MapTouchInput.Instance != null)
        {
            // Removing before adding keeps repeated Show calls from stacking duplicate handlers.
            MapTouchInput.Instance.OnUp -= HandleOnMouseUp;
            MapTouchInput.Instance.OnUp += HandleOnMouseUp;
        }
    }

    private void HandleOnClick()
    {
        Show();
    }
	
    private void HandleOnCloseClick()
    {
        // Ignores clicks while already fading out or hidden, so Close does not start a second
        // fade.
        if (myClosing || !myMemoObj.activeSelf) return;
        Close();
    }

    public void Close()
    {
        myClosing = true;
        if (MapTouchInput.Instance != null)
        {
            MapTouchInput.Instance.OnUp -= HandleOnMouseUp;
        }

        myEnableEffect.Stop();
        myFadeoutEffect.ResetToStart();
        myFadeoutEffect.PlayForward();

        StartCoroutine(DelayDisable());
    }

    private void HandleOnMouseUp(Vector2 pos)
    {
        // A release within 0.2 s of showing, such as the one ending the tap that opened the popup,
        // is ignored.
        if (Time.time - myShowTime < 0.2f) return;
        Close();
    }

    private IEnumerator DelayDisable()
    {
        yield return new WaitForSeconds(myFadeoutTime);
        myMemoObj.SetActive(false);
    }
}
