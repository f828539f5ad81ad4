/*
 * Static lookup of quality frame sprites by rank, through an Instance that is set in Awake and
 * cleared on destroy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GlobalQualityImage : MonoBehaviour
{
    public static GlobalQualityImage Instance;
    public List<Sprite> myImages;

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    public Sprite GetImage(int rank)
    {
        // Out-of-range ranks return null instead of throwing; for example, rank 5 with five
        // sprites gives null.
        if(rank < 0 || rank >= myImages.Count)
        {
            return null;
        }
        return myImages[rank];
    }
}
