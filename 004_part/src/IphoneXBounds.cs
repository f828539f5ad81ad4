/*
 * Anchors a panel to a safe area that is inset left and right by the notch height. It is applied
 * at Start and again on every setting change, and ExecuteAlways lets it run in edit mode too.
 */
using UnityEngine;

[ExecuteAlways]
public class IphoneXBounds : MonoBehaviour
{
    public float xIpx = 75;
    public float yIpx = 0;

    public float yTopIpx = -1f;
    const float STANDARD_WIDTH = 2436;
    const float STANDARD_HEIGHT = 1125;

    Rect GetSafeArea()
    {
        //获取视图边距
        float y = AndroidSafeArea.NotchHeight;
        float yBottom = 0;
        float yTop = 0;

        // For example, a notch of 75 on a 2436-wide screen gives x 75 and width 2286, with full
        // height from y 0.
        return new Rect(y, yBottom, Screen.width - (y*2), Screen.height - yTop);
    }

    public RectTransform panel;

    void Start()
    {
        if (panel == null)
        {
            // Falls back to this object's own RectTransform; the cast gives null when there is
            // none.
            panel = transform as RectTransform;
        }

        ApplySafeArea();

        SettingManager.Instance.OnSettingChanged += SettingChangedHandler;
    }

    private void OnDestroy()
    {
        SettingManager.Instance.OnSettingChanged -= SettingChangedHandler;
    }

    void SettingChangedHandler(string key)
    {
        ApplySafeArea();
    }

    void ApplySafeArea()
    {        
        Rect safeArea = GetSafeArea();
        ApplySafeArea(safeArea);
    }

    void ApplySafeArea(Rect area)
    {
        Vector2 anchorMin = area.position;
        Vector2 anchorMax = area.position + area.size;

        float width = Screen.width;
        float height = Screen.height;

        // Pixels become 0..1 anchors: with the example above, anchorMin.x is about 0.031 and
        // anchorMax.x about 0.969.
        anchorMin.x /= width;
        anchorMin.y /= height;
        anchorMax.x /= width;
        anchorMax.y /= height;

        panel.anchorMin = anchorMin;
        panel.anchorMax = anchorMax;
    }
}
