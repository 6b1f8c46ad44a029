/*
 * Stores and reads records of a shohin table in a SQLite file, and wraps each record as a bindable
 * object. Insert first creates the table if it is not there, then adds the object's own three text
 * fields as a new row and lets SQLite assign id. SearchAll reads back every row whose bango
 * matches into an ObservableCollection of new Shohin objects, and Del removes one row by id. Each
 * method opens and closes its own connection from the file path it is given, so calls share no
 * state except the object's fields.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

namespace bps
{
    class Shohin : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Stores the value, then raises PropertyChanged with the given name on every call, even
        /// when the new value equals the old one. The handler is copied to a local first, so a
        /// listener removed between the null check and the call cannot cause a null reference.
        /// </summary>
        private void SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            field = value;
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public int Id
        {
            get { return id; }
            set
            {
                this.SetProperty(ref id, value, "Id");
            }
        }

        public string Shohinnaiyo
        {
            get { return shohinnaiyo; }
            set
            {
                this.SetProperty(ref shohinnaiyo, value, "Shohinnaiyo");
            }
        }

        public string Shohinnaiyot
        {
            get { return shohinnaiyot; }
            set
            {
                this.SetProperty(ref shohinnaiyot, value, "Shohinnaiyot");
            }
        }

        public string Bango
        {
            get { return bango; }
            set
            {
                this.SetProperty(ref bango, value, "Bango");
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public Shohin()
        {
        }

        /// <summary>
        /// Assigns the backing fields directly rather than through the properties, so building an
        /// object here raises no PropertyChanged; SearchAll uses this constructor for each row it
        /// reads.
        /// </summary>
        public Shohin(int _id, string _shohinnaiyo,  string _shohinnaiyot,string _bango)
        {
            id = _id;
            shohinnaiyo = _shohinnaiyo;
            shohinnaiyot = _shohinnaiyot;
            bango = _bango;
        }

        public void Insert(string db_file)
        {


            string sql;
            Database db = new Database(db_file);

            // The create step runs when the file does not exist yet or when db.tableExists returns
            // false for shohin. Opening a connection to a new path creates the file, so the first
            // Insert builds both the file and the table before adding the row.
            if (!System.IO.File.Exists(db_file) || !db.tableExists("shohin"))
            {


                using (SQLiteConnection cn = new SQLiteConnection("Data Source=" + db_file))
                {
                    cn.Open();

                    using (SQLiteCommand cmd = cn.CreateCommand())
                    {
                        // AUTOINCREMENT stops SQLite from reusing an id after Del removes the
                        // highest row, so ids stay unique over the table's life.
                        sql = "create table shohin " +
                               "(id INTEGER PRIMARY KEY AUTOINCREMENT " +
                               ", shohinnaiyo TEXT" +
                               ", shohinnaiyot TEXT" +
                               ",  bango TEXT" +
                                ");";

                        cmd.CommandText = sql;
                        cmd.ExecuteNonQuery();
                    }

                }
            }
            using (SQLiteConnection cn = new SQLiteConnection("Data Source=" + db_file))
            {
                cn.Open();

                using (SQLiteTransaction tr = cn.BeginTransaction())
                {
                    using (SQLiteCommand cmd = cn.CreateCommand())
                    {
                        // id is left out so SQLite assigns it; the new id is not read back, so
                        // this object's Id is unchanged after Insert.
                        sql = "insert into shohin (shohinnaiyo,shohinnaiyot,bango) values(@SHOHINNAIYO, @SHOHINNAIYOT, @BANGO)";


                        cmd.CommandText = sql;
                        // A null field is stored as an empty string, so this path never writes
                        // NULL into these columns.
                        cmd.Parameters.Add(new SQLiteParameter("@SHOHINNAIYO", shohinnaiyo ?? ""));
                        cmd.Parameters.Add(new SQLiteParameter("@SHOHINNAIYOT", shohinnaiyot ?? ""));
                        cmd.Parameters.Add(new SQLiteParameter("@BANGO", bango ?? ""));

                        cmd.ExecuteNonQuery();
                    }

                    tr.Commit();
                }

                cn.Close();
            }
        }
        public ObservableCollection<Shohin> SearchAll(string db_file, string bango)
        {
            ObservableCollection<Shohin> code_m = new ObservableCollection<Shohin>();
            using (SQLiteConnection cn = new SQLiteConnection("Data Source=" + db_file))
            {
                string sql;

                cn.Open();

                using (SQLiteCommand cmd = cn.CreateCommand())
                {
                    // Only rows whose bango equals the argument exactly are returned; a null
                    // argument is matched as an empty string, the same value Insert stores for a
                    // null.
                    sql = "select * from shohin where bango=@BANGO";

                    cmd.CommandText = sql;
                    cmd.Parameters.Add(new SQLiteParameter("@BANGO", bango ?? ""));
                    cmd.Prepare();

                    // Any exception while reading is caught here and ignored, and the method
                    // returns whatever rows it added before the failure, possibly none.
                    try
                    {
                        using (SQLiteDataReader data_reader = cmd.ExecuteReader())
                        {
                            while (data_reader.Read() == true)
                            {
                                int m_id;
                                // If the id text cannot be parsed, TryParse leaves m_id at 0.
                                int.TryParse(data_reader["id"].ToString(), out m_id);
                                code_m.Add(new Shohin(
                                    _id: m_id,
                                    _shohinnaiyo: data_reader["shohinnaiyo"].ToString(),
                                    _shohinnaiyot: data_reader["shohinnaiyot"].ToString(),
                                    _bango: data_reader["bango"].ToString())
                                    );
                            }

                        }
                    }

                    catch (Exception)
                    {
                    }
                }
                cn.Close();
            }
            return code_m;

        }
        public void Del(string db_file,int id)

        {
            using (SQLiteConnection cn = new SQLiteConnection("Data Source=" + db_file))
            {

                cn.Open();

                using (SQLiteTransaction tr = cn.BeginTransaction())
                {
                    string sql; //SQL文用変数

                    using (SQLiteCommand cmd = cn.CreateCommand())
                    {
                        // Deleting an id that has no row changes nothing and raises no error; the
                        // transaction wraps this single statement.
                        sql = "delete from shohin where id = @ID";

                        // SQL文をセットし、パラメータをセットする
                        cmd.CommandText = sql;
                        cmd.Parameters.Add(new SQLiteParameter("@ID", id));

                        cmd.ExecuteNonQuery();
                    }
                    tr.Commit();
                }
            }
        }

        //パーソナルフィールド
        private int id;
        private string shohinnaiyo;
        private string shohinnaiyot;
        private string bango;
    }
}
