/*
 * Serializable entity for one reply record, exposing five plain get/set properties over private
 * backing fields without validation.
 */
using System;
namespace WELBEZO.Model
{
	/// <summary>
	/// M_Reply:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class M_Reply
	{
		#region Model
		private int _ReplyID;
		private string _Content;
		/// <summary>
		/// Plain int that defaults to 0 when unset, and no check links it to any other record.
		/// </summary>
		private int _BookID;
		private string _Account;
		/// <summary>
		/// An unset DateTime stays at DateTime.MinValue, and nothing fills it automatically.
		/// </summary>
		private DateTime _ReplyTime;
		public int ReplyID
		{
			set{ _ReplyID=value;}
			get{return _ReplyID;}
		}
		public string Content
		{
			set{ _Content=value;}
			get{return _Content;}
		}
		public int BookID
		{
			set{ _BookID=value;}
			get{return _BookID;}
		}
		public string Account
		{
			set{ _Account=value;}
			get{return _Account;}
		}
		public DateTime ReplyTime
		{
			set{ _ReplyTime=value;}
			get{return _ReplyTime;}
		}
		#endregion Model

	}
}
