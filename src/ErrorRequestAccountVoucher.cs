/*
 * Voucher account error that keeps the base message and changes only the title to the localized
 * voucher title.
 */
using System.Collections.Generic;
using UnityEngine;

public class ErrorRequestAccountVoucher : ErrorRequestAccount
{
	public ErrorRequestAccountVoucher (){}
	public ErrorRequestAccountVoucher(string _name):base(_name){}
	public ErrorRequestAccountVoucher(string _name , Dictionary<string,object> _data):base(_name , _data){}

	protected override void setInfo ()
	{
		base.setInfo ();

		title = TextManager.GetText ("error_request_account_voucher_title");
	}
}
