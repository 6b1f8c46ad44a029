/*
 * Builds a checkout dialog from the main window's fields: customer id and name, staff, visit date
 * and time, a sum of ten technical-sales boxes and a sum of ten pairwise products for item sales.
 * Adjustment amounts, discount rates and leave time come from the reception record in bps.db. The
 * results are bound through an Okaikei DataContext. Key-up handlers recompute subtotals, tax,
 * total and change through textUpdateS. OK writes the adjustments and the tax rate back to the
 * reception record. Only the MainWindow constructor calls InitializeComponent and sets Mwx.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace bps
{
    /// <summary>
    /// WindowKaikei.xaml の相互作用ロジック
    /// </summary>
    public partial class WindowKaikei : Window
    {
        public MainWindow Mwx;

        public bool IsCancel { get; set; }
        public WindowKaikei()
        {
            
        }
        public WindowKaikei(MainWindow Mw)
        {
            Mwx = Mw;
            InitializeComponent();

           Okaikei s = new Okaikei();

            // The customer id is parsed only when the box is non-empty; otherwise Id keeps its
            // default.
            if (Mwx.textBox23.Text != "")
            {   //---------顧客ID--------------
                s.Id = IntParser.intParse(Mwx.textBox23.Text);

            }
            try
            {
                s.Name = Mwx.comboBoxUname.Text;
            }
            catch (Exception)
            {
                s.Name = "";
            }

            //---------技術売上--------------               
            string[] gz = new string[] { Mwx.textBox27.Text, Mwx.textBox28.Text, Mwx.textBox29.Text, Mwx.textBox30.Text, Mwx.textBox31.Text, Mwx.textBox32.Text, Mwx.textBox33.Text, Mwx.textBox34.Text, Mwx.textBox35.Text, Mwx.textBox36.Text };
            // Empty boxes count as 0.
            s.Gijutuuriage = gokei(gz);
            //---------商品売上--------------               
            string[] gs = new string[] { Mwx.textBox37.Text, Mwx.textBox38.Text, Mwx.textBox39.Text, Mwx.textBox40.Text, Mwx.textBox41.Text, Mwx.textBox42.Text, Mwx.textBox43.Text, Mwx.textBox44.Text, Mwx.textBox45.Text, Mwx.textBox46.Text };
            // gokeiT multiplies each value in gs by the value at the same position in s3 and sums
            // the products.
            string[] s3 = new string[] { Mwx.textBox47.Text, Mwx.textBox48.Text, Mwx.textBox49.Text, Mwx.textBox50.Text, Mwx.textBox51.Text, Mwx.textBox52.Text, Mwx.textBox53.Text, Mwx.textBox54.Text, Mwx.textBox55.Text, Mwx.textBox56.Text };
            s.Shohinuriage = gokeiT(gs, s3);

            try
            {
                //---------担当者--------------
                s.Tanto = Mwx.comboBox55.Text;
            }
            catch (Exception)
            {
                s.Tanto = "";
            }

            //---------来店日--------------
            s.Raitenbi = Mwx.textBox24.Text;

            //---------入店時刻--------------
            s.Nyutenjikoku = Mwx.textBoxNyuJ.Text;

            // The reception record is selected by the number in txtUketukeNo.
            Reception rc = new Reception();
            rc.Uid = IntParser.intParse(Mwx.txtUketukeNo.Text);
            rc.SearchRc("bps.db");
            s.Gijutuchoseigaku = rc.Gijutuchoseigaku;
            s.Gijutunebikiritu = rc.Gijutunebikiritu;
            s.Shohinchoseigaku = rc.Shohinchoseigaku;
            s.Shohinnebikiritu = rc.Shohinnebikiritu;
            s.Taitenjikoku = rc.Taitenjikoku;


            this.DataContext = s;
            // The tax rate shown starts from the saved user setting.
            Shohizeiritu.Text = bps.Properties.Settings.Default.Shohizei;

        }
        /// <summary>
        /// For example, {"100", "", "250"} gives "350".
        /// </summary>
        public string gokei(string[] st)
        {
            return st.Select(xs => xs != "" ? IntParser.intParse(xs) : 0).Sum().ToString();
        }
        /// <summary>
        /// Empty or unparsable entries become 0, and st3 must be at least as long as st2. For
        /// example, {"500", "300"} with {"2", ""} gives 500×2 + 300×0 = "1000".
        /// </summary>
        public string gokeiT(string[] st2, string[] st3)
        {
            List<int> s2 = st2.Select((xs, index) =>
            {
                if (xs == "")
                { return 0; }
                else
                {
                    int value1; int.TryParse(xs, out value1);
                    return (value1);
                }
            }).ToList();
            List<int> s3 = st3.Select((xs, index) =>
            {
                if (xs == "")
                { return 0; }
                else
                {
                    int value1; int.TryParse(xs, out value1);
                    return (value1);
                }
            }).ToList();

            return s2.Select((xi, index) => xi * s3[index]).Sum().ToString();
        }


        private void btn_cansel_Click(object sender, RoutedEventArgs e)
        {
            IsCancel = true;
            Close();
        }

        private void Schoseigaku_TextInput(object sender, TextCompositionEventArgs e)
        {
            
        }

        private void Schoseigaku_KeyUp(object sender, KeyEventArgs e)
        {
            textUpdateS();
        }
        /// <summary>
        /// Treats an empty string as 0 and passes any other text to IntParser.intParse.
        /// </summary>
        public int suc(string ss)
        { if (ss == "") { return 0; } else { return (IntParser.intParse(ss)); } }

        /// <summary>
        /// The order matters because later steps read back the text written by earlier ones:
        /// subtotals, then tax, then total, then change. For example, sales 10000, adjustment 1000
        /// and discount 10 give (10000−1000)×0.9 = 8100. With a technical subtotal of 0 and a rate
        /// of 10, tax is 810 and the total is 8910. Dividing by 100.0 avoids integer division, and
        /// Math.Round on a double rounds halves to even.
        /// </summary>
        private void textUpdateS()
        {
            int sa = suc(ShohinUriage.Text); int sb = suc(Schoseigaku.Text);
            double sc = (1 - suc(Snebikiritu.Text) / 100.0);
            Sshokei.Text = Math.Round((sa - sb) * sc).ToString();

            int ga = suc(GijutuUriage.Text); int gb = suc(Gchoseigaku.Text);
            double gc = (1 - suc(Gnebikiritu.Text) / 100.0);
            Gshokei.Text = Math.Round((ga - gb) * gc).ToString();

            double sg = suc(Sshokei.Text) + suc(Gshokei.Text);
            double kz = Math.Round(sg * (suc(Shohizeiritu.Text)) / 100.0);
            Shohizei.Text = kz.ToString();
            UriageGokei.Text = (sg + kz).ToString();

            Oturi.Text = (suc(Oazukari.Text) - suc(UriageGokei.Text)).ToString();


        }
        

        private void Snebikiritu_KeyUp(object sender, KeyEventArgs e)
        {
            textUpdateS();
        }

        /// <summary>
        /// Only stores the text in the settings without saving them, and this handler does not
        /// recompute the totals.
        /// </summary>
        private void Shohizeiritu_KeyUp(object sender, KeyEventArgs e)
        {
            bps.Properties.Settings.Default.Shohizei = Shohizeiritu.Text;
        }

        private void Gchoseigaku_KeyUp(object sender, KeyEventArgs e)
        {
            textUpdateS();
        }

        private void Gnebikiritu_KeyUp(object sender, KeyEventArgs e)
        {
            textUpdateS();
        }

        private void Oazukari_KeyUp(object sender, KeyEventArgs e)
        {
            textUpdateS();
        }
        

        /// <summary>
        /// Computes the initial totals once the bound values are on screen.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            textUpdateS();
        }

        /// <summary>
        /// Each column is written by its own Update call on a new Reception keyed by the same
        /// receipt number.
        /// </summary>
        private void Btn_ok_Click(object sender, RoutedEventArgs e)
        {

            Reception rc = new Reception();
            rc.Uid = IntParser.intParse(Mwx.txtUketukeNo.Text);
            rc.Update("bps.db", "gijutuchoseigaku", Gchoseigaku.Text);
            rc.Update("bps.db", "gijutunebikiritu", Gnebikiritu.Text);
            rc.Update("bps.db", "shohinchoseigaku", Schoseigaku.Text);
            rc.Update("bps.db", "shohinnebikiritu", Snebikiritu.Text);
            rc.Update("bps.db", "shohizeiritu", Shohizeiritu.Text);
            Close();
        }
    }
}
