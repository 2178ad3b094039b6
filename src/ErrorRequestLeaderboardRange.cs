/*
 * Leaderboard range error that only calls base.setInfo, so it shows the leaderboard title and base
 * message.
 */
using System.Collections.Generic;
using UnityEngine;

public class ErrorRequestLeaderboardRange : ErrorRequestLeaderboard
{
	public const string MISSING_NB_RANGE = "MISSING_NB_RANGE";

	public ErrorRequestLeaderboardRange (){}
	public ErrorRequestLeaderboardRange(string _name):base(_name){}
	public ErrorRequestLeaderboardRange(string _name , Dictionary<string,object> _data):base(_name , _data){}

	protected override void setInfo ()
	{
		base.setInfo ();
	}
}
