/*
 * Fills the antenna section of the form from a web service and keeps its choices linked.
 * Construction starts the frequency-range download. Choosing a frequency fetches brands, a brand
 * fetches its models, a model fetches its gain list, and a gain fetches the antenna identifier
 * shown in txtNAntena. Each request goes through its own WebClient, whose completion handler
 * parses a reply separated by quote-comma-quote, fills the next combo and restores the arrow
 * cursor that was set to wait when the request started. Key filters, decimal-separator rewriting
 * and a picture per antenna type handle the rest of the input.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using App_Escritorio.Clases;

namespace App_Escritorio
{
    /// <summary>
    /// Interaction logic for Formato3A.xaml
    /// </summary>
    public partial class Formato3A
    {
        /// <summary>
        /// There is one WebClient per kind of request because a WebClient runs only one
        /// asynchronous download at a time, and calling DownloadDataAsync on a busy client throws;
        /// separate clients let, for example, a model request run while a brand request is still
        /// pending.
        /// </summary>
        readonly WebClient _clienteAntena = new WebClient();
        readonly WebClient _clienteFrecuenciaAntena = new WebClient();
        WebClient _clienteModelo = new WebClient();
        readonly WebClient _clienteGanancia = new WebClient();
        readonly WebClient _clienteIdentificador = new WebClient();
        /// <summary>
        /// These readers wrap each reply body; each completion handler replaces its reader with a
        /// new one over the received bytes.
        /// </summary>
        StreamReader _readerAntena;
        StreamReader _readerFrecuenciaAntena;
        StreamReader _readerModelo;
        StreamReader _readerGanancia;
        StreamReader _readerIdentificador;
        readonly Funciones _ayuda = new Funciones();

        /// <summary>
        /// These are the backing lists for the brand and frequency combos, filled by MostrarAntena
        /// and MostrarFrecuencia.
        /// </summary>
        List<String> _mensajeMa = new List<string>();
        readonly List<String> _mensajeFrec = new List<string>();
        /// <summary>
        /// Every service address is protocolo, then direccionIP, then the service path, and it must
        /// form an absolute URI for new Uri, so protocolo has to carry the scheme and its
        /// separator.
        /// </summary>
        private string direccionIP = System.Configuration.ConfigurationSettings.AppSettings["direccionIP"];
        private string protocolo = System.Configuration.ConfigurationSettings.AppSettings["protocolo"];

        private List<string> _marcas = new List<string>();   

        /// <summary>
        /// Completion handlers are attached before any request is made, except the frequency one,
        /// which is attached right after cnsRangoFrecuencia starts its download; WebClient raises
        /// completion through the UI thread's synchronization context, so that handler is in place
        /// before it runs.
        /// </summary>
        public Formato3A()
        {
            InitializeComponent();
            _clienteModelo.DownloadDataCompleted += MostrarModelo;
            _clienteGanancia.DownloadDataCompleted += MostrarGanancia;
            _clienteAntena.DownloadDataCompleted += MostrarAntena;
            _clienteIdentificador.DownloadDataCompleted += MostrarCodigo;
            Load(this, null);
            cnsRangoFrecuencia();
            _clienteFrecuenciaAntena.DownloadDataCompleted += MostrarFrecuencia;
        }

      
        /// <summary>
        /// The getter hands out the same list instance as _marcas, so changes made through it are
        /// seen by the field.
        /// </summary>
        public List<String> MARCAS
        {
            get  
            {
              return _marcas;
            }
            set  
            {
                _marcas = value;
            }
        }
   
        /// <summary>
        /// Handles completion of the brand request. On success the reply is split, each piece is
        /// passed through RemoverCaracteres and added to a fresh _mensajeMa, which becomes the brand
        /// combo's source; on failure a connection message is shown. Both paths restore the arrow
        /// cursor.
        /// </summary>
        private void MostrarAntena(object sender, DownloadDataCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
                _readerAntena = new StreamReader(new MemoryStream(e.Result));
                // A body such as ["A","B"] splits into ["A and B"], so the end pieces still carry
                // the outer brackets and quotes when they reach RemoverCaracteres.
                String[] arregloDef = _readerAntena.ReadToEnd().Split(new[] { "\",\"" }, StringSplitOptions.None);
                _mensajeMa = new List<string>();
                for (int x = 0; x < arregloDef.Length; x++)
                {
                    _mensajeMa.Add(_ayuda.RemoverCaracteres(arregloDef[x]));
                } 
                cmbMarcaAntena.ItemsSource = _mensajeMa;
            }
            else 
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
                System.Windows.MessageBox.Show("Problema de conección intente más tarde, si el error persiste consulte con la JALLEVIK", "Error de Conección", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Question);
            }
        }

        /// <summary>
        /// Handles completion of the model request. It parses like the brand reply, but pieces
        /// equal to "S.M" after cleaning are left out, and each reply builds a fresh list, so the
        /// model combo holds only the latest reply's models.
        /// </summary>
        private void MostrarModelo(object sender, DownloadDataCompletedEventArgs e)
        {
            if (sender != _clienteModelo) return;
            if (e.Error == null)
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
                
                _readerModelo = new StreamReader(new MemoryStream(e.Result));
                var list = new List<string>();
                String[] arregloDef = _readerModelo.ReadToEnd().Split(new[] { "\",\"" }, StringSplitOptions.None);

                for (int x = 0; x < arregloDef.Length; x++)
                {
                    string ma = _ayuda.RemoverCaracteres(string.Format("{0}", arregloDef[x]));
                    if (ma != "S.M") list.Add(ma);
                }
                cmbModeloAntena.ItemsSource = list;
            }
            else
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
                System.Windows.MessageBox.Show("Problema de conección intente más tarde, si el error persiste consulte con la JALLEVIK", "Error de Conección", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Question);
            }
        }

        /// <summary>
        /// Handles completion of the gain request and fills the gain combo with a fresh list of
        /// cleaned pieces; CambiarGanancia expects each piece to be a number, a space and a unit.
        /// </summary>
        private void MostrarGanancia(object sender, DownloadDataCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
                _readerGanancia = new StreamReader(new MemoryStream(e.Result));
                var list = new List<String>();
                String[] arregloDef = _readerGanancia.ReadToEnd().Split(new[] { "\",\"" }, StringSplitOptions.None);

                for (int x = 0; x < arregloDef.Length; x++)
                {
                    list.Add(_ayuda.RemoverCaracteres(arregloDef[x]));
                }
                txtGananciaAntena.ItemsSource = list;
            }
            else
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
                System.Windows.MessageBox.Show("Problema de conección intente más tarde, si el error persiste consulte con la JALLEVIK", "Error de Conección", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Question);
            }
        }

        /// <summary>
        /// Handles completion of the identifier request. An empty body, or a body with fewer than
        /// two pieces (indexing arregloDef[1] then throws and is caught), shows the no-identifier
        /// warning; otherwise piece 0 goes to the hidden lblIdMarca and piece 1 to txtNAntena.
        /// </summary>
        private void MostrarCodigo(object sender, DownloadDataCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
                _readerIdentificador = new StreamReader(new MemoryStream(e.Result));
                string respuesta = _readerIdentificador.ReadToEnd();
                if (respuesta != string.Empty)
                {
                    try
                    {
                        String[] arregloDef = respuesta.Split(new[] { "\",\"" }, StringSplitOptions.None);
                        lblIdMarca.Content = _ayuda.RemoverCaracteres(arregloDef[0]);
                        txtNAntena.Text = _ayuda.RemoverCaracteres(arregloDef[1]);
                    }
                    catch (Exception)
                    {
                        System.Windows.MessageBox.Show("No existe Identificador para este equipo.", "Sin Identificador", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                    }
                }
                else
                {
                    System.Windows.MessageBox.Show("No existe Identificador para este equipo.", "Sin Identificador", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                }
            }
               
            else
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
                System.Windows.MessageBox.Show("Problema de conección intente más tarde, si el error persiste consulte con la JALLEVIK", "Error de Conección", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Question);
            }
        }

        /// <summary>
        /// Only the start of the download is inside the try, so a malformed address (new Uri
        /// throwing) is reported here with full exception details, while a network failure arrives
        /// later in MostrarFrecuencia through e.Error.
        /// </summary>
        private void cnsRangoFrecuencia()
        {
            try
            {
                Cursor = System.Windows.Input.Cursors.Wait;
                string url = protocolo + direccionIP + "/ServicioTelratia.svc/RangoFrecuencia/UDBL";
                _clienteFrecuenciaAntena.DownloadDataAsync(new Uri(url));
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Source + " " + ex.ToString(),"Error de conexión",System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Handles completion of the frequency request. It builds _mensajeFrec the same way the
        /// brands are built and makes it the source of cmbFrecuenciasAntena only;
        /// cmbFrecuenciasAntenaMt gets no items here.
        /// </summary>
        private void MostrarFrecuencia(object sender, DownloadDataCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
                _readerFrecuenciaAntena = new StreamReader(new MemoryStream(e.Result));
                String[] arregloDef = _readerFrecuenciaAntena.ReadToEnd().Split(new[] { "\",\"" }, StringSplitOptions.None);
                for (int x = 0; x < arregloDef.Length; x++)
                {
                    _mensajeFrec.Add(_ayuda.RemoverCaracteres(arregloDef[x]));
                }
                cmbFrecuenciasAntena.ItemsSource = _mensajeFrec;
            }
            else
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
                System.Windows.MessageBox.Show("Problema de conección intente más tarde, si el error persiste consulte con la JALLEVIK", "Error de Conección", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Question);
            }
        }

        /// <summary>
        /// Key filter for the numeric boxes. A typed character passes only if its code is 48 to 57
        /// (the digits 0 to 9), 44 (comma) or 46 (point); anything else is marked handled and never
        /// reaches the box. For example, typing 'a' (97) is blocked while '7' (55) is accepted.
        /// </summary>
        private void EvaluarTeclasPresionadas(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            int codigo = Convert.ToInt32(Convert.ToChar(e.Text));
            if (codigo >= 48 && codigo <= 57)
            {
                e.Handled = false;
            }
            else if (codigo == 44)
            {
                e.Handled = false;
            }
            else if (codigo == 46)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
            // Both limits are set on every filtered key press, so from the first key press in any
            // filtered box on, txtImpedanciaAntena and txtAlturaBaseAntena accept at most five
            // typed characters.
            txtImpedanciaAntena.MaxLength = 5;
            txtAlturaBaseAntena.MaxLength = 5;
        }

        /// <summary>
        /// Requests the brand list in the same way as the two frequency-selection handlers; Load
        /// hides this button.
        /// </summary>
        private void BtnMarcaAntenaClick(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                string url = protocolo + direccionIP + "/ServicioTelratia.svc/MarcaAntena";
                _clienteAntena.DownloadDataAsync(new Uri(url));
                Cursor = System.Windows.Input.Cursors.Wait;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception: {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Keeps lblIdMarca out of sight; it still receives the first identifier piece from
        /// MostrarCodigo.
        /// </summary>
        private void GridLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            lblIdMarca.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Turns brand and model names into UTF-8 and then Base64 for the service paths; for
        /// example, "AB" becomes "QUI=".
        /// </summary>
        public static string Base64Encode(string plainText)
        {
            var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
            return Convert.ToBase64String(plainTextBytes);
        }

        /// <summary>
        /// Shows a picture for the chosen antenna type by combo position: 0 is panel, 1 to 6
        /// dipole, 7 Yagi, 8 paraflector, 9 parabolic, and 10 reuses the paraflector picture under
        /// the Integrada header. Any other index, such as -1 when nothing is selected, leaves the
        /// current picture and header. Panel, parabolic and Integrada keep proportions with
        /// Uniform; the others use Fill.
        /// </summary>
        private void CambiarImagen(object sender, SelectionChangedEventArgs e)
        {
            if (cmbTipoAntena.SelectedIndex == 0)
            {
                BitmapImage img = new BitmapImage();
                img.BeginInit();
                img.UriSource = new Uri("../Resources/panel.jpg", UriKind.Relative);
                img.EndInit();
                Imagen.Stretch = Stretch.Uniform;
                Imagen.Source = img;
                groupB.Header = "Panel";
            }
            if (cmbTipoAntena.SelectedIndex == 1 || cmbTipoAntena.SelectedIndex == 2 || cmbTipoAntena.SelectedIndex == 3 || cmbTipoAntena.SelectedIndex == 4 || cmbTipoAntena.SelectedIndex == 5 || cmbTipoAntena.SelectedIndex == 6)
            {
                BitmapImage img = new BitmapImage();
                img.BeginInit();
                img.UriSource = new Uri("../Resources/dipolo.jpg", UriKind.Relative);
                img.EndInit();
                Imagen.Stretch = Stretch.Fill;
                Imagen.Source = img;
                groupB.Header = "Dipolo";
            }
            if (cmbTipoAntena.SelectedIndex == 7)
            {
                BitmapImage img = new BitmapImage();
                img.BeginInit();
                img.UriSource = new Uri("../Resources/yagi.jpg", UriKind.Relative);
                img.EndInit();
                Imagen.Stretch = Stretch.Fill;
                Imagen.Source = img;
                groupB.Header = "Yagi";
            }
            if (cmbTipoAntena.SelectedIndex == 8)
            {
                BitmapImage img = new BitmapImage();
                img.BeginInit();
                img.UriSource = new Uri("../Resources/paraflector.jpg", UriKind.Relative);
                img.EndInit();
                Imagen.Stretch = Stretch.Fill;
                Imagen.Source = img;
                groupB.Header = "Paraflector";
            }
            if (cmbTipoAntena.SelectedIndex == 9)
            {
                BitmapImage img = new BitmapImage();
                img.BeginInit();
                img.UriSource = new Uri("../Resources/parabolica.jpg", UriKind.Relative);
                img.EndInit();
                Imagen.Stretch = Stretch.Uniform;
                Imagen.Source = img;
                groupB.Header = "Parabólica";
            }
            if (cmbTipoAntena.SelectedIndex == 10)
            {
                BitmapImage img = new BitmapImage();
                img.BeginInit();
                img.UriSource = new Uri("../Resources/paraflector.jpg", UriKind.Relative);
                img.EndInit();
                Imagen.Stretch = Stretch.Uniform;
                Imagen.Source = img;
                groupB.Header = "Integrada";
            }
        }

        /// <summary>
        /// Runs when the control is created and again when it loads: it hides the brand button, sets the process-wide
        /// certificate check, and shows one frequency combo according to the Persistencia flags. If
        /// both mdba and mt are true, the mt check runs last and cmbFrecuenciasAntenaMt stays
        /// visible; if neither is set, both combos keep their XAML visibility.
        /// </summary>
        private void Load(object sender, System.Windows.RoutedEventArgs e)
        {
            btnMarcaAntena.Visibility = System.Windows.Visibility.Hidden;
            InitiateSSLTrust();
            if (Persistencia.mdba)
            {
                cmbFrecuenciasAntena.Visibility = System.Windows.Visibility.Visible;
                cmbFrecuenciasAntenaMt.Visibility = System.Windows.Visibility.Hidden;
            }
            if (Persistencia.mt)
            {
                cmbFrecuenciasAntenaMt.Visibility = System.Windows.Visibility.Visible;
                cmbFrecuenciasAntena.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// Sets the box background back to white on every text change.
        /// </summary>
        private void txtImpedanciaAntena_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtImpedanciaAntena.Background = Brushes.White;
        }

        private void txtAlturaBaseAntena_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtAlturaBaseAntena.Background = Brushes.White;
        }

        /// <summary>
        /// Does the same white reset for the gain combo.
        /// </summary>
        private void txtGananciaAntena_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtGananciaAntena.Background = Brushes.White;
        }

        /// <summary>
        /// Replaces ServicePointManager.ServerCertificateValidationCallback, which applies to every
        /// HTTPS connection in the application domain made through ServicePointManager, not just
        /// this control's clients. The delegate accepts a server certificate only when there are no
        /// SSL policy errors, and any exception from the assignment is swallowed.
        /// </summary>
        public static void InitiateSSLTrust()
        {
            try
            {
                ServicePointManager.ServerCertificateValidationCallback =
                   new RemoteCertificateValidationCallback(
                        delegate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
                        { return sslPolicyErrors == SslPolicyErrors.None; }
                    );
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// For the first newly selected brand that differs from the combo's Text, this clears the
        /// model and gain text and requests that brand's models. It returns after that request, so
        /// at most one request starts per event, and reselecting the same brand requests nothing.
        /// </summary>
        private void CambiarMarca(object sender, SelectionChangedEventArgs e)
        {
            foreach (string item in e.AddedItems)
            {
                if (item != cmbMarcaAntena.Text)
                {
                    cmbModeloAntena.Text = "";
                    txtGananciaAntena.Text = "";
                    try
                    {
                        string url = protocolo + direccionIP + "/ServicioTelratia.svc/ModeloAntena/" + Base64Encode(item);
                        // Each brand asks through a client of its own; MostrarModelo reads only the latest one's reply.
                        _clienteModelo = new WebClient();
                        _clienteModelo.DownloadDataCompleted += MostrarModelo;
                        _clienteModelo.DownloadDataAsync(new Uri(url));
                        Cursor = System.Windows.Input.Cursors.Wait;
                        return;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Exception: {0}", ex.ToString());
                        return;
                    }
                }
            } 
        }

        /// <summary>
        /// Requests gains for the brand in cmbMarcaAntena and each newly selected model. Unlike
        /// CambiarMarca, it sends the request even when the model equals the combo's Text; only the
        /// gain-text reset depends on that comparison.
        /// </summary>
        private void CambiarModelo(object sender, SelectionChangedEventArgs e)
        {
            foreach (string item in e.AddedItems)
            {
                if (item != cmbModeloAntena.Text)
                {
                    txtGananciaAntena.Text = "";
                }
                try
                {
                    string url = protocolo + direccionIP + "/ServicioTelratia.svc/GananciaAntena/" + Base64Encode(cmbMarcaAntena.Text) + "/" + Base64Encode(item);
                    _clienteGanancia.DownloadDataAsync(new Uri(url));
                    Cursor = System.Windows.Input.Cursors.Wait;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Exception: {0}", ex.ToString());
                } 
            }
        }

        /// <summary>
        /// Splits each gain item at spaces into a value and a unit. A unit of "dbi" ends the
        /// identifier request with "/I" and "dbd" with "/E"; any other unit, including a
        /// differently cased one, sends nothing. The decimal comma becomes a point, so "2,15 dbi"
        /// requests .../2.15/I, and an item without a space makes ganancia[1] throw, which is
        /// caught and logged.
        /// </summary>
        private void CambiarGanancia(object sender, SelectionChangedEventArgs e)
        {
            foreach (string item in e.AddedItems)
            {
                try
                {
                    string[] ganancia = item.Split(' ');
                    if (ganancia[1] == "dbi")
                    {
                        string url = protocolo + direccionIP + "/ServicioTelratia.svc/IdentificadorAntena/" + Base64Encode(cmbMarcaAntena.Text) + "/" + Base64Encode(cmbModeloAntena.Text) + "/" + ganancia[0].Replace(',', '.') + "/I";
                        _clienteIdentificador.DownloadDataAsync(new Uri(url));
                        Cursor = System.Windows.Input.Cursors.Wait;
                    }
                    if (ganancia[1] == "dbd")
                    {
                        string url = protocolo + direccionIP + "/ServicioTelratia.svc/IdentificadorAntena/" + Base64Encode(cmbMarcaAntena.Text) + "/" + Base64Encode(cmbModeloAntena.Text) + "/" + ganancia[0].Replace(',', '.') + "/E";
                        _clienteIdentificador.DownloadDataAsync(new Uri(url));
                        Cursor = System.Windows.Input.Cursors.Wait;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Exception: {0}", ex.ToString());
                }
            }
        }

        /// <summary>
        /// Marks every typed character as handled, so the azimuth and elevation boxes accept no
        /// typed characters.
        /// </summary>
        private void EvaluarTeclasPresionadasAzimut(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Runs when either txtAlturaBaseAntena or txtDiametroAntena loses focus and rewrites
        /// points as commas in both, so "12.5" becomes "12,5". Assigning the height text also
        /// raises its TextChanged, which resets that box's background to white.
        /// </summary>
        private void CambiarPunto(object sender, System.Windows.RoutedEventArgs e)
        {
            txtAlturaBaseAntena.Text = txtAlturaBaseAntena.Text.Replace(".", ",");

            txtDiametroAntena.Text = txtDiametroAntena.Text.Replace(".", ",");
        }

        /// <summary>
        /// Any change of the MT frequency selection fetches the brand list again; the selected
        /// frequency itself is not sent.
        /// </summary>
        private void cmbFrecuenciasAntenaMt_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                string url = protocolo + direccionIP + "/ServicioTelratia.svc/MarcaAntena";
                _clienteAntena.DownloadDataAsync(new Uri(url));
                Cursor = System.Windows.Input.Cursors.Wait;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception: {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Any change of the frequency selection fetches the brand list again, through the same
        /// client as the button and the MT combo, without sending the chosen range.
        /// </summary>
        private void cmbFrecuenciasAntena_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                string url = protocolo + direccionIP + "/ServicioTelratia.svc/MarcaAntena";
                _clienteAntena.DownloadDataAsync(new Uri(url));
                Cursor = System.Windows.Input.Cursors.Wait;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception: {0}", ex.ToString());
            }
        }
    }
}
