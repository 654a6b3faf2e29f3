/*
 * Pairs an id string with a value string; the parameterless constructor leaves both null.
 */
namespace PriroTra
{
    public class ComboBoxItem
    {
        public string mId { get; set; }
        public string mValue { get; set; }

        public ComboBoxItem(string id,string value)
        {
            mId = id;
            mValue = value;
        }
        public ComboBoxItem()
        {

        }

    }
}
