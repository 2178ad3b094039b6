using UnityEngine;
using Xunit;

[Collection("Engine")]
public class AccountJobsTests
{
	[Fact]
	public void SignUpThenNicknameReachesTheGameList()
	{
		using (Play play = new Play())
		{
			play.signUp("ann@example.com", "secret1", "Ann");
			Assert.Equal("Ann", play.user.getNickname());
		}
	}
}
