/*
 * Shows an embedded WPF WebBrowser that loads a given URL and reports the URI of each completed
 * page load to a callback supplied by the caller. The constructor stores the URL and the callback.
 * The Loaded handler attaches the browser events and then sets Source, which starts the first
 * navigation. After every navigation, the handler reaches the browser's COM object through the
 * document, queries a service and sets its "Silent" property to true.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Navigation;

namespace Launcher.Dravorio
{
    public partial class BrowserWindow: Window
    {


        // This interface is used to reach the Web Browser Control and switch it to silent mode
        [ComImport,
         Guid("6D5140C1-7436-11CE-8034-00AA006009FA"),
         InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IOleServiceProvider
        {
            [PreserveSig]
            Int32 QueryService([In] ref Guid guidService, [In] ref Guid riid,
                               [MarshalAs(UnmanagedType.IDispatch)] out object ppvObject);
        }

        private readonly String _url;
        private readonly Action<Uri> _onLoadCompleted;

        public BrowserWindow(String url, Action<Uri> onLoadCompleted)
        {
            _url = url;
            _onLoadCompleted = onLoadCompleted;

            InitializeComponent();
        }

        private void BrowserWindow_OnLoaded(Object sender, RoutedEventArgs e)
        {
            // The handlers are attached before Source is assigned so that the first navigation's
            // events are not missed.
            Browser.LoadCompleted += OnBrowserLoadCompleted;
            Browser.Navigated += OnBrowserNavigated;
            Browser.Source = new Uri(_url);
        }

        private void OnBrowserLoadCompleted(Object sender, NavigationEventArgs args)
        {
            // The callback is optional; when it is null, load completions are ignored.
            if (_onLoadCompleted != null) _onLoadCompleted(args.Uri);
        }

        private void OnBrowserNavigated(Object sender, NavigationEventArgs args)
        {
            if (Browser == null) throw new ArgumentNullException("browser");

            var serviceProvider = Browser.Document as IOleServiceProvider;
            if (serviceProvider != null)
            {
                // If the document is not a COM service provider, or the query returns no object,
                // the silent switch is skipped for this navigation.
                var serviceGuid = new Guid("0002DF05-0000-0000-C000-000000000046");
                var iid = new Guid("D30C1661-CDAF-11d0-8A3E-00C04FC9E26E");

                object ppvObject;
                serviceProvider.QueryService(ref serviceGuid, ref iid, out ppvObject);

                if (ppvObject != null)
                {
                    // The returned object is only known as IDispatch, so "Silent" is set
                    // late-bound with PutDispProperty.
                    ppvObject.GetType().InvokeMember("Silent", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.PutDispProperty,
                                                     null, ppvObject, new object[] { true });
                }
            }
        }
    }
}
