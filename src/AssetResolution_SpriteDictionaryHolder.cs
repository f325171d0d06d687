using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The sprites cut from each texture, by name, loaded the first time a texture is asked for.
/// </summary>
public static class AssetResolution_SpriteDictionaryHolder
{
	private static readonly Dictionary<string, Dictionary<string, Sprite>> _textures = new Dictionary<string, Dictionary<string, Sprite>>();

	public static Dictionary<string, Sprite> GetTextureDictionary(string texture)
	{
		Dictionary<string, Sprite> sprites;
		if (!_textures.TryGetValue(texture, out sprites))
		{
			sprites = new Dictionary<string, Sprite>();
			foreach (Sprite sprite in Resources.LoadAll<Sprite>(texture))
			{
				sprites[sprite.name] = sprite;
			}
			_textures[texture] = sprites;
		}
		return sprites;
	}

	/// <summary>
	/// The sprite at the current resolution; the art comes at one.
	/// </summary>
	public static Sprite GetSprite(Sprite sprite)
	{
		return sprite;
	}

	/// <summary>
	/// Forgets the textures' sprites, so they load again when next asked for.
	/// </summary>
	public static void DestroyTextures(string[] textures)
	{
		foreach (string texture in textures)
		{
			_textures.Remove(texture);
		}
	}
}
