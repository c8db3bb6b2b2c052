/*
 * Defines an internal enum naming the six sections a home page can be in.
 */
using Prism.Commands;
using Prism.Navigation;
using JALRIFEN.Service;
using Newtonsoft.Json;
using Xamarin.Forms;
using FFImageLoading.Forms;
using Rg.Plugins.Popup.Services;
using Prism.Services;
using SharedModel;
using JALRIFEN.Views;
using System.Resources;

namespace JALRIFEN.ViewModels
{
    /// <summary>
    /// News comes first, so it is the default value of an unset field.
    /// </summary>
    enum HomePageState
    {
        News, HealthTips, Events, Application, Disease, Home
    }
}
