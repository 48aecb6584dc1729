using UnityEngine;

public class Constants{

	/// <summary>
	/// Only the share code is built from this base, so changing it moves 1008 alone.
	/// </summary>
	private const int CMDID_BASE = 1000;
	public const int CMDID_UCA_LOGIN = 1000;
	public const int CMDID_UCA_PAY = 1001;
	public const int CMDID_UCA_HTTP_LOGIN_FINISHED = 1002;
									/**
									 * 内部  返回调用sdk登录结果
									 * @param 1003
									 * @param params
									 * @return
									 */
	public const int CMDID_ACU_SDK_LOGIN_FINISH = 1003;
									/**
									 * 内部  返回调用sdk支付结果
									 * @param 1004
									 * @param params
									 * @return
									 */
	public const int CMDID_ACU_SDK_PAY_FINISH = 1004;
									/**
									 * 内部  通知sdk需要对支付结果查询确认
									 * @param 1005
									 * @param
									 * @return
									 */
	public const int CMDID_ACU_NOTIFY_PAY_CHECKED_OVER = 1005;
	public const int CMDID_UCA_GET_PRODUCT = 1006;
	public const int CMDID_ACU_GET_PRODUCTS_FINISH = 1007;
	/// <summary>
	/// 1000 + 8 = 1008, right after 1007; every code here must stay unique.
	/// </summary>
	public const int CMDID_UCT_SHARE_APPLICATION = CMDID_BASE + 8;
}
