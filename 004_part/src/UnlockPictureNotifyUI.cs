/*
 * Shows a stage's name when a picture unlocks, then plays the notice animation.
 */
using Common;
using UnityEngine;

public class UnlockPictureNotifyUI : MonoBehaviour, IWindowHandler
{
    public MultiLanguageText myText;

    public void OnClose()
    {

    }

    public void OnOpen(object obj)
    {
        // The payload must be a boxed int stage, or the cast throws.
        myText.Format(Formula.GetStageName((int)obj));

        GetComponent<Animator>().Play("play");
    }
}
