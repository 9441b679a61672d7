using UnityEngine;

/// <summary>
/// Close button of the lives page. ShowingBuyCoins is set when the store opens next.
/// </summary>
public class Closeit : MonoBehaviour
{
	public bool ShowingBuyCoins;

	void OnMouseUp ()
	{
		Invoke ("CloseLifesPop", 0.2f);
	}

	public void CloseLifesPop ()
	{
		if (GetMoreLifeAnim.obj)
			GetMoreLifeAnim.obj.HideLifePage (!ShowingBuyCoins);
		ShowingBuyCoins = false;
	}
}
