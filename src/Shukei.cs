/*
 * Builds summary rows from the reception table of a SQLite file, each row a bindable Shukei.
 * Search, its tanto overload and SearchTuki read receptions sorted by raitenbi and price every row
 * through a WindowKaikei instance with the same steps. They add the results into local running
 * totals and emit one Shukei each time the raitenbi key changes, plus one after the last row.
 * SearchKokyaku skips the totals and returns one Shukei per reception whose kokyakunid matches. In
 * every method, empty from and to drop the date range, and an exception while reading is caught
 * and shown in a message box rather than passed to the caller.
 */
using Microsoft.VisualBasic.FileIO;
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Data.SQLite;
using System.Collections.ObjectModel;
using System.Windows;

namespace bps
{
    class Shukei : INotifyPropertyChanged

    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every set raises PropertyChanged, but the search methods write the backing fields
        /// directly, so filling a result object raises no events.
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

        /// <summary>
        /// Holds the group key: the full raitenbi from Search, its overload and SearchKokyaku, or
        /// its first seven characters from SearchTuki.
        /// </summary>
        public string Nengappi
        {
            get { return nengappi; }
            set
            {
                this.SetProperty(ref nengappi, value, "Nengappi");
            }
        }

        /// <summary>
        /// Number of reception rows in the group, as text; SearchKokyaku leaves it null.
        /// </summary>
        public string Kyakusu
        {
            get { return kyakusu; }
            set
            {
                this.SetProperty(ref kyakusu, value, "Kyakusu");
            }
        }

        /// <summary>
        /// Group sum, as the text of a double, of each row's sKingaku and zKingaku plus that row's
        /// rounded shohizei; SearchKokyaku leaves it null.
        /// </summary>
        public string Uriagegokei
        {
            get { return uriagegokei; }
            set
            {
                this.SetProperty(ref uriagegokei, value, "Uriagegokei");
            }
        }

        public string Shohizei
        {
            get { return shohizei; }
            set
            {
                this.SetProperty(ref shohizei, value, "Shohizei");
            }
        }

        /// <summary>
        /// In grouped rows this is the sum of zGokei, taken before gijutuchoseigaku and
        /// gijutunebikiritu are applied; in SearchKokyaku rows it is the string gokei returned.
        /// </summary>
        public string Gijutuuriage
        {
            get { return gijutuuriage; }
            set
            {
                this.SetProperty(ref gijutuuriage, value, "Gijutuuriage");
            }
        }

        /// <summary>
        /// In grouped rows this is the sum of sGokeiK, taken before shohinchoseigaku and
        /// shohinnebikiritu are applied, unlike the amounts summed into Uriagegokei; in
        /// SearchKokyaku rows it is the string gokeiT returned.
        /// </summary>
        public string Shohinuriage
        {
            get { return shohinuriage; }
            set
            {
                this.SetProperty(ref shohinuriage, value, "Shohinuriage");
            }
        }

        /// <summary>
        /// Uriagegokei divided by Kyakusu, then rounded; for example, 7300 over 3 rows gives
        /// 2433.33, shown as 2433.
        /// </summary>
        public string Kyakutanka
        {
            get { return kyakutanka; }
            set
            {
                this.SetProperty(ref kyakutanka, value, "Kyakutanka");
            }
        }

        /// <summary>
        /// Filled only by SearchKokyaku, from the tanto column.
        /// </summary>
        public string Tanto
        {
            get { return tanto; }
            set
            {
                this.SetProperty(ref tanto, value, "Tanto");
            }
        }

        /// <summary>
        /// Filled only by SearchKokyaku, from the gijutunaiyo column.
        /// </summary>
        public string MenuNaiyo
        {
            get { return menunaiyo; }
            set
            {
                this.SetProperty(ref menunaiyo, value, "MenuNaiyo");
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Daily totals. Reception rows are read in date order, and a summary row is emitted
        /// whenever raitenbi changes, plus one final row for the last date. Grouping depends on
        /// rows with the same date arriving together, so both queries order by raitenbi.
        /// </summary>
        public ObservableCollection<Shukei> Search(string db_file, string from, string to)
        {
            ObservableCollection<Shukei> code_m = new ObservableCollection<Shukei>();

            // These running totals carry over from row to row until the raitenbi key changes. cnt
            // counts the rows read, and it stops the first row from emitting an empty group.
            int kyakusu = 0;
            double shohizeigokei = 0;
            double uriageprev = 0;
            int gijutuuriage = 0;
            int shohinuriage = 0;
            string raitenbiPrev = "";
            int cnt = 0;
            using (SQLiteConnection cn = new SQLiteConnection("Data Source=" + db_file))
            {

                // SQLを発行するにはSQLiteCommandオブジェクトを使用する

                cn.Open();

                using (SQLiteCommand cmd = cn.CreateCommand())
                {
                    // Both bounds must be empty to drop the range; if only one is empty, the
                    // ranged query still runs with that empty string as its bound.
                    if (from == "" && to == "")
                    {
                        cmd.CommandText = "select * from reception order by raitenbi";
                    }
                    else
                    {
                        cmd.CommandText = "select * from reception where raitenbi >= @FROM and raitenbi <= @TO order by raitenbi";
                        cmd.Parameters.Add(new SQLiteParameter("@FROM", from));
                        cmd.Parameters.Add(new SQLiteParameter("@TO", to));

                    }
                    cmd.Prepare();
                    try
                    {
                        using (SQLiteDataReader data_reader = cmd.ExecuteReader())
                        {
                            while (data_reader.Read() == true)
                            {
                                // c is a scratch object: its two uriage fields first carry the
                                // strings from kaikei. The same object becomes the emitted summary
                                // of the previous group when this row starts a new one.
                                Shukei c = new Shukei();
                                // Here a new WindowKaikei is created for every row and used only
                                // to reach gokei, gokeiT and suc.
                                WindowKaikei kaikei = new WindowKaikei();
                                // The columns hold tab-separated lists. gokei receives the
                                // gijutunaiyok items, and gokeiT receives the shohinnaiyok and
                                // shohinnaiyot arrays side by side; each returns a subtotal as a
                                // string, which suc turns back into an int.
                                string[] gijutuList = data_reader["gijutunaiyok"].ToString().Split('\t');
                                c.gijutuuriage = kaikei.gokei(gijutuList);
                                string[] shohinListK = data_reader["shohinnaiyok"].ToString().Split('\t');
                                string[] shohinListt = data_reader["shohinnaiyot"].ToString().Split('\t');

                                c.shohinuriage = kaikei.gokeiT(shohinListK, shohinListt);

                                //価格計算
                                int sGokeiK = kaikei.suc(c.shohinuriage);//商品小計
                                int sCho = kaikei.suc(data_reader["shohinchoseigaku"].ToString());//調整額
                                double sDiscount = 1- kaikei.suc(data_reader["shohinnebikiritu"].ToString()) / 100d;//値引率
                                // sKingaku is (sGokeiK - sCho) times the factor 1 - rate/100,
                                // rounded. For example, 5000, 200 and rate 10 give 4800 * 0.9 =
                                // 4320. Math.Round sends halves to the even neighbour, so 2.5
                                // becomes 2 and 3.5 becomes 4.
                                string sKingaku= Math.Round((sGokeiK - sCho) * sDiscount).ToString();//商品金額

                                int zGokei = kaikei.suc(c.gijutuuriage);//技術料小計
                                int zCho = kaikei.suc(data_reader["gijutuchoseigaku"].ToString());//調整額
                                double zDiscount = 1- kaikei.suc(data_reader["gijutunebikiritu"].ToString()) / 100d;//値引率
                                // The z side uses the same steps with its own columns; for
                                // example, 3000 with zCho 0 and rate 0 stays 3000.
                                string zKingaku = Math.Round((zGokei - zCho) * zDiscount).ToString();//技術料金額
                                // Both amounts go back through suc because they were formatted as
                                // strings; for the example, gaku is 4320 + 3000 = 7320.
                                double gaku= kaikei.suc(sKingaku) + kaikei.suc(zKingaku);
                                // shohizei is rounded per row before any summing; with
                                // shohizeiritu 10 the example gives 732, so this row adds 8052 to
                                // uriageprev.
                                double shohizei = Math.Round(gaku * kaikei.suc(data_reader["shohizeiritu"].ToString()) / 100);

                                // A new raitenbi after at least one row closes the previous group.
                                // The first row never emits, because cnt is 0, even though
                                // raitenbiPrev starts as an empty string and so differs.
                                if (raitenbiPrev != data_reader["raitenbi"].ToString() && cnt > 0 )
                                {//前の日付と違う明細

                                    // These lines overwrite the scratch strings in c with the
                                    // previous group's totals; the current row's amounts are not
                                    // part of this summary.
                                    c.gijutuuriage = gijutuuriage.ToString();
                                    c.shohinuriage = shohinuriage.ToString();
                                    c.nengappi = raitenbiPrev;
                                    c.uriagegokei = uriageprev.ToString();
                                    c.shohizei = shohizeigokei.ToString();

                                    c.kyakusu = kyakusu.ToString();
                                    // kyakusu is at least 1 here, because any group that reaches
                                    // this point has had one row added.
                                    c.kyakutanka = Math.Round(uriageprev / kyakusu).ToString();//小計÷客数
                                    code_m.Add(c);
                                    // The totals restart from the current row alone, with kyakusu
                                    // set to 1. Trace for dates A, A, B: the first A adds with
                                    // kyakusu 1, the second A raises it to 2, B emits A with 2 and
                                    // restarts at 1, and the final block emits B with 1.
                                    shohinuriage = sGokeiK;
                                    gijutuuriage = zGokei;
                                    uriageprev = gaku + shohizei;
                                    shohizeigokei = shohizei;
                                    kyakusu = 1;
                                }
                                else
                                {
                                    // Same key, or the first row: this row's values are added to
                                    // the totals.
                                    shohinuriage = shohinuriage + sGokeiK;
                                    gijutuuriage = gijutuuriage + zGokei;
                                    uriageprev = uriageprev + gaku + shohizei;
                                    shohizeigokei = shohizeigokei + shohizei;
                                    kyakusu = kyakusu + 1;
                                }
                                cnt++;
                                // The key is updated only after the comparison, so the next row is
                                // checked against this one.
                                raitenbiPrev = data_reader["raitenbi"].ToString();
                            }

                            // The last group is only flushed here, and only when rows were read.
                            Shukei c0 = new Shukei();
                            c0.gijutuuriage = gijutuuriage.ToString();
                            c0.shohinuriage = shohinuriage.ToString();
                            c0.nengappi = raitenbiPrev;
                            c0.uriagegokei = uriageprev.ToString();
                            c0.shohizei = shohizeigokei.ToString();

                            c0.kyakusu = kyakusu.ToString();
                            // With no rows this divides 0 by 0 as doubles, which gives NaN, but
                            // the cnt check below keeps that object out of the result.
                            c0.kyakutanka = Math.Round(uriageprev / kyakusu).ToString();//小計÷客数
                            if (cnt > 0) code_m.Add(c0);
                        }

                    }

                    catch (Exception)
                    {
                        // Exceptions thrown while reading land here, such as a column name the
                        // reader does not have. The message is shown, and any groups already added
                        // are still returned.
                        MessageBox.Show("受付データ未登録");
                    }
                }
                cn.Close();
            }
            return code_m;

        }
        /// <summary>
        /// Works like Search, but only for rows whose tanto equals the argument. Its pricing and
        /// grouping steps are duplicated line for line, so a change to one step has to be made in
        /// each of the three grouping methods.
        /// </summary>
        public ObservableCollection<Shukei> Search(string db_file, string from, string to, string tanto)
        {
            ObservableCollection<Shukei> code_m = new ObservableCollection<Shukei>();

            int kyakusu = 0;
            double shohizeigokei = 0;
            double uriageprev = 0;
            int gijutuuriage = 0;
            int shohinuriage = 0;
            string raitenbiPrev = "";
            int cnt = 0;
            using (SQLiteConnection cn = new SQLiteConnection("Data Source=" + db_file))
            {

                // SQLを発行するにはSQLiteCommandオブジェクトを使用する

                cn.Open();

                using (SQLiteCommand cmd = cn.CreateCommand())
                {
                    if (from == "" && to == "")
                    {
                        cmd.CommandText = "select * from reception where tanto = @TANTO order by raitenbi";
                    }
                    else
                    {
                        cmd.CommandText = "select * from reception where tanto = @TANTO and raitenbi >= @FROM and raitenbi <= @TO order by raitenbi";
                        cmd.Parameters.Add(new SQLiteParameter("@FROM", from));
                        cmd.Parameters.Add(new SQLiteParameter("@TO", to));

                    }
                    // @TANTO is added after the branch because both query texts use it.
                    cmd.Parameters.Add(new SQLiteParameter("@TANTO", tanto));

                    cmd.Prepare();
                    try
                    {
                        using (SQLiteDataReader data_reader = cmd.ExecuteReader())
                        {
                            while (data_reader.Read() == true)
                            {
                                Shukei c = new Shukei();
                                WindowKaikei kaikei = new WindowKaikei();
                                string[] gijutuList = data_reader["gijutunaiyok"].ToString().Split('\t');
                                c.gijutuuriage = kaikei.gokei(gijutuList);
                                string[] shohinListK = data_reader["shohinnaiyok"].ToString().Split('\t');
                                string[] shohinListt = data_reader["shohinnaiyot"].ToString().Split('\t');

                                c.shohinuriage = kaikei.gokeiT(shohinListK, shohinListt);

                                //価格計算
                                int sGokeiK = kaikei.suc(c.shohinuriage);//商品小計
                                int sCho = kaikei.suc(data_reader["shohinchoseigaku"].ToString());//調整額
                                double sDiscount = 1 - kaikei.suc(data_reader["shohinnebikiritu"].ToString()) / 100d;//値引率
                                string sKingaku = Math.Round((sGokeiK - sCho) * sDiscount).ToString();//商品金額

                                int zGokei = kaikei.suc(c.gijutuuriage);//技術料小計
                                int zCho = kaikei.suc(data_reader["gijutuchoseigaku"].ToString());//調整額
                                double zDiscount = 1 - kaikei.suc(data_reader["gijutunebikiritu"].ToString()) / 100d;//値引率
                                string zKingaku = Math.Round((zGokei - zCho) * zDiscount).ToString();//技術料金額
                                double gaku = kaikei.suc(sKingaku) + kaikei.suc(zKingaku);
                                double shohizei = Math.Round(gaku * kaikei.suc(data_reader["shohizeiritu"].ToString()) / 100);

                                // Only one tanto's rows reach this loop, so each emitted group is
                                // one raitenbi for that tanto.
                                if (raitenbiPrev != data_reader["raitenbi"].ToString() && cnt > 0)
                                {
                                    c.gijutuuriage = gijutuuriage.ToString();
                                    c.shohinuriage = shohinuriage.ToString();
                                    c.nengappi = raitenbiPrev;
                                    c.uriagegokei = uriageprev.ToString();
                                    c.shohizei = shohizeigokei.ToString();

                                    c.kyakusu = kyakusu.ToString();
                                    c.kyakutanka = Math.Round(uriageprev / kyakusu).ToString();
                                    code_m.Add(c);
                                    shohinuriage = sGokeiK;
                                    gijutuuriage = zGokei;
                                    uriageprev = gaku + shohizei;
                                    shohizeigokei = shohizei;
                                    kyakusu = 1;
                                }
                                else
                                {
                                    shohinuriage = shohinuriage + sGokeiK;
                                    gijutuuriage = gijutuuriage + zGokei;
                                    uriageprev = uriageprev + gaku + shohizei;
                                    shohizeigokei = shohizeigokei + shohizei;
                                    kyakusu = kyakusu + 1;
                                }
                                cnt++;
                                raitenbiPrev = data_reader["raitenbi"].ToString();
                            }

                            Shukei c0 = new Shukei();
                            c0.gijutuuriage = gijutuuriage.ToString();
                            c0.shohinuriage = shohinuriage.ToString();
                            c0.nengappi = raitenbiPrev;
                            c0.uriagegokei = uriageprev.ToString();
                            c0.shohizei = shohizeigokei.ToString();

                            c0.kyakusu = kyakusu.ToString();
                            c0.kyakutanka = Math.Round(uriageprev / kyakusu).ToString();
                            if (cnt > 0) code_m.Add(c0);
                        }

                    }

                    catch (Exception)
                    {
                        MessageBox.Show("受付データ未登録");
                    }
                }
                cn.Close();
            }
            return code_m;

        }
        /// <summary>
        /// Groups by the first seven characters of raitenbi rather than the whole value, using the
        /// same pricing and emit steps as Search.
        /// </summary>
        public ObservableCollection<Shukei> SearchTuki(string db_file, string from, string to)
        {
            ObservableCollection<Shukei> code_m = new ObservableCollection<Shukei>();

            int kyakusu = 0;
            double shohizeigokei = 0;
            double uriageprev = 0;
            int gijutuuriage = 0;
            int shohinuriage = 0;
            string raitenbiPrev = "";
            int cnt = 0;
            using (SQLiteConnection cn = new SQLiteConnection("Data Source=" + db_file))
            {

                // SQLを発行するにはSQLiteCommandオブジェクトを使用する

                cn.Open();

                using (SQLiteCommand cmd = cn.CreateCommand())
                {
                    if (from == "" && to == "")
                    {
                        cmd.CommandText = "select * from reception order by raitenbi";
                    }
                    else
                    {
                        cmd.CommandText = "select * from reception where raitenbi >= @FROM and raitenbi <= @TO order by raitenbi";
                        cmd.Parameters.Add(new SQLiteParameter("@FROM", from));
                        cmd.Parameters.Add(new SQLiteParameter("@TO", to));

                    }

                    cmd.Prepare();
                    try
                    {
                        using (SQLiteDataReader data_reader = cmd.ExecuteReader())
                        {
                            while (data_reader.Read() == true)

                            {
                                Shukei c = new Shukei();
                                WindowKaikei kaikei = new WindowKaikei();
                                string[] gijutuList = data_reader["gijutunaiyok"].ToString().Split('\t');
                                c.gijutuuriage = kaikei.gokei(gijutuList);
                                string[] shohinListK = data_reader["shohinnaiyok"].ToString().Split('\t');
                                string[] shohinListt = data_reader["shohinnaiyot"].ToString().Split('\t');

                                c.shohinuriage = kaikei.gokeiT(shohinListK, shohinListt);

                                //価格計算
                                int sGokeiK = kaikei.suc(c.shohinuriage);//商品小計
                                int sCho = kaikei.suc(data_reader["shohinchoseigaku"].ToString());//調整額
                                double sDiscount = 1 - kaikei.suc(data_reader["shohinnebikiritu"].ToString()) / 100d;//値引率
                                string sKingaku = Math.Round((sGokeiK - sCho) * sDiscount).ToString();//商品金額

                                int zGokei = kaikei.suc(c.gijutuuriage);//技術料小計
                                int zCho = kaikei.suc(data_reader["gijutuchoseigaku"].ToString());//調整額
                                double zDiscount = 1 - kaikei.suc(data_reader["gijutunebikiritu"].ToString()) / 100d;//値引率
                                string zKingaku = Math.Round((zGokei - zCho) * zDiscount).ToString();//技術料金額
                                double gaku = kaikei.suc(sKingaku) + kaikei.suc(zKingaku);
                                double shohizei = Math.Round(gaku * kaikei.suc(data_reader["shohizeiritu"].ToString()) / 100);

                                // Only the prefix is compared, so all rows that share their first
                                // seven characters fall into one group; when raitenbi sorts as
                                // text, the order by keeps those rows together. A raitenbi shorter
                                // than seven characters makes Substring throw, and that exception
                                // goes to the catch.
                                if (raitenbiPrev != data_reader["raitenbi"].ToString().Substring(0,7) && cnt > 0)
                                {
                                    c.gijutuuriage = gijutuuriage.ToString();
                                    c.shohinuriage = shohinuriage.ToString();
                                    c.nengappi = raitenbiPrev;
                                    c.uriagegokei = uriageprev.ToString();
                                    c.shohizei = shohizeigokei.ToString();

                                    c.kyakusu = kyakusu.ToString();
                                    c.kyakutanka = Math.Round(uriageprev / kyakusu).ToString();
                                    code_m.Add(c);
                                    shohinuriage = sGokeiK;
                                    gijutuuriage = zGokei;
                                    uriageprev = gaku + shohizei;
                                    shohizeigokei = shohizei;
                                    kyakusu = 1;
                                }
                                else
                                {
                                    shohinuriage = shohinuriage + sGokeiK;
                                    gijutuuriage = gijutuuriage + zGokei;
                                    uriageprev = uriageprev + gaku + shohizei;
                                    shohizeigokei = shohizeigokei + shohizei;
                                    kyakusu = kyakusu + 1;
                                }
                                cnt++;
                                // raitenbiPrev holds the prefix, which is also what the emitted
                                // rows carry as nengappi.
                                raitenbiPrev = data_reader["raitenbi"].ToString().Substring(0, 7);
                            }

                            Shukei c0 = new Shukei();
                            c0.gijutuuriage = gijutuuriage.ToString();
                            c0.shohinuriage = shohinuriage.ToString();
                            c0.nengappi = raitenbiPrev;
                            c0.uriagegokei = uriageprev.ToString();
                            c0.shohizei = shohizeigokei.ToString();

                            c0.kyakusu = kyakusu.ToString();
                            c0.kyakutanka = Math.Round(uriageprev / kyakusu).ToString();
                            if (cnt > 0) code_m.Add(c0);
                        }

                    }

                    catch (Exception)
                    {
                        MessageBox.Show("受付データ未登録");
                    }
                }
                cn.Close();
            }
            return code_m;

        }
        /// <summary>
        /// Returns one Shukei per matching reception row, with no grouping or totals. Each result
        /// carries only nengappi, tanto, menunaiyo and the two subtotal strings from kaikei.
        /// </summary>
        public ObservableCollection<Shukei> SearchKokyaku(string db_file, string from, string to, int nid)
        {
            ObservableCollection<Shukei> code_m = new ObservableCollection<Shukei>();
            using (SQLiteConnection cn = new SQLiteConnection("Data Source=" + db_file))
            {
                cn.Open();

                using (SQLiteCommand cmd = cn.CreateCommand())
                {
                    if (from == "" && to == "")
                    {
                        // Without a range this query has no order by, so rows come back in
                        // whatever order SQLite returns them; the ranged query sorts by raitenbi.
                        cmd.CommandText = "select * from reception where kokyakunid = @NID";
                    }
                    else
                    {
                        cmd.CommandText = "select * from reception " +
                            "  where kokyakunid = @NID and raitenbi >= @FROM and raitenbi <= @TO order by raitenbi";
                        cmd.Parameters.Add(new SQLiteParameter("@FROM", from));
                        cmd.Parameters.Add(new SQLiteParameter("@TO", to));

                    }

                    // nid is bound as its decimal string; @NID is added after the branch because
                    // both query texts use it.
                    cmd.Parameters.Add(new SQLiteParameter("@NID", nid.ToString()));
                    cmd.Prepare();

                    try
                    {
                        using (SQLiteDataReader data_reader = cmd.ExecuteReader())
                        {

                            while (data_reader.Read() == true)
                            {
                                Shukei c = new Shukei();
                                WindowKaikei kaikei = new WindowKaikei();
                                string[] gijutuList = data_reader["gijutunaiyok"].ToString().Split('\t');
                                // c.gijutuuriage and c.shohinuriage keep the strings from gokei
                                // and gokeiT and go into the result unchanged.
                                c.gijutuuriage = kaikei.gokei(gijutuList);
                                string[] shohinListK = data_reader["shohinnaiyok"].ToString().Split('\t');
                                string[] shohinListt = data_reader["shohinnaiyot"].ToString().Split('\t');

                                c.shohinuriage = kaikei.gokeiT(shohinListK, shohinListt);

                                //価格計算
                                int sGokeiK = kaikei.suc(c.shohinuriage);//商品小計
                                int sCho = kaikei.suc(data_reader["shohinchoseigaku"].ToString());//調整額
                                double sDiscount = 1 - kaikei.suc(data_reader["shohinnebikiritu"].ToString()) / 100d;//値引率
                                string sKingaku = Math.Round((sGokeiK - sCho) * sDiscount).ToString();//商品金額

                                int zGokei = kaikei.suc(c.gijutuuriage);//技術料小計
                                int zCho = kaikei.suc(data_reader["gijutuchoseigaku"].ToString());//調整額
                                double zDiscount = 1 - kaikei.suc(data_reader["gijutunebikiritu"].ToString()) / 100d;//値引率
                                string zKingaku = Math.Round((zGokei - zCho) * zDiscount).ToString();//技術料金額
                                double gaku = kaikei.suc(sKingaku) + kaikei.suc(zKingaku);
                                double shohizei = Math.Round(gaku * kaikei.suc(data_reader["shohizeiritu"].ToString()) / 100);

                                // These per-row fields come straight from the columns; here
                                // nengappi is the full raitenbi, not a prefix.
                                c.nengappi = data_reader["raitenbi"].ToString();
                                c.tanto = data_reader["tanto"].ToString();
                                c.menunaiyo = data_reader["gijutunaiyo"].ToString();

                                code_m.Add(c);

                            }
                        }
                    }

                    catch (Exception)
                    {
                        MessageBox.Show("受付データ未登録");
                    }
                }
                cn.Close();
            }
            return code_m;

        }
    
        //パーソナルフィールド
        private string nengappi;
        private string kyakusu;
        private string uriagegokei;
        private string shohizei;
        private string gijutuuriage;
        private string shohinuriage;
        private string kyakutanka;
        private string tanto;
        private string menunaiyo;
    }
}
