/*
 * Serializable pair of a text and its colour, editable in the inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class RatingTemplate
{
	public string Text;
	public Color color;
}
