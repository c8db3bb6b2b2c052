/*
 * Marker attribute; HomeViewModel re-raises changes for properties carrying it.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JALRIFEN.ViewModels
{
    internal class TranslatableAttribute : Attribute
    {
    }
}
