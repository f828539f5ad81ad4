/*
 * Keeps a UI element over a target GameObject by converting the target's world position plus
 * myOffset into canvas space, both every LateUpdate and whenever a new target is assigned.
 * Subclasses override UpdatePosition to choose the point differently. Nothing moves while the
 * component is inactive or the target is null.
 */
using UnityEngine;

public class AttachToObjUI : MonoBehaviour
{
    private GameObject _myAttachObject;
    public GameObject myAttachObject
    {
        get
        {
            return _myAttachObject;
        }
        set
        {
            _myAttachObject = value;
            // Assigning a target places the UI at once, so the old position is not shown for a
            // frame; this is skipped while inactive.
            UpdateUI();
        }
    }
    public Vector3 myOffset;

    /// <summary>
    /// The nearest parent Canvas, found in Awake and passed to the world-to-UI conversion.
    /// </summary>
    protected Canvas myCanvas;
    protected virtual void Awake()
    {
        myCanvas = GetComponentInParent<Canvas>();
    }

    protected virtual void LateUpdate()
    {
        UpdateUI();
    }

    public void UpdateUI()
    {
        if (!isActiveAndEnabled)
        {
            return;
        }

        UpdatePosition();
    }

    public virtual void UpdatePosition()
    {
        if (myAttachObject == null)
        {
            return;
        }
        Vector3 uiPos = UIUtils.worldToUIPos(myAttachObject.transform.position + myOffset, myCanvas);
        transform.position = uiPos;
    }

}
