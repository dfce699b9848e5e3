// Stand-in for the native-ad network SDK: a loaded ad's textures.
using UnityEngine;

public class NativeAd {
	public Texture2D frontTexture;
	public Texture2D sideTexture;
	public Texture2D topTexture;
}
