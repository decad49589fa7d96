/*
 * Plain container for a single word string, with no behaviour.
 */
using UnityEngine;

public class GameWord
{
    public string word;
}
