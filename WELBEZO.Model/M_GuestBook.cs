using System;
namespace WELBEZO.Model
{
	/// <summary>
	/// M_GuestBook:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class M_GuestBook
	{
		#region Model
		/// <summary>
		/// BookID reads as 0 until it is assigned.
		/// </summary>
		private int _BookID;
		private string _Title;
		private string _Content;
		/// <summary>
		/// MemberID is a string account, unlike the int BookID; a message with no member set holds
		/// null.
		/// </summary>
		private string _MemberID;
		/// <summary>
		/// An unset LeaveDate reads as DateTime.MinValue rather than null.
		/// </summary>
		private DateTime _LeaveDate;
		/// <summary>
		/// 留言编号
		/// </summary>
		public int BookID
		{
			set{ _BookID=value;}
			get{return _BookID;}
		}
		/// <summary>
		/// 主题
		/// </summary>
		public string Title
		{
			set{ _Title=value;}
			get{return _Title;}
		}
		/// <summary>
		/// 留言内容
		/// </summary>
		public string Content
		{
			set{ _Content=value;}
			get{return _Content;}
		}
		/// <summary>
		/// 用户账号
		/// </summary>
		public string MemberID
		{
			set{ _MemberID=value;}
			get{return _MemberID;}
		}
		/// <summary>
		/// 留言日期
		/// </summary>
		public DateTime LeaveDate
		{
			set{ _LeaveDate=value;}
			get{return _LeaveDate;}
		}
		#endregion Model

	}
}
