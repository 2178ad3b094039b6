/// <summary>
/// account/voucher: redeems the voucher progress for a code, stored in the returned user.
/// </summary>
public class RequestAccountVoucher : RequestQuiz<Game>
{
	public RequestAccountVoucher() : base("account/voucher")
	{
	}
}
