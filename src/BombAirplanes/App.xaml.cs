using System;
using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

#region Added Namespaces
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
#endregion


namespace BombAirplanes
{
    public partial class App : Application
    {
        /// <summary>
        /// Provides easy access to the root frame of the Phone Application.
        /// </summary>
        /// <returns>The root frame of the Phone Application.</returns>
        public PhoneApplicationFrame RootFrame { get; private set; }

        /// <summary>
        /// A ContentManager which can be used throughout the application for loading
        /// assets like textures, sounds, fonts, and data.
        /// </summary>
        /// <returns>A ContentManager which uses the application's service provider!</returns>
        public ContentManager Content { get; private set; }

        /// <summary>
        /// A timer for ticking the XNA framework.
        /// </summary>
        /// <returns>A timer used for ticking the XNA framework.</returns>
        public GameTimer FrameworkDispatcherTimer { get; private set; }

        /// <summary>
        /// A default Service Provider which can be used for sharing references to 
        /// things like the GraphicsDevice and ContentManager. You can also add your own
        /// services here if needed.
        /// </summary>
        /// <returns>A default service provider that contains a reference to the App.</returns>
        public AppServiceProvider Services { get; private set; }

        /// <summary>
        /// Constructor for the Application object.
        /// </summary>
        public App()
        {
            // Global handler for uncaught exceptions. 
            UnhandledException += Application_UnhandledException;

            // Standard Silverlight initialization
            InitializeComponent();

            // Phone-specific initialization
            InitializePhoneApplication();

            // XNA initialization
            InitializeXnaApplication();

            // Show graphics profiling information while debugging.
            if (Debugger.IsAttached)
            {
                // Display the current frame rate counters.
                Application.Current.Host.Settings.EnableFrameRateCounter = true;

                // Disable the application idle detection by setting the UserIdleDetectionMode property of the
                // application's PhoneApplicationService object to Disabled.
                // Caution:- Use this under debug mode only. Application that disables user idle detection will continue to run
                // and consume battery power when the user is not using the phone.
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }
        }

        // Code to execute when the application is launching (eg, from Start)
        // This code will not execute when the application is reactivated
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
        }

        // Code to execute when the application is activated (brought to foreground)
        // This code will not execute when the application is first launched
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
        }

        // Code to execute when the application is deactivated (sent to background)
        // This code will not execute when the application is closing
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
        }

        // Code to execute when the application is closing (eg, user hit Back)
        // This code will not execute when the application is deactivated
        private void Application_Closing(object sender, ClosingEventArgs e)
        {
        }

        // Code to execute if a navigation fails
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            // Outside the debugger this handler does nothing, so a failed navigation gets no
            // special treatment here.
            if (Debugger.IsAttached)
            {
                // A navigation has failed; break into the debugger
                Debugger.Break();
            }
        }

        // Code to execute on Unhandled Exceptions
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                // An unhandled exception has occurred; break into the debugger
                Debugger.Break();
            }
            // Marking the exception as handled keeps the runtime from closing the app; the user is
            // sent to ExceptionPage instead of the app exiting.
            e.Handled = true;
            // RootVisual becomes this frame only after the first navigation has completed (see
            // CompleteInitializePhoneApplication). Navigating from here keeps the failing page in
            // the back stack, so Back on ExceptionPage returns to it.
            PhoneApplicationFrame root = Application.Current.RootVisual as PhoneApplicationFrame;
            root.Navigate(new Uri("/ExceptionPage.xaml", UriKind.Relative));
           
        }

        #region Phone application initialization

        // Avoid double-initialization
        private bool phoneApplicationInitialized = false;

        // Do not add any additional code to this method
        private void InitializePhoneApplication()
        {
            if (phoneApplicationInitialized)
                return;

            // Create the frame but don't set it as RootVisual yet; this allows the splash
            // screen to remain active until the application is ready to render.
            RootFrame = new PhoneApplicationFrame();
            // CompleteInitializePhoneApplication detaches itself, so RootVisual is assigned only
            // on the first Navigated event. Until then the splash screen stays visible.
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // Handle navigation failures
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            // Ensure we don't initialize again
            phoneApplicationInitialized = true;
        }

        // Do not add any additional code to this method
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // Set the root visual to allow the application to render
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // Remove this handler since it is no longer needed
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        #endregion

        #region XNA initialization

        /// <summary>
        /// Initializes XNA-related stuff such as the static content manager, graphics device,
        /// and the shared framework dispatcher.
        /// </summary>
        /// <remarks>
        /// By default, this method will initialize the following objects for you to use:
        ///     App.Services
        /// </remarks>
        private void InitializeXnaApplication()
        {
            // Create the service provider which is used for sharing references
            Services = new AppServiceProvider();

            // Loop through each service provided by the application
            foreach (object service in this.ApplicationLifetimeObjects)
            {
                // If the service can be cast to IGraphicsDeviceService then add it to the provider.
                if (service is IGraphicsDeviceService)
                    Services.AddService(typeof(IGraphicsDeviceService), service);
            }

            // Create our default ContentManager which can be used in the entire application!
            Content = new ContentManager(Services, "Content");

            // Create and initialize a new Framework dispatcher which will pump events.
            FrameworkDispatcherTimer = new GameTimer();
            // This application-wide timer only pumps the XNA dispatcher. GamePage runs its own
            // GameTimer for update and draw, so the two must not be merged or stopped together.
            FrameworkDispatcherTimer.FrameAction += FrameworkDispatcherFrameAction;
            // Started during construction, before any page is shown, and never stopped in this
            // class, so the dispatcher keeps being pumped while the app runs.
            FrameworkDispatcherTimer.Start();
        }

        /// <summary>
        /// Invoked each frame of the dispatcher. This method is responsible for updating the
        /// shared XNA FrameworkDispatcher so Silverlight events for XNA framework events are fired!
        /// </summary>
        /// <param name="sender">Object which invoked this method.</param>
        /// <param name="e">EventArgs for this method.</param>
        private void FrameworkDispatcherFrameAction(object sender, EventArgs e)
        {
            // XNA audio and media events are only raised while FrameworkDispatcher.Update is
            // called regularly.
            FrameworkDispatcher.Update();
        }

        #endregion
    }
}
