/*
 * Holds one dialogue step as an asset: the player's line, the reply, a like change and a date
 * flag. followUp links steps into a tree, and day controls when each follow-up becomes available.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable, CreateAssetMenu]
public class DialogueObject : ScriptableObject
{
    [SerializeField, Header("What the player says")] public string option;
    [SerializeField, Header("How the lesbian responds")] public string response;
    [SerializeField, Header("How much that changes how they like you (can be negative)"), Range(-10, 50)] public int likeAdjustment;
    /// <summary>
    /// DialogueManager shows this step as a follow-up only once GameManager.day has reached this
    /// value.
    /// </summary>
    [SerializeField, Header("The day this dialogue occurs on")] public int day;
    [SerializeField, Header("Check for the dialog option which triggers the date")] public bool triggersDate;
    [SerializeField, Header("The dialogue options that can follow this choice")] public List<DialogueObject> followUp;
}
