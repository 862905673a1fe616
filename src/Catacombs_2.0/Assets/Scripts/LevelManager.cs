using UnityEngine;
using UnityEngine.SceneManagement;
//Manages levels using a string parameter called name. Literally, I type a level name, then it searches scenes to find it.
public class LevelManager : MonoBehaviour 
{	
	public void LoadLevel(string name)
	{
		Debug.Log ("Loading level:" + name);
		// The name must match a scene added to the build settings.
		SceneManager.LoadScene (name);
	}

	public void QuitRequest()
	{
		Debug.Log ("Quitting the game.");
		Application.Quit ();
	}
}
