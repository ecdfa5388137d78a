using System;
namespace WELBEZO.Model
{
	/// <summary>
	/// M_News:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class M_News
	{
		#region Model
		private int _NewsID;
		private string _Title;
		private string _Content;
		/// <summary>
		/// Numbers holds the view count; the setter accepts any int, including negative values.
		/// </summary>
		private int _Numbers;
		/// <summary>
		/// TypeID is a bare int; the setter does not check that a matching news category exists.
		/// </summary>
		private int _TypeID;
		/// <summary>
		/// An unset PublishTime reads as DateTime.MinValue.
		/// </summary>
		private DateTime _PublishTime;
		/// <summary>
		/// 新闻Id
		/// </summary>
		public int NewsID
		{
			set{ _NewsID=value;}
			get{return _NewsID;}
		}
		/// <summary>
		/// 标题
		/// </summary>
		public string Title
		{
			set{ _Title=value;}
			get{return _Title;}
		}
		/// <summary>
		/// 新闻内容
		/// </summary>
		public string Content
		{
			set{ _Content=value;}
			get{return _Content;}
		}
		/// <summary>
		/// 浏览次数
		/// </summary>
		public int Numbers
		{
			set{ _Numbers=value;}
			get{return _Numbers;}
		}
		/// <summary>
		/// 新闻类型Id
		/// </summary>
		public int TypeID
		{
			set{ _TypeID=value;}
			get{return _TypeID;}
		}
		/// <summary>
		/// 发布日期
		/// </summary>
		public DateTime PublishTime
		{
			set{ _PublishTime=value;}
			get{return _PublishTime;}
		}
		#endregion Model

	}
}
