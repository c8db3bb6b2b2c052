/*
 * Wraps the app's REST service in static async methods that build a URI from
 * ServiceConstants.BASE_URL, usually followed by the current app language and an endpoint segment,
 * and hand it to the private Get or Post helpers. Those helpers send JSON and turn a successful
 * body into a BaseResponse-derived type. They turn a non-success status or any caught exception
 * into a fresh response whose ErrorMessage is set, so callers check ErrorMessage instead of
 * catching. The useMock flag lets the article-related methods return in-memory sample data
 * instead. Apart from that flag, the only shared input is the language setting, read anew on each
 * call.
 */
using Newtonsoft.Json;
using SharedModel.Request;
using SharedModel.Response;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace JALRIFEN.Service
{
    /// <summary>
    /// Holds no per-instance data: each public method reads useMock and
    /// ApplicationSettings.CurrentLanguage when called, so a language change takes effect on the
    /// next request without any reset.
    /// </summary>
    public static class SharePointConnector
    {
        /// <summary>
        /// When true, GetAllArticle, GetMoreResource, GetTopArticle, GetFavouriteArticle and the
        /// four ArticleRequestModel lookups return sample data built by GetMockArticles or
        /// GetMockArticleDetails, with no network access; every other method ignores it.
        /// </summary>
        private static bool useMock = false;
        /// <summary>
        /// Get command to rest end point; Perform conversion to and from objects
        /// </summary> 
        /// <typeparam name="TResponse"></typeparam>
        /// <param name="uri"></param>
        /// <returns></returns>
        private static async Task<TResponse> Get<TResponse>(Uri uri)
          where TResponse : BaseResponse, new()
        {
            try
            {
                // A new client per call with a 2,000,000-byte cap; a larger body makes GetAsync
                // throw while buffering, which the catch below turns into ErrorMessage.
                var httpClient = new HttpClient { MaxResponseContentBufferSize = 2000000L };
                var httpresponse = await httpClient.GetAsync(uri);
                // Only 2xx codes are deserialized; any other status, such as 404 or 500, never has
                // its body read.
                if (httpresponse.IsSuccessStatusCode)
                {
                    // The body was already buffered by GetAsync, so .Result reads it in memory;
                    // Json.NET maps properties by name, and fields absent from the JSON keep their
                    // defaults.
                    return JsonConvert.DeserializeObject<TResponse>(httpresponse.Content.ReadAsStringAsync().Result);
                }
                else
                {
                    // The new() constraint is what allows a blank TResponse to carry the failure;
                    // ErrorMessage gets the enum name of the status, e.g. 404 yields "NotFound"
                    // and 500 yields "InternalServerError".
                    var error = new TResponse();
                    error.ErrorMessage = httpresponse.StatusCode.ToString();
                    return error;
                }
            }
            catch (Exception e)
            {
                // Network failures, oversized bodies and malformed JSON all end here, so Get does
                // not throw to its callers; only the exception message is kept.
                var error = new TResponse();
                error.ErrorMessage = e.Message;
                return error;
            }
        }

        /// <summary>
        /// Post command to rest endpoint. Perform conversion to and from objects
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        /// <typeparam name="TRequest"></typeparam>
        /// <param name="request"></param>
        /// <param name="uri"></param>
        /// <returns></returns>
        private static async Task<TResponse> Post<TResponse, TRequest>(TRequest request, Uri uri)
           where TResponse : BaseResponse, new()
        {
            try
            {
                // Same per-call client and 2,000,000-byte cap as Get, with the same failure path
                // through the catch.
                var httpClient = new HttpClient { MaxResponseContentBufferSize = 2000000L };
                // SerializeObject takes the request as object, so Json.NET writes the runtime
                // type's properties even when TRequest is a base type; the body is marked as UTF-8
                // JSON.
                var postContent = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
                // The string form of the URI is posted, which names the same endpoint as the Uri
                // used by Get.
                var httpresponse = await httpClient.PostAsync(uri.AbsoluteUri, postContent);
                if (httpresponse.IsSuccessStatusCode)
                {
                    // Same success handling as Get: 2xx bodies are mapped onto TResponse by
                    // property name.
                    return JsonConvert.DeserializeObject<TResponse>(httpresponse.Content.ReadAsStringAsync().Result);
                }
                else
                {
                    // Mirrors Get: the status name, e.g. "BadRequest" for 400, becomes
                    // ErrorMessage on an otherwise empty TResponse.
                    var error = new TResponse();
                    error.ErrorMessage = httpresponse.StatusCode.ToString();
                    return error;
                }
            }
            catch (Exception e)
            {
                // Serialization, network and parse failures all arrive here, so Post also reports
                // errors only through ErrorMessage.
                var error = new TResponse();
                error.ErrorMessage = e.Message;
                return error;
            }
        }

        /// <summary>
        /// Get all Menu Items
        /// </summary>
        /// <param name="menuType"></param>
        /// <returns></returns>
        public static async Task<ArticleMenuContainerModel> GetMenu(string menuType)
        {
            // With CurrentLanguage "en", GetMenu("menu") requests BASE_URL/en/menu; menuType forms
            // the whole final path segment.
            return await Get<ArticleMenuContainerModel>(new Uri($"{ServiceConstants.BASE_URL}/{JALRIFEN.Helpers.ApplicationSettings.CurrentLanguage}/{menuType}"));
        }

       /// <summary>
       /// Same shape as GetMenu with the segment fixed to GET_WOMENHEALTH_MENU.
       /// </summary>
       public static async Task<ArticleMenuContainerModel> GetWomentHealthMenu()
        {
            return await Get<ArticleMenuContainerModel>(new Uri($"{ServiceConstants.BASE_URL}/{JALRIFEN.Helpers.ApplicationSettings.CurrentLanguage}/{ServiceConstants.GET_WOMENHEALTH_MENU}"));
        }

        /// <summary>
        /// Any failure, whether a bad URL, a non-success status (GetByteArrayAsync throws on those)
        /// or a body over 2,000,000 bytes, is swallowed and yields null, so callers must null-check
        /// the array.
        /// </summary>
        public static async Task<byte[]> GetImageArray(string imageURL)
        {
            try
            {
                return await new HttpClient { MaxResponseContentBufferSize = 2000000L }.GetByteArrayAsync(imageURL);
            }
            catch (Exception)
            {
            }
            return null;
        }
        /// <summary>
        /// GetAllArticle("articles", 12) with language "en" requests BASE_URL/en/articles/12; with
        /// useMock on, both arguments are ignored and three sample articles come back.
        /// </summary>
        public static async Task<ArticleContainerModel> GetAllArticle(string articleType, int menuID)
        {
            if (useMock)
            {
                return GetMockArticles();
            }
            return await Get<ArticleContainerModel>(new Uri($"{ServiceConstants.BASE_URL}/{JALRIFEN.Helpers.ApplicationSettings.CurrentLanguage}/{articleType}/{menuID}"));
        }

        /// <summary>
        /// URI is BASE_URL/{language}/{resourceType}; it differs from GetTopArticle only in its
        /// parameter's name.
        /// </summary>
        public static async Task<ArticleContainerModel> GetMoreResource(string resourceType)
        {
            if (useMock)
            {
                return GetMockArticles();
            }
            return await Get<ArticleContainerModel>(new Uri($"{ServiceConstants.BASE_URL}/{JALRIFEN.Helpers.ApplicationSettings.CurrentLanguage}/{resourceType}"));
        }

        /// <summary>
        /// Same URI shape as GetMoreResource; resourceType or articleType alone picks the endpoint.
        /// </summary>
        public static async Task<ArticleContainerModel> GetTopArticle(string articleType)
        {
            if (useMock)
            {
                return GetMockArticles();
            }
            return await Get<ArticleContainerModel>(new Uri($"{ServiceConstants.BASE_URL}/{JALRIFEN.Helpers.ApplicationSettings.CurrentLanguage}/{articleType}"));
        }

        /// <summary>
        /// The GET methods from here to GetArabHealth take no arguments; each targets
        /// BASE_URL/{language}/{fixed constant} and differs only in segment and response type.
        /// </summary>
        public static async Task<NewsContainerModel> GetAllNews()
        {
            return await Get<NewsContainerModel>(new Uri($"{ServiceConstants.BASE_URL}/{JALRIFEN.Helpers.ApplicationSettings.CurrentLanguage}/{ServiceConstants.GET_ALL_NEWS}"));
        }

        public static async Task<NewsContainerModel> GetTopNews()
        {
            return await Get<NewsContainerModel>(new Uri($"{ServiceConstants.BASE_URL}/{JALRIFEN.Helpers.ApplicationSettings.CurrentLanguage}/{ServiceConstants.GET_TOP_NEWS}"));
        }

        /// <summary>
        /// Country data is language-scoped like the rest, so a language change yields a new
        /// request, not a cached list.
        /// </summary>
        public static async Task<CountryContainerModel> GetCountry()
        {
            return await Get<CountryContainerModel>(new Uri($"{ServiceConstants.BASE_URL}/{JALRIFEN.Helpers.ApplicationSettings.CurrentLanguage}/{ServiceConstants.GET_COUNTRY}"));
        }

        /// <summary>
        /// Gender and body-part lists are plain GETs, while GetSymptoms and GetSymptomContent POST
        /// a request model for the chosen values.
        /// </summary>
        public static async Task<SymptomGenderModel> GetSymptomCheckerGender()
        {
            return await Get<SymptomGenderModel>(new Uri($"{ServiceConstants.BASE_URL}/{JALRIFEN.Helpers.ApplicationSettings.CurrentLanguage}/{ServiceConstants.GET_SYMPTOMCHECKER_GENDER}"));
        }
        public static async Task<SymptomCategoryModel> GetSymptomCheckerCategory()
        {
            return await Get<SymptomCategoryModel>(new Uri($"{ServiceConstants.BASE_URL}/{JALRIFEN.Helpers.ApplicationSettings.CurrentLanguage}/{ServiceConstants.GET_SYMPTOMCHECKER_BODYPARTS}"));
        }

        public static async Task<ProfileInterestModel> GetProfileInterest()
        {
            return await Get<ProfileInterestModel>(new Uri($"{ServiceConstants.BASE_URL}/{JALRIFEN.Helpers.ApplicationSettings.CurrentLanguage}/{ServiceConstants.GET_PROFILE_INTERESTS}"));
        }

        public static async Task<HealthContainerModel> GetArabHealth()
        {
            return await Get<HealthContainerModel>(new Uri($"{ServiceConstants.BASE_URL}/{JALRIFEN.Helpers.ApplicationSettings.CurrentLanguage}/{ServiceConstants.GET_ARAB_HEALTH}"));
        }

        /// <summary>
        /// POSTs the request as JSON to GET_ARTICLE_DETAILS under the current language; with
        /// useMock on it returns one sample article and ignores the request.
        /// </summary>
        public static async Task<ArticleModel> GetArticleDetails(ArticleRequestModel articleRequestModel)
        {
            if (useMock)
            {
                return GetMockArticleDetails();
            }
            var uri = new Uri($"{ServiceConstants.BASE_URL}/{JALRIFEN.Helpers.ApplicationSettings.CurrentLanguage}/{ServiceConstants.GET_ARTICLE_DETAILS}");
            return await Post<ArticleModel, ArticleRequestModel>(articleRequestModel, uri);
        }

        /// <summary>
        /// Same request and response types as GetArticleDetails; only the endpoint constant
        /// differs.
        /// </summary>
        public static async Task<ArticleModel> GetArticleSearchDetails(ArticleRequestModel articleRequestModel)
        {
            if (useMock)
            {
                return GetMockArticleDetails();
            }
            var uri = new Uri($"{ServiceConstants.BASE_URL}/{JALRIFEN.Helpers.ApplicationSettings.CurrentLanguage}/{ServiceConstants.GET_ARTICLE_SEARCH_DETAILS}");
            return await Post<ArticleModel, ArticleRequestModel>(articleRequestModel, uri);
        }

        /// <summary>
        /// Comments come back inside an ArticleModel, the same type returned by
        /// UpdateArticleComment.
        /// </summary>
        public static async Task<ArticleModel> GetArticleComments(ArticleRequestModel articleRequestModel)
        {
            if (useMock)
            {
                return GetMockArticleDetails();
            }
            var uri = new Uri($"{ServiceConstants.BASE_URL}/{JALRIFEN.Helpers.ApplicationSettings.CurrentLanguage}/{ServiceConstants.GET_ARTICLE_COMMENTS}");
            return await Post<ArticleModel, ArticleRequestModel>(articleRequestModel, uri);
        }
        /// <summary>
        /// Ratings also come back as an ArticleModel; with useMock the sample's AverageRating is 3
        /// and UserRating is 4.
        /// </summary>
        public static async Task<ArticleModel> GetArticleRatings(ArticleRequestModel articleRequestModel)
        {
            if (useMock)
            {
                return GetMockArticleDetails();
            }
            var uri = new Uri($"{ServiceConstants.BASE_URL}/{JALRIFEN.Helpers.ApplicationSettings.CurrentLanguage}/{ServiceConstants.GET_ARTICLE_RATINGS}");
            return await Post<ArticleModel, ArticleRequestModel>(articleRequestModel, uri);
        }
        public static async Task<ProfileUserModel> AuthenticateUser(RegisterUserRequestModel registerUserModel)
        {
            // Login, password reset, registration, the favourites list and count, and both profile
            // calls join BASE_URL and the constant with "/" and leave out the language segment.
            var uri = new Uri(ServiceConstants.BASE_URL + "/" + ServiceConstants.LOGIN);
            return await Post<ProfileUserModel, RegisterUserRequestModel>(registerUserModel, uri);
        }
        /// <summary>
        /// Returns a bare BaseResponse, so the caller learns only whether ErrorMessage was set.
        /// </summary>
        public static async Task<BaseResponse> ForgetUserPassword(BaseRequest baseRequest)
        {
            var uri = new Uri(ServiceConstants.BASE_URL + "/" + ServiceConstants.FORGET_PASSWORD);
            return await Post<BaseResponse, BaseRequest>(baseRequest, uri);
        }
        /// <summary>
        /// Posts the comment model and receives an ArticleModel, which has the same shape
        /// GetArticleComments returns.
        /// </summary>
        public static async Task<ArticleModel> UpdateArticleComment(ArticleCommentsModel articleCommentsModel)
        {
            var uri = new Uri($"{ServiceConstants.BASE_URL}/{JALRIFEN.Helpers.ApplicationSettings.CurrentLanguage}/{ServiceConstants.UPDATE_ARTICLE_COMMENT}");
            return await Post<ArticleModel, ArticleCommentsModel>(articleCommentsModel, uri);
        }

        public static async Task<ArticleModel> UpdateArticleRating(ArticleRatingModel articleRatingModel)
        {
            var uri = new Uri($"{ServiceConstants.BASE_URL}/{JALRIFEN.Helpers.ApplicationSettings.CurrentLanguage}/{ServiceConstants.UPDATE_ARTICLE_RATING}");
            return await Post<ArticleModel, ArticleRatingModel>(articleRatingModel, uri);
        }
        /// <summary>
        /// Posts a PdfRequestModel and gets a PdfModel back, with errors reported through
        /// ErrorMessage like every other call.
        /// </summary>
        public static async Task<PdfModel> GetArticlePDF(PdfRequestModel pdfRequestModel)
        {
            var uri = new Uri($"{ServiceConstants.BASE_URL}/{JALRIFEN.Helpers.ApplicationSettings.CurrentLanguage}/{ServiceConstants.GET_ARTICLE_PDF}");
            return await Post<PdfModel, PdfRequestModel>(pdfRequestModel, uri);
        }
        public static async Task<NewsModel> GetNewsDetails(BaseRequest baseRequestModel)
        {
            var uri = new Uri($"{ServiceConstants.BASE_URL}/{JALRIFEN.Helpers.ApplicationSettings.CurrentLanguage}/{ServiceConstants.GET_NEWS_DETAILS}");
            return await Post<NewsModel, BaseRequest>(baseRequestModel, uri);
        }
        public static async Task<NewsModel> GetNewsSearchDetails(ArticleRequestModel articleRequestModel)
        {
            var uri = new Uri($"{ServiceConstants.BASE_URL}/{JALRIFEN.Helpers.ApplicationSettings.CurrentLanguage}/{ServiceConstants.GET_NEWS_SEARCH_DETAILS}");
            // The ArticleRequestModel is typed as BaseRequest here, but because serialization uses
            // the runtime object, its own properties still appear in the JSON.
            return await Post<NewsModel, BaseRequest>(articleRequestModel, uri);
        }
        /// <summary>
        /// Takes the same model type as AuthenticateUser but returns only BaseResponse, so no user
        /// profile comes back from registration.
        /// </summary>
        public static async Task<BaseResponse> RegisterUser(RegisterUserRequestModel registerUserModel)
        {
            var uri = new Uri(ServiceConstants.BASE_URL + "/" + ServiceConstants.REGISTER);
            return await Post<BaseResponse, RegisterUserRequestModel>(registerUserModel, uri);
        }
        /// <summary>
        /// Favourite list and count go to unlocalized endpoints, while GetFavouriteArticle,
        /// AddFavouriteArticle and DeleteFavouriteArticle include the language segment.
        /// </summary>
        public static async Task<FavouritesModel> GetFavouriteArticleList(BaseRequest baseRequest)
        {
            var uri = new Uri(ServiceConstants.BASE_URL + "/" + ServiceConstants.GET_FAV_LIST);
            return await Post<FavouritesModel, BaseRequest>(baseRequest, uri);
        }

        /// <summary>
        /// The count arrives inside an ArticleContainerModel rather than as a number.
        /// </summary>
        public static async Task<ArticleContainerModel> GetFavouriteCount(BaseRequest baseRequest)
        {
            var uri = new Uri(ServiceConstants.BASE_URL + "/" + ServiceConstants.COUNT_FAV);
            return await Post<ArticleContainerModel, BaseRequest>(baseRequest, uri);
        }

        /// <summary>
        /// With useMock on it returns the three sample articles without posting the request.
        /// </summary>
        public static async Task<ArticleContainerModel> GetFavouriteArticle(FavouriteRequestModel favouriteRequestModel)
        {
            if (useMock)
            {
                return GetMockArticles();
            }
            var uri = new Uri($"{ServiceConstants.BASE_URL}/{JALRIFEN.Helpers.ApplicationSettings.CurrentLanguage}/{ServiceConstants.GET_FAV}");
            return await Post<ArticleContainerModel, FavouriteRequestModel>(favouriteRequestModel, uri);
        }

        /// <summary>
        /// Add and delete post the same BaseRequest shape to different constants and return only
        /// BaseResponse.
        /// </summary>
        public static async Task<BaseResponse> AddFavouriteArticle(BaseRequest baseRequest)
        {
            var uri = new Uri($"{ServiceConstants.BASE_URL}/{JALRIFEN.Helpers.ApplicationSettings.CurrentLanguage}/{ServiceConstants.ADD_FAV}");
            return await Post<BaseResponse, BaseRequest>(baseRequest, uri);
        }

        public static async Task<BaseResponse> DeleteFavouriteArticle(BaseRequest baseRequest)
        {
            var uri = new Uri($"{ServiceConstants.BASE_URL}/{JALRIFEN.Helpers.ApplicationSettings.CurrentLanguage}/{ServiceConstants.DELETE_FAV}");
            return await Post<BaseResponse, BaseRequest>(baseRequest, uri);
        }

        /// <summary>
        /// Events are filtered server-side through the posted EventRequestModel; details for one
        /// event come from GetEventDetails.
        /// </summary>
        public static async Task<EventContainerModel> GetEvents(EventRequestModel eventRequestModel)
        {
            var uri = new Uri($"{ServiceConstants.BASE_URL}/{JALRIFEN.Helpers.ApplicationSettings.CurrentLanguage}/{ServiceConstants.GET_EVENTS}");
            return await Post<EventContainerModel, EventRequestModel>(eventRequestModel, uri);
        }

        public static async Task<EventModel> GetEventDetails(BaseRequest baseRequest)
        {
            var uri = new Uri($"{ServiceConstants.BASE_URL}/{JALRIFEN.Helpers.ApplicationSettings.CurrentLanguage}/{ServiceConstants.GET_EVENT_DETAILS}");
            return await Post<EventModel, BaseRequest>(baseRequest, uri);
        }

        /// <summary>
        /// Fetches the ProfileUserModel that UpdateProfile later posts back, so an edited object
        /// from here can be sent unchanged in structure.
        /// </summary>
        public static async Task<ProfileUserModel> GetProfileDetails(BaseRequest baseRequest)
        {
            var uri = new Uri(ServiceConstants.BASE_URL + "/" + ServiceConstants.GET_PROFILE_DETAILS);
            return await Post<ProfileUserModel, BaseRequest>(baseRequest, uri);
        }

        public static async Task<BaseResponse> UpdateProfile(ProfileUserModel profileUserModel)
        {
            var uri = new Uri(ServiceConstants.BASE_URL + "/" + ServiceConstants.UPDATE_PROFILE_DETAILS);
            return await Post<BaseResponse, ProfileUserModel>(profileUserModel, uri);
        }

        /// <summary>
        /// The symptom list depends on the posted SymptomRequestModel, with the language taken from
        /// the URI.
        /// </summary>
        public static async Task<SymptomContainerModel> GetSymptoms(SymptomRequestModel symptomRequestModel)
        {
            var uri = new Uri($"{ServiceConstants.BASE_URL}/{JALRIFEN.Helpers.ApplicationSettings.CurrentLanguage}/{ServiceConstants.GET_SYMPTOMCHECKER_SYMPTOMS}");
            return await Post<SymptomContainerModel, SymptomRequestModel>(symptomRequestModel, uri);
        }

        public static async Task<SymptomContentModel> GetSymptomContent(SymptomContentRequestModel symptomContentRequestModel)
        {
            var uri = new Uri($"{ServiceConstants.BASE_URL}/{JALRIFEN.Helpers.ApplicationSettings.CurrentLanguage}/{ServiceConstants.GET_SYMPTOMCHECKER_CONTENT}");
            return await Post<SymptomContentModel, SymptomContentRequestModel>(symptomContentRequestModel, uri);
        }

        /// <summary>
        /// Search and dictionary lookup both post a SearchRequestModel and differ only in endpoint
        /// and result type.
        /// </summary>
        public static async Task<SearchContainerModel> GetSearch(SearchRequestModel searchRequestModel)
        {
            var uri = new Uri($"{ServiceConstants.BASE_URL}/{JALRIFEN.Helpers.ApplicationSettings.CurrentLanguage}/{ServiceConstants.GET_SEARCH}");
            return await Post<SearchContainerModel, SearchRequestModel>(searchRequestModel, uri);
        }

        public static async Task<DictionaryResultContainerModel> GetDictionary(SearchRequestModel searchRequestModel)
        {
            var uri = new Uri($"{ServiceConstants.BASE_URL}/{JALRIFEN.Helpers.ApplicationSettings.CurrentLanguage}/{ServiceConstants.GET_DICTIONARY_SEARCH}");
            return await Post<DictionaryResultContainerModel, SearchRequestModel>(searchRequestModel, uri);
        }

        /// <summary>
        /// Builds its three entries by calling GetMockArticleDetails three times, so they are
        /// separate objects whose PublishDate values may differ slightly as each reads the clock.
        /// </summary>
        private static ArticleContainerModel GetMockArticles()
        {
            ArticleContainerModel articleContainerModel = new ArticleContainerModel();
            articleContainerModel.ArticleList = new List<ArticleModel> {
                GetMockArticleDetails(),GetMockArticleDetails(),GetMockArticleDetails()
            };
            return articleContainerModel;
        }

        private static ArticleModel GetMockArticleDetails()
        {
            // Every sample article has ID 0, so code that keys articles by ID sees the three
            // entries as the same article; PublishDate is the local time when the object is built.
            return new ArticleModel
            {
                Title = "Test Mock",
                PublishingPageImage = "https://www.w3schools.com/w3css/img_fjords.jpg",
                SubContent = @"Oh my mock subcontent Image, a literary and arts quarterly founded in 1989, is a forum for the best writing and artwork informed by or grappling with religious faith.",
                PublishDate = DateTime.Now,
                ID = 0,
                Content = @"Content itself is what the end-user derives value from. Thus, content can refer to the information provided through the medium, the way in which the information was presented, as well as the added features included in the medium in which that information was delivered. The medium, however, provides little to no value to the end-user without the information and experiences that make up the content. Communication theory philosopher Marshall McLuhan famously coined the phrase, The medium is the message.[3] In the case of content, the channel through which information is delivered, the medium, affects how the end user perceives content, the message.The author,
            producer, or publisher of an original source of information or experiences may or may not be directly responsible for the entire value that they attain as content in a specific context.For example, part of an original article(such as a headline from a news story) may be rendered on another web page displaying the results of a user's search engine query grouped with headlines from other news publications and related advertisements. The value that the original headline has in this group of query results from the search engine as a medium may be very different from the value that it had as message content in its original article.Content also leads to influencing other people in creating their own content, sometimes in a way that the original author did not or could not plan or imagine.This feature, adding the option of user innovation in a medium, means that users can develop their own content from existing content.",
                AverageRating = 3,
                UserRating = 4
            };
        }
    }
}
