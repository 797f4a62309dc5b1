/*
 * Builds player textures at runtime from raw image bytes stored as text assets. PlayerTexPNG first
 * overwrites a byte range of its image with bytes from a palette asset, then loads the result.
 * Both variants decode into a 2048x2048 ARGB32 texture with point filtering and clamping, and set
 * it as the main texture of this object's material.
 */
using UnityEngine;

public class PlayerTex : MonoBehaviour 
{
	public void Start ()
	{

	}
}

public class PlayerTexBMP : MonoBehaviour
{
	public void Start ( )
	{
		Texture2D t2d = new Texture2D ( 2048, 2048, TextureFormat.ARGB32, false );
		
		TextAsset tabmp = Resources.Load ( "Players/Male/bmp/Male-Idle" ) as TextAsset;
		TextAsset tapalette = Resources.Load ( "Players/Male/Palettes/male_skin_1_hair_2" ) as TextAsset;
		
		// LoadImage decodes the encoded image bytes and resizes the texture to fit them.
		t2d.LoadImage ( tabmp.bytes );
		t2d.filterMode = FilterMode.Point;
		t2d.wrapMode = TextureWrapMode.Clamp;
		t2d.Apply ( );
		
		this.renderer.material.SetTexture ( "_MainTex", t2d );
	}
}

public class PlayerTexPNG : MonoBehaviour
{
	public void Start ( )
	{
		Texture2D t2d = new Texture2D ( 2048, 2048, TextureFormat.ARGB32, false );
		
		TextAsset tapng = Resources.Load ( "Players/Male/8bit/Male-Shot" ) as TextAsset;
		TextAsset tapalette = Resources.Load ( "Players/Male/Palettes/male_skin_2_hair_2" ) as TextAsset;

		int palette_map_position = 76;
		
		// Works on a copy, so the loaded asset's own byte array is not modified.
		byte[] bytes = new byte[tapng.bytes.Length];
		
		System.Array.Copy ( tapng.bytes, bytes, tapng.bytes.Length );
		
		for (int i = 75; i < 76; ++i )
		{
			// Logs byte 153 before the palette bytes are copied in.
			Debug.Log ( " Pre-Munge" + "[" + i + "]: " +bytes[78+i]);
		}		
		
		// Copies the first 76 palette bytes over the image bytes starting at index 78.
		System.Array.Copy ( tapalette.bytes, 0, bytes, 78, palette_map_position );
		

		for (int i = 75; i < 76; ++i )
		{
			Debug.Log ("Post-Munge" + "[" + i + "]: " +bytes[78+i]);
		}
		
		t2d.LoadImage ( bytes );
		t2d.filterMode = FilterMode.Point;
		t2d.wrapMode = TextureWrapMode.Clamp;
		t2d.Apply ( );
		
		this.renderer.material.SetTexture ( "_MainTex", t2d );
	}
}
