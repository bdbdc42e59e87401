/*
 * Shows a character asset's picture on this object's SpriteRenderer while editing.
 */
using UnityEngine;

public class SceneLesbian : MonoBehaviour
{
    public LesbianObject lesbian;

    /// <summary>
    /// Unity calls this in the editor when inspector values change.
    /// </summary>
    private void OnValidate()
    {
        if (lesbian != null)
        {
            GetComponent<SpriteRenderer>().sprite = lesbian.displayPic;
        }
    }
}
