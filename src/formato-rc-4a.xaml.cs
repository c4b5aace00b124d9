/*
 * Fills in an equipment code by walking the user through a five-step chain of remote lookups.
 * Picking a station type downloads brands, picking a brand downloads models, then frequency
 * ranges, then output powers, and the chosen power downloads the code into txtCodigoEquipo. Each
 * step has its own WebClient and its own completion handler, which fills the next list. Before
 * each request, the values below the changed step are cleared, so a list never holds data from an
 * older, higher-level choice. Keystroke handlers restrict which characters the text fields accept.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using App_Escritorio.Clases;
using System.Windows.Input;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Configuration;
namespace App_Escritorio
{
    /// <summary>
    /// Interaction logic for Formato4A.xaml
    /// </summary>
    public partial class Formato4A : UserControl
    {
        /// <summary>
        /// One client per lookup step, each wired to one completion handler in the constructor. A
        /// WebClient runs only one async operation at a time, so a second selection on the same
        /// step before its reply arrives makes DownloadDataAsync throw, which the selection
        /// handlers catch.
        /// </summary>
        private readonly WebClient _clienteMarca = new WebClient();
        private WebClient _clienteModelo = new WebClient();
        private readonly WebClient _clienteFrecuencia = new WebClient();
        private readonly WebClient _clientePotencia = new WebClient();
        private readonly WebClient _clienteIdentidad = new WebClient();
        /// <summary>
        /// Each completion handler overwrites its reader with a new one over the reply bytes; the
        /// reader is only read once, right after it is created.
        /// </summary>
        StreamReader _readerMarca;
        StreamReader _readerModelo;
        StreamReader _readerFrecuencia;
        StreamReader _readerPotencia;
        StreamReader _readerIdentidad;
        private readonly Funciones _ayudas = new Funciones();
        /// <summary>
        /// Every request URL is built as protocolo + direccionIP + path with nothing inserted
        /// between, so protocolo must include the scheme and its "://" separator. Otherwise new Uri
        /// throws and the selection handler's catch takes over.
        /// </summary>
        private string direccionIP = ConfigurationSettings.AppSettings["direccionIP"];
        private string protocolo = ConfigurationSettings.AppSettings["protocolo"];
        private List<string> _marcas = new List<string>();

        public List<string> MARCAS { get => _marcas; set => _marcas = value; }

        /// <summary>
        /// Handlers are attached once here, so each reply is routed by which client made the
        /// request, not by the URL.
        /// </summary>
        public Formato4A()
        {
            InitializeComponent();
            _clienteMarca.DownloadDataCompleted += MostrarMarca;
            _clienteModelo.DownloadDataCompleted += MostrarModelo;
            _clienteFrecuencia.DownloadDataCompleted += MostrarFrecuencia;
            _clientePotencia.DownloadDataCompleted += MostrarPotencia;
            _clienteIdentidad.DownloadDataCompleted += MostrarIdentidad;
        }
        /// <summary>
        /// Accepts only character codes 44 to 57, which are ',', '-', '.', '/' and the digits 0 to
        /// 9. For example, typing '5' (code 53) passes, while 'a' (97) is swallowed by setting
        /// Handled. Convert.ToChar needs e.Text to be exactly one character.
        /// </summary>
        private void EvaluarTeclasPresionadas(object sender, TextCompositionEventArgs e)
        {
            var k = Convert.ToInt32(Convert.ToChar(e.Text));
            if ((k >= 44 && k <= 57))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
            // The length limits are assigned on every filtered keystroke, so they only take effect
            // after the first key reaches one of the fields that use this handler.
            txtABequipo.MaxLength = 8;
            txtSeparaciontxrxEquipo.MaxLength = 5;
            txtSensibilidadEquipo.MaxLength = 5;
            txtMaximaDesvFEquipo.MaxLength = 7;
        }
        /// <summary>
        /// Accepts codes 33 to 96, which covers digits, uppercase letters and most punctuation but
        /// excludes space and lowercase letters. For example, 'A' (65) passes and 'a' (97) is
        /// rejected.
        /// </summary>
        private void SoloMayusculas(object sender, TextCompositionEventArgs e)
        {
            var k = Convert.ToInt32(Convert.ToChar(e.Text));
            if ((k >= 33 && k <= 96))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Turns text into UTF-8 bytes and then standard Base64, so brand and model names can
        /// travel as URL path segments. For example, "ACME" becomes "QUNNRQ==".
        /// </summary>
        public static string Base64Encode(string plainText)
        {
            var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
            return Convert.ToBase64String(plainTextBytes);
        }
        /// <summary>
        /// Accepts codes 65 to 122, which are letters A–Z and a–z plus the six symbols between
        /// them, '[' through '`'. Digits (48 to 57) are rejected.
        /// </summary>
        private void EvaluarNumeros(object sender, TextCompositionEventArgs e)
        {
            var k = Convert.ToInt32(Convert.ToChar(e.Text));
            if ((k >= 65 && k <= 122))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Completion of the brand request, fired by _clienteMarca. WebClient raises this on the UI
        /// thread that started the download, so controls can be set directly. The wait cursor set
        /// by CambiarTipo is restored on both the success and the error path.
        /// </summary>
        private void MostrarMarca(object sender, DownloadDataCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                this.Cursor = Cursors.Arrow;
                _readerMarca = new StreamReader(new MemoryStream(e.Result));
                var data = new List<string>();
                // Splits the reply on the three characters quote, comma, quote. For example, a
                // body of ["ACME","BETA"] yields ["ACME and BETA"]. Each piece then goes through
                // RemoverCaracteres before being listed. An empty body yields one empty item.
                var marcas = _readerMarca.ReadToEnd().Split(new string[] { "\",\"" }, StringSplitOptions.None);
                for (var i = 0; i < marcas.Length; i++)
                {
                    data.Add(_ayudas.RemoverCaracteres(marcas[i]));
                }
                // Setting the brand list here lets the user pick a brand, which fires CambiarMarca
                // and starts the model request.
                cmbMarcaEquipo.ItemsSource = data;
            }
            else
            {
                this.Cursor = Cursors.Arrow;
                MessageBox.Show("Problema de conección intente más tarde, si el error persiste consulte con la JALLEVIK", "Error de Conección", MessageBoxButton.OK, MessageBoxImage.Question);
            }
        }
        /// <summary>
        /// Same parsing as MostrarMarca, applied to the model reply. The filled list feeds
        /// CambiarModelo.
        /// </summary>
        private void MostrarModelo(object sender, DownloadDataCompletedEventArgs e)
        {
            if (sender != _clienteModelo) return;
            if (e.Error == null)
            {
                this.Cursor = Cursors.Arrow;
                _readerModelo = new StreamReader(new MemoryStream(e.Result));

                var data = new List<string>();
                var modelos = _readerModelo.ReadToEnd().Split(new string[] { "\",\"" }, StringSplitOptions.None);
                for (var i = 0; i < modelos.Length; i++)
                {
                    data.Add(_ayudas.RemoverCaracteres(modelos[i]));
                }
                cmbModeloEquipo.ItemsSource = data;
            }
            else
            {
                this.Cursor = Cursors.Arrow;
                MessageBox.Show("Problema de conección intente más tarde, si el error persiste consulte con la JALLEVIK", "Error de Conección", MessageBoxButton.OK, MessageBoxImage.Question);
            }
        }
        /// <summary>
        /// Same parsing for the frequency-range reply, which fills txtRangoOperacionEquipo and so
        /// enables CambiarFrecuencia. Unlike the brand and model handlers, any exception while
        /// reading or binding is caught and reported with a message box.
        /// </summary>
        private void MostrarFrecuencia(object sender, DownloadDataCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                try
                {
                    this.Cursor = Cursors.Arrow;
                    _readerFrecuencia = new StreamReader(new MemoryStream(e.Result));

                    var data = new List<string>();
                    var frecuencias = _readerFrecuencia.ReadToEnd().Split(new string[] { "\",\"" }, StringSplitOptions.None);
                    for (var i = 0; i < frecuencias.Length; i++)
                    {
                        data.Add(_ayudas.RemoverCaracteres(frecuencias[i]));
                    }
                    txtRangoOperacionEquipo.ItemsSource = data;
                }
                catch (Exception)
                {
                    MessageBox.Show("vuelva a cargar el modelo");
                }
            }
            else
            {
                this.Cursor = Cursors.Arrow;
                MessageBox.Show("Problema de conección intente más tarde, si el error persiste consulte con la JALLEVIK", "Error de Conección", MessageBoxButton.OK, MessageBoxImage.Question);
            }
        }
        /// <summary>
        /// Same parsing for the power reply. The filled cmbPotencia list feeds CambiarPotencia, the
        /// last step of the chain.
        /// </summary>
        private void MostrarPotencia(object sender, DownloadDataCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                try
                {
                    this.Cursor = Cursors.Arrow;
                    _readerPotencia = new StreamReader(new MemoryStream(e.Result));

                    var data = new List<string>();
                    var potencias = _readerPotencia.ReadToEnd().Split(new string[] { "\",\"" }, StringSplitOptions.None);
                    for (var i = 0; i < potencias.Length; i++)
                    {
                        data.Add(_ayudas.RemoverCaracteres(potencias[i]));
                    }
                    cmbPotencia.ItemsSource = data;
                }
                catch (Exception)
                {
                    MessageBox.Show("vuelva a cargar el modelo");
                }
            }
            else
            {
                this.Cursor = Cursors.Arrow;
                MessageBox.Show("Problema de conección intente más tarde, si el error persiste consulte con la JALLEVIK", "Error de Conección", MessageBoxButton.OK, MessageBoxImage.Question);
            }
        }
        /// <summary>
        /// Final step of the chain: the whole reply is one value, not a list. It is passed through
        /// RemoverCaracteres and written into txtCodigoEquipo.
        /// </summary>
        private void MostrarIdentidad(object sender, DownloadDataCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                try
                {
                    this.Cursor = Cursors.Arrow;
                    _readerIdentidad = new StreamReader(new MemoryStream(e.Result));
                    var identidad = _readerIdentidad.ReadToEnd();
                    txtCodigoEquipo.Text = _ayudas.RemoverCaracteres(identidad);
                }
                catch (Exception)
                {

                    MessageBox.Show("vuelva a cargar el modelo");
                }
            }
            else
            {
                this.Cursor = Cursors.Arrow;
                MessageBox.Show("Problema de conección intente más tarde, si el error persiste consulte con la JALLEVIK", "Error de Conección", MessageBoxButton.OK, MessageBoxImage.Question);
            }
        }
        /// <summary>
        /// Runs when the control loads, before the user can pick a station type, so the certificate
        /// callback is in place before the first HTTPS request.
        /// </summary>
        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            lblEqpId.Visibility = Visibility.Hidden;
            // Hidden keeps the label's layout space while it is invisible.
            InitiateSSLTrust();
        }
        
        /// <summary>
        /// ServicePointManager.ServerCertificateValidationCallback is static, so this setting
        /// applies to every HTTPS request in the application domain, not just this control's. It is
        /// reassigned each time the control loads.
        /// </summary>
        public static void InitiateSSLTrust()
        {
            try
            {
                //Accept only certificates without policy errors
                ServicePointManager.ServerCertificateValidationCallback =
                    new RemoteCertificateValidationCallback(
                        delegate
                            (
                                object s,
                                X509Certificate certificate,
                                X509Chain chain,
                                SslPolicyErrors sslPolicyErrors
                            )
                            {
                                return sslPolicyErrors == SslPolicyErrors.None;
                            }
                    );
            }
            catch (Exception ex)
            {

            }
        }

        private void txtCodigoEquipo_TextChanged(object sender, TextChangedEventArgs e)
        {
          
        }

        private void txtPotenciaSalidaEquipo_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Any edit restores a white background, so a different background colour lasts only
            // until the next change.
            cmbPotencia.Background = System.Windows.Media.Brushes.White;
        }

        private void txtTipoModulacionEquipo_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtTipoModulacionEquipo.Background = System.Windows.Media.Brushes.White;
        }

        private void BlanquearAB(object sender, TextChangedEventArgs e)
        {
            txtABequipo.Background = System.Windows.Media.Brushes.White;
        }

        /// <summary>
        /// Clears everything below the station type: brand, model, frequency and power lists and
        /// the code. A string is a sequence of characters, so assigning string.Empty as ItemsSource
        /// leaves a list with no items.
        /// </summary>
        private void blanquearTipo()
        {
            cmbMarcaEquipo.ItemsSource = string.Empty;
            cmbModeloEquipo.ItemsSource = string.Empty;
            txtRangoOperacionEquipo.ItemsSource = string.Empty;
            cmbPotencia.ItemsSource = string.Empty;
            txtCodigoEquipo.Text = string.Empty;
        }
        /// <summary>
        /// Each of these clearing methods resets only the levels below its own step. For example, a
        /// new model keeps the brand list but empties frequency, power and code. When a list is
        /// cleared, the resulting selection change has no added items, so it starts no request.
        /// </summary>
        private void blanquearMarca()
        {
            cmbModeloEquipo.ItemsSource = string.Empty;
            txtRangoOperacionEquipo.ItemsSource = string.Empty;
            cmbPotencia.ItemsSource = string.Empty;
            txtCodigoEquipo.Text = string.Empty;
        }
        private void blanquearModelo()
        {
            txtRangoOperacionEquipo.ItemsSource = string.Empty;
            cmbPotencia.ItemsSource = string.Empty;
            txtCodigoEquipo.Text = string.Empty;
        }
        private void blanquearFrecuencia()
        {
            cmbPotencia.ItemsSource = string.Empty;
            txtCodigoEquipo.Text = string.Empty;
        }
        private void blanquearPotencia()
        {
            txtCodigoEquipo.Text = string.Empty;
        }

        /// <summary>
        /// Station-type index 0, 1, 2 or 3 maps to the path segment RP, FX, PT or MOBILE. Any other
        /// index, including -1 with nothing selected, does nothing. The same mapping is repeated in
        /// every later step, so the type must stay selected for the chain to work.
        /// </summary>
        private void CambiarTipo(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                switch (txtTipoEstacion.SelectedIndex)
                {
                    case 0:
                        blanquearTipo();
                        // The brand request has no parameters other than the station type.
                        var camposMarcaRD = protocolo+direccionIP +"/ServicioTelratia.svc/MarcaEquipo/RP";
                        _clienteMarca.DownloadDataAsync(new Uri(camposMarcaRD));
                        // The wait cursor stays until MostrarMarca runs and sets it back to Arrow.
                        this.Cursor = Cursors.Wait;
                        break;
                    case 1:
                        blanquearTipo();
                        var camposMarcaFM = protocolo + direccionIP+ "/ServicioTelratia.svc/MarcaEquipo/FX";
                        _clienteMarca.DownloadDataAsync(new Uri(camposMarcaFM));
                        this.Cursor = Cursors.Wait;
                        break;
                    case 2:
                        blanquearTipo();
                        var camposMarcaPMP = protocolo + direccionIP + "/ServicioTelratia.svc/MarcaEquipo/PT";
                        _clienteMarca.DownloadDataAsync(new Uri(camposMarcaPMP));
                        this.Cursor = Cursors.Wait;
                        break;
                    case 3:
                        blanquearTipo();
                        var camposMarcaSMM = protocolo+direccionIP + "/ServicioTelratia.svc/MarcaEquipo/MOBILE";
                        _clienteMarca.DownloadDataAsync(new Uri(camposMarcaSMM));
                        this.Cursor = Cursors.Wait;
                        break;
                }
            }
            catch (Exception)
            {

                // Reached when the URL cannot be built or _clienteMarca is still busy with an
                // earlier brand request.
                MessageBox.Show("ERROR");
            }
        }

        /// <summary>
        /// Starts the model request for the newly chosen brand, sending the brand name as Base64 in
        /// the last path segment.
        /// </summary>
        private void CambiarMarca(object sender, SelectionChangedEventArgs e)
        {
            // AddedItems holds the newly selected value. It is empty when the list is cleared, so
            // clearing triggers no request.
            foreach (string item in e.AddedItems)
            {

                // While SelectionChanged runs, the ComboBox Text still shows the previous choice,
                // so choosing the same brand again sends no new request.
                if (item != cmbMarcaEquipo.Text)
                {
                    // Clears the model text and the code at once, before the switch. The code is
                    // therefore emptied even when the station-type index matches no case.
                    cmbModeloEquipo.Text = "";
                    txtCodigoEquipo.Text = "";
                    try
                    {
                        // Each brand asks through a client of its own; MostrarModelo reads only the latest one's reply.
                        _clienteModelo = new WebClient();
                        _clienteModelo.DownloadDataCompleted += MostrarModelo;
                        switch (txtTipoEstacion.SelectedIndex)
                        {
                            case 0:
                                blanquearMarca();
                                // For example, brand "ACME" under type 0 gives the path
                                // /ModeloEquipo/RP/QUNNRQ==.
                                var camposModeloRD = protocolo + direccionIP+ "/ServicioTelratia.svc/ModeloEquipo/RP/" + Base64Encode(item);
                                _clienteModelo.DownloadDataAsync(new Uri(camposModeloRD));
                                this.Cursor = Cursors.Wait;
                                break;
                            case 1:
                                blanquearMarca();
                                var camposModeloFM = protocolo+ direccionIP+ "/ServicioTelratia.svc/ModeloEquipo/FX/" + Base64Encode(item);
                                _clienteModelo.DownloadDataAsync(new Uri(camposModeloFM));
                                this.Cursor = Cursors.Wait;
                                break;
                            case 2:
                                blanquearMarca();
                                var camposModeloPMP = protocolo+ direccionIP+ "/ServicioTelratia.svc/ModeloEquipo/PT/" + Base64Encode(item);
                                _clienteModelo.DownloadDataAsync(new Uri(camposModeloPMP));
                                this.Cursor = Cursors.Wait;
                                break;
                            case 3:
                                blanquearMarca();
                                var camposModeloSMM = protocolo+ direccionIP + "/ServicioTelratia.svc/ModeloEquipo/MOBILE/" + Base64Encode(item);
                                _clienteModelo.DownloadDataAsync(new Uri(camposModeloSMM));
                                this.Cursor = Cursors.Wait;
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed URL is only written to the console, so
                        // the user sees no message and the cursor stays unchanged.
                        Console.WriteLine("Exception: {0}", ex.ToString());
                    }
                }
            }
        }
        /// <summary>
        /// Requests frequency ranges for the current brand and the newly chosen model. By now the
        /// brand ComboBox Text holds the settled brand, which is encoded alongside the new model
        /// item.
        /// </summary>
        private void CambiarModelo(object sender, SelectionChangedEventArgs e)
        {
            foreach (string item in e.AddedItems)
            {

                if (item != cmbModeloEquipo.Text)
                {
                    try
                    {
                        switch (txtTipoEstacion.SelectedIndex)
                        {
                            case 0:
                                blanquearModelo();
                                // Path layout is /FrecuenciaEquipo/{type}/{Base64 brand}/{Base64
                                // model}; both names are encoded separately.
                                var camposFrecuenciaRD = protocolo + direccionIP+ "/ServicioTelratia.svc/FrecuenciaEquipo/RP/" + Base64Encode(cmbMarcaEquipo.Text) + "/" + Base64Encode(item);
                                _clienteFrecuencia.DownloadDataAsync(new Uri(camposFrecuenciaRD));
                                this.Cursor = Cursors.Wait;
                                break;
                            case 1:
                                blanquearModelo();
                                var camposFrecuenciaFM = protocolo + direccionIP+ "/ServicioTelratia.svc/FrecuenciaEquipo/FX/" + Base64Encode(cmbMarcaEquipo.Text) + "/" + Base64Encode(item);
                                _clienteFrecuencia.DownloadDataAsync(new Uri(camposFrecuenciaFM));
                                this.Cursor = Cursors.Wait;
                                break;
                            case 2:
                                blanquearModelo();
                                var camposFrecuenciaPMP = protocolo + direccionIP + "/ServicioTelratia.svc/FrecuenciaEquipo/PT/" + Base64Encode(cmbMarcaEquipo.Text) + "/" + Base64Encode(item);
                                _clienteFrecuencia.DownloadDataAsync(new Uri(camposFrecuenciaPMP));
                                this.Cursor = Cursors.Wait;
                                break;
                            case 3:
                                blanquearModelo();
                                var camposFrecuenciaSMM = protocolo + direccionIP+ "/ServicioTelratia.svc/FrecuenciaEquipo/MOBILE/" + Base64Encode(cmbMarcaEquipo.Text) + "/" + Base64Encode(item);
                                _clienteFrecuencia.DownloadDataAsync(new Uri(camposFrecuenciaSMM));
                                this.Cursor = Cursors.Wait;
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Exception: {0}", ex.ToString());
                    }
                }
            }
        }
        /// <summary>
        /// Requests output powers for brand, model and the chosen frequency range. The range is
        /// sent as plain text, not Base64.
        /// </summary>
        private void CambiarFrecuencia(object sender, SelectionChangedEventArgs e)
        {
            foreach (string item in e.AddedItems)
            {

                if (item != txtRangoOperacionEquipo.Text)
                {
                    try
                    {
                        switch (txtTipoEstacion.SelectedIndex)
                        {
                            case 0:
                                blanquearFrecuencia();
                                // The comma is replaced with a point so a decimal comma becomes a
                                // point in the URL. For example, "148,5" is sent as 148.5.
                                var camposPotenciaRD = protocolo + direccionIP+ "/ServicioTelratia.svc/PotenciaEquipo/RP/" + Base64Encode(cmbMarcaEquipo.Text) + "/" + Base64Encode(cmbModeloEquipo.Text) + "/" + item.Replace(',', '.');
                                _clientePotencia.DownloadDataAsync(new Uri(camposPotenciaRD));
                                this.Cursor = Cursors.Wait;
                                break;
                            case 1:
                                blanquearFrecuencia();
                                var camposPotenciaFM = protocolo + direccionIP+ "/ServicioTelratia.svc/PotenciaEquipo/FX/" + Base64Encode(cmbMarcaEquipo.Text) + "/" + Base64Encode(cmbModeloEquipo.Text) + "/" + item.Replace(',', '.');
                                _clientePotencia.DownloadDataAsync(new Uri(camposPotenciaFM));
                                this.Cursor = Cursors.Wait;
                                break;
                            case 2:
                                blanquearFrecuencia();
                                var camposPotenciaPMP = protocolo + direccionIP+ "/ServicioTelratia.svc/PotenciaEquipo/PT/" + Base64Encode(cmbMarcaEquipo.Text) + "/" + Base64Encode(cmbModeloEquipo.Text) + "/" + item.Replace(',', '.');
                                _clientePotencia.DownloadDataAsync(new Uri(camposPotenciaPMP));
                                this.Cursor = Cursors.Wait;
                                break;
                            case 3:
                                blanquearFrecuencia();
                                var camposPotenciaSMM = protocolo + direccionIP + "/ServicioTelratia.svc/PotenciaEquipo/MOBILE/" + Base64Encode(cmbMarcaEquipo.Text) + "/" + Base64Encode(cmbModeloEquipo.Text) + "/" + item.Replace(',', '.');
                                _clientePotencia.DownloadDataAsync(new Uri(camposPotenciaSMM));
                                this.Cursor = Cursors.Wait;
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Exception: {0}", ex.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Last request of the chain: brand, model, range and power together select one equipment
        /// code, which MostrarIdentidad writes into txtCodigoEquipo.
        /// </summary>
        private void CambiarPotencia(object sender, SelectionChangedEventArgs e)
        {
            foreach (string item in e.AddedItems)
            {

                if (item != cmbPotencia.Text)
                {
                    try
                    {
                        switch (txtTipoEstacion.SelectedIndex)
                        {
                            case 0:
                                blanquearPotencia();
                                // The range comes from the range ComboBox Text, which has settled
                                // by now, while the power comes from the new item. Both have
                                // commas replaced with points. For example, range "148,5" and
                                // power "25" give .../148.5/25.
                                var camposIdentidadRD = protocolo + direccionIP + "/ServicioTelratia.svc/IdentidadEquipo/RP/" + Base64Encode(cmbMarcaEquipo.Text) + "/" + Base64Encode(cmbModeloEquipo.Text) + "/" + txtRangoOperacionEquipo.Text.Replace(',', '.') + "/" + item.Replace(',', '.');
                                _clienteIdentidad.DownloadDataAsync(new Uri(camposIdentidadRD));
                                this.Cursor = Cursors.Wait;
                                break;
                            case 1:
                                blanquearPotencia();
                                var camposIdentidadFM = protocolo + direccionIP + "/ServicioTelratia.svc/IdentidadEquipo/FX/" + Base64Encode(cmbMarcaEquipo.Text) + "/" + Base64Encode(cmbModeloEquipo.Text) + "/" + txtRangoOperacionEquipo.Text.Replace(',', '.') + "/" + item.Replace(',', '.');
                                _clienteIdentidad.DownloadDataAsync(new Uri(camposIdentidadFM));
                                this.Cursor = Cursors.Wait;
                                break;
                            case 2:
                                blanquearPotencia();
                                var camposIdentidadPMP = protocolo + direccionIP+ "/ServicioTelratia.svc/IdentidadEquipo/PT/" + Base64Encode(cmbMarcaEquipo.Text) + "/" + Base64Encode(cmbModeloEquipo.Text) + "/" + txtRangoOperacionEquipo.Text.Replace(',', '.') + "/" + item.Replace(',', '.');
                                _clienteIdentidad.DownloadDataAsync(new Uri(camposIdentidadPMP));
                                this.Cursor = Cursors.Wait;
                                break;
                            case 3:
                                blanquearPotencia();
                                var camposIdentidadSMM = protocolo + direccionIP+ "/ServicioTelratia.svc/IdentidadEquipo/MOBILE/" + Base64Encode(cmbMarcaEquipo.Text) + "/" + Base64Encode(cmbModeloEquipo.Text) + "/" + txtRangoOperacionEquipo.Text.Replace(',', '.') + "/" + item.Replace(',', '.');
                                _clienteIdentidad.DownloadDataAsync(new Uri(camposIdentidadSMM));
                                this.Cursor = Cursors.Wait;
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Exception: {0}", ex.ToString());
                    }
                }
            }
        }
    }
}
