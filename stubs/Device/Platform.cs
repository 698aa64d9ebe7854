// Stand-in for the phone (no device here): the Forms platform services with one main thread, the ticker and
// timers, the system resources, the screen brightness, the breach answer and the secure-storage file.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Plugin.BreachDetector.Abstractions;
using Plugin.SecureStorage.Abstractions;
using Ticketing.Mobile.Core.Services.Interface;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DeviceStandIn
{
    /// <summary>
    /// The phone's UI thread: it runs posted work and the continuations awaited on it, one at a time.
    /// </summary>
    public class MainThread : SynchronizationContext
    {
        readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        readonly Thread _thread;
        int _running;

        public MainThread()
        {
            _thread = new Thread(Run) { IsBackground = true, Name = "main" };
            _thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == _thread;

        /// <summary>
        /// When the main thread last finished a piece of work; busy while it runs one or has one queued.
        /// </summary>
        public DateTime LastWork { get; private set; } = DateTime.UtcNow;

        public bool IsBusy => _running != 0 || _queue.Count > 0;

        public override void Post(SendOrPostCallback callback, object state) => _queue.Add(() => callback(state));

        public override void Send(SendOrPostCallback callback, object state)
        {
            if (IsCurrent)
                callback(state);
            else
                Invoke(() => callback(state)).Wait();
        }

        public Task Invoke(Action action)
        {
            var done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            _queue.Add(() =>
            {
                try
                {
                    action();
                    done.SetResult(true);
                }
                catch (Exception e)
                {
                    done.SetException(e);
                }
            });
            return done.Task;
        }

        void Run()
        {
            SetSynchronizationContext(this);
            foreach (var action in _queue.GetConsumingEnumerable())
            {
                _running = 1;
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine($"main thread: {e}");
                }
                LastWork = DateTime.UtcNow;
                _running = 0;
            }
        }
    }

    public class PlatformServices : IPlatformServices
    {
        readonly MainThread _main;

        public PlatformServices(MainThread main)
        {
            _main = main;
        }

        public bool IsInvokeRequired => !_main.IsCurrent;

        public string RuntimePlatform => Xamarin.Forms.Device.Android;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => _main.Post(_ => action(), null);

        public Ticker CreateTicker() => new PhoneTicker(_main);

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        /// <summary>
        /// Xamarin.Forms' Android services hash the text's bytes here, but this stub returns the
        /// hex of string.GetHashCode, which .NET randomizes per process, so the same input gives a
        /// different value on each run.
        /// </summary>
        public string GetHash(string input) => input.GetHashCode().ToString("x");

        public string GetMD5Hash(string input) => GetHash(input);

        /// <summary>
        /// The sizes are fixed, and the element type and the old-size flag are ignored, whereas
        /// Xamarin.Forms' Android services choose a size using both.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10,
            NamedSize.Small => 12,
            NamedSize.Large => 20,
            _ => 14
        };

        /// <summary>
        /// Every name gives Color.Default in this stub, while the platform looks the name up among
        /// its system colors.
        /// </summary>
        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            using var client = new HttpClient();
            return new MemoryStream(await client.GetByteArrayAsync(uri, cancellationToken));
        }

        public IIsolatedStorageFile GetUserStoreForApplication() => new UserStore();

        /// <summary>
        /// Opening a URI does nothing here, whereas on Android the URI is handed to the system
        /// through an intent.
        /// </summary>
        public void OpenUriAction(Uri uri)
        {
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => _main.Post(__ =>
            {
                if (!callback())
                    timer.Dispose();
            }, null), null, interval, interval);
        }

        public void QuitApplication() => Environment.Exit(0);

        /// <summary>
        /// Every view measures 100 by 20 here, whatever the constraints, unlike the platform, which
        /// measures the native control.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
            new SizeRequest(new Size(100, 20));

        /// <summary>
        /// Sends the animation signals on the main thread every 16 ms while animations run.
        /// </summary>
        class PhoneTicker : Ticker
        {
            readonly MainThread _main;
            Timer _timer;

            public PhoneTicker(MainThread main)
            {
                _main = main;
            }

            protected override void EnableTimer() =>
                _timer = new Timer(_ => _main.Post(__ => SendSignals(), null), null, 0, 16);

            protected override void DisableTimer() => _timer?.Dispose();
        }
    }

    /// <summary>
    /// The app's own files, in a folder under the system's temporary one.
    /// </summary>
    public class UserStore : IIsolatedStorageFile
    {
        static readonly string Root = Path.Combine(Path.GetTempPath(), "ticketing-device-store");

        static string Full(string path) => Path.Combine(Root, path);

        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));

        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) =>
            Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
    }

    public class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    public class BrightnessService : IBrightnessService
    {
        public float Level { get; private set; } = 0.5f;

        public float GetBrightness() => Level;

        public void SetBrightness(float brightness) => Level = brightness;
    }

    public class BreachDetector : IBreachDetector
    {
        readonly bool _rooted;

        public BreachDetector(bool rooted)
        {
            _rooted = rooted;
        }

        /// <summary>
        /// The answer is only the flag passed to the constructor (Program passes true for
        /// --rooted), whereas the plugin inspects the device.
        /// </summary>
        public bool? IsRooted() => _rooted;
    }

    /// <summary>
    /// The phone's secure storage, kept in a JSON file so that it outlives a restart.
    /// </summary>
    public class SecureStorageFile : ISecureStorage
    {
        readonly string _path;
        readonly object _sync = new object();

        public SecureStorageFile(string path)
        {
            _path = path;
        }

        public string GetValue(string key, string defaultValue = null) =>
            Read().TryGetValue(key, out var value) ? value : defaultValue;

        public bool SetValue(string key, string value) => Change(values => values[key] = value);

        public bool DeleteKey(string key) => Change(values => values.Remove(key));

        /// <summary>
        /// Values sit in the file as plain JSON text, whereas the plugin encrypts them with the
        /// platform's key store.
        /// </summary>
        Dictionary<string, string> Read()
        {
            lock (_sync)
                return File.Exists(_path) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(_path)) : new Dictionary<string, string>();
        }

        bool Change(Action<Dictionary<string, string>> change)
        {
            lock (_sync)
            {
                var values = Read();
                change(values);
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_path)));
                File.WriteAllText(_path, JsonConvert.SerializeObject(values));
                return true;
            }
        }
    }
}
