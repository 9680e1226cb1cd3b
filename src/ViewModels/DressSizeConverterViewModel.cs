/*
 * Drives a clothing-size converter. The person command picks one of two fixed tables, the country
 * picker turns that country's column into a list of size labels, and the size picker looks up the
 * matching row and shows its sizes for all five countries. Selection runs in one direction because
 * each setter rebuilds the next step: CountrySelectedIndex calls FillSizeList, which sets
 * SizeSelectedIndex, which calls FindResults. The chosen country and size indexes are saved in
 * Preferences under a per-person key, so the last choice comes back when that person is picked
 * again.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using WhichSize.Models;
using Xamarin.Essentials;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;
using System;

namespace WhichSize.ViewModels
{
    internal class DressSizeConverterViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Men's table has one row per size: a letter label followed by four numeric sizes, one for
        /// each of the other country columns. FindResults reports a whole row at a time.
        /// </summary>
        List<DressConversion> _dressMenConversionList = new List<DressConversion>
        {
            new DressConversion("XS", "34", "44", "34", "50"),
            new DressConversion("S", "36", "46", "36", "52"),
            new DressConversion("M", "38", "48", "38", "54"),
            new DressConversion("L", "40", "50", "40", "56"),
            new DressConversion("XL", "42", "52", "42", "58"),
            new DressConversion("XXL", "44", "54", "44", "60"),
            new DressConversion("3XL", "46", "56", "46", "62"),
            new DressConversion("4XL", "48", "58", "48", "64"),
            new DressConversion("5XL", "50", "60", "50", "66"),
            new DressConversion("6XL", "52", "62", "52", "68"),
            new DressConversion("7XL", "54", "64", "54", "70"),
            new DressConversion("8XL", "56", "66", "56", "72")
        };

        /// <summary>
        /// Women's table uses the same layout. It has an extra XXS row, so its size lists hold 13
        /// entries against the men's 12.
        /// </summary>
        List<DressConversion> _dressWomenConversionList = new List<DressConversion>
        {
            new DressConversion("XXS", "4", "32", "2", "38"),
            new DressConversion("XS", "6", "34", "4", "40"),
            new DressConversion("S", "8", "36", "6", "42"),
            new DressConversion("M", "10", "38", "8", "44"),
            new DressConversion("L", "12", "40", "10", "46"),
            new DressConversion("XL", "14", "42", "12", "48"),
            new DressConversion("XXL", "16", "44", "14", "50"),
            new DressConversion("3XL", "18", "46", "16", "52"),
            new DressConversion("4XL", "20", "48", "18", "54"),
            new DressConversion("5XL", "22", "50", "20", "56"),
            new DressConversion("6XL", "24", "52", "22", "58"),
            new DressConversion("7XL", "26", "54", "24", "60"),
            new DressConversion("8XL", "28", "56", "26", "62")
        };

        public List<DressConversion> DressMenConversionList
        {
            get => _dressMenConversionList;
            set
            {
                // Replacing the list does not change _activePersonList, which keeps pointing at
                // the old table until a person is selected again.
                _dressMenConversionList = value;
                OnPropertyChanged(nameof(DressMenConversionList));
            }
        }

        public List<DressConversion> DressWomenConversionList
        {
            get => _dressWomenConversionList;
            set
            {
                _dressWomenConversionList = value;
                OnPropertyChanged(nameof(DressWomenConversionList));
            }
        }

        /// <summary>
        /// Table currently in use, set by SelectPerson. It is null until a person is chosen, and
        /// FillSizeList does nothing while it is null.
        /// </summary>
        List<DressConversion> _activePersonList;

        /// <summary>
        /// Order matters because the saved country preference is an index into this list. Each
        /// entry must also match a case label in FillSizeList and FindResults exactly.
        /// </summary>
        List<string> _countryList = new List<string>
        {
            "International",
            "UK",
            "Euro",
            "US",
            "Italy"
        };

        public List<string> CountryList
        {
            get => _countryList;
            set
            {
                _countryList = value;
                OnPropertyChanged(nameof(CountryList));
            }
        }

        int _countrySelectedIndex;

        public int CountrySelectedIndex
        {
            get => _countrySelectedIndex;
            set
            {
                // A picker reports -1 when nothing is selected, so that value is ignored rather
                // than stored. Any other value must be a valid index into CountryList.
                if (value != -1)
                {
                    _countrySelectedIndex = value;
                    // The key is prefixed with the person, so "Women" gives "Womendresscountry"
                    // and each person keeps their own country. Before a person is chosen the
                    // prefix is null, and the key is just "dresscountry".
                    Preferences.Set(_menwomenkid + "dresscountry", _countrySelectedIndex);
                    _countrySelectedItem = _countryList[value];
                    OnPropertyChanged(nameof(CountrySelectedIndex));
                    // Changing country rebuilds the size labels and restores the saved size, which
                    // in turn refreshes the results.
                    FillSizeList();
                }
            }
        }

        string _countrySelectedItem;

        List<string> _sizeList;

        public List<string> SizeList
        {
            get => _sizeList;
            set
            {
                _sizeList = value;
                OnPropertyChanged(nameof(SizeList));
            }
        }

        int _sizeSelectedIndex;

        public int SizeSelectedIndex
        {
            get => _sizeSelectedIndex;
            set
            {
                // Skips a cleared picker, a size list not yet built, and a saved index larger than
                // the current list. In each of these cases the previous index and item stay as
                // they were.
                if (value != -1 && _sizeList != null && value < _sizeList.Count)
                {
                    _sizeSelectedIndex = value;
                    _sizeSelectedItem = _sizeList[value];
                    Preferences.Set(_menwomenkid + "dresssize", _sizeSelectedIndex);
                    OnPropertyChanged(nameof(SizeSelectedIndex));
                    // Every accepted size change recomputes the results and copies them again.
                    FindResults();
                }
            }
        }

        string _sizeSelectedItem;

        string _resultLabel;

        public string ResultLabel
        {
            get => _resultLabel;
            set
            {
                _resultLabel = value;
                OnPropertyChanged(nameof(ResultLabel));
            }
        }

        bool _resultLabelVisible;

        public bool ResultLabelVisible
        {
            get => _resultLabelVisible;
            set
            {
                _resultLabelVisible = value;
                OnPropertyChanged(nameof(ResultLabelVisible));
            }
        }

        string _result1;

        public string Result1
        {
            get => _result1;
            set
            {
                _result1 = value;
                OnPropertyChanged(nameof(Result1));
            }
        }

        string _result2;

        public string Result2
        {
            get => _result2;
            set
            {
                _result2 = value;
                OnPropertyChanged(nameof(Result2));
            }
        }

        string _result3;

        public string Result3
        {
            get => _result3;
            set
            {
                _result3 = value;
                OnPropertyChanged(nameof(Result3));
            }
        }

        string _result4;

        public string Result4
        {
            get => _result4;
            set
            {
                _result4 = value;
                OnPropertyChanged(nameof(Result4));
            }
        }

        string _result5;

        public string Result5
        {
            get => _result5;
            set
            {
                _result5 = value;
                OnPropertyChanged(nameof(Result5));
            }
        }

        /// <summary>
        /// Takes the selected country's column from the active table, leaving out "-" placeholders,
        /// as the new size labels. It then reapplies the saved size index for the current person,
        /// defaulting to 0, which runs FindResults. A country name with no case leaves SizeList
        /// unchanged, but the saved size is still reapplied.
        /// </summary>
        void FillSizeList()
        {
            if (_activePersonList != null)
            {
                switch (_countrySelectedItem)
                {
                    case "International":
                        var listInt = _activePersonList.Where(size => size.International != "-").Select(size => size.International);
                        SizeList = listInt.ToList();
                        break;
                    case "UK":
                        var ListUk = _activePersonList.Where(size => size.Uk != "-").Select(size => size.Uk);
                        SizeList = ListUk.ToList();
                        break;
                    case "Euro":
                        var ListEUR = _activePersonList.Where(size => size.Euro != "-").Select(size => size.Euro);
                        SizeList = ListEUR.ToList();
                        break;
                    case "US":
                        var ListUsa = _activePersonList.Where(size => size.Usa != "-").Select(size => size.Usa);
                        SizeList = ListUsa.ToList();
                        break;
                    case "Italy":
                        var ListIt = _activePersonList.Where(size => size.Italy != "-").Select(size => size.Italy);
                        SizeList = ListIt.ToList();
                        break;
                }
                SizeSelectedIndex = Preferences.Get(_menwomenkid + "dresssize", 0);
            }
        }

        /// <summary>
        /// Finds the first row of the active table whose selected-country column equals the chosen
        /// size label. It spreads that row's five values into Result1 to Result5, each written as
        /// the country name, a newline, then the size. For example, picking "M" under International
        /// makes Result1 "International\nM".
        /// </summary>
        void FindResults()
        {
            IEnumerable<DressConversion> results;
            switch (_countrySelectedItem)
            {
                case "International":
                    results = _activePersonList.Where(size => size.International == _sizeSelectedItem);
                    break;
                case "UK":
                    results = _activePersonList.Where(size => size.Uk == _sizeSelectedItem);
                    break;
                case "Euro":
                    results = _activePersonList.Where(size => size.Euro == _sizeSelectedItem);
                    break;
                case "US":
                    results = _activePersonList.Where(size => size.Usa == _sizeSelectedItem);
                    break;
                case "Italy":
                    results = _activePersonList.Where(size => size.Italy == _sizeSelectedItem);
                    break;
                default:
                    results = null;
                    break;
            }
            ResultLabelVisible = true;
            // Only the first matching row is used, so a later row with the same label in that
            // column is never shown.
            var result = results.ToList()[0];
            Result1 = "International\n" + result.International;
            Result2 = "Uk\n" + result.Uk;
            Result3 = "Euro\n" + result.Euro;
            Result4 = "US\n" + result.Usa;
            Result5 = "Italy\n" + result.Italy;
            // Joins the five results with newlines, giving ten lines that alternate between a
            // country name and its size.
            ResultLabel = Result1
                + "\n" + Result2
                + "\n" + Result3
                + "\n" + Result4
                + "\n" + Result5;
            // The combined text is also copied to the clipboard. The returned task is not awaited,
            // so the method returns before the copy completes.
            Clipboard.SetTextAsync(ResultLabel);
        }

        bool isRefreshing;
        public bool IsRefreshing
        {
            get => isRefreshing;
            set
            {
                isRefreshing = value;
                OnPropertyChanged(nameof(IsRefreshing));
            }
        }

        /// <summary>
        /// Puts the page back to its starting state: the result is empty and hidden, both pickers
        /// are disabled and both person buttons are dimmed. The active table and the saved
        /// preferences are kept. IsRefreshing is set back to false at the end, so the refresh
        /// indicator stops once the reset is done.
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
            IsRefreshing = false;
        }

        public int AdMobBannerHeight
        {
            get { return GetAdMobBannerHeight(); }
        }

        /// <summary>
        /// Uses the same banner-height rule as the about page. For example, 2400 px at density 3 is
        /// 800 device-independent units, which is above 720 and gives 90.
        /// </summary>
        public static int GetAdMobBannerHeight()
        {
            var mainDisplayInfo = DeviceDisplay.MainDisplayInfo;
            var screenHeight = mainDisplayInfo.Height / mainDisplayInfo.Density;
            if (screenHeight <= 400)
                return 32;
            if (screenHeight <= 720)
                return 50;
            return 90;
        }

        bool _countryPickerIsEnabled;

        public bool CountryPickerIsEnabled
        {
            get => _countryPickerIsEnabled;
            set
            {
                _countryPickerIsEnabled = value;
                OnPropertyChanged(nameof(CountryPickerIsEnabled));
            }
        }

        bool _sizePickerIsEnabled;

        public bool SizePickerIsEnabled
        {
            get => _sizePickerIsEnabled;
            set
            {
                _sizePickerIsEnabled = value;
                OnPropertyChanged(nameof(SizePickerIsEnabled));
            }
        }

        /// <summary>
        /// Person name passed to SelectPerson, used as the prefix of both preference keys.
        /// </summary>
        string _menwomenkid;

        /// <summary>
        /// 0.5 marks a person button as not selected. The selected person's button is raised to 1.
        /// </summary>
        double _menOpacity = 0.5;

        public double MenOpacity
        {
            get => _menOpacity;
            set
            {
                _menOpacity = value;
                OnPropertyChanged(nameof(MenOpacity));
            }
        }

        double _womenOpacity = 0.5;

        public double WomenOpacity
        {
            get => _womenOpacity;
            set
            {
                _womenOpacity = value;
                OnPropertyChanged(nameof(WomenOpacity));
            }
        }

        /// <summary>
        /// A new Command is built each time this property is read. Its string parameter is the
        /// person name.
        /// </summary>
        public ICommand SelectPerson => new Command<string>(_selectPerson());

        Action<string> _selectPerson()
        {
            return x =>
            {
                _menwomenkid = x;
                // The saved country is restored before the table switch below. The FillSizeList
                // run by this setter therefore still sees the previously active table, or none on
                // the first pick. The call at the end rebuilds the list with the new table.
                CountrySelectedIndex = Preferences.Get(_menwomenkid + "dresscountry", 0);
                // A name other than "Men" or "Women" changes neither the table nor the buttons,
                // but it still becomes the preference key prefix.
                switch (x)
                {
                    case "Men":
                        MenOpacity = 1;
                        WomenOpacity = 0.5;
                        CountryPickerIsEnabled = true;
                        SizePickerIsEnabled = true;
                        _activePersonList = _dressMenConversionList;
                        break;
                    case "Women":
                        MenOpacity = 0.5;
                        WomenOpacity = 1;
                        CountryPickerIsEnabled = true;
                        SizePickerIsEnabled = true;
                        _activePersonList = _dressWomenConversionList;
                        break;
                }
                // Rebuilds the size list from the newly chosen table and restores that person's
                // saved size, which shows the results.
                FillSizeList();
            };
        }

        public ICommand RefreshCommand
        {
            get
            {
                // Like SelectPerson, this builds a fresh command each time the property is read.
                return new Command(() =>
                {
                    RefreshItems();
                });
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every caller here passes nameof explicitly, so the CallerMemberName default is never
        /// what supplies the name.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
