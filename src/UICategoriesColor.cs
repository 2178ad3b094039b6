using UnityEngine;

/// <summary>
/// Art and colours per category id: 1 to 7 are the regular categories, 0 is the bonus category
/// (the same yellow and brown as CategoryData.getCategoryBonus).
/// </summary>
public class UICategoriesColor : Singleton<UICategoriesColor>
{
	static readonly Color[] colorsBG =
	{
		new Color(1f, 0.96862745f, 0.019607844f, 1f),
		new Color(0.25f, 0.62f, 0.95f, 1f),
		new Color(0.96f, 0.65f, 0.25f, 1f),
		new Color(0.4f, 0.82f, 0.35f, 1f),
		new Color(0.95f, 0.33f, 0.3f, 1f),
		new Color(0.96f, 0.45f, 0.75f, 1f),
		new Color(0.62f, 0.45f, 0.9f, 1f),
		new Color(0.3f, 0.8f, 0.78f, 1f)
	};

	static readonly Color[] colors =
	{
		new Color(0.69411767f, 0.34117648f, 0.007843138f, 1f),
		new Color(0.06f, 0.25f, 0.52f, 1f),
		new Color(0.52f, 0.29f, 0.05f, 1f),
		new Color(0.12f, 0.4f, 0.1f, 1f),
		new Color(0.55f, 0.08f, 0.07f, 1f),
		new Color(0.55f, 0.1f, 0.38f, 1f),
		new Color(0.3f, 0.14f, 0.52f, 1f),
		new Color(0.07f, 0.4f, 0.39f, 1f)
	};

	/// <summary>
	/// The category's icon, from Resources/sprites/categories/category_&lt;id&gt;.
	/// </summary>
	public Sprite getCategory(int id)
	{
		Texture2D tex = Resources.Load("sprites/categories/category_" + id) as Texture2D;
		return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
	}

	/// <summary>
	/// Background colour of the category's cards and banners.
	/// </summary>
	public Color getColorBG(int id)
	{
		return colorsBG[id];
	}

	/// <summary>
	/// Text colour, a dark shade of the background colour.
	/// </summary>
	public Color getColor(int id)
	{
		return colors[id];
	}

	/// <summary>
	/// Icons sit on the background colour and are tinted like the text.
	/// </summary>
	public Color getIconColor(int id)
	{
		return colors[id];
	}
}
