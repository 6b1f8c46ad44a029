/*
 * Holds one reception record as a bindable object and moves it to and from a SQLite file. Insert
 * creates the reception table on first use and adds a row from the current fields, while SearchAll
 * and the Search overloads build lists of new Reception objects and the SearchId overloads return
 * only row ids. SearchRc works the other way: it fills this instance from the row whose id is in
 * Uid, joins in customer data through Customer, and derives the age, the planned visit date and
 * the stay length. Del(db_file) and Update also act on the row named by Uid, so Uid must be set
 * before they are called. Every method opens its own connection to the file path it is given,
 * inside a using block, and no connection is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

namespace bps
{
    /// <summary>
    /// Properties raise PropertyChanged when set through their setters. The constructor, the query
    /// methods and MemberUpdate assign the backing fields directly, so those changes reach no bound
    /// view until it reads the properties again.
    /// </summary>
    public class Reception : INotifyPropertyChanged
    {
        /// <summary>
        /// Stores the value and raises PropertyChanged with the caller's property name, which
        /// CallerMemberName supplies. There is no equality check, so assigning the same value again
        /// still raises the event.
        /// </summary>
        private void SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// This is the row key: SearchRc, Del(db_file) and Update all select their row by this
        /// value. Insert neither reads nor updates it, so after Insert the instance still holds
        /// whatever id it had before.
        /// </summary>
        public int Uid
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
        private int id;

        /// <summary>
        /// NameK, HuriganaK, SeibetuK and Kokyakuid are never written to the reception table. They
        /// are filled from the customer table by the joined Search overloads and by SearchRc.
        /// </summary>
        public string NameK { get => namek; set => this.SetProperty(ref this.namek, value); }
        private string namek;

        public string Kokyakuid { get => kokyakuid; set => this.SetProperty(ref this.kokyakuid, value); }
        private string kokyakuid;

        /// <summary>
        /// Links a reception row to customer.nid in the joins. SearchRc also parses it with
        /// int.Parse to look the customer up, so a non-numeric value leaves the customer fields as
        /// they were and sets Nenrei to a single space.
        /// </summary>
        public string Kokyakunid { get => kokyakunid; set => this.SetProperty(ref this.kokyakunid, value); }
        private string kokyakunid;

        public string SeibetuK { get => seibetuk; set => this.SetProperty(ref this.seibetuk, value); }
        private string seibetuk;

        public string HuriganaK { get => huriganak; set => this.SetProperty(ref this.huriganak, value); }
        private string huriganak;

        /// <summary>
        /// The arrival date is kept as text. The range searches and the range delete compare it as
        /// a string, and SearchRc splits it on '/' as year, month and day, so correct ordering
        /// depends on a zero-padded year/month/day form.
        /// </summary>
        public string Raitenbi { get => raitenbi; set => this.SetProperty(ref this.raitenbi, value); }
        private string raitenbi;

        /// <summary>
        /// Not stored in the reception row by Insert. SearchRc copies it from the customer and uses
        /// it as a day count to derive Raitenyoteibi.
        /// </summary>
        public string Raitenyotei { get => raitenyotei; set => this.SetProperty(ref this.raitenyotei, value); }
        private string raitenyotei;

        public string Raitenyoteibi { get => raitenyoteibi; set => this.SetProperty(ref this.raitenyoteibi, value); }
        private string raitenyoteibi;

        public string Nimotsu { get => nimotsu; set => this.SetProperty(ref this.nimotsu, value); }
        private string nimotsu;

        public string Simei { get => simei; set => this.SetProperty(ref this.simei, value); }
        private string simei;

        public string Tanto { get => tanto; set => this.SetProperty(ref this.tanto, value); }
        private string tanto;

        /// <summary>
        /// Arrival and departure times are expected as hours and minutes separated by ':'. SearchRc
        /// uses both to compute Zaitenjikan.
        /// </summary>
        public string Raitenjikoku { get => raitenjikoku; set => this.SetProperty(ref this.raitenjikoku, value); }
        private string raitenjikoku;

        public string Taitenjikoku { get => taitenjikoku; set => this.SetProperty(ref this.taitenjikoku, value); }
        private string taitenjikoku;

        public string Shiharai { get => shiharai; set => this.SetProperty(ref this.shiharai, value); }
        private string shiharai;

        /// <summary>
        /// The five content strings are each stored in a single column holding tab-separated items.
        /// SearchRc splits each one on '\t' into the matching array property below.
        /// </summary>
        public string Gijutunaiyo { get => gijutunaiyo; set => this.SetProperty(ref this.gijutunaiyo, value); }
        private string gijutunaiyo;

        public string Gijutunaiyok { get => gijutunaiyok; set => this.SetProperty(ref this.gijutunaiyok, value); }
        private string gijutunaiyok;

        public string Shohinnaiyo { get => shohinnaiyo; set => this.SetProperty(ref this.shohinnaiyo, value); }
        private string shohinnaiyo;

        public string Shohinnaiyok { get => shohinnaiyok; set => this.SetProperty(ref this.shohinnaiyok, value); }
        private string shohinnaiyok;

        public string Shohinnaiyot { get => shohinnaiyot; set => this.SetProperty(ref this.shohinnaiyot, value); }
        private string shohinnaiyot;

        public string NumByAll_u { get => numbyall_u; set => this.SetProperty(ref this.numbyall_u, value); }
        private string numbyall_u;

        /// <summary>
        /// This is a column created by Insert and can be set by Update, but no method here reads it
        /// back from the database.
        /// </summary>
        public string Shohizeiritu { get => shohizeiritu; set => this.SetProperty(ref this.shohizeiritu, value); }
        private string shohizeiritu;

        /// <summary>
        /// The arrays are filled only by SearchRc. An empty column splits into a one-element array
        /// holding an empty string, not an empty array.
        /// </summary>
        public string[] TechnicalContents { get => gnaiyo; set => this.SetProperty(ref this.gnaiyo, value); }
        string[] gnaiyo;

        public string[] TechnicalContentsK { get => gnaiyok; set => this.SetProperty(ref this.gnaiyok, value); }
        string[] gnaiyok;

        public string[] ProductContents { get => snaiyo; set => this.SetProperty(ref this.snaiyo, value); }
        string[] snaiyo;

        public string[] ProductContentsK { get => snaiyok; set => this.SetProperty(ref this.snaiyok, value); }
        string[] snaiyok;

        public string[] ProductContentsT { get => snaiyot; set => this.SetProperty(ref this.snaiyot, value); }
        string[] snaiyot;

        /// <summary>
        /// The adjustment and discount values are columns in the reception table but are not in the
        /// insert statement, so they start as NULL. In this class only Update writes them, and
        /// SearchRc reads them back.
        /// </summary>
        public string Gijutuchoseigaku { get => gijutuchoseigaku; set => this.SetProperty(ref this.gijutuchoseigaku, value); }
        string gijutuchoseigaku;

        public string Gijutunebikiritu { get => gijutunebikiritu; set => this.SetProperty(ref this.gijutunebikiritu, value); }
        string gijutunebikiritu;

        public string Shohinchoseigaku { get => shohinchoseigaku; set => this.SetProperty(ref this.shohinchoseigaku, value); }
        string shohinchoseigaku;

        public string Shohinnebikiritu { get => shohinnebikiritu; set => this.SetProperty(ref this.shohinnebikiritu, value); }
        string shohinnebikiritu;

        /// <summary>
        /// The stay length as "hh:mm", computed by SearchRc from the two times, or empty when
        /// either time is empty.
        /// </summary>
        public string Zaitenjikan { get => zaitenjikan; set => this.SetProperty(ref this.zaitenjikan, value); }
        string zaitenjikan;




        /// <summary>
        /// The age in whole years, computed by SearchRc from the customer's birth date, or a single
        /// space when that lookup or parse fails.
        /// </summary>
        public string Nenrei { get => nenrei; set => this.SetProperty(ref this.nenrei, value); }
        string nenrei;

        /// <summary>
        /// Leaves every field at its default: Uid is 0 and all strings and arrays are null until
        /// set.
        /// </summary>
        public Reception(){}



        /// <summary>
        /// Fills the id and the thirteen columns that Insert stores, writing the fields directly
        /// without raising PropertyChanged. The customer, derived and adjustment fields stay null.
        /// </summary>
        public Reception(int _id, string _kokyakunid, string _raitenbi, string _nimotsu, string _simei, string _tanto, string _raitenjikoku, string _taitenjikoku, string _shiharai,  string _gijutunaiyo, string _gijutunaiyok, string _shohinnaiyo, string _shohinnaiyok, string _shohinnaiyot)
        {
            this.id = _id;
            this.kokyakunid = _kokyakunid;
            this.raitenbi = _raitenbi;
            this.nimotsu = _nimotsu;
            this.simei = _simei;
            this.tanto = _tanto;
            this.raitenjikoku = _raitenjikoku;
            this.taitenjikoku = _taitenjikoku;
            this.shiharai = _shiharai;
            this.gijutunaiyo = _gijutunaiyo;
            this.gijutunaiyok = _gijutunaiyok;
            this.shohinnaiyo = _shohinnaiyo;
            this.shohinnaiyok = _shohinnaiyok;
            this.shohinnaiyot = _shohinnaiyot;
        }

        //データベースの生成、登録
        public void Insert(string db_file)
        {
            // Used only for the table check below. The File.Exists test runs first, so when the
            // file is missing, tableExists is not called.
            Database db_class = new Database(db_file);

            //ファイルが無い時テーブル作成
            if (!File.Exists(db_file) || !db_class.tableExists("reception"))
            {
                // Opening a connection to a path that does not exist makes SQLite create an empty
                // database file, so in that case the create statement lands in a new file.
                using (var conn = new SQLiteConnection("Data Source=" + db_file))
                {
                    conn.Open();

                    using (var cmd = conn.CreateCommand())
                    {
                        // The schema has nineteen columns: the id, the thirteen fields the insert
                        // below writes, and five adjustment, discount and tax columns that the
                        // insert leaves NULL.
                        cmd.CommandText =
                            "create table reception (id INTEGER PRIMARY KEY AUTOINCREMENT " +
                            ", kokyakunid TEXT" +
                            ", raitenbi TEXT" +
                            ", nimotsu TEXT" +
                            ", simei TEXT" +
                            ", tanto TEXT" +
                            ",raitenjikoku TEXT" +
                            ", taitenjikoku TEXT" +
                            ", shiharai TEXT" +
                            ",  gijutunaiyo TEXT" +
                            ", gijutunaiyok TEXT" +
                            ", shohinnaiyo TEXT" +
                            ", shohinnaiyok TEXT" +
                            ", shohinnaiyot TEXT" +
                            ",gijutuchoseigaku TEXT" +
                            ",gijutunebikiritu TEXT" +
                            ",shohinchoseigaku TEXT" +
                            ",shohinnebikiritu TEXT" +
                            ",shohizeiritu TEXT" +
                            ");";
                        cmd.ExecuteNonQuery();
                    }
                }
            }

            // A separate connection does the insert, so the table creation above is already
            // complete by the time this runs.
            using (var conn = new SQLiteConnection("Data Source=" + db_file))
            {
                conn.Open();
                using (var transaction = conn.BeginTransaction())
                {
                    using (var cmd = conn.CreateCommand())
                    {

                        // The id is left out so that AUTOINCREMENT assigns the next value. The new
                        // id is not read back into this instance.
                        cmd.CommandText =
                            "insert into reception  (" +
                            "kokyakunid" +
                            ",raitenbi" +
                            ",nimotsu" +
                            ", simei" +
                            ", tanto" +
                            ",raitenjikoku" +
                            " , taitenjikoku" +
                            ", shiharai" +
                            ",  gijutunaiyo" +
                            ",gijutunaiyok" +
                            ", shohinnaiyo" +
                            ", shohinnaiyok" +
                            ", shohinnaiyot" +
                            ") values(" +
                            "@KOKYAKUNID" +
                            ", @RAITENBI" +
                            ", @NIMOTSU" +
                            ", @SIMEI" +
                            ", @TANTO" +
                            ", @RAITENJIKOKU" +
                            ", @TAITENJIKOKU" +
                            ", @SHIHARAI" +
                            ", @GIJUTUNAIYO" +
                            ", @GIJUTUNAIYOK" +
                            ", @SHOHINNAIYO" +
                            ", @SHOHINNAIYOK" +
                            ", @SHOHINNAIYOT" +
                            ")";
                        // Values are bound as parameters rather than concatenated into the SQL, so
                        // quotes or other characters in the text fields are stored as given.
                        cmd.Parameters.Add(new SQLiteParameter("@KOKYAKUNID", kokyakunid));
                        cmd.Parameters.Add(new SQLiteParameter("@RAITENBI", raitenbi));
                        cmd.Parameters.Add(new SQLiteParameter("@NIMOTSU", nimotsu));
                        cmd.Parameters.Add(new SQLiteParameter("@SIMEI", simei));
                        cmd.Parameters.Add(new SQLiteParameter("@TANTO", tanto));
                        cmd.Parameters.Add(new SQLiteParameter("@RAITENJIKOKU", raitenjikoku));
                        cmd.Parameters.Add(new SQLiteParameter("@TAITENJIKOKU", taitenjikoku));
                        cmd.Parameters.Add(new SQLiteParameter("@SHIHARAI", shiharai));
                        cmd.Parameters.Add(new SQLiteParameter("@GIJUTUNAIYO", gijutunaiyo));
                        cmd.Parameters.Add(new SQLiteParameter("@GIJUTUNAIYOK", gijutunaiyok));
                        cmd.Parameters.Add(new SQLiteParameter("@SHOHINNAIYO", shohinnaiyo));
                        cmd.Parameters.Add(new SQLiteParameter("@SHOHINNAIYOK", shohinnaiyok));
                        cmd.Parameters.Add(new SQLiteParameter("@SHOHINNAIYOT", shohinnaiyot));

                        cmd.ExecuteNonQuery();
                        
                    }
                    // If ExecuteNonQuery throws, Commit is skipped and disposing the transaction
                    // rolls the insert back. The exception is not caught here and reaches the
                    // caller.
                    transaction.Commit();
                }
                conn.Close();
            }
        }

        /// <summary>
        /// Returns one Reception per row without joining customers, so the customer, derived and
        /// adjustment fields of each item stay null. There is no ORDER BY, so the order is whatever
        /// SQLite yields.
        /// </summary>
        public ObservableCollection<Reception> SearchAll(string db_file)
        {
            ObservableCollection<Reception> reception = new ObservableCollection<Reception>();
            using (var conn = new SQLiteConnection("Data Source=" + db_file))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText =
                           "select * from reception";
                    cmd.Prepare();
                    try
                    {
                        using (var reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                int intUid;
                                // TryParse sets intUid to 0 when the text does not parse, so such
                                // a row would still be added, with Uid 0.
                                int.TryParse(reader["id"].ToString(), out intUid);
                                reception.Add(
                                    new Reception(
                                        _id: intUid,
                                        _kokyakunid: reader["kokyakunid"].ToString(),
                                        _raitenbi: reader["raitenbi"].ToString(),
                                        _nimotsu: reader["nimotsu"].ToString(),
                                        _simei: reader["simei"].ToString(),
                                        _tanto: reader["tanto"].ToString(),
                                        _raitenjikoku: reader["raitenjikoku"].ToString(),
                                        _taitenjikoku: reader["taitenjikoku"].ToString(),
                                        _shiharai: reader["shiharai"].ToString(),
                                        _gijutunaiyo: reader["gijutunaiyo"].ToString(),
                                        _gijutunaiyok: reader["gijutunaiyok"].ToString(),
                                        _shohinnaiyo: reader["shohinnaiyo"].ToString(),
                                        _shohinnaiyok: reader["shohinnaiyok"].ToString(),
                                        _shohinnaiyot: reader["shohinnaiyot"].ToString()


                                    )
                                );
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Any failure, such as a missing reception table, shows a message box and
                        // returns the rows read before it. That is an empty list when the select
                        // itself fails.
                        MessageBox.Show("受付データ未登録");
                    }
                }
                conn.Close();
            }
            return reception;
        }


        //顧客テーブルとの結合検索
        public ObservableCollection<Reception> Search(string db_file)
        {
            // This is an inner join on kokyakunid = nid, so a reception row with no matching
            // customer row is left out of the result. Results come newest id first.
            ObservableCollection<Reception> reception = new ObservableCollection<Reception>();
            using (var conn = new SQLiteConnection("Data Source=" + db_file))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    // Unqualified column names are taken from whichever table has them, so with
                    // the reception table as Insert creates it, raitenyotei can only come from
                    // customer. The kokyakuid alias on B.id keeps the customer id apart from the
                    // reception id selected as A.id.
                    cmd.CommandText =
                            "select kokyakunid,name,hurigana,seibetu,A.id,B.id as kokyakuid,raitenbi,raitenyotei,nimotsu,simei,tanto,raitenjikoku,taitenjikoku,shiharai,gijutunaiyo,gijutunaiyok,shohinnaiyo,shohinnaiyok,shohinnaiyot from reception A , customer B where A.kokyakunid = B.nid order by A.id desc";

                    cmd.Prepare();
                    try
                    {
                        using (var reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                int intUid;
                                // The column named id here is A.id, the reception key. The
                                // customer key comes in through the kokyakuid alias.
                                int.TryParse(reader["id"].ToString(), out intUid);
                                Reception r1 = new Reception(
                                        _id: intUid,
                                        _kokyakunid: reader["kokyakunid"].ToString(),
                                        _raitenbi: reader["raitenbi"].ToString(),
                                        _nimotsu: reader["nimotsu"].ToString(),
                                        _simei: reader["simei"].ToString(),
                                        _tanto: reader["tanto"].ToString(),
                                        _raitenjikoku: reader["raitenjikoku"].ToString(),
                                        _taitenjikoku: reader["taitenjikoku"].ToString(),
                                        _shiharai: reader["shiharai"].ToString(),
                                        _gijutunaiyo: reader["gijutunaiyo"].ToString(),
                                        _gijutunaiyok: reader["gijutunaiyok"].ToString(),
                                        _shohinnaiyo: reader["shohinnaiyo"].ToString(),
                                        _shohinnaiyok: reader["shohinnaiyok"].ToString(),
                                        _shohinnaiyot: reader["shohinnaiyot"].ToString()
                                    );
                                // The customer columns are not constructor parameters, so they are
                                // written straight to the fields after construction.
                                r1.namek = reader["name"].ToString();
                                r1.huriganak = reader["hurigana"].ToString();
                                r1.seibetuk = reader["seibetu"].ToString();
                                r1.kokyakuid = reader["kokyakuid"].ToString();
                                reception.Add(r1);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // A missing reception or customer table fails the select, so the message
                        // is shown and an empty list is returned.
                        MessageBox.Show("受付または顧客データ未登録");
                    }
                }
                conn.Close();
            }
            return reception;
        }

        /// <summary>
        /// Uses the same join and ordering as Search(db_file), limited to arrival dates from fr to
        /// to inclusive. The bounds are compared as text, so a month written without a leading zero
        /// sorts wrongly: "/9/" compares greater than "/10/" because '9' is greater than '1'. If fr
        /// sorts after to, no rows are returned.
        /// </summary>
        public ObservableCollection<Reception> Search(string db_file,string fr,string to)
        {
            ObservableCollection<Reception> reception = new ObservableCollection<Reception>();
            using (var conn = new SQLiteConnection("Data Source=" + db_file))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText =
                            "select kokyakunid,name,hurigana,seibetu,A.id,B.id as kokyakuid,raitenbi,raitenyotei,nimotsu,simei,tanto,raitenjikoku,taitenjikoku,shiharai,gijutunaiyo,gijutunaiyok,shohinnaiyo,shohinnaiyok,shohinnaiyot from reception A , customer B where A.kokyakunid = B.nid and raitenbi>= @FR and raitenbi<= @TO order by A.id desc";

                    cmd.Parameters.Add(new SQLiteParameter("@FR", fr));
                    cmd.Parameters.Add(new SQLiteParameter("@TO", to));

                    cmd.Prepare();
                    try
                    {
                        using (var reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                int intUid;
                                int.TryParse(reader["id"].ToString(), out intUid);
                                Reception r1 = new Reception(
                                        _id: intUid,
                                        _kokyakunid: reader["kokyakunid"].ToString(),
                                        _raitenbi: reader["raitenbi"].ToString(),
                                        _nimotsu: reader["nimotsu"].ToString(),
                                        _simei: reader["simei"].ToString(),
                                        _tanto: reader["tanto"].ToString(),
                                        _raitenjikoku: reader["raitenjikoku"].ToString(),
                                        _taitenjikoku: reader["taitenjikoku"].ToString(),
                                        _shiharai: reader["shiharai"].ToString(),
                                        _gijutunaiyo: reader["gijutunaiyo"].ToString(),
                                        _gijutunaiyok: reader["gijutunaiyok"].ToString(),
                                        _shohinnaiyo: reader["shohinnaiyo"].ToString(),
                                        _shohinnaiyok: reader["shohinnaiyok"].ToString(),
                                        _shohinnaiyot: reader["shohinnaiyot"].ToString()
                                    );
                                r1.namek = reader["name"].ToString();
                                r1.huriganak = reader["hurigana"].ToString();
                                r1.seibetuk = reader["seibetu"].ToString();
                                r1.kokyakuid = reader["kokyakuid"].ToString();
                                reception.Add(r1);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("受付または顧客データ未登録");
                    }
                }
                conn.Close();
            }
            return reception;
        }

        //検索
        internal void SearchRc(string db_file)
        {
            // Loads the row whose id equals Uid into this instance's fields, then adds customer
            // data and derived values. If no row matches, nothing is changed and no message is
            // shown.
            using (var conn = new SQLiteConnection("Data Source=" + db_file))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "select * from reception where id = @ID";
                    cmd.Parameters.Add(new SQLiteParameter("@ID", this.id));
                    cmd.Prepare();
                    try { 
                    using (var reader = cmd.ExecuteReader())
                    {
                        // Only the first matching row is read. Since id is the primary key, at
                        // most one row can match.
                        if (reader.Read())
                        {
                            this.kokyakunid = reader["kokyakunid"].ToString();
                            try
                            {
                                // Looks the customer up by nid through Customer.SearchCs and
                                // copies Name, Hurigana, Seibetu, Id and Raitenyotei. Any
                                // exception in this block, from int.Parse onward, is swallowed and
                                // only Nenrei is set. Fields assigned before the failure keep
                                // their new values, and the later ones keep their old values.
                                Customer c1 = new Customer();
                                c1.Nid = int.Parse(this.Kokyakunid);
                                c1.SearchCs(db_file);
                                this.namek = c1.Name;
                                this.huriganak = c1.Hurigana;
                                this.seibetuk = c1.Seibetu;
                                this.kokyakuid = c1.Id.ToString();
                                this.raitenyotei = c1.Raitenyotei;
                                // The birth date in Tanjobi is split on '/' as year, month and
                                // day. Fewer than three parts, or an impossible date, throws into
                                // the catch below.
                                string[] ymd = c1.Tanjobi.Split('/');
                                DateTime dt1 = new DateTime(IntParser.intParse(ymd[0]), IntParser.intParse(ymd[1]), IntParser.intParse(ymd[2]));// 生年月日
                                DateTime now = DateTime.Now; //現在時刻取得
                                // The age is the year difference, reduced by one when the birthday
                                // has not yet come this year. Subtracting iAge years from now
                                // gives the same day in the birth year, and a birth date after
                                // that means the birthday is still ahead. For example, 40 years
                                // apart by year with the birthday next month gives 39.
                                int iAge = now.Year - dt1.Year; //年を求める
                                if (dt1 > now.AddYears(iAge * -1)) iAge--; //年齢を求める
                                this.nenrei = iAge.ToString();    //年齢表示
                            }catch (Exception)
                            {
                                this.nenrei = " ";
                            }
                            // Read after the customer block so that Raitenyotei from the customer
                            // is available for the planned-date calculation below.
                            this.raitenbi = reader["raitenbi"].ToString();
                            try
                            {
                                // If the arrival date or the day count does not parse, the
                                // exception is swallowed and Raitenyoteibi keeps its previous
                                // value.
                                string[] ymd = this.raitenbi.Split('/');
                                DateTime dt1 = new DateTime(IntParser.intParse(ymd[0]), IntParser.intParse(ymd[1]), IntParser.intParse(ymd[2]));// 来店日
                                // The planned date is the arrival date plus Raitenyotei days. For
                                // example, 30 gives the date thirty days after arrival, and
                                // AddDays rolls the month and year over as needed.
                                DateTime dt2 = dt1.AddDays(IntParser.intParse(this.raitenyotei));
                                this.raitenyoteibi = dt2.ToString("yyyy/MM/dd");
                            }
                            catch (Exception)
                            {
                            }
                            this.nimotsu = reader["nimotsu"].ToString();
                            this.simei = reader["simei"].ToString();
                            this.tanto = reader["tanto"].ToString();
                            this.raitenjikoku = reader["raitenjikoku"].ToString();
                            this.taitenjikoku = reader["taitenjikoku"].ToString();
                            //来店時刻と退店時刻が入力されていた時滞店時間を求める
                            if (this.raitenjikoku != "" && this.taitenjikoku != "")
                            {
                                // Times are split on ':' into hours and minutes, with seconds
                                // fixed at 0. A value without ':' or with a bad part is not caught
                                // here. It reaches the outer catch, the message box is shown, and
                                // the fields read after this point keep their old values.
                                string[] sArray = this.raitenjikoku.Split(':');
                                TimeSpan ts1 = new TimeSpan(IntParser.intParse(sArray[0]), IntParser.intParse(sArray[1]), 0);
                                string[] tArray = this.taitenjikoku.Split(':');
                                TimeSpan ts2 = new TimeSpan(IntParser.intParse(tArray[0]), IntParser.intParse(tArray[1]), 0);
                                // Subtraction gives the stay length. For example, 10:15 to 12:05
                                // gives one hour fifty minutes, which ToString formats as "01:50".
                                TimeSpan ts3 = ts2 - ts1;//ts3は時分を抜き出して時間差分だけを取得
                                this.zaitenjikan = ts3.ToString(@"hh\:mm");//「hh\:mm」表示フォーマットを指定
                            }
                            else
                            {
                                this.zaitenjikan = "";
                            }
                            this.shiharai = reader["shiharai"].ToString();
                            this.gijutunaiyo = reader["gijutunaiyo"].ToString();
                            // Each content column is kept both as the raw tab-joined string and as
                            // its split array. A value with no tab gives a one-element array.
                            this.gnaiyo = gijutunaiyo.Split('\t');
                            this.gijutunaiyok = reader["gijutunaiyok"].ToString();
                            this.gnaiyok = gijutunaiyok.Split('\t');
                            this.shohinnaiyo = reader["shohinnaiyo"].ToString();
                            this.snaiyo = shohinnaiyo.Split('\t');
                            this.shohinnaiyok = reader["shohinnaiyok"].ToString();
                            this.snaiyok = shohinnaiyok.Split('\t');
                            this.shohinnaiyot = reader["shohinnaiyot"].ToString();
                            this.snaiyot = shohinnaiyot.Split('\t');
                            // The adjustment and discount columns can be NULL, since Insert does
                            // not write them. ToString on a DBNull value gives an empty string, so
                            // such fields become "" rather than null.
                            this.gijutuchoseigaku = reader["gijutuchoseigaku"].ToString();
                            this.gijutunebikiritu = reader["gijutunebikiritu"].ToString();
                            this.shohinchoseigaku = reader["shohinchoseigaku"].ToString();
                            this.shohinnebikiritu = reader["shohinnebikiritu"].ToString();
                        }
                    }
                    }
                    catch (Exception)
                    {
                        // Shown for any exception escaping the block above, including a missing
                        // table or a bad time value. Fields assigned before the failure stay
                        // changed.
                        MessageBox.Show("受付データ未登録");
                    }
                }
                conn.Close();
            }
        }
        //受付ＩＤを取得する
        public List<int> SearchId(string db_file)
        {
            // Returns the ids of every reception row in the order SQLite yields them, with no
            // ORDER BY. On any error, the partial or empty list is returned without a message.
            List<int> rIds = new List<int>();
            using (var conn = new SQLiteConnection("Data Source=" + db_file))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText =
                           "select id from reception";
                    cmd.Prepare();
                    try
                    {
                        using (var reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                int intUid;
                                int.TryParse(reader["id"].ToString(), out intUid);
                                rIds.Add(intUid);
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                conn.Close();
            }
            return rIds;

        }

        /// <summary>
        /// Returns the ids of rows whose arrival date text falls between fr and to inclusive,
        /// compared as strings as in Search(db_file, fr, to). This overload has no customer join,
        /// so rows without a matching customer are included here but not there.
        /// </summary>
        public List<int> SearchId(string db_file, string fr, string to)
        {
            List<int> rIds = new List<int>();
            using (var conn = new SQLiteConnection("Data Source=" + db_file))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText =
                           "select id from reception where raitenbi <= @TO and raitenbi >= @FR";
                    cmd.Parameters.Add(new SQLiteParameter("@FR", fr));
                    cmd.Parameters.Add(new SQLiteParameter("@TO", to));
                    cmd.Prepare();
                    try
                    {
                        using (var reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                int intUid;
                                int.TryParse(reader["id"].ToString(), out intUid);
                                rIds.Add(intUid);
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                conn.Close();
            }
            return rIds;
        }

        //受付台帳検索
        public List<int>SearchId(string db_file, string stxt)
        {
            // Free-text search that returns reception ids, newest first, whose customer name or
            // either phone column contains stxt anywhere.
            List<int> rIds = new List<int>();
            using (var conn = new SQLiteConnection("Data Source=" + db_file))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText =
"select A.id from reception A , customer B where A.kokyakunid = B.nid and ( B.name like @STXT or B.tel1 like @TEL1 or B.tel2 like @TEL2) order by A.id desc";

                    // The same wrapped value is bound three times, once per column. '%' and '_'
                    // inside stxt act as LIKE wildcards, and an empty stxt gives "%%", which
                    // matches any non-null value. SQLite's LIKE ignores case only for ASCII
                    // letters.
                    cmd.Parameters.Add(new SQLiteParameter("@STXT", "%" + stxt + "%"));
                    cmd.Parameters.Add(new SQLiteParameter("@TEL1", "%" + stxt + "%"));
                    cmd.Parameters.Add(new SQLiteParameter("@TEL2", "%" + stxt + "%"));
                    cmd.Prepare();
                    try
                    {
                        using (var reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                int intUid;
                                int.TryParse(reader["id"].ToString(), out intUid);

                                rIds.Add(intUid);
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                conn.Close();
            }
            return rIds;
        }


        //受付メンバーにデータを更新
        void MemberUpdate(string cname, string data)
        {
            // Mirrors a database column name onto the matching field so the instance agrees with
            // the row after Update. Names are matched exactly and case-sensitively, and any other
            // name, including id, falls to default and changes nothing.
            switch (cname)
            {
                case "kokyakunid":
                    this.kokyakunid = data;
                        break;
                case "raitenbi":
                    this.raitenbi = data;
                    break;
                case "nimotsu":
                    this.nimotsu = data;
                    break;
                case "simei":
                    this.simei = data;
                    break;
                case "tanto":
                    this.tanto = data;
                    break;
                case "raitenjikoku":
                    this.raitenjikoku = data;
                    break;
                case "taitenjikoku":
                    this.taitenjikoku = data;
                    break;
                case "shiharai":
                    this.shiharai = data;
                    break;
                    case "gijutunaiyo":
                    this.gijutunaiyo = data;
                    break;
                    case "gijutunaiyok":
                    this.gijutunaiyok = data;
                    break;
                     case "shohinnaiyo":
                    this.shohinnaiyo = data;
                    break;
                    case "shohinnaiyok":
                    this.shohinnaiyok = data;
                    break;
                    case "shohinnaiyot":
                    this.shohinnaiyot = data;
                    break;
                case "raitenyotei":
                    this.raitenyotei = data;
                    break;
                case "gijutuchoseigaku":
                    this.gijutuchoseigaku = data;
                    break;
                case "gijutunebikiritu":
                    this.gijutunebikiritu = data;
                    break;
                case "shohinchoseigaku":
                    this.shohinchoseigaku = data;
                    break;
                case "shohinnebikiritu":
                    this.shohinnebikiritu = data;
                    break;
                case "shohizeiritu":
                    this.shohizeiritu =data;
                    break;
                default:
                    break;
            }
        }

        //削除
        public void Del(string db_file)
        {
            // Deletes the row whose id equals Uid. When no row matches, the statement affects
            // nothing and raises no error, and the instance's fields are left as they were.
            using (var conn = new SQLiteConnection("Data Source=" + db_file))
            {
                conn.Open();
                using (var transaction = conn.BeginTransaction())
                {
                    using (var cmd = conn.CreateCommand())
                    {
                        cmd.CommandText =
                            "delete from reception where id = @ID";

                        cmd.Parameters.Add(new SQLiteParameter("@ID", id));

                        // An exception here is not caught, so Commit is skipped and the
                        // transaction is rolled back when it is disposed.
                        cmd.ExecuteNonQuery();
                    }
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Deletes every row whose arrival date text lies between start and end inclusive, using
        /// the same string comparison as the range searches.
        /// </summary>
        public void Del(string db_file,string start,string end)
        {
            using (var conn = new SQLiteConnection("Data Source=" + db_file))
            {
                conn.Open();
                using (var transaction = conn.BeginTransaction())
                {
                    using (var cmd = conn.CreateCommand())
                    {
                        
                        cmd.CommandText =
                            "delete from reception where raitenbi >= @START  and raitenbi <= @END";
                        cmd.Parameters.Add(new SQLiteParameter("@START", start));
                        cmd.Parameters.Add(new SQLiteParameter("@END", end));
                        // A failing delete shows a message with the range and the error text. The
                        // transaction is still committed afterwards.
                        try {
                            cmd.ExecuteNonQuery();
                        }
                        catch (Exception e)
                        {
                            MessageBox.Show(start+"~"+end+":エラー"+e.Message);
                        }
                    }
                    transaction.Commit();
                }
            }
        }

        //更新
        public void Update(string db_file, string cname, string data)
        {
            // Writes data into one column of the row whose id equals Uid, then copies it onto the
            // matching field through MemberUpdate.
            using (var conn = new SQLiteConnection("Data Source=" + db_file))
            {
                conn.Open();
                using (var transaction = conn.BeginTransaction())
                {
                    using (var cmd = conn.CreateCommand())
                    {
                        // A column name cannot be a parameter, so it is put in double quotes with
                        // any embedded double quote doubled, making it a quoted identifier. A null
                        // cname becomes an empty name, and a name that is not a column makes
                        // SQLite fail the statement.
                        cmd.CommandText =
                            "update reception set \"" + (cname ?? "").Replace("\"", "\"\"") + "\" = @DATA where id = @ID";

                        cmd.Parameters.Add(new SQLiteParameter("@ID", id));
                        cmd.Parameters.Add(new SQLiteParameter("@DATA",data));
                        // If the statement throws, the exception propagates before MemberUpdate
                        // runs. The field is then not changed, and the transaction rolls back when
                        // it is disposed.
                        cmd.ExecuteNonQuery();
                        // Runs before Commit, so if Commit itself fails, the field already holds
                        // the new value while the row keeps the old one. The field write raises no
                        // PropertyChanged.
                        this.MemberUpdate(cname, data);
                    }
                    transaction.Commit();
                }
            }
        }
    }
}
