/*
 * A WPF form for recording where a structure stands: its latitude and longitude in degrees,
 * minutes and seconds, its height, and its province, canton and parish, with an optional structure
 * code. All data comes from a web service at the configured address, fetched with asynchronous
 * WebClient downloads. Each reply lands in its own DownloadDataCompleted handler, which splits the
 * text on quote-comma-quote and fills controls. Provinces load at construction, choosing a
 * province fetches its cantons, and choosing a canton fetches its parishes. The verify button
 * checks the coordinate ranges, converts them to decimal degrees and requests a map image, while
 * key filters and focus handlers normalize the fields.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls; 
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using App_Escritorio.Clases;
namespace App_Escritorio
{
    /// <summary>
    /// Interaction logic for Formato2A.xaml
    /// </summary>
    public partial class Formato2A : UserControl
    {
        /// <summary>
        /// Downloads the map image for the verified coordinates; its reply goes to MostrarImagen.
        /// </summary>
        private readonly WebClient _cliente = new WebClient();

        /// <summary>
        /// Each reader wraps the most recent reply of its matching client and is replaced on every
        /// reply.
        /// </summary>
        StreamReader _readerDireccion = null;
        readonly WebClient _clienteDireccion = new WebClient();
        StreamReader _readerEstructura = null;
        readonly WebClient _clienteEstructura = new WebClient();
        /// <summary>
        /// _ayudas and _ayuda are two separate Funciones instances, and the handlers below use
        /// either one for the same text cleanup.
        /// </summary>
        readonly Funciones _ayudas = new Funciones();

        StreamReader _readerProvincia = null;
        readonly WebClient _clienteProvincia = new WebClient();
        StreamReader _readerCanton = null;
        /// <summary>
        /// Not readonly, because CambiarProvincia replaces it on each request and MostrarCanton
        /// compares the sender against the current instance.
        /// </summary>
        WebClient _clienteCanton = new WebClient();
        StreamReader _readerParroquia = null;
        WebClient _clienteParroquia = new WebClient();

        private Microsoft.Win32.SaveFileDialog _saveDialog = new Microsoft.Win32.SaveFileDialog();
        readonly Funciones _ayuda = new Funciones(); 
        /// <summary>
        /// Every service URL is protocolo + direccionIP + path with no separator added, so the two
        /// settings together must form an absolute scheme-and-host prefix or new Uri throws.
        /// </summary>
        private readonly string direccionIP = ConfigurationSettings.AppSettings["direccionIP"];
        private readonly string protocolo = ConfigurationSettings.AppSettings["protocolo"];
        /// <summary>
        /// Wires each client to its completion handler and starts the province request.
        /// </summary>
        public Formato2A()
        {
            InitializeComponent();
            
            _cliente.DownloadDataCompleted += MostrarImagen;
            _clienteDireccion.DownloadDataCompleted += MostrarDireccion;
            _clienteEstructura.DownloadDataCompleted += MostrarEstructura;
            // DownloadDataAsync returns at once and its completion is raised later through the UI
            // thread's synchronization context, so attaching MostrarProvincia on the following
            // line still receives the reply.
            cnsProvincias();
            _clienteProvincia.DownloadDataCompleted += MostrarProvincia;
            _clienteCanton.DownloadDataCompleted += MostrarCanton;
            _clienteParroquia.DownloadDataCompleted += MostrarParroquia;
            // The structure id label stays hidden; it is only a holder for data.
            lblIdEstructura.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Decodes the downloaded bytes as a bitmap and shows it in MapImage. On a failed download
        /// it only restores the cursor and reports a connection problem.
        /// </summary>
        private void MostrarImagen(object sender, DownloadDataCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                Cursor = Cursors.Arrow;
                var image = new BitmapImage(); 
                image.BeginInit();
                // BeginInit/EndInit frame the setup so the bitmap decodes from the in-memory bytes
                // once StreamSource is set.
                image.StreamSource = new MemoryStream(e.Result);
                image.EndInit();
                MapImage.Source = image;
            } 
            else
            {
                Cursor = Cursors.Arrow;
                MessageBox.Show("Problema de conexión intente más tarde, si el error persiste consulte con la JALLEVIK", "Error de Conección", MessageBoxButton.OK, MessageBoxImage.Question);
            }
        }

        /// <summary>
        /// Empties the coordinate, height and location fields after a lookup finds no data, so
        /// values from an earlier structure don't remain.
        /// </summary>
        private void LimpiarEstructuras()
        {
            txtLatitudGrados.Text = string.Empty;
            txtLatitudMinutos.Text = string.Empty;
            txtLatitudSegundos.Text = string.Empty;
            cmbLatitud.Text = string.Empty;
            txtLongitudGrados.Text = string.Empty;
            txtLongitudMinutos.Text = string.Empty;
            txtLongitudSegundos.Text = string.Empty;
            txtAlturaEstructura.Text = string.Empty;
            txtLocalidad.Text = string.Empty;
            txtProvinciaEstructura.Text = string.Empty;
            cmbCanton.Text = string.Empty;
        }

        /// <summary>
        /// Starts the lookup of the typed structure code; the reply is handled by
        /// MostrarEstructura.
        /// </summary>
        private void btnConsultarEstructura_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Cursor = Cursors.Wait;
                // The code is appended to the path as typed, with no escaping.
                string uriEstructura = protocolo  + direccionIP +"/ServicioTelratia.svc/BuscarEstructura/" + txtCodigoEs.Text;
                _clienteEstructura.DownloadDataAsync(new Uri(uriEstructura));
 
            }
            catch (Exception ex)
            {
                 MessageBox.Show(ex.Source + " " + ex, "Error de conexión", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Fills the form from a structure lookup. The reply is read as text and split into
        /// positional fields, and each filled control is then locked. An empty reply does nothing
        /// beyond restoring the cursor. A reply with a single field counts as "no data" and clears
        /// the form.
        /// </summary>
        private void MostrarEstructura(object sender, DownloadDataCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                Cursor = Cursors.Arrow;
                // The reply bytes are decoded with StreamReader's default encoding.
                _readerEstructura = new StreamReader(new MemoryStream(e.Result));
                string cadResult = _readerEstructura.ReadToEnd();
                if (cadResult != string.Empty)
                {

                    // The reply is a quoted list, so splitting on quote-comma-quote leaves stray
                    // quotes or brackets on the first and last fields. RemoverCaracteres is
                    // applied to each field before use.
                    string[] posStructureArray = cadResult.Split(new[] {"\",\""}, StringSplitOptions.None);

                    // Field layout by index: 0–2 latitude degrees, minutes and seconds; 3
                    // hemisphere; 4–6 longitude degrees, minutes and seconds; 8 height; 10
                    // locality; 11 province; 12 canton; 13 parish; 14 site id; 15 structure type.
                    // Fields 7 and 9 are not read.
                    if (posStructureArray.Length > 1)
                    {
                        txtCodigoEs.IsEnabled = false;

                        // Coordinate fields are always overwritten and disabled. Height, locality,
                        // province, canton and parish below are set only when the service returns
                        // a non-empty value, so the user can still type them otherwise.
                        txtLatitudGrados.Text = (_ayudas.RemoverCaracteres(posStructureArray[0]));
                        txtLatitudGrados.IsEnabled = false;

                        txtLatitudMinutos.Text = (_ayudas.RemoverCaracteres(posStructureArray[1]));
                        txtLatitudMinutos.IsEnabled = false;

                        txtLatitudSegundos.Text = (_ayudas.RemoverCaracteres(posStructureArray[2]));
                        txtLatitudSegundos.IsEnabled = false;

                        cmbLatitud.Text = (_ayudas.RemoverCaracteres(posStructureArray[3]));
                        cmbLatitud.IsEnabled = false;

                        txtLongitudGrados.Text = (_ayudas.RemoverCaracteres(posStructureArray[4]));
                        txtLongitudGrados.IsEnabled = false;

                        txtLongitudMinutos.Text = (_ayudas.RemoverCaracteres(posStructureArray[5]));
                        txtLongitudMinutos.IsEnabled = false;

                        txtLongitudSegundos.Text = (_ayudas.RemoverCaracteres(posStructureArray[6]));
                        txtLongitudSegundos.IsEnabled = false;
                        // Disabling btnVerificar below means a structure loaded from the service
                        // is not re-verified through BtnVerificarClick.
                        if (_ayudas.RemoverCaracteres(posStructureArray[8]) != string.Empty)
                        {
                            txtAlturaEstructura.Text = (_ayudas.RemoverCaracteres(posStructureArray[8]));
                            txtAlturaEstructura.IsEnabled = false;
                        }

                        btnVerificar.IsEnabled = false;
                        if (_ayudas.RemoverCaracteres(posStructureArray[10]) != "")
                        {
                            txtLocalidad.Text = (_ayudas.RemoverCaracteres(posStructureArray[10]));
                            txtLocalidad.IsEnabled = false;
                        } 
                       // Made editable first, so that a province absent from the reply can still
                       // be typed.
                       txtProvinciaEstructura.IsEditable = true;
                        if (_ayudas.RemoverCaracteres(posStructureArray[11]) != "")
                        {
                            txtProvinciaEstructura.Text = (_ayudas.RemoverCaracteres(posStructureArray[11]));
                            txtProvinciaEstructura.IsEnabled = false;
                        }
                      cmbCanton.IsEditable = true;
                        if (_ayudas.RemoverCaracteres(posStructureArray[12]) != "")
                        {
                            cmbCanton.Text = (_ayudas.RemoverCaracteres(posStructureArray[12]));
                            cmbCanton.IsEditable = false;
                        }

                        // The site id is kept in a label rather than an input, for later use by
                        // other code.
                        lblIdSitio.Content = _ayuda.RemoverCaracteres(posStructureArray[14]);
                        // Spaces are removed first; what is left must be exactly one character for
                        // char.Parse to succeed.
                        char tipoEstructura = char.Parse(_ayuda.RemoverCaracteres(posStructureArray[15].Replace(" ", "")));
                        if (_ayudas.RemoverCaracteres(posStructureArray[13]) != "")
                        {
                            cmbParroquia.Text = (_ayudas.RemoverCaracteres(posStructureArray[13]));
                            cmbParroquia.IsEditable = false;
                        }

                       

                        // The structure type letter maps to the combo index: A→0, N→1, M→2, E→3.
                        // Any other letter leaves the combo as it was and still enabled.
                        switch (tipoEstructura)
                        {
                            case 'A':
                                cmbTipoEstructura.SelectedIndex = 0;
                                cmbTipoEstructura.IsEnabled = false;
                                break;
                            case 'N':
                                cmbTipoEstructura.SelectedIndex = 1;
                                cmbTipoEstructura.IsEnabled = false;
                                break;
                            case 'M':
                                cmbTipoEstructura.SelectedIndex = 2;
                                cmbTipoEstructura.IsEnabled = false;
                                break;
                            case 'E':
                                cmbTipoEstructura.SelectedIndex = 3;
                                cmbTipoEstructura.IsEnabled = false;
                                break;
                        }
                    }
                    else
                    {
                        // Reached when the split yields a single field, meaning the reply had no
                        // separators.
                        MessageBox.Show("No existen datos para el Código de Estructura", "Advertencia Estructura", MessageBoxButton.OK, MessageBoxImage.Error);
                        LimpiarEstructuras();
                    }
                }
            }
            else
            {
                Cursor = Cursors.Arrow;
                MessageBox.Show("Problema de conexión intente más tarde, si el error persiste consulte con la JALLEVIK", "Error de Conección", MessageBoxButton.OK, MessageBoxImage.Question);
            }
        }

        /// <summary>
        /// Shows the reply text, after RemoverCaracteres, in lblResult. On success the cursor is
        /// left unchanged; only the error path resets it.
        /// </summary>
        private void MostrarDireccion(object sender, DownloadDataCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                _readerDireccion = new StreamReader(new MemoryStream(e.Result));

                var respuestaEnvio = _readerDireccion.ReadToEnd();
                string direccion = _ayudas.RemoverCaracteres(respuestaEnvio);

                lblResult.Content = direccion;
            }
            else
            {
                Cursor = Cursors.Arrow;
                MessageBox.Show("Problema de conexión intente más tarde, si el error persiste consulte con la JALLEVIK", "Error de Conección", MessageBoxButton.OK, MessageBoxImage.Question);
            }
        }

        /// <summary>
        /// Key filter for decimal fields: it accepts digits '0'–'9' (char codes 48–57), ',' (44)
        /// and '.' (46). Setting Handled = true drops the typed character.
        /// </summary>
        private void EvaluarNumeros(object sender, TextCompositionEventArgs e)
        {
            int val = Convert.ToInt32(Convert.ToChar(e.Text));
            if (val >= 48 && val <= 57)
            {
                e.Handled = false;
            }
            else
                  if (val == (44))
            {
                e.Handled = false;
            }
            else
                     if (val == (46))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
            // The length caps are applied on every filtered keystroke: six characters for height
            // and five for seconds, e.g. "59,99".
            txtAlturaEstructura.MaxLength = 6;
            txtLatitudSegundos.MaxLength = 5;
            txtLongitudSegundos.MaxLength = 5;

        }

        /// <summary>
        /// Key filter for whole-number fields that lets only digits through.
        /// </summary>
        private void EvaluarNumerosEnteros(object sender, TextCompositionEventArgs e)
        {
            int val = Convert.ToInt32(Convert.ToChar(e.Text));
            if (val >= 48 && val <= 57)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
            // Degree and minute boxes are capped at two characters; for longitude degrees this
            // still covers the 75–91 range checked elsewhere.
            txtLatitudMinutos.MaxLength = 2;
            txtLatitudGrados.MaxLength = 2;
            txtLongitudGrados.MaxLength = 2;
            txtLongitudMinutos.MaxLength = 2;

        }

        /// <summary>
        /// Lets only uppercase ASCII letters 'A'–'Z' (codes 65–90) through.
        /// </summary>
        private void NoNumeros(object sender, TextCompositionEventArgs e)
        {
            int val = Convert.ToInt32(Convert.ToChar(e.Text));
            if (val >= 65 && val <= 90)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Accepts codes 33–96, which covers digits, uppercase letters and most punctuation but
        /// rejects lowercase letters, space and the characters from '{' upward.
        /// </summary>
        private void SoloMayusculas(object sender, TextCompositionEventArgs e)
        {
            var val = Convert.ToInt32(Convert.ToChar(e.Text));
            if (val >= 33 && val <= 96)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Checks every coordinate field independently and shows one message per problem. Fields
        /// out of range are cleared. The map request is sent only if, after those clears, all six
        /// coordinate fields and the hemisphere are filled. Example: latitude degrees "7" shows the
        /// 5° message and clears the box, so the final condition fails and nothing is sent.
        /// </summary>
        private void BtnVerificarClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Height is checked and cleared here but is not part of the final condition, so an
                // empty height does not block the request.
                if (txtAlturaEstructura.Text != string.Empty && Convert.ToDouble(txtAlturaEstructura.Text) > 6000)
                {
                    MessageBox.Show("La altura de la estructura no debe ser superior a 6000 m.", "Error altura de la estructura", MessageBoxButton.OK, MessageBoxImage.Error);
                    txtAlturaEstructura.Clear();
                }
                if (txtLatitudGrados.Text != string.Empty)
                {
                    // Latitude degrees are limited to 0–5 and longitude degrees (below) to 75–91.
                    // Latitude minutes allow up to 59.99, while longitude minutes stop at 59.
                    if (Convert.ToDouble (txtLatitudGrados.Text) > 5)
                {
                    MessageBox.Show("La latitud no debe ser superior a 5°", "Error Grados de la latitud", MessageBoxButton.OK, MessageBoxImage.Error);
                    txtLatitudGrados.Clear();
                }
                }
                else
                {
                    MessageBox.Show("El campo Grados de la latitud no debe estar vacío", "Error Grados de la latitud", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                if (txtLatitudMinutos.Text !=string.Empty)
                {
                    if ( Convert.ToDouble(txtLatitudMinutos.Text) > 59.99)
                    {
                        MessageBox.Show("La latitud no debe ser superior a 59'", "Error Minutos latitud", MessageBoxButton.OK, MessageBoxImage.Error);
                        txtLatitudMinutos.Clear();
                    }
                }
                else
                {
                    MessageBox.Show("El campo Minutos de la latitud no debe estar vacío", "Error Minutos latitud", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                if (txtLatitudSegundos.Text !=string.Empty)
                {
                    if (Convert.ToDouble(txtLatitudSegundos.Text) > 59.99)
                    {
                        MessageBox.Show("El campo Segundos de la latitud no debe ser superior a 59,99", "Error Segundos Latitud", MessageBoxButton.OK, MessageBoxImage.Error);
                        txtLatitudSegundos.Clear();
                    }
                }
                else
                {
                    MessageBox.Show("El campo Segundos de la latitud no debe estar vacío", "Error Segundos Latitud", MessageBoxButton.OK, MessageBoxImage.Error);
                }

                if (txtLongitudGrados.Text != string.Empty)
                {
                    if (Convert.ToDouble(txtLongitudGrados.Text) > 91 || Convert.ToDouble(txtLongitudGrados.Text) < 75)
                    {
                        MessageBox.Show("La longitud no debe ser superior a 91° ni inferior a 75°", "Error Grados Longitud", MessageBoxButton.OK, MessageBoxImage.Error);
                        txtLongitudGrados.Clear();
                    }
                }
                else
                {
                    MessageBox.Show("El campo Grados de la longitud no debe estar vacío", "Error Grados Longitud", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                if (txtLongitudMinutos.Text !=string.Empty)
                {
                    if (Convert.ToDouble(txtLongitudMinutos.Text) > 59)
                    {
                        MessageBox.Show("La longitud no debe ser superior a 59.99'", "Error Minutos Longitud", MessageBoxButton.OK, MessageBoxImage.Error);
                        txtLongitudMinutos.Clear();
                    }
                }
                else
                {
                    MessageBox.Show("El campo Minutos de la longitud no debe estar vacío");
                }
                if (txtLongitudSegundos.Text != string.Empty)
                {
                    if (Convert.ToDouble(txtLongitudSegundos.Text) > 59.99)
                    {
                        MessageBox.Show("El campo Segundos de la longitud no debe ser superior a 59.99", "Error Segundos Longitud", MessageBoxButton.OK, MessageBoxImage.Error);
                        txtLongitudSegundos.Clear();
                    }
                }
                else
                {
                    MessageBox.Show("El campo Segundos de la longitud no debe estar vacío", "Error Segundos Longitud", MessageBoxButton.OK, MessageBoxImage.Error);
                }

                if (cmbLatitud.Text  == string.Empty)
                {
                    MessageBox.Show("Por favor seleccione la ubicación de la Latitud Norte(N) o Sur(S)", "Seleccione N/S", MessageBoxButton.OK, MessageBoxImage.Error);
                }

                if (txtLatitudGrados.Text != string.Empty && txtLatitudMinutos.Text != string.Empty && txtLongitudGrados.Text != string.Empty 
                    && txtLongitudMinutos.Text != string.Empty && txtLongitudSegundos.Text != string.Empty && txtLatitudSegundos.Text != string.Empty && cmbLatitud.Text !=string.Empty)
                {
                    string convertirCoordenadas = ConvertirCoordenadas();
                    string uri = protocolo + direccionIP + "/ServicioTelratia.svc/ObtenerCoordenadas/" + convertirCoordenadas; 

                    _cliente.DownloadDataAsync(new Uri(uri));

                    Cursor = Cursors.Wait;

                    // A code shorter than four characters is treated as no structure lookup, so
                    // the location fields are cleared for the user to pick from the lists again.
                    if (txtCodigoEs.Text.Length < 4)
                    {
                        txtProvinciaEstructura.Text = "";
                        cmbParroquia.Text = "";
                        cmbCanton.Text = "";
                        txtLocalidad.Text = "";
                    }
                }
               

            }
            catch (Exception ex)
            {
                // The exception message is appended directly to the prompt with no separator.
                MessageBox.Show("Por favor ingrese correctamente las coordenadas" + ex.Message, "Error",MessageBoxButton.OK); 
            }
        }

        /// <summary>
        /// Converts the degree/minute/second fields to signed decimal degrees. Minutes are divided
        /// by 60 and seconds by 3600. Example: 1° 30' 36" S gives 1 + 0.5 + 0.01 = 1.51, negated to
        /// -1.51. Longitude is always negated, so 78° 30' 0" gives -78.5.
        /// </summary>
        private string ConvertirCoordenadas()
        {
            var minute = (double.Parse(_ayuda.ReemplazarCaracteres(txtLatitudMinutos.Text)) / 60);
            var second = double.Parse(_ayuda.ReemplazarCaracteres(txtLatitudSegundos.Text)) / 3600;
            var latitude = double.Parse(txtLatitudGrados.Text) + minute + second;
            // Only an exact "S" makes latitude negative, so an empty or any other hemisphere value
            // counts as north.
            if (cmbLatitud.Text == "S")
            {
                latitude *= -1;
            }

            var minute2 = (double.Parse(_ayuda.ReemplazarCaracteres(txtLongitudMinutos.Text)) / 60);
            var second2 = double.Parse(_ayuda.ReemplazarCaracteres(txtLongitudSegundos.Text)) / 3600;
            // Longitude is always made negative, which places every point west of Greenwich.
            var longitude = (double.Parse(txtLongitudGrados.Text) + minute2 + second2) * -1;

            // The doubles are concatenated using the current culture's number format before being
            // handed to _ayuda.Coordenadas, so with a comma decimal separator the raw text reads
            // like "-1,51,-78,5".
            string cordenadas = latitude + "," + longitude;

            return _ayuda.Coordenadas(cordenadas);
        }

        /// <summary>
        /// Opens the default browser on a map query. It uses the converted coordinates when the
        /// degree and minute fields and longitude seconds are filled, and a fixed country query
        /// otherwise. The hemisphere box is not part of this check, so an empty one produces a
        /// northern latitude.
        /// </summary>
        private void IrGoogleMaps(object sender, RoutedEventArgs e)
        {
            string url; 
            if (txtLatitudGrados.Text != string.Empty && txtLatitudMinutos.Text != string.Empty && txtLongitudGrados.Text != string.Empty 
                && txtLongitudMinutos.Text != string.Empty && txtLongitudSegundos.Text != string.Empty)
            {
                var stringCoords = ConvertirCoordenadas();
                url = @"https://maps.google.com/maps?q=" + stringCoords; 
                
            }
            else
            {
                url = @"https://maps.google.com/maps?q=Ecuador";
            }
            // Process.Start with a URL relies on the shell opening the default browser.
            Process.Start(url);
        }

        /// <summary>
        /// On load it hides the structure lookup button and the id labels, installs the certificate
        /// callback and shows the node-name field according to the flags in Persistencia.
        /// </summary>
        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            btnConsultarEstructura.Visibility = Visibility.Hidden;
            lblIdSitio.Visibility = Visibility.Hidden;
            lblTcsId.Visibility = Visibility.Hidden;
            lblNEstructura.Visibility = Visibility.Hidden;
 
            InitiateSSLTrust();

            if (Persistencia.mdba)
            {
                lblNombreNodo.Visibility = Visibility.Visible;
                txtNombreNodo.Visibility = Visibility.Visible;
            }
             
            // Checked after mdba, so when both flags are true the node-name field ends up hidden.
            if (Persistencia.mt)
            {
                lblNombreNodo.Visibility = Visibility.Hidden;
                txtNombreNodo.Visibility = Visibility.Hidden;
            } 
        }

        /// <summary>
        /// Sets a process-wide certificate callback on ServicePointManager, so it affects every
        /// WebClient in the process, not only this form's. The callback accepts a server
        /// certificate only when there are no SSL policy errors. Any exception while assigning it
        /// is ignored.
        /// </summary>
        public static void InitiateSSLTrust()
        {
            try
            {
                ServicePointManager.ServerCertificateValidationCallback =
                    delegate(
                        Object obj, X509Certificate certificate, X509Chain chain,
                        SslPolicyErrors errors)
                    {
                        return errors == SslPolicyErrors.None;
                    };
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Typing resets the background to white, clearing whatever highlight other code may have
        /// set on the field.
        /// </summary>
        private void txtAlturaEstructura_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtAlturaEstructura.Background = Brushes.White;
        }

        /// <summary>
        /// Locality and node name below are forced to uppercase as they change.
        /// </summary>
        private void txtLocalidad_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtLocalidad.Text = txtLocalidad.Text.ToUpper();
            txtLocalidad.Background = Brushes.White;
        }

        private void txtNombreNodo_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtNombreNodo.Text = txtNombreNodo.Text.ToUpper();
            txtNombreNodo.Background = Brushes.White;
        }

        private void txtLatitudGrados_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtLatitudGrados.Background = Brushes.White;
        }

        private void txtLatitudMinutos_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtLatitudMinutos.Background = Brushes.White;
        }

        private void txtLongitudGrados_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtLongitudGrados.Background = Brushes.White;
        }

        private void txtLongitudMinutos_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtLongitudMinutos.Background = Brushes.White;
        }

        private void txtLongitudSegundos_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtLongitudSegundos.Background = Brushes.White;
        }

        private void txtLatitudSegundos_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtLatitudSegundos.Background = Brushes.White;
        }

        private void cmbCanton_TextChanged(object sender, TextChangedEventArgs e)
        {
            cmbCanton.Background = Brushes.White;
        }

        /// <summary>
        /// Shows the lookup button once the code is longer than three characters. The
        /// RoutedEventArgs and TextCompositionEventArgs overloads below share this rule, so it can
        /// be wired to either kind of event.
        /// </summary>
        private void EvaluarCodigo(object sender, RoutedEventArgs e)
        {
            if (txtCodigoEs.Text.Length > 3) { 
                btnConsultarEstructura.Visibility = Visibility.Visible; 
            }
        }

        private void EvaluarCodigo(object sender, TextCompositionEventArgs e)
        {

            if (txtCodigoEs.Text.Length > 3)
            {
                btnConsultarEstructura.Visibility = Visibility.Visible;
            }
 
            }

        /// <summary>
        /// Key filter for the structure code that accepts only 'A'–'Z' and '0'–'9'. It reveals the
        /// lookup button only above four characters, a higher threshold than the &gt; 3 in
        /// EvaluarCodigo.
        /// </summary>
        private void EvaluarCodigos(object sender, TextCompositionEventArgs e)
        {
            int val = Convert.ToInt32(Convert.ToChar(e.Text));
            if (val >= 65 && val <= 90)
            {
                e.Handled = false;
            }
            else
                if (val >= 48 && val <= 57)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
            if (txtCodigoEs.Text.Length > 4)
            {
                btnConsultarEstructura.Visibility = Visibility.Visible;
            }

        }

        /// <summary>
        /// Requests the cantons of the selected province, using the item's ToString in the path,
        /// and clears the canton and parish text so that values from the old province don't remain.
        /// The wait cursor stays until MostrarCanton runs.
        /// </summary>
        private void CambiarProvincia(object sender, SelectionChangedEventArgs e)
        {
  
            string uriCantones = protocolo + direccionIP + "/ServicioTelratia.svc/Canton/" + txtProvinciaEstructura.SelectedItem;
            // Each province asks through a client of its own; MostrarCanton reads only the latest one's reply.
            _clienteCanton = new WebClient();
            _clienteCanton.DownloadDataCompleted += MostrarCanton;
            _clienteCanton.DownloadDataAsync(new Uri(uriCantones));
            cmbCanton.Text = string.Empty;
            cmbParroquia.Text = string.Empty;

         
            Cursor = Cursors.Wait;

        }
         

        /// <summary>
        /// Requests the parishes for the selected province and canton. It is skipped while no
        /// canton is selected, which is the case when MostrarCanton replaces the item list.
        /// </summary>
        private void CambiarCantones(object sender, SelectionChangedEventArgs e)
        {
            if (cmbCanton.SelectedValue !=null)
            {
                string uriParroquias = protocolo + direccionIP + "/ServicioTelratia.svc/Parroquia/" + txtProvinciaEstructura.SelectedItem + "/" + cmbCanton.SelectedItem;
              
                // Same pattern as the canton request: a fresh client per call, with
                // MostrarParroquia ignoring any sender but this latest one.
                _clienteParroquia = new WebClient();
                _clienteParroquia.DownloadDataCompleted += MostrarParroquia;
                _clienteParroquia.DownloadDataAsync(new Uri(uriParroquias));

                Cursor = Cursors.Wait;

            }
        }

        /// <summary>
        /// Focus-leaving normalizer for the seconds and height fields. '.' is first turned into
        /// ',', then seconds are reformatted by ValidarNumSegundos, height is capped at 6000, and
        /// finally any character other than digits, '.' or ',' clears the field. The order matters
        /// because ValidarNumSegundos splits on ',' only.
        /// </summary>
        private void CambiarPunto(object sender, RoutedEventArgs e)
        {
            txtLongitudSegundos.Text = txtLongitudSegundos.Text.Replace(".", ",");

            txtLatitudSegundos.Text = txtLatitudSegundos.Text.Replace(".", ",");
            if (txtLatitudSegundos.Text != string.Empty)
            {
                // An empty result means ValidarNumSegundos rejected the value and already showed
                // its message, so the field is cleared; otherwise the padded form such as "05,50"
                // replaces the text.
                var t = ValidarNumSegundos(txtLatitudSegundos.Text); 
                if (t == "")
                {
                    txtLatitudSegundos.Text = ""; 
                }
                else{
                    txtLatitudSegundos.Text =t;
                }
            }
            if (txtLongitudSegundos.Text != string.Empty)
            {
                var v = ValidarNumSegundos(txtLongitudSegundos.Text); 
                if (v == "")
                {
                    txtLongitudSegundos.Text = "";
                }
                else
                {
                    txtLongitudSegundos.Text = v;
                }

            }
            txtAlturaEstructura.Text = txtAlturaEstructura.Text.Replace(".", ",");

            try
            {
                if (txtAlturaEstructura.Text != string.Empty && Convert.ToDouble(txtAlturaEstructura.Text) > 6000)
                {
                    MessageBox.Show("La altura s.n.m. no debe ser superior a 6000 m.", "Error altura de la estructura", MessageBoxButton.OK, MessageBoxImage.Error);
                    txtAlturaEstructura.Clear();
                } 
            }
            catch (Exception)
            {
                MessageBox.Show("Ingrese un valor de altura correcto");
                txtAlturaEstructura.Clear();
                txtAlturaEstructura.Focus();
            }
             
            // ValidarSiesNumSec returns true for bad text, so these branches run when a character
            // other than a digit, '.' or ',' is present.
            if (txtLongitudSegundos.Text != string.Empty && ValidarSiesNumSec(txtLongitudSegundos.Text))
            {
                MessageBox.Show("Ingrese un número válido de Segundos", "Error Segundos", MessageBoxButton.OK, MessageBoxImage.Warning);
                txtLongitudSegundos.Text = "";
            } 
            if ( txtLatitudSegundos.Text != string.Empty && ValidarSiesNumSec(txtLatitudSegundos.Text))
            {
                MessageBox.Show("Ingrese un número válido de Segundos", "Error Segundos", MessageBoxButton.OK, MessageBoxImage.Warning);
                txtLatitudSegundos.Text = "";
            }

            if (txtAlturaEstructura.Text != string.Empty && ValidarSiesNumSec(txtAlturaEstructura.Text))
            {
                MessageBox.Show("Ingrese un número válido para la altura de la Estructura", "Error Altura", MessageBoxButton.OK, MessageBoxImage.Warning);
                txtAlturaEstructura.Text = "";
            }
        }

        /// <summary>
        /// Returns true (after warning) when the text contains any non-digit character. An empty
        /// string has no match and returns false.
        /// </summary>
        private bool ValidarSiesNum(string texto)
        {
            bool codigoerrado = false;
            if (System.Text.RegularExpressions.Regex.IsMatch(texto, "[^0-9]+"))
            {
                MessageBox.Show("Ingrese un número válido", "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                return codigoerrado = true;
            }
            return codigoerrado;
        }

        /// <summary>
        /// Returns true when the text contains any character other than a digit, '.' or ','. It
        /// shows no message; callers show their own.
        /// </summary>
        private bool ValidarSiesNumSec(string texto)
        {
            bool codigoerrado = false;
            if (System.Text.RegularExpressions.Regex.IsMatch(texto, "[^0-9.,]+"))
            {
                return codigoerrado = true;
            }
            return codigoerrado;
        }

        /// <summary>
        /// Left-pads latitude degrees to two digits ("3" → "03") and clears it with a warning when
        /// the value falls outside 0–5.
        /// </summary>
        private void txtLatitudGrados_LostFocus(object sender, RoutedEventArgs e)
        {
            
            int numero = 0;
            if (txtLatitudGrados.Text != string.Empty)
            {
                     // Padding happens before the range check, so a rejected value is cleared
                     // rather than left padded.
                     txtLatitudGrados.Text = txtLatitudGrados.Text.PadLeft(2, '0');
                    numero = Convert.ToInt16(txtLatitudGrados.Text);
                    if (numero < 0 || numero > 5)
                    {
                        MessageBox.Show("Ingrese un número entre 0 y 5 para los grados de latitud", "Error Grados Latitud", MessageBoxButton.OK, MessageBoxImage.Warning);
                        txtLatitudGrados.Text = "";
                    }
                    
                
            }
     
        }

        /// <summary>
        /// Pads minutes to two digits and then clears them when ValidarNumMinutos rejects them.
        /// Because that check also runs on an empty field, leaving the box empty shows the minutes
        /// warning too.
        /// </summary>
        private void txtLatitudMinutos_LostFocus(object sender, RoutedEventArgs e)
        {
            if (txtLatitudMinutos.Text != string.Empty)
            {
                    txtLatitudMinutos.Text = txtLatitudMinutos.Text.PadLeft(2, '0');
                  
            }
            

            if (ValidarNumMinutos(txtLatitudMinutos.Text))
            {
                txtLatitudMinutos.Text = "";
            }
        }

        /// <summary>
        /// Same padding and range handling as latitude degrees, with the allowed range 75–91.
        /// </summary>
        private void txtLongitudGrados_LostFocus(object sender, RoutedEventArgs e)
        {
             
            int numero=0;
            if (txtLongitudGrados.Text != string.Empty)
            { 
                
                    txtLongitudGrados.Text = txtLongitudGrados.Text.PadLeft(2, '0');
                    numero = Convert.ToInt16(txtLongitudGrados.Text);
                    if (numero < 75 || numero > 91)
                    {
                        MessageBox.Show("Ingrese un número entre 75 y 91 para los grados de longitud", "Error Grados Longitud", MessageBoxButton.OK, MessageBoxImage.Warning);
                        txtLongitudGrados.Text = "";
                    }
                
            }
        }

        private void txtLongitudMinutos_LostFocus(object sender, RoutedEventArgs e)
        {
            if (txtLongitudMinutos.Text != string.Empty)
            {
                txtLongitudMinutos.Text = txtLongitudMinutos.Text.PadLeft(2, '0');
            }
            if (ValidarNumMinutos(txtLongitudMinutos.Text))
            {
                txtLongitudMinutos.Text = "";
            }

        }

        /// <summary>
        /// Starts the province list download. Errors raised while building or starting the request
        /// are shown with the exception's full text.
        /// </summary>
        private void cnsProvincias()
        {
            try
            {
                Cursor = Cursors.Wait;
                string uriProvincias = protocolo + direccionIP + "/ServicioTelratia.svc/Provincia";
                _clienteProvincia.DownloadDataAsync(new Uri(uriProvincias));

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Source + " " + ex, "Error de conexión", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Turns the province reply into the province combo's item list, one entry per
        /// quote-comma-quote separated field. An empty reply yields a single empty entry.
        /// </summary>
        private void MostrarProvincia(object sender, DownloadDataCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                Cursor = Cursors.Arrow;
                var lstProvincia = new List<string>();
                _readerProvincia = new StreamReader(new MemoryStream(e.Result));
                string respuesta = _readerProvincia.ReadToEnd();
                string[] partes = respuesta.Split(new[] { "\",\"" }, StringSplitOptions.None);

                for (int i = 0; i < partes.Length; i++)
                {
                    lstProvincia.Add(_ayuda.RemoverCaracteres(partes[i]));
                }

                txtProvinciaEstructura.ItemsSource = lstProvincia;

            }
            else
            {
                Cursor = Cursors.Arrow;
                MessageBox.Show("Problema de conección intente más tarde, si el error persiste consulte con la JALLEVIK", "Error de Conección", MessageBoxButton.OK, MessageBoxImage.Question);
            }
        }

        /// <summary>
        /// Builds the canton list the same way as provinces. The sender check drops replies from
        /// superseded clients, so a slow reply for an earlier province cannot overwrite the list.
        /// </summary>
        private void MostrarCanton(object sender, DownloadDataCompletedEventArgs e)
        {
            if (sender != _clienteCanton) return;
            if (e.Error == null)
            {
                Cursor = Cursors.Arrow;
                _readerCanton = new StreamReader(new MemoryStream(e.Result));
                string respuesta = _readerCanton.ReadToEnd();
                var lstCanton = new List<string>();

                string[] partes = respuesta.Split(new[] { "\",\"" }, StringSplitOptions.None);

                for (int i = 0; i < partes.Length; i++)
                {
                    lstCanton.Add(_ayuda.RemoverCaracteres(partes[i]));
                }

                cmbCanton.ItemsSource = lstCanton;
               
            }
            else
            {
                Cursor = Cursors.Arrow;
                MessageBox.Show("Problema de conección intente más tarde, si el error persiste consulte con la JALLEVIK", "Error de Conección", MessageBoxButton.OK, MessageBoxImage.Question);
            }
        }

        /// <summary>
        /// Builds the parish list like MostrarCanton and ignores replies from any client except the
        /// current _clienteParroquia.
        /// </summary>
        private void MostrarParroquia(object sender, DownloadDataCompletedEventArgs e)
        {
            if (sender != _clienteParroquia) return;
            if (e.Error == null)
            {
                Cursor = Cursors.Arrow;
                _readerParroquia = new StreamReader(new MemoryStream(e.Result));
                string respuesta = _readerParroquia.ReadToEnd();
                var lstParroquia = new List<string>();

                string[] partes = respuesta.Split(new[] { "\",\"" }, StringSplitOptions.None);

                for (int i = 0; i < partes.Length; i++)
                {
                    lstParroquia.Add(_ayuda.RemoverCaracteres(partes[i]));
                }

                cmbParroquia.ItemsSource = lstParroquia;
              
            }
            else
            {
                Cursor = Cursors.Arrow;
                MessageBox.Show("Problema de conección intente más tarde, si el error persiste consulte con la JALLEVIK", "Error de Conección", MessageBoxButton.OK, MessageBoxImage.Question);
            }
        }
        /// <summary>
        /// Returns true (after warning) when no two-character run of a digit 0–5 followed by any
        /// digit appears in the text. The pattern is unanchored, so "07" and "45" pass, "7" fails
        /// unless padded first, "60" fails, and an empty string fails.
        /// </summary>
        private bool ValidarNumMinutos(string texto)
        {
            bool codigoerrado = false;
            
            if (!System.Text.RegularExpressions.Regex.IsMatch(texto,"[0-5][0-9]"))
            {
                MessageBox.Show("Ingrese un número válido entre 0 y 59", "Error Minutos", MessageBoxButton.OK, MessageBoxImage.Warning);
                return codigoerrado = true;
            }
            return codigoerrado;
        }

       
       /// <summary>
       /// Validates seconds text and returns it normalized as two integer digits, a comma and two
       /// decimal digits, or "" after a warning. Example, with a comma-decimal culture: "5,5"
       /// parses to 5.5 and splits into "5" and "5", which gives "05,50". "30" gives "30,00".
       /// "12,345" fails because 345 &gt; 99.
       /// </summary>
       private  string  ValidarNumSegundos(string texto)
        {
            string resultado = "";
            double numSegundos;
            string decimales;
            // Double.TryParse uses the current culture; the 59.99 ceiling is checked before any
            // reformatting.
            if (!Double.TryParse(texto, out numSegundos) || numSegundos > 59.99)
            {
                MessageBox.Show("Ingrese un número válido de Segundos. Valor máximo permitido 59,99 ", "Error Segundos", MessageBoxButton.OK, MessageBoxImage.Warning);
                resultado ="";
                return resultado ;  
            }
            if (texto !=string.Empty)
            {
                // Only ',' is treated as the decimal separator here, which is why CambiarPunto
                // swaps '.' for ',' before calling this.
                string[] partes = texto.Split(new[] { "," }, StringSplitOptions.None);
                if (partes.Length > 1 && partes[1] != string.Empty)
                {
                    if (Convert.ToDouble(partes[1]) > 99)
                    {
                        MessageBox.Show("Ingrese un número válido de Segundos. Valor Decimal No debe superar ,99", "Error Segundos", MessageBoxButton.OK, MessageBoxImage.Warning);
                        resultado = "";
                        return resultado;
                    }
                    else { decimales = partes[1].PadRight(2, '0'); }

                }
                else
                {
                    decimales = ("00");
                }
                   // A single decimal digit is right-padded ("5" → "50"), so ",5" is read as half
                   // a second rather than five hundredths.
                   resultado=partes[0].PadLeft(2,'0') + "," + decimales; 
                }
           return  resultado ; 
            }

        /// <summary>
        /// Key filter that drops any typed text containing a character outside ASCII letters and
        /// digits.
        /// </summary>
        private void SoloAlfanumerico(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[^a-zA-Z0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }


            

    }
}
