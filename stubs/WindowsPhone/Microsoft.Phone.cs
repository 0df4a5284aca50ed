// Stand-in for Microsoft.Phone: the frame with its back stack, the page, and the application service, with only
// the members that BombAirplanes calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Xml.Linq;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationFrame : ContentControl
    {
        readonly Stack<PhoneApplicationPage> backStack = new Stack<PhoneApplicationPage>();

        public event EventHandler<NavigationEventArgs> Navigated;

        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        internal bool CanGoBack => backStack.Count > 0;

        // Opens the page whose XAML the uri names, by its x:Class in the application's assembly.
        public bool Navigate(Uri source)
        {
            // This stub shows the page before Navigate returns, unlike Windows Phone, where
            // navigation is asynchronous; its event args also carry no Uri or Content.
            var assembly = Application.Current.GetType().Assembly;
            using var stream = assembly.GetManifestResourceStream(source.OriginalString.TrimStart('/'));
            if (stream == null)
            {
                NavigationFailed?.Invoke(this, new NavigationFailedEventArgs());
                return false;
            }
            var name = (string)XElement.Load(stream).Attribute(XNamespace.Get("http://schemas.microsoft.com/winfx/2006/xaml") + "Class");
            Show((PhoneApplicationPage)Activator.CreateInstance(assembly.GetType(name)), true);
            return true;
        }

        public void GoBack() => Show(backStack.Pop(), false);

        void Show(PhoneApplicationPage page, bool forward)
        {
            var e = new NavigationEventArgs();
            if (Content is PhoneApplicationPage current)
            {
                current.OnNavigatedFrom(e);
                if (forward)
                    backStack.Push(current);
            }
            Content = page;
            page.NavigationService = new NavigationService(this);
            page.Layout(480, 800);
            Navigated?.Invoke(this, e);
            page.OnNavigatedTo(e);
        }
    }

    public class PhoneApplicationPage : Page
    {
        protected internal virtual void OnBackKeyPress(CancelEventArgs e)
        {
        }
    }
}

namespace Microsoft.Phone.Shell
{
    public class PhoneApplicationService
    {
        public PhoneApplicationService()
        {
            Current = this;
        }

        public static PhoneApplicationService Current { get; private set; }

        public IdleDetectionMode UserIdleDetectionMode { get; set; }

        public event EventHandler<LaunchingEventArgs> Launching;

        /// <summary>
        /// This stub never raises Activated or Deactivated, unlike Windows Phone, which raises them
        /// when the app is sent to the background and brought back.
        /// </summary>
        public event EventHandler<ActivatedEventArgs> Activated;

        public event EventHandler<DeactivatedEventArgs> Deactivated;

        public event EventHandler<ClosingEventArgs> Closing;

        internal void OnLaunching() => Launching?.Invoke(this, new LaunchingEventArgs());

        internal void OnClosing() => Closing?.Invoke(this, new ClosingEventArgs());
    }

    public enum IdleDetectionMode
    {
        Enabled,
        Disabled
    }

    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }
}
