/*
 * Leaderboard top error that only calls base.setInfo, so it shows the leaderboard title and base
 * message.
 */
using System.Collections.Generic;
using UnityEngine;

public class ErrorRequestLeaderboardTop : ErrorRequestLeaderboard
{
	public const string MISSING_NB_TOP = "MISSING_NB_TOP";

	public ErrorRequestLeaderboardTop (){}
	public ErrorRequestLeaderboardTop(string _name):base(_name){}
	public ErrorRequestLeaderboardTop(string _name , Dictionary<string,object> _data):base(_name , _data){}

	protected override void setInfo ()
	{
		base.setInfo ();
	}
}
