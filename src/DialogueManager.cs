/*
 * Builds the conversation screen. It makes one portrait button per chosen character, and each
 * button opens that character's chat. ChatConfig replays the saved dialogue path as bubble pairs,
 * then offers either the next choices or a breakup message. Clicking a choice calls
 * ChatBubbleInteract, which extends the path, changes the like score and may flag a date. It then
 * calls ChatConfig again to rebuild everything. Chat history and choices live in two separate
 * windows that are emptied before each rebuild.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DialogueManager : MonoBehaviour
{
    public static DialogueManager inst;
    public GameObject chatWindow;
    public GameObject dialogueWindow;
    public GameObject selectionWindow;
    public GameObject chatBubble;
    public GameObject portraitButton;
    public List<LesbianObject> currentOptions;
    public LesbianObject currentSelection;
    public List<DialogueObject> sequence;

    /// <summary>
    /// Walks from the last child down to the first. Destroy takes effect at the end of the frame,
    /// so childCount does not shrink during the loop.
    /// </summary>
    private void ClearDialogueOptions()
    {
        for (int i = dialogueWindow.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(dialogueWindow.transform.GetChild(i).gameObject);
        }
    }

    private void ClearChat()
    {
        for (int i = chatWindow.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(chatWindow.transform.GetChild(i).gameObject);
        }
    }

    private void Awake()
    {
        if (inst == null)
        {
            inst = this;
        }

        // This is the same list object as GameManager's, not a copy.
        currentOptions = GameManager.inst.chosenLesbians;
        for (int i = 0; i < currentOptions.Count; i++)
        {
            LesbianObject current = currentOptions[i];
            GameObject instance = Instantiate(portraitButton);
            instance.transform.SetParent(selectionWindow.transform, false);
            instance.GetComponent<Image>().sprite = current.displayPic;
            // Each button stores its own index in an IndexContainer, and the click handler reads
            // it back when clicked.
            instance.AddComponent<IndexContainer>().index = i;

            instance.GetComponent<Button>().onClick.AddListener(() => ChatConfig(instance.GetComponent<IndexContainer>().index));
            instance.GetComponent<Button>().onClick.AddListener(GetComponent<AudioSource>().Play);
        }

        // Opens the most recently added character; this expects at least one chosen entry.
        ChatConfig(currentOptions.Count - 1);
    }

    /// <summary>
    /// Rebuilds both windows for the character at index in currentOptions.
    /// </summary>
    private void ChatConfig(int index)
    {
        currentSelection = currentOptions[index];
        // sequence refers to the asset's own dialogueSequence list, so anything added later is
        // kept on the LesbianObject.
        sequence = currentSelection.dialogueSequence;
        ClearDialogueOptions();
        ClearChat();

        if(sequence.Count > 0)
        {
            for (int i = 0; i < sequence.Count; i++)
            {
                ChatBubbleInWindow(i);
            }

            int day = GameManager.inst.day;

            // The score must reach ten times the day. For example, on day 2 a likeAmount of 15 is
            // below 20, so the breakup message appears.
            if (currentSelection.likeAmount >= day * 10)
            {
                if (sequence[sequence.Count - 1].followUp.Count > 0)
                {
                    ClearDialogueOptions();

                    for (int i = 0; i < sequence[sequence.Count - 1].followUp.Count; i++)
                    {
                        // Only follow-ups whose day has been reached are shown. The stored index i
                        // is the position in the full followUp list, which matches how
                        // ChatBubbleInteract looks it up.
                        if (sequence[sequence.Count - 1].followUp[i].day <= day)
                        {
                            GameObject bubble = Instantiate(chatBubble);
                            bubble.transform.SetParent(dialogueWindow.transform, false);
                            bubble.GetComponent<ChatBubble>().content = sequence[sequence.Count - 1].followUp[i].option;
                            bubble.GetComponent<ChatBubble>().bubblePlacement = Placement.LeftSide;
                            bubble.GetComponent<ChatBubble>().Init();
                            bubble.AddComponent<IndexContainer>().index = i;

                            Button button = bubble.AddComponent<Button>();
                            button.onClick.AddListener(GetComponent<AudioSource>().Play);
                            button.onClick.AddListener(() => ChatBubbleInteract(bubble.GetComponent<IndexContainer>().index));
                        }
                    }
                }
                else
                {
                    ClearDialogueOptions();
                }
            }
            else
            {
                ClearDialogueOptions();
                GameObject bubble = Instantiate(chatBubble);
                bubble.transform.SetParent(chatWindow.transform, false);
                ChatBubble breakupChatBubble = bubble.GetComponent<ChatBubble>();
                breakupChatBubble.content = currentSelection.breakupMessage;
                breakupChatBubble.bubblePlacement = Placement.LeftSide;
                breakupChatBubble.Init();
            }
        }
        else
        {
            // With no history yet, the character's initial dialogueOptions are offered instead.
            ClearDialogueOptions();
            List<DialogueObject> options = currentSelection.dialogueOptions;
            for (int i = 0; i < options.Count; i++)
            {
                GameObject bubble = Instantiate(chatBubble);
                bubble.transform.SetParent(dialogueWindow.transform, false);
                bubble.GetComponent<ChatBubble>().content = options[i].option;
                bubble.GetComponent<ChatBubble>().bubblePlacement = Placement.LeftSide;
                bubble.GetComponent<ChatBubble>().Init();

                Button button = bubble.AddComponent<Button>();
                bubble.AddComponent<IndexContainer>().index = i;
                button.onClick.AddListener(GetComponent<AudioSource>().Play);
                button.onClick.AddListener(() => ChatBubbleInteract(bubble.GetComponent<IndexContainer>().index));
            }
        }
    }

    /// <summary>
    /// Adds the clicked option to the path. On an empty path it takes the option from
    /// dialogueOptions; otherwise it takes it from the last entry's followUp. It then applies
    /// likeAdjustment and records a date if one is triggered.
    /// </summary>
    public void ChatBubbleInteract(int index)
    {
        if(sequence.Count == 0)
        {
            sequence.Add(currentSelection.dialogueOptions[index]);
        }
        else
        {
            sequence.Add(sequence[sequence.Count - 1].followUp[index]);
        }
        currentSelection.likeAmount += sequence[sequence.Count - 1].likeAdjustment;

        if (sequence[sequence.Count - 1].triggersDate)
        {
            GameManager.inst.dateLesbian = currentSelection;
        }

        ClearDialogueOptions();
        ChatBubbleInWindow(sequence.Count - 1, true);
        // A full rebuild redraws the history, including the new pair, and shows the next options.
        ChatConfig(currentOptions.IndexOf(currentSelection));
    }

    /// <summary>
    /// Adds the player's line on the right and the character's response on the left, both taken
    /// from sequence[index].
    /// </summary>
    private void ChatBubbleInWindow(int index, bool animate = false)
    {
        GameObject userBubble = Instantiate(chatBubble);
        userBubble.transform.SetParent(chatWindow.transform, false);
        ChatBubble userChatBubble = userBubble.GetComponent<ChatBubble>();
        userChatBubble.content = sequence[index].option;
        userChatBubble.bubblePlacement = Placement.RightSide;
        userChatBubble.Init();

        GameObject replyBubble = Instantiate(chatBubble);
        replyBubble.transform.SetParent(chatWindow.transform, false);
        ChatBubble replyChatBubble = replyBubble.GetComponent<ChatBubble>();
        replyChatBubble.content = sequence[index].response;
        replyChatBubble.bubblePlacement = Placement.LeftSide;
        replyChatBubble.Init();
    }

    /// <summary>
    /// Moves on to the next day scene through the persistent GameManager.
    /// </summary>
    public void NextDay()
    {
        ClearDialogueOptions();
        GameManager.inst.GoToDayScene();
    }
}
