/*
 * Prefab component carrying the texture that MultiLanguageTexture loads per language.
 */
using UnityEngine;

public class MultiLanguageTextureHolder : MonoBehaviour
{
    public Texture myTexture;
}
