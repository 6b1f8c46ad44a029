/*
 * Models one gijutu row as a bindable object and stores, lists and removes such rows in an SQLite
 * file whose path each call receives. Insert creates the gijutu table when the file or table is
 * missing, then adds a row under a transaction. SearchAll reads every row matching a bango into a
 * new collection, and Del removes a row by id. Property setters raise PropertyChanged, while the
 * constructors set fields directly and raise nothing.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.IO;
using System.Data.SQLite;

namespace bps
{
    public class Gijutu : INotifyPropertyChanged
    {

        #region NotifyProperty
        /// <summary>
        /// Assigns and then always raises PropertyChanged with the calling property's name, even
        /// when the value is unchanged; the handler is copied to a local first so it cannot become
        /// null between the check and the call.
        /// </summary>
        private void SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            field = value;
            var eventHandler = PropertyChanged;
            if (eventHandler != null) { eventHandler(this, new PropertyChangedEventArgs(propertyName)); }
        }
        private int id;
        private string gijutunaiyo;
        private string gijutunaiyok;
        private string bango;
        public int Id { set { this.SetProperty(ref this.id, value); } get { return this.id; } }
        public string Gijutunaiyo { set { this.SetProperty(ref this.gijutunaiyo, value); } get { return this.gijutunaiyo; } }
        public string Gijutunaiyok { set { this.SetProperty(ref this.gijutunaiyok, value); } get { return this.gijutunaiyok; } }
        public string Bango { set { this.SetProperty(ref this.bango, value); } get { return this.bango; } }
        #endregion

        public Gijutu()
        {
        }
        /// <summary>
        /// Writes the backing fields directly, so no change events fire while SearchAll builds
        /// rows.
        /// </summary>
        public Gijutu(int _id, string _gijutunaiyo, string _gijutunaiyok, string _bango)
        {
            id = _id;
            gijutunaiyo = _gijutunaiyo;
            gijutunaiyok = _gijutunaiyok;
            bango = _bango;
        }

        /// <summary>DBに新規登録
        /// </summary>
        public void Insert(string db_file)
        {
            var db = new Database(db_file);
            // Short-circuits so tableExists runs only when the file exists; either a missing file
            // or a missing table leads to creating the table.
            if (!File.Exists(db_file) || !(db.tableExists("gijutu")))
            {
                using (var con = new SQLiteConnection("Data Source=" + db_file))
                {
                    con.Open();
                    using (var cmd = con.CreateCommand())
                    {
                        // id is AUTOINCREMENT, so the insert below omits it and SQLite assigns it;
                        // this instance's own Id is left unchanged.
                        cmd.CommandText = "create table gijutu (id INTEGER PRIMARY KEY AUTOINCREMENT , gijutunaiyo TEXT, gijutunaiyok TEXT,  bango TEXT);";
                        cmd.ExecuteNonQuery();
                    }
                }
            }

            using (var con = new SQLiteConnection("Data Source=" + db_file))
            {
                con.Open();

                // The transaction wraps a single insert; if ExecuteNonQuery throws, Commit is
                // skipped and disposing the transaction rolls it back.
                using (var tr = con.BeginTransaction())
                {
                    using (var cmd = con.CreateCommand())
                    {
                        cmd.CommandText = "insert into gijutu (gijutunaiyo,gijutunaiyok,bango)" +
                            "values" +
                            "(@gijutunaiyo,@gijutunaiyok,@bango)";
                        // Null fields are stored as empty strings, so a later search sees ""
                        // rather than NULL.
                        cmd.Parameters.Add(new SQLiteParameter("@gijutunaiyo", gijutunaiyo ?? ""));
                        cmd.Parameters.Add(new SQLiteParameter("@gijutunaiyok", gijutunaiyok ?? ""));
                        cmd.Parameters.Add(new SQLiteParameter("@bango", bango ?? ""));
                        cmd.ExecuteNonQuery();
                    }
                    tr.Commit();
                }
                con.Close();
            }
        }


        #region 検索   

        //全件検索ぞ
        public ObservableCollection<Gijutu> SearchAll(string db_file, string bango)
        {
            // Returns a new collection rather than changing this instance, which serves only as an
            // entry point; an empty result means no match or a failed read.
            ObservableCollection<Gijutu> gijutuList = new ObservableCollection<Gijutu>();

            using (var con = new SQLiteConnection("Data Source=" + db_file))
            {
                con.Open();
                using (var cmd = con.CreateCommand())
                {
                    cmd.CommandText = "select * from gijutu where " +
                            "bango=@bango";
                    // A null bango is matched as an empty string, the same way Insert stores
                    // nulls.
                    cmd.Parameters.Add(new SQLiteParameter("@bango", bango ?? ""));
                    cmd.Prepare();
                    // Exceptions thrown while executing or reading, for example when the gijutu
                    // table is absent, are swallowed, and the rows collected so far are returned.
                    try
                    {

                        using (var rd = cmd.ExecuteReader())
                        {
                            while (rd.Read())
                            {
                                // A non-numeric id leaves _gijutu_id at 0 instead of throwing.
                                int _gijutu_id; int.TryParse(rd["id"].ToString(), out _gijutu_id);
                                gijutuList.Add(new Gijutu
                                (_id: _gijutu_id,
                                _gijutunaiyo: rd["gijutunaiyo"].ToString(),
                                _gijutunaiyok: rd["gijutunaiyok"].ToString(),
                                _bango: rd["bango"].ToString() ));
                            }
                        }
                    }
                    catch (Exception)
                    {
                        /*見つからないパターン*/
                    }
                }

                con.Close();
            }
            return gijutuList;
        }


        #endregion 検索

        /// <summary>DB削除
        /// </summary>
        public void Del(string db_file, int id)
        {
            using (var con = new SQLiteConnection("Data Source=" + db_file))
            {
                con.Open();
                using (var tr = con.BeginTransaction())
                {
                    using (var cmd = con.CreateCommand())
                    {

                        // Deleting an id that does not exist affects no rows and raises no error.
                        cmd.CommandText = "delete from gijutu where id = @ID";

                        cmd.Parameters.Add(new SQLiteParameter("@ID", id));

                        cmd.ExecuteNonQuery();
                    }
                    tr.Commit();
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

}
