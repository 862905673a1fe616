using UnityEngine;

public class MusicPlayer : MonoBehaviour {

	//SINGLETON
	static MusicPlayer instance = null;

    public AudioClip menuClip;
    public AudioClip gameClip;
    public AudioClip gameOverClip;

    private AudioSource music;
    private bool menu=true;

    void Start () {
		// A player kept by DontDestroyOnLoad meets the copy in the reloaded scene, and the newer
		// one removes itself.
		if (instance != null && instance != this) {
			Destroy (gameObject);
			print ("Duplicate music player self-destructing!");
		} else {			
			instance = this;
			GameObject.DontDestroyOnLoad(gameObject);
            music = GetComponent<AudioSource>();
            music.clip = menuClip;
            music.loop = true;
            music.Play();
		}
	}

    //Messy way to do this: Possible solution is instead of using indexes, to use sceneCount, but that didn't seem to be working when tested.
    private void OnLevelWasLoaded(int level)
    {
        Debug.Log("MusicPlayer: loaded level " + level);
        {
            // Cases are build indices, so reordering scenes changes which track plays. Unlisted
            // indices such as 3 keep the current track.
            switch (level)
            {
                case 0:
                    //case 0: is main menu.
                    music.clip = menuClip;
                    music.loop = true;
                    if (!menu) //Checks to see if MusicPlayer was in menu scene. If it was, it will not restart the previous music track, it will continue where it left off.
                    {
                        music.Play();
                    }
                    menu = true;
                    break;
                case 1:
                case 4:
                case 5:
                case 6:
                    //Cases 1, 4, 5 and 6 are stages.
                    music.clip = gameClip;
                    music.loop = true;
                    music.Play();
                    menu = false;
                    break;
                case 2:
                case 7:
                case 8:
                    //Cases 2, 7 and 8 are Game Over scenes.
                    music.clip = gameOverClip;
                    // The game over track plays once, so menu is cleared and the next menu load
                    // restarts music.
                    music.loop = false;
                    music.Play();
                    menu = false;
                    break;
            }
        }
    }
}
