// Stand-in for a device's Xamarin.Forms platform (outside a device Forms has none): the platform
// services, device info and system resources that Forms asks for, so that the example and the tests
// can create Forms views and lay them out on this machine.
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.PlatformServices
{
    public class PlatformServices : IPlatformServices
    {
        static bool _Installed;

        /// <summary>Installs the stand-in once; scalingFactor is the pixels per dip.</summary>
        public static void Init(double scalingFactor = 1.0)
        {
            if (_Installed)
                return;
            _Installed = true;
            Device.PlatformServices = new PlatformServices();
            Device.Info = new HostDeviceInfo(scalingFactor);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
        }

        public bool IsInvokeRequired => false;
        public string RuntimePlatform => "Linux";
        public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;

        /// <summary>
        /// Runs the action at once on the calling thread, whereas a device platform posts it to its
        /// main thread; IsInvokeRequired is likewise always false.
        /// </summary>
        public void BeginInvokeOnMainThread(Action action) => action();
        public Ticker CreateTicker() => new HostTicker();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(input))).Replace("-", "");
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 12;
                case NamedSize.Large: return 22;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => Task.FromResult<Stream>(File.OpenRead(uri.LocalPath));
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
        /// <summary>
        /// Opening a URI and quitting do nothing here, whereas a device platform opens the URI and
        /// ends the app.
        /// </summary>
        public void OpenUriAction(Uri uri) { }
        public void QuitApplication() { }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => { if (!callback()) timer.Dispose(); }, null, interval, interval);
        }

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
            => new SizeRequest(new Size(view.WidthRequest > 0 ? view.WidthRequest : 0, view.HeightRequest > 0 ? view.HeightRequest : 0));

        class HostDeviceInfo : DeviceInfo
        {
            readonly double _Scale;
            public HostDeviceInfo(double scale) { _Scale = scale; }
            public override Size PixelScreenSize => new Size(1920 * _Scale, 1080 * _Scale);
            public override Size ScaledScreenSize => new Size(1920, 1080);
            public override double ScalingFactor => _Scale;
        }

        class HostTicker : Ticker
        {
            Timer _Timer;
            protected override void EnableTimer() => _Timer = new Timer(_ => SendSignals(), null, 0, 16);
            protected override void DisableTimer() => _Timer?.Dispose();
        }

        class SystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }
    }
}
