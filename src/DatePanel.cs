/*
 * Shows a date-summary panel on scene load whenever a date was triggered.
 */
using UnityEngine;
using UnityEngine.UI;

public class DatePanel : MonoBehaviour
{
    public GameObject backingPanel;
    public Text text;

    private void Awake()
    {
        if(GameManager.inst.dateLesbian != null)
        {
            Show();
        }
    }

    private void Show()
    {
        backingPanel.SetActive(true);
        text.text = GameManager.inst.dateLesbian.successSummary;
    }

    /// <summary>
    /// Clearing dateLesbian stops the panel from reappearing on the next scene's Awake.
    /// </summary>
    public void Close()
    {
        GameManager.inst.dateLesbian = null;
        text.text = string.Empty;
        backingPanel.SetActive(false);
    }
}
