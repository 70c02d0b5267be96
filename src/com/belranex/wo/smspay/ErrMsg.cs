/*
 * Static table mapping integer codes passed to the failure callback to label text, which PayPlugin
 * passes on to its failure handler.
 */
using System.Collections.Generic;

namespace com.belranex.wo.smspay
{
	public static class ErrMsg
	{
		private static Dictionary<int, string> dict = new Dictionary<int, string>() {
			{5, "SMS_SEND" },
			{8, "VAC_SEND" },
			{11, "MONTH_SEND" },
			{12, "UNMONTH_SEND" },
			{13, "DX_SMS_SEND"},
			{20, "SUBCOMMIT_VAC: VAC支付提交"},
			{21, "SUCCESS_SMS: 短代支付成功"},
			{22, "SUBCOMMIT_WEBALIPAY: WEB支付宝提交"},
			{23, "SUCCESS_KALIPAY: 支付宝快捷支付成功"},
			{24, "SUBCOMMIT_SZF: 神州付提交"},
			{25, "SUCCESS_EXCHANGECODE: 兑换成功"},
			{26, "CANCEL_FIRSTPAGE: 第一次确认支付取消"},
			{27, "CANCEL_VACPAYPAGE: VAC支付页面取消"},
			{28, "CANCEL_OTHERPAYPAGE: 其他支付页面取消"},
			{29, "CANCEL_CHANGECODE: 兑换码页面取消"},
			{30, "CANCEL_VACYZM: 话费验证码页面取消"},
			{31, "CANCEL_CHINAMOBILE"},
			{101010, "INIT_FIALD"},
			{101011, "INIT_ING"},
		};

		public static string Get (int errorCode)
		{
			string msg = "未知错误";
			// Codes not in the table, such as 0 or -1, fall back to the default text instead of
			// throwing.
			if (dict.ContainsKey (errorCode)) {
				msg = dict [errorCode];
			}
			return msg;
		}
	}
}
