/*
 * Displays the page the app navigates to after an unhandled exception; Back returns to the
 * previous page when one exists.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.ComponentModel;

namespace BombAirplanes
{
    public partial class ExceptionPage : PhoneApplicationPage
    {
        public ExceptionPage()
        {
            InitializeComponent();
        }

        protected override void OnBackKeyPress(CancelEventArgs e)
        {
            
            if (NavigationService.CanGoBack)
            {
                NavigationService.GoBack();
                // Cancelling keeps the default Back action from acting on top of the GoBack call.
                e.Cancel = true;
            }
            base.OnBackKeyPress(e);
        }
    }
}
