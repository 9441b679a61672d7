using Facebook.Unity;
using UnityEngine;

/// <summary>
/// Opens the list of Facebook requests (lives sent by friends) when the lives button is pressed.
/// </summary>
public class FBMessageButton : MonoBehaviour
{
	public GameObject RequestsListPopup;

	public void GotMessages()
	{
		// Logged out there are no requests; an open list is not opened twice.
		if (!FB.IsLoggedIn || !RequestsListPopup || GameObject.Find("RequestsListPopup(Clone)"))
			return;
		Instantiate(RequestsListPopup);
	}
}
