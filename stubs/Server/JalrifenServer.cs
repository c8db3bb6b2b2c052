// Stand-in for the app's web service: every route that Service/SharePointConnector calls, with the
// request and response models of SharedModel in Newtonsoft JSON. Routes match without regard to case.
using Newtonsoft.Json;
using SharedModel.Request;
using SharedModel.Response;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace JALRIFEN.Server
{
    public static class JalrifenServer
    {
        // What a route answers from: the language site (null on the routes without {lang}) and the
        // request's own scheme and host, for the URLs in the answers
        private class Call
        {
            public string Lang;
            public Site Site;
            public string Host;
        }

        public static WebApplication Build(string[] args)
        {
            var app = WebApplication.CreateBuilder(args).Build();
            var store = new Store(Path.Combine(AppContext.BaseDirectory, "Data"));
            var gate = new object();
            byte[] image;
            using (var picture = new Image<Rgba32>(4, 3, new Rgba32(0x75, 0xA1, 0xD2)))
            using (var stream = new MemoryStream())
            {
                picture.SaveAsPng(stream);
                image = stream.ToArray();
            }

            IResult Answer(HttpContext context, Func<Call, object> answer)
            {
                var call = new Call { Lang = (context.Request.RouteValues["lang"] as string)?.ToLowerInvariant(), Host = $"{context.Request.Scheme}://{context.Request.Host}" };
                if (call.Lang != null && !store.Sites.TryGetValue(call.Lang, out call.Site))
                {
                    return Results.NotFound();
                }
                lock (gate)
                {
                    var result = answer(call);
                    if (result is IResult file)
                    {
                        return file;
                    }
                    // Lists are answered empty, never null, failures included
                    foreach (var property in result.GetType().GetProperties().Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(List<>) && p.GetValue(result) == null))
                    {
                        property.SetValue(result, Activator.CreateInstance(property.PropertyType));
                    }
                    return Results.Content(JsonConvert.SerializeObject(result), "application/json");
                }
            }
            void Get(string route, Func<Call, object> answer)
            {
                app.MapGet(route, (HttpContext context) => Answer(context, answer));
            }
            void Post<TRequest>(string route, Func<Call, TRequest, object> answer)
            {
                app.MapPost(route, async (HttpContext context) =>
                {
                    var request = JsonConvert.DeserializeObject<TRequest>(await new StreamReader(context.Request.Body).ReadToEndAsync());
                    return Answer(context, call => request == null ? Fail<BaseResponse>("Empty request") : answer(call, request));
                });
            }
            T Fail<T>(string message) where T : BaseResponse, new()
            {
                return new T { Success = false, ErrorMessage = message };
            }
            bool Has(string text, params string[] fields)
            {
                return fields.Any(f => f != null && f.IndexOf(text ?? "", StringComparison.OrdinalIgnoreCase) >= 0);
            }
            ArticleContainerModel Articles(Call call, IEnumerable<Article> list)
            {
                return new ArticleContainerModel { ArticleList = list.Select(a => store.ToModel(a, call.Lang, call.Host, null, false)).ToList(), Success = true };
            }
            IEnumerable<Article> Section(Call call, params string[] sections)
            {
                return call.Site.Articles.Where(a => sections.Contains(a.Section)).OrderByDescending(a => a.PublishDate);
            }
            Article FindArticle(Call call, int id)
            {
                return call.Site.Articles.FirstOrDefault(a => a.ID == id);
            }
            // The failure for a comment or rating by an unknown user or on an unknown article; else null
            ArticleModel UnknownUserOrArticle(Call call, string userID, int id)
            {
                return store.FindUser(userID) == null ? Fail<ArticleModel>("Unknown user")
                    : FindArticle(call, id) == null ? Fail<ArticleModel>("Unknown article " + id) : null;
            }

            // Menus, article lists, top articles, the five reference sections
            foreach (var (route, section) in new[] { ("getDiseaseMenu", "disease"), ("getDiagnosisMenu", "diagnosis"), ("getHLStyleMenu", "hlstyle"), ("getWomenHealth", "women") })
            {
                Get("/{lang}/" + route, call => new ArticleMenuContainerModel
                {
                    ArticleMenuList = call.Site.Menus.Where(m => m.Section == section).Select(m => new ArticleMenuModel { ID = m.ID, MenuText = m.MenuText, Success = true }).ToList(),
                    Success = true
                });
            }
            // The healthy-lifestyle list also opens the women's-health categories (the women's-health tile)
            foreach (var (route, sections) in new[] { ("getAllDisease", new[] { "disease" }), ("getAllDiagnosis", new[] { "diagnosis" }), ("getAllHLStyle", new[] { "hlstyle", "women" }) })
            {
                app.MapGet("/{lang}/" + route + "/{menuID:int}", (HttpContext context, int menuID) => Answer(context, call =>
                    !call.Site.Menus.Any(m => m.ID == menuID && sections.Contains(m.Section)) ? Fail<ArticleContainerModel>("Unknown menu " + menuID)
                    : Articles(call, Section(call, sections).Where(a => a.MenuID == menuID))));
            }
            // Top articles (the three newest) and the reference sections (all)
            foreach (var (route, section, count) in new[] { ("getDisease", "disease", 3), ("getHLStyle", "hlstyle", 3), ("getIslamicHistory", "history", int.MaxValue), ("getIslamicScholars", "scholars", int.MaxValue),
                ("getIslamicMedicine", "medicine", int.MaxValue), ("getIslamicHealthGuide", "guide", int.MaxValue), ("getArabMedicalPhilology", "philology", int.MaxValue) })
            {
                Get("/{lang}/" + route, call => Articles(call, Section(call, section).Take(count)));
            }

            // One article: details, by search id, the user's comment, the user's rating, as a PDF
            Post<ArticleRequestModel>("/{lang}/getarticledetails", (call, request) =>
                FindArticle(call, request.Id) is Article a ? store.ToModel(a, call.Lang, call.Host, request.UserID, true) : Fail<ArticleModel>("Unknown article " + request.Id));
            Post<ArticleRequestModel>("/{lang}/getarticlesearchdetails", (call, request) =>
                call.Site.Articles.FirstOrDefault(a => "A" + a.ID == request.UniqueID) is Article a ? store.ToModel(a, call.Lang, call.Host, request.UserID, true) : Fail<ArticleModel>("Unknown article " + request.UniqueID));
            Post<ArticleRequestModel>("/{lang}/getarticlecomments", (call, request) =>
                FindArticle(call, request.Id) is Article a ? new ArticleModel { ID = a.ID, UserID = request.UserID, Comments = store.Comment(call.Lang, a.ID, request.UserID), Success = true } : Fail<ArticleModel>("Unknown article " + request.Id));
            Post<ArticleRequestModel>("/{lang}/getarticlerating", (call, request) =>
                FindArticle(call, request.Id) is Article a ? new ArticleModel { ID = a.ID, UserID = request.UserID, UserRating = store.Rating(call.Lang, a.ID, request.UserID), AverageRating = store.Average(call.Lang, a.ID), Success = true } : Fail<ArticleModel>("Unknown article " + request.Id));
            Post<ArticleCommentsModel>("/{lang}/updatecomment", (call, request) =>
            {
                if (UnknownUserOrArticle(call, request.UserID, request.Id) is ArticleModel failure)
                {
                    return failure;
                }
                store.Comments[Store.Key(call.Lang, request.Id, request.UserID)] = request.Comments;
                return new ArticleModel { ID = request.Id, UserID = request.UserID, Comments = request.Comments, Success = true };
            });
            Post<ArticleRatingModel>("/{lang}/updaterating", (call, request) =>
            {
                if (UnknownUserOrArticle(call, request.UserID, request.Id) is ArticleModel failure)
                {
                    return failure;
                }
                if (request.UserRating < 1 || request.UserRating > 5)
                {
                    return Fail<ArticleModel>("A rating is from 1 to 5");
                }
                store.Ratings[Store.Key(call.Lang, request.Id, request.UserID)] = request.UserRating;
                return new ArticleModel { ID = request.Id, UserRating = request.UserRating, AverageRating = store.Average(call.Lang, request.Id), Success = true };
            });
            Post<PdfRequestModel>("/{lang}/getpdf", (call, request) =>
                FindArticle(call, request.Id) is Article a ? new PdfModel { PdfData = Store.Pdf(a.Title, a.PublishDate.ToString("dd-MM-yyyy"), a.SubContent, a.Content), Success = true } : Fail<PdfModel>("Unknown article " + request.Id));

            // News and events
            Get("/{lang}/getAllNews", call => new NewsContainerModel { NewsList = call.Site.News.OrderByDescending(n => n.PublishDate).Select(n => store.ToModel(n, call.Host)).ToList(), Success = true });
            Get("/{lang}/getnews", call => new NewsContainerModel { NewsList = call.Site.News.OrderByDescending(n => n.PublishDate).Take(3).Select(n => store.ToModel(n, call.Host)).ToList(), Success = true });
            Post<BaseRequest>("/{lang}/getnewsdetails", (call, request) =>
                call.Site.News.FirstOrDefault(n => n.ID == request.Id) is News n ? store.ToModel(n, call.Host) : Fail<NewsModel>("Unknown news " + request.Id));
            Post<ArticleRequestModel>("/{lang}/getnewssearchdetails", (call, request) =>
                call.Site.News.FirstOrDefault(n => "N" + n.ID == request.UniqueID) is News n ? store.ToModel(n, call.Host) : Fail<NewsModel>("Unknown news " + request.UniqueID));
            Post<EventRequestModel>("/{lang}/getevents", (call, request) => new EventContainerModel
            {
                EventList = call.Site.Events.Where(e => e.StartDate.Year == request.StartDateTime.Year && e.StartDate.Month == request.StartDateTime.Month).OrderBy(e => e.StartDate).ThenBy(e => e.StartTime).ToList(),
                Success = true
            });
            Post<BaseRequest>("/{lang}/geteventdetails", (call, request) =>
                (object)call.Site.Events.FirstOrDefault(e => e.EventID == request.Id) ?? Fail<EventModel>("Unknown event " + request.Id));

            // Search across news, diseases, diagnosis and healthy lifestyle; the dictionary in either language
            Post<SearchRequestModel>("/{lang}/search", (call, request) =>
            {
                List<SearchModel> Find(params string[] sections)
                {
                    return Section(call, sections).Where(a => Has(request.SearchText, a.Title, a.SubContent, a.Content))
                        .Select(a => new SearchModel { Title = a.Title, Content = a.SubContent ?? "", PublishDate = a.PublishDate, UniqueID = "A" + a.ID }).ToList();
                }
                return new SearchContainerModel
                {
                    DiseaseResultList = Find("disease"),
                    DiagnosticsResultList = Find("diagnosis"),
                    HealthyLifeResultList = Find("hlstyle", "women"),
                    NewsResultList = call.Site.News.Where(n => Has(request.SearchText, n.Title, n.SubContent, n.Content))
                        .Select(n => new SearchModel { Title = n.Title, Content = n.SubContent ?? "", PublishDate = n.PublishDate, UniqueID = "N" + n.ID }).ToList(),
                    Success = true
                };
            });
            Post<SearchRequestModel>("/{lang}/dictionarySearch", (call, request) => new DictionaryResultContainerModel
            {
                SearchResultList = store.Dictionary.Where(d => Has(request.SearchText, d.TitleEnglish, d.TitleArabic, d.DescEnglish, d.DescArabic)).ToList(),
                Success = true
            });

            // Lists for pickers: countries, interests, the Arab health library
            Get("/{lang}/getCountry", call => new CountryContainerModel { CountryList = call.Site.Countries, Success = true });
            Get("/{lang}/getallinterest", call => new ProfileInterestModel { ChildInterest = call.Site.Interests, Success = true });
            Get("/{lang}/healthContent", call => new HealthContainerModel
            {
                HealthList = call.Site.Library.Select(s => new HealthModel
                {
                    MenuName = s.MenuName,
                    FileDir = s.FileDir,
                    PDFDetails = s.PDFs.Select(b => new HealthPdf { PDFName = b.PDFName, PDFUrl = $"{call.Host}/{call.Lang}/library/{b.File}" }).ToList(),
                    Success = true
                }).ToList(),
                Success = true
            });

            // Symptom checker: genders, body parts, symptoms of a gender and body part, content pages
            Get("/{lang}/getSymGender", call => new SymptomGenderModel { GenderTextList = call.Site.Genders.Select(g => g.Text).ToList(), GenderIDList = call.Site.Genders.Select(g => g.ID).ToList(), Success = true });
            Get("/{lang}/getSymCategory", call => new SymptomCategoryModel { CategoryTextList = call.Site.BodyParts.Select(b => b.Text).ToList(), CategoryIDList = call.Site.BodyParts.Select(b => b.ID).ToList(), Success = true });
            Post<SymptomRequestModel>("/{lang}/getSymptoms", (call, request) =>
                !call.Site.Genders.Any(g => g.ID == request.GenderID) || !call.Site.BodyParts.Any(b => b.ID == request.CategoryID) ? Fail<SymptomContainerModel>("Unknown gender or body part")
                : new SymptomContainerModel
                {
                    Symptoms = call.Site.Symptoms.Where(s => s.Genders.Contains(request.GenderID) && s.BodyPart == request.CategoryID)
                        .Select(s => new SymptomModel { SymptomID = s.SymptomID, SymptomName = s.SymptomName, SymptomPageName = s.SymptomPageName }).ToList(),
                    Success = true
                });
            // No PageID: the first page of the symptom's folder; else the page PageID in FolderPath
            Post<SymptomContentRequestModel>("/{lang}/getSymContent", (call, request) =>
            {
                var page = string.IsNullOrEmpty(request.PageID)
                    ? call.Site.Pages.FirstOrDefault(p => p.Folder == call.Site.Symptoms.FirstOrDefault(s => s.SymptomID == request.Id)?.SymptomPageName)
                    : call.Site.Pages.FirstOrDefault(p => p.Folder == request.FolderPath && p.ID == request.PageID);
                return page == null ? Fail<SymptomContentModel>("Unknown symptom page") : new SymptomContentModel
                {
                    PageContent = page.Content,
                    FolderPath = page.Folder,
                    InternalLinksId = page.Links.Select(l => l[0]).ToList(),
                    InternalLinksText = page.Links.Select(l => l[1]).ToList(),
                    Success = true
                };
            });

            // Accounts and profiles
            Post<RegisterUserRequestModel>("/registeruser", (call, request) =>
            {
                if (string.IsNullOrWhiteSpace(request.UserID) || string.IsNullOrEmpty(request.Password))
                {
                    return Fail<BaseResponse>("An email and a password are needed");
                }
                if (store.FindUser(request.UserID) != null)
                {
                    return Fail<BaseResponse>("An account with this email already exists");
                }
                store.Users[request.UserID] = new User { Password = request.Password, Profile = new ProfileUserModel { LoginID = request.UserID, Success = true } };
                return new BaseResponse { Success = true };
            });
            Post<RegisterUserRequestModel>("/loginuser", (call, request) =>
                store.FindUser(request.UserID) is User u && u.Password == request.Password ? u.Profile : Fail<ProfileUserModel>("Wrong email or password"));
            Post<BaseRequest>("/forgetpassword", (call, request) =>
                store.FindUser(request.UserID) != null ? new BaseResponse { Success = true } : Fail<BaseResponse>("No account with this email"));
            Post<BaseRequest>("/getprofile", (call, request) =>
                store.FindUser(request.UserID)?.Profile ?? Fail<ProfileUserModel>("Unknown user"));
            // The picture is replaced only when ProfilePictureChanged; the login id stays
            Post<ProfileUserModel>("/updateprofile", (call, request) =>
            {
                var user = store.FindUser(request.LoginID);
                if (user == null)
                {
                    return Fail<BaseResponse>("Unknown user");
                }
                if (!request.ProfilePictureChanged)
                {
                    request.ProfilePicture = user.Profile.ProfilePicture;
                }
                request.LoginID = user.Profile.LoginID;
                request.ProfilePictureChanged = false;
                request.Success = true;
                request.ErrorMessage = request.WarningMessage = null;
                user.Profile = request;
                return new BaseResponse { Success = true };
            });

            // Favourites: per user and language, of any page id (lists show only the known ones)
            Post<BaseRequest>("/getfavlist", (call, request) =>
                store.FindUser(request.UserID) is User u
                    ? new FavouritesModel { ArabicFavouriteList = store.Favourites(u, "ar").ToList(), EnglishFavouriteList = store.Favourites(u, "en").ToList(), Success = true }
                    : Fail<FavouritesModel>("Unknown user"));
            Post<BaseRequest>("/getfavcount", (call, request) =>
                store.FindUser(request.UserID) is User u
                    ? new ArticleContainerModel { FavCount = store.Favourites(u, "ar").Count + store.Favourites(u, "en").Count, Success = true }
                    : Fail<ArticleContainerModel>("Unknown user"));
            // No RequestPageID: the first ten favourites and the whole id list; else the requested ids
            Post<FavouriteRequestModel>("/{lang}/getFaourite", (call, request) =>
            {
                if (!(store.FindUser(request.UserID) is User u))
                {
                    return Fail<ArticleContainerModel>("Unknown user");
                }
                var ids = store.Favourites(u, call.Lang);
                var result = Articles(call, (request.RequestPageID ?? ids.Take(10)).Select(id => FindArticle(call, id)).Where(a => a != null));
                result.FavouriteList = ids.ToList();
                result.FavCount = ids.Count;
                return result;
            });
            Post<BaseRequest>("/{lang}/addfavourite", (call, request) =>
            {
                if (!(store.FindUser(request.UserID) is User u))
                {
                    return Fail<BaseResponse>("Unknown user");
                }
                if (!store.Favourites(u, call.Lang).Contains(request.Id))
                {
                    store.Favourites(u, call.Lang).Add(request.Id);
                }
                return new BaseResponse { Success = true };
            });
            Post<BaseRequest>("/{lang}/deletefavourite", (call, request) =>
                !(store.FindUser(request.UserID) is User u) ? Fail<BaseResponse>("Unknown user")
                : store.Favourites(u, call.Lang).Remove(request.Id) ? new BaseResponse { Success = true }
                : Fail<BaseResponse>("Article " + request.Id + " is not a favourite"));

            // Files the answers point at: images, the library's PDFs, an article's short URL
            app.MapGet("/images/{name}", () => Results.Bytes(image, "image/png"));
            app.MapGet("/{lang}/library/{file}", (HttpContext context, string file) => Answer(context, call =>
            {
                var shelf = call.Site.Library.FirstOrDefault(s => s.PDFs.Any(b => b.File == file));
                var book = shelf?.PDFs.First(b => b.File == file);
                return book == null ? Results.NotFound() : Results.Bytes(Store.Pdf(book.PDFName, shelf.MenuName, book.Text), "application/pdf");
            }));
            app.MapGet("/{lang}/article/{id:int}", (HttpContext context, int id) => Answer(context, call =>
                FindArticle(call, id) is Article a ? Results.Text($"{a.Title}\n\n{a.SubContent}\n\n{a.Content}\n") : Results.NotFound()));

            return app;
        }
    }
}
