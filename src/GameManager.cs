/*
 * Holds game state that persists across scenes: the day counter, the chosen characters and any
 * pending date. The first instance becomes inst and survives scene loads. GoToDayScene steps
 * through dayScenes in order, then decides win or loss.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager inst;
    public int day;
    public List<LesbianObject> chosenLesbians;
    public List<int> dayScenes;
    public LesbianObject dateLesbian;

    private void Awake()
    {
        if(inst == null)
        {
            inst = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    public void GoToConversation()
    {
        SceneManager.LoadScene("ConversationScene");
    }

    public void GoToDayScene()
    {
        // day indexes dayScenes and is incremented after the load call, so during a conversation
        // it equals the number of day scenes already visited.
        if(day < dayScenes.Count)
        {
            SceneManager.LoadScene(dayScenes[day]);
            day++;
        }
        else
        {
            int successes = 0;
            foreach(LesbianObject l in chosenLesbians)
            {
                // This is integer division, so it passes when likeAmount is at least day. For
                // example, 25 / 3 = 8 passes, while 2 / 3 = 0 fails.
                if(l.likeAmount / day >= 1)
                {
                    successes++;
                }
            }

            // A single liked character is enough to win.
            if(successes > 0)
            {
                SceneManager.LoadScene("WinScene");
            }
            else
            {
                SceneManager.LoadScene("LoseScene");
            }
        }
    }

    public void Restart()
    {
        day = 0;
        chosenLesbians.Clear();
        dateLesbian = null;
        // After the reset to day 0, this loads dayScenes[0].
        GoToDayScene();
    }

    public void Quit()
    {
        Application.Quit();
    }
}
