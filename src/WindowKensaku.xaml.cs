/*
 * Runs a search dialog: it writes a description of the search into MainWindow.KensakuNaiyo and
 * then calls the main window's search routine for the selected tab. The start date is remembered
 * in user settings, and the end date defaults to today. The two radio buttons clear each other so
 * only one mode is checked. Both buttons hide the window rather than close it, so the same
 * instance can be shown again.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace bps
{
    /// <summary>
    /// WindowKensaku.xaml の相互作用ロジック
    /// </summary>
    public partial class WindowKensaku : Window
    {
        public MainWindow Mwx;
        public WindowKensaku(MainWindow Mw)
        {
            Mwx = Mw;
            InitializeComponent();
            datepickerStart.Text = bps.Properties.Settings.Default.DateKensakuStart;
        }

        /// <summary>
        /// Any exception while unchecking the other button is ignored.
        /// </summary>
        private void Rb_HidukeKensaku_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                rb_MojiKensaku.IsChecked = false;
            }
            catch (Exception)
            {
                
            }
        }

        private void Rb_MojiKensaku_Checked(object sender, RoutedEventArgs e)
        {
            rb_HidukeKensaku.IsChecked = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // In a custom format, "/" is replaced by the current culture's date separator.
            datepickerEnd.Text = DateTime.Now.ToString("yyyy/MM/dd");
        }

        private void DatepickerStart_CalendarClosed(object sender, RoutedEventArgs e)
        {
            // Saved right away so the start date persists across sessions.
            bps.Properties.Settings.Default.DateKensakuStart = datepickerStart.Text;
            bps.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Dispatches on the main window's tab index. For index 5, it reloads customers and binds
        /// the record at CustomerIndex with a counter such as "1/12" for index 0 of 12. Failures,
        /// such as an empty list, are shown in a message.
        /// </summary>
        public void tabshori()
        {
            switch (Mwx.tabControl.SelectedIndex)
            {
                case 5://customer
                    try
                    {
                        Mwx.Kensaku("");
                        
                        Customer cs = new Customer();

                        cs.NumByAll = (Mwx.CustomerIndex + 1).ToString() + "/" + Mwx.listId.Count.ToString();
                        cs.Nid = Mwx.listId[Mwx.CustomerIndex];
                        cs.SearchCs("bps.db");
                        this.DataContext = cs; 
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("顧客データ未登録：" + ex.Message);
                    }
                    break;
                case 6://customerlist
                    Mwx.ichiranSearch();
                    break;
                case 1://uketukereg                      
                    Mwx.ichiranSearchU();
                    break;
                case 2://tanto
                    Mwx.ichiranSearchTanto();
                    break;
                case 3://hinmoku
                    Mwx.ichiranSearchHi();
                    break;
                case 4:
                    Mwx.ichiranSearchTuki();
                    break;
                case 0:
                    Mwx.KensakuRc();
                    // Re-initialises the reception view at ReceptionIndex after reloading.
                    Mwx.UketukeInit(Mwx.ReceptionIndex);
                    break;
                default:
                    break;


            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
            // IsChecked is a nullable bool, so it is compared with true.
            if (rb_HidukeKensaku.IsChecked==true){
                Mwx.KensakuNaiyo.Text = datepickerStart.Text + "~" + datepickerEnd.Text + " 来店したお客様を検索";
            }
            else
            {
                Mwx.KensakuNaiyo.Text = "<" + textBoxS.Text + ">でお客様を検索";
            }

            tabshori();
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            this.Hide();
            // Cancelling clears the search description on the main window.
            Mwx.KensakuNaiyo.Text = "";
        }
    }
}
