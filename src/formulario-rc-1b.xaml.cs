/*
 * Drives the RC-1B window. Each Consultar button starts an asynchronous download on its own
 * WebClient, and the matching completion handler splits the first line of the reply, fills the
 * boxes and locks the ones that received a value. Comparar copies every control into _objeto1B,
 * and both Guardar and the close prompt make that object the only entry of Persistencia.Lista1B,
 * which Load reads back the next time the window opens. Validation reads that stored entry rather
 * than the boxes, so a field counts as filled only after it has been saved. Keystroke filters and
 * focus-loss checks limit what each box accepts, and the TextChanged handlers clear the yellow
 * marks that validation leaves.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using App_Escritorio.Clases;

namespace App_Escritorio
{
    /// <summary>
    /// Lógica de interacción para formulario-rc-1b.xaml
    /// </summary>
    public partial class FormularioRc_1B
    {
        #region Campos

        /// <summary>
        /// Working copy of the form. Comparar creates it on first use when Load found nothing
        /// saved; otherwise Load builds it as a separate copy of the stored entry. Guardar stores
        /// a copy of it; only a Yes on closing stores this instance itself.
        /// </summary>
        private Clase_1B _objeto1B;
        private readonly WebClient ClienteProfesional = new WebClient();
        /// <summary>
        /// One client per request kind. A WebClient runs only one operation at a time, so separate
        /// instances let a RUC, a CI and a procedure lookup be in flight together.
        /// </summary>
        private readonly WebClient ClienteRuc = new WebClient();
        private readonly WebClient ClientePersonaNatural = new WebClient();
        private readonly WebClient ClienteNumeroFechaTramite = new WebClient();
        private StreamReader ReaderProfesional;
        private StreamReader ReaderRuc;
        private StreamReader ReaderPersonaNatural;
        private StreamReader ReaderNumeroFechaTramite;
        private readonly Funciones _ayudas = new Funciones();
        /// <summary>
        /// Surname words from the last RUC reply. The field is not reset between lookups, so a
        /// reply with a blank surname piece leaves the previous split in place; the blank check in
        /// MostrarRuc then empties both surname boxes anyway.
        /// </summary>
        private string[] _apellidos;
        /// <summary>
        /// Both settings are placed directly in front of the service path with no separator added.
        /// _protocolo must therefore include the scheme and its separator, and _direccionIp must
        /// hold the host without a trailing slash.
        /// </summary>
        private readonly string _direccionIp = ConfigurationSettings.AppSettings["direccionIP"];
        private readonly string _protocolo = ConfigurationSettings.AppSettings["protocolo"];

        #endregion

        #region Constructores

        /// <summary>
        /// The completion events are hooked once here. The downloads are started from the UI
        /// thread, so WebClient raises these events through the WPF synchronization context and the
        /// handlers can touch controls directly.
        /// </summary>
        public FormularioRc_1B()
        {
            InitializeComponent();
            ClienteRuc.DownloadDataCompleted += MostrarRuc;
            ClientePersonaNatural.DownloadDataCompleted += MostrarNatural;
            ClienteNumeroFechaTramite.DownloadDataCompleted += NumeroFechaTramite;
        }

        #endregion
        /// <summary>
        /// Installs a certificate callback on ServicePointManager that accepts a server certificate
        /// only when the policy check reported no errors. The callback is process-wide, so it
        /// applies to every HTTPS request in the application domain, not only to this form's
        /// clients. Load calls it each time the window opens.
        /// </summary>
        public static void InitiateSSLTrust()
        {
            try
            {
                ServicePointManager.ServerCertificateValidationCallback = (remitente, certificado, cadena, errores) => errores == SslPolicyErrors.None;
            }
            catch (Exception)
            { }
        }
        private void BtnRucClick(object sender, RoutedEventArgs e)
        {
            // The length is read before the empty check but used only afterwards, for the switch
            // below.
            int longitud = txtRuc.Text.Length;
            if (txtRuc.Text == string.Empty)
            {
                MessageBox.Show("El campo de Ruc/CI debe ser llenado", "Advertencia RUC", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            // Only lengths 10 and 13 reach the service. Any other length, for example 11, shows
            // the warning, clears the company and representative fields and empties the box.
            switch (longitud)
            {
                case 10:
                case 13:
                    // A 13-character value is looked up as a RUC. The representative section and
                    // the activity box are enabled because ValidarRUC requires them.
                    if (longitud == 13)
                    {
                        try
                        {

                            // The typed text becomes the last path segment as it stands.
                            // EvaluarNumeros lets only digits and '-' be typed into this box.
                            string dirWeb = _protocolo + _direccionIp + "/ServicioTelratia.svc/ObtenerRuc/" + txtRuc.Text;
                            // Starting a second download while this client is still busy throws;
                            // the empty catch around the call absorbs that, and the click then has
                            // no effect.
                            ClienteRuc.DownloadDataAsync(new Uri(dirWeb));
                            // The wait cursor is set after the request starts and is reset to the
                            // arrow by MostrarRuc on both its success branch and its error branch.
                            Cursor = Cursors.Wait;
                            cvRepresentante.IsEnabled = true;
                            txtActividadEmpresa.IsEnabled = true;
                        }
                        catch (Exception)
                        { }
                    }
                    else if (longitud == 10)
                    {
                        try
                        {

                            // A 10-character value is looked up as a personal ID. The
                            // representative section and the activity box are disabled because
                            // ValidarCI checks neither of them.
                            string dirWeb = _protocolo + _direccionIp + "/ServicioTelratia.svc/PersonaNatural/" + txtRuc.Text;
                            ClientePersonaNatural.DownloadDataAsync(new Uri(dirWeb));
                            Cursor = Cursors.Wait;
                            cvRepresentante.IsEnabled = false;
                            txtActividadEmpresa.IsEnabled = false;
                        }
                        catch (Exception)
                        { }
                    }
                    break;
                default:
                    MessageBox.Show("El campo debe contener 10 dígitos si es CI y 13 si es un RUC", "Advertencia", MessageBoxButton.OK, MessageBoxImage.Hand);
                    // LimpiarEmpresa empties the boxes and enables them again.
                    LimpiarEmpresa();
                    txtRuc.Text = string.Empty;
                    break;
            }
        }

        /// <summary>
        /// Encodes the UTF-8 bytes of the text as Base64. For example, "AB" gives the bytes 0x41
        /// 0x42 and the string "QUI=". An empty string gives an empty result.
        /// </summary>
        public static string Base64Encode(string plainText)
        {
            var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
            return Convert.ToBase64String(plainTextBytes);
        }

        private void BtnConsultarFechaClick(object sender, RoutedEventArgs e)
        {
            if (txtCodigoSolicitud.Text == string.Empty)
            {
                MessageBox.Show("El campo del Código de la Solicitud debe ser llenado", "Advertencia", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            try
            {
                // The request code is sent Base64-encoded as the last path segment, so any
                // character the user typed reaches the service in that form. The reply is handled
                // by NumeroFechaTramite.
                string dirWeb = _protocolo + _direccionIp + "/ServicioTelratia.svc/ConsultaTramite/" + Base64Encode(txtCodigoSolicitud.Text);

                ClienteNumeroFechaTramite.DownloadDataAsync(new Uri(dirWeb));
                Cursor = Cursors.Wait;
            }
            catch (Exception ex)
            {
                // Exceptions raised while building the Uri or starting the download, such as the
                // client still being busy with a previous lookup, are shown in full together with
                // their source.
                MessageBox.Show(ex.Source + " " + ex.ToString(), "Error de conexión", MessageBoxButton.OK, MessageBoxImage.Hand);

            }
        }

        /// <summary>
        /// Handles the RUC reply. Only the first line is read, and it is split on the
        /// three-character separator quote-comma-quote, so a line shaped "a","b","c" gives pieces
        /// whose first and last still carry the outer quote. Each piece passes through
        /// _ayudas.RemoverCaracteres before it is displayed. Pieces 0 to 12 map in order to the two
        /// hidden labels, the six company boxes, and the representative's names, surnames, CI,
        /// position and mail.
        /// </summary>
        private void MostrarRuc(object sender, DownloadDataCompletedEventArgs e)
        {
            try
            {
                // e.Result is read only when e.Error is null, because reading it after a failed
                // download throws.
                if (e.Error == null)
                {
                    // Clears the results of any previous lookup before filling, so fewer values in
                    // this reply cannot mix with old ones.
                    LimpiarEmpresa();
                    Cursor = Cursors.Arrow;
                    ReaderRuc = new StreamReader(new MemoryStream(e.Result));
                    string dato = ReaderRuc.ReadLine();
                    if (dato != string.Empty)
                    {
                        var campos = dato.Split(new[] { "\",\"" }, StringSplitOptions.None);
                        // A reply that does not split at all is treated as having no record and
                        // goes to the else branch. A longer reply is read up to piece 12; if it
                        // has fewer pieces, the index throws, and the outer catch shows the error
                        // and empties txtRuc.
                        if (campos.Length > 1)
                        {
                            lblidConsecionario.Content = _ayudas.RemoverCaracteres(string.Format("{0}", campos[0]));
                            lbladManNumber.Content = _ayudas.RemoverCaracteres(string.Format("{0}", campos[1]));
                            txtNombreEmpresa.Text = _ayudas.RemoverCaracteres(string.Format("{0}", campos[2]));
                            // Every box filled from the service is disabled so that its value
                            // cannot be edited, while a box left empty stays enabled for manual
                            // entry. The same pattern repeats for each field below.
                            if (txtNombreEmpresa.Text != "")
                            {
                                txtNombreEmpresa.IsEnabled = false;
                            }
                            txtDireccion.Text = _ayudas.RemoverCaracteres(string.Format("{0}", campos[3]));
                            if (txtDireccion.Text != "")
                            {
                                txtDireccion.IsEnabled = false;
                            }
                            txtCiudad.Text = _ayudas.RemoverCaracteres(string.Format("{0}", campos[4]));
                            if (txtCiudad.Text != "")
                            {
                                txtCiudad.IsEnabled = false;
                            }
                            txtProvinciaEmpresa.Text = _ayudas.RemoverCaracteres(string.Format("{0}", campos[5]));
                            if (txtProvinciaEmpresa.Text != "")
                            {
                                txtProvinciaEmpresa.IsEnabled = false;
                            }
                            txtTelefono.Text = _ayudas.RemoverCaracteres(string.Format("{0}", campos[6]));
                            if (txtTelefono.Text != "")
                            {
                                txtTelefono.IsEnabled = false;
                            }
                            txtMailEmpresa.Text = _ayudas.RemoverCaracteres(string.Format("{0}", campos[7]));
                            if (txtMailEmpresa.Text != "")
                            {
                                txtMailEmpresa.IsEnabled = false;
                            }
                            // Piece 9 holds all the representative's surnames, separated by
                            // spaces.
                            if (campos[9] != string.Empty)
                            {
                                _apellidos = string.Format("{0}", campos[9]).Split(' ');
                            }
                            txtNombreRepresentanteLegal.Text = _ayudas.RemoverCaracteres(string.Format("{0}", campos[8]));
                            // With three words, a word of at most three characters is kept
                            // together with its neighbour. "AB CDEF GHIJ" gives paternal "AB CDEF"
                            // and maternal "GHIJ"; "CDEF AB GHIJ" gives paternal "CDEF" and
                            // maternal "AB GHIJ". When both of the first two words are short, the
                            // second test runs last and its split wins. When neither is short, and
                            // for four or more words, no surname box is filled.
                            if (_apellidos != null && _apellidos.Length == 3)
                            {
                                if (_apellidos[0].Length <= 3)
                                {
                                    txtApellidoPaternoRepresentanteLegal.Text = _ayudas.RemoverCaracteres(_apellidos[0] + " " + _apellidos[1]);
                                    txtApellidoMaternoRepresentanteLegal.Text = _ayudas.RemoverCaracteres(_apellidos[2]);
                                }
                                if (_apellidos[1].Length <= 3)
                                {
                                    txtApellidoPaternoRepresentanteLegal.Text = _ayudas.RemoverCaracteres(_apellidos[0]);
                                    txtApellidoMaternoRepresentanteLegal.Text = _ayudas.RemoverCaracteres(_apellidos[1] + " " + _apellidos[2]);
                                }
                            }
                            // Two words map one to one. A single word fills only the paternal box.
                            if (_apellidos != null && _apellidos.Length == 2)
                            {
                                txtApellidoPaternoRepresentanteLegal.Text = _ayudas.RemoverCaracteres(_apellidos[0]);
                                txtApellidoMaternoRepresentanteLegal.Text = _ayudas.RemoverCaracteres(_apellidos[1]);
                            }
                            if (_apellidos != null && _apellidos.Length == 1)
                            {
                                txtApellidoPaternoRepresentanteLegal.Text = _ayudas.RemoverCaracteres(_apellidos[0]);
                            }
                            txtCIRepresentanteLegal.Text = _ayudas.RemoverCaracteres(string.Format("{0}", campos[10]));
                            txtCargoRepresentanteLegal.Text = _ayudas.RemoverCaracteres(string.Format("{0}", campos[11]));
                            txtMailRepresentanteLegal.Text = _ayudas.RemoverCaracteres(string.Format("{0}", campos[12]));

                            // A blank surname piece empties both surname boxes, overriding any
                            // split kept in _apellidos from an earlier reply, and shows a warning.
                            if (campos[9] == string.Empty)
                            {
                                txtApellidoPaternoRepresentanteLegal.Text = string.Empty;
                                txtApellidoMaternoRepresentanteLegal.Text = string.Empty;
                                MessageBox.Show("Es probable que no se registren datos de representante legal.", "Verificar Información", MessageBoxButton.OK, MessageBoxImage.Warning);
                            }

                            // The representative boxes are locked only after the surname logic has
                            // run, so each lock reflects the final text, including the clearing
                            // just above.
                            if (txtNombreRepresentanteLegal.Text != "")
                            {
                                txtNombreRepresentanteLegal.IsEnabled = false;
                            }
                            if (txtApellidoMaternoRepresentanteLegal.Text != "")
                            {
                                txtApellidoMaternoRepresentanteLegal.IsEnabled = false;
                            }
                            if (txtApellidoPaternoRepresentanteLegal.Text != "")
                            {
                                txtApellidoPaternoRepresentanteLegal.IsEnabled = false;
                            }
                            if (txtCargoRepresentanteLegal.Text != "")
                            {
                                txtCargoRepresentanteLegal.IsEnabled = false;
                            }
                            if (txtCIRepresentanteLegal.Text != "")
                            {
                                txtCIRepresentanteLegal.IsEnabled = false;
                            }
                            if (txtMailRepresentanteLegal.Text != "")
                            {
                                txtMailRepresentanteLegal.IsEnabled = false;
                            }
                        }
                        else
                        {
                            // Reached when the reply did not split at all. The boxes are cleared
                            // again, and the user is pointed to the web page for entering the
                            // data.
                            MessageBox.Show("No se encontró registros para este RUC, ingrese los datos correspondientes a esta Empresa en la página web de la JALLEVIK ", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                            LimpiarEmpresa();
                        }
                    }
                }
                else
                {
                    // The cursor is reset here too; otherwise it would stay on wait after a failed
                    // download.
                    Cursor = Cursors.Arrow;
                    MessageBox.Show("Problema de conexión intente más tarde, si el error persiste consulte con la JALLEVIK", "Error de Conexión", MessageBoxButton.OK, MessageBoxImage.Question);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Source + " " + ex.ToString(), "Error de conexión", MessageBoxButton.OK, MessageBoxImage.Hand);
                txtRuc.Text = "";
            }
        }

        /// <summary>
        /// Handles the personal-ID reply. The line format and separator are the same as in
        /// MostrarRuc, but only pieces 0 to 7 are read: the two hidden labels and the company
        /// block. The representative section is disabled for a CI. The locking rule is also the
        /// same: filled boxes are disabled and empty ones stay editable.
        /// </summary>
        private void MostrarNatural(object sender, DownloadDataCompletedEventArgs e)
        {
            try
            {
                if (e.Error == null)
                {
                    // LimpiarEmpresa also empties the representative boxes, so leftovers from an
                    // earlier RUC lookup are removed even though this reply carries no
                    // representative data.
                    LimpiarEmpresa();
                    Cursor = Cursors.Arrow;
                    ReaderPersonaNatural = new StreamReader(new MemoryStream(e.Result));
                    string dato = ReaderPersonaNatural.ReadLine();
                    if (dato != string.Empty)
                    {
                        var campos = dato.Split(new[] { "\",\"" }, StringSplitOptions.None);
                        if (campos.Length > 1)
                        {
                            lblidConsecionario.Content = _ayudas.RemoverCaracteres(string.Format("{0}", campos[0]));
                            lbladManNumber.Content = _ayudas.RemoverCaracteres(string.Format("{0}", campos[1]));
                            txtNombreEmpresa.Text = _ayudas.RemoverCaracteres(string.Format("{0}", campos[2]));
                            if (txtNombreEmpresa.Text != "")
                            {
                                txtNombreEmpresa.IsEnabled = false;
                            }
                            txtDireccion.Text = _ayudas.RemoverCaracteres(string.Format("{0}", campos[3]));
                            if (txtDireccion.Text != "")
                            {
                                txtDireccion.IsEnabled = false;
                            }
                            txtCiudad.Text = _ayudas.RemoverCaracteres(string.Format("{0}", campos[4]));
                            if (txtCiudad.Text != "")
                            {
                                txtCiudad.IsEnabled = false;
                            }
                            txtProvinciaEmpresa.Text = _ayudas.RemoverCaracteres(string.Format("{0}", campos[5]));
                            if (txtProvinciaEmpresa.Text != "")
                            {
                                txtProvinciaEmpresa.IsEnabled = false;
                            }
                            txtTelefono.Text = _ayudas.RemoverCaracteres(string.Format("{0}", campos[6]));
                            if (txtTelefono.Text != "")
                            {
                                txtTelefono.IsEnabled = false;
                            }
                            txtMailEmpresa.Text = _ayudas.RemoverCaracteres(string.Format("{0}", campos[7]));
                            if (txtMailEmpresa.Text != "")
                            {
                                txtMailEmpresa.IsEnabled = false;
                            }
                        }
                        else
                        {
                            MessageBox.Show("No se encontraron registros para esta cédula, ingrese los datos correspondientes a esta Persona en la página web de la JALLEVIK ", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                            LimpiarEmpresa();
                        }
                    }
                }
                else
                {
                    Cursor = Cursors.Arrow;
                    MessageBox.Show("Problema de conexión intente más tarde, si el error persiste consulte con la JALLEVIK", "Error de Conexión", MessageBoxButton.OK, MessageBoxImage.Question);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Source + " " + ex.ToString(), "Error de conexión", MessageBoxButton.OK, MessageBoxImage.Hand);
                txtRuc.Text = "";
            }
        }

        /// <summary>
        /// Handles the procedure reply. Unlike the other two handlers, the first line is split on a
        /// plain comma, with piece 0 as the procedure number and piece 1 as the date. Nothing is
        /// cleared first, so a reply with no record leaves the previous number and date in place.
        /// </summary>
        private void NumeroFechaTramite(object sender, DownloadDataCompletedEventArgs e)
        {
            try
            {
                if (e.Error == null)
                {
                    Cursor = Cursors.Arrow;
                    ReaderNumeroFechaTramite = new StreamReader(new MemoryStream(e.Result));
                    string dato = ReaderNumeroFechaTramite.ReadLine();
                    if (dato != string.Empty)
                    {
                        var campos = dato.Split(new[] { "," }, StringSplitOptions.None);
                        if (campos.Length > 1)
                        {
                            txtNumeroTramite.Text = _ayudas.RemoverCaracteres(string.Format("{0}", campos[0]));
                            if (txtNumeroTramite.Text != "")
                            {
                                txtNumeroTramite.IsEnabled = false;
                            }

                            var pattern = new[] { " " };
                            // Keeps the text before the first space of the cleaned piece, removes
                            // every '/', turns '\' into '-', and splits on '-'. The next line
                            // reorders the three parts as third-first-second, so a first token
                            // "A-B-C" is shown as "C-A-B".
                            var fecha = _ayudas.RemoverCaracteres(string.Format("{0}", campos[1])).Split(pattern, StringSplitOptions.None)[0].Replace("/","").Replace("\\", "-");
                            var partesFecha = fecha.Split(new[] { "-" }, StringSplitOptions.None);
                            string fechaFormateada = partesFecha[2] + "-" + partesFecha[0] + "-" + partesFecha[1];
                            txtFechaTramite.Text = fechaFormateada;
                            // fechaFormateada always contains two hyphens, so this test always
                            // passes and the date box is always locked.
                            if (txtFechaTramite.Text != "")
                            {
                                txtFechaTramite.IsEnabled = false;
                            }
                        }
                        else
                        {
                            MessageBox.Show("No se encontraron registros", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                    }
                }
                else
                {
                    Cursor = Cursors.Arrow;
                    MessageBox.Show("Problema de conexión intente más tarde, si el error persiste consulte con la JALLEVIK", "Error de Conexión", MessageBoxButton.OK, MessageBoxImage.Question);
                }
            }
            catch (Exception ex)
            {
                // The error is shown in full, and the RUC/CI box is emptied, as in the other two
                // handlers.
                MessageBox.Show(ex.Source + " " + ex.ToString(), "Error de conexión", MessageBoxButton.OK, MessageBoxImage.Hand);
                txtRuc.Text = "";
            }
        }
        #region Eventos 
        private void CmbObjetoSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Index 1 or 2 (Renovación, Modificación) shows the Tomo / Fojas row, and index 0
            // (Registro) hides it. With no selection (-1), the visibility is left as it was. Load
            // hides the row first and then restores cmbObjeto, so a saved renewal or modification
            // brings the row back through this handler when the restored text changes the
            // selection.
            if (cmbObjeto.SelectedIndex == 1 || cmbObjeto.SelectedIndex == 2)
            {
                lblTomoFojas.Visibility = Visibility.Visible;
                txtTomoFojas.Visibility = Visibility.Visible;
            }
            if (cmbObjeto.SelectedIndex == 0)
            {
                lblTomoFojas.Visibility = Visibility.Hidden;
                txtTomoFojas.Visibility = Visibility.Hidden;
            }
        }

        private void BtnGuardarClick(object sender, RoutedEventArgs e)
        {
            // Comparar first refreshes _objeto1B from the controls, so the checks below see the
            // current screen.
            Comparar();
            // A save needs at least one of RUC, use type, request object, activity or
            // representative names to be non-empty. When all five are empty, nothing happens and
            // Guardar stays as it is.
            if (_objeto1B.Ruc != string.Empty || _objeto1B.TipoUso != string.Empty || _objeto1B.ObjetoSolicitud != string.Empty || _objeto1B.ActividadEmpresa != string.Empty || _objeto1B.NombresRepresentanteLegal != string.Empty)
            {
                if (_objeto1B.HaCambiado)
                {
                    // Replaces the list contents instead of appending, so the session always holds
                    // at most one RC-1B entry.
                    Persistencia.Lista1B.Clear();
                    Persistencia.Lista1B.Add(Persistencia.Copia(_objeto1B));
                    // Lista1B[0] is a copy of _objeto1B, so later edits reach only the working copy;
                    // both flags are cleared. ActivarBtnGuardar enables Guardar again once HaCambiado reads true.
                    Persistencia.Lista1B[0].HaCambiado = false;
                    _objeto1B.HaCambiado = false;
                    MessageBox.Show("Formulario RC-1B guardado", "Formulario RC-1B", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                // Runs after any attempt with a key field filled, even when nothing had changed,
                // so Validar becomes available.
                btnGuardar.IsEnabled = false;
                btnValidar.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Empties the hidden labels and every box a lookup can fill, for the company and the
        /// representative alike, and enables those boxes again so that a value the next reply leaves
        /// out can be typed in. The activity, RUC, request and procedure boxes are left untouched.
        /// </summary>
        private void LimpiarEmpresa()
        {
            lblidConsecionario.Content = string.Empty;
            lbladManNumber.Content = string.Empty;
            txtNombreEmpresa.Text = string.Empty;
            txtProvinciaEmpresa.Text = string.Empty;
            txtCiudad.Text = string.Empty;
            txtDireccion.Text = string.Empty;
            txtTelefono.Text = string.Empty;
            txtMailEmpresa.Text = string.Empty;
            txtNombreRepresentanteLegal.Text = string.Empty;
            txtApellidoPaternoRepresentanteLegal.Text = string.Empty;
            txtApellidoMaternoRepresentanteLegal.Text = string.Empty;
            txtMailRepresentanteLegal.Text = string.Empty;
            txtCIRepresentanteLegal.Text = string.Empty;
            txtCargoRepresentanteLegal.Text = string.Empty;
            txtNombreEmpresa.IsEnabled = txtProvinciaEmpresa.IsEnabled = txtCiudad.IsEnabled = txtDireccion.IsEnabled = true;
            txtTelefono.IsEnabled = txtMailEmpresa.IsEnabled = txtNombreRepresentanteLegal.IsEnabled = true;
            txtApellidoPaternoRepresentanteLegal.IsEnabled = txtApellidoMaternoRepresentanteLegal.IsEnabled = true;
            txtMailRepresentanteLegal.IsEnabled = txtCIRepresentanteLegal.IsEnabled = txtCargoRepresentanteLegal.IsEnabled = true;
        }

        /// <summary>
        /// Runs on every mouse entry into the window grid through ActivarBtn, so Comparar is called
        /// often. This path only ever enables Guardar; it never disables it.
        /// </summary>
        private void ActivarBtnGuardar()
        {
            Comparar();
            if (_objeto1B.HaCambiado)
            {
                btnGuardar.IsEnabled = true;
            }
        }

        /// <summary>
        /// Keystroke filter for RUC/CI, the representative CI and the phone. Only ASCII codes 48–57
        /// (digits) and 45 ('-') pass; any other character is marked handled and never reaches the
        /// box, so typing 'A' (65) is dropped. The handler reads e.Text as a single character.
        /// </summary>
        private void EvaluarNumeros(object sender, TextCompositionEventArgs e)
        {
            int c = System.Convert.ToInt32(System.Convert.ToChar(e.Text));
            if ((c >= 48 && c <= 57) || c == 45)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
            // The caps are set on every keystroke in any of the three boxes, so they are in force
            // once the user has typed in one of them: 13 characters for RUC/CI, and 10 for the
            // representative CI and the phone. MaxLength limits only user input, not text set from
            // code.
            txtRuc.MaxLength = 13;
            txtCIRepresentanteLegal.MaxLength = 10;
            txtTelefono.MaxLength = 10;
        }

        /// <summary>
        /// Only uppercase A–Z (65–90) and digits (48–57) pass. Lowercase letters, accented letters
        /// and the space (32) are rejected, so a two-word position cannot be typed with a space
        /// between the words.
        /// </summary>
        private void EvaluarPalabrasNumeros(object sender, TextCompositionEventArgs e)
        {
            int c = Convert.ToInt32(Convert.ToChar(e.Text));
            if ((c >= 65 && c <= 90)
                || (c >= 48 && c <= 57))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        private void EvaluarPalabras(object sender, TextCompositionEventArgs e)
        {
            // Only uppercase A–Z (65–90) passes. A lowercase 'a' (97), a space or an accented
            // letter is dropped.
            int c = System.Convert.ToInt32(System.Convert.ToChar(e.Text));
            if ((c >= 65 && c <= 90))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        private void EvaluarIngreso(object sender, TextCompositionEventArgs e)
        {
            // Every typed character is swallowed, so txtNombreEmpresa only ever gets text from
            // code, either a lookup reply or Load.
            e.Handled = true;
        }

        /// <summary>
        /// Validará que el mail ingresado sea válido, caso contrario se limpiará el campo
        /// </summary>
        private void EvaluarCorreo(object sender, RoutedEventArgs e)
        {
            // The check runs when the box loses focus. An empty box is accepted here and is only
            // caught later by validation.
            if (txtMailRepresentanteLegal.Text != string.Empty)
            {
                if (!Regex.IsMatch(txtMailRepresentanteLegal.Text, @"^[a-zA-Z][\w\.-]*[a-zA-Z0-9]@[a-zA-Z0-9][\w\.-]*[a-zA-Z0-9]\.[a-zA-Z][a-zA-Z\.]*[a-zA-Z]$"))
                {
                    MessageBox.Show("Ingrese un correo electrónico valido Ej: susan@empresa.com", "Error Correo", MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtMailRepresentanteLegal.Text = "";
                }
            }
        }

        /// <summary>
        /// Validará que el mail ingresado sea válido, caso contrario se limpiará el campo
        /// </summary>
        private void EvaluarCorreoEmpresa(object sender, RoutedEventArgs e)
        {
            // Applies the same pattern and clearing rule to the company mail. An empty box is
            // allowed through.
            if (txtMailEmpresa.Text != string.Empty)
            {
                if (!Regex.IsMatch(txtMailEmpresa.Text, @"^[a-zA-Z][\w\.-]*[a-zA-Z0-9]@[a-zA-Z0-9][\w\.-]*[a-zA-Z0-9]\.[a-zA-Z][a-zA-Z\.]*[a-zA-Z]$"))
                {
                    MessageBox.Show("Ingrese un correo electrónico valido Ej: susan@empresa.com", "Error Correo", MessageBoxButton.OK, MessageBoxImage.Warning);
                    txtMailEmpresa.Text = "";
                }
            }
        }

        private void Load(object sender, RoutedEventArgs e)
        {
            // Sets the process-wide certificate callback before any lookup on this form can start.
            InitiateSSLTrust();
            // The Tomo / Fojas row, the two labels that hold lookup values and Validar start
            // hidden. The combo handler brings back the row, and a saved entry or Guardar brings
            // back Validar.
            lblTomoFojas.Visibility = Visibility.Hidden;
            txtTomoFojas.Visibility = Visibility.Hidden;
            lbladManNumber.Visibility = Visibility.Hidden;
            lblidConsecionario.Visibility = Visibility.Hidden;
            btnValidar.Visibility = Visibility.Hidden;

            // Without a saved entry, all boxes stay empty and _objeto1B is left null until
            // Comparar first runs.
            if (Persistencia.Lista1B.Count != 0)
            {
                Clase_1B clase1B = Persistencia.Lista1B[0];
                lblidConsecionario.Content = clase1B.IdConsecionario;
                lbladManNumber.Content = clase1B.AdManNumber;
                txtTomoFojas.Text = clase1B.TomoFojas;
                // Both combos are restored by their text, the same strings Comparar reads back
                // from cmbObjeto.Text and cmbTipo.Text.
                cmbObjeto.Text = clase1B.ObjetoSolicitud;
                cmbTipo.Text = clase1B.TipoUso;
                txtNombreRepresentanteLegal.Text = clase1B.NombresRepresentanteLegal;
                txtApellidoPaternoRepresentanteLegal.Text = clase1B.ApellidoPaternoRepresentanteLegal;
                txtApellidoMaternoRepresentanteLegal.Text = clase1B.ApellidoMaternoRepresentanteLegal;
                txtCIRepresentanteLegal.Text = clase1B.CedulaRepresentanteLegal;
                txtCargoRepresentanteLegal.Text = clase1B.CargoRepresentante;
                txtNombreEmpresa.Text = clase1B.NombreEmpresa;
                txtActividadEmpresa.Text = clase1B.ActividadEmpresa;
                txtRuc.Text = clase1B.Ruc;
                txtProvinciaEmpresa.Text = clase1B.ProvinciaEmpresa;
                txtCiudad.Text = clase1B.CiudadEmpresa;
                txtDireccion.Text = clase1B.DireccionEmpresa;
                txtMailRepresentanteLegal.Text = clase1B.MailRepresentante;
                txtMailEmpresa.Text = clase1B.CorreoEmpresa;
                txtTelefono.Text = clase1B.TelefonoEmpresa;
                txtNumeroTramite.Text = clase1B.NumeroTramite;
                txtFechaTramite.Text = clase1B.FechaTramite;
                txtCodigoSolicitud.Text = clase1B.CodigoSolicitud;

                // A separate copy is built instead of sharing Lista1B[0], with HaCambiado set to
                // false so that restoring the controls does not count as a change. Until the next
                // save, edits reach only this copy, not the stored entry that validation reads.
                _objeto1B = new Clase_1B(Persistencia.Lista1B[0].IdConsecionario, Persistencia.Lista1B[0].AdManNumber,
                               Persistencia.Lista1B[0].TomoFojas, Persistencia.Lista1B[0].ObjetoSolicitud,
                               Persistencia.Lista1B[0].TipoUso, Persistencia.Lista1B[0].Ruc, Persistencia.Lista1B[0].ActividadEmpresa,
                               Persistencia.Lista1B[0].NombreEmpresa, Persistencia.Lista1B[0].ProvinciaEmpresa, Persistencia.Lista1B[0].CiudadEmpresa,
                               Persistencia.Lista1B[0].DireccionEmpresa, Persistencia.Lista1B[0].TelefonoEmpresa, Persistencia.Lista1B[0].CorreoEmpresa,
                               Persistencia.Lista1B[0].CedulaRepresentanteLegal, Persistencia.Lista1B[0].NombresRepresentanteLegal, Persistencia.Lista1B[0].ApellidoPaternoRepresentanteLegal,
                               Persistencia.Lista1B[0].ApellidoMaternoRepresentanteLegal, Persistencia.Lista1B[0].CargoRepresentante, Persistencia.Lista1B[0].MailRepresentante, Persistencia.Lista1B[0].NumeroTramite, Persistencia.Lista1B[0].FechaTramite, Persistencia.Lista1B[0].CodigoSolicitud)
                {
                    HaCambiado = false
                };

                btnValidar.Visibility = Visibility.Visible;

                // An entry saved after a successful validation reopens read-only: the three
                // sections are disabled, Guardar is off and the button reads Habilitar.
                if (clase1B.Validar)
                {
                    cvEmpresa.IsEnabled = false;
                    cvSolicitud.IsEnabled = false;
                    cvRepresentante.IsEnabled = false;
                    btnValidar.Content = "Habilitar";
                    btnGuardar.IsEnabled = false;
                }
                else
                {
                    clase1B.Validar = false;
                }

                //condiciones para bloquear campos
                if (txtRuc.Text.Length == 10)
                {
                    if (txtNombreEmpresa.Text != "")
                    {
                        txtNombreEmpresa.IsEnabled = false;
                    }
                    if (txtDireccion.Text != "")
                    {
                        txtDireccion.IsEnabled = false;
                    }
                    if (txtCiudad.Text != "")
                    {
                        txtCiudad.IsEnabled = false;
                    }
                    if (txtProvinciaEmpresa.Text != "")
                    {
                        txtProvinciaEmpresa.IsEnabled = false;
                    }
                    if (txtTelefono.Text != "")
                    {
                        txtTelefono.IsEnabled = false;
                    }
                    if (txtMailEmpresa.Text != "")
                    {
                        txtMailEmpresa.IsEnabled = false;
                    }
                    // For both ID lengths the representative section reopens disabled. Only a new
                    // 13-character lookup in BtnRucClick enables it again; Habilitar keeps it off.
                    cvRepresentante.IsEnabled = false;
                }
                if (txtRuc.Text.Length == 13)
                {
                    if (txtNombreEmpresa.Text != "")
                    {
                        txtNombreEmpresa.IsEnabled = false;
                    }
                    if (txtDireccion.Text != "")
                    {
                        txtDireccion.IsEnabled = false;
                    }
                    if (txtCiudad.Text != "")
                    {
                        txtCiudad.IsEnabled = false;
                    }
                    if (txtProvinciaEmpresa.Text != "")
                    {
                        txtProvinciaEmpresa.IsEnabled = false;
                    }
                    if (txtTelefono.Text != "")
                    {
                        txtTelefono.IsEnabled = false;
                    }
                    if (txtMailEmpresa.Text != "")
                    {
                        txtMailEmpresa.IsEnabled = false;
                    }
                    cvRepresentante.IsEnabled = false;
                }
            }
        }

        private void Cerrar(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Refreshes _objeto1B from the screen, creating it when needed, so the checks below
            // never read a null object.
            Comparar();
            // This only sets Cancel to false, its starting value; the decision that counts is made
            // below.
            if (Persistencia.Lista1B.Count != 0 && !Persistencia.Lista1B[0].Validar)
            {
                e.Cancel = false;
            }
            // With all five key fields empty, the window closes without a prompt.
            if (_objeto1B.Ruc == string.Empty && _objeto1B.TipoUso == string.Empty && _objeto1B.ObjetoSolicitud == string.Empty && _objeto1B.ActividadEmpresa == string.Empty && _objeto1B.NombresRepresentanteLegal == string.Empty)
            {
                e.Cancel = false;
            }
            else
            {
                // The prompt appears only when HaCambiado is true and Guardar is enabled. Yes
                // stores _objeto1B as Guardar does and closes. No falls through and closes,
                // discarding the changes. Cancel keeps the window open.
                if (_objeto1B.HaCambiado && btnGuardar.IsEnabled)
                {
                    switch (MessageBox.Show("El Formulario RC-1B debe ser guardado. Haga clic en Sí para guardar y salir, No para salir sin guardar los cambios, o en Cancelar para no salir.", "Formulario RC-1B", MessageBoxButton.YesNoCancel, MessageBoxImage.Warning))
                    {
                        case MessageBoxResult.Yes:
                            Persistencia.Lista1B.Clear();
                            Persistencia.Lista1B.Add(_objeto1B);
                            Persistencia.Lista1B[0].HaCambiado = false;
                            return;
                        case MessageBoxResult.Cancel:
                            e.Cancel = true;
                            break;
                    }
                }
            }
        }

        private void Comparar()
        {
            // Created here when Load found no saved entry; every later call reuses the same
            // instance.
            if (_objeto1B == null)
            {
                _objeto1B = new Clase_1B();
            }
            // Copies each control into the matching property one by one. Any change-tracking is
            // left to Clase_1B, which exposes the result through HaCambiado.
            _objeto1B.IdConsecionario = lblidConsecionario.Content.ToString();
            _objeto1B.AdManNumber = lbladManNumber.Content.ToString();
            _objeto1B.TomoFojas = txtTomoFojas.Text;
            _objeto1B.ObjetoSolicitud = cmbObjeto.Text;
            _objeto1B.TipoUso = cmbTipo.Text;
            _objeto1B.ApellidoPaternoRepresentanteLegal = txtApellidoPaternoRepresentanteLegal.Text;
            _objeto1B.ApellidoMaternoRepresentanteLegal = txtApellidoMaternoRepresentanteLegal.Text;
            _objeto1B.NombresRepresentanteLegal = txtNombreRepresentanteLegal.Text;
            _objeto1B.CedulaRepresentanteLegal = txtCIRepresentanteLegal.Text;
            _objeto1B.CargoRepresentante = txtCargoRepresentanteLegal.Text;
            _objeto1B.NombreEmpresa = txtNombreEmpresa.Text;
            _objeto1B.ActividadEmpresa = txtActividadEmpresa.Text;
            _objeto1B.Ruc = txtRuc.Text;
            _objeto1B.ProvinciaEmpresa = txtProvinciaEmpresa.Text;
            _objeto1B.CiudadEmpresa = txtCiudad.Text;
            _objeto1B.DireccionEmpresa = txtDireccion.Text;
            _objeto1B.CorreoEmpresa = txtMailEmpresa.Text;
            _objeto1B.MailRepresentante = txtMailRepresentanteLegal.Text;
            _objeto1B.TelefonoEmpresa = txtTelefono.Text;
            _objeto1B.NumeroTramite = txtNumeroTramite.Text;
            _objeto1B.FechaTramite = txtFechaTramite.Text;
            _objeto1B.CodigoSolicitud = txtCodigoSolicitud.Text;
        }

        private void BtnValidarClick(object sender, RoutedEventArgs e)
        {
            // Chooses between the CI check and the RUC check by the current length of the box,
            // while both checks read the saved entry.
            string cedulaOruc = txtRuc.Text;
            if (cedulaOruc.Length == 10)
            {
                ValidarCI();
            }
            else if (cedulaOruc.Length == 13)
            {
                ValidarRUC();
            }
            else
            {
                MessageBox.Show("Por favor ingrese una CI o RUC válido");
            }
        }

        /// <summary>
        /// Disables all six company boxes unconditionally, unlike the lookup handlers, which lock
        /// only the filled ones. The activity box stays editable.
        /// </summary>
        private void BloquearEmpresa()
        {
            txtNombreEmpresa.IsEnabled = false;
            txtProvinciaEmpresa.IsEnabled = false;
            txtCiudad.IsEnabled = false;
            txtDireccion.IsEnabled = false;
            txtTelefono.IsEnabled = false;
            txtMailEmpresa.IsEnabled = false;
        }

        private void ValidarRUC()
        {
            // The button toggles by its caption. Habilitar reopens the form for editing, and any
            // other caption runs the field check.
            if (btnValidar.Content.ToString() == "Habilitar")
            {
                btnGuardar.IsEnabled = true;
                // Relies on a saved entry existing. That holds here, because the caption becomes
                // Habilitar only in Load with an entry or after a successful check on one.
                Persistencia.Lista1B[0].Validar = false;
                btnValidar.Content = "Validar";
                // Validar is hidden until the next Guardar shows it again, so the user has to save
                // before validating again.
                btnValidar.Visibility = Visibility.Hidden;
                cvEmpresa.IsEnabled = true;
                cvRepresentante.IsEnabled = false;
                cvSolicitud.IsEnabled = true;
                BloquearEmpresa();
            }
            else
            {
                // Without a saved entry the click does nothing. The checks read the stored entry,
                // so unsaved edits on screen do not count.
                if (Persistencia.Lista1B.Count != 0)
                {
                    var datos = new List<string>();
                    var clase1B = Persistencia.Lista1B[0];
                    if (clase1B.TipoUso == string.Empty)
                    {
                        datos.Add("El tipo de uso");
                    }
                    if (clase1B.ObjetoSolicitud == string.Empty)
                    {
                        datos.Add("El objeto de la solicitud");
                    }
                    if (clase1B.Ruc == string.Empty)
                    {
                        // Missing boxes are painted LightGoldenrodYellow, and the TextChanged
                        // handlers turn them white again as soon as their text changes. Use type
                        // and request object are listed but not painted.
                        txtRuc.Background = Brushes.LightGoldenrodYellow;
                        datos.Add("El RUC");
                    }
                    if (clase1B.NombreEmpresa == string.Empty)
                    {
                        txtNombreEmpresa.Background = Brushes.LightGoldenrodYellow;
                        datos.Add("El nombre de la Empresa");
                    }
                    if (clase1B.ProvinciaEmpresa == string.Empty)
                    {
                        txtProvinciaEmpresa.Background = Brushes.LightGoldenrodYellow;
                        datos.Add("La provincia");
                    }
                    if (clase1B.CorreoEmpresa == string.Empty)
                    {
                        datos.Add("El correo de la empresa");
                        txtMailEmpresa.Background = Brushes.LightGoldenrodYellow;
                    }
                    if (clase1B.CiudadEmpresa == string.Empty)
                    {
                        txtCiudad.Background = Brushes.LightGoldenrodYellow;
                        datos.Add("La ciudad");
                    }
                    if (clase1B.DireccionEmpresa == string.Empty)
                    {
                        txtDireccion.Background = Brushes.LightGoldenrodYellow;
                        datos.Add("La dirección de la empresa");
                    }
                    if (clase1B.ActividadEmpresa == string.Empty)
                    {
                        datos.Add("La actividad de la empresa");
                        txtActividadEmpresa.Background = Brushes.LightGoldenrodYellow;
                    }
                    if (clase1B.ApellidoPaternoRepresentanteLegal == string.Empty)
                    {
                        txtApellidoPaternoRepresentanteLegal.Background = Brushes.LightGoldenrodYellow;
                        datos.Add("El apellido paterno del Represente Legal");
                    }
                    if (clase1B.NombresRepresentanteLegal == string.Empty)
                    {
                        txtNombreRepresentanteLegal.Background = Brushes.LightGoldenrodYellow;
                        datos.Add("El nombre del Represntante Legal");
                    }
                    if (clase1B.CargoRepresentante == string.Empty)
                    {
                        datos.Add("El cargo del Representante Legal");
                        txtCargoRepresentanteLegal.Background = Brushes.LightGoldenrodYellow;
                    }
                    if (clase1B.CedulaRepresentanteLegal == string.Empty)
                    {
                        datos.Add("La CI del Representante Legal");
                        txtCIRepresentanteLegal.Background = Brushes.LightGoldenrodYellow;
                    }
                    if (clase1B.ApellidoMaternoRepresentanteLegal == string.Empty)
                    {
                        txtApellidoMaternoRepresentanteLegal.Background = Brushes.LightGoldenrodYellow;
                        datos.Add("El apellido materno del Representante Legal");
                    }
                    if (clase1B.MailRepresentante == string.Empty)
                    {
                        datos.Add("El mail del Representante Legal");
                        txtMailRepresentanteLegal.Background = Brushes.LightGoldenrodYellow;
                    }
                    if (clase1B.TelefonoEmpresa == string.Empty)
                    {
                        datos.Add("El teléfono de la empresa");
                        txtTelefono.Background = Brushes.LightGoldenrodYellow;
                    }

                    // With no missing field, the entry is flagged as validated, which Load later
                    // honours by reopening read-only, and the sections are locked at once.
                    if (datos.Count == 0)
                    {
                        clase1B.Validar = true;
                        cvEmpresa.IsEnabled = false;
                        cvSolicitud.IsEnabled = false;
                        cvRepresentante.IsEnabled = false;
                        MessageBox.Show("Formulario RC-1A validado con éxito. Para EDITAR el Formulario presione Habilitar o para SALIR presione el icono de cerrar.", "Formulario Validado", MessageBoxButton.OK, MessageBoxImage.Information);
                        btnValidar.Content = "Habilitar";
                        btnGuardar.IsEnabled = false;
                    }

                    if (datos.Count != 0)
                    {
                        // With missing fields, the flag is cleared and every missing item is
                        // listed, one per line, in the order of the checks above.
                        clase1B.Validar = false;
                        String lista = string.Join(Environment.NewLine, datos.ToArray());
                        MessageBox.Show("Por favor ingrese:" + Environment.NewLine + lista + Environment.NewLine + "Si ya lo hizo asegúrese de haber guardado el Formulario", "Error de Validación", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
            }
        }

        /// <summary>
        /// Works the same way as ValidarRUC, with the same toggle and messages, but checks only
        /// nine fields: use type, request object, ID and the six company boxes. Activity and all
        /// representative data are not required for a personal ID.
        /// </summary>
        public void ValidarCI()
        {
            if (btnValidar.Content.ToString() == "Habilitar")
            {
                btnGuardar.IsEnabled = true;
                Persistencia.Lista1B[0].Validar = false;
                btnValidar.Content = "Validar";
                btnValidar.Visibility = Visibility.Hidden;
                cvEmpresa.IsEnabled = true;
                cvRepresentante.IsEnabled = false;
                cvSolicitud.IsEnabled = true;
                BloquearEmpresa();
            }
            else
            {
                if (Persistencia.Lista1B.Count != 0)
                {
                    var datos = new List<string>();
                    var clase1B = Persistencia.Lista1B[0];
                    if (clase1B.TipoUso == string.Empty)
                    {
                        datos.Add("El tipo de uso");
                    }
                    if (clase1B.ObjetoSolicitud == string.Empty)
                    {
                        datos.Add("El objeto de la solicitud");
                    }
                    if (clase1B.Ruc == string.Empty)
                    {
                        txtRuc.Background = Brushes.LightGoldenrodYellow;
                        datos.Add("El RUC");
                    }
                    if (clase1B.NombreEmpresa == string.Empty)
                    {
                        txtNombreEmpresa.Background = Brushes.LightGoldenrodYellow;
                        datos.Add("El nombre de la Empresa");
                    }
                    if (clase1B.ProvinciaEmpresa == string.Empty)
                    {
                        txtProvinciaEmpresa.Background = Brushes.LightGoldenrodYellow;
                        datos.Add("La provincia");
                    }
                    if (clase1B.CiudadEmpresa == string.Empty)
                    {
                        txtCiudad.Background = Brushes.LightGoldenrodYellow;
                        datos.Add("La ciudad");
                    }
                    if (clase1B.DireccionEmpresa == string.Empty)
                    {
                        txtDireccion.Background = Brushes.LightGoldenrodYellow;
                        datos.Add("La dirección de la empresa");
                    }
                    if (clase1B.CorreoEmpresa == string.Empty)
                    {
                        datos.Add("El correo de la empresa");
                        txtMailEmpresa.Background = Brushes.LightGoldenrodYellow;
                    }
                    if (clase1B.TelefonoEmpresa == string.Empty)
                    {
                        datos.Add("El teléfono de la empresa");
                        txtTelefono.Background = Brushes.LightGoldenrodYellow;
                    }

                    if (datos.Count == 0)
                    {
                        clase1B.Validar = true;
                        cvEmpresa.IsEnabled = false;
                        cvSolicitud.IsEnabled = false;
                        cvRepresentante.IsEnabled = false;
                        MessageBox.Show("Formulario RC-1A validado con éxito. Para EDITAR el Formulario presione Habilitar o para SALIR presione el icono de cerrar.", "Formulario Validado", MessageBoxButton.OK, MessageBoxImage.Information);
                        btnValidar.Content = "Habilitar";
                        btnGuardar.IsEnabled = false;
                    }

                    if (datos.Count != 0)
                    {
                        clase1B.Validar = false;
                        String lista = string.Join(Environment.NewLine, datos.ToArray());
                        MessageBox.Show("Por favor ingrese:" + Environment.NewLine + lista + Environment.NewLine + "Si ya lo hizo asegúrese de haber guardado el Formulario", "Error de Validación", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
            }
        }

        #region Métodos de eventos

        private void ActivarBtn(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Mouse entry into the grid serves as the refresh point: each time the pointer enters,
            // _objeto1B is updated from the screen and Guardar may be enabled.
            ActivarBtnGuardar();
        }

        private void txtProvinciaEmpresa_TextChanged(object sender, TextChangedEventArgs e)
        {
            // These TextChanged handlers all undo the validation highlight as soon as the text
            // changes, including changes made from code by Load or a lookup.
            txtProvinciaEmpresa.Background = Brushes.White;
        }

        private void txtActividadEmpresa_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtActividadEmpresa.Background = Brushes.White;
        }

        private void txtCIRepresentanteLegal_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtCIRepresentanteLegal.Background = Brushes.White;
        }

        private void txtMailRepresentanteLegal_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtMailRepresentanteLegal.Background = Brushes.White;
        }

        private void txtMailEmpresa_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtMailEmpresa.Background = Brushes.White;
        }

        private void txtApellidoMaternoRepresentanteLegal_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtApellidoMaternoRepresentanteLegal.Background = Brushes.White;
        }

        private void txtNombreEmpresa_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtNombreEmpresa.Background = Brushes.White;
        }

        private void txtNombreRepresentanteLegal_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtNombreRepresentanteLegal.Background = Brushes.White;
        }

        private void txtApellidoPaternoRepresentanteLegal_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtApellidoPaternoRepresentanteLegal.Background = Brushes.White;
        }

        private void txtCiudad_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtCiudad.Background = Brushes.White;
        }

        private void txtTelefono_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtTelefono.Background = Brushes.White;
        }

        private void txtDireccion_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtDireccion.Background = Brushes.White;
        }

        private void txtCargoRepresentanteLegal_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtCargoRepresentanteLegal.Background = Brushes.White;
        }

        private void SoloMayusculas(object sender, TextCompositionEventArgs e)
        {
            // Expects e.Text to hold a single character, as in the other filters.
            int c = System.Convert.ToInt32(System.Convert.ToChar(e.Text));
            // Codes 33–96 admit digits, uppercase letters and punctuation, but not lowercase
            // letters (97–122) or the space (32). An address such as "AV 1" therefore cannot be
            // typed with its space.
            if ((c >= 33 && c <= 96))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }
        #endregion
        #endregion
    }
}
