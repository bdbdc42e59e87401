/*
 * Stores a list position on a generated button for its click handler.
 */
using UnityEngine;

public class IndexContainer : MonoBehaviour
{
    public int index;
}
