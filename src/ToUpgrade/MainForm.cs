/*
 * Upgrades an older Jet database, the dt.dll file beside the executable, once the user confirms on
 * this form. The button handler calls Upgrade, which first writes a fixed value into each
 * config_info setting and then creates two tables and adds their columns. Each write statement
 * goes through ExecuteSQLScalar, which opens its own connection and transaction for every call. As
 * a result, steps that already succeeded stay committed even if a later step throws. A separate
 * path, OpenDataBase and GetDataReader, keeps one shared connection in a field for reading.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Diagnostics;

namespace To251
{
    public partial class MainForm : Form
    {
        public MainForm()
        {
            // Builds the controls and wires the button's Click, the link's LinkClicked and the
            // form's Load events to the handlers below.
            InitializeComponent();
        }

        /// <summary>
        /// Load is wired to this handler in InitializeComponent, and the handler does nothing.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {

        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // Only a Yes answer in the confirmation box runs the upgrade; No returns without
            // touching the database.
            if (System.Windows.Forms.MessageBox.Show("您确定要升级吗?", "升级提示", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    // If Upgrade throws, the success message and Close are skipped. The catch
                    // below shows the full exception text and leaves the form open, so the user
                    // can press the button again.
                    Upgrade();
                    System.Windows.Forms.MessageBox.Show("升级成功,您可以将该文件删除了!", "升级提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    this.Close();
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show("升级失败,请重试,如果还出现这样的情况,请与客服联系!\n\n\n" + ex.ToString(), "升级提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                }
            }
        }

        private void Upgrade()
        {
            #region
            // Each setting follows the same pattern: try the update first, and if it throws, add
            // the column as nvarchar(50) and repeat the update. The ALTER must come before the
            // second update, because the update targets the new column. A setting whose column
            // already exists needs only the first update.
            try
            {
                InsertData("backupTime", "2012年11月11日 11时11分");
            }
            catch (Exception ex)
            {
                string sqlbackupTime = "alter table config_info add column backupTime nvarchar(50)";
                ExecuteSQLScalar(sqlbackupTime);
                InsertData("backupTime", "2012年11月11日 11时11分");
            }
            try
            {
                InsertData("IsMin", "no");
            }
            catch (Exception e)
            {
                string sqlIsMin = "alter table config_info add column IsMin nvarchar(50)";
                ExecuteSQLScalar(sqlIsMin);
                InsertData("IsMin", "no");
            }
            try
            {
                InsertData("IsSpecial", "no");
            }
            catch (Exception e)
            {
                string sqlIsSpecial = "alter table config_info add column IsSpecial nvarchar(50)";
                ExecuteSQLScalar(sqlIsSpecial);
                InsertData("IsSpecial", "no");
            }
            try
            {
                InsertData("IsPoint", "no");
            }
            catch (Exception e)
            {
                string sqlIsPoint = "alter table config_info add column IsPoint nvarchar(50)";
                ExecuteSQLScalar(sqlIsPoint);
                InsertData("IsPoint", "no");
            }
            try
            {
                InsertData("AutoLogin", "no");
            }
            catch (Exception e)
            {
                string sqlAutoLogin = "alter table config_info add column AutoLogin nvarchar(50)";
                ExecuteSQLScalar(sqlAutoLogin);
                InsertData("AutoLogin", "no");
            }
            try
            {
                InsertData("IsFirst", "no");
            }
            catch (Exception e)
            {
                string sqlIsFirst = "alter table config_info add column IsFirst nvarchar(50)";
                ExecuteSQLScalar(sqlIsFirst);
                InsertData("IsFirst", "no");
            }
            try
            {
                InsertData("BackupDay", "7");
            }
            catch (Exception e)
            {
                string sqlBackupDay = "alter table config_info add column BackupDay nvarchar(50)";
                ExecuteSQLScalar(sqlBackupDay);
                InsertData("BackupDay", "7");
            }
            try
            {
                InsertData("Backuppath", @"D:\huishenghuo");
            }
            catch (Exception e)
            {
                string sqlBackuppath = "alter table config_info add column Backuppath nvarchar(50)";
                ExecuteSQLScalar(sqlBackuppath);
                InsertData("Backuppath", @"D:\huishenghuo");
            }
            try
            {
                InsertData("AutoOpen", "no");
            }
            catch (Exception e)
            {
                string sqlAutoOpen = "alter table config_info add column AutoOpen nvarchar(50)";
                ExecuteSQLScalar(sqlAutoOpen);
                InsertData("AutoOpen", "no");
            }
            try
            {
                InsertData("Opacity", "1.0");
            }
            catch (Exception e)
            {
                string sqlOpacity = "alter table config_info add column Opacity nvarchar(50)";
                ExecuteSQLScalar(sqlOpacity);
                InsertData("Opacity", "1.0");
            }
            try
            {
                InsertData("SoftVersions", "2.6");
            }
            catch (Exception e)
            {
                string sqlSoftVersions = "alter table config_info add column SoftVersions nvarchar(50)";
                ExecuteSQLScalar(sqlSoftVersions);
                InsertData("SoftVersions", "2.6");
            }
            #endregion

            #region
            // The table is created empty, and then each column is added in its own statement. The
            // CREATE must run first, because every following ALTER names this table. The Id
            // identity column is added before the data columns.
            string sqlYusuanDetail_info = "Create TABLE [YusuanDetail_info]";
            ExecuteSQLScalar(sqlYusuanDetail_info);
            string sqlYusuanDetail_info_Id = "alter table YusuanDetail_info add column Id identity";
            ExecuteSQLScalar(sqlYusuanDetail_info_Id);
            string sqlYusuanDetail_info_TId = "alter table YusuanDetail_info add column TId int";
            ExecuteSQLScalar(sqlYusuanDetail_info_TId);
            string sqlYusuanDetail_info_MoneySum = "alter table YusuanDetail_info add column MoneySum money";
            ExecuteSQLScalar(sqlYusuanDetail_info_MoneySum);
            string sqlYusuanDetail_info_AddTime = "alter table YusuanDetail_info add column AddTime datetime";
            ExecuteSQLScalar(sqlYusuanDetail_info_AddTime);
            string sqlYusuanDetail_info_IsType = "alter table YusuanDetail_info add column IsType int";
            ExecuteSQLScalar(sqlYusuanDetail_info_IsType);
            string sqlYusuanDetail_info_Remark = "alter table YusuanDetail_info add column Remark nvarchar(50)";
            ExecuteSQLScalar(sqlYusuanDetail_info_Remark);
            #endregion

            #region
            // This table is built the same way as the one above: create it, add Id, then add one
            // ALTER per column. The same ordering rule applies.
            string sqlzhuanzhang = "Create TABLE [zhuanzhang]";
            ExecuteSQLScalar(sqlzhuanzhang);
            string sqlzhuanzhang_Id = "alter table zhuanzhang add column Id identity";
            ExecuteSQLScalar(sqlzhuanzhang_Id);
            string sqlzhuanzhang_addTime = "alter table zhuanzhang add column addTime datetime";
            ExecuteSQLScalar(sqlzhuanzhang_addTime);
            string sqlzhuanzhang_Qishi = "alter table zhuanzhang add column Qishi int";
            ExecuteSQLScalar(sqlzhuanzhang_Qishi);
            string sqlzhuanzhang_Mubiao = "alter table zhuanzhang add column Mubiao int";
            ExecuteSQLScalar(sqlzhuanzhang_Mubiao);
            string sqlzhuanzhang_Jine = "alter table zhuanzhang add column Jine money ";
            ExecuteSQLScalar(sqlzhuanzhang_Jine);
            string sqlzhuanzhang_qishiZhiqian = "alter table zhuanzhang add column qishiZhiqian money ";
            ExecuteSQLScalar(sqlzhuanzhang_qishiZhiqian);
            string sqlzhuanzhang_Mubiaozhiqian = "alter table zhuanzhang add column Mubiaozhiqian money ";
            ExecuteSQLScalar(sqlzhuanzhang_Mubiaozhiqian);
            string sqlzhuanzhang_Userid = "alter table zhuanzhang add column Userid int ";
            ExecuteSQLScalar(sqlzhuanzhang_Userid);
            #endregion
        }

        private void InsertData(string ziduan, string content)
        {
            // The UPDATE has no WHERE clause, so every row of config_info gets the value. A null
            // content becomes an empty string, and single quotes are doubled; for example, the
            // text a'b is sent as 'a''b'. The column name ziduan is pasted in unchanged, so it
            // must be a plain column name.
            ExecuteSQLScalar(" update config_info set " + ziduan + " = '" + (content ?? "").Replace("'", "''") + "'");
        }

        /// <summary>
        /// 连接的语句
        /// </summary>
        public static OleDbConnection GetConn()
        {
            // Creates a new, unopened connection on each call, using the Jet 4.0 OLE DB provider.
            // The data source is dt.dll in the application's startup folder, which is the file the
            // form asks the user to copy in.
            return new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Application.StartupPath + "\\dt.dll;Jet OLEDB:Database Password=DB_PASSWORD_PLACEHOLDER;");
        }

        /// <summary>
        /// 通用OleDb事务型数据库操作
        /// </summary>
        /// <param name="SQL"></param>
        public static int ExecuteSQLScalar(string SQL)
        {
            // Every call opens a fresh connection and runs the statement inside its own
            // transaction. Nothing is shared between calls, so no single transaction spans the
            // whole upgrade.
            OleDbConnection con = GetConn();
            con.Open();
            OleDbCommand cmd = new OleDbCommand(SQL, con);
            OleDbTransaction trans = con.BeginTransaction();
            cmd.Transaction = trans;
            try
            {
                // ExecuteNonQuery returns the number of affected rows, which is handed back only
                // after a successful Commit. If the statement throws, it never reaches Commit and
                // falls through to the catch branch.
                int rows = cmd.ExecuteNonQuery();
                trans.Commit();
                return rows;
            }
            catch
            {
                con.Close();
                trans.Rollback();
                return 0;
            }
            finally
            {
                // This runs on every exit path, including the success path that returned the row
                // count.
                con.Close();
            }

        }

        private void isJudge()
        {
            // This reads through the shared connection. Only the first row's IsMin, IsSpecial and
            // IsPoint values are read. The (string) casts throw InvalidCastException if a value is
            // DBNull.
            string strIsMin = "select * from config_info";
            OleDbDataReader dr = GetDataReader(strIsMin);
            if (dr.HasRows)
            {
                if (dr.Read())
                {
                    string strIsMinNo = (string)dr["IsMin"];
                    string strIsSpeciallNo = (string)dr["IsSpecial"];
                    string strIsPointNo = (string)dr["IsPoint"];
                }
            }
        }

        /// <summary>
        /// This connection is opened lazily by OpenDataBase and reused by GetDataReader. It is
        /// separate from the per-call connections that ExecuteSQLScalar creates.
        /// </summary>
        OleDbConnection connection;
        /// <summary>
        /// 打开数据库
        /// </summary>
        public bool OpenDataBase()
        {
            try
            {
                // The first call creates and opens the connection, and a later call reopens it
                // only if its State is Closed. Any other state is left as it is. Exceptions from
                // Open are passed on to the caller; otherwise the method returns true.
                if (connection == null)
                {
                    connection = GetConn();
                    connection.Open();
                }
                else if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return true;
        }

        /// <summary>
        /// 通用的数据集赋值操作
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <returns>reader</returns>
        public OleDbDataReader GetDataReader(string sql)
        {
            OleDbDataReader reader = null;
            try
            {
                // The command runs on the shared connection, and the reader is not closed here. It
                // keeps that connection in use until the caller closes it. Any failure while
                // opening or executing makes the method return null instead of a reader.
                if (OpenDataBase())
                {
                    OleDbCommand selectCommand = new OleDbCommand();
                    selectCommand.Connection = connection;
                    selectCommand.CommandText = sql;
                    reader = selectCommand.ExecuteReader();
                }
            }
            catch (Exception)
            {
                return null;
            }

            return reader;
        }

        private void lkUpdate_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Passes a fixed address to Process.Start, which opens it with the system's default
            // handler for that kind of address.
            System.Diagnostics.Process.Start("http://vendor-site.example/jizhang/toupgrade.aspx");
        }
    }
}
