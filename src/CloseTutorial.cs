/*
 * Hides the tutorial object when any key is pressed.
 */
using UnityEngine;

public class CloseTutorial : MonoBehaviour
{
    private void Update()
    {
        if(Input.anyKeyDown)
        {
            gameObject.SetActive(false);
        }
    }
}
