/*
 * Maps rows of a SQLite customer table onto a bindable object and holds the queries that read,
 * insert, update and delete those rows. Property setters raise PropertyChanged. The constructors
 * and every database method assign the backing fields directly, so loading or saving raises no
 * event. A row has two numbers: nid is the autoincrement key that SearchCs, Del and Update select
 * by and that Insert reads back, and id is a plain column used for ordering, ranges and numeric
 * search. Every method opens its own connection to the file path it is given. The read methods
 * catch failures and show a message box, while Insert, Del and Update let exceptions reach the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace bps
{
    /// <summary>
    /// Instances play two roles: a single customer whose fields bind to a view, and a query object
    /// whose Srch or nid drives a search, delete or update. The list searches return new instances
    /// built with the full constructor rather than filling this one.
    /// </summary>
    public class Customer : INotifyPropertyChanged
    {
        /// <summary>
        /// Column names that Update accepts, compared after lower-casing the caller's name. Update
        /// builds its SQL text by concatenation because a column name cannot be a parameter, and
        /// this check limits which names can reach that text. It has twenty-one entries, one for
        /// each column the table is created with.
        /// </summary>
        private static readonly string[] columnNames = { "id", "hurigana", "name", "shokugyo", "shumi", "seibetu", "raitendoki", "yubinbango", "jusho1", "jusho2", "jusho3", "tel1", "tel2", "email", "tanjobi", "biko", "yobi1", "yobi2", "raitenyotei", "kubun", "nid" };

        /// <summary>
        /// Plain INTEGER column with no uniqueness rule in the schema. Insert writes it either from
        /// this field or as max(id)+1, the id range searches and range delete filter on it, and a
        /// numeric search text is matched against it.
        /// </summary>
        private int id;
        /// <summary>
        /// Autoincrement primary key of the row. Insert sets it from the database after writing,
        /// and SearchCs, Del and Update use it to choose their row, so it must be loaded or set
        /// before calling them.
        /// </summary>
        private int nid;
        private string hurigana;
        private string name;
        private string shokugyo;
        private string shumi;
        private string seibetu;
        private string raitendoki;
        private string yubinbango;
        private string jusho1;
        private string jusho2;
        private string jusho3;
        private string tel1;
        private string tel2;
        private string email;
        private string tanjobi;
        private string biko;
        private string yobi1;
        private string yobi2;
        private string raitenyotei;
        private string kubun;
        /// <summary>
        /// Search text, not a column. Search, SearchP and the one-argument SearchId read it to pick
        /// one of three filters, and only the setter and the one-argument constructor assign it.
        /// </summary>
        private string srch;
        /// <summary>
        /// No query in this class reads or writes this value; it is carried only through the
        /// NumByAll property.
        /// </summary>
        private string numbyall;

        /// <summary>フィールドに値をセットしてPropertyChangedイベントを発生させます。</summary>
        /// <typeparam name="T">フィールド型。</typeparam>
        /// <param name="field">フィールドへの参照。</param>
        /// <param name="value">設定する値。</param>
        /// <param name="propertyName">プロパティ名。設定しない場合はCallerMemberNameにより自動設定されます。</param>
        private void SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // The field is assigned and the event raised on every call, even when the new value
            // equals the old one, so a bound view refreshes on each assignment.
            field = value;
            // The null-conditional call skips the event when nothing is subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Each property here stores through SetProperty, so a set raises PropertyChanged under the
        /// property's own name via CallerMemberName. Getters return the field and do no other work.
        /// </summary>
        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                this.SetProperty(ref this.id, value);
            }
        }

        /// <summary>
        /// Setting Nid retargets the row that SearchCs, Del and Update work on; it does not load
        /// anything by itself.
        /// </summary>
        public int Nid
        {
            get
            {
                return nid;
            }
            set
            {
                this.SetProperty(ref this.nid, value);
            }
        }

        public string Hurigana
        {
            get
            {
                return hurigana;
            }
            set
            {
                this.SetProperty(ref this.hurigana, value);
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                this.SetProperty(ref this.name, value);
            }
        }

        public string Shokugyo
        {
            get
            {
                return shokugyo;
            }
            set
            {
                this.SetProperty(ref this.shokugyo, value);
            }
        }

        public string Shumi
        {
            get
            {
                return shumi;
            }
            set
            {
                this.SetProperty(ref this.shumi, value);
            }
        }

        public string Seibetu
        {
            get
            {
                return seibetu;
            }
            set
            {
                this.SetProperty(ref this.seibetu, value);
            }
        }

        public string Raitendoki
        {
            get
            {
                return raitendoki;
            }
            set
            {
                this.SetProperty(ref this.raitendoki, value);
            }
        }

        public string Yubinbango
        {
            get
            {
                return yubinbango;
            }
            set
            {
                this.SetProperty(ref this.yubinbango, value);
            }
        }

        public string Jusho1
        {
            get
            {
                return jusho1;
            }
            set
            {
                this.SetProperty(ref this.jusho1, value);
            }
        }

        public string Jusho2
        {
            get
            {
                return jusho2;
            }
            set
            {
                this.SetProperty(ref this.jusho2, value);
            }
        }

        public string Jusho3
        {
            get
            {
                return jusho3;
            }
            set
            {
                this.SetProperty(ref this.jusho3, value);
            }
        }

        public string Tel1
        {
            get
            {
                return tel1;
            }
            set
            {
                this.SetProperty(ref this.tel1, value);
            }
        }

        public string Tel2
        {
            get
            {
                return tel2;
            }
            set
            {
                this.SetProperty(ref this.tel2, value);
            }
        }

        public string Email
        {
            get
            {
                return email;
            }
            set
            {
                this.SetProperty(ref this.email, value);
            }
        }

        /// <summary>
        /// Holds the text as stored. SearchCs rewrites it to year/month/day form or to an empty
        /// string, while the list searches copy the column text unchanged.
        /// </summary>
        public string Tanjobi
        {
            get
            {
                return tanjobi;
            }
            set
            {
                this.SetProperty(ref this.tanjobi, value);
            }
        }

        public string Biko
        {
            get
            {
                return biko;
            }
            set
            {
                this.SetProperty(ref this.biko, value);
            }
        }

        public string Yobi1
        {
            get
            {
                return yobi1;
            }
            set
            {
                this.SetProperty(ref this.yobi1, value);
            }
        }

        public string Yobi2
        {
            get
            {
                return yobi2;
            }
            set
            {
                this.SetProperty(ref this.yobi2, value);
            }
        }

        public string Raitenyotei
        {
            get
            {
                return raitenyotei;
            }
            set
            {
                this.SetProperty(ref this.raitenyotei, value);
            }
        }

        public string Kubun
        {
            get
            {
                return kubun;
            }
            set
            {
                this.SetProperty(ref this.kubun, value);
            }
        }

        /// <summary>
        /// Assigning new text and then calling one of the parameterless searches runs a new query;
        /// nothing here reruns a search automatically.
        /// </summary>
        public string Srch
        {
            get
            {
                return srch;
            }
            set
            {
                this.SetProperty(ref this.srch, value);
            }
        }

        /// <summary>
        /// Raises PropertyChanged like the other properties; no database method touches this value.
        /// </summary>
        public string NumByAll
        {
            get
            {
                return numbyall;
            }
            set
            {
                this.SetProperty(ref this.numbyall, value);
            }
        }

        /// <summary>
        /// Leaves every string field null and both numbers zero. A null Srch is not the empty case
        /// in the searches: it falls through to the text branch.
        /// </summary>
        public Customer() { }

        /// <summary>
        /// Builds a query object. Only the search text is set, directly, so no event fires. An
        /// empty string lists every row.
        /// </summary>
        public Customer(string srch_)
        {
            srch = srch_;
        }

        /// <summary>
        /// Copies each argument into its field without going through the properties, so a fresh
        /// object raises no events. The list searches use this constructor to turn each result row
        /// into an object.
        /// </summary>
        public Customer(int _id, string _hurigana, string _name, string _shokugyo, string _shumi, string _seibetu, string _raitendoki, string _yubinbango, string _jusho1, string _jusho2, string _jusho3, string _tel1, string _tel2, string _email, string _tanjobi, string _biko, string _yobi1, string _yobi2, string _raitenyotei, string _kubun, int _nid)
        {
            id = _id;
            hurigana = _hurigana;
            name = _name;
            shokugyo = _shokugyo;
            shumi = _shumi;
            seibetu = _seibetu;
            raitendoki = _raitendoki;
            yubinbango = _yubinbango;
            jusho1 = _jusho1;
            jusho2 = _jusho2;
            jusho3 = _jusho3;
            tel1 = _tel1;
            tel2 = _tel2;
            email = _email;
            tanjobi = _tanjobi;
            biko = _biko;
            yobi1 = _yobi1;
            yobi2 = _yobi2;
            raitenyotei = _raitenyotei;
            kubun = _kubun;
            nid = _nid;
        }

        /// <summary>
        /// Writes this object as a new row. The table is created first when the file or the table
        /// is missing. Then, in one transaction, the row is inserted and its new nid is read back
        /// into this object. With idon true the stored id is this object's id; otherwise it is one
        /// more than the largest id in the table. Exceptions are not caught here.
        /// </summary>
        public void Insert(string db_file, bool idon)
        {
            // The helper is consulted only for its table check; the writes use their own
            // connections below.
            Database db = new Database(db_file);

            // The file test runs first and short-circuits, so a missing file skips the table check
            // and goes straight to creating the table. Opening the connection below creates the
            // file along with the table.
            if (!File.Exists(db_file) || !db.tableExists("customer"))
            {
                // This connection only creates the table and is disposed before the insert
                // connection opens, so table creation and the insert never share a transaction.
                using (SQLiteConnection con = new SQLiteConnection("Data Source=" + db_file))
                {
                    con.Open();
                    using (SQLiteCommand command = con.CreateCommand())
                    {
                        // nid is INTEGER PRIMARY KEY AUTOINCREMENT, so it is SQLite's rowid alias
                        // and gets a new value on each insert that is never reused after a delete.
                        // id is a plain INTEGER that can repeat.
                        command.CommandText = "create table customer(id INTEGER , hurigana TEXT,name TEXT,shokugyo TEXT,shumi TEXT,seibetu TEXT,raitendoki TEXT,yubinbango TEXT,jusho1 TEXT,jusho2 TEXT,jusho3 TEXT,tel1 TEXT,tel2 TEXT,email TEXT,tanjobi TEXT,biko TEXT,yobi1 TEXT,yobi2 TEXT,raitenyotei TEXT,kubun TEXT,nid INTEGER PRIMARY KEY AUTOINCREMENT);";
                        // Runs in autocommit mode, so the new table stays even if the insert that
                        // follows fails.
                        command.ExecuteNonQuery();
                    }
                }
            }

            // A second connection does the insert and the read-back, so both happen inside one
            // transaction on the same connection.
            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + db_file))
            {
                cnn.Open();
                // Everything from here to the commit, including the nid read-back, forms one
                // transaction on cnn.
                using (SQLiteTransaction transaction = cnn.BeginTransaction())
                {
                    using (SQLiteCommand command = cnn.CreateCommand())
                    {
                        // The id column is always in the column list; only the value placed before
                        // the parameters changes between the two branches.
                        string strid = "id,";
                        string strval = "";
                        // Example: with idon false and ids 4, 9 and 12 in the table, Maxidp1
                        // returns "13" and the row is stored with id 13. Maxidp1 runs on its own
                        // connection, outside this transaction.
                        if (idon)
                        {
                            // id is an int, so its decimal text goes into the statement directly,
                            // while every text column goes in as a parameter.
                            strval = id.ToString() + ",";
                        }
                        else
                        {
                            // Maxidp1 returns text, so its result is concatenated into the
                            // statement the same way as the numeric id.
                            strval = Maxidp1(db_file) + ",";
                        }
                        // nid is left out of the column list so SQLite assigns it. The nineteen
                        // parameters below must match the placeholders by name.
                        command.CommandText = "insert into customer (" + strid + "hurigana,name,shokugyo,shumi,seibetu,raitendoki,yubinbango,jusho1,jusho2,jusho3,tel1,tel2,email,tanjobi,biko,yobi1,yobi2,raitenyotei,kubun) values(" + strval + "@HURIGANA, @NAME, @SHOKUGYO, @SHUMI, @SEIBETU, @RAITENDOKI, @YUBINBANGO, @JUSHO1, @JUSHO2, @JUSHO3, @TEL1, @TEL2, @EMAIL, @TANJOBI, @BIKO, @YOBI1, @YOBI2, @RAITENYOTEI, @KUBUN)";
                        command.Parameters.Add(new SQLiteParameter("@HURIGANA", hurigana));
                        command.Parameters.Add(new SQLiteParameter("@NAME", name));
                        command.Parameters.Add(new SQLiteParameter("@SHOKUGYO", shokugyo));
                        command.Parameters.Add(new SQLiteParameter("@SHUMI", shumi));
                        command.Parameters.Add(new SQLiteParameter("@SEIBETU", seibetu));
                        command.Parameters.Add(new SQLiteParameter("@RAITENDOKI", raitendoki));
                        command.Parameters.Add(new SQLiteParameter("@YUBINBANGO", yubinbango));
                        command.Parameters.Add(new SQLiteParameter("@JUSHO1", jusho1));
                        command.Parameters.Add(new SQLiteParameter("@JUSHO2", jusho2));
                        command.Parameters.Add(new SQLiteParameter("@JUSHO3", jusho3));
                        command.Parameters.Add(new SQLiteParameter("@TEL1", tel1));
                        command.Parameters.Add(new SQLiteParameter("@TEL2", tel2));
                        command.Parameters.Add(new SQLiteParameter("@EMAIL", email));
                        command.Parameters.Add(new SQLiteParameter("@TANJOBI", tanjobi));
                        command.Parameters.Add(new SQLiteParameter("@BIKO", biko));
                        command.Parameters.Add(new SQLiteParameter("@YOBI1", yobi1));
                        command.Parameters.Add(new SQLiteParameter("@YOBI2", yobi2));
                        command.Parameters.Add(new SQLiteParameter("@RAITENYOTEI", raitenyotei));
                        command.Parameters.Add(new SQLiteParameter("@KUBUN", kubun));
                        // Executes the insert. Other connections cannot see the row until the
                        // commit below.
                        command.ExecuteNonQuery();

                        // The insert's parameters are cleared before the command is reused, so the
                        // read-back statement carries no leftover bindings.
                        command.Parameters.Clear();
                        // last_insert_rowid() belongs to the connection, so this must run on the
                        // same connection right after the insert. Because nid is the rowid alias,
                        // the row found is the one just written.
                        command.CommandText = "select * from customer where rowid = last_insert_rowid()";
                        // Prepare compiles the read-back statement on the same connection before
                        // it runs.
                        command.Prepare();
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            // If no row comes back, nid keeps whatever value it had before the
                            // call.
                            if (reader.Read())
                            {
                                // Only nid is copied back, directly into the field, so no
                                // PropertyChanged fires for Nid. When idon is false, the id stored
                                // in the row is not copied into this object.
                                nid = IntParser.intParse(reader["nid"].ToString());
                            }
                        }
                    }
                    // Commit follows the read-back. If any step above throws, the transaction is
                    // disposed uncommitted and the insert is rolled back.
                    transaction.Commit();
                }
                cnn.Close();
            }
        }

        /// <summary>
        /// Returns the next id as text: the table's largest id plus one. Example: a maximum of 41
        /// gives "42". If executing or reading the query throws, or the conversion of the maximum
        /// throws, the result is "1".
        /// </summary>
        private string Maxidp1(string db_file)
        {
            string nextId = "";
            // Opens a separate connection on each call. When Insert calls it, it runs after Insert
            // has begun its transaction but before anything has been written in it.
            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + db_file))
            {
                cnn.Open();
                using (SQLiteCommand command = cnn.CreateCommand())
                {
                    // An aggregate query returns exactly one row even on an empty table, where
                    // max(id) is NULL.
                    command.CommandText = "select max(id) from customer";
                    command.Prepare();
                    try
                    {
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                try
                                {
                                    // The column is looked up by its expression text, since the
                                    // query gives it no alias. A conversion exception lands in the
                                    // inner catch.
                                    nextId = (IntParser.intParse(reader["max(id)"].ToString()) + 1).ToString();
                                }
                                catch (Exception)
                                {
                                    nextId = "1";
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // The outer catch covers failures while executing or reading, and gives
                        // the same "1" as a conversion failure.
                        nextId = "1";
                    }
                }
                cnn.Close();
            }
            // nextId stays empty only if the reader returns no row.
            return nextId;
        }
        /// <summary>
        /// Loads the row whose nid matches this object's nid into the fields, without raising
        /// PropertyChanged. If no row matches, the fields keep their values.
        /// </summary>
        public void SearchCs(string db_file)
        {
            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + db_file))
            {
                cnn.Open();
                using (SQLiteCommand command = cnn.CreateCommand())
                {
                    // The key comes from the nid field, so Nid must be set before this call.
                    command.CommandText = "select * from customer where nid = @ID";
                    command.Parameters.Add(new SQLiteParameter("@ID", nid));
                    command.Prepare();
                    try
                    {
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            // Only the first row is used; nid is unique, so there can be at most
                            // one.
                            if (reader.Read())
                            {
                                // Fields are assigned in the order below. If a conversion throws
                                // partway, the fields already set keep their new values, the later
                                // ones keep their old values, and the catch shows the message.
                                id = IntParser.intParse(reader["id"].ToString());
                                hurigana = reader["hurigana"].ToString();
                                name = reader["name"].ToString();
                                shokugyo = reader["shokugyo"].ToString();
                                shumi = reader["shumi"].ToString();
                                seibetu = reader["seibetu"].ToString();
                                raitendoki = reader["raitendoki"].ToString();
                                yubinbango = reader["yubinbango"].ToString();
                                jusho1 = reader["jusho1"].ToString();
                                jusho2 = reader["jusho2"].ToString();
                                jusho3 = reader["jusho3"].ToString();
                                tel1 = reader["tel1"].ToString();
                                tel2 = reader["tel2"].ToString();
                                email = reader["email"].ToString();
                                raitenyotei = reader["raitenyotei"].ToString();
                                kubun = reader["kubun"].ToString();
                                try
                                {
                                    // The stored text is parsed with the current culture and
                                    // rewritten as year/month/day. In a custom format string the
                                    // slash becomes the culture's date separator. Empty or
                                    // unparsable text gives an empty string rather than an error.
                                    tanjobi = DateTime.Parse(reader["tanjobi"].ToString()).ToString("yyyy/MM/dd");
                                }
                                catch (Exception)
                                {
                                    tanjobi = "";
                                }
                                biko = reader["biko"].ToString();
                                yobi1 = reader["yobi1"].ToString();
                                yobi2 = reader["yobi2"].ToString();
                                // nid is reassigned from the row and equals the value that
                                // selected it.
                                nid = IntParser.intParse(reader["nid"].ToString());
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Any failure while executing or reading ends here with a message box, and
                        // the method then returns normally.
                        MessageBox.Show("顧客データ未登録");
                    }
                }
                cnn.Close();
            }
        }

        /// <summary>
        /// Returns the nid of each matching row in ascending id order, choosing the filter from
        /// Srch. Numeric text matches an equal id or a yubinbango containing the text. Empty text
        /// matches every row. Any other text is a substring match over fifteen text columns.
        /// </summary>
        public List<int> SearchId(string db_file)
        {
            // Starts empty and is returned empty when nothing matches, so the caller always
            // receives a list.
            List<int> result = new List<int>();
            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + db_file))
            {
                cnn.Open();

                using (SQLiteCommand command = cnn.CreateCommand())
                {
                    int i;
                    // int.TryParse accepts a sign and surrounding whitespace. So " 12 " searches
                    // id 12 and yubinbango containing " 12 ", and "-3" searches id -3. A null Srch
                    // fails this test and the next one and reaches the text branch.
                    if (int.TryParse(srch, out i))
                    {
                        command.CommandText = "select nid from customer where id = @ID or yubinbango like @YUBINBANGO order by id ";
                        command.Parameters.Add(new SQLiteParameter("@ID", i));
                        command.Parameters.Add(new SQLiteParameter("@YUBINBANGO", "%" + srch + "%"));
                    }
                    else if (srch == "")
                    {
                        // The empty branch binds no parameters and lists every row by ascending
                        // id.
                        command.CommandText = "select nid from customer order by id ";
                    }
                    else
                    {
                        // yubinbango, tanjobi, raitenyotei and kubun are not searched here. SQLite
                        // LIKE ignores case only for ASCII letters, and a % or _ typed in Srch
                        // acts as a wildcard. With a null Srch each pattern becomes "%%", which
                        // matches any non-NULL value.
                        command.CommandText = "select nid from customer where hurigana like @HURIGANA or name like @NAME or shokugyo like @SHOKUGYO or shumi like @SHUMI or seibetu like @SEIBETU or raitendoki like @RAITENDOKI  or jusho1 like @JUSHO1 or jusho2 like @JUSHO2 or jusho3 like @JUSHO3 or tel1 like @TEL1 or tel2 like @TEL2 or email like @EMAIL or biko like @BIKO or yobi1 like @YOBI1 or yobi2 like @YOBI2 order by id ";
                        command.Parameters.Add(new SQLiteParameter("@HURIGANA", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@NAME", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@SHOKUGYO", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@SHUMI", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@SEIBETU", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@RAITENDOKI", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@JUSHO1", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@JUSHO2", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@JUSHO3", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@TEL1", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@TEL2", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@EMAIL", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@BIKO", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@YOBI1", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@YOBI2", "%" + srch + "%"));
                    }
                    // Prepare runs outside the try, so a failure there reaches the caller instead
                    // of the message box.
                    command.Prepare();
                    try
                    {
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            // One nid is added per row, in the order the query returned them.
                            while (reader.Read())
                            {
                                // i is reused from the filter step. A nid text that does not parse
                                // sets it to 0, and that 0 is still added.
                                int.TryParse(reader["nid"].ToString(), out i);
                                result.Add(i);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // After a failure the message is shown, and the nids read so far are still
                        // returned.
                        MessageBox.Show("顧客データ未登録");
                    }
                }
                cnn.Close();
            }
            return result;
        }

        /// <summary>
        /// Returns the distinct nid of customers with at least one reception row whose raitenbi
        /// lies between fr and to, both ends inclusive, in ascending customer id order. The bounds
        /// are bound as strings, so the comparison follows how raitenbi is stored.
        /// </summary>
        public List<int> SearchId(string db_file, string fr, string to)
        {
            List<int> result = new List<int>();
            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + db_file))
            {
                cnn.Open();

                using (SQLiteCommand command = cnn.CreateCommand())
                {


                    // The join links reception.kokyakunid to customer.nid. distinct keeps one nid
                    // per customer, however many reception rows fall in range.
                    command.CommandText = "select distinct nid from reception A , customer B where A.raitenbi >= @FROM and A.raitenbi <= @TO  and A.kokyakunid = B.nid order by B.id ";
                    command.Parameters.Add(new SQLiteParameter("@FROM", fr));
                    command.Parameters.Add(new SQLiteParameter("@TO", to));
                    command.Prepare();
                    try
                    {
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                int i;
                                // An unparsable nid gives 0 here as well, and that 0 is added.
                                int.TryParse(reader["nid"].ToString(), out i);
                                result.Add(i);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("顧客または受付データ未登録");
                    }
                }
                cnn.Close();
            }
            return result;
        }

        /// <summary>
        /// Returns full objects for the same three Srch filters as SearchId, with the highest id
        /// first. Each object is built through the constructor, so building the list raises no
        /// property events. tanjobi is copied as stored rather than normalised as in SearchCs.
        /// </summary>
        public ObservableCollection<Customer> Search(string db_file)
        {
            // ObservableCollection lets a bound list react to later Add or Remove calls; here it
            // is filled completely before being returned.
            ObservableCollection<Customer> customerList = new ObservableCollection<Customer>();

            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + db_file))
            {
                cnn.Open();

                using (SQLiteCommand command = cnn.CreateCommand())
                {
                    int i;
                    if (int.TryParse(srch, out i))
                    {
                        // Same numeric branch as SearchId; only the ordering is reversed.
                        command.CommandText = "select * from customer where id = @ID  or yubinbango like @YUBINBANGO order by id desc";
                        command.Parameters.Add(new SQLiteParameter("@ID", i));
                        command.Parameters.Add(new SQLiteParameter("@YUBINBANGO", "%" + srch + "%"));
                    }
                    else if (srch == "")
                    {
                        // An empty Srch lists every customer, highest id first.
                        command.CommandText = "select * from customer order by id desc";
                    }
                    else
                    {
                        command.CommandText = "select * from customer where hurigana like @HURIGANA or name like @NAME or shokugyo like @SHOKUGYO or shumi like @SHUMI or seibetu like @SEIBETU or raitendoki like @RAITENDOKI  or jusho1 like @JUSHO1 or jusho2 like @JUSHO2 or jusho3 like @JUSHO3 or tel1 like @TEL1 or tel2 like @TEL2 or email like @EMAIL or biko like @BIKO or yobi1 like @YOBI1 or yobi2 like @YOBI2 order by id desc";
                        command.Parameters.Add(new SQLiteParameter("@HURIGANA", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@NAME", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@SHOKUGYO", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@SHUMI", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@SEIBETU", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@RAITENDOKI", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@JUSHO1", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@JUSHO2", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@JUSHO3", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@TEL1", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@TEL2", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@EMAIL", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@BIKO", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@YOBI1", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@YOBI2", "%" + srch + "%"));
                    }
                    command.Prepare();
                    try
                    {
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                int id;
                                // A missing or non-numeric id becomes 0. These locals shadow the
                                // fields, so this object's own id and nid are untouched.
                                int.TryParse(reader["id"].ToString(), out id);

                                int nid;
                                int.TryParse(reader["nid"].ToString(), out nid);

                                // Each text column is taken as the ToString of its value, so a
                                // NULL column becomes an empty string.
                                customerList.Add( new Customer(_id: id,
                                                            _hurigana: reader["hurigana"].ToString(),
                                                            _name: reader["name"].ToString(),
                                                            _shokugyo: reader["shokugyo"].ToString(),
                                                            _shumi: reader["shumi"].ToString(),
                                                            _seibetu: reader["seibetu"].ToString(),
                                                            _raitendoki: reader["raitendoki"].ToString(),
                                                            _yubinbango: reader["yubinbango"].ToString(),
                                                            _jusho1: reader["jusho1"].ToString(),
                                                            _jusho2: reader["jusho2"].ToString(),
                                                            _jusho3: reader["jusho3"].ToString(),
                                                            _tel1: reader["tel1"].ToString(),
                                                            _tel2: reader["tel2"].ToString(),
                                                            _email: reader["email"].ToString(),
                                                            _tanjobi: reader["tanjobi"].ToString(),
                                                            _biko: reader["biko"].ToString(),
                                                            _yobi1: reader["yobi1"].ToString(),
                                                            _yobi2: reader["yobi2"].ToString(),
                                                            _raitenyotei: reader["raitenyotei"].ToString(),
                                                            _kubun: reader["kubun"].ToString(),
                                                            _nid: nid
                                                            ));
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // On failure the message appears, and the objects built so far are
                        // returned.
                        MessageBox.Show("顧客データ未登録");
                    }
                }
                cnn.Close();
            }
            return customerList;
        }

        /// <summary>
        /// Same filters and row mapping as Search, but in ascending id order.
        /// </summary>
        public ObservableCollection<Customer> SearchP(string db_file)
        {
            ObservableCollection<Customer> customerList = new ObservableCollection<Customer>();

            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + db_file))
            {
                cnn.Open();

                using (SQLiteCommand command = cnn.CreateCommand())
                {
                    int i;
                    if (int.TryParse(srch, out i))
                    {
                        command.CommandText = "select * from customer where id = @ID or yubinbango like @YUBINBANGO order by id ";
                        command.Parameters.Add(new SQLiteParameter("@ID", i));
                        command.Parameters.Add(new SQLiteParameter("@YUBINBANGO", "%" + srch + "%"));
                    }
                    else if (srch == "")
                    {
                        command.CommandText = "select * from customer order by id ";
                    }
                    else
                    {
                        command.CommandText = "select * from customer where hurigana like @HURIGANA or name like @NAME or shokugyo like @SHOKUGYO or shumi like @SHUMI or seibetu like @SEIBETU or raitendoki like @RAITENDOKI  or jusho1 like @JUSHO1 or jusho2 like @JUSHO2 or jusho3 like @JUSHO3 or tel1 like @TEL1 or tel2 like @TEL2 or email like @EMAIL or biko like @BIKO or yobi1 like @YOBI1 or yobi2 like @YOBI2 order by id ";
                        command.Parameters.Add(new SQLiteParameter("@HURIGANA", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@NAME", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@SHOKUGYO", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@SHUMI", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@SEIBETU", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@RAITENDOKI", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@JUSHO1", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@JUSHO2", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@JUSHO3", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@TEL1", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@TEL2", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@EMAIL", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@BIKO", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@YOBI1", "%" + srch + "%"));
                        command.Parameters.Add(new SQLiteParameter("@YOBI2", "%" + srch + "%"));
                    }
                    command.Prepare();
                    try
                    {
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                int id;
                                int.TryParse(reader["id"].ToString(), out id);

                                int nid;
                                int.TryParse(reader["nid"].ToString(), out nid);

                                customerList.Add(new Customer(_id: id,
                                                            _hurigana: reader["hurigana"].ToString(),
                                                            _name: reader["name"].ToString(),
                                                            _shokugyo: reader["shokugyo"].ToString(),
                                                            _shumi: reader["shumi"].ToString(),
                                                            _seibetu: reader["seibetu"].ToString(),
                                                            _raitendoki: reader["raitendoki"].ToString(),
                                                            _yubinbango: reader["yubinbango"].ToString(),
                                                            _jusho1: reader["jusho1"].ToString(),
                                                            _jusho2: reader["jusho2"].ToString(),
                                                            _jusho3: reader["jusho3"].ToString(),
                                                            _tel1: reader["tel1"].ToString(),
                                                            _tel2: reader["tel2"].ToString(),
                                                            _email: reader["email"].ToString(),
                                                            _tanjobi: reader["tanjobi"].ToString(),
                                                            _biko: reader["biko"].ToString(),
                                                            _yobi1: reader["yobi1"].ToString(),
                                                            _yobi2: reader["yobi2"].ToString(),
                                                            _raitenyotei: reader["raitenyotei"].ToString(),
                                                            _kubun: reader["kubun"].ToString(),
                                                            _nid: nid
                                                            ));
                            }
                        }
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("顧客データ未登録");
                    }
                }
                cnn.Close();
            }
            return customerList;
        }

        /// <summary>
        /// Returns rows whose id lies between from and to inclusive, highest id first. Example:
        /// from "10" and to "20" return ids 20 down to 10, and a from above to returns an empty
        /// list.
        /// </summary>
        public ObservableCollection<Customer> Search(string db_file, string from, string to)
        {
            ObservableCollection<Customer> customerList = new ObservableCollection<Customer>();

            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + db_file))
            {
                cnn.Open();

                using (SQLiteCommand command = cnn.CreateCommand())
                {
                    command.CommandText = "select * from customer where id >= @ID1 and id <= @ID2 order by id desc";
                    // The bounds are converted to int before binding, so the comparison with id is
                    // numeric.
                    command.Parameters.Add(new SQLiteParameter("@ID1", IntParser.intParse(from)));
                    command.Parameters.Add(new SQLiteParameter("@ID2", IntParser.intParse(to)));
                    command.Prepare();
                    try
                    {
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                int id;
                                int.TryParse(reader["id"].ToString(), out id);

                                int nid;
                                int.TryParse(reader["nid"].ToString(), out nid);

                                customerList.Add(new Customer(_id: id,
                                                            _hurigana: reader["hurigana"].ToString(),
                                                            _name: reader["name"].ToString(),
                                                            _shokugyo: reader["shokugyo"].ToString(),
                                                            _shumi: reader["shumi"].ToString(),
                                                            _seibetu: reader["seibetu"].ToString(),
                                                            _raitendoki: reader["raitendoki"].ToString(),
                                                            _yubinbango: reader["yubinbango"].ToString(),
                                                            _jusho1: reader["jusho1"].ToString(),
                                                            _jusho2: reader["jusho2"].ToString(),
                                                            _jusho3: reader["jusho3"].ToString(),
                                                            _tel1: reader["tel1"].ToString(),
                                                            _tel2: reader["tel2"].ToString(),
                                                            _email: reader["email"].ToString(),
                                                            _tanjobi: reader["tanjobi"].ToString(),
                                                            _biko: reader["biko"].ToString(),
                                                            _yobi1: reader["yobi1"].ToString(),
                                                            _yobi2: reader["yobi2"].ToString(),
                                                            _raitenyotei: reader["raitenyotei"].ToString(),
                                                            _kubun: reader["kubun"].ToString(),
                                                            _nid: nid
                                                            ));
                            }
                        }
                    }
                    catch
                    {
                        // This catch has no exception type and leads to the same message as the
                        // typed catches.
                        MessageBox.Show("顧客データ未登録");
                    }
                }
                cnn.Close();
            }
            return customerList;
        }

        /// <summary>
        /// Returns at most the given number of rows, highest ids first; "50" yields the fifty
        /// largest ids. SQLite treats a negative LIMIT as no limit, so a negative count returns
        /// every row.
        /// </summary>
        public ObservableCollection<Customer> Search(string db_file, string maxyomitori)
        {
            ObservableCollection<Customer> customerList = new ObservableCollection<Customer>();

            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + db_file))
            {
                cnn.Open();

                using (SQLiteCommand command = cnn.CreateCommand())
                {
                    // LIMIT accepts a bound parameter, so the count is passed as a value rather
                    // than spliced into the SQL.
                    command.CommandText = "select * from customer order by id desc limit @MAX ";
                    command.Parameters.Add(new SQLiteParameter("@MAX", IntParser.intParse(maxyomitori)));
                    command.Prepare();
                    try
                    {
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                int id;
                                int.TryParse(reader["id"].ToString(), out id);

                                int nid;
                                int.TryParse(reader["nid"].ToString(), out nid);

                                customerList.Add(new Customer(_id: id,
                                                            _hurigana: reader["hurigana"].ToString(),
                                                            _name: reader["name"].ToString(),
                                                            _shokugyo: reader["shokugyo"].ToString(),
                                                            _shumi: reader["shumi"].ToString(),
                                                            _seibetu: reader["seibetu"].ToString(),
                                                            _raitendoki: reader["raitendoki"].ToString(),
                                                            _yubinbango: reader["yubinbango"].ToString(),
                                                            _jusho1: reader["jusho1"].ToString(),
                                                            _jusho2: reader["jusho2"].ToString(),
                                                            _jusho3: reader["jusho3"].ToString(),
                                                            _tel1: reader["tel1"].ToString(),
                                                            _tel2: reader["tel2"].ToString(),
                                                            _email: reader["email"].ToString(),
                                                            _tanjobi: reader["tanjobi"].ToString(),
                                                            _biko: reader["biko"].ToString(),
                                                            _yobi1: reader["yobi1"].ToString(),
                                                            _yobi2: reader["yobi2"].ToString(),
                                                            _raitenyotei: reader["raitenyotei"].ToString(),
                                                            _kubun: reader["kubun"].ToString(),
                                                            _nid: nid
                                                            ));
                            }
                        }
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("顧客データが未登録です");
                    }
                }
                cnn.Close();
            }
            return customerList;
        }

        /// <summary>
        /// Same inclusive id range as the three-argument Search, but lowest id first.
        /// </summary>
        public ObservableCollection<Customer> SearchP(string db_file, string from, string to)
        {
            ObservableCollection<Customer> customerList = new ObservableCollection<Customer>();

            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + db_file))
            {
                cnn.Open();

                using (SQLiteCommand command = cnn.CreateCommand())
                {
                    command.CommandText = "select * from customer where id >= @ID1 and id <= @ID2 order by id ";
                    command.Parameters.Add(new SQLiteParameter("@ID1", IntParser.intParse(from)));
                    command.Parameters.Add(new SQLiteParameter("@ID2", IntParser.intParse(to)));
                    command.Prepare();
                    try
                    {
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                int id;
                                int.TryParse(reader["id"].ToString(), out id);

                                int nid;
                                int.TryParse(reader["nid"].ToString(), out nid);

                                customerList.Add(new Customer(
                                                             _id: id,
                                                             _hurigana: reader["hurigana"].ToString(),
                                                             _name: reader["name"].ToString(),
                                                             _shokugyo: reader["shokugyo"].ToString(),
                                                             _shumi: reader["shumi"].ToString(),
                                                             _seibetu: reader["seibetu"].ToString(),
                                                             _raitendoki: reader["raitendoki"].ToString(),
                                                             _yubinbango: reader["yubinbango"].ToString(),
                                                             _jusho1: reader["jusho1"].ToString(),
                                                             _jusho2: reader["jusho2"].ToString(),
                                                             _jusho3: reader["jusho3"].ToString(),
                                                             _tel1: reader["tel1"].ToString(),
                                                             _tel2: reader["tel2"].ToString(),
                                                             _email: reader["email"].ToString(),
                                                             _tanjobi: reader["tanjobi"].ToString(),
                                                             _biko: reader["biko"].ToString(),
                                                             _yobi1: reader["yobi1"].ToString(),
                                                             _yobi2: reader["yobi2"].ToString(),
                                                             _raitenyotei: reader["raitenyotei"].ToString(),
                                                             _kubun: reader["kubun"].ToString(),
                                                             _nid: nid
                                                            ));
                            }
                        }
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("顧客データ未登録");
                    }
                }
                cnn.Close();
            }
            return customerList;
        }

        /// <summary>
        /// Returns each customer that has a reception row with raitenbi between from and to,
        /// inclusive, as a full object, ordered by raitenbi descending.
        /// </summary>
        public ObservableCollection<Customer> SearchKikan(string db_file, string from, string to)
        {
            ObservableCollection<Customer> customerList = new ObservableCollection<Customer>();

            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + db_file))
            {
                cnn.Open();

                using (SQLiteCommand command = cnn.CreateCommand())
                {
                    // distinct applies to the selected customer columns, so several reception rows
                    // of one customer in range collapse into one row. B.id is read back below
                    // under the name id.
                    command.CommandText = "select distinct nid, B.id ,hurigana,name,shokugyo,shumi,seibetu,raitendoki,yubinbango,jusho1,jusho2,jusho3,tel1,tel2,email,tanjobi,biko,yobi1,yobi2,raitenyotei,kubun from reception A , customer B where A.raitenbi >= @FROM and A.raitenbi <= @TO  and A.kokyakunid = B.nid order by A.raitenbi desc";
                    // The bounds are passed unchanged as strings.
                    command.Parameters.Add(new SQLiteParameter("@FROM", from));
                    command.Parameters.Add(new SQLiteParameter("@TO", to));
                    command.Prepare();
                    try
                    {
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                int id;
                                int.TryParse(reader["id"].ToString(), out id);

                                int nid;
                                int.TryParse(reader["nid"].ToString(), out nid);

                                customerList.Add(new Customer(
                                                             _id: id,
                                                             _hurigana: reader["hurigana"].ToString(),
                                                             _name: reader["name"].ToString(),
                                                             _shokugyo: reader["shokugyo"].ToString(),
                                                             _shumi: reader["shumi"].ToString(),
                                                             _seibetu: reader["seibetu"].ToString(),
                                                             _raitendoki: reader["raitendoki"].ToString(),
                                                             _yubinbango: reader["yubinbango"].ToString(),
                                                             _jusho1: reader["jusho1"].ToString(),
                                                             _jusho2: reader["jusho2"].ToString(),
                                                             _jusho3: reader["jusho3"].ToString(),
                                                             _tel1: reader["tel1"].ToString(),
                                                             _tel2: reader["tel2"].ToString(),
                                                             _email: reader["email"].ToString(),
                                                             _tanjobi: reader["tanjobi"].ToString(),
                                                             _biko: reader["biko"].ToString(),
                                                             _yobi1: reader["yobi1"].ToString(),
                                                             _yobi2: reader["yobi2"].ToString(),
                                                             _raitenyotei: reader["raitenyotei"].ToString(),
                                                             _kubun: reader["kubun"].ToString(),
                                                             _nid: nid
                                                            ));
                            }
                        }
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("顧客データまたは受付データ未登録");
                    }
                }
                cnn.Close();
            }
            return customerList;
        }
        /// <summary>
        /// Same period filter and mapping as SearchKikan, but ordered by customer id ascending.
        /// </summary>
        public ObservableCollection<Customer> SearchKikanP(string db_file, string from, string to)
        {
            ObservableCollection<Customer> customerList = new ObservableCollection<Customer>();

            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + db_file))
            {
                cnn.Open();

                using (SQLiteCommand command = cnn.CreateCommand())
                {
                    command.CommandText = "select distinct nid, B.id ,hurigana,name,shokugyo,shumi,seibetu,raitendoki,yubinbango,jusho1,jusho2,jusho3,tel1,tel2,email,tanjobi,biko,yobi1,yobi2,raitenyotei,kubun from reception A , customer B where A.raitenbi >= @FROM and A.raitenbi <= @TO  and A.kokyakunid = B.nid order by B.id";
                    command.Parameters.Add(new SQLiteParameter("@FROM", from));
                    command.Parameters.Add(new SQLiteParameter("@TO", to));
                    command.Prepare();
                    try
                    {
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                int id;
                                int.TryParse(reader["id"].ToString(), out id);

                                int nid;
                                int.TryParse(reader["nid"].ToString(), out nid);

                                customerList.Add(new Customer(
                                                             _id: id,
                                                             _hurigana: reader["hurigana"].ToString(),
                                                             _name: reader["name"].ToString(),
                                                             _shokugyo: reader["shokugyo"].ToString(),
                                                             _shumi: reader["shumi"].ToString(),
                                                             _seibetu: reader["seibetu"].ToString(),
                                                             _raitendoki: reader["raitendoki"].ToString(),
                                                             _yubinbango: reader["yubinbango"].ToString(),
                                                             _jusho1: reader["jusho1"].ToString(),
                                                             _jusho2: reader["jusho2"].ToString(),
                                                             _jusho3: reader["jusho3"].ToString(),
                                                             _tel1: reader["tel1"].ToString(),
                                                             _tel2: reader["tel2"].ToString(),
                                                             _email: reader["email"].ToString(),
                                                             _tanjobi: reader["tanjobi"].ToString(),
                                                             _biko: reader["biko"].ToString(),
                                                             _yobi1: reader["yobi1"].ToString(),
                                                             _yobi2: reader["yobi2"].ToString(),
                                                             _raitenyotei: reader["raitenyotei"].ToString(),
                                                             _kubun: reader["kubun"].ToString(),
                                                             _nid: nid
                                                            ));
                            }
                        }
                    }
                    catch
                    {
                        MessageBox.Show("顧客データまたは受付データ未登録");
                    }
                }
                cnn.Close();
            }
            return customerList;
        }

        /// <summary>
        /// Deletes the row whose nid equals this object's nid, inside a transaction. If no row
        /// matches, nothing is deleted and no error is raised. The object's fields are left as they
        /// were, and exceptions reach the caller.
        /// </summary>
        public void Del(string db_file)
        {
            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + db_file))
            {
                cnn.Open();
                // The delete runs in a transaction that commits only if the delete succeeds; an
                // exception disposes it uncommitted.
                using (SQLiteTransaction transaction = cnn.BeginTransaction())
                {

                    using (SQLiteCommand command = cnn.CreateCommand())
                    {
                        // nid is the primary key, so at most one row is deleted.
                        command.CommandText = "delete from customer where nid = @ID";
                        command.Parameters.Add(new SQLiteParameter("@ID", nid));
                        // The using block closes the connection after the commit; there is no
                        // explicit Close here.
                        command.ExecuteNonQuery();
                    }
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Deletes every row whose id lies between fr and to, inclusive. The bounds are bound as
        /// strings, and because id has INTEGER affinity SQLite compares numeric text as a number.
        /// Example: "5" and "9" delete ids 5 through 9.
        /// </summary>
        public void Del(string db_file, string fr, string to)
        {
            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + db_file))
            {
                cnn.Open();
                using (SQLiteTransaction transaction = cnn.BeginTransaction())
                {

                    using (SQLiteCommand command = cnn.CreateCommand())
                    {
                        command.CommandText = "delete from customer where id >= @FR and id <= @TO";
                        command.Parameters.Add(new SQLiteParameter("@FR", fr));
                        command.Parameters.Add(new SQLiteParameter("@TO", to));
                        command.ExecuteNonQuery();
                    }
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Copies a written value into the matching field, bypassing the properties so that no
        /// event fires.
        /// </summary>
        private void MemberUpdate(string cname, string data)
        {
            // The switch is case-sensitive and matches only exact lower-case names; any other name
            // falls through with no effect.
            switch (cname)
            {
                case "hurigana":
                    this.hurigana = data;
                    break;
                case "name":
                    this.name = data;
                    break;
                case "shokugyo":
                    this.shokugyo = data;
                    break;
                case "shumi":
                    this.shumi = data;
                    break;
                case "seibetu":
                    this.seibetu = data;
                    break;
                case "raitendoki":
                    this.raitendoki = data;
                    break;
                case "yubinbango":
                    this.yubinbango = data;
                    break;
                case "jusho1":
                    this.jusho1 = data;
                    break;
                case "jusho2":
                    this.jusho2 = data;
                    break;
                case "jusho3":
                    this.jusho3 = data;
                    break;
                case "tel1":
                    this.tel1 = data;
                    break;
                case "tel2":
                    this.tel2 = data;
                    break;
                case "email":
                    this.email = data;
                    break;
                case "tanjobi":
                    this.tanjobi = data;
                    break;
                case "biko":
                    this.biko = data;
                    break;
                case "yobi1":
                    this.yobi1 = data;
                    break;
                case "yobi2":
                    this.yobi2 = data;
                    break;
                case "raitenyotei":
                    this.raitenyotei = data;
                    break;
                case "kubun":
                    this.kubun = data;
                    break;
            }
        }
        /// <summary>
        /// Writes one column of the row selected by nid and mirrors the value into this object. A
        /// null name, or a name not in columnNames, returns before any connection is opened.
        /// </summary>
        public void Update(string db_file, string cname, string data)
        {
            // The whitelist test lower-cases the name, but the SQL below and MemberUpdate use it
            // as given. SQLite column names ignore case, so "TEL1" updates the database, while
            // MemberUpdate's exact match leaves tel1 in the object unchanged.
            if (cname == null || Array.IndexOf(columnNames, cname.ToLowerInvariant()) < 0)
            {
                return;
            }
            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + db_file))
            {
                cnn.Open();
                using (SQLiteTransaction transaction = cnn.BeginTransaction())
                {

                    using (SQLiteCommand command = cnn.CreateCommand())
                    {
                        // The column name is spliced into the text, which is why the whitelist
                        // check above must come first. The value and the row key go in as
                        // parameters. A nid with no row updates nothing.
                        command.CommandText = "update customer set " + cname + " = @DATA where nid = @ID";
                        // The row is chosen by this object's nid, not by id.
                        command.Parameters.Add(new SQLiteParameter("@ID", nid));
                        command.Parameters.Add(new SQLiteParameter("@DATA", data));
                        command.ExecuteNonQuery();
                        // The field is set only after the row is written, and it is set directly,
                        // so no PropertyChanged is raised. Columns with no case in MemberUpdate
                        // (id, nid) change in the database but not in this
                        // object.
                        MemberUpdate(cname, data);
                    }
                    // If the write throws, MemberUpdate never runs, so neither the row nor the
                    // field changes and the exception reaches the caller.
                    transaction.Commit();
                }
            }
        }
        /// <summary>
        /// Raised by the property setters through SetProperty. The constructors, the loading
        /// methods and Update never raise it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event under a given name, the same call SetProperty makes inline.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
