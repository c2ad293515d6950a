/*
 * Turns each received NetPackage into the handler object that will process it, choosing the
 * handler by the package's first-level command. GetProcObjectByCmd reads that command, casts it to
 * Message_First_CMD and switches over the known values, and builds a new handler for each package.
 * The factory itself holds no state between calls. It gives back null in three cases: for a few
 * commands that need no handler, for commands it does not know, and after logging them. One extra
 * route sends the current game's own id to ProcAbs.GetGameProcObj, so game traffic reaches a
 * separate game-level processor.
 */
using Demo.Lib;
using Demo.Common.Controller;
using Demo.Common.Network;
using UnityEngine;

namespace Demo.Common.Network
{
	/// <summary>
	/// Has no fields and no instance state; its only work is the static GetProcObjectByCmd, so
	/// callers never need an instance.
	/// </summary>
	public class Factory
	{
		/// <summary>
		/// Empty constructor; nothing in the class depends on an instance being created first.
		/// </summary>
		public Factory ()
		{
		}

		/// <summary>
		/// Returns a ProcAbs to run for the package, or null when nothing should run. Callers must
		/// test for null before use, because null comes back both for the deliberately ignored
		/// commands and for unrecognised ones. The method reads np right away, so np must not be
		/// null. No handler is cached or reused, so state in one handler object never carries over
		/// to the next package.
		/// </summary>
		public static ProcAbs GetProcObjectByCmd(NetPackage np)
		{
			// Whatever GetCmd returns is cast to the enum. A C# enum cast accepts any numeric
			// value, even one with no named member, so an unknown command does not throw here; it
			// simply falls through to the default branch below.
			Message_First_CMD cmd = (Message_First_CMD)np.GetCmd();
			// Each case below must use a distinct constant. Adding a case whose enum value equals
			// one already listed fails to compile. The order of cases has no effect on which one
			// matches, so entries can be regrouped freely.
			switch(cmd)
			{
			// Maps this reply to its own handler type even though it sits apart from the
			// payment-related entries further down; placement in the switch carries no meaning.
			case Message_First_CMD.CMD_DEP_GOLD_BY_RMB_REP:		return new Handle_CMD_DEP_GOLD_BY_RMB_REP();
			// Disconnect, string and keep-online packets get no handler object: the method returns
			// null and the caller runs nothing for them.
			case Message_First_CMD.CMD_DISCONNECT:				return null;
			// Returns null just like the unknown-command path, so a caller cannot tell from the
			// result alone whether a command was skipped on purpose.
			case Message_First_CMD.CMD_STR:						return null;
			// A keep-online packet also gives null, so it is consumed without any processing
			// object being created.
			case Message_First_CMD.CMD_KEEP_ONLINE:				return null;
				
				// 注册用户
			case Message_First_CMD.CMD_REG_USER_Rep:			return new RegisterResponse();
				
				// 登陆游戏
			case Message_First_CMD.CMD_LOGIN_SUCCESSFUL:		return new LoginSuccess();
			// Only this command creates KickUser; nothing else in the switch shares that handler.
			case Message_First_CMD.CMD_USER_KICKUSER_OFFLINEREP:return new KickUser();
			// Has no body of its own and falls through to the next label, so both login-error
			// commands produce the same handler type.
			case Message_First_CMD.CMD_LOGIN_ERROR:
			// LoginFailue is built with no arguments, so the factory passes nothing to tell the
			// two commands apart; any such distinction has to come from the package the handler
			// later processes.
			case Message_First_CMD.CMD_USE_ALREADY_LOGIN:		return new LoginFailue();
				
				// 用户信息
			case Message_First_CMD.CMD_GET_SELF_INFO_REP:		return new ProcUserInfoResponse();
			// The handler type for this command is LoginTask, not a name built from the command.
			// Renaming either side means editing this exact line, since no other place ties them
			// together.
			case Message_First_CMD.CMD_USER_FINISH_TASK:		return new LoginTask();
				
				// 签到
			case Message_First_CMD.CMD_TASK_7DAY_QIANDAO_GETINFO_REP: 				return new Proc_CMD_TASK_7DAY_QIANDAO_GETINFO_REP();
			// The check-in replies each have a dedicated Proc_ type named after the command; the
			// two GETINFO replies and the action replies are all separate classes.
			case Message_First_CMD.CMD_TASK_7DAY_QIANDAO_REP:		 				return new Proc_CMD_TASK_7DAY_QIANDAO_REP();
			case Message_First_CMD.CMD_TASK_31DAY_QIANDAO_GETINFO_REP:				return new Proc_CMD_TASK_31DAY_QIANDAO_GETINFO_REP();
			case Message_First_CMD.CMD_TASK_31DAY_BUQIANDAO_REP:					return new Proc_CMD_TASK_31DAY_BUQIANDAO_REP();
			case Message_First_CMD.CMD_TASK_31DAY_QIANDAO_REP:						return new Proc_CMD_TASK_31DAY_QIANDAO_REP();
			// A score reply is grouped with the check-in entries here, but each line stands alone
			// and the grouping changes nothing.
			case Message_First_CMD.CMD_SCORE_GOTINFO_REP:							return new Proc_CMD_SCORE_GOTINFO_REP();
				
				// 二级密码
			case Message_First_CMD.CMD_LOGIN_NEEDVERIFY_REP:						return new Proc_CMD_LOGIN_NEEDVERIFY_REP();
			// The verify-related replies follow the same one-command-one-class pattern; no handler
			// here is shared between two commands.
			case Message_First_CMD.CMD_LOGIN_WITH_VERIFY_REP:						return new Proc_CMD_LOGIN_WITH_VERIFY_REP();
			case Message_First_CMD.CMD_LOGIN_OPEN_REP:								return new Proc_CMD_LOGIN_OPEN_REP();
			case Message_First_CMD.CMD_LOGIN_CLOSE_REP:								return new Proc_CMD_LOGIN_CLOSE_REP();
				
				// 下载游戏
			case Message_First_CMD.CMD_USER_GOT_ALLGAMELIST:					return new GameList();
			// The "continue the previous game" prompt goes to ContinueBefore; the reconnect reply
			// goes to ReconnectRes, which shows the reason of a refused reconnect.
			case Message_First_CMD.CMD_USER_IS_GOON_BEFORE_GAME:				return new ContinueBefore();
			// Each of these game-server replies creates its own handler; the true and false
			// selection results map to two different classes.
			case Message_First_CMD.CMD_USER_RECONNET_RES:						return new ReconnectRes();
			case Message_First_CMD.CMD_GAMESERVER_CLOSE:						return new GameServerClose();
			case Message_First_CMD.CMD_GET_GAME_TYPE_SERVER_LIST_REP:			return new GetGameServerTypeList();
			case Message_First_CMD.CMD_USER_SELECTGAMETYPE_REP_TRUE:			return new SelectGameServerSuccess();
			// A false selection reply creates GameServerNotExsit, a handler distinct from the
			// success path, so success and failure go to separate code.
			case Message_First_CMD.CMD_USER_SELECTGAMETYPE_REP_FALSE:			return new GameServerNotExsit();

				// 商城
			case Message_First_CMD.CMD_SHOP_SINGLE_THINGS_REP:					return new Handle_ShopSingleThings();
			// The gold shop and the yuanbao shop each have their own single-item and buy handlers,
			// so adding a shop variant needs its own pair of entries.
			case Message_First_CMD.CMD_YUANBAO_SHOP_SINGLE_THINGS_REP:			return new Handle_YuanbaoShopSingleThings();
				// 背包
			case Message_First_CMD.CMD_BAG_THINGINFO_REP:						return new Handle_SingleBagInfo();
				// 公告、喇叭
			case Message_First_CMD.CMD_NEWS_SYSTEM:								return new Handle_GotSystemNews();
			case Message_First_CMD.CMD_MSG_LABA:								return new Handle_LaBaMsg();
				// 赠送
			case Message_First_CMD.CMD_GIVE_MONEY_REP:							return new Handle_GiveMoney();
			// The error message box command is handled by Handle_ErrorMessage and sits among the
			// gift and shop replies without any link to them.
			case Message_First_CMD.CMD_ERR_MSGBOX:								return new Handle_ErrorMessage();
			case Message_First_CMD.CMD_SHOP_BUY_REP:							return new Handle_ShopBuy();
			case Message_First_CMD.CMD_YUANBAO_SHOP_BUY_REP:					return new Handle_YuanbaoShopBuy();
			case Message_First_CMD.CMD_SERVER_CONFIG:							return new Handle_ServerConfig();
			// The pairing is as written: the plain nick reply creates Handle_UpdateNick2 and the
			// nick-and-password reply creates Handle_UpdateNick. Swapping them would route each
			// reply to the other class.
			case Message_First_CMD.CMD_UPDATE_NICK_REP:							return new Handle_UpdateNick2();
			case Message_First_CMD.CMD_UPDATE_NICK_PSW_REP:						return new Handle_UpdateNick();
			// The VIP and child-reward replies each map one to one onto Handle_ types carrying the
			// full command name.
			case Message_First_CMD.CMD_VIP_GET_REWARD_ONLINE_REP:				return new Handle_CMD_VIP_GET_REWARD_ONLINE_REP();
			case Message_First_CMD.CMD_VIP_WITHDRAW_REWARD_REP:					return new Handle_CMD_VIP_WITHDRAW_REWARD_REP();
			case Message_First_CMD.CMD_REWARD_CHILD_GET_REP:					return new Handle_CMD_REWARD_CHILD_GET_REP();
			case Message_First_CMD.CMD_REWARD_CHILD_WITHDRAW_REP:				return new Handle_CMD_REWARD_CHILD_WITHDRAW_REP();
			case Message_First_CMD.CMD_ACTIVITY_ZHUANPAN_START_REP:				return new Handle_CMD_ACTIVITY_ZHUANPAN_START_REP();
			case Message_First_CMD.CMD_ACTIVITY_ZHUANPAN_RESULT_REP:			return new Handle_CMD_ACTIVITY_ZHUANPAN_RESULT_REP();
			case Message_First_CMD.CMD_ACTIVITY_REWARD_TICKET_REP:				return new Handle_CMD_ACTIVITY_REWARD_TICKET_REP();

			// This command creates Handle_CMD_GET_ITEMINFO_REP, whose name lacks the NEWEST part;
			// the link exists only through this case.
			case Message_First_CMD.CMD_GET_ITEMINFO_NEWEST_REP:					return new Handle_CMD_GET_ITEMINFO_REP();
			case Message_First_CMD.CMD_GET_BAGITEM_REP:							return new Handle_CMD_GET_BAGITEM_REP();

			// The bank save-in and take-out replies create Proc_CMD_BANK_DEP_REP and
			// Proc_CMD_BANK_POPOUT_REP, whose names differ from the command names, while the
			// getinfo and getlog replies use matching names.
			case Message_First_CMD.CMD_BANK_SAVEIN_REP:							return new Proc_CMD_BANK_DEP_REP();
			case Message_First_CMD.CMD_BANK_TAKEOUT_REP:						return new Proc_CMD_BANK_POPOUT_REP();
			case Message_First_CMD.CMD_BANK_GETINFO_REP:						return new Proc_CMD_BANK_GETINFO_REP();
			case Message_First_CMD.CMD_BANK_GETLOG_REP:							return new Handle_CMD_BANK_GETLOG_REP();

			// The cannon, multiple and cannon-skin commands each get a separate handler. The skin
			// report command has no REP suffix but is still handled here.
			case Message_First_CMD.CMD_GET_CANNONCONFIG_REP:					return new Handle_CMD_GET_CANNONCONFIG_REP();
			case Message_First_CMD.CMD_GET_USERCANNON_REP:						return new Handle_CMD_GET_USERCANNON_REP();
			case Message_First_CMD.CMD_SYNCANNON_REP:							return new Handle_CMD_SYNCANNON_REP();
			case Message_First_CMD.CMD_UPGRADECANNON_REP:						return new Handle_CMD_UPGRADECANNON_REP();
			case Message_First_CMD.CMD_BUY_NOLIMITCANNON_REP:					return new Handle_CMD_BUY_NOLIMITCANNON_REP();
			case Message_First_CMD.CMD_GET_MULTIPLECONFIG_REP:					return new Handle_CMD_GET_MULTIPLECONFIG_REP();
			case Message_First_CMD.CMD_GET_USERMULTIPLE_REP:					return new Handle_CMD_GET_USERMULTIPLE_REP();
			case Message_First_CMD.CMD_BUY_CANNONMULTIPLE_REP:					return new Handle_CMD_BUY_CANNONMULTIPLE_REP();
			case Message_First_CMD.CMD_GET_CANNONSKIN_CONFIG_REP:				return new Handle_CMD_GET_CANNONSKIN_CONFIG_REP();
			case Message_First_CMD.CMD_CLIENT_REPORT_CANNONSKIN:				return new Handle_CMD_CLIENT_REPORT_CANNONSKIN();

			case Message_First_CMD.CMD_GET_USERACTION_REP:						return new Handle_CMD_GET_USERACTION_REP();

			// The command name is spelled CONGIF and the handler drops the _REP suffix; both are
			// used exactly as declared elsewhere.
			case Message_First_CMD.CMD_LONGGONG_CONGIF_REP:						return new Handle_CMD_LONGGONG_CONGIF();
			case Message_First_CMD.CMD_GAME_LIFEGOLD_REP:						return new Handle_CMD_GAME_LIFEGOLD_REP();

			case Message_First_CMD.CMD_FANGCHENMI_NOTE:							return new Handle_CMD_FANGCHENMI_NOTE();
			case Message_First_CMD.CMD_NOTICE:									return new Handle_CMD_NOTICE();

			// The VIP config reply creates a handler named for a description reply; only this case
			// connects the two names.
			case Message_First_CMD.CMD_VIP_CONFIG_REP:							return new Handle_CMD_VIP_DESCRIPTION_REP();
			
			// The three reward replies, for game time, timed reward and time config, are separate
			// classes even though they share a prefix.
			case Message_First_CMD.CMD_REWARD_GAMETIME_GET_REP:					return new Handle_CMD_REWARD_GAMETIME_GET_REP();
			case Message_First_CMD.CMD_REWARD_TIMEREWARD_GET_REP:				return new Handle_CMD_REWARD_TIMEREWARD_GET_REP();
			case Message_First_CMD.CMD_REWARD_TIMECONFIG_GET_REP:				return new Handle_CMD_REWARD_TIMECONFIG_GET_REP();

			case Message_First_CMD.CMD_EXP_GETCONFIG_REP:						return new Handle_CMD_EXP_GETCONFIG_REP();
			
			case Message_First_CMD.CMD_BIND_PHONE_REP:							return new Handle_CMD_BIND_PHONE_REP();
			case Message_First_CMD.CMD_UPDATE_HEAD_PIC_NICK_REP:				return new Handle_CMD_UPDATE_HEAD_PIC_NICK_REP();

			case Message_First_CMD.CMD_SIGNUP_MONTHCONFIG_REP:					return new Handle_CMD_SIGNUP_MONTHCONFIG_REP();
			case Message_First_CMD.CMD_SIGNUP_USERSIGNUP_REP:					return new Handle_CMD_SIGNUP_USERSIGNUP_REP();
			
			// The system-time reply uses an unqualified type name, resolved through the using
			// directives at the top of the file.
			case Message_First_CMD.CMD_SYSTIME_GET_REP:							return new Handle_CMD_SYSTIME_GET_REP();
			// The mail handlers live in Demo.Common.MailBox, which none of the using directives
			// import, so the full name is needed for the code to compile.
			case Message_First_CMD.CMD_MAIL_NEWMAIL_REP:						return new Demo.Common.MailBox.Handle_CMD_MAIL_NEWMAIL_REP();
			case Message_First_CMD.CMD_MAIL_GETITEM_REP:						return new Demo.Common.MailBox.Handle_CMD_MAIL_GETITEM_REP();
			case Message_First_CMD.CMD_RANK_TODAY_EXP_REP:						return new Handle_CMD_RANK_TODAY_EXP_REP();
			case Message_First_CMD.CMD_RANK_TODAY_FISH_REP:						return new Handle_CMD_RANK_TODAY_FISH_REP();

			// The mall and exchange-mall list and buy replies are each separate classes; the
			// exchange log also has its own handler.
			case Message_First_CMD.CMD_MALL_GETLIST_REP:						return new Handle_CMD_MALL_GETLIST_REP();
			case Message_First_CMD.CMD_MALL_BUY_REP:							return new Handle_CMD_MALL_BUY_REP();
						
			case Message_First_CMD.CMD_DUIHUANMALL_GETLIST_REP:					return new Handle_CMD_DUIHUANMALL_GETLIST_REP();
			case Message_First_CMD.CMD_DUIHUANLOG_REP:							return new Handle_CMD_DUIHUANLOG_REP();	
			
			case Message_First_CMD.CMD_CDKEY_REP:								return new Handle_CMD_CDKEY_REP();
				
			// The online-count, server-state and server-id replies create independent handlers
			// with no ordering between them implied by this switch.
			case Message_First_CMD.CMD_GOT_GAMES_ONLINENUM_REP:					return new Handle_CMD_GOT_GAMES_ONLINENUM_REP();
			case Message_First_CMD.CMD_GOT_NOW_GS_STATE_REP:					return new Handle_CMD_GOT_NOW_GS_STATE_REP();
			case Message_First_CMD.CMD_GM_GOT_SERVERID_REP:						return new Handle_CMD_GM_GOT_SERVERID_REP();
			
			case Message_First_CMD.CMD_MONTHCARD_GETREWARD_REP:					return new Handle_CMD_MONTHCARD_GETREWARD_REP();
			case Message_First_CMD.CMD_MONTHCARD_STATUS_REP:					return new Handle_CMD_MONTHCARD_STATUS_REP();
			
			case Message_First_CMD.CMD_USEROTHERINFO_GET_REP:					return new Handle_CMD_USEROTHERINFO_GET_REP();
			
			// The three lottery-draw replies, config, single draw and broadcast, each get a fresh
			// handler per packet.
			case Message_First_CMD.CMD_CHOUJIANG_GETCONFIG_REP:					return new Handle_CMD_CHOUJIANG_GETCONFIG_REP();
			case Message_First_CMD.CMD_CHOUJIANG_GETONE_REP:					return new Handle_CMD_CHOUJIANG_GETONE_REP();
			case Message_First_CMD.CMD_CHOUJIANG_BROADCAST_REP:					return new Handle_CMD_CHOUJIANG_BROADCAST_REP();

			// The task commands map one to one. CMD_TASK_NEWCOMPLETE has no REP suffix but is
			// dispatched the same way as the replies.
			case Message_First_CMD.CMD_TASK_LIST_NEWPLAYER_REP:					return new Handle_CMD_TASK_LIST_NEWPLAYER_REP();
			case Message_First_CMD.CMD_TASK_LIST_DAILY_REP:						return new Handle_CMD_TASK_LIST_DAILY_REP();
			case Message_First_CMD.CMD_TASK_REWARD_NEWPLAYER_REP:				return new Handle_CMD_TASK_REWARD_NEWPLAYER_REP();
			case Message_First_CMD.CMD_NEWPLAYERTASK_GETNEXT_REP:				return new Handle_CMD_NEWPLAYERTASK_GETNEXT_REP();
			case Message_First_CMD.CMD_NEWPLAYERTASK_GETREWARD_REP:				return new Handle_CMD_NEWPLAYERTASK_GETREWARD_REP();
			case Message_First_CMD.CMD_TASK_REWARD_DAILY_REP:					return new Handle_CMD_TASK_REWARD_DAILY_REP();
			case Message_First_CMD.CMD_TASK_CONFIG_FINISHALL_REP:				return new Handle_CMD_TASK_CONFIG_FINISHALL_REP();
			case Message_First_CMD.CMD_TASK_REWARD_FINISHALL_REP:				return new Handle_CMD_TASK_REWARD_FINISHALL_REP();
			case Message_First_CMD.CMD_TASK_NEWCOMPLETE:						return new Handle_CMD_TASK_NEWCOMPLETE();
			
			// These sign-up entries are separate from the month-config and user-sign-up pair
			// listed earlier; the two groups use different command values and different classes.
			case Message_First_CMD.CMD_SIGNUP_CONFIG_REP:						return new Handle_CMD_SIGNUP_CONFIG_REP();
			case Message_First_CMD.CMD_SIGNUP_USERDETAIL_REP:					return new Handle_CMD_SIGNUP_USERDETAIL_REP();
			case Message_First_CMD.CMD_SIGNUP_USERSIGN_REP:						return new Handle_CMD_SIGNUP_USERSIGN_REP();
			
			case Message_First_CMD.CMD_GET_FIRSTCHARGE_LIST_REP:				return new Handle_CMD_GET_FIRSTCHARGE_LIST_REP();
			case Message_First_CMD.CMD_FIRSTCHARGE_BIGREWARD_OPENCLOSE:			return new Handle_CMD_FIRSTCHARGE_BIGREWARD_OPENCLOSE();
			
			// Each of the seven reward replies in this group maps to its own class named after the
			// command.
			case Message_First_CMD.CMD_YY_REWARD_CONFIG_REP:					return new Handle_CMD_YY_REWARD_CONFIG_REP();
			case Message_First_CMD.CMD_YY_USERINFO_REP:							return new Handle_CMD_YY_USERINFO_REP();
			case Message_First_CMD.CMD_YY_NEWPLAYER_REWARD_REP:					return new Handle_CMD_YY_NEWPLAYER_REWARD_REP();
			case Message_First_CMD.CMD_YY_LOGIN_REWARD_REP:						return new Handle_CMD_YY_LOGIN_REWARD_REP();
			case Message_First_CMD.CMD_YY_MULTIPLE_REWARD_REP:					return new Handle_CMD_YY_MULTIPLE_REWARD_REP();
			case Message_First_CMD.CMD_YY_YYLEVEL_REWARD_REP:					return new Handle_CMD_YY_YYLEVEL_REWARD_REP();
			case Message_First_CMD.CMD_YY_SPECIALICON_STATUS_REP:				return new Handle_CMD_YY_SPECIALICON_STATUS_REP();
			
			// The four prize-related replies each create a separate handler, so none of them
			// shares state through the factory.
			case Message_First_CMD.CMD_XIUXIU_PRIZECONFIG_REP:					return new Handle_CMD_XIUXIU_PRIZECONFIG_REP();
			case Message_First_CMD.CMD_XIUXIU_NEXTTIME_REP:						return new Handle_CMD_XIUXIU_NEXTTIME_REP();
			case Message_First_CMD.CMD_XIUXIU_GETREWARD_REP:					return new Handle_CMD_XIUXIU_GETREWARD_REP();
			case Message_First_CMD.CMD_XIUXIU_USERSTART_REP:					return new Handle_CMD_XIUXIU_USERSTART_REP();
			
			case Message_First_CMD.CMD_XINGYUNFUDAI_REMAINTIME_REP:				return new Handle_CMD_XINGYUNFUDAI_REMAINTIME_REP();
			
			// The receipt reply and the two sign replies (success and failure) go to separate
			// handlers, so the failure case never reaches the success class.
			case Message_First_CMD.CMD_apple_receipt2_REP:						return new Handle_CMD_apple_receipt2_REP();
			case Message_First_CMD.CMD_DEP_GOT_SIGN_REP:						return new Handle_CMD_DEP_GOT_SIGN_REP();
			case Message_First_CMD.CMD_DEP_GOT_SIGN_FAILED_REP:					return new Handle_CMD_DEP_GOT_SIGN_FAILED_REP();
			case Message_First_CMD.CMD_ITEM_USE_REP:							return new Handle_CMD_ITEM_USE_REP();
			case Message_First_CMD.CMD_BUTTONS_OFF_REP:							return new Handle_CMD_BUTTONS_OFF_REP();
			case Message_First_CMD.CMD_GET_CLIENT_MSG_REP:						return new Handle_CMD_GET_CLIENT_MSG_REP();
			case Message_First_CMD.CMD_FIRSTCHARGE_GETREWARD_REP:				return new Handle_CMD_FIRSTCHARGE_GETREWARD_REP();
			// The level-up command has no REP suffix and is dispatched like any reply.
			case Message_First_CMD.CMD_EXP_LEVELUP:								return new Handle_CMD_EXP_LEVELUP();
			
			case Message_First_CMD.CMD_SHARE_STATUS_REP:						return new Handle_CMD_SHARE_STATUS_REP();
			case Message_First_CMD.CMD_SHARE_CONFIG_REP:						return new Handle_CMD_SHARE_CONFIG_REP();
			
			case Message_First_CMD.CMD_INVITE_USERDETAIL_REP:					return new Handle_CMD_INVITE_USERDETAIL_REP();
			case Message_First_CMD.CMD_INVITE_ACTIVE_REP:						return new Handle_CMD_INVITE_ACTIVE_REP();
			
			case Message_First_CMD.CMD_SHARE_REP:								return new Handle_CMD_SHARE_REP();
			// The seven-day activity config and action replies have distinct handlers; the config
			// one does not run for action replies.
			case Message_First_CMD.CMD_ACTIVITY_HAPPYSEVENDAYS_CONFIG_REP:		return new Handle_CMD_ACTIVITY_HAPPYSEVENDAYS_CONFIG_REP();
			case Message_First_CMD.CMD_ACTIVITY_HAPPYSEVENDAYS_REP:				return new Handle_CMD_ACTIVITY_HAPPYSEVENDAYS_REP();
			case Message_First_CMD.CMD_LIMITMALL_GETLIST_REP:					return new Handle_CMD_LIMITMALL_GETLIST_REP();
			case Message_First_CMD.CMD_LIMITMALL_BUY_REP:						return new Handle_CMD_LIMITMALL_BUY_REP();
			// The three commission replies, remaining money, cash out and log, are independent
			// entries.
			case Message_First_CMD.CMD_COMMISION_REMAINMONEY_REP:				return new Handle_CMD_COMMISION_REMAINMONEY_REP();
			case Message_First_CMD.CMD_COMMISION_GETCASH_REP:				    return new Handle_CMD_COMMISION_GETCASH_REP();
			case Message_First_CMD.CMD_COMMISION_GETLOG_REP:					return new Handle_CMD_COMMISION_GETLOG_REP();
			// The lottery entries include non-REP commands (new and result) next to REP replies;
			// all are treated the same way by the factory.
			case Message_First_CMD.CMD_LOTTERY_NEW:								return new Handle_CMD_LOTTERY_NEW();
			case Message_First_CMD.CMD_LOTTERY_SELCETNO_REP:					return new Handle_CMD_LOTTERY_SELCETNO_REP();
			case Message_First_CMD.CMD_LOTTERY_TIME_REP:						return new Handle_CMD_LOTTERY_TIME_REP();
			case Message_First_CMD.CMD_LOTTERY_DETAIL_REP:						return new Handle_CMD_LOTTERY_DETAIL_REP();
			case Message_First_CMD.CMD_LOTTERY_RESULT:							return new Handle_CMD_LOTTERY_RESULT();
			// The session reply and the nick-cache command are mapped independently of the earlier
			// nick update replies.
			case Message_First_CMD.CMD_USER_SESSION_REP:						return new Handle_CMD_USER_SESSION_REP();
			case Message_First_CMD.CMD_MODIFY_NICK_CACHE:						return new Handle_CMD_MODIFY_NICK_CACHE();
			
			// The four jackpot replies map to four classes; no entry shares a class with another.
			case Message_First_CMD.CMD_CAIJIN_CONFIG_REP:						return new Handle_CMD_CAIJIN_CONFIG_REP();
			case Message_First_CMD.CMD_CAIJIN_DETAIL_REP:						return new Handle_CMD_CAIJIN_DETAIL_REP();
			case Message_First_CMD.CMD_CAIJIN_USERINFO_REP:						return new Handle_CMD_CAIJIN_USERINFO_REP();
			case Message_First_CMD.CMD_CAIJIN_CHOUJIANG_REP:					return new Handle_CMD_CAIJIN_CHOUJIANG_REP();
			
			case Message_First_CMD.CMD_TIPS_SHOW:								return new Handle_CMD_TIPS_SHOW();
			
			case Message_First_CMD.CMD_ACTIVITY_URL:							return new Handle_CMD_ACTIVITY_URL();
			
			// The config, material-buy and gold-buy replies each have a dedicated handler.
			case Message_First_CMD.CMD_MULTIPLE1000_CONFIG_REP:					return new Handle_CMD_MULTIPLE1000_CONFIG_REP();
			case Message_First_CMD.CMD_MULTIPLE1000_CAILIAOBUY_REP:				return new Handle_CMD_MULTIPLE1000_CAILIAOBUY_REP();
			case Message_First_CMD.CMD_MULTIPLE1000_GOLDBUY_REP:				return new Handle_CMD_MULTIPLE1000_GOLDBUY_REP();
			
			// Start, update and end for the multi and single variants are six separate classes,
			// one per command, so each stage is handled by its own type.
			case Message_First_CMD.CMD_XUANSHANG_MULTI_START:					return new Handle_CMD_XUANSHANG_MULTI_START();
			case Message_First_CMD.CMD_XUANSHANG_MULTI_UPDATE:					return new Handle_CMD_XUANSHANG_MULTI_UPDATE();
			case Message_First_CMD.CMD_XUANSHANG_MULTI_END:						return new Handle_CMD_XUANSHANG_MULTI_END();
			case Message_First_CMD.CMD_XUANSHANG_SINGLE_START:					return new Handle_CMD_XUANSHANG_SINGLE_START();
			case Message_First_CMD.CMD_XUANSHANG_SINGLE_UPDATE:					return new Handle_CMD_XUANSHANG_SINGLE_UPDATE();
			case Message_First_CMD.CMD_XUANSHANG_SINGLE_END:					return new Handle_CMD_XUANSHANG_SINGLE_END();
			case Message_First_CMD.CMD_ITEM_USERSEND_REP:						return new Handle_CMD_ITEM_USERSEND_REP();
			// BASEINFO_REP1 and BASEINFO_REP2 are distinct commands with distinct handlers; the
			// numeric suffix is part of both names.
			case Message_First_CMD.CMD_BIGRACE_FIRSTDAYREWARD_REP:				return new Handle_CMD_BIGRACE_FIRSTDAYREWARD_REP();
			case Message_First_CMD.CMD_BIGRACE_BASEINFO_REP1:					return new Handle_CMD_BIGRACE_BASEINFO_REP1();
			case Message_First_CMD.CMD_BIGRACE_BASEINFO_REP2:					return new Handle_CMD_BIGRACE_BASEINFO_REP2();
			case Message_First_CMD.CMD_BIGRACE_FINISHINFO_REP:					return new Handle_CMD_BIGRACE_FINISHINFO_REP();
			
			case Message_First_CMD.CMD_YUANBAO_PC_GETNUM_REP:					return new Handle_CMD_YUANBAO_PC_GETNUM_REP();
			
			case Message_First_CMD.CMD_PCYUANBAO_LIST_REP:						return new Handle_CMD_PCYUANBAO_LIST_REP();
			
			case Message_First_CMD.CMD_MULTIPLE_7DAYS_CONFIG_REP:				return new Handle_CMD_MULTIPLE_7DAYS_CONFIG_REP();
			case Message_First_CMD.CMD_MULTIPLE_7DAYS_REWARD_REP:				return new Handle_CMD_MULTIPLE_7DAYS_REWARD_REP();
			// The handler names here drop the _REP suffix that the command names carry; the
			// mapping exists only through these lines.
			case Message_First_CMD.CMD_VIP_DAYFREEGOLD_REP:						return new Handle_CMD_VIP_DAYFREEGOLD();
			case Message_First_CMD.CMD_VIP_DAILYPRESENTS_REP:					return new Handle_CMD_VIP_DAILYPRESENTS();
			case Message_First_CMD.CMD_FESTIVAL_STATUS_REP:						return new Handle_CMD_FESTIVAL_STATUS_REP();
			case Message_First_CMD.CMD_CLIENT_OPENWINDOW:						return new Handle_CMD_CLIENT_OPENWINDOW();

			// Each blue and yellow variant has a separate handler for user info, gift, other-user
			// info and level gift, so eight entries cover the two variants.
			case Message_First_CMD.CMD_QQ_LANZUAN_USERINFO_REP:					return new Handle_CMD_QQ_LANZUAN_USERINFO_REP();
			case Message_First_CMD.CMD_QQ_LANZUAN_GETLIBAO_REP:					return new Handle_CMD_QQ_LANZUAN_GETLIBAO_REP();
			case Message_First_CMD.CMD_QQ_HUANGZUAN_USERINFO_REP:				return new Handle_CMD_QQ_HUANGZUAN_USERINFO_REP();
			case Message_First_CMD.CMD_QQ_HUANGZUAN_GETLIBAO_REP:				return new Handle_CMD_QQ_HUANGZUAN_GETLIBAO_REP();
			case Message_First_CMD.CMD_QQ_LANZUAN_OTHER_USERINFO_REP:			return new Handle_CMD_QQ_LANZUAN_OTHER_USERINFO_REP();
			case Message_First_CMD.CMD_QQ_HUANGZUAN_OTHER_USERINFO_REP:			return new Handle_CMD_QQ_HUANGZUAN_OTHER_USERINFO_REP();
			case Message_First_CMD.CMD_QQ_LANZUAN_GETLIBAO_EXPLVL_REP:			return new Handle_CMD_QQ_LANZUAN_GETLIBAO_EXPLVL_REP();
			case Message_First_CMD.CMD_QQ_HUANGZUAN_GETLIBAO_EXPLVL_REP:		return new Handle_CMD_QQ_HUANGZUAN_GETLIBAO_EXPLVL_REP();

			// The six prize-pool entries map to six classes, with the BAIJIN variant kept apart
			// from the plain one.
			case Message_First_CMD.CMD_DUOBAO_PRIZECONFIG_REP:					return new Handle_CMD_DUOBAO_PRIZECONFIG_REP();
			case Message_First_CMD.CMD_DUOBAO_RESETPOOL_REP:					return new Handle_CMD_DUOBAO_RESETPOOL_REP();
			case Message_First_CMD.CMD_DUOBAO_START_REP:						return new Handle_CMD_DUOBAO_START_REP();
			case Message_First_CMD.CMD_DUOBAO_BAIJIN_PRIZECONFIG_REP:			return new Handle_CMD_DUOBAO_BAIJIN_PRIZECONFIG_REP();
			case Message_First_CMD.CMD_DUOBAO_BAIJIN_START_REP:					return new Handle_CMD_DUOBAO_BAIJIN_START_REP();
			case Message_First_CMD.CMD_DUOBAO_RANK_REP:							return new Handle_CMD_DUOBAO_RANK_REP();

			case Message_First_CMD.CMD_CHARGEPOPUP_STATUS_REP:					return new Handle_CMD_CHARGEPOPUP_STATUS_REP();
			case Message_First_CMD.CMD_GETPAYTYPE_REP:							return new Handle_CMD_GETPAYTYPE_REP();
			case Message_First_CMD.CMD_MULTIPLE_1000UP:							return new Handle_CMD_MULTIPLE_1000UP();
            // Like its neighbours, this line uses spaces for alignment instead of tabs; spacing
            // has no effect on dispatch.
            case Message_First_CMD.CMD_MULTIPLE_XXXXUP:                         return new Handle_CMD_MULTIPLE_XXXXUP();
            case Message_First_CMD.CMD_MULTIPLE_VIPUP:                          return new Handle_CMD_MULTIPLE_VIPUP();
			case Message_First_CMD.CMD_ITEM_HECHENG_REP:						return new Handle_CMD_ITEM_HECHENG_REP();
			case Message_First_CMD.CMD_DAILYBUY_STATUS_REP:						return new Handle_CMD_DAILYBUY_STATUS_REP();

			// These status replies each create their own handler and sit with the task config and
			// reward pair that follows.
			case Message_First_CMD.CMD_MALL_CPSFORBID_REP:						return new Handle_CMD_MALL_CPSFORBID_REP();
			case Message_First_CMD.CMD_XIAOYOUXI_STATUS_REP:					return new Handle_CMD_XIAOYOUXI_STATUS_REP();
			case Message_First_CMD.CMD_BINDPHONE_STATUS_REP:					return new Handle_CMD_BINDPHONE_STATUS_REP();
			case Message_First_CMD.CMD_DAILY_TEHUI_STATUS_REP:					return new Handle_CMD_DAILY_TEHUI_STATUS_REP();
			case Message_First_CMD.CMD_TASK_7DAYS_CONFIG_REP:					return new Handle_CMD_TASK_7DAYS_CONFIG_REP();
			case Message_First_CMD.CMD_TASK_7DAYS_REWARD_REP:					return new Handle_CMD_TASK_7DAYS_REWARD_REP();

			
			case Message_First_CMD.CMD_FIRSTCHARGE_NEXT_REP:					return new Handle_CMD_FIRSTCHARGE_NEXT_REP();
			// The asset bundle version reply is dispatched like any other reply; nothing in the
			// factory gives it priority.
			case Message_First_CMD.CMD_ASSETBUNDLEVERSIONINFO_REP:				return new Handle_CMD_ASSETBUNDLEVERSIONINFO_REP();
			case Message_First_CMD.CMD_LONGJING_TO_DAODAN_REP:					return new Handle_CMD_LONGJING_TO_DAODAN_REP();
			case Message_First_CMD.CMD_LONGJING_REMIAN_REP:						return new Handle_CMD_LONGJING_REMIAN_REP();

			case Message_First_CMD.CMD_GAME_COMMON_CONFIG_REP:					return new Handle_CMD_GAME_COMMON_CONFIG_REP();
			// This handler lives in Demo.RealNameVerify, which is not imported, so its name is
			// written out in full.
			case Message_First_CMD.CMD_REALNAME_VERIFY_REP:						return new Demo.RealNameVerify.Handle_CMD_REALNAME_VERIFY_REP();
			// The five title commands include CMD_TITLE_GET_NEW, which has no REP suffix, and all
			// of them map to classes named after the command.
			case Message_First_CMD.CMD_TITLE_CONFIG_REP:						return new Handle_CMD_TITLE_CONFIG_REP();
			case Message_First_CMD.CMD_TITLE_USERINFO_REP:						return new Handle_CMD_TITLE_USERINFO_REP();
			case Message_First_CMD.CMD_TITLE_USER_NOW_USE_REP:					return new Handle_CMD_TITLE_USER_NOW_USE_REP();
			case Message_First_CMD.CMD_TITLE_USER_CHANGE_REP:					return new Handle_CMD_TITLE_USER_CHANGE_REP();
			case Message_First_CMD.CMD_TITLE_GET_NEW:							return new Handle_CMD_TITLE_GET_NEW();

			// The daily task list, activity list, completion and two reward replies are five
			// separate handlers.
			case Message_First_CMD.CMD_DAILYTASK_LIST_REP:						return new Handle_CMD_DAILYTASK_LIST_REP();
			case Message_First_CMD.CMD_DAILYTASK_HUOYUE_LIST_REP:				return new Handle_CMD_DAILYTASK_HUOYUE_LIST_REP();
			case Message_First_CMD.CMD_DAILYTASK_COMPLETE:						return new Handle_CMD_DAILYTASK_COMPLETE();
			case Message_First_CMD.CMD_DAILYTASK_GETREWARD_REP:					return new Handle_CMD_DAILYTASK_GETREWARD_REP();
			case Message_First_CMD.CMD_DAILYTASK_HUOYUE_GETREWARD_REP:			return new Handle_CMD_DAILYTASK_HUOYUE_GETREWARD_REP();
            // Two group-buy replies create types ending in RESPONSE instead of REP, and a REPORT_
            // command with no CMD_ prefix is also dispatched here.
            case Message_First_CMD.CMD_GROUPBUY_CONFIG_LIST_REP:                return new Handle_CMD_GROUPBUY_CONFIG_LIST_RESPONSE();
			case Message_First_CMD.REPORT_GROUPBUY_GET_BUY_INFO:				return new Handle_REPORT_GROUPBUY_GET_BUY_INFO();
			case Message_First_CMD.CMD_GROUPBUY_GET_BUY_INFO_REP:				return new Handle_CMD_GROUPBUY_GET_BUY_INFO_RESPONSE();
			case Message_First_CMD.CMD_GROUPBUY_REWARD_REP:                     return new Handle_CMD_GROUPBUY_REWARD_RESPONSE();
			case Message_First_CMD.CMD_GROUPBUY_ACTIVITY_REP:                   return new Handle_CMD_GROUPBUY_ACTIVITY_REP();
			// The user-info and get-reward replies map to two different handler classes.
			case Message_First_CMD.CMD_FIRSTCHARGE_7DAYS_USERINFO_REP:			return new Handle_CMD_FIRSTCHARGE_7DAYS_USERINFO_REP();
			case Message_First_CMD.CMD_FIRSTCHARGE_7DAYS_GETREWARD_REP:			return new Handle_CMD_FIRSTCHARGE_7DAYS_GETREWARD_REP();


			// The friend and chat handlers come from Demo.Common.FriendAndChat, which is not
			// imported, so each is fully qualified.
			case Message_First_CMD.CMD_FRIENDS_LIST_REP:					    return new Demo.Common.FriendAndChat.Handle_CMD_FRIENDS_LIST_REP();
			case Message_First_CMD.CMD_FRIENDS_APPLY_LIST_REP:					return new Demo.Common.FriendAndChat.Handle_CMD_FRIENDS_APPLY_LIST_REP();
			case Message_First_CMD.CMD_FRIENDS_BLACK_LIST_REP:					return new Demo.Common.FriendAndChat.Handle_CMD_FRIENDS_BLACK_LIST_REP();
			case Message_First_CMD.CMD_FRIENDS_ACTION_REP:					    return new Demo.Common.FriendAndChat.Handle_CMD_FRIENDS_ACTION_REP();
			case Message_First_CMD.CMD_FRIENDS_ANSWER_REPOTR:					return new Demo.Common.FriendAndChat.Handle_CMD_FRIENDS_ANSWER_REPOTR();
			case Message_First_CMD.CMD_CHAT_PERSONAL_REP:					    return new Demo.Common.FriendAndChat.Handle_CMD_CHAT_PERSONAL_REP();
			case Message_First_CMD.CMD_CHAT_SCENE_REP:                          return new Demo.Common.FriendAndChat.Handle_CMD_CHAT_SCENE_REP();
			// This single chat reply uses a type from Demo.Common.Controller rather than
			// FriendAndChat like its neighbours, so the two namespaces must not be mixed up when
			// editing.
			case Message_First_CMD.CMD_CHAT_MSG_REP:                            return new Demo.Common.Controller.Handle_CMD_CHAT_MSG_REP();
			case Message_First_CMD.CMD_CHAT_MSG_BROAD:					        return new Demo.Common.FriendAndChat.Handle_CMD_CHAT_MSG_BROAD();
			case Message_First_CMD.CMD_BACKSTAGE_SERVICE_CHAT_REP:				return new Demo.Common.FriendAndChat.Handle_CMD_BACKSTAGE_SERVICE_CHAT_REP();
			case Message_First_CMD.CMD_CUSTOMER_SERVICE_CHATLIST_REP:           return new Demo.Common.FriendAndChat.Handle_CMD_CUSTOMER_SERVICE_CHATLIST_REP();

			// The activity handlers are in Demo.Common.Activity, which is not imported, and are
			// written with their full names.
			case Message_First_CMD.CMD_ACTIVITY_AVAILABLE_LIST_REP:             return new Demo.Common.Activity.Handle_CMD_ACTIVITY_AVAILABLE_LIST_REP();
			case Message_First_CMD.CMD_ACTIVITY_USERINFO_REP:                   return new Demo.Common.Activity.Handle_CMD_ACTIVITY_USERINFO_REP();
			case Message_First_CMD.CMD_ACTIVITY_USER_PROGRESS_UPD:              return new Demo.Common.Activity.Handle_CMD_ACTIVITY_USER_PROGRESS_UPD();
			case Message_First_CMD.CMD_ACTIVITY_USER_OPERATION_REP:             return new Demo.Common.Activity.Handle_CMD_ACTIVITY_USER_OPERATION_REP();
			case Message_First_CMD.CMD_ACTIVITY_CLOSE:                          return new Demo.Common.Activity.Handle_CMD_ACTIVITY_CLOSE();
			// Reached by every value without a case above, including numeric values with no named
			// enum member.
			default:
					// Checks whether the command equals the current game's id, read again from
					// Model.Game.GetOne().GetGameId() on every call. Because the listed cases are
					// tested first, an id equal to a listed command would be taken by that case
					// and never reach here. Example: with an id of 500 and no case valued 500,
					// command 500 gets ProcAbs.GetGameProcObj(), while command 501 is logged and
					// gives null.
					if(cmd == (Message_First_CMD)Model.Game.GetOne().GetGameId())
						return ProcAbs.GetGameProcObj();
					else
				{
					// Logs the unknown first-level command so the packet can be identified even
					// though no handler runs for it.
					UnityEngine.Debug.LogError("UNEXCEPTION FIRST CMD --- "+cmd);
					// The second-level command is read only on this path, as extra detail for the
					// log.
					UnityEngine.Debug.LogError("UNEXCEPTION FIRST CMD second--- "+np.GetSecCmd());
						// After logging, the package is dropped with null instead of an exception,
						// so the caller has to handle null here as it does for the ignored
						// commands.
						return null;
				}
			}
		}
	}
}
