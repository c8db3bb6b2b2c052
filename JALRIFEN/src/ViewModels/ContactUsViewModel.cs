/*
 * Backs the Contact Us page with a localized title and a postal address that is shown on several
 * lines. The title is set when navigation arrives. The address is built from three translated
 * resource strings.
 */
using System;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;

namespace JALRIFEN.ViewModels
{
    public class ContactUsViewModel : BaseViewModel
    {
        public ContactUsViewModel(INavigationService navigationService, IPageDialogService dialogService)
           : base(navigationService, dialogService)
        {

        }

        /// <summary>
        /// The title is looked up when navigation arrives, so it follows whatever resource culture
        /// is active at that moment.
        /// </summary>
        public override void OnNavigatingTo(INavigationParameters parameters)
        {
            Title = TranslateExtension.GetValue("ContactUs_Menu");
        }

        public FormattedString PostalAddressDetails
        {
            get
            {
                // Each read builds a new FormattedString: translated parts one, two and three,
                // with an Environment.NewLine span between them.
                var formattedString = new FormattedString();
                formattedString.Spans.Add(new Span
                {
                    Text = TranslateExtension.GetValue("PostalAddressDetails1")
                });
                formattedString.Spans.Add(new Span
                {
                    Text = Environment.NewLine
                });
                formattedString.Spans.Add(new Span
                {
                    Text = TranslateExtension.GetValue("PostalAddressDetails2")
                });
                formattedString.Spans.Add(new Span
                {
                    Text = Environment.NewLine
                });
                formattedString.Spans.Add(new Span
                {
                    Text = TranslateExtension.GetValue("PostalAddressDetails3")
                });
                return formattedString;
            }
        }
    }
}
