using Demo.Common.Model;
using Demo.Common.Network;

namespace Demo.NiuZai.Model
{
	/// <summary>
	/// Local player of this game; gold is kept in the shared UserInfo.Role.
	/// </summary>
	public class User
	{
		/// <summary>
		/// Me
		/// </summary>
		public static User Role
		{
			get
			{
				if (_role == null)
				{
					_role = new User();
				}
				return _role;
			}
		}
		static User _role = null;

		public uint Id;
		public string Nick;
		public uint AvatarId;

		/// <summary>
		/// Reads and writes UserInfo.Role.Gold, so the hall shows the same gold.
		/// </summary>
		public long Gold
		{
			get
			{
				return UserInfo.Role.Gold;
			}
			set
			{
				UserInfo.Role.Gold = value;
			}
		}

		public void SetUserInfo(Demo.ForestBall.Network.XYXUserInfo userInfo)
		{
			Id = userInfo.userId;
			AvatarId = userInfo.headImg;
			Gold = userInfo.gold;
			Nick = userInfo.nick;
		}

		/// <summary>
		/// The common info carries no nick or avatar, so those keep their earlier values.
		/// </summary>
		public void SetUserInfo(UserCommonInfo userInfo)
		{
			Id = userInfo.userId;
			Gold = userInfo.gold;
		}
	}
}
