// Stand-in for the Unity engine's Resources and asset types (TextAsset, Texture2D, Sprite, AudioClip):
// text files under the build output's Resources/ load as TextAsset; art and sound come back blank.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		/// <summary>Resources/&lt;path&gt;.txt or .json as a TextAsset; else a blank AudioClip for "sound/..." paths
		/// and a blank Texture2D for anything else (art). Never null.</summary>
		public static Object Load(string path)
		{
			string name = Path.GetFileName(path);
			foreach (string ext in new[] { ".txt", ".json" })
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if (File.Exists(file))
					return new TextAsset(File.ReadAllText(file)) { name = name };
			}
			if (path.StartsWith("sound/"))
				return new AudioClip { name = name };
			return new Texture2D(64, 64) { name = name };
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }

		public string text { get; }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { name = texture.name };
		}
	}

	public class AudioClip : Object { }
}
