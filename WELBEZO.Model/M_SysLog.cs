using System;
namespace WELBEZO.Model
{
	/// <summary>
	/// M_SysLog:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class M_SysLog
	{
		#region Model
		/// <summary>
		/// Every private field here is serialized with the object, so renaming one changes the
		/// serialized form.
		/// </summary>
		private int _LogID;
		private string _UserIP;
		private string _URL;
		private string _OPInfo;
		private string _Account;
		/// <summary>
		/// UserType is a plain int with no range check; an unset value reads as 0.
		/// </summary>
		private int _UserType;
		/// <summary>
		/// StartTime and EndTime are value types: an unset one holds DateTime.MinValue, not null,
		/// so "not recorded" cannot be told apart from that value.
		/// </summary>
		private DateTime _StartTime;
		private DateTime _EndTime;
		/// <summary>
		/// 日志编号
		/// </summary>
		public int LogID
		{
			set{ _LogID=value;}
			get{return _LogID;}
		}
		/// <summary>
		/// IP地址
		/// </summary>
		public string UserIP
		{
			set{ _UserIP=value;}
			get{return _UserIP;}
		}
		/// <summary>
		/// URL
		/// </summary>
		public string URL
		{
			set{ _URL=value;}
			get{return _URL;}
		}
		/// <summary>
		/// 操作信息
		/// </summary>
		public string OPInfo
		{
			set{ _OPInfo=value;}
			get{return _OPInfo;}
		}
		/// <summary>
		/// 登录名
		/// </summary>
		public string Account
		{
			set{ _Account=value;}
			get{return _Account;}
		}
		/// <summary>
		/// 用户类别
		/// </summary>
		public int UserType
		{
			set{ _UserType=value;}
			get{return _UserType;}
		}
		/// <summary>
		/// 操作开始时间
		/// </summary>
		public DateTime StartTime
		{
			set{ _StartTime=value;}
			get{return _StartTime;}
		}
		/// <summary>
		/// 操作结束时间
		/// </summary>
		public DateTime EndTime
		{
			set{ _EndTime=value;}
			get{return _EndTime;}
		}
		#endregion Model

	}
}
