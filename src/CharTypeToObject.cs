/*
 * Serializable struct that pairs a CharacterType with two GameObject references.
 */
using System;
using UnityEngine;

[Serializable]
public struct CharTypeToObject
{
    public GameObject ob;
    public GameObject ob2;
    public CharacterType typeOfChar;
}
