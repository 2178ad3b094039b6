/// <summary>
/// Gives the base task a parameterless RequestAccountVoucher, typed with
/// ErrorRequestAccountVoucher.
/// </summary>
public class TaskAccountVoucher : TaskRequest<RequestAccountVoucher, ErrorRequestAccountVoucher>
{
	public TaskAccountVoucher() : base(new RequestAccountVoucher())
	{
	}
}
