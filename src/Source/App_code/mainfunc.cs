/*
 * Reads single values from the database named by the "ECR" connection string. Each public method
 * runs one parameterized query through ExecuteScalar, which opens a new connection for every call
 * through the configured provider factory and binds its arguments by position as @p0, @p1 and so
 * on. The lookup getters all go through GetKeyText, which takes its table name from the runtime
 * class name of the item passed in. ISDBNULLT turns a missing or NULL scalar into an empty string,
 * so callers get "" rather than null.
 */
using System;
using System.Configuration;
using System.Data.Common;

namespace mainlib
{
    /// <summary>
    /// 共用函式: 經由 Web.config 的連線字串 ECR 與其 provider 查詢資料庫
    /// </summary>
    public class mainfunc
    {
        /// <summary>
        /// 空值(null 或 DBNull)轉為空字串, 否則為其文字
        /// </summary>
        public string ISDBNULLT(object value)
        {
            return value == null || value == DBNull.Value ? "" : value.ToString();
        }

        /// <summary>
        /// 使用者擁有該程式的權限筆數 (0: 無權限)
        /// </summary>
        public int CheckUserMenu(string userId, string procId)
        {
            // Convert.ToInt32 accepts whichever boxed integer type the provider returns for
            // COUNT(*), such as int or long; a user with no matching row gets 0.
            return Convert.ToInt32(ExecuteScalar("SELECT COUNT(*) FROM SYS_USERMENU WHERE USER_ID = @p0 AND PROC_ID = @p1", userId, procId));
        }

        /// <summary>
        /// 程式名稱 (無資料時為空字串)
        /// </summary>
        public dblib.cSYS_PROCDAT GetProcText(string procId)
        {
            dblib.cSYS_PROCDAT item = new dblib.cSYS_PROCDAT();
            // ExecuteScalar returns null when no row matches and DBNull when PROC_TEXT is NULL,
            // and ISDBNULLT maps both to "".
            item.PROC_TEXT = ISDBNULLT(ExecuteScalar("SELECT PROC_TEXT FROM SYS_PROCDAT WHERE PROC_ID = @p0", procId));
            return item;
        }

        /// <summary>
        /// 該店號以外的總店(TYPE_STORE 1)家數
        /// </summary>
        public int CheckTYPE_STORE(string no)
        {
            // The given store is left out of the count, so a store can be checked against itself.
            // Example: if only store 5 has TYPE_STORE '1', then CheckTYPE_STORE("5") is 0 and
            // CheckTYPE_STORE("6") is 1.
            return Convert.ToInt32(ExecuteScalar("SELECT COUNT(*) FROM POS_STORE WHERE TYPE_STORE = '1' AND NO_STORE <> @p0", no));
        }

        /// <summary>
        /// 該店號的筆數
        /// </summary>
        public int CheckNO_STORE(string no)
        {
            return Convert.ToInt32(ExecuteScalar("SELECT COUNT(*) FROM POS_STORE WHERE NO_STORE = @p0", no));
        }

        /// <summary>
        /// Each wrapper fixes T to one lookup class, so GetKeyText reads from the table named after
        /// that class.
        /// </summary>
        public dblib.cSYS_STORETYPE GetTYPE_STORE(dblib.cSYS_STORETYPE item) { return GetKeyText(item); }
        public dblib.cSYS_STOREFG_AREABASE GetSTOREFG_AREABASE(dblib.cSYS_STOREFG_AREABASE item) { return GetKeyText(item); }
        public dblib.cSYS_STOREID_DEP GetSTOREID_DEP(dblib.cSYS_STOREID_DEP item) { return GetKeyText(item); }
        public dblib.cSYS_STOREFG_STORE GetSTOREFG_STORE(dblib.cSYS_STOREFG_STORE item) { return GetKeyText(item); }
        public dblib.cSYS_STOREFG_ORD GetSTOREFG_ORD(dblib.cSYS_STOREFG_ORD item) { return GetKeyText(item); }
        public dblib.cSYS_STOREFG_TAXSTORE GetSTOREFG_TAXSTORE(dblib.cSYS_STOREFG_TAXSTORE item) { return GetKeyText(item); }
        public dblib.cSYS_STOREFG_DISTYPE GetSTOREFG_DISTYPE(dblib.cSYS_STOREFG_DISTYPE item) { return GetKeyText(item); }
        public dblib.cSYS_STOREFG_TFMINV GetSTOREFG_TFMINV(dblib.cSYS_STOREFG_TFMINV item) { return GetKeyText(item); }

        /// <summary>
        /// 代碼的說明, 讀自與類別同名的資料表 (查無時保留原值)
        /// </summary>
        T GetKeyText<T>(T item) where T : dblib.cSYS_KEYTEXT
        {
            // The table name is the runtime type name minus its first character, so cSYS_STORETYPE
            // reads SYS_STORETYPE. Only KEY_ID is bound as a parameter; the table name is put into
            // the text.
            object text = ExecuteScalar("SELECT KEY_TEXT FROM " + item.GetType().Name.Substring(1) + " WHERE KEY_ID = @p0", item.KEY_ID);
            // A null result means no row, so KEY_TEXT keeps whatever the caller set. A row whose
            // KEY_TEXT is NULL comes back as DBNull and becomes "".
            if (text != null)
                item.KEY_TEXT = ISDBNULLT(text);
            return item;
        }

        /// <summary>
        /// Returns the first column of the first row, or null when there are no rows. The
        /// connection and command are disposed when the call returns.
        /// </summary>
        object ExecuteScalar(string sql, params object[] values)
        {
            ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["ECR"];
            using (DbConnection connection = DbProviderFactories.GetFactory(setting.ProviderName).CreateConnection())
            using (DbCommand command = connection.CreateCommand())
            {
                connection.ConnectionString = setting.ConnectionString;
                command.CommandText = sql;
                for (int i = 0; i < values.Length; i++)
                {
                    DbParameter parameter = command.CreateParameter();
                    // Names follow argument order, so values[0] binds @p0. The placeholders in the
                    // SQL text must be numbered in the same order as the arguments.
                    parameter.ParameterName = "@p" + i;
                    parameter.Value = values[i];
                    command.Parameters.Add(parameter);
                }
                // Both the connection string and the parameters are in place before Open and the
                // query run.
                connection.Open();
                return command.ExecuteScalar();
            }
        }
    }
}
