/*
 * Shows a configured dialog line by line with a typing effect. Init loads the lines for an id into
 * a queue and shows the first; each press of the next button shows the following one, and after
 * the last it closes the window and signals finish through both the TalkFinish flag and the
 * OnTalkFinish event.
 */
using Common;
using Config;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 引导和剧情对话框
/// </summary>
public class TalkDialog : MonoBehaviour
{
    public Text myText;
    public Button myNextBtn;

    [Tooltip("显示每个字符所需要的时间")]
    public float myWordInterval;    //每个字符所需要的显示时间
    public event Action OnTalkFinish;

    [NonSerialized]
    public bool TalkFinish;

    private Queue<string> myTextQueue = new Queue<string>();

    private void Awake()
    {
        myNextBtn.onClick.AddListener(DoNext);
        __leaker = CSLeaker.Create(this);
    }

    public void Init( int dialogId)
    {
        List<DialogInfo> dialogInfoList =
            ConfigManager.Instance.GetParser<DialogInfoParser>().Get(dialogId);


        myTextQueue.Clear();
        foreach(var item in dialogInfoList)
        {
            myTextQueue.Enqueue(item.Text);
        }

        TalkFinish = false;
        DoNext();
    }

    private void DoNext()
    {
        if(myTextQueue.Count == 0)
        {
            WindowManager.Instance.Close(gameObject);
            TalkFinish = true;
            OnTalkFinish?.Invoke();
            return;
        }

        string text = LanguageManager.Instance.GetText(myTextQueue.Dequeue());
        myText.text = "";
        // Typing time scales with length: 20 characters at 0.05 s each take 1 s, and the next
        // button stays hidden until then.
        float time = text.Length * myWordInterval;
        myNextBtn.gameObject.SetActive(false);
        myText.DOText(text, time).SetEase(Ease.Linear).OnComplete(() => 
        {
            myNextBtn.gameObject.SetActive(true);
        });
    }
    protected CSLeaker __leaker;
}
