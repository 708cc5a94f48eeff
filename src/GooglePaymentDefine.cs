/*
 * Defines payment constants and the data types for a payment flow. These are a pending-order
 * record, a channel that renders itself as a URL query string, and an order whose fields flatten
 * into a string dictionary. Serializable reply types hold the payment-address and payment-result
 * responses. GooglePaymentResultInfo converts its textual payStatus into a GooglePaymentResultType
 * value and falls back to undefine when conversion fails.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePaymentDefine  {

    /// <summary>
    /// 日志输出开关
    /// </summary>
    public const bool LOG_MSG = true;
    /// <summary>
    /// 发起支付提示时长
    /// </summary>
    public const float ORDER_LAST_TIME = 60;
    /// <summary>
    /// 游戏ID
    /// </summary>
    public const string gameID = "com.zalvinia.stickman.google";
    /// <summary>
    /// 测试 -- 
    /// </summary>
    public const string PARTNER_CODE = "YOUR_PARTNER_CODE";
    /// <summary>
    /// 支付地址
    /// </summary>
    public const string PAYMENT_URL = "http://www.pay-server.example:8080/app/v1/pay/prepayment";
    /// <summary>
    /// 订单查询地质
    /// </summary>
    public const string SERCH_URL = "http://www.pay-server.example:8080/app/v1/pay/search";



}
/// <summary>
/// Bundles an order's time value, ID, payment URL and channel; the constructor copies each argument
/// into its field without any checks.
/// </summary>
public class AvaliableOrderData
{
    public float time;

    public string orderID;

    public string paymentUrl;

    public GooglePay_PaymentChannel channel;

    public AvaliableOrderData(float time, string orderID, string paymentUrl, GooglePay_PaymentChannel channel)
    {
        this.time = time;
        this.orderID = orderID;
        this.paymentUrl = paymentUrl;
        this.channel = channel;
    }
}
public class GooglePay_PaymentChannelInfo
{
    public GooglePay_CurrencyCode currency;

    public GooglePay_PaymentModeCode mode;

    public GooglePay_PaymentChannelInfo(GooglePay_CurrencyCode currency, GooglePay_PaymentModeCode mode)
    {
        this.currency = currency;
        this.mode = mode;
    }
    /// <summary>
    /// Builds the query suffix from the enum names via ToString, so currency member A with mode
    /// member B yields "?currencyCode=A&amp;paymentModeCode=B".
    /// </summary>
    public string GetPostUrl()
    {
        string str = "?currencyCode=" + currency.ToString() + "&paymentModeCode=" + mode.ToString();
        return str;
    }

}
public class GooglePaymentOrderInfo
{
    /// <summary>
    /// 商户代码（由智付提供）
    /// </summary>
    public string partner_code;

    /// <summary>
    ///商户的商品名称
    /// </summary>
    public string product_name;

    /// <summary>
    ///商户的支付订单号，必须唯一
    /// </summary>
    public string order_id;

    /// <summary>
    /// 用户的邮箱 
    /// </summary>
    public string user_email;

    /// <summary>
    /// 币种代码
    /// </summary>
    public string currency_code;

    /// <summary>
    /// 支付金额
    /// </summary>
    public string settle_amount;

    /// <summary>
    /// 游戏ID
    /// </summary>
    public string gameId;

    /// <summary>
    /// 设备ID
    /// </summary>
    public string dgUdid;

    /// <summary>
    /// Only dgUdid is set explicitly, to null, which is also the default every other string field
    /// already has.
    /// </summary>
    public GooglePaymentOrderInfo()
    {
        dgUdid = null;
    }



    /// <summary>
    /// 字典格式获取订单信息
    /// </summary>
    /// <returns></returns>
    public Dictionary<string, string> GetDicFormat()
    {
        // Each call builds a fresh eight-entry map. The keys are distinct literals, so Add never
        // hits a duplicate, and null field values are stored as null entries.
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("partner_code", partner_code);
        dic.Add("product_name", product_name);
        dic.Add("order_id", order_id);
        dic.Add("user_email", user_email);
        dic.Add("currency_code", currency_code);
        dic.Add("settle_amount", settle_amount);
        dic.Add("gameId", gameId);
        dic.Add("dgUdid", dgUdid);

        return dic;
    }
}
/// <summary>
/// 支付地址回调信息
/// </summary>
[Serializable]
public class GooglePlaymentCallbackInfo
{    
    public string code;

    public string msg;

    /// <summary>
    /// Nested reply object carrying the transaction ID and payment URL.
    /// </summary>
    public GooglePaymentSuccessContent content;
}

[Serializable]
public class GooglePaymentSuccessContent
{
    public string transactionId;
    public string paymentUrl;
}
/// <summary>
/// 支付结果信息(支付成功/失败)
/// </summary>
[Serializable]
public class GooglePaymentResultInfo
{
    public string code;

    public string msg;

    public GooglePaymentResultContent content;



    public GooglePaymentResultType GetPayState()
    {
        GooglePaymentResultType rt = GooglePaymentResultType.undefine;
        // Enum.Parse accepts a member name (case-sensitive) or a numeric string. A name not in the
        // enum, an empty string or null throws; the error is logged and the method returns
        // undefine.
        try
        {
            rt = (GooglePaymentResultType)(System.Enum.Parse(typeof(GooglePaymentResultType), content.payStatus));
        }
        catch
        {
            Debug.LogError("未定义数据异常:"+ content.payStatus);

        }
        return rt;
    }
}
[Serializable]
public class GooglePaymentResultContent
{
    public string payStatus;

    public string transactionId;

    public string orderId;

}
/// <summary>
/// 支付方式
/// </summary>
public class GooglePayData
{
  
    public GooglePay_PaymentChannel channel;

    public string productName;

    public string amount;

    public string email;
}
