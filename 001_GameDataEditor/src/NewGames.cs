/*
 * Registers NewsButtonClick as the click listener of NewsButton in Start, so NewsButton must be
 * assigned before the scene starts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class NewGames : MonoBehaviour {

	public Button NewsButton;
	
	bool isLoaded = false;
	void Start () {
		NewsButton.onClick.AddListener(NewsButtonClick);
	}
	
	
	void Update () {
		if(!isLoaded)
		{
		}
	}
	
	public void NewsButtonClick()
	{
	}
}
