/*
 * Reads and writes the Product table: the full list newest first, one product by ID, inserts,
 * updates, deletes and the latest few. Each method binds the M_Product fields it needs and passes
 * the statement to SqlHelp. Price and MOQ are bound as Int in both writes, so they hold whole
 * numbers only.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using WELBEZO.Model;
using WELBEZO.DBUtility;

namespace WELBEZO.DAL
{
    /// <summary>
    /// 网站产品的数据访问层。
    /// </summary>
    public class D_Product
    {
        /// <summary>
        /// 获取所有的产品。
        /// </summary>
        public DataTable GetProductList()
        {
            // The list leaves out Description and BigImage, which only GetProductInfo returns.
            string strSql="select ProductID,ProductName,Version,Brand,ImageUrl,Price,MOQ From Product order by ProductID DESC";
            return SqlHelp.GetDataTable(strSql);
        }
        /// <summary>
        /// 根据相应产品编号获取此产品的所有信息.
        /// </summary>
        public DataRow GetProductInfo(M_Product model)
        {
            // select * brings back Description and BigImage as well as the columns in the list.
            string strSql="select * from Product where ProductID=@ProductID";
            SqlParameter[] parameters={new SqlParameter("@ProductID",SqlDbType.VarChar,50)};   
            parameters[0].Value=model.ProductID;
            return SqlHelp.GetFirstRow(strSql,parameters);
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int AddProduct(M_Product model)
        {
            // ProductID is not written, so the table supplies it; GetProductList and GetTopProduct
            // then rank products by it.
            string strSql=@"Insert Into Product(ProductName,Version,Brand,Description,ImageUrl,BigImage,Price,MOQ)
                                Values(@ProductName,@Version,@Brand,@Description,@ImageUrl,@BigImage,@Price,@MOQ)";
            SqlParameter[] parameters={ new SqlParameter("@ProductName",SqlDbType.NVarChar,50),
										new SqlParameter("@Version",SqlDbType.VarChar,50),
										new SqlParameter("@Brand",SqlDbType.NVarChar,20),
										new SqlParameter("@Description",SqlDbType.Text),
										new SqlParameter("@ImageUrl",SqlDbType.VarChar,100),
										new SqlParameter("@BigImage",SqlDbType.VarChar,100),
										new SqlParameter("@Price",SqlDbType.Int),
										new SqlParameter("@MOQ",SqlDbType.Int)};
            parameters[0].Value=model.ProductName;
            parameters[1].Value=model.Version;
            parameters[2].Value=model.Brand;
            parameters[3].Value=model.Description;
            parameters[4].Value=model.ImageUrl;
            parameters[5].Value=model.BigImage;
            parameters[6].Value=model.Price;
            parameters[7].Value=model.MOQ;

            return SqlHelp.ExecuteSQL(strSql,parameters);
        }
        /// <summary>
        /// 根据产品编号删除产品。
        /// </summary>
        public int DeleteProductByProductID(M_Product model)
        {
            // Only the database row is removed; this method does nothing with the paths stored in
            // ImageUrl or BigImage.
            string strSql="Delete from Product where ProductID=@ProductID";
            SqlParameter[] parameters={new SqlParameter("@ProductID",SqlDbType.VarChar,50)};   
            parameters[0].Value=model.ProductID;
            return SqlHelp.ExecuteSQL(strSql,parameters);
        }
        /// <summary>
        /// 更新产品信息。
        /// </summary>
        public int UpdateProductInfo(M_Product model)
        {
            // Every editable column is overwritten, so the caller must load existing values into
            // the model first for any field it means to keep.
            string strSql=@"Update Product Set ProductName=@ProductName,Version=@Version,Brand=@Brand,Description=@Description,ImageUrl=@ImageUrl,BigImage=@BigImage,Price=@Price,MOQ=@MOQ where ProductID=@ProductID";
            SqlParameter[] parameters={new SqlParameter("@ProductID",SqlDbType.Int),
										new SqlParameter("@ProductName",SqlDbType.NVarChar,50),
										new SqlParameter("@Version",SqlDbType.VarChar,50),
										new SqlParameter("@Brand",SqlDbType.NVarChar,20),
										new SqlParameter("@Description",SqlDbType.Text),
										new SqlParameter("@ImageUrl",SqlDbType.VarChar,100),
										new SqlParameter("@BigImage",SqlDbType.VarChar,100),
										new SqlParameter("@Price",SqlDbType.Int),
										new SqlParameter("@MOQ",SqlDbType.Int)};
            // The index values follow the declaration order above, with ProductID at 0 and MOQ at
            // 8.
            parameters[0].Value=model.ProductID;	
            parameters[1].Value=model.ProductName;
            parameters[2].Value=model.Version;
            parameters[3].Value=model.Brand;
            parameters[4].Value=model.Description;
            parameters[5].Value=model.ImageUrl;
            parameters[6].Value=model.BigImage;
            parameters[7].Value=model.Price;
            parameters[8].Value=model.MOQ;
            return SqlHelp.ExecuteSQL(strSql,parameters);
        }
        /// <summary>
        /// 获取最新上架的产品。
        /// </summary>
        public object GetTopProduct(int top)
        {
            // The DataTable is returned typed as object, so callers cast it. top is joined into
            // the text, so 4 gives the four highest ProductIDs with name and image path.
            string strSql="select Top "+top+" ProductID,ProductName,ImageUrl from Product Order By ProductID DESC";
            return SqlHelp.GetDataTable(strSql);
        }
    }
}
