/*
 * Backs a discount calculator screen where two text entries hold an amount and a percentage
 * discount. Each entry setter screens the text, stores it, raises change notification and then
 * calls CalculateResult. CalculateResult converts both entries to doubles, fills the summary,
 * result and saving labels, sets result visibility and copies the result text to the clipboard.
 * RefreshItems clears both entries through those same setters, and a static helper picks a banner
 * height from the screen size.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using WhichSize.Resx;
using WhichSize.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace WhichSize
{
    class DiscountedNumberViewModel : INotifyPropertyChanged
    {       
        Utilities utilities = new Utilities();
        string _resumeLabel;

        public string ResumeLabel
        {
            get => _resumeLabel;
            set
            {
                _resumeLabel = value;
                OnPropertyChanged();
            }
        }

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

        string _startNumEntry;

        public string StartNumEntry
        {
            get => _startNumEntry;
            set
            {
                // Appending "0" lets text still being typed, such as "-" or "12.", pass the parse
                // as "-0" or "12.0"; text that fails keeps the previous stored value, and the
                // notification below still fires so the view re-reads that value.
                if (decimal.TryParse(utilities.DecimalSeparatorCheck(value + "0"), out _))
                {
                    _startNumEntry = (utilities.DecimalSeparatorCheck(value));
                }
                
                OnPropertyChanged();
                CalculateResult();
            }
        }

        string _discountEntry;

        public string DiscountEntry
        {
            get => _discountEntry;
            set
            {
                // Same screening as StartNumEntry: an unparsable entry leaves the stored discount
                // unchanged, and the result is recomputed either way.
                if (decimal.TryParse(utilities.DecimalSeparatorCheck(value + "0"), out _))
                {
                    _discountEntry = (utilities.DecimalSeparatorCheck(value));
                }
                
                OnPropertyChanged();
                CalculateResult();
            }
        }

        string _resultSavingLabel;

        public string ResultSavingLabel
        {
            get => _resultSavingLabel;
            set
            {
                _resultSavingLabel = value;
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
        /// Numeric forms of the two entries and of the discounted price, rewritten on every
        /// CalculateResult call.
        /// </summary>
        double _startNumDouble;
        double _discountDouble;
        double _resultDouble;

        /// <summary>
        /// Empty text, or a sign and decimal mark with no digit yet, such as "-", "+." or ",".
        /// </summary>
        static bool IsPartialInput(string entry)
        {
            return entry == null || entry == "" || entry == "-" || entry == "," || entry == "-," ||
                entry == "." || entry == "-." || entry == "+" || entry == "+," || entry == "+.";
        }

        private void CalculateResult()
        {

            // Partial forms pass the setter's check but cannot be converted, so they count as
            // zero here.
            if (IsPartialInput(StartNumEntry))
            {
                _startNumDouble = 0;
            }
            else
            {
                _startNumDouble = Convert.ToDouble(StartNumEntry);
            }
            if (IsPartialInput(DiscountEntry))
            {
                _discountDouble = 0;
            }
            else
            {
                _discountDouble = Convert.ToDouble(DiscountEntry);
            }
            // The summary line needs both entries to hold a number; otherwise it is blanked and
            // the result area hidden.
            if (!IsPartialInput(_startNumEntry) && !IsPartialInput(_discountEntry))
            {
                ResumeLabel = (Convert.ToDouble(_startNumEntry).ToString("N") + "\n" + 
                    AppResources.Discounted + "\n" + 
                    Convert.ToDouble(_discountEntry).ToString("N") + " % =");
                ResultLabelVisible = true;
            }
            else
            {
                ResumeLabel = "";
                ResultLabelVisible = false; 
            }
            // Example: 80 with a 25 discount gives 80 * (1 - 0.25) = 60, and the saving shown
            // below is 80 - 60 = 20.
            _resultDouble = _startNumDouble * (1 - (_discountDouble / 100));
            // A zero amount or zero discount blanks the result and saving text, even while the
            // summary line above stays visible.
            if (_startNumDouble == 0 || _discountDouble == 0)
            {
                ResultLabel = "";
                ResultSavingLabel = "";
            }
            else
            {
                ResultLabel = _resultDouble.ToString("N");
                ResultSavingLabel = (AppResources.WithASavingOf + " " + (_startNumDouble - _resultDouble).ToString("N"));
            }
            // Runs on every recalculation, so an empty result also replaces the clipboard contents
            // with empty text.
            Clipboard.SetTextAsync(ResultLabel);

        }

        bool isRefreshing;

        public bool IsRefreshing
        {
            get => isRefreshing;
            set
            {
                isRefreshing = value;
                OnPropertyChanged();
            }
        }

        public int AdMobBannerHeight
        {
            get
            {
                return (GetAdMobBannerHeight());
            }
        }

        public static int GetAdMobBannerHeight()
        {
            var mainDisplayInfo = DeviceDisplay.MainDisplayInfo;
            // Pixel height over density gives device-independent units; for example 1920 / 3 =
            // 640, which falls in the middle band and returns 50.
            double screenHeightDips = (mainDisplayInfo.Height / mainDisplayInfo.Density);
            if (screenHeightDips <= 400) return 32;
            if (screenHeightDips <= 720) return 50;
            return 90;
        }

        void RefreshItems()
        {
            // Each cleared entry goes through its setter, so CalculateResult runs twice and blanks
            // the labels; IsRefreshing ends false once the reset is done.
            IsRefreshing = true;
            StartNumEntry = "";
            DiscountEntry = "";
            ResultLabelVisible = false;
            IsRefreshing = false;
        }

        public ICommand RefreshCommand
        {
            get
            {
                // A new Command is created on each read of this property, and each one calls
                // RefreshItems.
                return new Command(() =>
                {
                    RefreshItems();
                });
            }
        }

        public ICommand CopyToClipboard { get; protected set; }



        #region INotifyPropertyChanged implementation  
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so the setters call this with no
        /// argument.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
