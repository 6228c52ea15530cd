using TMPro;
using UnityEngine;

/// <summary>
/// Name and ability texts of the character shown in the menu.
/// </summary>
public class FactoryTextsCtrl : MonoBehaviour
{
	public TextMeshProUGUI NameText;
	public TextMeshProUGUI DescriptionText;

	public void SetTo(CharacterType type)
	{
		NameText.text = Game.Constants.GetNameByCharType(type);
		DescriptionText.text = Game.Constants.GetDescriptionByCharType(type);
	}
}
