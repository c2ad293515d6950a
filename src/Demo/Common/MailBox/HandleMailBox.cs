/*
 * Handles mail-related server replies and sends mail requests. Handle_CMD_MAIL_NEWMAIL_REP turns
 * the reply bytes into MailList entries and replaces MailBoxModel's cache with them.
 * Handle_CMD_MAIL_GETITEM_REP reacts to a claim reply by updating the open mail panel and asking
 * the server for fresh user and bag data. RequestSender wraps the outgoing mail commands, and
 * MailBoxModel keeps mails keyed by ID and derives the static hasNewMail flag from their read
 * state, recomputing it after each list replace and each read.
 */
using System.Collections.Generic;
using Demo.Common.Controller;
using Demo.Common.Network;
using Demo.Common.View;
using Demo.Lib;
using LitJson;

namespace Demo.Common.MailBox
{
	/// <summary>
	///邮件列表推送
	/// </summary>
	public class Handle_CMD_MAIL_NEWMAIL_REP : ProcAbs
	{
		public Handle_CMD_MAIL_NEWMAIL_REP()
		{
		}
		public override void Handle(NetPackage np)
		{
			// The whole content is parsed as consecutive MailList records starting at offset 0,
			// and the model is replaced with this list before it is logged.
			List<MailList> mailListTmp = NetUtil.BytesToStructs<MailList>(np.GetContent(), 0, typeof(MailList));
			//这是一个处理MailListModel的方法
			Singleton<MailBoxModel>.Instance.SetMailListDic(mailListTmp);
			foreach (var node in mailListTmp)
			{
				DebugLog.Info("返回的邮件列表->ID:" + node.ID + "->type:" + node.type + "->itemList:" + node.itemList + "->title:" + node.title + "->createTime:" + node.createTime + "->contentText:" + node.contentText);
			}
		}
	}
	public class Handle_CMD_MAIL_GETITEM_REP : ProcAbs
	{
		public Handle_CMD_MAIL_GETITEM_REP()
		{
		}

		public override void Handle(NetPackage np)
		{
			GetMailRep getMailRep = (GetMailRep)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(GetMailRep));
			// A failed claim refreshes nothing and requests neither user info nor bag items, but
			// the server's reason is still shown by the toast below.
			if (getMailRep.result)
			{
				// An id of 0 means the claim-all reply; any other id names one mail. The panel
				// shows it only while it is open.
				if (getMailRep.id == 0 && Window_MailBoxPanel.GetOne() != null)
				{ Window_MailBoxPanel.GetOne().GetedAllMail(); }
				else if (Window_MailBoxPanel.GetOne() != null)
				{ Window_MailBoxPanel.GetOne().GetedSingleMail(getMailRep.id); }
				//领取完后去请求UserInfo
				PackSender.GetUserInfo(true);
				PackSender.Send_CMD_GET_BAGITEM_REQ();
			}
			MessageToast.Show(getMailRep.reason, Demo.Common.View.MessageToast.speed.normal, "[73BDEE]");//邮件领取提示
		}

	}
	public class RequestSender
	{	
		/// <summary>
		/// 获取所有邮件
		/// </summary>
		public static void Send_CMD_MAIL_GOTALL_REQ()
		{
			DebugLog.Info("所有邮件-请求");
			NetUtil.SendGameRequest(Message_First_CMD.CMD_MAIL_GOTALL_REQ);
		}
		//领取该邮件附件
		/// <summary>
		/// 领取该邮件附件
		/// </summary>
		/// <param name="id">邮件ID</param>
		public static void Send_CMD_MAIL_GETITEM_REQ(int id)
		{
			DebugLog.Info("领取邮件-请求->id:" + id);
			NetUtil.SendGameRequest(Message_First_CMD.CMD_MAIL_GETITEM_REQ, id);
		}
		/// <summary>
		/// 删除邮件
		/// </summary>
		/// <param name="id">邮件ID</param>
		public static void Send_CMD_MAIL_DELETE_ONE_REQ(int id)
		{
			DebugLog.Info("删除邮件-请求->id:" + id);
			NetUtil.SendGameRequest(Message_First_CMD.CMD_MAIL_DELETE_ONE_REQ, id);
		}
		/// <summary>
		///阅读邮件
		/// </summary>
		/// <param name="id">邮件ID</param>
		public static void Send_CMD_MAIL_READED_REQ(long id)
		{
			DebugLog.Info("阅读邮件-请求->id:" + id);
			NetUtil.SendGameRequest(Message_First_CMD.CMD_MAIL_READED_REQ, id);
		}
	}
	/// <summary>
	/// Singleton cache of the current mail list; its instance methods work on mailListDic and keep
	/// hasNewMail in step with it.
	/// </summary>
	class MailBoxModel : Singleton<MailBoxModel>
	{
		public UnityEngine.GameObject lastMailItemInfo;
		public Dictionary<long, MailList> mailListDic = new Dictionary<long, MailList>();
		public static bool hasNewMail=false;
		public void SetMailListDic(List<MailList> mailListTmp)
		{
			// The dictionary is cleared first, so mails missing from a new push disappear; a
			// repeated ID in the list keeps its last entry.
			Singleton<MailBoxModel>.Instance.mailListDic.Clear();
			for (int i = 0; i < mailListTmp.Count; i++)
			{
				Singleton<MailBoxModel>.Instance.mailListDic[mailListTmp[i].ID] = mailListTmp[i];
			}
			Tisp();
		}
		/// <summary>
		/// Scans the cached mails and sets hasNewMail when at least one has userRead false; an
		/// empty cache leaves it false.
		/// </summary>
		public static void Tisp(){
			hasNewMail=false;
			foreach (var node in Singleton<MailBoxModel>.Instance.mailListDic.Values) {
				if(!node.userRead){
					hasNewMail=true;
					break;
				}
			}
		}
		/// <summary>
		/// The read request is sent before the local lookup; id must already be a key of
		/// mailListDic or the indexer throws KeyNotFoundException after the request has gone out.
		/// </summary>
		public void SetMailReaded(int id)
		{
			RequestSender.Send_CMD_MAIL_READED_REQ(id);
			// The new MailList is overwritten at once; the entry is copied out, changed and stored
			// back so the change lands in the dictionary even when MailList is a value type.
			MailList mailListTmp = new MailList();
			mailListTmp = mailListDic[id];
			mailListTmp.userRead = true;
			mailListDic[id] = mailListTmp;//重新写入
			Tisp();
		}
		/// <summary>
		/// Marks an attachment as received locally without sending a request or touching
		/// hasNewMail; id must be a key, as in SetMailReaded.
		/// </summary>
		public void SetMailuserReceived(int id)
		{
			MailList mailListTmp = new MailList();
			mailListTmp = mailListDic[id];
			mailListTmp.userReceived = true;
			mailListDic[id] = mailListTmp;//重新写入
		}
		/// <summary>
		/// True as soon as any cached mail has userReceived false; false for an empty cache.
		/// </summary>
		public bool isHaveUnReceived()
		{
			foreach (var node in mailListDic.Values)
			{
				if (!node.userReceived)
				{
					return true;
				}
			}
			return false;
		}
	}

}
