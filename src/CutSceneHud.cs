/*
 * Declares an empty HudBase subclass, so all behavior is inherited.
 */
using UnityEngine;

public class CutSceneHud : HudBase
{

}
