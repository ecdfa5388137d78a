/*
 * Serializable record of one site member, which the tests pass to D_Member to add, check, change
 * and delete members. It holds a string MemberID as the key, the login Password, personal and
 * contact details, and a Question and Answer pair, all as plain strings with no checks.
 */
using System;
namespace WELBEZO.Model
{
	/// <summary>
	/// M_Member:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class M_Member
	{
		#region Model
		private string _MemberID;
		/// <summary>
		/// The tests store the MD5 hex from Md5Encrypt.GetMd5Hash here, not the plain password, and
		/// CheckMember compares it as given.
		/// </summary>
		private string _Password;
		private string _MemberName;
		private string _Sex;
		private string _Phone;
		private string _Tel;
		private string _Email;
		private string _QQ;
		private string _Question;
		private string _Answer;
		public string MemberID
		{
			set{ _MemberID=value;}
			get{return _MemberID;}
		}
		public string Password
		{
			set{ _Password=value;}
			get{return _Password;}
		}
		public string MemberName
		{
			set{ _MemberName=value;}
			get{return _MemberName;}
		}
		public string Sex
		{
			set{ _Sex=value;}
			get{return _Sex;}
		}
		public string Phone
		{
			set{ _Phone=value;}
			get{return _Phone;}
		}
		public string Tel
		{
			set{ _Tel=value;}
			get{return _Tel;}
		}
		public string Email
		{
			set{ _Email=value;}
			get{return _Email;}
		}
		public string QQ
		{
			set{ _QQ=value;}
			get{return _QQ;}
		}
		public string Question
		{
			set{ _Question=value;}
			get{return _Question;}
		}
		public string Answer
		{
			set{ _Answer=value;}
			get{return _Answer;}
		}
		#endregion Model

	}
}
