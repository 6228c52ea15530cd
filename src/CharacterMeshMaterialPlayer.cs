using UnityEngine;

/// <summary>
/// Swaps the pig's mesh materials to the glow shown when a tutorial room is failed, and back.
/// </summary>
public class CharacterMeshMaterialPlayer : MonoBehaviour
{
	public Renderer[] Meshes;
	public Material DefaultMaterial;
	public Material FailGlowMaterial;

	public void RunTutorialFailGlow()
	{
		SetMaterial(FailGlowMaterial);
	}

	public void ResetTexture()
	{
		SetMaterial(DefaultMaterial);
	}

	void SetMaterial(Material material)
	{
		for (int i = 0; i < Meshes.Length; i++)
		{
			Meshes[i].material = material;
		}
	}
}
