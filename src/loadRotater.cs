using UnityEngine;

public class loadRotater : MonoBehaviour
{
		public GameObject bg;
		public TextMesh loadingTxt;

		void Awake()
		{
			if (loadingTxt) {
				loadingTxt.text = "Loading.";
				// Adds a dot every half second after one second, but only when a text is assigned.
				InvokeRepeating ("loadingprogress", 1f, 0.5f);
			}
			if (bg) {
				iTween.FadeFrom (bg, iTween.Hash ("a", 0, "time", 2, "delay", 1));
			}
		}

		void Update ()
		{
				transform.Rotate (Vector3.back * 3.0f);
		}

		void  loadingprogress  ()
		{
				loadingTxt.text = loadingTxt.text + ".";
				// The text resets once it passes ten characters, giving "Loading." plus up to
				// two extra dots.
				if (loadingTxt.text.Length > 10)
						loadingTxt.text = "Loading.";
		}
}
