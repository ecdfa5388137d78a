/*
 * Serializable record of one operator account for D_User: a string UserID as the key, the Password
 * as given (MD5 hex in the tests) and a UserName.
 */
using System;
namespace WELBEZO.Model
{
	/// <summary>
	/// M_User:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class M_User
	{
		#region Model
		private string _UserID;
		private string _Password;
		private string _UserName;
		public string UserID
		{
			set{ _UserID=value;}
			get{return _UserID;}
		}
		public string Password
		{
			set{ _Password=value;}
			get{return _Password;}
		}
		public string UserName
		{
			set{ _UserName=value;}
			get{return _UserName;}
		}
		#endregion Model

	}
}
