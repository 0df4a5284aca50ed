/*
 * Main menu page whose two buttons navigate by relative URI to the game page and the how-to page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

namespace BombAirplanes
{
    public partial class MainPage : PhoneApplicationPage
    {
        // Constructor
        public MainPage()
        {
            InitializeComponent();                    
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Navigating forward creates a new GamePage, whose constructor builds a fresh board.
            NavigationService.Navigate(new Uri("/GamePage.xaml", UriKind.Relative));
        }

        private void HowtoButton_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/HowtoPage.xaml", UriKind.Relative));
        }
    }
}
