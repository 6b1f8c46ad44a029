/*
 * List entry pairing text with id and nedan; displays only text.
 */
namespace bps
{
    public class ComboBoxItemG
    {
        public string text;
        public int id;
        public string nedan;

        public override string ToString() { return text; }
    }

}
