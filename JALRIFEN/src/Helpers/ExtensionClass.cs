namespace JALRIFEN
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text.RegularExpressions;
    using Xamarin.Forms;

    /// <summary>
    /// Extension methods shared by the view models. Kept in the root namespace, which every view
    /// model already sees.
    /// </summary>
    public static class ExtensionClass
    {
        private const int ReadMoreLength = 150;

        public static bool IsBlank(this string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }

        public static bool IsValidEmail(this string value)
        {
            return !value.IsBlank() && Regex.IsMatch(value.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }

        /// <summary>
        /// True when the name is given and holds letters (and spaces) only.
        /// </summary>
        public static bool IsValidFirstName(this string value)
        {
            return !value.IsBlank() && value.Trim().All(c => char.IsLetter(c) || c == ' ');
        }

        /// <summary>
        /// A salted PBKDF2 hash of the password (salt first, Base64), kept in place of the password.
        /// </summary>
        public static string ToPasswordHash(this string password)
        {
            using (var pbkdf2 = new Rfc2898DeriveBytes(password, 16, 10000))
            {
                return Convert.ToBase64String(pbkdf2.Salt.Concat(pbkdf2.GetBytes(32)).ToArray());
            }
        }

        public static Stream GetStreamFromByte(this byte[] bytes)
        {
            return new MemoryStream(bytes);
        }

        public static byte[] GetByteFromStream(this Stream stream)
        {
            using (var memoryStream = new MemoryStream())
            {
                stream.CopyTo(memoryStream);
                return memoryStream.ToArray();
            }
        }

        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action(item);
            }
        }

        public static void AddRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                collection.Add(item);
            }
        }

        /// <summary>
        /// A search hit's text without markup, cut to a preview, with a bold ellipsis when cut.
        /// </summary>
        public static FormattedString FormatReadMore(this string content)
        {
            var text = Regex.Replace(content, "<[^>]*>", string.Empty).Trim();
            var formattedString = new FormattedString();
            formattedString.Spans.Add(new Span { Text = text.Length > ReadMoreLength ? text.Substring(0, ReadMoreLength) : text });
            if (text.Length > ReadMoreLength)
            {
                formattedString.Spans.Add(new Span { Text = " ...", FontAttributes = FontAttributes.Bold });
            }
            return formattedString;
        }
    }
}
