// The only activity that answers a charge PAID (tests only): swapped in through UnityPlayerActivity.current,
// it calls the game's paid callback (OnBillingPublic) with the billing index, as the carrier SDK does.
using UnityEngine;

public class PaidActivity : UnityPlayerActivity
{
	protected override void answerBilling(int index, string paidCallback)
	{
		SendToGame(paidCallback, index.ToString());
	}
}
