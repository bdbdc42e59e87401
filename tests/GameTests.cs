/*
 * Drives the whole game through Game.Play with commands fed from a string, then checks the screens
 * it prints. Every command prints one screen, except a quit, so a screen's index equals the number
 * of commands run before it. Each Play starts fresh because Game.Play resets the static Host
 * state. GameManager.inst is read after Play returns, so those asserts see the state the last game
 * left.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the game through the example's own input method, with the commands a user types.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Plays commands separated by ", " and returns the screens printed, the first at the start.
    /// </summary>
    static string[] Play(string commands)
    {
        var output = new StringWriter();
        Game.Play(new StringReader(commands.Replace(", ", "\n")), output);
        // The text before the first "Scene: " is empty and is skipped, so screens[0] is the start
        // and screens[k] follows the k-th command.
        return output.ToString().Split("Scene: ").Skip(1).ToArray();
    }

    /// <summary>
    /// From Day1: matches Ada, replies, then matches her each day until past the last one.
    /// </summary>
    static string ToEnd(string reply)
    {
        // Ten commands when reply is a single command; a two-command reply makes eleven.
        return "walk -4, key Space, " + reply + ", click NextDay, walk -4, key Space, click NextDay, walk -4, key Space, click NextDay";
    }

    [Fact]
    public void StartOpensDay1OnDayOne()
    {
        string[] screens = Play("click Start");
        Assert.StartsWith("Title", screens[0]);
        // GameManager listed first shows that the Title's manager survived the load and stands
        // ahead of the Day1 layout.
        Assert.StartsWith("Day1\nGameManager\n", screens[1]);
        Assert.Equal(1, GameManager.inst.day);
    }

    [Fact]
    public void TutorialHidesOnFirstKey()
    {
        string[] screens = Play("click Start, key Return");
        Assert.Contains("Tutorial", screens[1]);
        Assert.DoesNotContain("Tutorial", screens[2]);
    }

    [Fact]
    public void CameraClosesInThenHoldsWithinOneUnit()
    {
        // walk 8 takes 80 frames. The camera is expected to trail at screens[2], to have settled
        // within a unit of 8 after 301 more frames at screens[3], and to be unchanged at
        // screens[4].
        string[] screens = Play("click Start, walk 8, wait 300, wait 60");
        float CameraX(int i) => float.Parse(Regex.Match(screens[i], "Camera x=([0-9.]+)").Groups[1].Value, CultureInfo.InvariantCulture);
        Assert.InRange(CameraX(2), 0.1f, 6.9f);
        Assert.InRange(CameraX(3), 7, 7.05f);
        Assert.Equal(CameraX(3), CameraX(4));
    }

    [Fact]
    public void ProfileCardShowsAwayFromPlayerWhileBesideCharacter()
    {
        // Walking to 4 touches Bea, and walking to -4 touches Ada. At 0 both are 4 units away, so
        // the card, the indicator and the sound are all gone.
        string[] screens = Play("click Start, key Return, walk 4, walk -4, walk 0");
        Assert.Contains("Player x=4 <sound>\n  Indicator\n", screens[3]);
        Assert.Contains("ProfileCard x=-350\n    Name \"Bea\"\n    Picture [bea]\n    Bio \"AGE: 34 Pronouns: They/Them Gender: Non_Binary", screens[3]);
        Assert.Contains("ProfileCard x=350\n    Name \"Ada\"", screens[4]);
        Assert.DoesNotContain("ProfileCard", screens[5]);
        Assert.DoesNotContain("Indicator", screens[5]);
        Assert.DoesNotContain("<sound>", screens[5]);
    }

    [Fact]
    public void CharactersShowTheirProfilePictures()
    {
        string day1 = Play("click Start")[1];
        Assert.Contains("Ada x=-4 [ada]", day1);
        Assert.Contains("Bea x=4 [bea]", day1);
    }

    [Fact]
    public void SpaceBesideCharacterMatchesOnceAndKeepsChat()
    {
        // key Space at x=0 touches nobody, so screens[2] stays on Day1. Matching Ada a second time
        // on Day2 must leave one portrait and keep her earlier reply in the chat.
        string[] screens = Play("click Start, key Space, walk -4, key Space, click Options 2, click NextDay, walk -4, key Space");
        Assert.StartsWith("Day1", screens[2]);
        Assert.Contains("Matches\n    Portrait(Clone) [ada] <Button>\n  Chat\n  Options\n", screens[4]);
        Assert.Contains("Matches\n    Portrait(Clone) [ada] <Button>\n  Chat\n    Bubble(Clone) [right]\n      Text \"Reading? How boring.\"", screens[8]);
        Assert.Single(GameManager.inst.chosenLesbians);
    }

    [Fact]
    public void PortraitPerMatchOpensOnNewestAndShowsItsChat()
    {
        // screens[7] opens on Bea, the newest match, with her opener offered. Matches 1 is the
        // first portrait, Ada's.
        string[] screens = Play("click Start, walk -4, key Space, click Options 1, click NextDay, walk 4, key Space, click Matches 1");
        Assert.Contains("Portrait(Clone) [ada] <Button>\n    Portrait(Clone) [bea] <Button>\n  Chat\n  Options\n    Bubble(Clone) [left] <Button>\n      Text \"I love baking too!\"", screens[7]);
        Assert.Contains("Chat\n    Bubble(Clone) [right]\n      Text \"I love reading too!\"", screens[8]);
    }

    [Fact]
    public void ReplyJoinsChatAndAffectionDecidesTheChoices()
    {
        // Both characters start at 10; Ada takes the +15 opener and Bea the -8 one. On day one Ada
        // is offered only "Coffee tomorrow?" (day 1). On day two "How was your week?" (day 2)
        // joins it, while Bea shows only her breakup message.
        string[] screens = Play("click Start, walk -4, key Space, click Options 1, click NextDay, walk 4, key Space, click Options 2, click Matches 1");
        Assert.Contains("Text \"I love reading too!\"\n    Bubble(Clone) [left]\n      Text \"Finally, someone who gets it.\"\n  Options\n"
            + "    Bubble(Clone) [left] <Button>\n      Text \"Coffee tomorrow?\"\n  NextDay", screens[4]);
        Assert.Contains("Text \"I don't think this is working.\"\n  Options\n  NextDay", screens[8]);
        Assert.Contains("Text \"Coffee tomorrow?\"\n    Bubble(Clone) [left] <Button>\n      Text \"How was your week?\"", screens[9]);
    }

    [Fact]
    public void DateSummaryShowsNextDayUntilClosed()
    {
        // The second Options 1 picks "Coffee tomorrow?", the line with triggersDate set. The
        // summary shows after NextDay until Close, and it stays gone on Day3 at screens[10].
        string[] screens = Play("click Start, walk -4, key Space, click Options 1, click Options 1, click NextDay, click Close, walk -4, key Space, click NextDay");
        Assert.Contains("Date\n      Summary \"Coffee with Ada ran three hours over.\"\n      Close \"Close\" <Button>", screens[6]);
        Assert.DoesNotContain("Summary", screens[7]);
        Assert.StartsWith("Day3", screens[10]);
        Assert.DoesNotContain("Summary", screens[10]);
    }

    [Theory]
    [InlineData("click Options 1", "WinScene")]
    [InlineData("click Options 2", "LoseScene")]
    public void PastLastDayEndsByAffection(string reply, string ending)
    {
        // The +15 route and the -8 route decide which ending follows the last NextDay.
        Assert.StartsWith(ending, Play("click Start, " + ToEnd(reply)).Last());
    }

    [Fact]
    public void RestartStartsOverAndQuitEnds()
    {
        string[] screens = Play("click Start, " + ToEnd("click Options 1, click Options 1") + ", click Restart, walk -4, key Space");
        // Start is 1, ToEnd with a two-command reply adds 11, and Restart makes 13. screens[15]
        // follows the walk back to Ada and Space.
        Assert.StartsWith("Day1", screens[13]);
        Assert.DoesNotContain("Summary", screens[13]);
        Assert.Contains("Portrait(Clone) [ada] <Button>\n  Chat\n  Options\n", screens[15]);
        Assert.Equal(1, GameManager.inst.day);
        Assert.Single(GameManager.inst.chosenLesbians);

        screens = Play("click Start, " + ToEnd("click Options 1") + ", click Quit, click Restart");
        // Start, ten ToEnd commands and Quit make 12 commands, but Quit prints nothing and stops
        // reading. That leaves 12 screens: the start plus 11, the last being WinScene.
        Assert.Equal(12, screens.Length);
        Assert.StartsWith("WinScene", screens[11]);
    }
}
