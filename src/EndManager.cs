/*
 * Forwards the end-screen buttons to the GameManager singleton.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndManager : MonoBehaviour
{ 
    public void Restart()
    {
        GameManager.inst.Restart();
    }

    public void Quit()
    {
        GameManager.inst.Quit();
    }
}
