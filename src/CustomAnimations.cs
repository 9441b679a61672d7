using UnityEngine;

/// <summary>
/// Plays the board effects: a piece cleared, the two arrows of a striped piece flying out, a bomb
/// blast. Effects are copies of the prefabs below, removed after EffectTime.
/// </summary>
public class CustomAnimations : MonoBehaviour
{
	public static CustomAnimations Instance;

	public GameObject PieceDestroyEffect;
	public GameObject horizontalAnim;
	public GameObject verticalAnim;
	public GameObject bombAnim;
	public float EffectTime = 1f;
	public float ArrowDistance = 10f;

	void Awake()
	{
		Instance = this;
	}

	// col, row and colour are the board cell and piece colour; -1 means none.
	public void doAnim(int type, int col, int row, int colour, Vector3 position, bool autoDestroy)
	{
		if (type == animType.ARROWH)
		{
			FlyArrow(horizontalAnim, position, new Vector3(1, 0, 0), autoDestroy);
			FlyArrow(horizontalAnim, position, new Vector3(-1, 0, 0), autoDestroy);
		}
		else if (type == animType.ARROWV)
		{
			FlyArrow(verticalAnim, position, new Vector3(0, 1, 0), autoDestroy);
			FlyArrow(verticalAnim, position, new Vector3(0, -1, 0), autoDestroy);
		}
		else if (type == animType.BOMB)
		{
			GameObject blast = Spawn(bombAnim, position, autoDestroy);
			if (blast)
				iTween.ScaleFrom(blast, iTween.Hash("scale", Vector3.zero, "time", EffectTime * 0.5f));
		}
		else
		{
			Spawn(PieceDestroyEffect, position, autoDestroy);
		}
	}

	void FlyArrow(GameObject prefab, Vector3 position, Vector3 direction, bool autoDestroy)
	{
		GameObject arrow = Spawn(prefab, position, autoDestroy);
		if (arrow)
			iTween.MoveTo(arrow, iTween.Hash("position", position + direction * ArrowDistance, "time", EffectTime, "easetype", iTween.EaseType.linear));
	}

	GameObject Spawn(GameObject prefab, Vector3 position, bool autoDestroy)
	{
		if (!prefab)
			return null;
		GameObject effect = Instantiate(prefab, position, Quaternion.identity) as GameObject;
		if (autoDestroy)
			Destroy(effect, EffectTime);
		return effect;
	}
}
