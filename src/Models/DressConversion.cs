/*
 * Holds five string values under international, UK, euro, USA and Italy headings, set together by
 * the constructor and editable afterwards through plain properties.
 */
namespace WhichSize.Models
{
    public class DressConversion
    {
        private string international;
        private string uk;
        private string euro;
        private string usa;
        private string italy;

        public string International
        {
            get => international; set => international = value;
        }
        public string Uk
        {
            get => uk; set => uk = value;
        }
        public string Euro
        {
            get => euro; set => euro = value;
        }
        public string Usa
        {
            get => usa; set => usa = value;
        }
        public string Italy
        {
            get => italy; set => italy = value;
        }

        /// <summary>
        /// The parameters eu and us fill Euro and Usa, so argument order decides where each value
        /// lands, and nothing is checked.
        /// </summary>
        public DressConversion(string international, string uk, string eu, string us, string italy)
        {
            International = international;
            Uk = uk;
            Euro = eu;
            Usa = us;
            Italy = italy;
        }
    }
}
