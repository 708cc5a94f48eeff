/*
 * Sends a purchase order to a payment server, opens the returned payment page in the browser, and
 * then polls the server for every order not yet marked finished. Pay converts the price into the
 * channel's currency and posts the order. OnReceiveResponse then records it in two places: an
 * in-memory per-product cache, used to reopen the same page for a repeat purchase, and the static
 * PaymentDatabase, which persists orders as JSON in PlayerPrefs. IEnum_CheckPayment queries each
 * pending transaction id; once a state is settled it marks the record finished, saves it and
 * broadcasts Pay_OnPaymentFinish, which PaymentFinishHandler turns into coins or UI feedback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UFramework;
using LitJson;
using System;

public class GooglePaymentManager : UFSingleton<GooglePaymentManager>{
    /// <summary>
    /// Transaction ids still being polled. The list outlives coroutine restarts, grows only from
    /// the database's unfinished records, and shrinks only when a query reports a state other than
    /// waitpay.
    /// </summary>
    List<string> unfinishPaymentList = new List<string>();
    /// <summary>
    /// Latest order per product name, with the time it was opened, its order id, payment page and
    /// channel. It is kept only in memory, so it starts empty on each launch and
    /// CheckRecentPaySameProduct cannot reuse a page from an earlier session.
    /// </summary>
    Dictionary<string, AvaliableOrderData> avaliableOrderID = new Dictionary<string, AvaliableOrderData>();

    /// <summary>
    /// 所有的支付通道
    /// </summary>
    Dictionary<GooglePay_PaymentChannel, GooglePay_PaymentChannelInfo>paymentChannel = new Dictionary<GooglePay_PaymentChannel, GooglePay_PaymentChannelInfo>(){
        { GooglePay_PaymentChannel.Credit_Visa, new GooglePay_PaymentChannelInfo(GooglePay_CurrencyCode.USD, GooglePay_PaymentModeCode.VISA) },
        { GooglePay_PaymentChannel.Credit_MasterCard, new GooglePay_PaymentChannelInfo(GooglePay_CurrencyCode.USD, GooglePay_PaymentModeCode.MASTERCARD) },
        { GooglePay_PaymentChannel.Credit_JCB, new GooglePay_PaymentChannelInfo(GooglePay_CurrencyCode.JPY, GooglePay_PaymentModeCode.JCB) },
        { GooglePay_PaymentChannel.PayPal, new GooglePay_PaymentChannelInfo(GooglePay_CurrencyCode.USD, GooglePay_PaymentModeCode.PAYPAL) },
        { GooglePay_PaymentChannel.Alipay_H5, new GooglePay_PaymentChannelInfo(GooglePay_CurrencyCode.CNY, GooglePay_PaymentModeCode.alipay_ps) },
        { GooglePay_PaymentChannel.aptg_PS, new GooglePay_PaymentChannelInfo(GooglePay_CurrencyCode.TWD, GooglePay_PaymentModeCode.APTG_PS) },
        { GooglePay_PaymentChannel.aytm_PS, new GooglePay_PaymentChannelInfo(GooglePay_CurrencyCode.INR, GooglePay_PaymentModeCode.paytm_ps) },
    };

    /// <summary>
    /// 对美元的汇率
    /// </summary>
    Dictionary<GooglePay_CurrencyCode, float> exchangeRate = new Dictionary<GooglePay_CurrencyCode, float>(){
        {GooglePay_CurrencyCode.USD, 1f},
        {GooglePay_CurrencyCode.JPY, 111.03f},
        {GooglePay_CurrencyCode.CNY, 6.7f},
        {GooglePay_CurrencyCode.TWD, 30.6f},
        {GooglePay_CurrencyCode.INR, 68.54f},
    };

    /// <summary>
    /// Loads stored orders before the first check, so orders left pending in an earlier session are
    /// queried again.
    /// </summary>
    private void Awake() {
        UFEventCenter.AddListener<GooglePaymentResultType, string>(UFGameEvent.Pay_OnPaymentFinish, PaymentFinishHandler);
        PaymentDatabase.Initial();
        StartCheckPayment();
    }


    /// <summary>
    /// Unsubscribes so the event center no longer calls into a destroyed instance.
    /// </summary>
    private void OnDestroy() {
        UFEventCenter.RemoveListener<GooglePaymentResultType, string>(UFGameEvent.Pay_OnPaymentFinish, PaymentFinishHandler);  
    }

    /// <summary>
    /// 发起支付
    /// </summary>
    /// <param name="data"></param>
    public void Pay(GooglePayData data){
        string paymentUrl;
        // A repeat purchase of the same product on the same channel reopens the earlier payment
        // page instead of creating a new order, if that order is still unfinished and within
        // ORDER_LAST_TIME. When offline this shortcut is skipped and the request below runs; its
        // callback broadcasts no_internet on a null or empty response.
        if(Application.internetReachability != NetworkReachability.NotReachable && CheckRecentPaySameProduct(data.productName, data.channel,out paymentUrl)){
            Debug.Log("最近购买,直接打开网址");
            Application.OpenURL(paymentUrl);
            StartCheckPayment();
            return;
        }

        // The price is given in US dollars and multiplied by the rate of the channel's currency,
        // e.g. "10" on the JCB channel (JPY) gives 10 × 111.03 = 1110.3. A channel or currency
        // absent from the two tables throws KeyNotFoundException.
        var amount = float.Parse(data.amount) * exchangeRate[paymentChannel[data.channel].currency];
        // Rounds to two decimals; the converted price replaces data.amount and becomes
        // settle_amount.
        var amount_string = (float)Math.Round(amount, 2);
        data.amount = amount_string.ToString();

        GooglePaymentOrderInfo orderInfo = new GooglePaymentOrderInfo();
        orderInfo.partner_code = GooglePaymentDefine.PARTNER_CODE;
        orderInfo.product_name = data.productName;
        // A fresh order id per call; it keys both the local record and the per-product cache.
        orderInfo.order_id = HttpUtils.GuidTo16String();
        orderInfo.user_email = data.email;
        orderInfo.currency_code = paymentChannel[data.channel].currency.ToString();
        orderInfo.settle_amount = data.amount;
        orderInfo.gameId = "com.example.stickman.google";
        orderInfo.dgUdid = SystemInfo.deviceUniqueIdentifier;

        // The callback runs when the request completes; a null or empty response is reported as no
        // connection and the order is not recorded.
        HttpUtils.AsyncHttpPost_Dic("http://www.payments.example:8080/app/v1/pay/prepayment", orderInfo.GetDicFormat(), delegate(string response)
        {
            if (response == null || response == string.Empty)
            {
                //broadcast  提示当前无网络连接
                UFEventCenter.BroadCast(UFGameEvent.Pay_OnPaymentFinish, GooglePaymentResultType.no_internet, data.productName);
                return;
            }
            OnReceiveResponse(response, orderInfo, data);
        });
    }

    /// <summary>
    /// 接受到返回数据
    /// </summary>
    /// <param name="response"></param>
    public void OnReceiveResponse(string response, GooglePaymentOrderInfo orderInfo, GooglePayData data){
        Debug.Log("接受到返回数据：" + response);

        // A code other than "0" means the server rejected the order, so failure is broadcast and
        // nothing is opened or stored.
        GooglePlaymentCallbackInfo g = JsonMapper.ToObject<GooglePlaymentCallbackInfo>(response);
        if(g.code != "0"){
            //broadcast
            UFEventCenter.BroadCast(UFGameEvent.Pay_OnPaymentFinish, GooglePaymentResultType.failure, data.productName);
            return;
        }
        // The payment page is the server's URL followed by the channel-specific suffix from
        // GetPostUrl.
        var url = g.content.paymentUrl + paymentChannel[data.channel].GetPostUrl();
        Debug.Log("支付URL:" + url);
        Application.OpenURL(url);

        // Keeps one entry per product: a new order for the same product overwrites the previous
        // id, time, page and channel, so only the latest order can be reopened.
        if(!avaliableOrderID.ContainsKey(data.productName)){
            avaliableOrderID.Add(data.productName, new AvaliableOrderData(Time.realtimeSinceStartup, orderInfo.order_id, url, data.channel));
        }else{
            avaliableOrderID[data.productName].orderID = orderInfo.order_id;
            avaliableOrderID[data.productName].time = Time.realtimeSinceStartup;
            avaliableOrderID[data.productName].paymentUrl = url;
            avaliableOrderID[data.productName].channel = data.channel;
        }

        // Polling finds the record by the server's transaction id, while the recent-purchase check
        // finds it by the local order id. It is saved right away so a pending order survives the
        // app being closed.
        PaymentDatabase.AddPaymentData(new GooglePaymentOrderData(){
            orderId = orderInfo.order_id, 
            finish = false, 
            paymentUrl = url,
            transactionId = g.content.transactionId,
            productName = data.productName,
        });

        PaymentDatabase.SavePaymentDataToLocal();

        // Restarts polling so the new transaction id is picked up from the database.
        StartCheckPayment();
    }

    /// <summary>
    /// Stopping by name first ensures at most one polling loop runs, and the round counter starts
    /// over at three.
    /// </summary>
    void StartCheckPayment(){
        StopCoroutine("IEnum_CheckPayment");
        StartCoroutine("IEnum_CheckPayment");
    }
    /// <summary>
    /// 检查当前未处理完成的订单
    /// </summary>
    /// <returns></returns>
    IEnumerator IEnum_CheckPayment(){
        // Polls in rounds: each round sends one query per pending id and then waits five seconds,
        // and the loop ends after three rounds. A payment settled later is found only on the next
        // restart: a new order, a repeat purchase, a resume from background, or Awake.
        int times = 3;
        var unfinishList = PaymentDatabase.GetUnfinishPayment();
        foreach(var i in unfinishList){
            if(!unfinishPaymentList.Contains(i)){
                unfinishPaymentList.Add(i);
            }
        }
        // Nothing pending means no polling at all.
        if(unfinishPaymentList == null || unfinishPaymentList.Count == 0){
            yield break;
        }

        while(true){
            Debug.Log("当前进行中的订单数量:" + unfinishPaymentList.Count);
            for(int i=0; i<unfinishPaymentList.Count; i++){

                Dictionary<string, string> requestData = new Dictionary<string, string>();
                requestData.Add("transaction_id", unfinishPaymentList[i]);
                // Copied into a local so the callback keeps this id rather than reading the list
                // by an index that has moved on by the time the reply arrives.
                string transactionId = unfinishPaymentList[i];
                HttpUtils.AsyncHttpGet("http://www.payments.example:8080/app/v1/pay/search", requestData, delegate(string response)
                {
                    // A reply that cannot be parsed is logged and leaves resultInfo null, so that
                    // id stays pending for the next round.
                    GooglePaymentResultInfo resultInfo = null;
                    try{
                        resultInfo= JsonMapper.ToObject<GooglePaymentResultInfo>(response);
                    }catch{
                        Debug.LogError("查询支付结果返回数据异常=>" + response);
                    }

                    if (resultInfo != null && resultInfo.code == "0")
                    {
                        var state = resultInfo.GetPayState();
                        Debug.Log("订单状态：" + transactionId + "  " + state);
                        // waitpay means still unpaid and the id is queried again; any other state,
                        // success or not, settles the order.
                        if(state != GooglePaymentResultType.waitpay)
                        {
                            var paymentData = PaymentDatabase.GetPaymentDataByTransaction(transactionId);
                            // An id with no stored record is left in the pending list and nothing
                            // is broadcast.
                            if(paymentData == null){
                                Debug.LogError("数据库中不包含该数据:" + transactionId);
                                return;
                            }
                            paymentData.finish = true;
                            paymentData.payState = state.ToString();
                            PaymentDatabase.SavePaymentDataToLocal();
                            // Removed only after the finished flag is saved, so later rounds and
                            // restarts no longer query or broadcast this order.
                            unfinishPaymentList.Remove(transactionId);
                            
                            //广播支付结果
                            UFEventCenter.BroadCast(UFGameEvent.Pay_OnPaymentFinish, state, paymentData.productName);
                        }
                    }
                });
            }
            yield return new WaitForSeconds(5);
            times--;
            if(times <= 0)
                yield break;
        }
    }

    /// <summary>
    /// 检查最近是否购买过相同产品
    /// </summary>
    /// <returns>True:购买过相同产品</returns>
    bool CheckRecentPaySameProduct(string productName, GooglePay_PaymentChannel channel, out string paymentUrl){
        // Returns true only when the product has a cached order that is not recorded as finished,
        // is younger than ORDER_LAST_TIME seconds of realtimeSinceStartup, and used the same
        // channel. Only then is paymentUrl set; otherwise it stays empty. A cached order with no
        // database record counts as unfinished.
        bool check = false;
        paymentUrl = string.Empty;
        if(!avaliableOrderID.ContainsKey(productName)){
            check = false;
        }else{
            var order = avaliableOrderID[productName].orderID;
            var data = PaymentDatabase.GetPaymentDataByOrder(order);
            if(data != null && data.finish){
                check = false;
            }else{
                if(Time.realtimeSinceStartup - avaliableOrderID[productName].time < GooglePaymentDefine.ORDER_LAST_TIME){
                    if(avaliableOrderID[productName].channel == channel){
                        paymentUrl = avaliableOrderID[productName].paymentUrl;
                        check = true;
                    }else{
                        check = false;
                    }
                }else{
                    check = false;
                }
            }
        }
        return check;
    }

    /// <summary>
    /// Handles every Pay_OnPaymentFinish broadcast, including those sent by this class itself.
    /// </summary>
    void PaymentFinishHandler(GooglePaymentResultType result, string productName){
        Debug.Log("购买完成:" + productName + "  " + result);
        // success or Completed maps the display name to an item and adds its currencyNumber coins.
        // no_internet shows shiBai, and any other result shows fail. Every outcome hides the load
        // panel under HuaBu.
        if(result == GooglePaymentResultType.success || result == GooglePaymentResultType.Completed){
            //赠送货币
            var itemName = ItemsData.GetItemNameByDisplayName(productName);
            UFSingleton<SMBinding>.Instance.AddCoins(ItemsData.itemsInfo[itemName].currencyNumber);

            GameObject.Find("HuaBu").transform.Find("load").gameObject.SetActive(false);


            Debug.Log("赠送商品");
        }else if(result == GooglePaymentResultType.no_internet){
            Debug.Log("提示无网络连接");

            GameObject.Find("HuaBu").transform.Find("load").gameObject.SetActive(false);

            GameObject.Find("HuaBu").transform.Find("shiBai").gameObject.SetActive(true);
        }else{
            Debug.Log("提示失败");
            GameObject.Find("HuaBu").transform.Find("load").gameObject.SetActive(false);

            GameObject.Find("HuaBu").transform.Find("fail").gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// Saves on quit so finish flags set in memory are persisted as well.
    /// </summary>
    private void OnApplicationQuit() {
        PaymentDatabase.SavePaymentDataToLocal();
    }

    /// <summary>
    /// Called with false on returning from the background, which restarts polling for orders paid
    /// while away.
    /// </summary>
    void OnApplicationPause(bool state){
        //从后台再进入时
        if(state == false){
            StartCheckPayment();
        }
    }
}


/// <summary>
/// One stored order as serialized by LitJson. finish becomes true once polling sees a state other
/// than waitpay, and payState then holds that state's name.
/// </summary>
public class GooglePaymentOrderData{
    public string transactionId;
    public string orderId;
    public bool finish;
    public string payState;
    public string paymentUrl;
    public string productName;
}

/// <summary>
/// Static in-memory list of orders backed by one PlayerPrefs key; lookups scan linearly and return
/// the first match or null.
/// </summary>
public class PaymentDatabase{

    const string ORDER_DATA_SAVE_STRING = "GooglePay_OrderData";

    static List<GooglePaymentOrderData> allPaymentData = new List<GooglePaymentOrderData>();

    public static void Initial(){
        string databaseRaw = PlayerPrefs.GetString(ORDER_DATA_SAVE_STRING, string.Empty);
        Debug.Log("读取订单信息：" + databaseRaw);
        // A null result is replaced by an empty list so later scans and Add calls never see null.
        allPaymentData = JsonMapper.ToObject<List<GooglePaymentOrderData>>(databaseRaw);
        if(allPaymentData == null){
            allPaymentData = new List<GooglePaymentOrderData>();
        }
    }

    public static void AddPaymentData(GooglePaymentOrderData data){
        Debug.Log("添加订单至数据库:" + data.orderId + "  " + data.paymentUrl + "  " + data.productName);
        allPaymentData.Add(data);
    }

    /// <summary>
    /// Returns transaction ids rather than order ids, because status queries are made by
    /// transaction.
    /// </summary>
    public static List<string> GetUnfinishPayment(){
        List<string> list = new List<string>();
        foreach(var i in allPaymentData){
            if(!i.finish){
                list.Add(i.transactionId);
            }
        }
        return list;
    }

    public static GooglePaymentOrderData GetPaymentDataByOrder(string order_id){
        GooglePaymentOrderData data = null;

        foreach(var i in allPaymentData){
            if(order_id == i.orderId){
                data = i;
                break;
            }
        }
        return data;
    }

    public static GooglePaymentOrderData GetPaymentDataByTransaction(string transactionId){
        GooglePaymentOrderData data = null;

        foreach(var i in allPaymentData){
            if(transactionId == i.transactionId){
                data = i;
                break;
            }
        }
        return data;
    }


    /// <summary>
    /// Serializes the whole list under one key, and PlayerPrefs.Save writes it to storage at once
    /// instead of waiting for a normal quit.
    /// </summary>
    public static void SavePaymentDataToLocal(){
        var s = JsonMapper.ToJson(allPaymentData);
        Debug.Log("存储订单信息：" + s);
        PlayerPrefs.SetString(ORDER_DATA_SAVE_STRING, s);
        PlayerPrefs.Save();
    }
}
