/*
 * Fills a profile panel with a character's name, picture and bio text. It then places the panel on
 * the opposite side of the screen from the player, so that it does not cover them.
 */
using UnityEngine;
using UnityEngine.UI;

public class AppProfilePopup : MonoBehaviour
{
    public Text nameText;
    public Image displayPic;
    public Text bioText;

    public void Init(LesbianObject les, Transform player)
    {
        nameText.text = les.name;
        displayPic.sprite = les.displayPic;
        bioText.text = les.Bio();

        // This is the world x of the screen's horizontal middle. A positive difference means the
        // player is left of centre, so the panel goes 350 units to the right; otherwise it goes
        // 350 to the left.
        float cameraMid = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/2, 0, 0)).x;
        float playerX = player.position.x;
       
        if(cameraMid - playerX > 0)
        {
            GetComponent<RectTransform>().localPosition = new Vector3(350, 0, 0);
        }
        else
        {
            transform.localPosition = new Vector3(-350, 0, 0);
        }
    }
}
