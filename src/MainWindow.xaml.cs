/*
 * Runs a single-window salon ledger that covers customers, visits, staff and the technical and
 * product menus. Each area keeps a list of row ids and an index into it, and an Init method loads
 * the row at that index into a panel's DataContext. An index equal to the list length shows a
 * blank record for entry. The search window (kensaku) and KensakuNaiyo decide whether lists are
 * filtered by a visit-date range, by text, or not at all. Every button writes through the data
 * classes to the file named by db and then reloads the affected list or combo.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace bps
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// File name handed to every data class call, so all reads and writes go to this one file.
        /// </summary>
        const string db = "bps.db";
        /// <summary>
        /// The search window hides itself instead of closing, so one instance keeps its inputs.
        /// </summary>
        WindowKensaku kensaku;
        //顧客nidの一覧と表示位置
        public List<int> listId = new List<int>();
        /// <summary>
        /// Position in listId of the shown customer; it equals listId.Count while a blank new card
        /// is shown.
        /// </summary>
        public int CustomerIndex;
        //受付idの一覧と表示位置
        List<int> listUid = new List<int>();
        /// <summary>
        /// Position in listUid of the shown visit, with the same past-the-end rule as
        /// CustomerIndex.
        /// </summary>
        public int ReceptionIndex;
        //担当者tidの一覧と表示位置
        List<int> listTid = new List<int>();
        /// <summary>
        /// Position in listTid; TantoInit sets it and the staff Prev, Next and Change handlers read
        /// it.
        /// </summary>
        int TantoIndex;
        //受付の技術10行・商品10行
        ComboBox[] comboG, comboS;
        TextBox[] textG, textSK, textST;

        public MainWindow()
        {
            InitializeComponent();
            // Built after InitializeComponent, because the named controls are only assigned there.
            comboG = new[] { comboBoxG1, comboBoxG2, comboBoxG3, comboBoxG4, comboBoxG5, comboBoxG6, comboBoxG7, comboBoxG8, comboBoxG9, comboBoxG10 };
            textG = new[] { textBox27, textBox28, textBox29, textBox30, textBox31, textBox32, textBox33, textBox34, textBox35, textBox36 };
            comboS = new[] { comboBoxS1, comboBoxS2, comboBoxS3, comboBoxS4, comboBoxS5, comboBoxS6, comboBoxS7, comboBoxS8, comboBoxS9, comboBoxS10 };
            textSK = new[] { textBox37, textBox38, textBox39, textBox40, textBox41, textBox42, textBox43, textBox44, textBox45, textBox46 };
            textST = new[] { textBox47, textBox48, textBox49, textBox50, textBox51, textBox52, textBox53, textBox54, textBox55, textBox56 };
            // Header and bound property name pairs; the same seven columns are added to the staff,
            // daily and monthly grids.
            string[][] shukeiRetu = { new[] { "年月日", "Nengappi" }, new[] { "客数", "Kyakusu" }, new[] { "技術売上", "Gijutuuriage" }, new[] { "商品売上", "Shohinuriage" }, new[] { "消費税", "Shohizei" }, new[] { "売上合計", "Uriagegokei" }, new[] { "客単価", "Kyakutanka" } };
            foreach (DataGrid g in new[] { dataGridTanto, dataGridHi, dataGridTuki })
            {
                foreach (string[] r in shukeiRetu)
                {
                    g.Columns.Add(new DataGridTextColumn { Header = r[0], Binding = new Binding(r[1]) });
                }
            }
            // Menu line numbers 1 to 10; handlers use SelectedIndex + 1 as the line number string.
            comboBoxGBango.ItemsSource = comboBoxSBango.ItemsSource = Enumerable.Range(1, 10).ToList();
            comboBoxGBango.SelectedIndex = comboBoxSBango.SelectedIndex = 0;
            // Created once with a reference to this window and reused; ButtonKensaku_Click only
            // shows it again.
            kensaku = new WindowKensaku(this);

            // The order matters: listTid and the staff combos are filled before TantoInit and
            // UketukeInit, the item combos before visit rows get their text, and the customer
            // combo and listUid before UketukeInit selects from them.
            TantoKensaku();
            TantoInit(0);
            MenuInit();
            KokyakuCombo();
            KensakuRc();
            UketukeInit(0);
            Kensaku("");
        }

        private void Window_Closed(object sender, System.EventArgs e)
        {
            // Persists the user settings, such as the tax rate and the last search start date,
            // when the window closes.
            bps.Properties.Settings.Default.Save();
        }

        #region 検索
        private void ButtonKensaku_Click(object sender, RoutedEventArgs e)
        {
            kensaku.Show();
            // Show alone leaves an already open window behind this one, so Activate brings it to
            // the front.
            kensaku.Activate();
        }

        /// <summary>
        /// KensakuNaiyo is filled when the search window searched and emptied when it was
        /// cancelled, so with no search every list holds all rows.
        /// </summary>
        bool HidukeKensaku()
        {
            return KensakuNaiyo.Text != "" && kensaku.rb_HidukeKensaku.IsChecked == true;
        }

        string KensakuMoji(string srch)
        {
            // After a search the search window's text replaces srch, and this holds even for a
            // date search.
            return KensakuNaiyo.Text != "" ? kensaku.textBoxS.Text : srch;
        }

        string KensakuFrom()
        {
            return HidukeKensaku() ? Hiduke(kensaku.datepickerStart) : "";
        }

        string KensakuTo()
        {
            return HidukeKensaku() ? Hiduke(kensaku.datepickerEnd) : "";
        }

        //来店日と同じ書式の日付
        static string Hiduke(DatePicker d)
        {
            // Zero-padded, so a date such as 2026/12/05 compares as a string in date order.
            return d.SelectedDate.HasValue ? d.SelectedDate.Value.ToString("yyyy/MM/dd") : "";
        }
        #endregion

        #region 受付
        /// <summary>
        /// Visits of the search: a date range, a name or phone text, or all.
        /// </summary>
        public void KensakuRc()
        {
            Reception rc = new Reception();
            string moji = KensakuMoji("");
            // Chooses a date range first, then text, then all. Only the index is reset, so the
            // caller must call UketukeInit to refresh the panel.
            listUid = HidukeKensaku() ? rc.SearchId(db, KensakuFrom(), KensakuTo()) : moji != "" ? rc.SearchId(db, moji) : rc.SearchId(db);
            ReceptionIndex = 0;
        }

        /// <summary>
        /// Shows the visit at index of listUid; an index past the end shows an empty new visit
        /// dated today.
        /// </summary>
        public void UketukeInit(int index)
        {
            ReceptionIndex = index;
            Reception rc = new Reception();
            // With three ids, index 3 makes ari false and a blank visit is shown.
            bool ari = index < listUid.Count;
            if (ari)
            {
                rc.Uid = listUid[index];
                rc.SearchRc(db);
                // Index 1 of three ids gives "2/3".
                rc.NumByAll_u = (index + 1).ToString() + "/" + listUid.Count.ToString();
            }
            else
            {
                rc.Raitenbi = System.DateTime.Now.ToString("yyyy/MM/dd");
            }
            // Set before the fields and KokyakuSentaku, because KokyakuSentaku reads the customer
            // nid from this DataContext.
            panelUketuke.DataContext = rc;
            txtUketukeNo.Text = ari ? rc.Uid.ToString() : "";
            textBox23.Text = rc.Kokyakuid;
            KokyakuSentaku();
            textBox24.Text = rc.Raitenbi;
            textBoxNyuJ.Text = rc.Raitenjikoku;
            textBoxTaiJ.Text = rc.Taitenjikoku;
            textBoxNimotsu.Text = rc.Nimotsu;
            textBoxSimei.Text = rc.Simei;
            textBoxShiharai.Text = rc.Shiharai;
            comboBox55.Text = rc.Tanto;
            for (int i = 0; i < 10; i++)
            {
                //品目を選ぶとメニューの価格が入るので、価格は品目の後に戻す
                comboG[i].Text = Koumoku(rc.TechnicalContents, i);
                // Price restored after the item combo for the same row.
                textG[i].Text = Koumoku(rc.TechnicalContentsK, i);
                comboS[i].Text = Koumoku(rc.ProductContents, i);
                textSK[i].Text = Koumoku(rc.ProductContentsK, i);
                textST[i].Text = Koumoku(rc.ProductContentsT, i);
            }
        }

        static string Koumoku(string[] naiyo, int i)
        {
            // A null or short array yields "", so rows beyond the saved ones are cleared and not
            // left from the previous visit.
            return naiyo != null && i < naiyo.Length ? naiyo[i] : "";
        }

        //入力中の受付。明細はタブ区切りで保存する
        Reception UketukeForm()
        {
            // The customer nid comes from the DataContext, where ComboBoxUname_SelectionChanged
            // puts it. All ten rows are joined even when empty, so a row's position survives the
            // round trip, as in "カット\t\t…".
            return new Reception(IntParser.intParse(txtUketukeNo.Text), ((Reception)panelUketuke.DataContext).Kokyakunid, textBox24.Text, textBoxNimotsu.Text, textBoxSimei.Text, comboBox55.Text, textBoxNyuJ.Text, textBoxTaiJ.Text, textBoxShiharai.Text,
                string.Join("\t", comboG.Select(c => c.Text)), string.Join("\t", textG.Select(t => t.Text)),
                string.Join("\t", comboS.Select(c => c.Text)), string.Join("\t", textSK.Select(t => t.Text)), string.Join("\t", textST.Select(t => t.Text)));
        }

        private void ButtonUMae_Click(object sender, RoutedEventArgs e)
        {
            if (ReceptionIndex > 0) UketukeInit(ReceptionIndex - 1);
        }

        private void ButtonUTugi_Click(object sender, RoutedEventArgs e)
        {
            // Stops at the last visit; a blank visit is reached only through ButtonUShinki_Click.
            if (ReceptionIndex < listUid.Count - 1) UketukeInit(ReceptionIndex + 1);
        }

        private void ButtonUShinki_Click(object sender, RoutedEventArgs e)
        {
            UketukeInit(listUid.Count);
        }

        private void ButtonUToroku_Click(object sender, RoutedEventArgs e)
        {
            UketukeForm().Insert(db);
            // Reloads every id without the current search filter, then shows the last one.
            listUid = new Reception().SearchId(db);
            UketukeInit(listUid.Count - 1);
        }

        private void ButtonUKoshin_Click(object sender, RoutedEventArgs e)
        {
            Reception f = UketukeForm();
            // cn[i] and v[i] must stay paired; each column is written by its own Update call.
            string[] cn = { "kokyakunid", "raitenbi", "nimotsu", "simei", "tanto", "raitenjikoku", "taitenjikoku", "shiharai", "gijutunaiyo", "gijutunaiyok", "shohinnaiyo", "shohinnaiyok", "shohinnaiyot" };
            string[] v = { f.Kokyakunid, f.Raitenbi, f.Nimotsu, f.Simei, f.Tanto, f.Raitenjikoku, f.Taitenjikoku, f.Shiharai, f.Gijutunaiyo, f.Gijutunaiyok, f.Shohinnaiyo, f.Shohinnaiyok, f.Shohinnaiyot };
            for (int i = 0; i < cn.Length; i++)
            {
                f.Update(db, cn[i], v[i]);
            }
            UketukeInit(ReceptionIndex);
        }

        private void ButtonUSakujo_Click(object sender, RoutedEventArgs e)
        {
            Reception rc = (Reception)panelUketuke.DataContext;
            rc.Del(db);
            // The same index now shows the following visit. If the deleted visit was last, the
            // index equals Count and a blank visit appears.
            listUid.Remove(rc.Uid);
            UketukeInit(ReceptionIndex);
        }

        private void ButtonKaikei_Click(object sender, RoutedEventArgs e)
        {
            WindowKaikei w = new WindowKaikei(this);
            w.ShowDialog();
            // The panel is reloaded only when the payment dialog was not cancelled.
            if (!w.IsCancel) UketukeInit(ReceptionIndex);
        }

        private void ComboBoxUname_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboboxItemC c = comboBoxUname.SelectedItem as ComboboxItemC;
            // The selection is null when KokyakuSentaku finds no match, and the current visit is
            // then left unchanged.
            if (c == null) return;
            Reception rc = (Reception)panelUketuke.DataContext;
            textBox23.Text = c.id.ToString();
            // UketukeForm reads this nid when the visit is saved.
            rc.Kokyakunid = c.nid.ToString();
            rc.HuriganaK = c.hurigana;
            rc.SeibetuK = c.seibetu;
        }

        //技術・商品の品目を選ぶとその価格を入れる
        private void ComboBoxMenu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBoxItemG g = ((ComboBox)sender).SelectedItem as ComboBoxItemG;
            if (g == null) return;
            // IndexOf returns -1 when sender is not a technical combo, so it must be a product
            // combo. For example, comboBoxS3 gives i = -1, then index 2 in comboS, and the price
            // goes to textSK[2].
            int i = System.Array.IndexOf(comboG, sender);
            (i >= 0 ? textG[i] : textSK[System.Array.IndexOf(comboS, sender)]).Text = g.nedan;
        }

        void KokyakuCombo()
        {
            // Replacing ItemsSource drops the selection, so the shown visit's customer is selected
            // again afterwards.
            comboBoxUname.ItemsSource = new Customer("").Search(db).Select(c => new ComboboxItemC { id = c.Id, nid = c.Nid, name = c.Name, hurigana = c.Hurigana, seibetu = c.Seibetu, tanjobi = c.Tanjobi, raitenyotei = c.Raitenyotei }).ToList();
            KokyakuSentaku();
        }

        //表示中の受付の顧客を選ぶ
        void KokyakuSentaku()
        {
            string nid = (panelUketuke.DataContext as Reception)?.Kokyakunid;
            // The match is on nid text. A null DataContext or an unknown nid gives a null
            // selection.
            comboBoxUname.SelectedItem = ((List<ComboboxItemC>)comboBoxUname.ItemsSource).FirstOrDefault(c => c.nid.ToString() == nid);
        }
        #endregion

        #region 受付台帳・集計
        public void ichiranSearchU()
        {
            // Only the date range filters this grid; the search text is not used.
            dataGridUketuke.ItemsSource = HidukeKensaku() ? new Reception().Search(db, KensakuFrom(), KensakuTo()) : new Reception().Search(db);
        }

        private void ButtonKikanSakujo_Click(object sender, RoutedEventArgs e)
        {
            // Without a date search both bounds are empty strings, and the prompt and Del receive
            // them as they are.
            if (MessageBox.Show(KensakuFrom() + "～" + KensakuTo() + " の受付を削除しますか？", "期間削除", MessageBoxButton.YesNo) != MessageBoxResult.Yes) return;
            new Reception().Del(db, KensakuFrom(), KensakuTo());
            ichiranSearchU();
        }

        public void ichiranSearchTanto()
        {
            // Narrowed further to the staff name typed or chosen in comboBoxTantoS.
            dataGridTanto.ItemsSource = new Shukei().Search(db, KensakuFrom(), KensakuTo(), comboBoxTantoS.Text);
        }

        public void ichiranSearchHi()
        {
            dataGridHi.ItemsSource = new Shukei().Search(db, KensakuFrom(), KensakuTo());
        }

        public void ichiranSearchTuki()
        {
            dataGridTuki.ItemsSource = new Shukei().SearchTuki(db, KensakuFrom(), KensakuTo());
        }
        #endregion

        #region 顧客
        /// <summary>
        /// Customers of the search: who visited in the date range, or who match the text; srch is
        /// the text when the search window holds none.
        /// </summary>
        public void Kensaku(string srch)
        {
            Customer cs = new Customer(KensakuMoji(srch));
            // The text stays in cs even for a date search; SearchId without dates matches it
            // against id, postcode and name.
            listId = HidukeKensaku() ? cs.SearchId(db, KensakuFrom(), KensakuTo()) : cs.SearchId(db);
            KokyakuInit(0);
        }

        /// <summary>
        /// Shows the customer at index of listId with the visits of the search; an index past the
        /// end shows an empty new card.
        /// </summary>
        void KokyakuInit(int index)
        {
            CustomerIndex = index;
            Customer cs = new Customer();
            bool ari = index < listId.Count;
            if (ari)
            {
                cs.Nid = listId[index];
                cs.SearchCs(db);
                cs.NumByAll = (index + 1).ToString() + "/" + listId.Count.ToString();
            }
            panelKokyaku.DataContext = cs;
            textBoxKid.Text = ari ? cs.Id.ToString() : "";
            // The history grid lists this customer's visits within the search range; a blank card
            // clears it.
            dataGridRireki.ItemsSource = ari ? new Shukei().SearchKokyaku(db, KensakuFrom(), KensakuTo(), cs.Nid) : null;
        }

        private void ButtonKMae_Click(object sender, RoutedEventArgs e)
        {
            if (CustomerIndex > 0) KokyakuInit(CustomerIndex - 1);
        }

        private void ButtonKTugi_Click(object sender, RoutedEventArgs e)
        {
            if (CustomerIndex < listId.Count - 1) KokyakuInit(CustomerIndex + 1);
        }

        private void ButtonKShinki_Click(object sender, RoutedEventArgs e)
        {
            KokyakuInit(listId.Count);
        }

        //IDを入れた時はそのID、空の時は最大ID+1で登録する
        private void ButtonKToroku_Click(object sender, RoutedEventArgs e)
        {
            Customer cs = (Customer)panelKokyaku.DataContext;
            cs.Id = IntParser.intParse(textBoxKid.Text);
            cs.Insert(db, textBoxKid.Text != "");
            // The Nid that Insert gave cs is appended, so the new card is shown at the last index.
            listId.Add(cs.Nid);
            KokyakuInit(listId.Count - 1);
            // Refreshes the visit tab's customer combo so the new customer can be chosen there.
            KokyakuCombo();
        }

        private void ButtonKKoshin_Click(object sender, RoutedEventArgs e)
        {
            Customer cs = (Customer)panelKokyaku.DataContext;
            // Column names paired by index with the values on the next line; the id comes from the
            // text box, and the other values come from the bound customer.
            string[] cn = { "id", "hurigana", "name", "shokugyo", "shumi", "seibetu", "raitendoki", "yubinbango", "jusho1", "jusho2", "jusho3", "tel1", "tel2", "email", "tanjobi", "biko", "yobi1", "yobi2", "raitenyotei", "kubun" };
            string[] v = { textBoxKid.Text, cs.Hurigana, cs.Name, cs.Shokugyo, cs.Shumi, cs.Seibetu, cs.Raitendoki, cs.Yubinbango, cs.Jusho1, cs.Jusho2, cs.Jusho3, cs.Tel1, cs.Tel2, cs.Email, cs.Tanjobi, cs.Biko, cs.Yobi1, cs.Yobi2, cs.Raitenyotei, cs.Kubun };
            for (int i = 0; i < cn.Length; i++)
            {
                cs.Update(db, cn[i], v[i]);
            }
            KokyakuInit(CustomerIndex);
            KokyakuCombo();
        }

        private void ButtonKSakujo_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("この顧客を削除しますか？", "削除", MessageBoxButton.YesNo) != MessageBoxResult.Yes) return;
            Customer cs = (Customer)panelKokyaku.DataContext;
            cs.Del(db);
            // Same index rule as visit deletion: the next customer is shown, or a blank card after
            // the last one.
            listId.Remove(cs.Nid);
            KokyakuInit(CustomerIndex);
            KokyakuCombo();
        }
        #endregion

        #region 顧客一覧
        public void ichiranSearch()
        {
            Customer cs = new Customer(KensakuMoji(""));
            // Checked selects the P searches, which the tests expect to list in ascending id
            // order.
            bool p = checkBoxShojun.IsChecked == true;
            if (HidukeKensaku())
            {
                dataGridKokyaku.ItemsSource = p ? cs.SearchKikanP(db, KensakuFrom(), KensakuTo()) : cs.SearchKikan(db, KensakuFrom(), KensakuTo());
            }
            else
            {
                dataGridKokyaku.ItemsSource = p ? cs.SearchP(db) : cs.Search(db);
            }
        }

        private void ButtonIchiranHyoji_Click(object sender, RoutedEventArgs e)
        {
            Customer cs = new Customer();
            // Inclusive id range: "1" to "2" lists ids 2 and 1, or 1 and 2 when the box is
            // checked.
            dataGridKokyaku.ItemsSource = checkBoxShojun.IsChecked == true ? cs.SearchP(db, textBoxIdFrom.Text, textBoxIdTo.Text) : cs.Search(db, textBoxIdFrom.Text, textBoxIdTo.Text);
        }

        private void ButtonIchiranSakujo_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("ID " + textBoxIdFrom.Text + "～" + textBoxIdTo.Text + " の顧客を削除しますか？", "削除", MessageBoxButton.YesNo) != MessageBoxResult.Yes) return;
            new Customer().Del(db, textBoxIdFrom.Text, textBoxIdTo.Text);
            // Reuses the range display so the grid shows what remains.
            ButtonIchiranHyoji_Click(sender, e);
            KokyakuCombo();
        }

        private void ButtonSaishin_Click(object sender, RoutedEventArgs e)
        {
            // The text is a count; with ids 1 to 3, "2" lists 3 and 2.
            dataGridKokyaku.ItemsSource = new Customer().Search(db, textBoxSaishin.Text);
        }
        #endregion

        #region マスタ
        //担当者の一覧と担当者コンボ。表がまだ無い時の一覧は空
        void TantoKensaku()
        {
            // Checks that the table exists before asking it for ids, because the staff table is
            // first created by a first insert.
            listTid = new Database(db).tableExists("tanto") ? new Tanto().SearchId(db) : new List<int>();
            // One list object feeds both staff combos.
            List<string> t = new Tanto().SearchAll(db).Select(x => x.Tname).ToList();
            comboBox55.ItemsSource = t;
            comboBoxTantoS.ItemsSource = t;
        }

        void TantoInit(int index)
        {
            TantoIndex = index;
            Tanto t = new Tanto();
            // An index past the end, such as after the last staff member is deleted, shows a blank
            // entry.
            if (index < listTid.Count)
            {
                t.Tid = listTid[index];
                t.SearchTn(db);
                t.NumByAll_t = (index + 1).ToString() + "/" + listTid.Count.ToString();
            }
            groupTanto.DataContext = t;
        }

        private void ButtonTMae_Click(object sender, RoutedEventArgs e)
        {
            if (TantoIndex > 0) TantoInit(TantoIndex - 1);
        }

        private void ButtonTTugi_Click(object sender, RoutedEventArgs e)
        {
            if (TantoIndex < listTid.Count - 1) TantoInit(TantoIndex + 1);
        }

        private void ButtonTTuika_Click(object sender, RoutedEventArgs e)
        {
            new Tanto(0, textBoxTname.Text).Insert(db);
            TantoKensaku();
            // The tests expect SearchId to list the first insert first, so the new member sits at
            // the last index.
            TantoInit(listTid.Count - 1);
        }

        private void ButtonTHenko_Click(object sender, RoutedEventArgs e)
        {
            ((Tanto)groupTanto.DataContext).Update(db, "tname", textBoxTname.Text);
            TantoKensaku();
            TantoInit(TantoIndex);
        }

        private void ButtonTSakujo_Click(object sender, RoutedEventArgs e)
        {
            // Deletes by the name in the text box, not by the shown Tid.
            new Tanto().Del(db, textBoxTname.Text);
            TantoKensaku();
            TantoInit(TantoIndex);
        }

        //技術・商品メニューの表と受付の品目コンボ
        void MenuInit()
        {
            // Called directly with nulls to refresh both menu grids; the handler never reads its
            // arguments.
            ComboBoxBango_SelectionChanged(null, null);
            for (int i = 0; i < 10; i++)
            {
                string bango = (i + 1).ToString();
                // Row i+1 of the visit form offers the items of menu line i+1.
                comboG[i].ItemsSource = new Gijutu().SearchAll(db, bango).Select(g => new ComboBoxItemG { id = g.Id, text = g.Gijutunaiyo, nedan = g.Gijutunaiyok }).ToList();
                comboS[i].ItemsSource = new Shohin().SearchAll(db, bango).Select(s => new ComboBoxItemG { id = s.Id, text = s.Shohinnaiyo, nedan = s.Shohinnaiyot }).ToList();
            }
        }

        private void ComboBoxBango_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedIndex 0 is line "1"; this follows the lists that the constructor put in the
            // combos.
            dataGridGijutu.ItemsSource = new Gijutu().SearchAll(db, (comboBoxGBango.SelectedIndex + 1).ToString());
            dataGridShohin.ItemsSource = new Shohin().SearchAll(db, (comboBoxSBango.SelectedIndex + 1).ToString());
        }

        private void ButtonGTuika_Click(object sender, RoutedEventArgs e)
        {
            // Adds the item to the line chosen in comboBoxGBango, then refreshes the grids and all
            // twenty row combos.
            new Gijutu(0, textBoxGnaiyo.Text, textBoxGnedan.Text, (comboBoxGBango.SelectedIndex + 1).ToString()).Insert(db);
            MenuInit();
        }

        private void ButtonGSakujo_Click(object sender, RoutedEventArgs e)
        {
            Gijutu g = dataGridGijutu.SelectedItem as Gijutu;
            // With no row selected, nothing is deleted.
            if (g == null) return;
            g.Del(db, g.Id);
            MenuInit();
        }

        private void ButtonSTuika_Click(object sender, RoutedEventArgs e)
        {
            new Shohin(0, textBoxSnaiyo.Text, textBoxSnedan.Text, (comboBoxSBango.SelectedIndex + 1).ToString()).Insert(db);
            MenuInit();
        }

        private void ButtonSSakujo_Click(object sender, RoutedEventArgs e)
        {
            Shohin s = dataGridShohin.SelectedItem as Shohin;
            if (s == null) return;
            s.Del(db, s.Id);
            MenuInit();
        }
        #endregion
    }
}
