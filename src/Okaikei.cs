/*
 * Holds one record as a bindable object whose every property setter raises PropertyChanged. Only
 * Id and Nid are integers; every other field is a string, kept as given without parsing or
 * validation, so any arithmetic or formatting on these values happens outside this class. It has
 * no constructor or storage logic of its own, and callers fill it through the setters.
 */
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace bps
{
    class Okaikei : INotifyPropertyChanged
    {

        #region NotifyProperty
        /// <summary>
        /// Assigns, then always notifies, even when the value is equal; propertyName is filled in
        /// by the compiler from the calling property, so no name literals are needed, and the
        /// handler is read once into a local so it cannot turn null mid-call.
        /// </summary>
        private void SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            field = value;
            var eventHandler = PropertyChanged;
            if (eventHandler != null) { eventHandler(this, new PropertyChangedEventArgs(propertyName)); }
        }
        /// <summary>
        /// Backing fields are written only through SetProperty in the setters below, so writing a
        /// field directly would skip notification.
        /// </summary>
        private int id;
        private int nid;
        private string hurigana;
        private string name;
        private string seibetu;
        private string nyutenjikoku;
        private string taitenjikoku;
        private string raitenbi;
        private string tanto;
        private string gijutuuriage;
        private string gijutuchoseigaku;
        private string gijutunebikiritu;
        private string gijutushokei;
        private string shohinuriage;
        private string shohinchoseigaku;
        private string shohinnebikiritu;
        private string shohinshokei;
        private string shohizei;
        private string uriagegokei;
        private string oazukari;
        /// <summary>
        /// Each property pairs a plain getter with a SetProperty setter; a new property written in
        /// the same form stays bindable.
        /// </summary>
        public int Id { set { this.SetProperty(ref this.id, value); } get { return this.id; } }
        public int Nid { set { this.SetProperty(ref this.nid, value); } get { return this.nid; } }
        public string Hurigana { set { this.SetProperty(ref this.hurigana, value); } get { return this.hurigana; } }
        public string Name { set { this.SetProperty(ref this.name, value); } get { return this.name; } }
        public string Seibetu { set { this.SetProperty(ref this.seibetu, value); } get { return this.seibetu; } }
        public string Nyutenjikoku { set { this.SetProperty(ref this.nyutenjikoku, value); } get { return this.nyutenjikoku; } }
        public string Taitenjikoku { set { this.SetProperty(ref this.taitenjikoku, value); } get { return this.taitenjikoku; } }
        public string Raitenbi { set { this.SetProperty(ref this.raitenbi, value); } get { return this.raitenbi; } }
        public string Tanto { set { this.SetProperty(ref this.tanto, value); } get { return this.tanto; } }
        public string Gijutuuriage { set { this.SetProperty(ref this.gijutuuriage, value); } get { return this.gijutuuriage; } }
        public string Gijutuchoseigaku { set { this.SetProperty(ref this.gijutuchoseigaku, value); } get { return this.gijutuchoseigaku; } }
        public string Gijutunebikiritu { set { this.SetProperty(ref this.gijutunebikiritu, value); } get { return this.gijutunebikiritu; } }
        public string Gijutushokei { set { this.SetProperty(ref this.gijutushokei, value); } get { return this.gijutushokei; } }
        public string Shohinuriage { set { this.SetProperty(ref this.shohinuriage, value); } get { return this.shohinuriage; } }
        public string Shohinchoseigaku { set { this.SetProperty(ref this.shohinchoseigaku, value); } get { return this.shohinchoseigaku; } }
        public string Shohinnebikiritu { set { this.SetProperty(ref this.shohinnebikiritu, value); } get { return this.shohinnebikiritu; } }
        public string Shohinshokei { set { this.SetProperty(ref this.shohinshokei, value); } get { return this.shohinshokei; } }
        public string Shohizei { set { this.SetProperty(ref this.shohizei, value); } get { return this.shohizei; } }
        public string Uriagegokei { set { this.SetProperty(ref this.uriagegokei, value); } get { return this.uriagegokei; } }
        public string Oazukari { set { this.SetProperty(ref this.oazukari, value); } get { return this.oazukari; } }
        #endregion

        /// <summary>
        /// Raised by SetProperty; the OnPropertyChanged helper below sends the same notification
        /// for an explicitly given name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Takes the name explicitly, for notifying a property other than the caller's.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
