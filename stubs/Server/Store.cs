// Stand-in for the app's web service: its data. The seed (Data/en.json, Data/ar.json, Data/common.json)
// is read at start; accounts, profiles, favourites, comments and ratings are then kept in memory.
using Newtonsoft.Json;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;
using SharedModel.Response;

namespace JALRIFEN.Server
{
    // One language site (Data/{lang}.json)
    public class Site
    {
        public List<Menu> Menus = new List<Menu>();
        public List<Article> Articles = new List<Article>();
        public List<News> News = new List<News>();
        public List<EventModel> Events = new List<EventModel>();
        public List<Shelf> Library = new List<Shelf>();
        public List<Named> Genders = new List<Named>();
        public List<Named> BodyParts = new List<Named>();
        public List<Symptom> Symptoms = new List<Symptom>();
        public List<SymptomPage> Pages = new List<SymptomPage>();
        public List<CountryModel> Countries = new List<CountryModel>();
        public List<ProfileInterestModel> Interests = new List<ProfileInterestModel>();
    }

    // Section: disease, diagnosis, hlstyle, women, history, scholars, medicine, guide, philology
    public class Menu { public int ID; public string Section; public string MenuText; }
    public class Article { public int ID; public string Section; public int MenuID; public DateTime PublishDate; public string Title; public string SubContent; public string Content; }
    public class News { public int ID; public DateTime PublishDate; public string Title; public string SubContent; public string Content; }
    public class Shelf { public string MenuName; public string FileDir; public List<Book> PDFs = new List<Book>(); }
    public class Book { public string PDFName; public string File; public string Text; }
    public class Named { public int ID; public string Text; }
    public class Symptom { public int SymptomID; public string SymptomName; public string SymptomPageName; public int BodyPart; public List<int> Genders = new List<int>(); }
    // Links: [link id, link text] pairs, ids of pages in the same folder
    public class SymptomPage { public string Folder; public string ID; public string Content; public List<string[]> Links = new List<string[]>(); }
    public class User { public string Password; public ProfileUserModel Profile; public Dictionary<string, List<int>> Favs = new Dictionary<string, List<int>>(); }
    public class Common { public List<DictionaryModel> Dictionary = new List<DictionaryModel>(); public List<User> Users = new List<User>(); }

    public class Store
    {
        public readonly Dictionary<string, Site> Sites = new Dictionary<string, Site>(StringComparer.OrdinalIgnoreCase);
        public readonly List<DictionaryModel> Dictionary;
        public readonly Dictionary<string, User> Users = new Dictionary<string, User>(StringComparer.OrdinalIgnoreCase);
        // (lang, article id, user) -> the user's comment / rating
        public readonly Dictionary<(string, int, string), string> Comments = new Dictionary<(string, int, string), string>();
        public readonly Dictionary<(string, int, string), decimal> Ratings = new Dictionary<(string, int, string), decimal>();

        public Store(string folder)
        {
            foreach (var lang in new[] { "en", "ar" })
            {
                Sites[lang] = JsonConvert.DeserializeObject<Site>(File.ReadAllText(Path.Combine(folder, lang + ".json")));
                Sites[lang].Events.ForEach(e => e.Success = true);
            }
            var common = JsonConvert.DeserializeObject<Common>(File.ReadAllText(Path.Combine(folder, "common.json")));
            Dictionary = common.Dictionary;
            foreach (var user in common.Users)
            {
                user.Profile.Success = true;
                Users[user.Profile.LoginID] = user;
            }
        }

        public User FindUser(string email)
        {
            return email != null && Users.TryGetValue(email, out var user) ? user : null;
        }

        public List<int> Favourites(User user, string lang)
        {
            if (!user.Favs.TryGetValue(lang, out var list))
            {
                user.Favs[lang] = list = new List<int>();
            }
            return list;
        }

        public static (string, int, string) Key(string lang, int id, string user)
        {
            return (lang, id, (user ?? "").ToLowerInvariant());
        }

        public string Comment(string lang, int id, string user)
        {
            return Comments.TryGetValue(Key(lang, id, user), out var comment) ? comment : null;
        }

        public decimal Rating(string lang, int id, string user)
        {
            return Ratings.TryGetValue(Key(lang, id, user), out var rating) ? rating : 0;
        }

        // Average of every user's rating of the article, 0 when nobody rated it
        public decimal Average(string lang, int id)
        {
            var all = Ratings.Where(r => r.Key.Item1 == lang && r.Key.Item2 == id).Select(r => r.Value).ToList();
            return all.Count == 0 ? 0 : Math.Round(all.Sum() / all.Count, 2);
        }

        // The article as the app reads it; the body, comment and rating only for details
        public ArticleModel ToModel(Article a, string lang, string host, string user, bool details)
        {
            var model = new ArticleModel
            {
                ID = a.ID,
                Title = a.Title,
                SubContent = a.SubContent,
                PublishDate = a.PublishDate,
                PublishingPageImage = $"{host}/images/article-{a.ID}.png",
                ShortURL = $"{host}/{lang}/article/{a.ID}",
                AverageRating = Average(lang, a.ID),
                ShowDisclaimer = a.Section == "disease" || a.Section == "diagnosis",
                Success = true
            };
            if (details)
            {
                model.Content = a.Content;
                model.UserID = user;
                model.Comments = Comment(lang, a.ID, user);
                model.UserRating = Rating(lang, a.ID, user);
            }
            return model;
        }

        public NewsModel ToModel(News n, string host)
        {
            return new NewsModel
            {
                ID = n.ID,
                Title = n.Title,
                SubContent = n.SubContent,
                Content = n.Content,
                PublishDate = n.PublishDate,
                PostingDate = n.PublishDate.ToString("dd-MM-yyyy"),
                PostingTime = n.PublishDate.ToString("HH:mm"),
                PublishingPageImage = $"{host}/images/news-{n.ID}.png",
                Success = true
            };
        }

        // A one-page PDF: the title, then the paragraphs, wrapped to the page width (drawn line by
        // line: XTextFormatter of PdfSharpCore 1.3.67 fails on line breaks)
        public static byte[] Pdf(string title, params string[] paragraphs)
        {
            var document = new PdfDocument();
            document.Info.Title = title;
            var page = document.AddPage();
            using (var graphics = XGraphics.FromPdfPage(page))
            {
                double y = 40;
                void Write(string text, XFont font)
                {
                    var line = "";
                    foreach (var word in (text ?? "").Split(' '))
                    {
                        if (line.Length > 0 && graphics.MeasureString(line + " " + word, font).Width > page.Width - 80)
                        {
                            graphics.DrawString(line, font, XBrushes.Black, 40, y, XStringFormats.TopLeft);
                            y += font.GetHeight() * 1.3;
                            line = word;
                        }
                        else
                        {
                            line = line.Length == 0 ? word : line + " " + word;
                        }
                    }
                    graphics.DrawString(line, font, XBrushes.Black, 40, y, XStringFormats.TopLeft);
                    y += font.GetHeight() * 2;
                }
                Write(title, new XFont("DejaVu Sans", 16, XFontStyle.Bold));
                foreach (var paragraph in paragraphs)
                {
                    Write(paragraph, new XFont("DejaVu Sans", 11));
                }
            }
            using (var stream = new MemoryStream())
            {
                document.Save(stream, false);
                return stream.ToArray();
            }
        }
    }
}
