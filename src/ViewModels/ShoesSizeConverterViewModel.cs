/*
 * Drives a shoe size converter over three fixed tables for men, women and kids. SelectPerson picks
 * the active table and restores that group's saved country. Setting CountrySelectedIndex rebuilds
 * SizeList and restores the saved size, and setting SizeSelectedIndex calls FindResults, which
 * fills nine result strings from the matching row and copies them to the clipboard. Each index is
 * saved to Preferences under the group name plus "country" or "size", so each group remembers its
 * own choices. RefreshCommand clears results and dims and disables the pickers, keeping tables and
 * saved indexes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using WhichSize.Models;
using WhichSize.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace WhichSize.ViewModels
{
    public class ShoesSizeConverterViewModel : INotifyPropertyChanged
    {

        /// <summary>
        /// Replacing this list takes effect at the next Men selection, because SelectPerson copies
        /// the field reference into _activePersonList only then.
        /// </summary>
        public List<Conversion> ShoesMenConversionList
        {
            get => _shoesMenConversionList;
            set
            {
                _shoesMenConversionList = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// As with the men's list, a new list is used from the next Women selection.
        /// </summary>
        public List<Conversion> ShoesWomenConversionList
        {
            get => _shoesWomenConversionList;
            set
            {
                _shoesWomenConversionList = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// As with the other two, a new list is used from the next Kid selection.
        /// </summary>
        public List<Conversion> ShoesKidConversionList
        {
            get => _shoesKidConversionList;
            set
            {
                _shoesKidConversionList = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Each row holds one size as ten strings. A "-" cell means there is no equivalent size,
        /// and FillSizeList leaves it out of that country's list.
        /// </summary>
        List<Conversion> _shoesMenConversionList = new List<Conversion>
        {
            new Conversion ("22.8", "9","5","2½","35","3½","21","35.5","-","228"),
            new Conversion("23.1","9⅛","5½","3","35½","4","21.5","36","-","231"),
            new Conversion("23.5","9¼","6","3½","36","4½","22","37","-","235"),
            new Conversion("23.8","9⅜","6½","4","37","5","22.5","37.5","-","238"),
            new Conversion("24.1","9½","7","4½","37½","5½","23","38","-","241"),
            new Conversion("24.5","9⅝","7½","5","38","6","23.5","39","4.5","245"),
            new Conversion("24.8","9¾","8","5½","38½","6½","24","39.5","5","248"),
            new Conversion("25.1","9⅞","8½","6","39","7","24.5","40","5.5","251"),
            new Conversion("25.4","10","9","6½","40","7½","25","41","6","254"),
            new Conversion("25.7","10⅛","9½","7","41","8","25.5","41.5","6.5","257"),
            new Conversion("26","10¼","10","7½","42","8½","26","42","7","260"),
            new Conversion("26.7","10½","10½","8","43","9","27","43","7.5","267"),
            new Conversion("27.3","10¾","12","9½","44","10½","28","44.5","9","273"),
            new Conversion("27.9","11","13","10½","45","11½","29","46","10","279"),
            new Conversion("28.6","11¼","14","11½","46½","12½","30","47","11","286"),
            new Conversion("29.2","11½","15½","13","48½","14","31","48","12.5","292"),
        };
        /// <summary>
        /// These 21 rows have gaps in several columns, so those size lists are shorter than the row
        /// count and a list position does not equal a row index.
        /// </summary>
        List<Conversion> _shoesWomenConversionList = new List<Conversion>
        {
            new Conversion("22.8","9","3½","3","35","3","21.5","35","-","228"),
            new Conversion("23.1","9⅛","4","3½","35½","3½","22","36","-","231"),
            new Conversion("23.5","9¼","4½","4","36","4","22.5","37","-","235"),
            new Conversion("23.8","9⅜","5","4½","37","4½","23","38","4.5","238"),
            new Conversion("24.1","9½","5½","5","37½","5","23.5","39","5","241"),
            new Conversion("24.5","9⅝","6","5½","38","5½","24","39.5","5.5","245"),
            new Conversion("24.8","9¾","6½","6","38½","6","24.5","40","6","248"),
            new Conversion("25.1","9⅞","7","6½","39","6½","25","41","6.5","251"),
            new Conversion("25.4","10","7½","7","40","7","25.5","-","7","254"),
            new Conversion("25.7","10⅛","8","7½","41","7½","26","42","7.5","257"),
            new Conversion("26","10¼","8½","8","42","8","26.5","43","9","260"),
            new Conversion("26.3","10⅜","9","8½","43","8½","27","43.5","-","263"),
            new Conversion("26.7","10½","9½","9","43½","9","27.5","44","10","267"),
            new Conversion("27","10⅝","10","9½","44","9½","28","44.5","-","270"),
            new Conversion("27.3","10¾","10½","10","44½","10","28.5","45","11","273"),
            new Conversion("27.6","10⅞","11","10½","45","10½","29","46","-","276"),
            new Conversion("27.9","11","11½","11","45½","11","29.5","-","12.5","279"),
            new Conversion("28.3","11⅛","12","11½","46","11½","30","47","-","283"),
            new Conversion("28.6","11¼","12½","12","46½","12","30.5","47.5","-","286"),
            new Conversion("28.9","11⅜","13","12½","47","12½","31","48","-","289"),
            new Conversion("29.2","11½","13½","13","47½","13","31.5","-","-","292")
        };
        /// <summary>
        /// Some columns repeat a value in adjacent rows, such as "9" in the seventh column of the
        /// second and third rows. The size list then shows it twice, and FindResults resolves
        /// either entry to the first of those rows. The last three columns hold values only in some
        /// rows, so those lists are shorter.
        /// </summary>
        List<Conversion> _shoesKidConversionList = new List<Conversion>
        {
            new Conversion("8.3","3¼","½","0","15½","0","8.5","-","-","-"),
            new Conversion("8.9","3½","1","½","16","½","9","-","-","-"),
            new Conversion("9.2","3⅝","1½","1","16½","1","9","-","-","-"),
            new Conversion("9.5","3¾","2","1","17","1","9.5","-","-","-"),
            new Conversion("10.2","4","2½","1½","17½","1½","10","-","-","-"),
            new Conversion("10.5","4⅛","3","2","18","2","10.5","-","-","-"),
            new Conversion("10.8","4¼","3½","2½","18½","2½","11","-","-","-"),
            new Conversion("11.4","4½","4","3","19","3","11.5","-","-","-"),
            new Conversion("11.7","4⅝","4½","3½","19½","3½","11.5","115","11.5","130"),
            new Conversion("12.1","4¾","5","4","20","4","12","-","-","-"),
            new Conversion("12.7","5","5½","4½","21","4½","12.5","125","12.5","135"),
            new Conversion("13","5⅛","6","5","22","5","13","-","-","-"),
            new Conversion("13.3","5¼","6½","5½","22½","5½","13","130","13","140"),
            new Conversion("14","5½","7","6","23","6","14","-","-","-"),
            new Conversion("14.3","5⅝","7½","6½","23½","6½","14","140","14","145"),
            new Conversion("14.6","5¾","8","7","24","7","14.5","-","-","-"),
            new Conversion("15.2","6","8½","7½","24½","7½","15","150","15","150"),
            new Conversion("15.6","6⅛","9","8","25","8","15.5","-","-","-"),
            new Conversion("15.9","6¼","9½","8½","26","8½","16","155","16","155"),
            new Conversion("16.5","6½","10","9","27","9","16.5","-","-","-"),
            new Conversion("16.8","6⅝","10½","9½","27½","9½","17","160","17","160"),
            new Conversion("17.1","6¾","11","10","28","10","17","165","17.5","165"),
            new Conversion("17.8","7","11½","10½","29","10½","18","170","18","170"),
            new Conversion("18.1","7⅛","12","11","30","11","18","175","18.5","175"),
            new Conversion("18.4","7¼","12½","11½","30½","11½","18.5","180","19","180"),
            new Conversion("19.1","7½","13","12","31","12","19","185","19.5","185"),
            new Conversion("19.4","7⅝","13½","12½","31½","12½","19.5","200","21","195"),

        };

        /// <summary>
        /// Points at one of the three tables, not a copy. It is null before any group is chosen,
        /// and FillSizeList does nothing while it is null.
        /// </summary>
        List<Conversion> _activePersonList;

        /// <summary>
        /// Entries must match the case labels in FillSizeList and FindResults exactly. The position
        /// of each entry is the index CountrySelectedIndex saves, so reordering the list changes
        /// what saved indexes mean.
        /// </summary>
        List<string> _countryList = new List<string>(){ "US/Canada", "UK", "Euro", "Australia/NZ", "Japan", "China", "Mexico", "Korea" };
        public List<string> CountryList
        {
            get => _countryList;
            set
            {
                _countryList = value;
                OnPropertyChanged();
            }
        }
        int _countrySelectedIndex;
        /// <summary>
        /// Setting a valid index saves it for the current group, records the country name and
        /// rebuilds the size list. That in turn restores the size and recomputes the results.
        /// </summary>
        public int CountrySelectedIndex
        {
            get => _countrySelectedIndex;
            set
            {
                // -1, the Picker value for no selection, is ignored and leaves the previous
                // country in place. Any other value must be a valid index into _countryList.
                if (value != -1)
                {
                    _countrySelectedIndex = value;
                    // The key is the group name plus "country", for example "Womencountry". Before
                    // any group is chosen _menwomenkid is null and the key is just "country".
                    Preferences.Set(_menwomenkid + "country", _countrySelectedIndex);
                    // Set before FillSizeList because its switch reads this name.
                    _countrySelectedItem = _countryList[value];
                    OnPropertyChanged();
                    FillSizeList();
                }
            }
        }
        string _countrySelectedItem;
        /// <summary>
        /// Strings from one column of the active table, in table order, with "-" cells dropped. A
        /// picker position indexes this list, not the table.
        /// </summary>
        List<string> _sizeList;
        public List<string> SizeList
        {
            get => _sizeList;
            set
            {
                _sizeList = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Projects the active table onto the selected country's column. It then restores the
        /// group's saved size index through SizeSelectedIndex, whose setter runs FindResults.
        /// </summary>
        void FillSizeList()
        {
            // Null until a group is chosen, and while SelectPerson sets the country index before it
            // assigns the group's list, so this guard skips that call, and SelectPerson calls this
            // method again afterward.
            if (_activePersonList != null)
            {
                // A name that matches no case leaves SizeList as it was.
                switch (_countrySelectedItem)
                {
                    case "US/Canada":
                        // Each case filters out "-" before selecting the column. For example, a
                        // kids' column with values in 13 of 27 rows yields a 13-entry list.
                        var uscanadaList = from size in _activePersonList where size.Uscanada != "-" select size.Uscanada;
                        SizeList = uscanadaList.ToList();
                        break;
                    case "UK":
                        var ukList = from size in _activePersonList where size.Uk != "-" select size.Uk;
                        SizeList = ukList.ToList();
                        break;
                    case "Euro":
                        var euroList = from size in _activePersonList where size.Euro != "-" select size.Euro;
                        SizeList = euroList.ToList();
                        break;
                    case "Australia/NZ":
                        var australiaList = from size in _activePersonList where size.Australianz != "-" select size.Australianz;
                        SizeList = australiaList.ToList();
                        break;
                    case "Japan":
                        var japanList = from size in _activePersonList where size.Japan != "-" select size.Japan;
                        SizeList = japanList.ToList();
                        break;
                    case "China":
                        var chinaList = from size in _activePersonList where size.China != "-" select size.China;
                        SizeList = chinaList.ToList();
                        break;
                    case "Mexico":
                        var mexicoList = from size in _activePersonList where size.Mexico != "-" select size.Mexico;
                        SizeList = mexicoList.ToList();
                        break;
                    case "Korea":
                        var koreaList = from size in _activePersonList where size.Korea != "-" select size.Korea;
                        SizeList = koreaList.ToList();
                        break;

                }
                // A saved index can point past the end of a shorter list. For example, index 20
                // from the women's Euro list is beyond their 11-entry Mexico list, so it falls
                // back to 0.
                var savedSizeIndex = Preferences.Get(_menwomenkid + "size", 0);
                SizeSelectedIndex = _sizeList != null && savedSizeIndex >= _sizeList.Count ? 0 : savedSizeIndex;
            }
        }
        int _sizeSelectedIndex;
        /// <summary>
        /// Picker position in SizeList. Setting a valid index reads the size text, saves the index
        /// for the current group and recomputes the results.
        /// </summary>
        public int SizeSelectedIndex
        {
            get => _sizeSelectedIndex;
            set
            {
                // -1 is ignored, so the results from the previous size stay shown.
                if (value != -1)
                {
                    _sizeSelectedIndex = value;
                    // FindResults matches this text by value, since the position in the filtered
                    // list differs from the row index whenever rows were dropped.
                    _sizeSelectedItem = _sizeList[value];
                    // The key is the group name plus "size", for example "Kidsize". FillSizeList
                    // reads it back when the group or country changes.
                    Preferences.Set(_menwomenkid + "size", _sizeSelectedIndex);
                    OnPropertyChanged();
                    FindResults();
                }
            }
        }
        string _sizeSelectedItem;

        /// <summary>
        /// All nine result strings joined for display and for the clipboard; RefreshItems empties
        /// it.
        /// </summary>
        string _resultLabel;


        public string ResultLabel
        {
            get => _resultLabel;
            set
            {
                _resultLabel = value;
                OnPropertyChanged();
            }
        }
        bool _resultLabelVisible;
        public bool ResultLabelVisible
        {
            get => _resultLabelVisible;
            set
            {
                _resultLabelVisible = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Each result is a heading, a newline and the value from the matched row. FindResults sets
        /// all nine together.
        /// </summary>
        string _result1;
        string _result2;
        string _result3;
        string _result4;
        string _result5;
        string _result6;
        string _result7;
        string _result8;
        string _result9;

        public string Result1
        {
            get => _result1;
            set
            {
                _result1 = value;
                OnPropertyChanged();
            }
        }
        public string Result2
        {
            get => _result2;
            set
            {
                _result2 = value;
                OnPropertyChanged();
            }
        }
        public string Result3
        {
            get => _result3;
            set
            {
                _result3 = value;
                OnPropertyChanged();
            }
        }
        public string Result4
        {
            get => _result4;
            set
            {
                _result4 = value;
                OnPropertyChanged();
            }
        }
        public string Result5
        {
            get => _result5;
            set
            {
                _result5 = value;
                OnPropertyChanged();
            }
        }

        public string Result6
        {
            get => _result6;
            set
            {
                _result6 = value;
                OnPropertyChanged();
            }
        }
        public string Result7
        {
            get => _result7;
            set
            {
                _result7 = value;
                OnPropertyChanged();
            }
        }
        public string Result8
        {
            get => _result8;
            set
            {
                _result8 = value;
                OnPropertyChanged();
            }
        }
        public string Result9
        {
            get => _result9;
            set
            {
                _result9 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Finds the row whose column for the selected country equals the selected size text and
        /// shows that row in every system. The match is by value over the whole active table. Rows
        /// with "-" in that column cannot match, because "-" is never a listed size.
        /// </summary>
        void FindResults()
        {
            IEnumerable<Conversion> conversionResult = null;
            switch (_countrySelectedItem) {
                case "US/Canada":
                    conversionResult = from size in _activePersonList where size.Uscanada == _sizeSelectedItem select size;
                    break;
                case "UK":
                    conversionResult = from size in _activePersonList where size.Uk == _sizeSelectedItem select size;
                    break;
                case "Euro":
                    conversionResult = from size in _activePersonList where size.Euro == _sizeSelectedItem select size;
                    break;
                case "Australia/NZ":
                    conversionResult = from size in _activePersonList where size.Australianz == _sizeSelectedItem select size;
                    break;
                case "Japan":
                    conversionResult = from size in _activePersonList where size.Japan == _sizeSelectedItem select size;
                    break;
                case "China":
                    conversionResult = from size in _activePersonList where size.China == _sizeSelectedItem select size;
                    break;
                case "Mexico":
                    conversionResult = from size in _activePersonList where size.Mexico == _sizeSelectedItem select size;
                    break;
                case "Korea":
                    conversionResult = from size in _activePersonList where size.Korea == _sizeSelectedItem select size;
                    break;
            }

            ResultLabelVisible = true;
            // Takes the first matching row. When a value repeats in a column, the earlier row wins
            // whichever duplicate was picked.
            var conversion = conversionResult.ToList()[0];
            // Centimeters and inches share one result, separated by " / ".
            Result1 = "cm / inches\n" + conversion.Centimeters + " / " + conversion.Inches;
            Result2 = "Us/Canada\n" + conversion.Uscanada;
            Result3 = "Uk\n" + conversion.Uk;
            Result4 = "Euro\n" + conversion.Euro;
            Result5 = "Australia/Nz\n" + conversion.Australianz;
            Result6 = "Japan\n" + conversion.Japan;
            Result7 = "China\n" + conversion.China;
            Result8 = "Mexico\n" + conversion.Mexico;
            Result9 = "Korea\n" + conversion.Korea;
            // Each result already contains a newline, so the label alternates heading and value
            // lines, eighteen lines in all.
            ResultLabel = 
                Result1 + "\n" +
                Result2 + "\n" +
                Result3 + "\n" +
                Result4 + "\n" +
                Result5 + "\n" +
                Result6 + "\n" +
                Result7 + "\n" +
                Result8 + "\n" +
                Result9;
            // Copies the combined text to the clipboard each time a size is chosen.
            Clipboard.SetTextAsync(ResultLabel);
        }

        bool isRefreshing = false;
        /// <summary>
        /// RefreshItems sets and clears this within one synchronous call.
        /// </summary>
        public bool IsRefreshing
        {
            get { return isRefreshing; }
            set { isRefreshing = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Hides and empties the results, disables both pickers and dims all three groups to 0.5,
        /// the start state. The active table, selected indexes, size list and saved preferences are
        /// left unchanged, so choosing a group again restores its saved country and size.
        /// </summary>
        void RefreshItems()
        {
            IsRefreshing = true;
            ResultLabel = "";
            ResultLabelVisible = false;
            CountryPickerIsEnabled = false;
            SizePickerIsEnabled = false;
            MenOpacity = 0.5;
            WomenOpacity = 0.5;
            KidOpacity = 0.5;
            IsRefreshing = false;
        }

        /// <summary>
        /// Recomputed on each read. For example, a display 1920 pixels high at density 3 is 640
        /// units high, which falls in the middle band and gives 50.
        /// </summary>
        public int AdMobBannerHeight => GetAdMobBannerHeight();
        public static int GetAdMobBannerHeight()
        {

            var displayInfo = DeviceDisplay.MainDisplayInfo;
            var displayHeightDPs = displayInfo.Height / displayInfo.Density;

            // Bands include their upper bound: exactly 400 gives 32 and exactly 720 gives 50.
            if (displayHeightDPs <= 400)
            {
                return 32;
            }
            if (displayHeightDPs <= 720)
            {
                return 50;
            }
            else
            {
                return 90;
            }

        }

        /// <summary>
        /// Both pickers start disabled (the bool default) until SelectPerson enables them, and
        /// RefreshItems disables them again.
        /// </summary>
        bool _countryPickerIsEnabled;
        public bool CountryPickerIsEnabled
        {
            get => _countryPickerIsEnabled;
            set
            {
                _countryPickerIsEnabled = value;
                OnPropertyChanged();
            }
        }
        bool _sizePickerIsEnabled;
        public bool SizePickerIsEnabled
        {
            get => _sizePickerIsEnabled;
            set
            {
                _sizePickerIsEnabled = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 0.5 marks a group that is not selected and 1 the selected group; all three start at 0.5.
        /// </summary>
        double _menOpacity = 0.5;
        public double MenOpacity
        {
            get => _menOpacity;
            set
            {
                _menOpacity = value;
                OnPropertyChanged();
            }
        }

        double _womenOpacity = 0.5;
        public double WomenOpacity
        {
            get => _womenOpacity;
            set
            {
                _womenOpacity = value;
                OnPropertyChanged();
            }
        }
        double _kidOpacity = 0.5;
        public double KidOpacity
        {
            get => _kidOpacity;
            set
            {
                _kidOpacity = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Group name from the command parameter. It prefixes both Preferences keys, so each group
        /// keeps its own country and size.
        /// </summary>
        string _menwomenkid;
        /// <summary>
        /// Returns a new Command on each read. The parameter is expected to be "Men", "Women" or
        /// "Kid". Any other string still restores a country under that name, but leaves
        /// _activePersonList null, so no size list or results are built.
        /// </summary>
        public ICommand SelectPerson
        {
            get
            {
                Action<string> _selectPerson()
                {
                    return x =>
                    {
                        _menwomenkid = x;
                        // Cleared so that FillSizeList inside the setter skips, rather than fit this
                        // group's saved size to the previous group's table and save the fallback.
                        // The explicit FillSizeList call at the end fills the list.
                        _activePersonList = null;
                        // Saved country for this group, or 0 ("US/Canada") if none. Going through
                        // the setter saves it again and sets _countrySelectedItem for the
                        // FillSizeList call below.
                        CountrySelectedIndex = Preferences.Get(_menwomenkid + "country", 0);
                        switch (x)
                        {
                            case "Men":
                                MenOpacity = 1;
                                WomenOpacity = 0.5;
                                KidOpacity = 0.5;
                                CountryPickerIsEnabled = true;
                                SizePickerIsEnabled = true;
                                // Assigns a reference to the table, so this list stays shared with
                                // ShoesMenConversionList.
                                _activePersonList = _shoesMenConversionList;
                                break;
                            case "Women":
                                MenOpacity = 0.5;
                                WomenOpacity = 1;
                                KidOpacity = 0.5;
                                CountryPickerIsEnabled = true;
                                SizePickerIsEnabled = true;
                                _activePersonList = _shoesWomenConversionList;
                                break;
                            case "Kid":
                                MenOpacity = 0.5;
                                WomenOpacity = 0.5;
                                KidOpacity = 1;
                                CountryPickerIsEnabled = true;
                                SizePickerIsEnabled = true;
                                _activePersonList = _shoesKidConversionList;
                                break;

                        }
                        // Runs now that both the table and the country are set, restoring the
                        // saved size and results.
                        FillSizeList();
                    };
                }
                return new Command<string>(_selectPerson());
            }
        }

        /// <summary>
        /// Returns a new Command on each read; it only runs RefreshItems.
        /// </summary>
        public ICommand RefreshCommand => new Command(() =>
        {
            RefreshItems();
        });
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling property's name, so setters call this with no
        /// argument.
        /// </summary>
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
