/*
 * Carries string fields plus id and nid as one list entry; ToString returns name, so only name is
 * shown.
 */
namespace bps
{
    class ComboboxItemC
    {
        public string hurigana;
        public string name;
        public int id;
        public int nid;
        public string seibetu;
        public string tanjobi;
        public string raitenyotei;

        public override string ToString() { return name; }
    }

}
