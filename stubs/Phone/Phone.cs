// Stand-in for the phone: launches BombAirplanes as Windows Phone does, then reads commands from standard input,
// one a line ("click TEXT", "tap X Y", "back"), and prints the screen after each.
using System;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Xml.Linq;
using BombAirplanes;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;

var phone = new Phone();
Console.WriteLine(phone.Screen());
for (string line; (line = Console.ReadLine()) != null;)
{
    switch (line.Split(' ', 2))
    {
        case ["click", var text]:
            phone.Click(text);
            break;
        case ["tap", var point] when point.Split(' ') is [var x, var y] && int.TryParse(x, out var px) && int.TryParse(y, out var py):
            phone.Tap(px, py);
            break;
        case ["back"]:
            phone.Back();
            break;
        default:
            Console.WriteLine("commands: click TEXT, tap X Y, back");
            continue;
    }
    if (phone.Closed)
        break;
    Console.WriteLine(phone.Screen());
}

public class Phone
{
    public Phone()
    {
        GameTimer.Started.Clear();
        App = new App();
        PhoneApplicationService.Current.OnLaunching();
        var manifest = XElement.Load(Path.Combine(AppContext.BaseDirectory, "Properties", "WMAppManifest.xml"));
        var page = (string)manifest.Descendants("DefaultTask").First().Attribute("NavigationPage");
        Command(() => App.RootFrame.Navigate(new Uri("/" + page, UriKind.Relative)));
    }

    public App App { get; }

    public bool Closed { get; private set; }

    PhoneApplicationPage Page => (PhoneApplicationPage)App.RootFrame.Content;

    public void Click(string text) =>
        Command(() => Page.Tree().OfType<Button>().FirstOrDefault(b => Equals(b.Content, text))?.OnClick());

    // A touch at x,y for one frame, none the next.
    public void Tap(int x, int y)
    {
        TouchPanel.Touches.Add(new TouchLocation(new Vector2(x, y)));
        Run(GameTimer.Frame);
        TouchPanel.Touches.Clear();
        Run(GameTimer.Frame);
    }

    // The hardware back key.
    public void Back() => Command(() =>
    {
        var e = new System.ComponentModel.CancelEventArgs();
        Page.OnBackKeyPress(e);
        if (e.Cancel)
            return;
        if (App.RootFrame.CanGoBack)
            App.RootFrame.GoBack();
        else
        {
            PhoneApplicationService.Current.OnClosing();
            Closed = true;
        }
    });

    // The current page's class, its texts and button contents in tree order, then the sprites of the last frame.
    public string Screen()
    {
        var lines = Page.Tree().Select(e => e is TextBlock block ? block.Text : (e as Button)?.Content).OfType<string>().Prepend(Page.GetType().Name);
        var device = SharedGraphicsDeviceManager.Current.GraphicsDevice;
        if (device.SharingMode)
            lines = lines.Concat(device.Sprites.Select(s => s.Name + " " + s.Position.X + "," + s.Position.Y));
        return string.Join("\n", lines);
    }

    void Command(Action command)
    {
        Run(command);
        Run(GameTimer.Frame);
    }

    // An exception from the app's code goes to Application.UnhandledException; one left unhandled ends the program.
    void Run(Action action)
    {
        try
        {
            action();
        }
        catch (Exception)
        {
            if (!App.OnUnhandledException())
                throw;
        }
    }
}
