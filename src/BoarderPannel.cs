using UnityEngine;

public class BoarderPannel : MonoBehaviour
{

		public Sprite[] pannels;

		void Start ()
		{
		}

		/// <summary>
		/// The sprite index comes from PetAnimation.PanelIndex and must be inside the pannels
		/// array.
		/// </summary>
		public void SetBorderPannel ()
		{
				this.gameObject.GetComponent<SpriteRenderer> ().sprite = pannels [PetAnimation.PanelIndex];
		}

		// Update is called once per frame
		void Update ()
		{

		}
}
