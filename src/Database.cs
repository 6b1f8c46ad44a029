/*
 * Checks whether a named table exists in an SQLite file by opening a new connection for each call
 * and counting matching sqlite_master rows. The file path given to the constructor is reused by
 * every call.
 */
using System.Linq;
using System.Data.SQLite;

namespace bps
{
    class Database
    {

        private string dbf;
        public Database(string db_file)
        {
            dbf = db_file;
        }

        /// <summary>テーブル存在チェック
        /// </summary>
        public bool tableExists(string st)
        {
            bool dbr = false;

            using (SQLiteConnection con = new SQLiteConnection("Data Source=" + dbf))
            {
                con.Open();

                using (SQLiteCommand cmd = con.CreateCommand())
                {
                    // The name is bound as a parameter, and a null name is sent as an empty
                    // string.
                    cmd.CommandText = "select count(*) from sqlite_master where type='table' and name = @name;";
                    cmd.Parameters.Add(new SQLiteParameter("@name", st ?? ""));
                    cmd.Prepare();
                    using (SQLiteDataReader rd = cmd.ExecuteReader())
                    {
                        if (rd.Read())
                        {
                            // The column is read by its expression name; a count that fails to
                            // parse becomes 0 through IntParser, which gives false.
                            dbr = bps.IntParser.intParse(rd["count(*)"].ToString()) > 0;
                        }
                    }
                }
                con.Close();
            }
            return dbr;
        }
    }
}
