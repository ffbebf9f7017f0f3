/*
 * Runs queries against an SQLite database named by the Hospital connection string and returns
 * results as DataTables; UserProfileDAL maps one rights row onto a UserRightsDto.
 */
using System.Data;
using System.Web.Configuration;
using Mono.Data.Sqlite;
using Cylaza.Sysatro.CAS.Domain;

namespace Cylaza.Sysatro.CAS.SqlDataLayer
{
    public static class SqlHelper
    {
        public static DataTable GetDataTable(string sql, params object[] values)
        {
            // Each call opens its own connection and disposes it before returning.
            using (SqliteConnection connection = new SqliteConnection(WebConfigurationManager.ConnectionStrings["Hospital"].ConnectionString))
            using (SqliteCommand command = new SqliteCommand(sql, connection))
            {
                // values[i] binds to @p{i}, so the SQL must use those names, and one name may
                // appear more than once.
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                DataTable table = new DataTable();
                new SqliteDataAdapter(command).Fill(table);
                return table;
            }
        }
    }

    public class UserProfileDAL
    {
        public UserRightsDto GetUserRightsByUniqueid(string userCode, string module, string menuCode, string hoCode)
        {
            DataTable rights = SqlHelper.GetDataTable("SELECT AddRight, DeleteRight FROM UserRights WHERE UserCode = @p0 AND Module = @p1 AND MenuCode = @p2 AND HoCode = @p3", userCode, module, menuCode, hoCode);
            UserRightsDto dto = new UserRightsDto();
            // With no matching row both rights stay false; only the first row is read, and only
            // the exact text Y grants a right.
            if (rights.Rows.Count > 0)
            {
                dto.Add = rights.Rows[0]["AddRight"].ToString() == "Y";
                dto.Delete = rights.Rows[0]["DeleteRight"].ToString() == "Y";
            }
            return dto;
        }
    }
}
