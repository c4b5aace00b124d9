/*
 * Drives a tabbed WPF editor for a list of antenna records, one tab per antenna, each holding a
 * Formato3A control. Load builds tabs from Persistencia.Lista3A and keeps a second list of
 * Clase_3A objects as a snapshot. Comparar checks the tabs against that snapshot and sets a shared
 * dirty flag. Save, close and mouse handlers read that flag to decide whether to enable saving,
 * write the tabs back through Guarda, or prompt the user. The validate button switches between
 * locking the form after checking the stored records and unlocking it together with the first
 * record of each related radio-link list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using App_Escritorio.Clases;

namespace App_Escritorio
{
    /// <summary>
    /// Lógica de interacción para FormularioRc3A.xaml
    /// </summary>
    public partial class FormularioRc3A
    {
        private readonly Funciones _ayuda = new Funciones();
        /// <summary>
        /// Reader over the bytes received by MostrarAntena; each download completion replaces it.
        /// </summary>
        private StreamReader _readerAntena;
        private readonly WebClient _clienteAntena = new WebClient();
        /// <summary>
        /// Brand strings parsed by MostrarAntena; CrearPestaña hands this same list to each new
        /// tab's MARCAS.
        /// </summary>
        private readonly List<string> _mensajeMa = new List<string>();
        private Clase_3A _objeto3A;
        /// <summary>
        /// Read from the appSettings keys "direccionIP" and "protocolo" through the legacy
        /// ConfigurationSettings API.
        /// </summary>
        private readonly string direccionIP = System.Configuration.ConfigurationSettings.AppSettings["direccionIP"];
        private readonly string protocolo = System.Configuration.ConfigurationSettings.AppSettings["protocolo"];
        private Formato3A form3A = new Formato3A();
        /// <summary>
        /// Current number of tabs; BtnDuplicarAntenaClick uses it to tell whether any antenna
        /// exists yet.
        /// </summary>
        private int _contarPestaña;
        /// <summary>
        /// Next number used for a tab header and its "A" code; it starts at 1, so the first tab is
        /// "Antena 1" with code "A1".
        /// </summary>
        private int _contarTabItem = 1;
        /// <summary>
        /// Dirty flag. Comparar only sets it to true; the save, close and load paths clear it.
        /// </summary>
        private bool _hacambiado;
        /// <summary>
        /// Snapshot of the last saved or loaded records, in the same order as the tabs, which
        /// Comparar checks the form against.
        /// </summary>
        private readonly List<Clase_3A> _auxLista3A = new List<Clase_3A>();


        public FormularioRc3A()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Appends a tab, focuses it and numbers it from _contarTabItem, so with two tabs the next
        /// is "Antena 3" with code "A3" and default impedance "50". Both counters then advance by
        /// one.
        /// </summary>
        private void CrearPestaña()
        {
            var tabItem = new TabItem { Header = "Antena " + _contarTabItem };
            tbCtrlAntena.Items.Add(tabItem);
            tabItem.Focus();
            var rc3A = new Formato3A();
            rc3A.MARCAS = _mensajeMa;
            tabItem.Content = rc3A;
            rc3A.txtCodigoAntena.Text = "A" + _contarTabItem;
            rc3A.txtImpedanciaAntena.Text = @"50";

            _contarPestaña++;
            _contarTabItem++;
        }

        /// <summary>
        /// DownloadDataCompleted handler. On error it returns before the cursor is reset. The
        /// response text is split on the three-character sequence quote, comma, quote, and each
        /// piece is cleaned by RemoverCaracteres and appended to _mensajeMa. Earlier entries are
        /// kept, so a second download adds to the list.
        /// </summary>
        private void MostrarAntena(object sender, DownloadDataCompletedEventArgs e)
        {
            if (e.Error != null) return;
            Cursor = Cursors.Arrow;
            _readerAntena = new StreamReader(new MemoryStream(e.Result));
            var resultado = _readerAntena.ReadToEnd().Split(new[] { "\",\"" }, StringSplitOptions.None);
            foreach (var d in resultado)
            {
                var caracteres = _ayuda.RemoverCaracteres($"{d}");
                _mensajeMa.Add(caracteres);
            }
        }

        private void BtnNuevaAntenaClick(object sender, RoutedEventArgs e)
        {
            CrearPestaña();
        }

        /// <summary>
        /// Renumbers every tab after a removal so headers and codes run from 1 to n with no gaps.
        /// Example: with tabs A1, A2 and A3, removing A2 leaves two tabs renamed "Antena 1"/A1 and
        /// "Antena 2"/A2, with _contarPestaña at 2 and _contarTabItem at 3.
        /// </summary>
        private void RenombrarPestañas()
        {
            _contarPestaña = tbCtrlAntena.Items.Count;
            _contarTabItem = tbCtrlAntena.Items.Count + 1;
            for (var i = 0; i < _contarPestaña; i++)
            {
                var j = (i + 1);
                ((TabItem)tbCtrlAntena.Items[i]).Header = @"Antena " + j;
                ((Formato3A)((TabItem)tbCtrlAntena.Items[i]).Content).txtCodigoAntena.Text = @"A" + j;
                tbCtrlAntena.Items.Refresh();
            }
        }

        /// <summary>
        /// Removes the selected tab only if its antenna code is not referenced anywhere in the
        /// radio-link data. With no tab selected it does nothing.
        /// </summary>
        private void BtnEliminarAntenaClick(object sender, RoutedEventArgs e)
        {
            if (tbCtrlAntena.SelectedItem == null) return;

            var sePuedeEliminar = true;
            var codigo = ((Formato3A)((TabItem)tbCtrlAntena.SelectedItem).Content).txtCodigoAntena.Text;
            if (codigo != null)
            {

                // The checks keep running after a match. Any single reference in 9A, 9B or 5A is
                // enough to block the removal.
                foreach (var t in Persistencia.Lista9A)
                {
                    if (t.AntenaAsociada1 == codigo || t.AntenaAsociada2 == codigo)
                    {
                        sePuedeEliminar = false;
                    }

                }

                // For each 9B circuit, Lista9B entries are checked against AntenaAsociada1 and
                // fixed-station entries against AntenaAsociada2.
                for (var i = 0; i < Persistencia.Circuito9B.Count; i++)
                {
                    foreach (var t in Persistencia.Circuito9B[i].Lista9B)
                    {
                        if (t.AntenaAsociada1 == codigo)
                        {
                            sePuedeEliminar = false;
                        }

                    }
                    foreach (var t in Persistencia.Circuito9B[i].ListaEstacionesFijas9B)
                    {
                        if (t.AntenaAsociada2 == codigo)
                        {
                            sePuedeEliminar = false;
                        }

                    }
                }


                // For each 5A circuit, repeaters are checked against AntenaAsociadaRepetidora1 and
                // fixed stations against AntenaAsociadaFija1.
                for (var i = 0; i < Persistencia.Circuitos5A.Count; i++)
                {
                    foreach (var t in Persistencia.Circuitos5A[i].ListaRepetidoras5A)
                    {
                        if (t.AntenaAsociadaRepetidora1 == codigo)
                        {
                            sePuedeEliminar = false;
                        }

                    }
                    foreach (var t in Persistencia.Circuitos5A[i].ListaFijas5A)
                    {
                        if (t.AntenaAsociadaFija1 == codigo)
                        {
                            sePuedeEliminar = false;
                        }

                    }

                }
            }
            if (sePuedeEliminar)
            {
                // Renaming must follow the removal, because it rebuilds the counters from the
                // remaining Items.Count.
                tbCtrlAntena.Items.Remove(tbCtrlAntena.SelectedItem);
                RenombrarPestañas();
            }
            else
            {
                MessageBox.Show("Por favor asegúrese de que esta antena no esta siendo utilizada en los formularios de Radioenlaces");
            }


        }

        /// <summary>
        /// Saves only when Comparar reports a change. It then rebuilds the snapshot from
        /// Persistencia.Copia of each saved record with HaCambiado cleared, so the next comparison
        /// starts clean. In every case the save button is disabled and the validate button shown.
        /// </summary>
        private void BtnGuardarAntenasClick(object sender, RoutedEventArgs e)
        {
            Comparar();
            if (_hacambiado)
            {
                Guarda();
                _hacambiado = false;
                _auxLista3A.Clear();

                for (var i = 0; i < App_Escritorio.Clases.Persistencia.Lista3A.Count; i++)
                {
                    _auxLista3A.Add(Persistencia.Copia(App_Escritorio.Clases.Persistencia.Lista3A[i]));
                    _auxLista3A[i].HaCambiado = false;
                    _hacambiado = false;
                }
                MessageBox.Show("Formulario FO-DRE-02 guardado", "Formulario FO-DRE-02", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            btnGuardarAntenas.IsEnabled = false;
            btnValidar.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Replaces Persistencia.Lista3A with one new Clase_3A per tab, in tab order. The
        /// constructor argument order here matches the one used in Load.
        /// </summary>
        private void Guarda()
        {

            App_Escritorio.Clases.Persistencia.Lista3A.Clear();
            _contarPestaña = tbCtrlAntena.Items.Count;
            for (var i = 0; i < _contarPestaña; i++)
            {
                Clase_3A objeto3A;
                var c3AFormato = (Formato3A)((TabItem)tbCtrlAntena.Items[i]).Content;
                // When the alternate frequency combo is visible, its text is copied into
                // cmbFrecuenciasAntena first, so the stored range comes from whichever combo the
                // user actually sees.
                if (c3AFormato.cmbFrecuenciasAntenaMt.Visibility == Visibility.Visible)
                {
                    c3AFormato.cmbFrecuenciasAntena.Text = c3AFormato.cmbFrecuenciasAntenaMt.Text;
                }
                objeto3A = new Clase_3A(c3AFormato.txtCodigoAntena.Text, c3AFormato.lblIdMarca.Content.ToString(),
                    c3AFormato.txtNAntena.Text, c3AFormato.cmbMarcaAntena.Text,
                    c3AFormato.cmbModeloAntena.Text, c3AFormato.cmbFrecuenciasAntena.Text,
                    c3AFormato.cmbTipoAntena.Text, c3AFormato.txtImpedanciaAntena.Text,
                    c3AFormato.cmbPolarizacionAntena.Text, c3AFormato.txtGananciaAntena.Text,
                    c3AFormato.txtDiametroAntena.Text, c3AFormato.txtAzimutAntena.Text,
                    c3AFormato.txtAnguloElevacionAntena.Text, c3AFormato.txtAlturaBaseAntena.Text);
                Clases.Persistencia.Lista3A.Add(objeto3A);
            }

        }

        /// <summary>
        /// Window closing handler. It prompts only when there are changes and saving is still
        /// enabled. Yes saves and closes, No closes without saving, and Cancel or dismissing the
        /// dialog sets e.Cancel to keep the window open.
        /// </summary>
        private void Cerrar(object sender, CancelEventArgs e)
        {
            Comparar();
            if (_hacambiado && btnGuardarAntenas.IsEnabled)
            {

                const string mensaje = "El Formulario FO-DRE-02 debe ser guardado. Haga clic en Sí para guardar y salir, No para salir sin guardar los cambios, o en Cancelar para no salir.";
                const string titulo = "Formulario FO-DRE-02";
                const MessageBoxButton botones = MessageBoxButton.YesNoCancel;
                const MessageBoxImage icono = MessageBoxImage.Warning;

                switch (MessageBox.Show(mensaje, titulo, botones, icono))
                {
                    case MessageBoxResult.Yes:
                        Guarda();
                        _hacambiado = false;
                        break;
                    case MessageBoxResult.No:
                        break;
                    default:
                        e.Cancel = true;
                        break;
                }

            }
        }

        /// <summary>
        /// Writes the current tab values into the matching snapshot objects one index at a time,
        /// then reads each object's HaCambiado.
        /// </summary>
        public void Comparar()//Hace las comparaciones con el formulario guardado anteriormente y el nuevo a ser guardado, para saber si el formulario ya había sido guardado o aun no.
        {
            var contar = 0;

            // A different count means a tab was added or removed since the snapshot, so no
            // field-by-field comparison is needed.
            if (tbCtrlAntena.Items.Count == _auxLista3A.Count)
            {
                foreach (var objeto3A in _auxLista3A)
                {
                    var form3A = (Formato3A)((TabItem)tbCtrlAntena.Items[contar]).Content;
                    objeto3A.Codigo = form3A.txtCodigoAntena.Text;
                    objeto3A.IdMarca = form3A.lblIdMarca.Content.ToString();
                    objeto3A.EanIdent = form3A.txtNAntena.Text;
                    objeto3A.Marca = form3A.cmbMarcaAntena.Text;
                    objeto3A.Modelo = form3A.cmbModeloAntena.Text;
                    objeto3A.Tipo = form3A.cmbTipoAntena.Text;
                    objeto3A.Impedancia = form3A.txtImpedanciaAntena.Text;
                    objeto3A.Polarizacion = form3A.cmbPolarizacionAntena.Text;
                    objeto3A.Ganancia = form3A.txtGananciaAntena.Text;
                    // Same alternate-combo copy as in Guarda, so both read the frequency range in
                    // the same way.
                    if (form3A.cmbFrecuenciasAntenaMt.Visibility == Visibility.Visible)
                    {
                        form3A.cmbFrecuenciasAntena.Text = form3A.cmbFrecuenciasAntenaMt.Text;
                    }
                    objeto3A.RangoFrecuencias = form3A.cmbFrecuenciasAntena.Text;
                    objeto3A.Altura = form3A.txtAlturaBaseAntena.Text;
                    objeto3A.Angulo = form3A.txtAnguloElevacionAntena.Text;
                    objeto3A.Azimut = form3A.txtAzimutAntena.Text;
                    objeto3A.Diametro = form3A.txtDiametroAntena.Text;
                    contar++;

                    if (objeto3A.HaCambiado)
                    {
                        _hacambiado = true; //Si cambia algo, entonces el formulario no ha sido guardado.
                    }
                }
            }
            else
            {
                _hacambiado = true; //Si se añadio o elimino alguna antena, el formulario no ha sido guardado.
            }
        }

        /// <summary>
        /// Runs InitiateSSLTrust, then creates one tab per stored record in order, so tab i matches
        /// Lista3A[i] and _auxLista3A[i]. The validate button stays hidden when there are no
        /// records.
        /// </summary>
        private void Load(object sender, RoutedEventArgs e)
        {
            InitiateSSLTrust();
            btnValidar.Visibility = Visibility.Hidden;
            for (var i = 0; i < Persistencia.Lista3A.Count; i++)
            {
                var clase = Persistencia.Lista3A[i];
                if (i >= 0)
                {
                    CrearPestaña();
                }
                var pestaña3A = (Formato3A)((TabItem)tbCtrlAntena.Items[i]).Content;

                pestaña3A.txtAlturaBaseAntena.Text = clase.Altura;
                pestaña3A.txtAnguloElevacionAntena.Text = clase.Angulo;
                pestaña3A.txtAzimutAntena.Text = clase.Azimut;
                pestaña3A.txtCodigoAntena.Text = clase.Codigo;
                pestaña3A.txtDiametroAntena.Text = clase.Diametro;
                pestaña3A.txtImpedanciaAntena.Text = clase.Impedancia;
                pestaña3A.txtNAntena.Text = clase.EanIdent;
                // The combos are made editable before their Text is set, so stored values that are
                // not among the combo's items can still be shown.
                pestaña3A.txtGananciaAntena.IsEditable = true;
                // An empty stored gain leaves the control's default text in place.
                if (clase.Ganancia != "")
                {
                    pestaña3A.txtGananciaAntena.Text = clase.Ganancia;
                }
                pestaña3A.cmbMarcaAntena.IsEditable = true;
                pestaña3A.cmbMarcaAntena.Text = clase.Marca;
                pestaña3A.cmbModeloAntena.IsEditable = true;
                pestaña3A.cmbModeloAntena.Text = clase.Modelo;
                pestaña3A.lblIdMarca.Content = clase.IdMarca;
                // In mt mode the stored range goes into the alternate combo, which Guarda and
                // Comparar read back whenever it is visible.
                if (Clases.Persistencia.mt)
                {
                    pestaña3A.cmbFrecuenciasAntena.Text = pestaña3A.cmbFrecuenciasAntenaMt.Text;
                    pestaña3A.cmbFrecuenciasAntenaMt.Text = clase.RangoFrecuencias;
                }
                else
                {
                    pestaña3A.cmbFrecuenciasAntena.Text = clase.RangoFrecuencias;
                }
                pestaña3A.cmbPolarizacionAntena.Text = clase.Polarizacion;
                pestaña3A.cmbTipoAntena.Text = clase.Tipo;


                // Built from Lista3A rather than taken as the same instance, so later edits that
                // Comparar writes into the snapshot do not change the stored record.
                _objeto3A = new Clase_3A(Persistencia.Lista3A[i].Codigo,
                    Persistencia.Lista3A[i].IdMarca,
                    Persistencia.Lista3A[i].EanIdent,
                    Persistencia.Lista3A[i].Marca,
                    Persistencia.Lista3A[i].Modelo,
                    Persistencia.Lista3A[i].RangoFrecuencias,
                    Persistencia.Lista3A[i].Tipo,
                    Persistencia.Lista3A[i].Impedancia,
                    Persistencia.Lista3A[i].Polarizacion,
                    Persistencia.Lista3A[i].Ganancia,
                    Persistencia.Lista3A[i].Diametro,
                    Persistencia.Lista3A[i].Azimut,
                    Persistencia.Lista3A[i].Angulo,
                    Persistencia.Lista3A[i].Altura);
                _auxLista3A.Add(_objeto3A);
                _auxLista3A[i].HaCambiado = false;
                _hacambiado = false;



                // A record saved as validated locks its tab and disables save, new, delete and
                // duplicate, and relabels the validate button "Habilitar" so the next click
                // unlocks.
                if (clase.Validar)
                {
                    pestaña3A.IsEnabled = false;
                    btnValidar.Content = "Habilitar";
                    btnGuardarAntenas.IsEnabled = false;
                    btnNuevaAntena.IsEnabled = false;
                    btnEliminarAntena.IsEnabled = false;
                    btnDuplicarAntena.IsEnabled = false;
                }
                else
                {
                    clase.Validar = false;
                }
                btnValidar.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Adds a tab copied field by field from the selected tab, with a new header and code taken
        /// from _contarTabItem. The code itself is not copied.
        /// </summary>
        private void BtnDuplicarAntenaClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (_contarPestaña != 0)
                {
                    // SelectedContent is the Formato3A of the selected tab. Any exception in the
                    // copy, such as having no selection, ends in the catch and its message.
                    var form3ATab = (Formato3A)tbCtrlAntena.SelectedContent;

                    var tabItem = new TabItem { Header = @"Antena " + _contarTabItem };
                    tbCtrlAntena.Items.Add(tabItem);
                    tabItem.Focus();
                    var rc3A = new Formato3A();
                    tabItem.Content = rc3A;
                    rc3A.txtCodigoAntena.Text = "A" + _contarTabItem;

                    _contarPestaña++;
                    _contarTabItem++;

                    rc3A.cmbMarcaAntena.IsEditable = true;
                    rc3A.cmbModeloAntena.IsEditable = true;
                    rc3A.txtGananciaAntena.IsEditable = true;
                    rc3A.txtAlturaBaseAntena.Text = form3ATab.txtAlturaBaseAntena.Text;
                    rc3A.txtAnguloElevacionAntena.Text = form3ATab.txtAnguloElevacionAntena.Text;
                    rc3A.txtAzimutAntena.Text = form3ATab.txtAzimutAntena.Text;
                    rc3A.txtDiametroAntena.Text = form3ATab.txtDiametroAntena.Text;
                    rc3A.txtGananciaAntena.Text = form3ATab.txtGananciaAntena.Text;
                    rc3A.txtImpedanciaAntena.Text = form3ATab.txtImpedanciaAntena.Text;
                    rc3A.cmbMarcaAntena.Text = form3ATab.cmbMarcaAntena.Text;
                    rc3A.lblIdMarca.Content = form3ATab.lblIdMarca.Content;
                    rc3A.cmbModeloAntena.Text = form3ATab.cmbModeloAntena.Text;
                    rc3A.cmbFrecuenciasAntena.Text = form3ATab.cmbFrecuenciasAntena.Text;
                    rc3A.cmbFrecuenciasAntenaMt.Text = form3ATab.cmbFrecuenciasAntenaMt.Text;
                    rc3A.cmbPolarizacionAntena.Text = form3ATab.cmbPolarizacionAntena.Text;
                    rc3A.cmbTipoAntena.Text = form3ATab.cmbTipoAntena.Text;
                    rc3A.txtNAntena.Text = form3ATab.txtNAntena.Text;
                }
            }
            catch (Exception)
            {
                MessageBox.Show("ERROR; CREE UNA ANTENA");
            }
        }

        /// <summary>
        /// The button's label selects the mode: "Habilitar" unlocks, and anything else validates
        /// the stored records.
        /// </summary>
        private void BtnValidarClick(object sender, RoutedEventArgs e) //método que se lanza al momento de validar el formulario
        {
            try
            {
                if (btnValidar.Content.ToString() == "Habilitar")
                {
                    // Unlocking clears Validar on every stored antenna, re-enables each tab and
                    // the editing buttons, and hides the validate button until the next save shows
                    // it again.
                    Clases.Persistencia.Lista3A[0].Validar = false;
                    btnValidar.Content = "Validar";
                    btnValidar.Visibility = Visibility.Hidden;
                    btnGuardarAntenas.IsEnabled = true;
                    btnNuevaAntena.IsEnabled = true;
                    btnDuplicarAntena.IsEnabled = true;
                    btnEliminarAntena.IsEnabled = true;

                    for (var i = 0; i < Persistencia.Lista3A.Count; i++)
                    {
                        Persistencia.Lista3A[i].Validar = false;
                        ((Formato3A)((TabItem)tbCtrlAntena.Items[i]).Content).IsEnabled = true;
                    }

                    // The radio-link forms that reference antennas are marked as not validated as
                    // well. Only their first record carries the flag, so only that one is cleared,
                    // once per circuit for 9B and 5A.
                    if (Persistencia.Lista9A.Count != 0 && App_Escritorio.Clases.Persistencia.Lista9A[0].Validar)
                        App_Escritorio.Clases.Persistencia.Lista9A[0].Validar = false;

                    if (Persistencia.Circuito9B.Count != 0 && App_Escritorio.Clases.Persistencia.Circuito9B[0].Lista9B[0].Validar)
                    {
                        for (var i = 0; i < Persistencia.Circuito9B.Count; i++)
                        {
                            App_Escritorio.Clases.Persistencia.Circuito9B[i].Lista9B[0].Validar = false;
                        }
                    }

                    if (Persistencia.Circuitos5A.Count != 0 && App_Escritorio.Clases.Persistencia.Circuitos5A[0].Lista5A[0].Validar)
                    {
                        for (var i = 0; i < Persistencia.Circuitos5A.Count; i++)
                        {
                            App_Escritorio.Clases.Persistencia.Circuitos5A[i].Lista5A[0].Validar = false;
                        }
                    }

                }
                else if (Persistencia.Lista3A.Count != 0)
                {
                    // Validation reads the saved Lista3A and not the tab controls, so unsaved
                    // edits are not checked. This is why the error message asks the user to save
                    // first. Tab i is fetched only to highlight its empty fields.
                    var faltan = new List<string>();
                    var mensajes = string.Empty;

                    for (var i = 0; i < Persistencia.Lista3A.Count; i++)
                    {
                        var clase3A = Clases.Persistencia.Lista3A[i];
                        var form3A = (Formato3A)((TabItem)tbCtrlAntena.Items[i]).Content;

                        if (clase3A.Marca == string.Empty)
                        {
                            faltan.Add("La marca de la Antena " + (i + 1));
                        }
                        if (clase3A.Modelo == string.Empty)
                        {
                            faltan.Add("El modelo de la Antena " + (i + 1));
                        }
                        if (clase3A.RangoFrecuencias == string.Empty)
                        {
                            faltan.Add("El rango de frecuencias de la Antena " + (i + 1));
                        }
                        // In mt mode, when the first 1A record's service type is "MA-RU", the
                        // range must equal "117.975-137" exactly, and any other text is reported
                        // as outside the aeronautical mobile range.
                        if (Persistencia.mt && Persistencia.Lista1A[0].TipoServicio == "MA-RU" && clase3A.RangoFrecuencias != "117.975-137")
                        {
                            faltan.Add("Un rango de frecuencias correcto para la Antena " + (i + 1) + ", está fuera del rango para MOVIL AERONAUTICO");
                        }
                        if (clase3A.Tipo == string.Empty)
                        {
                            faltan.Add("El tipo de la Antena " + (i + 1));
                        }
                        if (clase3A.Polarizacion == string.Empty)
                        {
                            faltan.Add("La polarización de la Antena " + (i + 1));
                        }
                        // Gain and height are both reported and highlighted in
                        // LightGoldenrodYellow on the tab. The other missing fields are only
                        // listed.
                        if (clase3A.Ganancia == string.Empty)
                        {
                            faltan.Add("La ganancia de la Antena " + (i + 1));
                            form3A.txtGananciaAntena.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                        }
                        if (clase3A.Altura == string.Empty)
                        {
                            faltan.Add("La altura de la Antena " + (i + 1));
                            form3A.txtAlturaBaseAntena.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                        }

                    }

                    // mensajes is never filled in this method, so success depends on faltan alone.
                    // Success locks every tab and sets Validar on every stored record.
                    if ((faltan.Count == 0) && (mensajes == string.Empty))
                    {
                        for (var i = 0; i < Persistencia.Lista3A.Count; i++)
                        {
                            ((Formato3A)((TabItem)tbCtrlAntena.Items[i]).Content).IsEnabled = false;
                            App_Escritorio.Clases.Persistencia.Lista3A[i].Validar = true;
                        }

                        btnValidar.Content = "Habilitar";
                        btnGuardarAntenas.IsEnabled = false;
                        btnNuevaAntena.IsEnabled = false;
                        btnEliminarAntena.IsEnabled = false;
                        btnDuplicarAntena.IsEnabled = false;

                        MessageBox.Show("Formulario FO-DRE-02 validado con éxito. Para EDITAR el Formulario presione Habilitar o para SALIR presione el ícono de cerrar.", "Formulario Validado", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    else
                    {
                        // A failed validation leaves the tabs editable and lists one missing item
                        // per line, numbered by antenna position.
                        App_Escritorio.Clases.Persistencia.Lista3A[0].Validar = false;
                        var textoFaltan = String.Join(Environment.NewLine, faltan.ToArray());
                        MessageBox.Show(
                            @"Por favor ingrese:" + Environment.NewLine +
                            textoFaltan +
                            Environment.NewLine + mensajes +
                            Environment.NewLine + @"Por favor asegúrese de haber guardado el Formulario",
                            "Error de Validación", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                else
                {
                    App_Escritorio.Clases.Persistencia.Lista3A[0].Validar = false;
                    MessageBox.Show(@"Por favor llene las antenas; si ya lo hizó, asegurese de guardarlas",
                        "Error de Validación", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Asegúrese de crear y guardar las antenas", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Installs a process-wide ServicePointManager certificate callback that accepts a server
        /// certificate only when SslPolicyErrors is None. It affects every later HTTPS request made
        /// through that API in the application domain, not just this form. Any exception while
        /// setting it is ignored.
        /// </summary>
        public static void InitiateSSLTrust()
        {
            try
            {
                //Only certificates without SSL policy errors are accepted
                ServicePointManager.ServerCertificateValidationCallback =
                    delegate
                    (
                        Object obj, X509Certificate certificate, X509Chain chain,
                        SslPolicyErrors errors
                    )
                    {
                        return errors == SslPolicyErrors.None;
                    };
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Mouse handler that enables the save button once Comparar finds a change. It never
        /// disables the button; BtnGuardarAntenasClick does that after saving.
        /// </summary>
        private void ActivarGuardar(object sender, MouseEventArgs e)
        {
            Comparar();
            if (_hacambiado)
            {
                btnGuardarAntenas.IsEnabled = true;
            }
        }

    }
}
