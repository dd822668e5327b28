/*
 * Captures the cameras into a texture and passes it to NativeShareWithImage, whose body, like that
 * of NativeShare, is empty.
 */
using UnityEngine;

public class ShareScore : MonoBehaviour {
	
	public Camera gameCamera;
	public Camera canvasCamera;
	
	public Texture2D capturedScreenShot;
	
	public void NativeShare ( string caption, string message ) {
		
	}
	
	public void NativeShareWithImage ( string shareCaption, string shareMessage, Texture2D shareImage) {
	
	}
	
	public void TakeScreenShot( int width, int height, string shareCaption, string shareMessage) {

		RenderTexture rt = new RenderTexture(width, height, 24);
		
		// The previous capture is destroyed first so that repeated shares do not keep old
		// textures.
		if (capturedScreenShot != null)
			Destroy(capturedScreenShot);
		capturedScreenShot = new Texture2D(width, height, TextureFormat.RGB24, false);
	    RenderTexture.active = rt;
		
		gameCamera.targetTexture = rt;
	    gameCamera.Render();

	    // ReadPixels copies from RenderTexture.active, which is rt here.
	    capturedScreenShot.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		capturedScreenShot.Apply();
		
		canvasCamera.targetTexture = rt;
		canvasCamera.Render();
		
		// The second read replaces the first with the contents of rt after the canvas camera has
		// drawn into it.
		capturedScreenShot.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		capturedScreenShot.Apply();
		
		NativeShareWithImage ( shareCaption, shareMessage, capturedScreenShot );
		
		gameCamera.targetTexture = null;
		canvasCamera.targetTexture = null;
		RenderTexture.active = null; // added to avoid errors 
		Destroy(rt);
		
	}
}
