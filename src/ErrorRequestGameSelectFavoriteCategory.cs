/*
 * Error for picking a favourite category in a game: it keeps the play error messages and sets a
 * localized categories title.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Because the parent is ErrorRequestGamePlay, names such as ROUND_TIME_UP still get play messages
/// here.
/// </summary>
public class ErrorRequestGameSelectFavoriteCategory : ErrorRequestGamePlay
{
	public const string MISSING_FAVORITE_CATEGORY_ID = "MISSING_FAVORITE_CATEGORY_ID";
	public const string CANT_SELECT_CATEGORIES = "CANT_SELECT_CATEGORIES";

	public ErrorRequestGameSelectFavoriteCategory (){}
	public ErrorRequestGameSelectFavoriteCategory(string _name):base(_name){}
	public ErrorRequestGameSelectFavoriteCategory(string _name , Dictionary<string,object> _data):base(_name , _data){}

	protected override void setInfo ()
	{
		base.setInfo ();

		title = TextManager.GetText ("error_request_game_categories_title");
	}	
}
