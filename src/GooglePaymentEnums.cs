/// <summary>
/// These names are sent to and parsed from the payment server as they are.
/// </summary>
public enum GooglePay_PaymentChannel
{
	Credit_Visa,
	Credit_MasterCard,
	Credit_JCB,
	PayPal,
	Alipay_H5,
	aptg_PS,
	aytm_PS
}

public enum GooglePay_CurrencyCode
{
	USD,
	JPY,
	CNY,
	TWD,
	INR
}

public enum GooglePay_PaymentModeCode
{
	VISA,
	MASTERCARD,
	JCB,
	PAYPAL,
	alipay_ps,
	APTG_PS,
	paytm_ps
}

public enum GooglePaymentResultType
{
	undefine,
	success,
	Completed,
	failure,
	waitpay,
	no_internet
}
