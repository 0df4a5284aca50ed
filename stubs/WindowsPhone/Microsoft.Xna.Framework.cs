// Stand-in for the XNA Framework and its Silverlight interop. The GraphicsDevice records what is drawn in a frame
// instead of rendering it; only the members that BombAirplanes calls are here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework
{
    public struct Vector2
    {
        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X;

        public float Y;

        public static Vector2 Zero => new Vector2(0, 0);
    }

    public struct Color
    {
        readonly uint packedValue;

        Color(uint packedValue)
        {
            this.packedValue = packedValue;
        }

        public static Color White => new Color(0xFFFFFFFF);

        public static Color CornflowerBlue => new Color(0xFFED9564);
    }

    public class GameTimerEventArgs : EventArgs
    {
    }

    public class GameTimer
    {
        internal static readonly List<GameTimer> Started = new List<GameTimer>();

        /// <summary>
        /// UpdateInterval is ignored here, so frames run only when the phone calls Frame, unlike
        /// XNA's GameTimer, which ticks on a clock.
        /// </summary>
        public TimeSpan UpdateInterval { get; set; }

        public event EventHandler FrameAction;

        public event EventHandler<GameTimerEventArgs> Update;

        public event EventHandler<GameTimerEventArgs> Draw;

        public void Start()
        {
            if (!Started.Contains(this))
                Started.Add(this);
        }

        public void Stop() => Started.Remove(this);

        // One frame of the phone: every started timer gets FrameAction, Update and Draw.
        internal static void Frame()
        {
            foreach (var timer in Started.ToArray())
            {
                timer.FrameAction?.Invoke(timer, EventArgs.Empty);
                timer.Update?.Invoke(timer, new GameTimerEventArgs());
                timer.Draw?.Invoke(timer, new GameTimerEventArgs());
            }
        }
    }

    public static class FrameworkDispatcher
    {
        // XNA's pending events would be raised here; none of them are used.
        public static void Update()
        {
        }
    }

    public class SharedGraphicsDeviceManager : IGraphicsDeviceService
    {
        public SharedGraphicsDeviceManager()
        {
            Current = this;
        }

        public static SharedGraphicsDeviceManager Current { get; private set; }

        public GraphicsDevice GraphicsDevice { get; } = new GraphicsDevice();
    }
}

namespace Microsoft.Xna.Framework.Content
{
    public class ContentManager
    {
        readonly IServiceProvider serviceProvider;
        readonly string rootDirectory;

        public ContentManager(IServiceProvider serviceProvider, string rootDirectory)
        {
            this.serviceProvider = serviceProvider;
            this.rootDirectory = rootDirectory;
        }

        // Reads rootDirectory/assetName.png beside the application; a missing file throws.
        public T Load<T>(string assetName)
        {
            // Any T gets a Texture2D named after the asset and loaded anew on each call, unlike
            // XNA, which reads compiled .xnb files and caches each asset.
            var device = ((IGraphicsDeviceService)serviceProvider.GetService(typeof(IGraphicsDeviceService))).GraphicsDevice;
            File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, rootDirectory, assetName + ".png"));
            return (T)(object)new Texture2D(device, assetName);
        }
    }
}

namespace Microsoft.Xna.Framework.Graphics
{
    public interface IGraphicsDeviceService
    {
        GraphicsDevice GraphicsDevice { get; }
    }

    public class GraphicsDevice
    {
        // The screen: each sprite of the current frame, as its texture's name and position.
        internal readonly List<(string Name, Vector2 Position)> Sprites = new List<(string, Vector2)>();

        internal bool SharingMode;

        public void Clear(Color color) => Sprites.Clear();
    }

    public static class GraphicsDeviceExtensions
    {
        public static void SetSharingMode(this GraphicsDevice device, bool enabled)
        {
            device.SharingMode = enabled;
        }
    }

    public class Texture2D
    {
        internal Texture2D(GraphicsDevice device, string name)
        {
            GraphicsDevice = device;
            Name = name;
        }

        public GraphicsDevice GraphicsDevice { get; }

        public string Name { get; }
    }

    public class SpriteBatch
    {
        readonly GraphicsDevice device;

        public SpriteBatch(GraphicsDevice device)
        {
            this.device = device;
        }

        /// <summary>
        /// Begin and End do nothing, so a Draw outside them is accepted, unlike XNA, which throws.
        /// </summary>
        public void Begin()
        {
        }

        public void Draw(Texture2D texture, Vector2 position, Color color) => device.Sprites.Add((texture.Name, position));

        public void End()
        {
        }
    }

    // Stands for the page's Silverlight part on the XNA screen.
    public class UIElementRenderer
    {
        public UIElementRenderer(UIElement element, int textureWidth, int textureHeight)
        {
            Texture = new Texture2D(SharedGraphicsDeviceManager.Current.GraphicsDevice, element.GetType().Name);
        }

        public Texture2D Texture { get; }

        /// <summary>
        /// Render leaves the texture as it is, unlike XNA, which draws the element into it.
        /// </summary>
        public void Render()
        {
        }
    }
}

namespace Microsoft.Xna.Framework.Input.Touch
{
    public struct TouchLocation
    {
        internal TouchLocation(Vector2 position)
        {
            Position = position;
        }

        public Vector2 Position { get; }
    }

    public class TouchCollection : List<TouchLocation>
    {
    }

    public static class TouchPanel
    {
        // The touches of the current frame, set by the phone.
        internal static TouchCollection Touches = new TouchCollection();

        public static TouchCollection GetState() => Touches;
    }
}

namespace Microsoft.Xna.Framework.Audio
{
    internal class Placeholder
    {
    }
}

namespace Microsoft.Xna.Framework.GamerServices
{
    internal class Placeholder
    {
    }
}

namespace Microsoft.Xna.Framework.Media
{
    internal class Placeholder
    {
    }
}
