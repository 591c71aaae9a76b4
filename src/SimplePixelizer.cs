/*
 * Pixelates the camera image by copying it into a smaller temporary texture and stretching it back
 * to full size; it turns itself off when image effects are unsupported.
 */
using UnityEngine;
[ExecuteInEditMode]
[AddComponentMenu("Image Effects/SimplePixelizer")]
public class SimplePixelizer : MonoBehaviour {
	public int pixelize = 1;

	protected void Start() {
		if (!SystemInfo.supportsImageEffects) {
			enabled = false;
			return;
		}
	}
	void OnRenderImage (RenderTexture source, RenderTexture destination) {
		// Integer division sets the block size, so a 1920-wide image with pixelize 4 is copied at
		// 480 wide.
		RenderTexture TempTex = RenderTexture.GetTemporary(source.width/pixelize, source.height/pixelize,0); 
		TempTex.filterMode = FilterMode.Point;
		Graphics.Blit(source, TempTex);
		Graphics.Blit(TempTex, destination);
		RenderTexture.ReleaseTemporary(TempTex);
	}
}
