/*
 * A character asset that holds profile data and conversation state. Designers fill in the profile
 * and the initial dialogueOptions. At runtime, DialogueManager appends choices to dialogueSequence
 * and changes likeAmount, and ClearSequence resets the path when the character is first chosen.
 * Bio joins the profile fields into the text shown in the profile popup, one field per line.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable, CreateAssetMenu]
public class LesbianObject : ScriptableObject
{
    [SerializeField, Header("The image that will be shown in the conversation options")] public Sprite displayPic;
    [SerializeField, Header("Character Breakdown"), Range(18, 50)] public int age;
    [SerializeField] public Pronoun_Objective pronounObj;
    [SerializeField] public Pronoun_Subjective pronounSub;
    [SerializeField] public Gender gender;
    [SerializeField] public Sexuality sexuality;
    [SerializeField] public RelationshipType relationshipType;
    [SerializeField, Header("Reading... ect")] public string activityOne;
    [SerializeField] public string activityTwo;
    [SerializeField, Header("Broader Bio")] public string bio;
    /// <summary>
    /// DialogueManager compares this against day times 10 and adds each chosen step's
    /// likeAdjustment to it.
    /// </summary>
    [SerializeField, Header("For tracking like amount, start value at day you meet X 10")] public int likeAmount;
    [SerializeField, Header("Generic message for when characters don't want to talk to you anymore")] public string breakupMessage;
    [SerializeField, Header("Initial Dialogue Options")] public List<DialogueObject> dialogueOptions;
    /// <summary>
    /// This is the path of steps chosen so far. When it is empty, dialogueOptions are offered
    /// instead of follow-ups.
    /// </summary>
    [SerializeField, HideInInspector] public List<DialogueObject> dialogueSequence;
    [SerializeField, Header("Summary of a successful date")] public string successSummary;

    public void ClearSequence()
    {
        dialogueSequence.Clear();
    }

    /// <summary>
    /// Enum values print as their member names, for example "Pronouns: She/Her" or "Gender:
    /// Cis_Woman", and every line, including the last, ends with a newline.
    /// </summary>
    public string Bio()
    {
        string lBreak = System.Environment.NewLine;
        string text = string.Empty;

        text += "AGE: " + age.ToString() + lBreak;
        text += "Pronouns: " + pronounSub.ToString() + "/" + pronounObj.ToString() + lBreak;
        text += "Gender: " + gender.ToString() + lBreak;
        text += "Orientation: " + sexuality.ToString() + lBreak;
        text += "Relationship Preference: " + relationshipType.ToString() + lBreak;
        text += activityOne + lBreak;
        text += activityTwo + lBreak;
        text += bio + lBreak;

        return text;
    }
}
