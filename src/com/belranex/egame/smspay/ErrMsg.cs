/*
 * Static lookup from the integer codes passed to failure callbacks to message text. PayPlugin uses
 * it to build the third argument of its failure handler.
 */
using System.Collections.Generic;

namespace com.belranex.egame.smspay
{
	public static class ErrMsg
	{
		private static Dictionary<int, string> dict = new Dictionary<int, string>() {
			{-2, "未获得到实例，init重复调用，或与pay方法调用间隔过短"},
			{-10, "外部SDK无法读取，检查工程及打好的apk的assets/egame文件夹内是否缺少egame_10x.jar/egame_10x.dat"},
			{-11, "打开输出文件错误,外部SDK无法解包"},
			{-12, "MD5校验错误"},
			{-13, "文件拷贝错误"},
			{-14, "无法初始化实例"},
			{-100, "Activity对象为空"},
			{-101, "feeInfo.dat计费文件未找到或者数据读取异常"},
			{-102, "无法读取当前应用信息"},
			{-103, "应用校验失败，申报信息和当前产品不一致"},
			{-104, "非电信用户"},
			{-106, "计费金额错误"},
			{-200, "初始化失败，无法进行计费"},
			{-201, "计费回调对象为空"},
			{-202, "计费道具别名错误"},
			{-203, "渠道ID数据异常"},
			{-204, "SERVICE_CODE数据异常"},
			{-205, "自定义参数格式异常"},
			{-206, "计费方法调用过快"},
			{-207, "计费短信发送失败"},
			{-300, "获取计费流水号网络异常"},
			{-301, "获取计费流水号数据异常，检查open平台游戏状态是否正常"},
		};

		public static string Get (int errorCode)
		{
			string msg = "未知错误";
			// Codes not in the table, such as 0 or any positive value, get the default text
			// instead of throwing.
			if (dict.ContainsKey (errorCode)) {
				msg = dict [errorCode];
			}
			return msg;
		}
	}
}
