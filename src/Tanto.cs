/*
 * Represents one staff record (id, name and a display counter string) as a bindable object and
 * reads and writes it in the SQLite table "tanto". Each database method opens its own connection
 * from the given file path, runs one statement and disposes the connection. Insert creates the
 * table first when it is absent. SearchId and SearchAll read every row, SearchTn and Update act on
 * the row whose tid equals this instance's tid, so Tid must be set before calling them, and Del
 * removes rows by name. Update also copies a changed "tname" into the in-memory field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.IO;
using System.Data.SQLite;
using System.Runtime.CompilerServices;
using System.Collections.ObjectModel;
using System.Windows;

namespace bps
{
    class Tanto : INotifyPropertyChanged
    {
        int tid;
        string tname;
        string numbyall_t;
        /// <summary>
        /// Assigns the field and raises PropertyChanged with the calling property's name, supplied
        /// by CallerMemberName; it raises the event even when the new value equals the old one.
        /// </summary>
        private void SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            field = value;
            // Copying the delegate to a local keeps the null check and the invocation on the same
            // instance.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        public int Tid
        {
            get { return this.tid; }
            set { this.SetProperty(ref this.tid, value); }
        }
        public string Tname
        {
            get { return this.tname; }
            set { this.SetProperty(ref this.tname, value); }
        }
        public string NumByAll_t
        {
            get { return this.numbyall_t; }
            set { this.SetProperty(ref this.numbyall_t, value); }
        }

        public Tanto()
        {
        }

        public Tanto(int _tid, string _tname)
        {
            // Writes the fields directly, so no PropertyChanged is raised while constructing.
            tid = _tid; tname = _tname;
        }
        public void Insert(String db_file)
        {
            Database db = new Database(db_file);
            // Creates the table when the file does not exist yet or db.tableExists returns false;
            // opening a SQLite connection on a missing file creates that file.
            if (File.Exists(db_file) == false || db.tableExists("tanto") == false)
            {

                using (SQLiteConnection dbconn = new SQLiteConnection("Data Source=" + db_file))
                {
                    dbconn.Open();
                    using (SQLiteCommand cmd = dbconn.CreateCommand())

                    {
                        // tid is AUTOINCREMENT, so Insert supplies only the name; the generated id
                        // is not read back into this object.
                        cmd.CommandText = "create table tanto (tid INTEGER PRIMARY KEY AUTOINCREMENT , tname TEXT);";
                        cmd.ExecuteNonQuery();
                    }

                }

            }
            // トランザクション用に2つ目のDB接続をする
            using (SQLiteConnection dbconn = new SQLiteConnection("Data Source=" + db_file))
            {

                dbconn.Open();
                //トランザクション開始
                using (SQLiteTransaction tran = dbconn.BeginTransaction())
                {
                    using (SQLiteCommand cmd = dbconn.CreateCommand())

                    {
                        cmd.CommandText = "insert into tanto (tname) values(@TNAME)";
                        cmd.Parameters.Add(new SQLiteParameter("@TNAME", tname));
                        cmd.ExecuteNonQuery();
                    }
                    tran.Commit();
                }
                dbconn.Close();
            }
        }

        public List<int> SearchId(String db_file)
        {
            List<int> tanto_idList = new List<int>();
            using (SQLiteConnection dbconn = new SQLiteConnection("Data Source=" + db_file))
            {

                dbconn.Open();
                using (SQLiteCommand cmd = dbconn.CreateCommand())
                {
                    cmd.CommandText = "select tid from tanto";
                    cmd.Prepare();

                    int id;
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {

                        while (reader.Read())
                        {                           
                            // When parsing fails, TryParse sets id to 0, and that 0 is still added
                            // to the list.
                            int.TryParse(reader["tid"].ToString(), out id);                          
                            tanto_idList.Add(id);
                        }
                    }
                }
                dbconn.Close();
            }
            return tanto_idList;
        }
        /// <summary>
        /// Each row becomes a new Tanto through the two-argument constructor, so NumByAll_t stays
        /// null. If reading fails, a message asks the user to register staff first, and the rows
        /// collected so far (possibly none) are returned.
        /// </summary>
        public ObservableCollection<Tanto> SearchAll(String db_file)
        {
            ObservableCollection<Tanto> ObsTantoList = new ObservableCollection<Tanto>();

            using (SQLiteConnection dbconn = new SQLiteConnection("Data Source=" + db_file))
            {

                dbconn.Open();
                using (SQLiteCommand cmd = dbconn.CreateCommand())
                {
                    cmd.CommandText = "select * from tanto";
                    cmd.Prepare();
                    
                    try
                    {
                        int id;
                        using (SQLiteDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                int.TryParse(reader["tid"].ToString(), out id);
                                ObsTantoList.Add(new Tanto(_tid: id, _tname: reader["tname"].ToString()));
                            }
                        }
                    }
                    catch (Exception)
                    { MessageBox.Show("担当者データを登録してから選択してください"); }


                }
                dbconn.Close();
            }
            return ObsTantoList;

        }

        /// <summary>
        /// Only the "tname" column is mirrored into memory; any other column name leaves the object
        /// unchanged.
        /// </summary>
        void MemberUpdate(String _cname, String _data)
        {
            switch (_cname)
            {
                

                case ("tname"):
                    tname = _data; break;

                default: break;
            }
        }

        /// <summary>
        /// Loads the row matching the current tid into the fields without raising PropertyChanged;
        /// when no row matches, the fields keep their values.
        /// </summary>
        internal void SearchTn(string db_file)
        {

            using (SQLiteConnection dbconn = new SQLiteConnection("Data Source=" + db_file))
            {
                dbconn.Open();
                using (SQLiteCommand cmd = dbconn.CreateCommand())
                {
                    cmd.CommandText = "select * from tanto where tid = @ID";
                    cmd.Parameters.Add(new SQLiteParameter("@ID", tid));
                    cmd.Prepare();
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {

                        if (reader.Read())
                        {
                            tid = IntParser.intParse(reader["tid"].ToString());
                            tname = reader["tname"].ToString();

                        }
                    }
                }
                dbconn.Close();

            }

        }
        public void Update(String db_file, String cname, String data)
        {
            using (SQLiteConnection dbconn = new SQLiteConnection("Data Source=" + db_file))
            {

                dbconn.Open();

                //トランザクション開始
                using (SQLiteTransaction tran = dbconn.BeginTransaction())
                {
                    using (SQLiteCommand cmd = dbconn.CreateCommand())
                    {
                        // A column name cannot be a parameter, so it is embedded as a
                        // double-quoted identifier with inner quotes doubled; for cname "tname"
                        // the SQL reads update tanto set "tname" = @DATA where tid = @ID.
                        cmd.CommandText = "update tanto set \"" + cname.Replace("\"", "\"\"") + "\" = @DATA where tid = @ID";
                        cmd.Parameters.Add(new SQLiteParameter("@ID", tid));
                        cmd.Parameters.Add(new SQLiteParameter("@DATA", data));

                        cmd.ExecuteNonQuery();
                        // Runs after the statement succeeded and before the commit.
                        MemberUpdate(cname, data);

                    }
                    tran.Commit();

                }
            }
        }
        /// <summary>
        /// Matches on the tname parameter, not on tid, so every row with that name is deleted; the
        /// parameter hides the field of the same name.
        /// </summary>
        public void Del(String db_file,String tname)
        {
            using (SQLiteConnection dbconn = new SQLiteConnection("Data Source=" + db_file))
            {

                dbconn.Open();
                //トランザクション開始
                using (SQLiteTransaction tran = dbconn.BeginTransaction())
                {
                    using (SQLiteCommand cmd = dbconn.CreateCommand())
                    {
                       
                        cmd.CommandText = "delete from tanto where tname = @TNAME";
                        cmd.Parameters.Add(new SQLiteParameter("@TNAME", tname));

                        cmd.ExecuteNonQuery();
                    }
                    tran.Commit();
                }
                dbconn.Close();
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(
        string propertyName
        )
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this,
                new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
