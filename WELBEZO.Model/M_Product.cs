/*
 * Serializable record of one product, which D_Product adds, lists, updates and deletes. Names,
 * brand, description and two image paths are strings, and Price and MOQ are whole numbers held as
 * int.
 */
using System;
namespace WELBEZO.Model
{
	/// <summary>
	/// M_Product:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class M_Product
	{
		#region Model
		/// <summary>
		/// The tests leave ProductID unset when adding a product and read it back from
		/// GetProductList afterwards.
		/// </summary>
		private int _ProductID;
		private string _ProductName;
		private string _Version;
		private string _Brand;
		private string _Description;
		private string _ImageUrl;
		private string _BigImage;
		private int _Price;
		private int _MOQ;
		public int ProductID
		{
			set{ _ProductID=value;}
			get{return _ProductID;}
		}
		public string ProductName
		{
			set{ _ProductName=value;}
			get{return _ProductName;}
		}
		public string Version
		{
			set{ _Version=value;}
			get{return _Version;}
		}
		public string Brand
		{
			set{ _Brand=value;}
			get{return _Brand;}
		}
		public string Description
		{
			set{ _Description=value;}
			get{return _Description;}
		}
		public string ImageUrl
		{
			set{ _ImageUrl=value;}
			get{return _ImageUrl;}
		}
		public string BigImage
		{
			set{ _BigImage=value;}
			get{return _BigImage;}
		}
		public int Price
		{
			set{ _Price=value;}
			get{return _Price;}
		}
		public int MOQ
		{
			set{ _MOQ=value;}
			get{return _MOQ;}
		}
		#endregion Model

	}
}
