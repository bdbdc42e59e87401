/*
 * Lets the player pick a character by walking into it and pressing Space. Entering a SceneLesbian
 * trigger remembers it and shows an indicator, the profile popup and a sound. Space adds the
 * character to GameManager's chosen list once, resets its dialogue, and loads the conversation
 * scene.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour
{
    public SceneLesbian lesbian;
    public GameObject indicator;
    public AppProfilePopup app;

    private void Update()
    {
        if (lesbian != null)
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                // The Contains check keeps duplicates out, and a returning character keeps its
                // existing dialogue path.
                if (!GameManager.inst.chosenLesbians.Contains(lesbian.lesbian))
                {
                    GameManager.inst.chosenLesbians.Add(lesbian.lesbian);
                    lesbian.lesbian.ClearSequence();
                }

                GameManager.inst.GoToConversation();
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // A collider without SceneLesbian is ignored only when nothing is remembered; otherwise
        // the popup reopens for the remembered character.
        if (lesbian == null && !col.GetComponent<SceneLesbian>())
        {
            return;
        }

        indicator.SetActive(true);
        if (col.GetComponent<SceneLesbian>())
        {
            lesbian = col.GetComponent<SceneLesbian>();
        }

        app.gameObject.SetActive(true);
        app.Init(lesbian.lesbian, transform);
        GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Leaving any trigger clears the selection and hides the popup.
    /// </summary>
    private void OnTriggerExit2D(Collider2D col)
    {
        indicator.SetActive(false);
        lesbian = null;
        app.gameObject.SetActive(false);
        GetComponent<AudioSource>().Stop();
    }
}
