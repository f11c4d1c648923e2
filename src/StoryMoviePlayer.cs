/*
 * Plays a texture slideshow on this object's shared material by swapping in the next texture every
 * 0.05 seconds through Invoke. After the last frame it stores the menu name in
 * LoadingScreen.SceneName and then loads the loading scene.
 */
using UnityEngine;

public class StoryMoviePlayer : MonoBehaviour 
{
	public Texture2D[] MovieTextures;
	private int ResizeIndex;
    Material mat;
    int FrameIndex;
    float delay;
	
	void ResizeTextures()
	{
		// Point-resamples one texture to screen size and re-invokes itself until the index passes
		// the end. For example, three textures are resized at 0, 1 and 2.
		MovieTextures[ResizeIndex] = TextureScale.Point(MovieTextures[ResizeIndex], Screen.width, Screen.height);
		ResizeIndex += 1;
		print(ResizeIndex);
		if (ResizeIndex >= MovieTextures.Length) {
			return;
		} else {
			Invoke("ResizeTextures", 0);
		}

		
	}
	
    void Start()
    {
		ResizeIndex = 0;
        FrameIndex = 0;
        mat = GetComponent<Renderer>().sharedMaterial;
        delay = 0.05f;
        Invoke("LoadNextFrame", delay);
    }

    void LoadNextFrame()
    {
        // An empty array throws here on the first call.
        mat.mainTexture = MovieTextures[FrameIndex];
        FrameIndex += 1;
        //Set the next frame to occur in the correct amount of time
        if (FrameIndex < MovieTextures.Length){
			Invoke("LoadNextFrame", delay);
		}else{
			LoadingScreen.SceneName = "StartingMenuScreen";
			Application.LoadLevel("LoadingScene");
		}
    }

    void Update()
    {
    }
	
	public bool Link;
	void OnDrawGizmosSelected()
	{
		if (Link) {
			Link = false;
			
			System.Collections.Generic.List<Texture2D> TextureList = new System.Collections.Generic.List<Texture2D>();
			
			MovieTextures = TextureList.ToArray();
			TextureList.Clear();
		}
	}
}
