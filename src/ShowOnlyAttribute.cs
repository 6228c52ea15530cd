/*
 * An empty PropertyAttribute used as a marker on fields such as those in SpecialAbilityCtrl.
 */
using UnityEngine;

public class ShowOnlyAttribute : PropertyAttribute
{
}
