/*
 * Turns a prefab into a chat bubble, choosing its sprite by side and writing its text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatBubble : MonoBehaviour
{
    public Placement bubblePlacement;
    private Color bubbleColour;
    public Sprite[] baseSprites;
    public string content;
    private Text text;

    /// <summary>
    /// Set content and bubblePlacement before calling this. LeftSide picks baseSprites[0] and
    /// RightSide picks baseSprites[1], so the array needs at least two sprites.
    /// </summary>
    public void Init()
    {
        text = GetComponentInChildren<Text>();
        GetComponent<Image>().sprite = baseSprites[(int)bubblePlacement];
        text.text = content;
    }
}
public enum Placement
{
    LeftSide,
    RightSide
}
