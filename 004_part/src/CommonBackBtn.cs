/*
 * Provides the shared header buttons. Every Esc button closes all windows, the return button
 * closes only the topmost one, and the back button raises OnBack so the owning panel can decide
 * what to do. ShowReturnObj and ShowEscObj swap the Esc group against the return group plus
 * myRightObj, with EscObj optional, while the back group is shown or hidden on its own.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CommonBackBtn : MonoBehaviour {
    [SerializeField]
    private Button[] EscBtns;
    [SerializeField]
    private Button BackBtn;
    [SerializeField]
    private Button ReturnBtn;
    [SerializeField]
    private GameObject EscObj;
    [SerializeField]
    private GameObject BackObj;
    [SerializeField]
    private GameObject ReturnObj;
    [SerializeField]
    private GameObject myRightObj;

    public event Action OnBack;

    /// <summary>
    /// Every serialized button and object except EscObj must be assigned, because each is used
    /// without a null check.
    /// </summary>
    void Awake()
    {
        foreach (var b in EscBtns)
        {
            b.onClick.AddListener(OnEscBtnClick);
        }

        BackBtn.onClick.AddListener(OnBackClick);
        ReturnBtn.onClick.AddListener(onReturnBtnClick);
    }

    void onReturnBtnClick()
    {
        WindowManager.Instance.CloseLast();
    }

    void OnEscBtnClick()
    {
		WindowManager.Instance.CloseAll();
    }

    void OnBackClick()
    {
        // With no subscribers, clicking back does nothing.
        if (OnBack != null)
        {
            OnBack();
        }
    }
    public void ShowReturnObj()
    {
        if (EscObj != null)
        {
            EscObj.SetActive(false);
        }
        ReturnObj.SetActive(true);
        myRightObj.SetActive(true);
    }

    public void ShowEscObj()
    {
        if (EscObj != null)
        {
            EscObj.SetActive(true);
        }
        ReturnObj.SetActive(false);
        myRightObj.SetActive(false);
    }

    public void ShowBackObj()
    {
        BackObj.SetActive(true);
    }

    public void HideBackObj()
    {
        BackObj.SetActive(false);
    }
}
