// The engine player's part on the Unity stand-in: lays out the scenes and characters as the editor would,
// runs frames, takes typed commands and prints the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// The two characters of the current game, rebuilt on every Play call; each Day layout places
    /// these same instances, so the same assets appear on every day until Play runs again.
    /// </summary>
    static LesbianObject ada, bea;

    public static void Main()
    {
        Play(Console.In, Console.Out);
    }

    /// <summary>
    /// Starts a fresh game, then after each command (walk X, key NAME, click NAME [N], wait N) runs one frame and prints the screen.
    /// </summary>
    public static void Play(TextReader input, TextWriter output)
    {
        // Host keeps its objects, pending load and keys in static fields, so without this a second
        // Play in the same process would start among the previous game's objects.
        Host.Reset();
        // A scene's place in this list is its build index: Title 0, Day1 to Day3 1 to 3,
        // ConversationScene 4, WinScene 5, LoseScene 6. LoadScene by name looks the index up here,
        // and the Title's dayScenes {1, 2, 3} point into this list.
        Host.scenes = new List<(string, Action)>
        {
            ("Title", Title), ("Day1", () => Day(true)), ("Day2", () => Day(false)), ("Day3", () => Day(false)),
            ("ConversationScene", Conversation), ("WinScene", () => End("You found love!")), ("LoseScene", () => End("Alone again."))
        };
        // The characters must exist before any Day layout runs, since that layout reads ada and
        // bea.
        ada = Character("Ada", 29, Pronoun_Subjective.She, Pronoun_Objective.Her, Gender.Cis_Woman, Sexuality.Gay_Lesbian, RelationshipType.Monogomous, "Reading", "Climbing");
        bea = Character("Bea", 34, Pronoun_Subjective.They, Pronoun_Objective.Them, Gender.Non_Binary, Sexuality.Bi_Pan, RelationshipType.Polyamourous, "Baking", "Skating");
        // LoadScene only records the index. The Frame below performs the load, lays out Title and
        // runs one Update, so the first screen printed is the Title.
        SceneManager.LoadScene(0);
        Host.Frame();
        output.Write(Host.Show());
        string line;
        while ((line = input.ReadLine()) != null)
        {
            // A blank line splits to no words and matches no command, but it still costs one frame
            // and one screen.
            Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            // Only Application.Quit sets the flag. Returning here means the quitting command
            // prints no screen and later input is never read.
            if (Host.quit)
            {
                return;
            }
            // Every command line ends with exactly one more frame and one print, even when Run
            // already ran frames of its own.
            Host.Frame();
            output.Write(Host.Show());
        }
    }

    static void Run(string[] words)
    {
        switch (words.FirstOrDefault())
        {
            case "walk":
                // The first live PlayerControl in creation order. Where there is none, as on
                // Title, player is null and the walk does nothing.
                Transform player = Host.objects.Select(g => g.GetComponent<PlayerControl>()).FirstOrDefault(p => p)?.transform;
                // The target is read with a dot as the decimal point, whatever the machine's
                // culture.
                float x = float.Parse(words[1], CultureInfo.InvariantCulture);
                // Moves 0.1 per frame and snaps once within 0.1, so the loop ends exactly on x
                // despite float steps: walk -4 from 0 takes about 40 frames, each running triggers
                // and Update. The loop also stops when a frame's scene load destroys the player.
                while (player && player.position.x != x)
                {
                    float from = player.position.x;
                    // y and z are forced to 0.
                    player.position = new Vector3(Math.Abs(x - from) <= 0.1f ? x : from + Math.Sign(x - from) * 0.1f, 0, 0);
                    Host.Frame();
                }
                break;
            case "key":
                // Names match case-insensitively against the stub's KeyCode members. Frame clears
                // keys at its end, so only this frame's Update sees the key, and the frame after
                // Run sees none.
                Host.Press(Enum.Parse<KeyCode>(words[1], true));
                Host.Frame();
                break;
            case "click":
                // Names are matched in creation order and the first wins. Inactive objects are
                // skipped, so a button under a hidden panel cannot be clicked.
                GameObject target = Host.objects.FirstOrDefault(g => g.name == words[1] && g.activeInHierarchy);
                // N counts from 1 over the active Buttons in the object and its descendants, with
                // the object's own first. So click Start hits the Start label's own button, and
                // click Options 2 hits the second button under Options. A missing object or index
                // does nothing. Listeners run at once, with no frame of their own.
                target?.GetComponentsInChildren<Button>().ElementAtOrDefault(words.Length > 2 ? int.Parse(words[2]) - 1 : 0)?.onClick.Invoke();
                break;
            case "wait":
                // wait N runs N frames here plus the one after Run, so its screen shows the state
                // N + 1 frames later; wait 0 runs one frame.
                for (int i = 0; i < int.Parse(words[1]); i++)
                {
                    Host.Frame();
                }
                break;
        }
    }

    static LesbianObject Character(string name, int age, Pronoun_Subjective sub, Pronoun_Objective obj, Gender gender, Sexuality sexuality, RelationshipType type, string activityOne, string activityTwo)
    {
        var les = ScriptableObject.CreateInstance<LesbianObject>();
        les.name = name;
        // The sprite's name is what the screen prints in brackets, as [ada].
        les.displayPic = new Sprite { name = name.ToLower() };
        les.age = age;
        les.pronounSub = sub;
        les.pronounObj = obj;
        les.gender = gender;
        les.sexuality = sexuality;
        les.relationshipType = type;
        les.activityOne = activityOne;
        les.activityTwo = activityTwo;
        // Built from activityTwo; for Ada this gives "Looking for someone who likes climbing."
        les.bio = "Looking for someone who likes " + activityTwo.ToLower() + ".";
        // Every character starts at 10. The lines below adjust it by +15 or -8 for the openers and
        // +5 for each follow-up.
        les.likeAmount = 10;
        les.breakupMessage = "I don't think this is working.";
        les.successSummary = "Coffee with " + name + " ran three hours over.";
        // date and later are built first because the openers take them as follow-ups. later is one
        // instance shared by both openers, and only date has triggersDate set.
        DialogueObject date = Line("Coffee tomorrow?", "It's a date!", 5, 1, true);
        DialogueObject later = Line("How was your week?", "Long, but better now.", 5, 2, false);
        les.dialogueOptions.Add(Line("I love " + activityOne.ToLower() + " too!", "Finally, someone who gets it.", 15, 1, false, date, later));
        les.dialogueOptions.Add(Line(activityOne + "? How boring.", "Wow. Okay.", -8, 1, false, later));
        return les;
    }

    static DialogueObject Line(string option, string response, int likeAdjustment, int day, bool triggersDate, params DialogueObject[] followUp)
    {
        var line = ScriptableObject.CreateInstance<DialogueObject>();
        line.option = option;
        line.response = response;
        line.likeAdjustment = likeAdjustment;
        line.day = day;
        line.triggersDate = triggersDate;
        line.followUp.AddRange(followUp);
        return line;
    }

    /// <summary>
    /// An object of the scene being laid out, under parent at x, with a RectTransform when the parent has one.
    /// </summary>
    static GameObject Make(string name, Transform parent, float x, params Type[] components)
    {
        // A RectTransform parent makes the child's transform a RectTransform too, so everything
        // under Canvas gets one, while a null parent gives a plain Transform. During a layout,
        // Awake is held back until Load sends it.
        var g = new GameObject(name, parent is RectTransform ? components.Append(typeof(RectTransform)).ToArray() : components);
        g.transform.SetParent(parent, false);
        g.transform.localPosition = new Vector3(x, 0, 0);
        return g;
    }

    static T Make<T>(string name, Transform parent, params Type[] components) where T : Component
    {
        // T is added last, and the first component of type T is returned.
        return Make(name, parent, 0, components.Append(typeof(T)).ToArray()).GetComponent<T>();
    }

    static Text Label(string name, Transform parent, string text)
    {
        // Labels always ask for a RectTransform, so objects made under a label, even one at the
        // root, get one through Make.
        Text label = Make<Text>(name, parent, typeof(RectTransform));
        label.text = text;
        return label;
    }

    static void AddButton(string name, Transform parent, UnityAction click)
    {
        // The button sits on the label, so its name is both the text shown and what click looks
        // up.
        Label(name, parent, name).gameObject.AddComponent<Button>().onClick.AddListener(click);
    }

    static void Title()
    {
        GameManager manager = Make<GameManager>("GameManager", null);
        // These are the build indices of Day1 to Day3 in the scenes list.
        manager.dayScenes = new List<int> { 1, 2, 3 };
        Label("Title", null, "A small dating game");
        AddButton("Start", null, manager.GoToDayScene);
    }

    static void Day(bool tutorial)
    {
        // The player and each character carry a BoxCollider2D at the stub's default size of 1 by
        // 1. They therefore touch while less than 1 unit apart in x: at -4 the player meets Ada,
        // and at 0 it meets nobody.
        PlayerControl player = Make<PlayerControl>("Player", null, typeof(BoxCollider2D), typeof(AudioSource));
        player.indicator = Make("Indicator", player.transform, 0);
        player.indicator.SetActive(false);
        CameraController follow = Make<CameraController>("Camera", null, typeof(Camera));
        follow.player = player.transform;
        follow.cameraPanSpeed = 2;
        foreach ((LesbianObject les, float x) in new[] { (ada, -4f), (bea, 4f) })
        {
            // Ada stands at -4 and Bea at 4. They have no parent, so they get no RectTransform.
            Make(les.name, null, x, typeof(SceneLesbian), typeof(SpriteRenderer), typeof(BoxCollider2D)).GetComponent<SceneLesbian>().lesbian = les;
        }
        // The canvas gets a RectTransform so that Make gives one to every UI object below it.
        Transform canvas = Make("Canvas", null, 0, typeof(RectTransform)).transform;
        player.app = Make<AppProfilePopup>("ProfileCard", canvas);
        player.app.nameText = Label("Name", player.app.transform, "");
        player.app.displayPic = Make<Image>("Picture", player.app.transform);
        player.app.bioText = Label("Bio", player.app.transform, "");
        // The card, the indicator and the date panel start hidden. A hidden object and its
        // children are left off the screen and cannot be clicked.
        player.app.gameObject.SetActive(false);
        if (tutorial)
        {
            // Only Day1 is laid out with tutorial set to true.
            Label("Tutorial", canvas, "Walk up to someone and press Space to match. Press any key.").gameObject.AddComponent<CloseTutorial>();
        }
        DatePanel date = Make<DatePanel>("DatePanel", canvas);
        date.backingPanel = Make("Date", date.transform, 0);
        date.text = Label("Summary", date.backingPanel.transform, "");
        AddButton("Close", date.backingPanel.transform, date.Close);
        date.backingPanel.SetActive(false);
    }

    static void Conversation()
    {
        DialogueManager manager = Make<DialogueManager>("DialogueManager", null, typeof(AudioSource));
        Transform canvas = Make("Canvas", null, 0, typeof(RectTransform)).transform;
        manager.selectionWindow = Make("Matches", canvas, 0);
        manager.chatWindow = Make("Chat", canvas, 0);
        manager.dialogueWindow = Make("Options", canvas, 0);
        // The bubble and the portrait are made at the root, filled, then taken out of the scene by
        // Prefab. The Text child must be added before Prefab runs, so that it leaves along with
        // the bubble. The tests see the copies of these objects as Bubble(Clone) and
        // Portrait(Clone).
        manager.chatBubble = Make("Bubble", null, 0, typeof(RectTransform), typeof(Image), typeof(ChatBubble));
        // The sprites are named so that the screen shows which base a bubble uses, as [left] or
        // [right].
        manager.chatBubble.GetComponent<ChatBubble>().baseSprites = new[] { new Sprite { name = "left" }, new Sprite { name = "right" } };
        Label("Text", manager.chatBubble.transform, "");
        manager.portraitButton = Make("Portrait", null, 0, typeof(RectTransform), typeof(Image), typeof(Button));
        Host.Prefab(manager.chatBubble);
        Host.Prefab(manager.portraitButton);
        AddButton("NextDay", canvas, manager.NextDay);
    }

    static void End(string message)
    {
        Label("Message", null, message);
        EndManager end = Make<EndManager>("EndManager", null);
        AddButton("Restart", null, end.Restart);
        AddButton("Quit", null, end.Quit);
    }
}
