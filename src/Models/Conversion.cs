/*
 * Holds ten string values, one for each measuring or regional sizing system, in a mutable object.
 * The constructor sets all ten at once, and each value can be changed later through its property.
 */
namespace WhichSize.Models
{
    public class Conversion
    {
        /// <summary>
        /// Values are kept as strings, so nothing here parses them or checks units or ranges; null
        /// or empty input is stored unchanged.
        /// </summary>
        private string centimeters;
        private string inches;
        private string uscanada;
        private string uk;
        private string euro;
        private string australianz;
        private string japan;
        private string china;
        private string mexico;
        private string korea;

        public string Centimeters
        {
            get => centimeters; set => centimeters = value;
        }
        public string Inches
        {
            get => inches; set => inches = value;
        }
        public string Uscanada
        {
            get => uscanada; set => uscanada = value;
        }
        public string Uk
        {
            get => uk; set => uk = value;
        }
        public string Euro
        {
            get => euro; set => euro = value;
        }
        public string Australianz
        {
            get => australianz; set => australianz = value;
        }
        public string Japan
        {
            get => japan; set => japan = value;
        }
        public string China
        {
            get => china; set => china = value;
        }
        public string Mexico
        {
            get => mexico; set => mexico = value;
        }
        public string Korea
        {
            get => korea; set => korea = value;
        }

        /// <summary>
        /// All ten parameters are strings matched to properties by position, so swapping two
        /// arguments at a call site still compiles and silently stores values under the wrong
        /// system.
        /// </summary>
        public Conversion(string centimeters, string inches, string uscanada, string uk, string euro, string australianz, string japan, string china, string mexico, string korea)
        {
            // Assignment goes through the properties rather than the fields, so any logic later
            // added to a setter also runs during construction.
            Centimeters = centimeters;
            Inches = inches;
            Uscanada = uscanada;
            Uk = uk;
            Euro = euro;
            Australianz = australianz;
            Japan = japan;
            China = china;
            Mexico = mexico;
            Korea = korea;
        }
    }
}
