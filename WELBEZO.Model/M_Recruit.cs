/*
 * Serializable entity carrying one recruitment record through plain get/set properties over
 * private backing fields. Nothing is validated, defaulted or derived, so callers are responsible
 * for the consistency of every value.
 */
using System;
namespace WELBEZO.Model
{
	/// <summary>
	/// M_Recruit:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class M_Recruit
	{
		#region Model
		private int _RecruitID;
		private string _RecruitObject;
		/// <summary>
		/// Held as a string, so any text is accepted and nothing parses or checks it as a count.
		/// </summary>
		private string _Number;
		private string _Address;
		/// <summary>
		/// Also a string, so no numeric format or range is enforced.
		/// </summary>
		private string _Pay;
		private DateTime _PublishTime;
		/// <summary>
		/// Nothing ties this to PublishTime, and an unset DateTime stays at DateTime.MinValue.
		/// </summary>
		private DateTime _EndTime;
		private string _Need;
		private string _LinkMen;
		private string _LinkTel;
		private string _Email;
		public int RecruitID
		{
			set{ _RecruitID=value;}
			get{return _RecruitID;}
		}
		public string RecruitObject
		{
			set{ _RecruitObject=value;}
			get{return _RecruitObject;}
		}
		public string Number
		{
			set{ _Number=value;}
			get{return _Number;}
		}
		public string Address
		{
			set{ _Address=value;}
			get{return _Address;}
		}
		public string Pay
		{
			set{ _Pay=value;}
			get{return _Pay;}
		}
		public DateTime PublishTime
		{
			set{ _PublishTime=value;}
			get{return _PublishTime;}
		}
		public DateTime EndTime
		{
			set{ _EndTime=value;}
			get{return _EndTime;}
		}
		public string Need
		{
			set{ _Need=value;}
			get{return _Need;}
		}
		public string LinkMen
		{
			set{ _LinkMen=value;}
			get{return _LinkMen;}
		}
		public string LinkTel
		{
			set{ _LinkTel=value;}
			get{return _LinkTel;}
		}
		public string Email
		{
			set{ _Email=value;}
			get{return _Email;}
		}
		#endregion Model

	}
}
