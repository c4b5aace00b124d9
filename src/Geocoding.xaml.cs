/*
 * Looks up the address for a coordinate string the user types and shows a static map of it in a
 * WPF window. The Show click stores the input in shared fields and starts a worker thread that
 * downloads the geocode XML. Meanwhile the map image loads on the UI thread. The worker passes the
 * result back through the Dispatcher, which shows the first formatted address and re-enables the
 * button.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using System.Threading;
using Microsoft.Win32;
using System.Linq;
using System.Diagnostics;
using System.Net;

namespace App_Escritorio
{
    /// <summary>
    /// Interaction logic for Geocoding.xaml
    /// </summary>
    public partial class Geocoding : Window
    {
        public Geocoding()
        {
            InitializeComponent();
        }

        SaveFileDialog saveDialog = new SaveFileDialog();

        /// <summary>
        /// Written by the worker thread and read by ShowGeocode on the UI thread. The Dispatcher
        /// post happens after the load, so the read sees the loaded document.
        /// </summary>
        public XDocument geoDoc2;
        string coordenadas;
        int zoom;
        string mapType;

        private void btnShow_Click(object sender, RoutedEventArgs e)
        {
            if (txtCoordenadas.Text != string.Empty)
            {
                coordenadas = txtCoordenadas.Text;
                // Each click resets the zoom and map type that ShowMapImage2 puts into the image
                // URL.
                zoom = 15;
                mapType = "roadmap";
                // The fields above are set before Start, so GetGeocode reads this click's
                // coordinates.
                Thread thrdWork = new Thread(GetGeocode);
                thrdWork.Start();
                ShowMapImage2();
                txtCoordenadas.SelectAll();
                // Stays disabled until ShowGeocode or the network-error path turns it back on.
                btnShow.IsEnabled = false;
            }
            else
            {
                MessageBox.Show("Enter location address.", "Map App", MessageBoxButton.OK,
                MessageBoxImage.Warning);
                txtCoordenadas.Focus();
            }
        }


        private void GetGeocode()
        {
            string geoRequestUriStr2 = "http://maps.googleapis.com/maps/api/geocode/xml?latlng="
            + coordenadas + "&sensor=false";
            try
            {
                // Loading from a URL performs a blocking HTTP request, which is why this runs off
                // the UI thread.
                geoDoc2 = XDocument.Load(geoRequestUriStr2);
            }
            catch (WebException)
            {
                MessageBox.Show("Asegurese de tener Internet", "Map App",
                MessageBoxButton.OK, MessageBoxImage.Stop);
                // Controls belong to the UI thread, so re-enabling is posted rather than done
                // here.
                Dispatcher.BeginInvoke(new ThreadStart(() => btnShow.IsEnabled = true), null);
                return;
            }
            Dispatcher.BeginInvoke(new ThreadStart(ShowGeocode), null);
        }
        private void ShowGeocode()
        {
            string strStatus = geoDoc2.Descendants("status").
            ElementAt(0).Value;
            if (strStatus == "OK")
            {
                string formatted_address = geoDoc2.Descendants("formatted_address").ElementAt(0).Value;
                AddressTxtBlck.Text = formatted_address;
            }
            else if (strStatus == "ZERO_RESULTS")
            {
                MessageBox.Show("Unable to show results for: "
                + coordenadas, "Unknown Location", MessageBoxButton.OK,
                MessageBoxImage.Asterisk);
                DisplayXXXXXXs();
                txtCoordenadas.SelectAll();
            }
            // Any other status leaves the address text unchanged, but the button is still
            // re-enabled.
            btnShow.IsEnabled = true;
        }

        private void ShowMapImage2()
        {
            BitmapImage bmpImage = new BitmapImage();
            string imgUrl2 = "http://maps.googleapis.com/maps/api/staticmap?size=500x400"
            + "&markers=size:mid%7Ccolor:red%7C"
            + coordenadas + "&zoom=" + zoom + "&maptype=" + mapType + "&sensor=false";

            // UriSource is set between BeginInit and EndInit so the image initializes from that
            // URI.
            bmpImage.BeginInit();
            bmpImage.UriSource = new Uri(imgUrl2);
            bmpImage.EndInit();
            MapImage.Source = bmpImage;
        }


        private void DisplayXXXXXXs()
        {
            AddressTxtBlck.Text = "XXXXXXXXX, XXXXX, XXXXXX";
        }

        private void MapImage_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Stays null until Show is first clicked with text, so clicks before then do nothing.
            if (coordenadas!=null) { 
            string callingURL = "http://maps.google.com/maps?q=" + Uri.EscapeDataString(coordenadas);
            Process.Start("IExplore.exe", callingURL);
            }

        }

        private void Click(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (coordenadas != null) { 
          string callingURL = "http://maps.google.com/maps?q=" + Uri.EscapeDataString(coordenadas);
            Process.Start("IExplore.exe", callingURL);
            }

        }
    }
}
