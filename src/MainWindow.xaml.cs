/*
 * Starts the program: the user picks the land-mobile or MDBA form, the matching shared state in
 * Persistencia is reset and flagged, the form window opens and this window closes. Each choice
 * also starts an asynchronous download of the current version text from the configured service.
 * MostrarVersion runs when that download finishes, and if the first line differs from the version
 * shown in txtVersion, it closes the form window and prompts for an update. The shared WebClient
 * and the two window fields carry state from the click handlers to that completion handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using App_Escritorio.Clases;
using System.Net;
using System.IO;
using System.Windows.Threading;
using App_Escritorio.Formularios;

namespace App_Escritorio
{
    /// <summary>
    /// Lógica de interacción para MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        readonly Funciones _ayuda = new Funciones();
        readonly WebClient _clienteVersion = new WebClient();
        /// <summary>
        /// The scheme and address come from app settings and are joined with no separator, so
        /// together they must form the start of the service URL.
        /// </summary>
        readonly string direccionIP = System.Configuration.ConfigurationSettings.AppSettings["direccionIP"];
        readonly string protocolo = System.Configuration.ConfigurationSettings.AppSettings["protocolo"];
        StreamReader _readerVersion;

        /// <summary>
        /// Set by a click handler before the download can complete; only one of these two fields is
        /// assigned in a run, because this window closes after either choice.
        /// </summary>
        private VentanaMDBA _mdba;
        private VentanaMovilTerrestre _movilTerrestre;


        public MainWindow()
        {
            InitializeComponent();
            _clienteVersion.DownloadDataCompleted += MostrarVersion;
            txtVersion.Visibility = Visibility.Hidden;
            // Uses es-EC with a comma as both decimal separators on this thread, so number parsing
            // and formatting elsewhere on the UI thread expect "1,5" rather than "1.5".
            var customCulture = new System.Globalization.CultureInfo("es-EC");
            customCulture.NumberFormat.CurrencyDecimalSeparator = ",";
            customCulture.NumberFormat.NumberDecimalSeparator = ",";
            System.Threading.Thread.CurrentThread.CurrentCulture = customCulture;
        }

        private void MostrarVersion(object sender, DownloadDataCompletedEventArgs e)
        {
            try
            {
                if (e.Error == null)
                {
                    this.Cursor = System.Windows.Input.Cursors.Arrow;
                    // Only the first line of the downloaded text is read as the version.
                    _readerVersion = new StreamReader(new MemoryStream(e.Result));
                    var texto = _readerVersion.ReadLine();
                    texto = _ayuda.RemoverCaracteres(texto);
                    // An empty version, or one equal to txtVersion, leaves the open form alone.
                    if (texto != string.Empty && texto != txtVersion.Text)
                    {
                        try
                        {
                            // The field not assigned in this run throws on Close, and its catch is
                            // what shows the update prompt; the assigned window is closed.
                            _mdba.Close();
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("Por favor descargue la nueva versión AVIS", "ERROR VERSIÓN AVIS", MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                        try
                        {
                            _movilTerrestre.Close();
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("Por favor descargue la nueva versión AVIS", "ERROR VERSIÓN AVIS", MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                    }
                }
                else
                {
                    this.Cursor = System.Windows.Input.Cursors.Arrow;
                    // A failed download only restores the cursor and reports the connection
                    // problem; the form stays open.
                    MessageBox.Show("Problema de conexión intente más tarde, si el error persiste consulte con la JALLEVIK", "Error de Conexión", MessageBoxButton.OK, MessageBoxImage.Question);
                }
            }
            catch (Exception)
            {
                MessageBox.Show("ERROR");
            }
        }

        private void BtnMdbaClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Failures while building the URI or starting the request land in the catch, and
                // the form opens regardless.
                var enlace = protocolo + direccionIP + "/ServicioTelratia.svc/Version";
                _clienteVersion.DownloadDataAsync(new Uri(enlace));
                this.Cursor = System.Windows.Input.Cursors.Wait;
            }
            catch (Exception)
            {
                MessageBox.Show("Por favor conectarse a Internet para vericacion de versionamiento", "Error de conexión", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // Persistencia is cleared and flagged for MDBA before the window is created, so the
            // new form starts from an empty state.
            Persistencia.LimpiarMdba();
            Persistencia.LimpiarMt();
            Persistencia.mt = false;
            Persistencia.mdba = true;
            _mdba = new VentanaMDBA();
            _mdba.Show();
            this.Close();
        }

        private void BtnMovilTerrestreClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var enlace = protocolo + direccionIP + "/ServicioTelratia.svc/Version";
                _clienteVersion.DownloadDataAsync(new Uri(enlace));
                this.Cursor = System.Windows.Input.Cursors.Wait;
            }
            catch (Exception)
            {
                MessageBox.Show("Por favor conectarse a Internet para vericación de versionamiento", "Error de conexión", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // Same sequence as the MDBA button, with the flags reversed for the land-mobile form.
            Persistencia.LimpiarMdba();
            Persistencia.LimpiarMt();
            Persistencia.mt = true;
            Persistencia.mdba = false;
            _movilTerrestre = new VentanaMovilTerrestre();
            _movilTerrestre.Show();
            this.Close();
        }
    }
}
