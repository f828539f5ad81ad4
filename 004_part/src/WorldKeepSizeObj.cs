/*
 * Reacts to camera distance changes: scales the content up so it keeps its on-screen size beyond
 * myScaleDist, and fades the sprite in between the two fade distances.
 */
using UnityEngine;

public class WorldKeepSizeObj : MonoBehaviour
{
    public GameObject myContent;
    public SpriteRenderer mySprite;
    public float myScaleDist = 15;
    public float myFadeinStartDist = 15;
    public float myFadeinEndDist = 17;
    // Start is called before the first frame update
    void Start()
    {
        WorldCameraController.Instance.OnCameraDistanceUpdated += Instance_OnCameraDistanceUpdated;
        Instance_OnCameraDistanceUpdated(WorldCameraController.Instance);
    }

    void OnDestroy()
    {
        if (WorldCameraController.Instance != null)
        {
            WorldCameraController.Instance.OnCameraDistanceUpdated -= Instance_OnCameraDistanceUpdated;
        }
    }

    private void Instance_OnCameraDistanceUpdated(WorldCameraController controller)
    {
        var dist = controller.GetCameraDistance();

        if (myContent != null && myScaleDist > 0)
        {
            float ratio = 1f;
            if (dist > myScaleDist)
            {
                // At distance 30 with myScaleDist 15 the ratio is 2; within 15 it stays 1.
                ratio = dist / myScaleDist;
            }
            myContent.transform.localScale = Vector3.one * ratio;
        }

        if (mySprite != null && myFadeinEndDist > myFadeinStartDist)
        {
            // With start 15 and end 17, distance 16 gives alpha 0.5; below 15 it clamps to 0, and
            // past 17 to 1.
            var ratio = (dist - myFadeinStartDist) / (myFadeinEndDist - myFadeinStartDist);
            var color = mySprite.color;
            mySprite.color = new Color(color.r, color.g, color.b, Mathf.Clamp01(ratio));
        }
    }

}
