using System.Collections.Generic;
using AOT;

namespace ixdador {
	/// <summary>
	/// Static pass-throughs to the native analytics toolkit. Nothing is checked here, so the ranges
	/// and length limits noted below are not enforced on this side.
	/// </summary>
	public class JalteTia {
		/*用户账号系统，如果你的App拥有帐号系统，建议接入此系列接口便于统计。*/
		// 注册/登录业务，profile_signin模式统计
		public static void profileSignIn (string uid){
			AnalyticsApi_native.ixdador_AnalyticsApi_profileSignIn (uid);
		}
		
		// 注册/登录业务，ID映射模式统计
		public static void profileSignIn (string provider, string uid){
			AnalyticsApi_native.ixdador_AnalyticsApi_profileSignIn2 (provider, uid);
		}
		
		// 退出登录
		public static void profileSignOff (){
			AnalyticsApi_native.ixdador_AnalyticsApi_profileSignOff ();
		}
		
		
		// 游戏角色等级，
		// @param level: 等级，代表角色等级，为长整形数值 (5<32767)
		// 从您的App中获知，并设置用户等级。
		// 该值与App内部的数据系统相关联，将会影响相关游戏统计值的展示。
		// 如果App没有等级系统，该接口不要使用。
		public static void setPlayerLevel (int level){
			AnalyticsApi_native.ixdador_AnalyticsApi_setPlayerLevel (level);
		}
		
		// 游戏充值，用户使用的道具除做相关统计。
		// @param money: 支付现金额度 (10<double<16384)
		// @param coin: 支付时对方奖励的虚拟币额度
		// @param payType: 充值支付类型，最大16个字符 (App内要保持统一)
		//   比如playerID:5201314兑换100元宝，这100元宝就是虚拟币额度，充值10元则payType填10，
		//   则多出来的90元宝是赠送获得，要用bonus()进行统计。
		public static void pay (int money, double coin, string payType){
			// money is an int and coin a double; they go to native unchanged in the order money,
			// coin, payType.
			AnalyticsApi_native.ixdador_AnalyticsApi_pay (money, coin, payType);
		}
		
		// 游戏充值，用户使用的道具除做相关统计。
		// @param money: 支付现金额度 (money>0)
		// @param item: 支付对应获取的虚拟币类型(App内要保持统一)
		//    如果仅作为充值，payType可以直接填“充值”两个字。充值50得100元宝，此处item=“元宝”，则price=0.5人民币，number=100。
		// @param number: 支付时 对方奖励的虚拟币数额
		// @param price: 虚拟币兑换时使用的平均价格
		// @param payType: 充值支付类型，最大16个字符 (App内要保持统一)
		//    类似上面的参数，但明确了payType是道具的情况下。
		public static void pay (int money, string item, int number, double price, string payType){
			AnalyticsApi_native.ixdador_AnalyticsApi_pay2 (money, item, number, price, payType);
		}
		
		// 用游戏虚拟币购买道具
		// @param item: 购买的道具ID
		// @param number: 购买道具的数量
		// @param price: 道具的单价
		public static void buy (string item, int number, double price){
			AnalyticsApi_native.ixdador_AnalyticsApi_buy (item, number, price);
		}
		
		// 玩家背包内道具使用情况
		// @param item: 使用的道具ID
		// @param number: 使用的道具数量
		// @param price: 普及价格
		public static void use (string item, int number, double price){
			AnalyticsApi_native.ixdador_AnalyticsApi_use (item, number, price);
		}
		
		// * 虚拟币赠与：异常掉单补偿或者渠道赠与，都用此接口。
		// @param coin: 赠与的虚拟币数量
		// @param trigger: 赠与类型，使用自定义数字标示，正常为1，补偿为2。
		public static void bonus (double coin, int trigger){
			AnalyticsApi_native.ixdador_AnalyticsApi_bonus (coin, trigger);
		}
		
		// * 用道具赠与玩家：赠与玩家道具（活动产品）。使用此接口
		// @param item: 赠与的道具ID
		// @param number: 赠与的道具数量
		// @param price: 道具折合单价
		// @param trigger: 赠与类型使用自定义数字标示，正常为1，补偿为2。
		public static void bonus (string item, int number, double price, int trigger){
			AnalyticsApi_native.ixdador_AnalyticsApi_bonus2 (item, number, price, trigger);
		}
		
		
		// * 标准关卡
		// 开始关卡
		public static void startLevel (string level){
			// level is forwarded as given. Use the same string in startLevel, finishLevel and
			// failLevel to refer to one level.
			AnalyticsApi_native.ixdador_AnalyticsApi_startLevel (level);
		}
		// 完成关卡
		// @param score: 得分数值，超出翻译个数，截取右边的字符处理。不传或传空默认无得分，对应通关无得分统一展示。
		public static void finishLevel (string level, string score=""){
			AnalyticsApi_native.ixdador_AnalyticsApi_finishLevel (level, score);
		}
		// 失败关卡
		public static void failLevel (string level, string score=""){
			AnalyticsApi_native.ixdador_AnalyticsApi_failLevel (level, score);
		}
		
		
		
		/*========================自定义事件========================*/
		// 条目事件定制计数
		public static void eventNum (string eventId){
			// The eventNum overloads map to native event, event2 and event3, depending on whether
			// nothing, a label or an attribute set is attached.
			AnalyticsApi_native.ixdador_AnalyticsApi_event (eventId);
		}
		
		// 分群事件定制计数
		public static void eventNum (string eventId, string label){
			AnalyticsApi_native.ixdador_AnalyticsApi_event2 (eventId, label);
		}
		
		// 属性事件定制计数，多参数或者参数不固定建议使用该方法
		public static void eventNum (string eventId, Dictionary <string,string> attributes){
			// The attribute dictionary is turned into one string by QParam before crossing to
			// native.
			string str = new QParam (attributes).toString ();
			AnalyticsApi_native.ixdador_AnalyticsApi_event3 (eventId, str);
		}

		// 属性事件定制计算时长等经过时间统计
		// @param duration: 经过的时长，单位(秒)。
		public static void eventValue (string eventId, Dictionary <string,string> attributes, int duration){
			string str = new QParam (attributes).toString ();
			// duration is passed through as whole seconds, with no check for zero or negative
			// values.
			AnalyticsApi_native.ixdador_AnalyticsApi_event4 (eventId, str, duration);
		}
	}
}
