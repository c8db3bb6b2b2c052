/*
 * Holds app-wide state, most of it static and in memory: language direction, login credentials,
 * the selected menu entry, and per-language caches of countries, profile interests and favourite
 * ids fetched through SharePointConnector. Only UserName is persisted, through the settings plugin
 * under its property name, and it raises PropertyChanged on the single Current instance. The cache
 * readers check RTL at call time and fill the matching language slot on the first successful
 * fetch. Set RTL before reading the caches, and call SetCredential before asking for favourites.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using JALRIFEN.Service;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using SharedModel.Request;
using SharedModel.Response;

namespace JALRIFEN.Helpers
{
    public class ApplicationSettings : INotifyPropertyChanged
    {
        /// <summary>
        /// Lazy creates the one instance on first use. The private constructor stops any other
        /// instance, so every PropertyChanged subscriber attaches to Current.
        /// </summary>
        private static Lazy<ApplicationSettings> SettingsInstance = new Lazy<ApplicationSettings>(() => new ApplicationSettings());
        public static ApplicationSettings Current => SettingsInstance.Value;

        /// <summary>
        /// Each pair is one cache per language: the Arabic field is used while RTL is true and the
        /// English field otherwise. Each stays null until its first successful fetch.
        /// </summary>
        private static List<CountryModel> _arabicCountry;
        private static List<CountryModel> _englishCountry;

        private static ProfileInterestModel _arabicInterest;
        private static ProfileInterestModel _englishInterest;

        /// <summary>
        /// Both lists are filled together from one response and cleared together by
        /// ClearCredential.
        /// </summary>
        private static List<int> _arabicFavouriteList;
        private static List<int> _englishFavouriteList;

        private ApplicationSettings() { }
        /// <summary>
        /// These are plain static properties that are never written to AppSettings, so they reset
        /// when the process restarts.
        /// </summary>
        public static bool RTL { get; set; }
        public static bool NightMode { get; set; }
        public static string CurrentLanguage { get; set; }
        public static bool IsLoggedIn { get; set; }
        public static string LoginID { get; set; }
        public static string Password { get; set; }
        public static string BurgerMenuSelected { get; set; }
        public static string AndroidRippleText { get; set; }

        /// <summary>
        /// Gets the settings.
        /// </summary>
        /// <value>The app settings.</value>
        static ISettings AppSettings { get { return CrossSettings.Current; } }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Empty or whitespace names are dropped, because an empty name in PropertyChangedEventArgs
        /// would signal that every property changed.
        /// </summary>
        public void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            if (!string.IsNullOrWhiteSpace(propertyName))
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Stores a string setting under the caller's member name and notifies only on a real
        /// change. A missing key is compared as an empty string, so setting the same value twice
        /// writes and notifies only once.
        /// </summary>
        bool SetProperty(string value, [CallerMemberName] string propertyName = null)
        {
            if (string.IsNullOrWhiteSpace(propertyName))
                return false;

            if (Equals(AppSettings.GetValueOrDefault(propertyName, string.Empty), value))
                return false;

            AppSettings.AddOrUpdateValue(propertyName, value);
            RaisePropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// A key that was never stored reads as an empty string, not null.
        /// </summary>
        string GetProperty([CallerMemberName] string propertyName = null)
        {
            if (string.IsNullOrWhiteSpace(propertyName))
                return string.Empty;
            else
                return AppSettings.GetValueOrDefault(propertyName, string.Empty);
        }


        /// <summary>
        /// CallerMemberName makes the stored key "UserName". Renaming this property changes the key
        /// and leaves earlier saved values unread.
        /// </summary>
        public string UserName
        {
            get { return GetProperty(); }
            set { SetProperty(value); }
        }

        /// <summary>
        /// Marks the user as logged in. Favourites are not fetched here; UserFavouriteList loads
        /// them on demand.
        /// </summary>
        internal static void SetCredential(string userid, string password)
        {
            LoginID = userid;
            Password = password;
            IsLoggedIn = true;
        }

        /// <summary>
        /// Only the favourite caches are dropped, while countries and interests survive logout. The
        /// next UserFavouriteList call after a new login fetches again.
        /// </summary>
        internal static void ClearCredential()
        {
            LoginID = string.Empty;
            Password = string.Empty;
            IsLoggedIn = false;

            _arabicFavouriteList = null;
            _englishFavouriteList = null;
        }

        /// <summary>
        /// Returns the cached list for the current language and fetches it on first use. If the
        /// fetch fails, the still-null cache is returned, so callers must handle null. A failure is
        /// not cached, so the next call tries again.
        /// </summary>
        internal static async Task<List<CountryModel>> CountryList()
        {
            if (RTL)
            {
                if (_arabicCountry != null)
                {
                    return _arabicCountry;
                }
                else
                {
                    var result = await SharePointConnector.GetCountry();

                    if (result.Success)
                    {
                        _arabicCountry = result.CountryList;

                        return _arabicCountry;
                    }

                    return _arabicCountry;
                }
            }
            else
            {
                if (_englishCountry != null)
                {
                    return _englishCountry;
                }
                else
                {
                    var result = await SharePointConnector.GetCountry();

                    if (result.Success)
                    {
                        _englishCountry = result.CountryList;

                        return _englishCountry;
                    }

                    return _englishCountry;
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as CountryList but caches the whole response object. A failed
        /// first fetch returns null and is retried on the next call.
        /// </summary>
        internal static async Task<ProfileInterestModel> Interest()
        {
            if (RTL)
            {
                if (_arabicInterest != null)
                {
                    return _arabicInterest;
                }
                else
                {
                    var result = await SharePointConnector.GetProfileInterest();

                    if (result.Success)
                    {
                        _arabicInterest = result;

                        return _arabicInterest;
                    }

                    return _arabicInterest;
                }
            }
            else
            {
                if (_englishInterest != null)
                {
                    return _englishInterest;
                }
                else
                {
                    var result = await SharePointConnector.GetProfileInterest();

                    if (result.Success)
                    {
                        _englishInterest = result;

                        return _englishInterest;
                    }

                    return _englishInterest;
                }
            }
        }

        /// <summary>
        /// When either language's cache is null, one request fills both, and the list for the
        /// current language is returned. It returns null when logged out, or when the fetch fails
        /// and nothing was cached before.
        /// </summary>
        internal static async Task<List<int>> UserFavouriteList()
        {
            if (IsLoggedIn)
            {
                if (_arabicFavouriteList == null || _englishFavouriteList == null)
                {
                    // Depends on LoginID having been set by SetCredential; the request carries
                    // only the user id.
                    var result = await SharePointConnector.GetFavouriteArticleList(new BaseRequest
                    {
                        UserID = LoginID
                    });

                    if (result.Success)
                    {
                        _arabicFavouriteList = result.ArabicFavouriteList;
                        _englishFavouriteList = result.EnglishFavouriteList;
                    }
                }

                // The cached list itself is returned, so later calls see changes made by callers
                // or by AddToFav and RemoveFromFav.
                return RTL ? _arabicFavouriteList : _englishFavouriteList;
            }

            return null;
        }

        /// <summary>
        /// Changes only the local cache for the current language, and only when that cache is
        /// already loaded; otherwise the id is dropped. Duplicates are not checked, so adding an id
        /// twice stores it twice.
        /// </summary>
        internal static void AddToFav(int pageId)
        {
            if (IsLoggedIn)
            {
                if (RTL)
                {
                    if (_arabicFavouriteList != null)
                    {
                        _arabicFavouriteList.Add(pageId);
                    }
                }
                else
                {
                    if (_englishFavouriteList != null)
                    {
                        _englishFavouriteList.Add(pageId);
                    }
                }
            }
        }

        /// <summary>
        /// List.Remove deletes only the first occurrence, so an id added twice needs two removals.
        /// Removing an id that is not there does nothing.
        /// </summary>
        internal static void RemoveFromFav(int pageId)
        {
            if (IsLoggedIn)
            {
                if (RTL)
                {
                    if (_arabicFavouriteList != null)
                    {
                        _arabicFavouriteList.Remove(pageId);
                    }
                }
                else
                {
                    if (_englishFavouriteList != null)
                    {
                        _englishFavouriteList.Remove(pageId);
                    }
                }
            }
        }
    }
}
