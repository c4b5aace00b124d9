/*
 * Restricts what can be typed in each box, looks up a tax or identity number through a web
 * service, fills and locks the returned fields, and fetches a procedure's number and date from a
 * request code. Lookups start on button clicks as asynchronous WebClient downloads, and their
 * completion handlers split the first line of the reply into pieces. Comparar copies every control
 * into the working object _objeto1A. Saving makes a copy of that object the single entry of
 * Persistencia.Lista1A, which Main reads back the next time the window loads. Validation reads
 * that stored entry, and its Validar flag decides whether the window reopens locked.
 */
using System;
using System.Net;
using System.Windows;
using System.Windows.Input;
using System.IO;
using App_Escritorio.Clases;
using MessageBox = System.Windows.MessageBox;
using System.Collections.Generic;
using System.Configuration;

namespace App_Escritorio
{
    public partial class Formulario_RC_1A
    {
        /// <summary>
        /// Working copy of the form. Comparar overwrites it from the controls before every save,
        /// close or change check. It becomes the stored entry only when Guardar, or a Yes on
        /// closing, puts it into Persistencia.Lista1A.
        /// </summary>
        private Clase_1A _objeto1A;
        /// <summary>
        /// There is one client per lookup so each has its own completion handler, wired once in the
        /// constructor. A WebClient runs one download at a time, so a second click while a reply is
        /// pending makes DownloadDataAsync throw.
        /// </summary>
        private readonly WebClient _clientePersonaNatural = new WebClient();
        private readonly WebClient _clienteProfesional = new WebClient();
        private readonly WebClient _clienteRuc = new WebClient();
        private readonly WebClient _clienteNumeroFechaTramite = new WebClient();
        /// <summary>
        /// Each reader wraps the bytes of the latest reply for its lookup; only the first line is
        /// ever read from it.
        /// </summary>
        private StreamReader _readerPersonaNatural;
        private StreamReader _readerProfesional;
        private StreamReader _readerRuc;
        private StreamReader _readerNumeroFechaTramite;
        /// <summary>
        /// Helper whose RemoverCaracteres is applied to every piece taken from a reply before it is
        /// shown.
        /// </summary>
        private readonly Funciones _ayudas = new Funciones();
        /// <summary>
        /// Surname words of the legal representative from a RUC reply. Being a field, it keeps its
        /// words from one lookup to the next whenever a reply's surname piece is empty.
        /// </summary>
        string[] _apellidos;

        /// <summary>
        /// Read from the application settings when the window is created. Every request URL is
        /// protocolo + direccionIP + service path, and new Uri needs an absolute address, so
        /// protocolo has to carry the scheme with its separator. A missing key yields null, which
        /// string concatenation treats as empty.
        /// </summary>
        string direccionIP = ConfigurationSettings.AppSettings["direccionIP"];
        string protocolo = ConfigurationSettings.AppSettings["protocolo"];

        public Formulario_RC_1A()
        {
            InitializeComponent();
            
            // The downloads are started from the UI thread, so WebClient raises these completion
            // events back on it and the handlers can write to the controls directly.
            _clienteRuc.DownloadDataCompleted += MostrarRuc;
            _clientePersonaNatural.DownloadDataCompleted += MostrarNatural;
            _clienteNumeroFechaTramite.DownloadDataCompleted += NumeroFechaTramite;

        }

        /// <summary>
        /// Replaces the process-wide certificate callback on ServicePointManager, so the rule
        /// covers every later HTTPS request in the application, not only this window's. Main calls
        /// it on every load, and assigning the same rule again changes nothing. Any exception while
        /// setting it is swallowed.
        /// </summary>
        public static void InitiateSSLTrust()
        {
            try
            {
                //Only certificates without policy errors are accepted
                ServicePointManager.ServerCertificateValidationCallback = (remitente, certificado, cadena, errores) => errores == System.Net.Security.SslPolicyErrors.None;
            }
            catch (Exception)
            {
                // ignored
            }
        }

        

        /// <summary>
        /// Shared PreviewTextInput filter for the RUC/CI, phone and representative CI boxes. A
        /// typed character passes only if its code is 48 to 57 ('0' to '9') or 45 ('-'); setting
        /// Handled to true drops it. For example, 'A' (65) is dropped and '7' (55) passes.
        /// </summary>
        private void EvaluarNumeros(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            int charCode = Convert.ToInt32(Convert.ToChar(e.Text));
            if (((charCode >= 48) && (charCode <= 57)) || (charCode == 45))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
            
            // The length caps are set on every keystroke in any of the three boxes, so they apply
            // from the first character typed: 13 fits a RUC, 10 a CI or phone number. MaxLength
            // limits only what the user enters, not text written by code.
            txtRuc.MaxLength = 13;
            txtCIRepresentanteLegal.MaxLength = 10;
            txtTelefono.MaxLength = 10;
        }
        /// <summary>
        /// Lets through only codes 65 to 90, the uppercase letters A to Z. Space, digits, lowercase
        /// and accented letters such as 'Á' (193) are dropped. Used for activity, city, province
        /// and the representative's names and surnames.
        /// </summary>
        private void EvaluarPalabras(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            int charCode = Convert.ToInt32(Convert.ToChar(e.Text));
            if ((charCode >= 65 && charCode <= 90))
            {
                e.Handled = false;
            }
            else
            {
               e.Handled = true;
            }
        }

        /// <summary>
        /// Allows uppercase A to Z, digits 0 to 9, comma (44) and hyphen (45). Everything else,
        /// space included, is dropped.
        /// </summary>
        private void EvaluarDireccion(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            int charCode = Convert.ToInt32(Convert.ToChar(e.Text));
            if ((charCode >= 65 && charCode <= 90) || (charCode >= 48 && charCode <= 57) || (charCode == 44 || charCode == 45))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Allows only uppercase A to Z and digits 0 to 9; the representative's position box uses
        /// it.
        /// </summary>
        private void EvaluarPalabrasNumeros(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            int charCode = Convert.ToInt32(Convert.ToChar(e.Text));
            if ((charCode >= 65 && charCode <= 90) || (charCode >= 48 && charCode <= 57))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }
        
        /// <summary>
        /// Drops every typed character, so the company name box can only be filled by code: a
        /// lookup reply or a reload in Main.
        /// </summary>
        private void EvaluarIngreso(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            e.Handled = true;
        }
        
        private void EvaluarCorreo(object sender, RoutedEventArgs e)
        {
            if (txtMailRepresentanteLegal.Text != string.Empty && !System.Text.RegularExpressions.Regex.IsMatch(txtMailRepresentanteLegal.Text, @"^[a-zA-Z][\w\.-]*[a-zA-Z0-9]@[a-zA-Z0-9][\w\.-]*[a-zA-Z0-9]\.[a-zA-Z][a-zA-Z\.]*[a-zA-Z]$"))
            {
                MessageBox.Show("Ingrese un correo electrónico valido Ej: nombre@empresa.example", "Error Correo", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                txtMailRepresentanteLegal.Text = "";
            }
        }
        /// <summary>
        /// Same pattern, warning and clearing as EvaluarCorreo, applied to the company e-mail box
        /// on losing focus.
        /// </summary>
        private void EvaluarCorreoEmpresa(object sender, RoutedEventArgs e)
        {
            if (txtMailEmpresa.Text != string.Empty && !System.Text.RegularExpressions.Regex.IsMatch(txtMailEmpresa.Text, @"^[a-zA-Z][\w\.-]*[a-zA-Z0-9]@[a-zA-Z0-9][\w\.-]*[a-zA-Z0-9]\.[a-zA-Z][a-zA-Z\.]*[a-zA-Z]$"))
            {
                MessageBox.Show("Ingrese un correo electrónico valido Ej: nombre@empresa.example", "Error Correo", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                txtMailEmpresa.Text = "";
            }
        }

        /// <summary>
        /// Closing handler. Comparar runs first so _objeto1A matches the controls. The window then
        /// closes without asking when RUC, service, system, activity and representative names are
        /// all empty. An exception anywhere in the checks is caught and only shows a message.
        /// </summary>
        private void Cerrar(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Comparar();
            try
            {
                if (Persistencia.Lista1A.Count != 0)
                {
                    if (!Persistencia.Lista1A[0].Validar)
                        e.Cancel = false;
                }

                // These five fields serve as the test for a blank form here and in
                // BtnGuardarClick; the other fields do not count.
                if (_objeto1A.Ruc == String.Empty && _objeto1A.TipoServicio == String.Empty && _objeto1A.TipoSistema == String.Empty &&
                    _objeto1A.ActividadEmpresa == String.Empty && _objeto1A.NombresRepresentanteLegal == String.Empty)
                {
                    e.Cancel = false;
                }
                else if (_objeto1A.HaCambiado && btnGuardar.IsEnabled)
                {
                    // Asked only when HaCambiado reports a change and Guardar is still enabled.
                    // Yes stores _objeto1A and closes, No closes without storing, and Cancel keeps
                    // the window open.
                    switch (MessageBox.Show("El Formulario RC-1A debe ser guardado. Haga clic en Sí para guardar y salir, No para salir sin guardar los cambios, o en Cancelar para no salir.", "Formulario RC-1A", MessageBoxButton.YesNoCancel, MessageBoxImage.Exclamation))
                    {
                        case MessageBoxResult.Yes:
                            // Clearing before adding keeps Persistencia.Lista1A at one entry,
                            // which Main, ValidarRUC and ValidarCI all read as index 0.
                            Persistencia.Lista1A.Clear();
                            Persistencia.Lista1A.Add(_objeto1A);
                            Persistencia.Lista1A[0].HaCambiado = false;
                            break;
                        case MessageBoxResult.Cancel:
                            e.Cancel = true;
                            break;
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Error cargue un trámite válido");
            }
            
        }

        /// <summary>
        /// Copies every control's current value into _objeto1A, creating it first if no entry was
        /// loaded. Callers run it before reading HaCambiado or the key fields, so those checks see
        /// what is on screen. The two hidden labels are read with ToString because the lookup
        /// handlers store their values as label content.
        /// </summary>
        private void Comparar()
        {
            if (_objeto1A == null)
            {
                _objeto1A = new Clase_1A();
            }
            _objeto1A.IdConsecionario = lblidConsecionario.Content.ToString(); 
            _objeto1A.AdManNumber = lbladManNumber.Content.ToString(); 
            _objeto1A.TomoFojas = txtTomoFojas.Text;
            _objeto1A.ObjetoSolicitud = cmbObjeto.Text;
            _objeto1A.TipoUsoFreq = cmbFrecuencias.Text; 
            _objeto1A.TipoServicio = cmbServicio.Text; 
            _objeto1A.TipoSistema = cmbTipoSistema.Text; 
            _objeto1A.Ruc = txtRuc.Text; 
            _objeto1A.NombreEmpresa = txtNombreEmpresa.Text; 
            _objeto1A.ActividadEmpresa = txtActividadEmpresa.Text; 
            _objeto1A.ProvinciaEmpresa = txtProvinciaEmpresa.Text;
            _objeto1A.CiudadEmpresa = txtCiudad.Text; 
            _objeto1A.DireccionEmpresa = txtDireccion.Text;
            _objeto1A.TelefonoEmpresa = txtTelefono.Text; 
            _objeto1A.CorreoEmpresa = txtMailEmpresa.Text; 
            _objeto1A.NombresRepresentanteLegal = txtNombreRepresentanteLegal.Text; 
            _objeto1A.ApellidoPaternoRepresentanteLegal = txtApellidoPaternoRepresentanteLegal.Text;
            _objeto1A.ApellidoMaternoRepresentanteLegal = txtApellidoMaternoRepresentanteLegal.Text;
            _objeto1A.CedulaRepresentanteLegal = txtCIRepresentanteLegal.Text; 
            _objeto1A.CargoRepresentante = txtCargoRepresentanteLegal.Text;
            _objeto1A.MailRepresentante = txtMailRepresentanteLegal.Text;
            _objeto1A.FechaTramite = txtFechaTramite.Text;
            _objeto1A.NumeroTramite = txtNumeroTramite.Text;
            _objeto1A.CodigoSolicitud = txtCodigoSolicitud.Text;
        }

        /// <summary>
        /// Loaded handler. It hides tomo y fojas until a renewal or modification is chosen, keeps
        /// the two identifier labels out of sight, sets the certificate rule and hides Validar.
        /// When Persistencia.Lista1A holds an entry, its values go back into the controls and
        /// Validar is shown, since there is then something to check.
        /// </summary>
        private void Main(object sender, RoutedEventArgs e)
        {
            lblTomoFojas.Visibility = Visibility.Hidden;
            txtTomoFojas.Visibility = Visibility.Hidden;
            lblidConsecionario.Visibility = Visibility.Hidden;
            lbladManNumber.Visibility = Visibility.Hidden;

            InitiateSSLTrust();

            btnValidar.Visibility = Visibility.Hidden;

            // With no stored entry nothing is restored, and the controls keep what the XAML
            // defines.
            if (Persistencia.Lista1A.Count != 0)
            {
                var temporal = Persistencia.Lista1A[0];
               
                lblidConsecionario.Content = temporal.IdConsecionario;
                lbladManNumber.Content = temporal.AdManNumber;
                txtTomoFojas.Text = temporal.TomoFojas;
                cmbObjeto.Text = temporal.ObjetoSolicitud;
                cmbFrecuencias.Text = temporal.TipoUsoFreq;
                cmbServicio.Text = temporal.TipoServicio;
                cmbTipoSistema.Text = temporal.TipoSistema;
                txtRuc.Text = temporal.Ruc;
                txtNombreEmpresa.Text = temporal.NombreEmpresa;
                txtActividadEmpresa.Text = temporal.ActividadEmpresa;
                txtProvinciaEmpresa.Text = temporal.ProvinciaEmpresa;
                txtCiudad.Text = temporal.CiudadEmpresa;
                txtDireccion.Text = temporal.DireccionEmpresa;
                txtTelefono.Text = temporal.TelefonoEmpresa;
                txtMailEmpresa.Text = temporal.CorreoEmpresa;
                txtNombreRepresentanteLegal.Text = temporal.NombresRepresentanteLegal;
                txtApellidoPaternoRepresentanteLegal.Text = temporal.ApellidoPaternoRepresentanteLegal;
                txtApellidoMaternoRepresentanteLegal.Text = temporal.ApellidoMaternoRepresentanteLegal;
                txtCIRepresentanteLegal.Text = temporal.CedulaRepresentanteLegal;
                txtCargoRepresentanteLegal.Text = temporal.CargoRepresentante;
                txtMailRepresentanteLegal.Text = temporal.MailRepresentante;
                txtMailEmpresa.Text = temporal.CorreoEmpresa;
                txtNumeroTramite.Text = temporal.NumeroTramite;
                txtFechaTramite.Text = temporal.FechaTramite;
                txtCodigoSolicitud.Text = temporal.CodigoSolicitud;

                // A fresh instance built from the stored values. Comparar writes into this one,
                // and the stored entry is replaced only when Guardar or a Yes on closing stores
                // it.
                _objeto1A = new Clase_1A(
                        Persistencia.Lista1A[0].IdConsecionario,
                        Persistencia.Lista1A[0].AdManNumber,
                        Persistencia.Lista1A[0].TomoFojas,
                        Persistencia.Lista1A[0].ObjetoSolicitud,
                        Persistencia.Lista1A[0].TipoUsoFreq,
                        Persistencia.Lista1A[0].TipoSistema,
                        Persistencia.Lista1A[0].TipoServicio,
                        Persistencia.Lista1A[0].Ruc,
                        Persistencia.Lista1A[0].ActividadEmpresa,
                        Persistencia.Lista1A[0].NombreEmpresa,
                        Persistencia.Lista1A[0].ProvinciaEmpresa,
                        Persistencia.Lista1A[0].CiudadEmpresa,
                        Persistencia.Lista1A[0].DireccionEmpresa,
                        Persistencia.Lista1A[0].TelefonoEmpresa,
                        Persistencia.Lista1A[0].CorreoEmpresa,
                        Persistencia.Lista1A[0].CedulaRepresentanteLegal,
                        Persistencia.Lista1A[0].NombresRepresentanteLegal,
                        Persistencia.Lista1A[0].ApellidoPaternoRepresentanteLegal,
                        Persistencia.Lista1A[0].ApellidoMaternoRepresentanteLegal,
                        Persistencia.Lista1A[0].CargoRepresentante,
                        Persistencia.Lista1A[0].MailRepresentante,
                        Persistencia.Lista1A[0].NumeroTramite,
                        Persistencia.Lista1A[0].FechaTramite,
                        Persistencia.Lista1A[0].CodigoSolicitud
                    );

                // The rebuilt object matches the stored entry field for field, so it starts with
                // HaCambiado off.
                _objeto1A.HaCambiado = false;
                btnValidar.Visibility = Visibility.Visible;

                // A form validated earlier reopens read-only: all three sections and Guardar are
                // disabled, and Validar becomes Habilitar, whose click unlocks the form again.
                if (temporal.Validar)
                {
                    cvEmpresa.IsEnabled = false;
                    cvSolicitud.IsEnabled = false;
                    cvRepresentante.IsEnabled = false;

                    btnGuardar.IsEnabled = false;
                    btnValidar.Content = "Habilitar";
                }
                else
                { 
                    temporal.Validar = false;
                }

                // For a stored CI (10 characters), company boxes that hold a value are disabled
                // again as after a live lookup, and empty ones stay editable. The representative
                // section is locked.
                if (txtRuc.Text.Length == 10)
                {
                    if (txtNombreEmpresa.Text != "")
                        txtNombreEmpresa.IsEnabled = false;
                    if (txtDireccion.Text != "")
                        txtDireccion.IsEnabled = false;
                    if (txtCiudad.Text != "")
                        txtCiudad.IsEnabled = false;
                    if (txtProvinciaEmpresa.Text != "")
                        txtProvinciaEmpresa.IsEnabled = false;
                    if (txtTelefono.Text != "")
                        txtTelefono.IsEnabled = false;
                    if (txtMailEmpresa.Text != "")
                        txtMailEmpresa.IsEnabled = false;

                    cvRepresentante.IsEnabled = false;
                }

                // Same locking for a stored 13-character RUC, including the whole representative
                // section.
                if (txtRuc.Text.Length == 13)
                {
                    if (txtNombreEmpresa.Text != "")
                        txtNombreEmpresa.IsEnabled = false;
                    if (txtDireccion.Text != "")
                        txtDireccion.IsEnabled = false;
                    if (txtCiudad.Text != "")
                        txtCiudad.IsEnabled = false;
                    if (txtProvinciaEmpresa.Text != "")
                        txtProvinciaEmpresa.IsEnabled = false;
                    if (txtTelefono.Text != "")
                        txtTelefono.IsEnabled = false;
                    if (txtMailEmpresa.Text != "")
                        txtMailEmpresa.IsEnabled = false;

                    cvRepresentante.IsEnabled = false;
                }


            }


        }

        /// <summary>
        /// Starts the lookup that matches the number's length: 13 characters queries the RUC path
        /// and 10 queries the natural-person path. Any other length warns, clears the company and
        /// representative fields and empties the box. The download runs in the background, and
        /// MostrarRuc or MostrarNatural fills the form and restores the cursor when it finishes.
        /// </summary>
        private void BtnRucClick(object sender, RoutedEventArgs e)
        {
            var longitud = txtRuc.Text.Length;

            if (txtRuc.Text == string.Empty)
            {
                MessageBox.Show("El campo de Ruc debe ser llenado", "Advertencia RUC", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
           
            switch(longitud)
            { 
                case 10:
                case 13:
                    if (longitud==13)
                    {
                        try
                        {
                            // The number is appended as typed; EvaluarNumeros lets only digits and
                            // '-' into this box.
                            var ruta = protocolo + direccionIP + "/ServicioTelratia.svc/ObtenerRuc/" + txtRuc.Text;
                            _clienteRuc.DownloadDataAsync(new Uri(ruta));

                            Cursor = Cursors.Wait;
                            // A RUC reply can carry representative data and needs an activity, so
                            // those parts open for editing. The CI branch closes them, because a
                            // natural-person reply fills only company fields.
                            cvRepresentante.IsEnabled = true;
                            txtActividadEmpresa.IsEnabled = true;
                        }
                        catch (Exception) { // ignored
                        }
                    }
                    else
                    {
                        if(longitud==10)
                        {
                            try
                            {
                                var ruta = protocolo + direccionIP + "/ServicioTelratia.svc/PersonaNatural/" + txtRuc.Text;
                                _clientePersonaNatural.DownloadDataAsync(new Uri(ruta));

                                Cursor = Cursors.Wait;
                                cvRepresentante.IsEnabled = false;
                                txtActividadEmpresa.IsEnabled = false;
                            }
                            catch (Exception) { // ignored
                            }
                        }
                    }
                    break;
                default:
                    MessageBox.Show("El campo debe contener 10 dígitos si es CI y 13 si es un RUC", "Advertencia", MessageBoxButton.OK, MessageBoxImage.Hand);
                    LimpiarEmpresa();
                    txtRuc.Text = string.Empty;
                    break;
            }
        }

        /// <summary>
        /// Turns the text's UTF-8 bytes into Base64, which btnConsultarFecha_Click places in the
        /// request path. For example, "AB" gives bytes 65 and 66 and the string "QUI=".
        /// </summary>
        public static string Base64Encode(string plainText)
        {
            var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
            return Convert.ToBase64String(plainTextBytes);
        }
      
        /// <summary>
        /// Completion handler for the procedure query. Only the first line of the reply is read and
        /// split on plain commas. At least two pieces count as a record: piece 0 is the procedure
        /// number and piece 1 its date and time. Each box that ends up non-empty is disabled so the
        /// fetched value stays as returned.
        /// </summary>
        private void NumeroFechaTramite(object sender, DownloadDataCompletedEventArgs e)
        {
            try
            {
                if (e.Error == null)
                {
                    Cursor = Cursors.Arrow;
                    // e.Result is read only after e.Error is checked, because reading it after a
                    // failed download throws.
                    _readerNumeroFechaTramite = new StreamReader(new MemoryStream(e.Result));
                    var linea = _readerNumeroFechaTramite.ReadLine();

                    if (linea != string.Empty)
                    {
                        var registrosAdministrados = linea.Split(new[] { ",", }, StringSplitOptions.None);

                        if (registrosAdministrados.Length > 1)
                        { 

                            txtNumeroTramite.Text = _ayudas.RemoverCaracteres(string.Format("{0}", registrosAdministrados[0]));
                            if (txtNumeroTramite.Text != "")
                                txtNumeroTramite.IsEnabled = false;

                            // Trace for a piece reading MM\/DD\/YYYY hh:mm:ss. The text before the
                            // first space is MM\/DD\/YYYY. Removing '/' leaves MM\DD\YYYY, and
                            // turning '\' into '-' gives MM-DD-YYYY. The three parts (month, day,
                            // year) are then reordered as YYYY-MM-DD.
                            var fech = _ayudas.RemoverCaracteres(string.Format("{0}", registrosAdministrados[1]));
                            string[] hor = fech.Split(new[] {" "}, StringSplitOptions.None);
                            var fecha = hor[0].Replace("/","").Replace("\\","-");
                            // A date that yields fewer than three parts here makes the partes[2]
                            // lookup throw, and the catch below reports it.
                            string[] partes = fecha.Split(new[] {"-"}, StringSplitOptions.None);

                            //valor fecha deveria venir asi
                            //2019-05-15
                            var numeroDiaFecha = partes[2] + "-" + partes[0] + "-" + partes[1];
                            txtFechaTramite.Text = numeroDiaFecha;
                            if (txtFechaTramite.Text != "")
                                txtFechaTramite.IsEnabled = false;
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
                MessageBox.Show(ex.Source + " " + ex.ToString(), "Error de conexión", MessageBoxButton.OK, MessageBoxImage.Hand);
                txtRuc.Text = "";
            }
        }

        /// <summary>
        /// Completion handler for the RUC query. Company and representative fields are cleared
        /// first, so nothing from an earlier lookup survives a reply. The first line is split on
        /// the three characters quote, comma, quote. That leaves a stray quote only on the first
        /// and last pieces, and every piece goes through RemoverCaracteres before use.
        /// </summary>
        private void MostrarRuc(object sender, DownloadDataCompletedEventArgs e)
        {
            try
            {
                if (e.Error == null)
                {
                    LimpiarEmpresa();
                    Cursor = Cursors.Arrow;
                    _readerRuc = new StreamReader(new MemoryStream(e.Result));
                    var linea = _readerRuc.ReadLine();

                    if (linea != string.Empty)
                    {
                        var registrosAdministrados = linea.Split(new[] { "\",\"", }, StringSplitOptions.None);
                        // More than one piece counts as a record, but the indexes below need at
                        // least 13 pieces; a shorter reply throws into the catch.
                        if (registrosAdministrados.Length > 1)
                        {
                            // Pieces 0 and 1 go to the hidden identifier labels and pieces 2 to 7
                            // to name, address, city, province, phone and company e-mail. Pieces 8
                            // to 12 are the representative's names, surnames, CI, position and
                            // e-mail. Each company box that receives a value is disabled.
                            lblidConsecionario.Content = _ayudas.RemoverCaracteres(string.Format("{0}", registrosAdministrados[0]));
                            lbladManNumber.Content = _ayudas.RemoverCaracteres(string.Format("{0}", registrosAdministrados[1]));
                            txtNombreEmpresa.Text = _ayudas.RemoverCaracteres(string.Format("{0}", registrosAdministrados[2]));
                            if (txtNombreEmpresa.Text != "")
                                txtNombreEmpresa.IsEnabled = false;

                            txtDireccion.Text = _ayudas.RemoverCaracteres(string.Format("{0}", registrosAdministrados[3]));
                            if (txtDireccion.Text != "")
                                txtDireccion.IsEnabled = false;

                            txtCiudad.Text = _ayudas.RemoverCaracteres(string.Format("{0}", registrosAdministrados[4]));
                            if (txtCiudad.Text != "")
                                txtCiudad.IsEnabled = false;

                            txtProvinciaEmpresa.Text = _ayudas.RemoverCaracteres(string.Format("{0}", registrosAdministrados[5]));
                            if (txtProvinciaEmpresa.Text != "")

                                txtProvinciaEmpresa.IsEnabled = false;

                            txtTelefono.Text = _ayudas.RemoverCaracteres(string.Format("{0}", registrosAdministrados[6]));
                            if (txtTelefono.Text != "")
                                txtTelefono.IsEnabled = false;

                            txtMailEmpresa.Text = _ayudas.RemoverCaracteres(string.Format("{0}", registrosAdministrados[7]));
                            if (txtMailEmpresa.Text != "")
                                txtMailEmpresa.IsEnabled = false;

                            // The surname piece is split on single spaces before cleaning, so two
                            // spaces in a row produce an empty word and change the word count used
                            // below. If the piece is empty, _apellidos keeps the previous lookup's
                            // words, but the empty-surname step further down blanks both surname
                            // boxes anyway.
                            if (registrosAdministrados[9] != string.Empty)
                            {
                                _apellidos = string.Format("{0}", registrosAdministrados[9]).Split(' ');
                            }

                            txtNombreRepresentanteLegal.Text = _ayudas.RemoverCaracteres(string.Format("{0}", registrosAdministrados[8]));
                            // With three words, a short first word (three characters or fewer)
                            // joins the second as the paternal surname: DEL RIO VEGA gives DEL RIO
                            // and VEGA. A short second word is checked afterwards and wins,
                            // joining the third as the maternal surname: VEGA DEL RIO gives VEGA
                            // and DEL RIO, and DE LA TORRE ends as DE and LA TORRE. When neither
                            // word is short, both boxes stay empty from LimpiarEmpresa.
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

                            // Two words map one to each surname, and one word fills only the
                            // paternal surname. Four or more words match no case and leave both
                            // boxes empty.
                            if (_apellidos != null && _apellidos.Length == 2)
                            {
                                txtApellidoPaternoRepresentanteLegal.Text = _ayudas.RemoverCaracteres(_apellidos[0]);
                                txtApellidoMaternoRepresentanteLegal.Text = _ayudas.RemoverCaracteres(_apellidos[1]);
                            }

                            if (_apellidos != null && _apellidos.Length == 1)
                            {
                                txtApellidoPaternoRepresentanteLegal.Text = _ayudas.RemoverCaracteres(_apellidos[0]);
                            }

                            txtCIRepresentanteLegal.Text = _ayudas.RemoverCaracteres(string.Format("{0}", registrosAdministrados[10]));
                            txtCargoRepresentanteLegal.Text = _ayudas.RemoverCaracteres(string.Format("{0}", registrosAdministrados[11]));
                            txtMailRepresentanteLegal.Text = _ayudas.RemoverCaracteres(string.Format("{0}", registrosAdministrados[12]));
                        
                            // An empty surname piece is taken as a sign that representative data
                            // may be missing. The surname boxes are forced empty and the user is
                            // warned.
                            if (registrosAdministrados[9] == string.Empty)
                            {
                                txtApellidoPaternoRepresentanteLegal.Text = string.Empty;
                                txtApellidoMaternoRepresentanteLegal.Text = string.Empty;
                                MessageBox.Show("Es probable que no se registren datos de representante legal.",
                                    "Verificar Información", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            }

                            // Filled representative boxes are disabled like the company boxes, and
                            // empty ones stay open for the user to complete.
                            if (txtNombreRepresentanteLegal.Text != "")
                                txtNombreRepresentanteLegal.IsEnabled = false;
                            if (txtApellidoMaternoRepresentanteLegal.Text != "")
                                txtApellidoMaternoRepresentanteLegal.IsEnabled = false;
                            if (txtApellidoPaternoRepresentanteLegal.Text != "")
                                txtApellidoPaternoRepresentanteLegal.IsEnabled = false;
                            if (txtCargoRepresentanteLegal.Text != "")
                                txtCargoRepresentanteLegal.IsEnabled = false;
                            if (txtCIRepresentanteLegal.Text != "")
                                txtCIRepresentanteLegal.IsEnabled = false;
                            if (txtMailRepresentanteLegal.Text != "")
                                txtMailRepresentanteLegal.IsEnabled = false;
                        }
                        else
                        {
                            MessageBox.Show("No se encontró registros para este RUC, ingrese los datos correspondientes a esta Empresa en la página web de la JALLEVIK ",
                               "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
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
        /// Completion handler for the CI query. It reads, splits and cleans the reply like
        /// MostrarRuc but uses only pieces 0 to 7: the two identifier labels and the six company
        /// fields. A record therefore needs at least eight pieces, and the representative fields
        /// stay as LimpiarEmpresa left them.
        /// </summary>
        private void MostrarNatural(object sender, DownloadDataCompletedEventArgs e)
        {
            try
            {
                if (e.Error == null)
                {
                    LimpiarEmpresa();
                    Cursor = Cursors.Arrow;
                    _readerPersonaNatural = new StreamReader(new MemoryStream(e.Result));
                    var linea = _readerPersonaNatural.ReadLine();

                    if (linea != string.Empty)
                    {
                        var registrosAdministrados = linea.Split(new[] { "\",\"", }, StringSplitOptions.None);

                        if (registrosAdministrados.Length > 1)
                        {
                            lblidConsecionario.Content = _ayudas.RemoverCaracteres(string.Format("{0}", registrosAdministrados[0]));
                            lbladManNumber.Content = _ayudas.RemoverCaracteres(string.Format("{0}", registrosAdministrados[1]));
                            txtNombreEmpresa.Text = _ayudas.RemoverCaracteres(string.Format("{0}", registrosAdministrados[2]));
                            if (txtNombreEmpresa.Text != "")
                                txtNombreEmpresa.IsEnabled = false;
                            txtDireccion.Text = _ayudas.RemoverCaracteres(string.Format("{0}", registrosAdministrados[3]));
                            if (txtDireccion.Text != "")
                                txtDireccion.IsEnabled = false;
                            txtCiudad.Text = _ayudas.RemoverCaracteres(string.Format("{0}", registrosAdministrados[4]));
                            if (txtCiudad.Text != "")
                                txtCiudad.IsEnabled = false;
                            txtProvinciaEmpresa.Text = _ayudas.RemoverCaracteres(string.Format("{0}", registrosAdministrados[5]));
                            if (txtProvinciaEmpresa.Text != "") 
                                txtProvinciaEmpresa.IsEnabled = false;
                            txtTelefono.Text = _ayudas.RemoverCaracteres(string.Format("{0}", registrosAdministrados[6]));
                            if (txtTelefono.Text != "")
                                txtTelefono.IsEnabled = false;
                            txtMailEmpresa.Text = _ayudas.RemoverCaracteres(string.Format("{0}", registrosAdministrados[7]));
                            if (txtMailEmpresa.Text != "")
                                txtMailEmpresa.IsEnabled = false;
                        }
                        else
                        {
                            MessageBox.Show("No se encontraron registros para esta cédula, ingrese los datos correspondientes a esta Persona en la página web de la JALLEVIK ",
                                "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                            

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
        /// Empties the identifier labels, every company and representative field, and the activity.
        /// It leaves the RUC/CI box and the request and procedure fields alone. The boxes a lookup
        /// disables are enabled again, so a value the next reply leaves out can be typed in.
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
            txtCIRepresentanteLegal.Text = "";
            txtCargoRepresentanteLegal.Text = "";
            txtActividadEmpresa.Text = "";
            txtNombreEmpresa.IsEnabled = txtProvinciaEmpresa.IsEnabled = txtCiudad.IsEnabled = txtDireccion.IsEnabled = true;
            txtTelefono.IsEnabled = txtMailEmpresa.IsEnabled = txtNombreRepresentanteLegal.IsEnabled = true;
            txtApellidoPaternoRepresentanteLegal.IsEnabled = txtApellidoMaternoRepresentanteLegal.IsEnabled = true;
            txtMailRepresentanteLegal.IsEnabled = txtCIRepresentanteLegal.IsEnabled = txtCargoRepresentanteLegal.IsEnabled = true;



        }

        /// <summary>
        /// Shows tomo y fojas only for Renovación (index 1) and Modificación (index 2), and hides
        /// it for Concesión (0) and Frecuencias Temporales (3). With no selection (-1) neither
        /// branch runs, and the visibility stays as it was.
        /// </summary>
        private void CmbObjetoSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (cmbObjeto.SelectedIndex == 1 || cmbObjeto.SelectedIndex == 2)
            {
                lblTomoFojas.Visibility = Visibility.Visible;
                txtTomoFojas.Visibility = Visibility.Visible;
            }
            if (cmbObjeto.SelectedIndex == 0 || cmbObjeto.SelectedIndex == 3)
            {
                lblTomoFojas.Visibility = Visibility.Hidden;
                txtTomoFojas.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Saves only when at least one of RUC, service type, system type, activity or
        /// representative names is filled; a blank form is ignored. If HaCambiado reports a change
        /// after Comparar, a copy of _objeto1A becomes the only stored entry. Whether or not anything
        /// changed, Guardar is then disabled and Validar shown, since an entry now exists to
        /// validate.
        /// </summary>
        private void BtnGuardarClick(object sender, RoutedEventArgs e)
        {
            Comparar();

            if (_objeto1A.Ruc != String.Empty || _objeto1A.TipoServicio != String.Empty || _objeto1A.TipoSistema != String.Empty ||
                _objeto1A.ActividadEmpresa != String.Empty || _objeto1A.NombresRepresentanteLegal != String.Empty)
            {
                if (_objeto1A.HaCambiado)
                {
                    if (Persistencia.Lista1A == null) Persistencia.Lista1A = new List<Clase_1A>();
                    Persistencia.Lista1A.Clear();
                    Persistencia.Lista1A.Add(Persistencia.Copia(_objeto1A));
                    Persistencia.Lista1A[0].HaCambiado = false;
                    _objeto1A.HaCambiado = false;
                    MessageBox.Show("Formulario RC-1A guardado", "Formulario RC-1A", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }

                btnGuardar.IsEnabled = false;
                btnValidar.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Re-reads the controls and enables Guardar when HaCambiado reports a change. It never
        /// disables the button, so it stays on until a save or a successful validation turns it
        /// off.
        /// </summary>
        private void ActivarBtnGuardar()
        {
            Comparar();
            if (_objeto1A.HaCambiado)
            {
                btnGuardar.IsEnabled = true;
            }
        }

        /// <summary>
        /// Picks the check by the length of the RUC/CI box: 10 characters uses the CI rules and 13
        /// the RUC rules, while any other length only shows a message. Both checks also handle the
        /// Habilitar state of the button.
        /// </summary>
        private void BtnValidarClick(object sender, RoutedEventArgs e)
        {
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
        /// Disables the six company boxes that lookups fill. Activity and the RUC/CI box stay
        /// editable while their section is enabled.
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

        /// <summary>
        /// When the button reads Habilitar, this branch unlocks a validated form. Guardar comes
        /// back, the stored entry's Validar flag is cleared, and the button returns to Validar but
        /// stays hidden until the next save shows it. The request and company sections reopen with
        /// the company boxes still locked and the representative section closed.
        /// </summary>
        private  void ValidarRUC()
        {
            if (btnValidar.Content.ToString() == "Habilitar")
            {
                btnGuardar.IsEnabled = true;
                Persistencia.Lista1A[0].Validar = false;
                btnValidar.Content = "Validar";
                btnValidar.Visibility = Visibility.Hidden;
                cvEmpresa.IsEnabled = true;
                cvRepresentante.IsEnabled = false;
                cvSolicitud.IsEnabled = true;
                BloquearEmpresa();
            }
            else
            {
                // Checks the stored entry in Persistencia.Lista1A rather than the controls, which
                // is why the failure message reminds the user to save. Eighteen fields are
                // required: the four request choices, the company with its activity and phone, and
                // the whole representative. Each missing text field is painted light yellow; the
                // combo boxes are only listed.
                if (Persistencia.Lista1A.Count != 0)
                {
                    var lista = new List<string>();

                    var t = Persistencia.Lista1A[0];

                    if (t.TipoServicio == String.Empty)
                        lista.Add("El tipo de servicio");
                    if (t.TipoSistema == String.Empty)
                        lista.Add("El tipo de sistema");
                    if (t.TipoUsoFreq == String.Empty)
                        lista.Add("El tipo de uso de frecuencias");
                    if (t.ObjetoSolicitud == String.Empty)
                        lista.Add("El objeto de la solicitud");
                    if (t.Ruc == String.Empty)
                    {
                        txtRuc.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                        lista.Add("El RUC");
                    }
                    if (t.NombreEmpresa == String.Empty)
                    {
                        txtNombreEmpresa.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                        lista.Add("El nombre de la Empresa");
                    }
                    if (t.ProvinciaEmpresa == String.Empty)
                    {
                        txtProvinciaEmpresa.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                        lista.Add("La provincia");
                    }
                    if (t.CiudadEmpresa == String.Empty)
                    {
                        txtCiudad.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                        lista.Add("La ciudad");
                    }
                    if (t.DireccionEmpresa == String.Empty)
                    {
                        txtDireccion.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                        lista.Add("La dirección de la empresa");
                    }
                    if (t.ActividadEmpresa == String.Empty)
                    {
                        lista.Add("La actividad de la empresa");
                        txtActividadEmpresa.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                    }

                    if (t.CorreoEmpresa == String.Empty)
                    {
                        lista.Add("El correo de la empresa");
                        txtMailEmpresa.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                    }

                    if (t.ApellidoPaternoRepresentanteLegal == String.Empty)
                    {
                        txtApellidoPaternoRepresentanteLegal.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                        lista.Add("El apellido paterno del Represente Legal");
                    }
                    if (t.NombresRepresentanteLegal == String.Empty)
                    {
                        txtNombreRepresentanteLegal.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                        lista.Add("El nombre del Represntante Legal");
                    }
                    if (t.CargoRepresentante == String.Empty)
                    {
                        lista.Add("El cargo del Representante Legal");
                        txtCargoRepresentanteLegal.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                    }

                    if (t.CedulaRepresentanteLegal == String.Empty)
                    {
                        lista.Add("La CI del Representante Legal");
                        txtCIRepresentanteLegal.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                    }

                    if (t.ApellidoMaternoRepresentanteLegal == String.Empty)
                    {
                        txtApellidoMaternoRepresentanteLegal.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                        lista.Add("El apellido materno del Representante Legal");
                    }

                    if (t.MailRepresentante == String.Empty)
                    {
                        lista.Add("El mail del Representante Legal");
                        txtMailRepresentanteLegal.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;

                    }

                    if (t.TelefonoEmpresa == String.Empty)
                    {
                        lista.Add("El teléfono de la empresa");
                        txtTelefono.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                    }

                    // With nothing missing, the entry is marked validated and the window locks
                    // exactly as Main does for a validated entry; Habilitar unlocks it.
                    if (lista.Count == 0)
                    {
                        t.Validar = true;
                        cvEmpresa.IsEnabled = false;
                        cvSolicitud.IsEnabled = false;
                        cvRepresentante.IsEnabled = false;
                        MessageBox.Show("Formulario RC-1A validado con éxito. Para EDITAR el Formulario presione Habilitar o para SALIR presione el icono de cerrar.", "Formulario Validado", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        btnValidar.Content = "Habilitar";
                        btnGuardar.IsEnabled = false;
                    }

                    // If only the company e-mail were empty, the list would hold one line. The
                    // message would then read "Por favor ingrese:", then "El correo de la
                    // empresa", then the reminder to save.
                    if (lista.Count != 0)
                    {
                        t.Validar = false;
                        string result = String.Join(Environment.NewLine, lista.ToArray());
                        MessageBox.Show("Por favor ingrese:" + Environment.NewLine + result + Environment.NewLine +
                                        "Si ya lo hizo asegúrese de haber guardado el Formulario",
                            "Error de Validación", MessageBoxButton.OK,
                            MessageBoxImage.Hand);
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as ValidarRUC, for a 10-character CI, but only eleven fields are required: the
        /// four request choices, the CI in the RUC box, and the company name, province, city,
        /// address, phone and e-mail. Activity and representative data are not checked, matching
        /// the CI lookup, which fills no representative fields.
        /// </summary>
        public void ValidarCI()
        {
            if (btnValidar.Content.ToString() == "Habilitar")
            {
                btnGuardar.IsEnabled = true;
                Persistencia.Lista1A[0].Validar = false;
                btnValidar.Content = "Validar";
                btnValidar.Visibility = Visibility.Hidden;
                cvEmpresa.IsEnabled = true;
                cvRepresentante.IsEnabled = false;
                cvSolicitud.IsEnabled = true;
                BloquearEmpresa();
            }
            else
            {
                if (Persistencia.Lista1A.Count != 0)
                {
                    var lista = new List<string>();

                    var t = Persistencia.Lista1A[0];

                    if (t.TipoServicio == String.Empty)
                        lista.Add("El tipo de servicio");
                    if (t.TipoSistema == String.Empty)
                        lista.Add("El tipo de sistema");
                    if (t.TipoUsoFreq == String.Empty)
                        lista.Add("El tipo de uso de frecuencias");
                    if (t.ObjetoSolicitud == String.Empty)
                        lista.Add("El objeto de la solicitud");
                    if (t.Ruc == String.Empty)
                    {
                        txtRuc.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                        lista.Add("El RUC");
                    }
                    if (t.NombreEmpresa == String.Empty)
                    {
                        txtNombreEmpresa.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                        lista.Add("El nombre de la Empresa");
                    }
                    if (t.ProvinciaEmpresa == String.Empty)
                    {
                        txtProvinciaEmpresa.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                        lista.Add("La provincia");
                    }
                    if (t.CiudadEmpresa == String.Empty)
                    {
                        txtCiudad.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                        lista.Add("La ciudad");
                    }
                    if (t.DireccionEmpresa == String.Empty)
                    {
                        txtDireccion.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                        lista.Add("La dirección de la empresa");
                    }

                    if (t.TelefonoEmpresa == String.Empty)
                    {
                        lista.Add("El teléfono de la empresa");
                        txtTelefono.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                    }

                    if (t.CorreoEmpresa == String.Empty)
                    {
                        lista.Add("El correo de la empresa");
                        txtMailEmpresa.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                    }

                    if (lista.Count == 0)
                    {
                        t.Validar = true;
                        cvEmpresa.IsEnabled = false;
                        cvSolicitud.IsEnabled = false;
                        cvRepresentante.IsEnabled = false;
                        MessageBox.Show("Formulario RC-1A validado con éxito. Para EDITAR el Formulario presione Habilitar o para SALIR presione el ícono de cerrar.", "Formulario Validado", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        btnValidar.Content = "Habilitar";
                        btnGuardar.IsEnabled = false;
                    }

                    if (lista.Count != 0)
                    {
                        t.Validar = false;
                        string result = String.Join(Environment.NewLine, lista.ToArray());
                        MessageBox.Show("Por favor ingrese:" + Environment.NewLine + result + Environment.NewLine +
                                        "Si ya lo hizo asegúrese de haber guardado el Formulario",
                            "Error de Validación", MessageBoxButton.OK,
                            MessageBoxImage.Hand);
                    }
                }
            }
        }

        /// <summary>
        /// Bound to MouseEnter on the window's grid, so the Guardar state is re-evaluated each time
        /// the pointer enters the form.
        /// </summary>
        private void ActivarBtn(object sender, System.Windows.Input.MouseEventArgs e)
        {
            ActivarBtnGuardar();
        }

        /// <summary>
        /// These TextChanged handlers return a box to white once its text changes, removing the
        /// yellow mark set by validation. They also fire when code writes the text, as a lookup or
        /// LimpiarEmpresa does.
        /// </summary>
        private void txtCargoRepresentanteLegal_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            txtCargoRepresentanteLegal.Background = System.Windows.Media.Brushes.White;
        }

        private void txtActividadEmpresa_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            txtActividadEmpresa.Background = System.Windows.Media.Brushes.White;
        }

        private void txtCIRepresentanteLegal_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            txtCIRepresentanteLegal.Background = System.Windows.Media.Brushes.White;
        }

        private void txtMailRepresentanteLegal_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            txtMailRepresentanteLegal.Background = System.Windows.Media.Brushes.White;
        }

        private void txtMailEmpresa_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            txtMailEmpresa.Background = System.Windows.Media.Brushes.White;
        }

        private void txtApellidoMaternoRepresentanteLegal_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            txtApellidoMaternoRepresentanteLegal.Background = System.Windows.Media.Brushes.White;
        }

        private void txtNombreRepresentanteLegal_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            txtNombreRepresentanteLegal.Background = System.Windows.Media.Brushes.White;
        }

        private void txtNombreEmpresa_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            txtNombreEmpresa.Background = System.Windows.Media.Brushes.White;
        }

        private void txtApellidoPaternoRepresentanteLegal_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            txtApellidoPaternoRepresentanteLegal.Background = System.Windows.Media.Brushes.White;
        }

        private void txtProvinciaEmpresa_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            txtProvinciaEmpresa.Background = System.Windows.Media.Brushes.White;
        }

        private void txtCiudad_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            txtCiudad.Background = System.Windows.Media.Brushes.White;
        }

        private void txtTelefono_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            txtTelefono.Background = System.Windows.Media.Brushes.White;
        }

        private void txtDireccion_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            txtDireccion.Background = System.Windows.Media.Brushes.White;
        }

        /// <summary>
        /// Accepts codes 33 to 96: punctuation, digits, uppercase A to Z and the symbols between
        /// 'Z' and lowercase 'a'. Space (32) and lowercase letters from 'a' (97) up are dropped.
        /// The company address box uses it, so '#' (35) passes while 'a' and a space are refused.
        /// </summary>
        private void SoloMayusculas(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            int charCode = Convert.ToInt32(Convert.ToChar(e.Text));
            if ((charCode >= 33 && charCode <= 96))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }
        
        /// <summary>
        /// Needs a request code, which is Base64-encoded into the procedure query path and fetched
        /// in the background. NumeroFechaTramite fills the number and date when the reply arrives.
        /// Unlike the RUC lookup, a failure to start the request is reported with the full
        /// exception text.
        /// </summary>
        private void btnConsultarFecha_Click(object sender, RoutedEventArgs e) //boton consular fecha de solicitud
        {

            if (txtCodigoSolicitud.Text == string.Empty)
            {
                MessageBox.Show("El campo del Código de la Solicitud debe ser llenado", "Advertencia", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            try
            {
 
                var ruta = protocolo+ direccionIP + "/ServicioTelratia.svc/ConsultaTramite/" + Base64Encode(txtCodigoSolicitud.Text);
                _clienteNumeroFechaTramite.DownloadDataAsync(new Uri(ruta));

                Cursor = Cursors.Wait;
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Source + " " + ex.ToString(), "Error de conexión", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
    }
}
