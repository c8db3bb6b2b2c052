/*
 * Holds the service's base address and the string names of its remote operations, grouped by area:
 * articles and menus, favourites, news, events, account, lookups, symptom checker, heritage
 * content, dictionary, and social share prefixes. Every member is static, so all callers read the
 * same values without creating an instance.
 */
namespace JALRIFEN.Service
{
    public static class ServiceConstants
    {
        #region BASEURL

        /// <summary>
        /// This is a mutable static field rather than a const, so it is read at run time and can be
        /// reassigned, and a reassignment is seen by every later reader in the process.
        /// </summary>
        public static string BASE_URL = "http://203.0.113.10:85";

        #endregion

        #region DISEASE

        /// <summary>
        /// The names are kept exactly as written, with mixed casing, and because they are consts
        /// their values are copied into referencing code at compile time, so changing one needs
        /// those callers rebuilt.
        /// </summary>
        public const string GET_DISEASES_MENU = "getDiseaseMenu";
        public const string GET_HEALTHY_LIFESTYLE_MENU = "getHLStyleMenu";
        public const string GET_DIAGNOSIS_MENU = "getDiagnosisMenu";

        /// <summary>
        /// Disease, healthy lifestyle and diagnosis each have a parallel trio of names: a menu
        /// name, an all name and a top name.
        /// </summary>
        public const string GET_DISEASES_ALL = "getAllDisease";
        public const string GET_HEALTHY_LIFESTYLE_ALL = "getAllHLStyle";
        public const string GET_DIAGNOSIS_ALL = "getAllDiagnosis";

        public const string GET_DISEASES_TOP = "getDisease";
        public const string GET_HEALTHY_LIFESTYLE_TOP = "getHLStyle";
        public const string GET_DIAGNOSIS_TOP = "getDiagnosis";

        public const string GET_WOMENHEALTH_MENU = "getWomenHealth";

        /// <summary>
        /// GET_FAVOURITES holds a different string from GET_FAV in the Favourites region, so the
        /// two are not interchangeable.
        /// </summary>
        public const string GET_FAVOURITES = "getFavourites";
        public const string GET_ARTICLE_DETAILS = "getarticledetails";
        public const string GET_ARTICLE_SEARCH_DETAILS = "getarticlesearchdetails";
        public const string GET_ARTICLE_COMMENTS = "getarticlecomments";
        public const string GET_ARTICLE_RATINGS = "getarticlerating";
        public const string GET_ARTICLE_PDF = "getpdf";
        public const string UPDATE_ARTICLE_COMMENT = "updatecomment";
        public const string UPDATE_ARTICLE_RATING = "updaterating";
        #endregion

        #region Favourites
        public const string GET_FAV = "getFaourite";
        public const string GET_FAV_LIST = "getfavlist";
        public const string ADD_FAV = "addfavourite";
        public const string DELETE_FAV = "deletefavourite";
        public const string COUNT_FAV = "getfavcount";
        #endregion

        #region NEWS
        public const string GET_ALL_NEWS = "getAllNews";
        public const string GET_TOP_NEWS = "getnews";
        public const string GET_NEWS_DETAILS = "getnewsdetails";
        public const string GET_NEWS_SEARCH_DETAILS = "getnewssearchdetails";
        #endregion

        #region EVENTS
        public const string GET_EVENTS = "getevents";
        public const string GET_EVENT_DETAILS = "geteventdetails";
        #endregion

        #region LOGIN
        /// <summary>
        /// Account operations cover sign-in, sign-up, password reset, and reading and updating the
        /// profile and its list of interests.
        /// </summary>
        public const string LOGIN = "loginuser";
        public const string REGISTER = "registeruser";
        public const string FORGET_PASSWORD = "forgetpassword";
        public const string GET_PROFILE_DETAILS = "getprofile";
        public const string UPDATE_PROFILE_DETAILS = "updateprofile";

        public const string GET_PROFILE_INTERESTS = "getallinterest";
        #endregion

        #region MENU
        public const string GET_COUNTRY = "getCountry";
        public const string GET_SEARCH = "search";

        #endregion

        #region SYMPTOM CHECKER

        public const string GET_SYMPTOMCHECKER_GENDER = "getSymGender";
        public const string GET_SYMPTOMCHECKER_BODYPARTS = "getSymCategory";
        public const string GET_SYMPTOMCHECKER_SYMPTOMS = "getSymptoms";
        public const string GET_SYMPTOMCHECKER_CONTENT = "getSymContent";
        #endregion

        #region ARABMUSLIMMEDICALHERITAGE

        public const string GET_ISLAMICHISTORY = "getIslamicHistory";
        public const string GET_ISLAMICSCHOLARS = "getIslamicScholars";
        public const string GET_ISLAMICMEDICINE = "getIslamicMedicine";
        public const string GET_ISLAMICHEALTHGUIDE = "getIslamicHealthGuide";
        public const string GET_ARABMEDICALPHILOLOGY = "getArabMedicalPhilology";
        #endregion

        #region ARABMUSLIMHEALTHDICTIONARY

        public const string GET_DICTIONARY_SEARCH = "dictionarySearch";
        public const string GET_ARAB_HEALTH = "healthContent";
        #endregion

        #region SHARE
        /// <summary>
        /// Unlike the names above, these are full share prefixes that each end in an empty query
        /// parameter (u, url, text), so the shared address or text goes directly after them,
        /// normally URL-encoded.
        /// </summary>
        public const string SHARE_FACEBOOK = "https://www.facebook.com/sharer/sharer.php?u=";
        public const string SHARE_LINKEDIN = "https://www.linkedin.com/shareArticle?mini=true&url=";
        public const string SHARE_TWITTER = "https://mobile.twitter.com/compose/tweet?text=";
        #endregion
    }
}
