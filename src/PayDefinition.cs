/*
 * Collects the string keys and values used to build payment request data: PayDataKey names each
 * field of the request, and PayType supplies the values defined for its pay_type field.
 */
using System;
using UnityEngine;

/// <summary>
/// Both structs hold only const strings, so they are used through the type name and need no
/// instance.
/// </summary>
public struct PayDataKey
{
    public const string PRODUCT_NAME = "product_name";     //商品名称[必须]
    public const string PRODUCT_ID = "product_id";           //商品ID[有计费点就传product_id，没有计费点就传product_icon]
    public const string PRODUCT_ICON = "product_icon";       //商品图片[url地址，没有计费点时必传]
    public const string PRICE = "price";                     //价格[元，String，设备没有归属地情况下必传]
    public const string NOTIFY_URI = "notify_uri";           //data字段中返回的url
    public const string CONFRIM_URI = "confirm_uri";         //data字段中返回的url
    public const string APP_USER_ID = "app_user_id";         //与pf_user_id其中一个[必须]
    public const string APP_USER_NAME = "app_user_name";     //app_user_id对应的昵称
    public const string PLATFORM_USER_ID = "pf_user_id";     //与app_user_id其中一个[必须]
    public const string PLATFORM_USER_NAME = "pf_user_name"; //pf_user_id对应的昵称
    public const string PLATFORM = "platform";
    public const string DESCRIPTION = "description";         //描述[标题+描述有一个不为空即可]
    public const string ORDER_ID = "order_id";               //订单号[必须，保持唯一性]
    public const string EXCHAGE_RATE = "exchange_rate";      //兑换比例[大于等于1]
    public const string EXTRA_DATA = "extra_data";           //附加信息
    public const string PAY_CODE = "pay_code";               //计费点代码
    public const string PAY_TYPE = "pay_type";               //新增的支付方式字段
    public const string MESSAGE = "msg";                     //回调时的信息字段
}

public struct PayType
{
    /// <summary>
    /// Same string as PayDataKey.PAY_TYPE, so either constant addresses the one field; the
    /// PAY_TYPE_* values below are what goes under that key.
    /// </summary>
    public const string KEY_FOR_PAY_TYPE = "pay_type";
    public const string PAY_TYPE_CHINA_MM = "pt_china_mm";
    public const string PAY_TYPE_CHINA_UNICOM = "pt_china_unicom";
    public const string PAY_TYPE_CHINA_TELECOM = "pt_china_teltcom";
    public const string PAY_TYPE_ALIPAY = "pt_alipay";
    public const string PAY_TYPE_UNKNOW = "pt_unknow";
}
