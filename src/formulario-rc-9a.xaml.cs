/*
 * Manages a tabbed editor in which each tab holds one Formato9A record: a link with two ends, each
 * end having an indicative, a structure, an antenna, equipment and a power. Records come from
 * Persistencia.Lista9A on load and are copied into _auxLista9A as a baseline. Guarda writes them
 * back in tab order, so tab index and list index must stay aligned. Comparar pushes the current
 * tab values into the baseline objects and raises _hacambiado from their HaCambiado flags, and
 * saving, closing and the mouse handler all depend on that flag. Validation checks antennas
 * against Persistencia.Lista3A and required fields against the saved records, then locks the tabs
 * until the "Habilitar" caption unlocks them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using App_Escritorio.Clases;
using Brushes = System.Windows.Media.Brushes;

namespace App_Escritorio
{
    /// <summary>
    /// Interaction logic for formulario-rc-9a.xaml
    /// </summary>
    public partial class Formulario_RC_9A
    {
        /// <summary>
        /// Last baseline record built during Load; each pass overwrites it after adding it to
        /// _auxLista9A.
        /// </summary>
        private Clase_9A _objeto9A;
        /// <summary>
        /// Header number for the next tab created; starts at 1, and RenombrarPestañas resets it to
        /// the tab count plus one.
        /// </summary>
        private int _contarTabItem = 1;
        /// <summary>
        /// Number of tabs, read again from the tab control before the loops in RenombrarPestañas
        /// and Guarda.
        /// </summary>
        private int _contarPestaña;
        /// <summary>
        /// Baseline records, one per tab in the same order, that Comparar updates to detect edits;
        /// rebuilt after every successful save.
        /// </summary>
        private readonly List<Clase_9A> _auxLista9A = new List<Clase_9A>();
        /// <summary>
        /// Set true by Comparar when any baseline reports a change or the tab count differs from
        /// the baseline count; only a save or choosing Yes on close clears it.
        /// </summary>
        private bool _hacambiado;
        private Formato9A _form9A;
        /// <summary>
        /// Next number for the "F" indicatives; each tab takes two, and renumbering after a delete
        /// does not reset it.
        /// </summary>
        private int _contarIndicativo = 1;
        /// <summary>
        /// Next equipment-list number, one per tab, starting at 150000.
        /// </summary>
        private int _leqNum = 150000;
        /// <summary>
        /// Next equipment id; each tab takes two consecutive values, starting at 250000.
        /// </summary>
        private int _eqpId = 250000;

        public Formulario_RC_9A()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Appends a tab with a fresh Formato9A and fills its generated numbers from the counters
        /// before advancing them. Example on an empty form: the first tab gets header 1, link name
        /// L1, list number 150000, ids 250000 and 250001, and indicatives F1 and F2. The second tab
        /// gets 2, L2, 150001, 250002 and 250003, F3 and F4.
        /// </summary>
        private void CrearPestaña()
        {
            var pestaña = new TabItem {Header = _contarTabItem};
            tbCtrlForma9A.Items.Add(pestaña);
            pestaña.Focus();
            _form9A = new Formato9A();
            pestaña.Content = _form9A;
            _form9A.txtNEnlace.Text = "L" + _contarTabItem;
            _form9A.lblLeqNum.Content = _leqNum;
            _form9A.lblEqpId.Content = _eqpId;
            // Incremented between the two labels so both ends of one link get consecutive ids; the
            // second increment below moves past them for the next tab.
            _eqpId++;
            _form9A.lblEqpId1.Content = _eqpId;
            _contarPestaña++;
            _contarTabItem++;
            _leqNum++;
            _eqpId++;
            _form9A.txtIndicativo1.Text = "F" + _contarIndicativo;
            _contarIndicativo++;
            _form9A.txtIndicativo2.Text = "F" + _contarIndicativo;
            _contarIndicativo++;
        }

        private void BtnNuevaForma9AClick(object sender, RoutedEventArgs e)
        {
            CrearPestaña();
        }

        /// <summary>
        /// Removes the selected tab after confirmation, then renumbers the remaining tabs so
        /// headers, link names and ids stay contiguous.
        /// </summary>
        private void BtnEliminarForma9AClick(object sender, RoutedEventArgs e)
        {
            var respuesta = MessageBox.Show("¿Desea eliminar el Formulario FO-DRE-10 actual?", "ELIMINAR FO-DRE-10", MessageBoxButton.OKCancel, MessageBoxImage.Question);
            if (respuesta == MessageBoxResult.OK)
            {
                tbCtrlForma9A.Items.Remove(tbCtrlForma9A.SelectedItem);
                RenombrarPestañas();
            }
        }

        /// <summary>
        /// Recomputes the header, link name, list number and both equipment ids of every tab from
        /// the starting values. It then leaves the counters pointing past the last tab so
        /// CrearPestaña continues the sequence. Example: deleting tab 2 of 3 turns the old tab 3
        /// into header 2, L2, 150001, 250002 and 250003, and the counters become 150002 and 250004.
        /// Indicative texts keep their earlier values.
        /// </summary>
        private void RenombrarPestañas()
        {
            _contarPestaña = tbCtrlForma9A.Items.Count;
            _contarTabItem = tbCtrlForma9A.Items.Count + 1;
            var leqNum = 150000;
            var eqpId = 250000;
            for (var i = 0; i < _contarPestaña; i++)
            {
                var numero = i + 1;
                ((TabItem) tbCtrlForma9A.Items[i]).Header = numero;
                var forma9A = (Formato9A) ((TabItem) tbCtrlForma9A.Items[i]).Content;
                forma9A.txtNEnlace.Text = "L" + numero;
                forma9A.lblEqpId.Content = eqpId;
                eqpId++;
                forma9A.lblEqpId1.Content = eqpId;
                forma9A.lblLeqNum.Content = leqNum;
                // Refresh regenerates the item views so the changed headers are shown.
                tbCtrlForma9A.Items.Refresh();
                eqpId++;
                leqNum++;
            }
            _eqpId = eqpId;
            _leqNum = leqNum;
        }

        /// <summary>
        /// Builds one tab per saved record, overwrites the numbers CrearPestaña generated with the
        /// stored values, and records a baseline for change detection. Tab index ciclo matches the
        /// record index as long as the tab control held no tabs before loading, since each pass
        /// appends exactly one tab.
        /// </summary>
        private void Load(object sender, RoutedEventArgs e)
        {
            Persistencia.pp = true;
            Persistencia.pm = false;
            // The validate button becomes visible only inside the loop, so it stays hidden when no
            // records are loaded.
            btnValidar.Visibility = Visibility.Hidden;
            for (var ciclo = 0; ciclo < Persistencia.Lista9A.Count; ciclo++)
            {
                var vrRc9A = Persistencia.Lista9A[ciclo];
                if (ciclo >= 0)
                {
                    CrearPestaña();
                }
                var forma9A = (Formato9A) ((TabItem) tbCtrlForma9A.Items[ciclo]).Content;
                forma9A.cmbFrecuencias.Text = vrRc9A.BandaFrecuencia;
                forma9A.txtNEnlace.Text = vrRc9A.NEnlace;
                forma9A.txtDistanciaEnlace.Text = vrRc9A.NDistanciaEnlace;
                forma9A.cmbTipoOperacion.Text = vrRc9A.TipoOperacion;
                forma9A.lblLeqNum.Content = vrRc9A.LeqNum;
                forma9A.txtIndicativo1.Text = vrRc9A.Indicativo1;
                forma9A.txtAC1.Text = vrRc9A.Ac1;
                forma9A.cmbEstructuraUtilizada.Text = vrRc9A.EstructuraAsociada1;
                forma9A.lblAdId.Content = vrRc9A.Ad_Id1;
                forma9A.lblSidId.Content = vrRc9A.Sid_Id1;
                forma9A.lblTcsId.Content = vrRc9A.Tcs_Id1;
                forma9A.cmbAntenaUtilizada.Text = vrRc9A.AntenaAsociada1;
                forma9A.lblEanId.Content = vrRc9A.Ean_Id1;
                forma9A.txtPmaxima1.Text = vrRc9A.MaxPotenciaSalida1;
                forma9A.cmbEquipoUtilizado.Text = vrRc9A.EquipoUtilizado1;
                forma9A.lblEqpId.Content = vrRc9A.Eqp_Id1;
                forma9A.txtIndicativo2.Text = vrRc9A.Indicativo2;
                forma9A.txtAC2.Text = vrRc9A.Ac2;
                forma9A.cmbEstructuraUtilizada1.Text = vrRc9A.EstructuraAsociada2;
                forma9A.lblAdId1.Content = vrRc9A.Ad_Id2;
                forma9A.lblSidId1.Content = vrRc9A.Sid_Id2;
                forma9A.lblTcsId1.Content = vrRc9A.Tcs_Id2;
                forma9A.cmbAntenaUtilizada1.Text = vrRc9A.AntenaAsociada2;
                forma9A.lblEanId1.Content = vrRc9A.Ean_Id2;
                forma9A.txtPmaxima2.Text = vrRc9A.MaxPotenciaSalida2;
                forma9A.cmbEquipoUtilizado1.Text = vrRc9A.EquipoUtilizado2;
                forma9A.lblEqpId1.Content = vrRc9A.Eqp_Id2;
                // The baseline is a new object built from the record's fields, so values that
                // Comparar later assigns to it do not alter the entries of Persistencia.Lista9A.
                _objeto9A = new Clase_9A(Persistencia.Lista9A[ciclo].NEnlace, Persistencia.Lista9A[ciclo].NDistanciaEnlace, Persistencia.Lista9A[ciclo].BandaFrecuencia, Persistencia.Lista9A[ciclo].TipoOperacion, Persistencia.Lista9A[ciclo].LeqNum, Persistencia.Lista9A[ciclo].Indicativo1, Persistencia.Lista9A[ciclo].Ac1, Persistencia.Lista9A[ciclo].EstructuraAsociada1, Persistencia.Lista9A[ciclo].Ad_Id1, Persistencia.Lista9A[ciclo].Sid_Id1, Persistencia.Lista9A[ciclo].Tcs_Id1, Persistencia.Lista9A[ciclo].AntenaAsociada1, Persistencia.Lista9A[ciclo].Ean_Id1, Persistencia.Lista9A[ciclo].MaxPotenciaSalida1, Persistencia.Lista9A[ciclo].EquipoUtilizado1, Persistencia.Lista9A[ciclo].Eqp_Id1, Persistencia.Lista9A[ciclo].Indicativo2, Persistencia.Lista9A[ciclo].Ac2, Persistencia.Lista9A[ciclo].EstructuraAsociada2, Persistencia.Lista9A[ciclo].Ad_Id2, Persistencia.Lista9A[ciclo].Sid_Id2, Persistencia.Lista9A[ciclo].Tcs_Id2, Persistencia.Lista9A[ciclo].AntenaAsociada2, Persistencia.Lista9A[ciclo].Ean_Id2, Persistencia.Lista9A[ciclo].MaxPotenciaSalida2, Persistencia.Lista9A[ciclo].EquipoUtilizado2, Persistencia.Lista9A[ciclo].Eqp_Id2);
                _auxLista9A.Add(_objeto9A);
                _auxLista9A[ciclo].HaCambiado = false;
                _objeto9A.HaCambiado = false;
                // A record stored as validated locks its tab and sets the caption to Habilitar. A
                // single such record is enough to disable saving, adding and deleting for the
                // whole form.
                if (vrRc9A.Validar)
                {
                    forma9A.IsEnabled = false;
                    btnValidar.Content = "Habilitar";
                    btnGuardar.IsEnabled = false;
                    btnNuevoForm9A.IsEnabled = false;
                    btnEliminarForm9A.IsEnabled = false;
                }
                else
                {
                    vrRc9A.Validar = false;
                }
                btnValidar.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Closing handler that asks to save only when Comparar finds changes and the validate
        /// button is enabled. Yes saves into Persistencia.Lista9A, No closes without saving, and
        /// Cancel keeps the window open by setting e.Cancel.
        /// </summary>
        private void Cerrar(object sender, CancelEventArgs e)
        {
            Comparar();
            if (_hacambiado && btnValidar.IsEnabled)
            {
                var mensaje = "El Formulario FO-DRE-10 debe ser guardado. Haga clic en Sí para guardar y salir, No para salir sin guardar los cambios, o en Cancelar para no salir.";
                const string titulo = "Formulario FO-DRE-10";
                var botones = MessageBoxButton.YesNoCancel;
                var icono = MessageBoxImage.Warning;
                var res = MessageBox.Show(mensaje, titulo, botones, icono);
                switch (res)
                {
                    case MessageBoxResult.Yes:
                        Guarda();
                        _hacambiado = false;
                        break;
                    case MessageBoxResult.Cancel:
                        e.Cancel = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Replaces Persistencia.Lista9A with one new record per tab, in tab order. Labels are read
        /// through Content.ToString(), and fields are passed in the same constructor order that
        /// Load uses to build the baseline.
        /// </summary>
        private void Guarda()
        {
            Persistencia.Lista9A.Clear();
            _contarPestaña = tbCtrlForma9A.Items.Count;
            for (var i = 0; i < _contarPestaña; i++)
            {
                Clase_9A caja;
                var forma9A = (Formato9A) ((TabItem) tbCtrlForma9A.Items[i]).Content;
                caja = new Clase_9A(forma9A.txtNEnlace.Text, forma9A.txtDistanciaEnlace.Text, forma9A.cmbFrecuencias.Text, forma9A.cmbTipoOperacion.Text, forma9A.lblLeqNum.Content.ToString(), forma9A.txtIndicativo1.Text, forma9A.txtAC1.Text, forma9A.cmbEstructuraUtilizada.Text, forma9A.lblAdId.Content.ToString(), forma9A.lblSidId.Content.ToString(), forma9A.lblTcsId.Content.ToString(), forma9A.cmbAntenaUtilizada.Text, forma9A.lblEanId.Content.ToString(), forma9A.txtPmaxima1.Text, forma9A.cmbEquipoUtilizado.Text, forma9A.lblEqpId.Content.ToString(), forma9A.txtIndicativo2.Text, forma9A.txtAC2.Text, forma9A.cmbEstructuraUtilizada1.Text, forma9A.lblAdId1.Content.ToString(), forma9A.lblSidId1.Content.ToString(), forma9A.lblTcsId1.Content.ToString(), forma9A.cmbAntenaUtilizada1.Text, forma9A.lblEanId1.Content.ToString(), forma9A.txtPmaxima2.Text, forma9A.cmbEquipoUtilizado1.Text, forma9A.lblEqpId1.Content.ToString());
                Persistencia.Lista9A.Add(caja);
            }
        }

        /// <summary>
        /// Copies the editable fields of each tab into the baseline object at the same position,
        /// then sets _hacambiado if any baseline's HaCambiado is true afterwards. Of the label
        /// values only LeqNum is copied; the equipment ids and the Ad, Sid, Tcs and Ean ids are not
        /// compared. The method never clears _hacambiado; its callers do that after saving.
        /// </summary>
        private void Comparar()
        {
            var c = 0;
            if (tbCtrlForma9A.Items.Count == _auxLista9A.Count)
            {
                foreach (var l9A in _auxLista9A)
                {
                    var forma9A = (Formato9A) ((TabItem) tbCtrlForma9A.Items[c]).Content;
                    l9A.TipoOperacion = forma9A.cmbTipoOperacion.Text;
                    l9A.BandaFrecuencia = forma9A.cmbFrecuencias.Text;
                    l9A.NEnlace = forma9A.txtNEnlace.Text;
                    l9A.NDistanciaEnlace = forma9A.txtDistanciaEnlace.Text;
                    l9A.LeqNum = forma9A.lblLeqNum.Content.ToString();
                    l9A.Indicativo1 = forma9A.txtIndicativo1.Text;
                    l9A.EstructuraAsociada1 = forma9A.cmbEstructuraUtilizada.Text;
                    l9A.Ac1 = forma9A.txtAC1.Text;
                    l9A.AntenaAsociada1 = forma9A.cmbAntenaUtilizada.Text;
                    l9A.EquipoUtilizado1 = forma9A.cmbEquipoUtilizado.Text;
                    l9A.MaxPotenciaSalida1 = forma9A.txtPmaxima1.Text;
                    l9A.Indicativo2 = forma9A.txtIndicativo2.Text;
                    l9A.EstructuraAsociada2 = forma9A.cmbEstructuraUtilizada1.Text;
                    l9A.Ac2 = forma9A.txtAC2.Text;
                    l9A.AntenaAsociada2 = forma9A.cmbAntenaUtilizada1.Text;
                    l9A.EquipoUtilizado2 = forma9A.cmbEquipoUtilizado1.Text;
                    l9A.MaxPotenciaSalida2 = forma9A.txtPmaxima2.Text;
                    c++;
                    if (l9A.HaCambiado)
                    {
                        _hacambiado = true;
                    }
                }
            }
            else
            {
                // A different tab count, from adding or deleting tabs, counts as a change without
                // comparing any field.
                _hacambiado = true;
            }
        }

        /// <summary>
        /// Saves only when Comparar reports changes. It then rebuilds the baseline from the objects
        /// Persistencia.Copia returns for each saved record, so later comparisons start from the
        /// saved state. The save button is disabled and the validate button shown whether or not
        /// anything was saved.
        /// </summary>
        private void BtnGuardarClick(object sender, RoutedEventArgs e)
        {
            Comparar();
            if (_hacambiado)
            {
                Guarda();
                _hacambiado = false;
                _auxLista9A.Clear();
                for (var g = 0; g < Persistencia.Lista9A.Count; g++)
                {
                    _auxLista9A.Add(Persistencia.Copia(Persistencia.Lista9A[g]));
                    _auxLista9A[g].HaCambiado = false;
                    _hacambiado = false;
                }
                MessageBox.Show("Formulario FO-DRE-10 guardado", "Formulario FO-DRE-10", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            btnGuardar.IsEnabled = false;
            btnValidar.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Looks up both antenna codes in Persistencia.Lista3A and returns true when their
        /// polarizations differ, so true means the pair is incompatible. When several entries share
        /// a code, the last one wins. An unknown code gives an empty polarization: two unknown
        /// codes pass, while one unknown code against a known antenna with a polarization fails.
        /// </summary>
        public bool ValidarPolarizacion(string antena1, string antena2)
        {
            var polarizacion1 = "";
            var polarizacion2 = "";
            var bandera = false;
            foreach (var rc3A in Persistencia.Lista3A)
            {
                if (antena1 == rc3A.Codigo)
                    polarizacion1 = rc3A.Polarizacion;
                if (antena2 == rc3A.Codigo)
                    polarizacion2 = rc3A.Polarizacion;
            }
            if (polarizacion1 != polarizacion2)
            {
                bandera = true;
            }
            return bandera;
        }

        /// <summary>
        /// Returns the frequency range of the last Persistencia.Lista3A entry whose code matches,
        /// or an empty string when none matches.
        /// </summary>
        public string Validarfreq(string antena)
        {
            var rangoFrecuencias = "";
            foreach (var rc3A in Persistencia.Lista3A)
            {
                if (antena == rc3A.Codigo)
                    rangoFrecuencias = rc3A.RangoFrecuencias;
            }
            return rangoFrecuencias;
        }

        /// <summary>
        /// Chooses between unlocking and validating by the button caption. In the Habilitar branch
        /// validando becomes false, so none of the checks below run.
        /// </summary>
        private void BtnValidarClick(object sender, RoutedEventArgs e)
        {
            var antenasCompatibles = true;
            var validando = true;
            try
            {
                if (btnValidar.Content.ToString() == "Habilitar")
                {
                    // With no saved records this index throws, and the catch at the end shows its
                    // generic message.
                    Persistencia.Lista9A[0].Validar = false;
                    validando = false;
                    btnValidar.Content = "Validar";
                    btnValidar.Visibility = Visibility.Hidden;
                    btnGuardar.IsEnabled = true;
                    btnNuevoForm9A.IsEnabled = true;
                    btnEliminarForm9A.IsEnabled = true;
                    for (var i = 0; i < Persistencia.Lista9A.Count; i++)
                    {
                        var forma9A = (Formato9A) ((TabItem) tbCtrlForma9A.Items[i]).Content;
                        Persistencia.Lista9A[i].Validar = false;
                        forma9A.IsEnabled = true;
                        forma9A.cmbAntenaUtilizada.IsEnabled = true;
                        forma9A.cmbAntenaUtilizada1.IsEnabled = true;
                    }
                }
                // Antenna checks read the current combo box texts of each tab whose index has a
                // saved record. Each failure clears the offending antenna so the user must choose
                // again, and every failing check shows its own message.
                if (validando && Persistencia.Lista9A.Count != 0)
                {
                    for (var i = 0; i < Persistencia.Lista9A.Count; i++)
                    {
                        var form9A = (Formato9A) ((TabItem) tbCtrlForma9A.Items[i]).Content;
                        if (ValidarPolarizacion(form9A.cmbAntenaUtilizada.Text, form9A.cmbAntenaUtilizada1.Text))
                        {
                            MessageBox.Show("Asegúrese de ingresar las polarizaciones de las Antenas, y que estás sean las mismas para las antenas escogidas en el Circuito" + (i + 1), "ERROR POLARIZACIÓN", MessageBoxButton.OK, MessageBoxImage.Error);
                            form9A.cmbAntenaUtilizada1.Text = "";
                            antenasCompatibles = false;
                        }
                        // Example: a band of "" checked against an antenna code absent from
                        // Lista3A compares "" with "" and passes here; the empty band is reported
                        // by the required-field check further down instead.
                        if (form9A.cmbFrecuencias.Text != Validarfreq(form9A.cmbAntenaUtilizada.Text))
                        {
                            MessageBox.Show("Asegúrese que el rango de frecuencias de la antena (FO-DRE-02) seleccionada coincida con el rango del sistema (FO-DRE-10) en el Circuito" + (i + 1), "ERROR FRECUENCIAS", MessageBoxButton.OK, MessageBoxImage.Error);
                            form9A.cmbAntenaUtilizada.Text = "";
                            antenasCompatibles = false;
                        }
                        if (form9A.cmbFrecuencias.Text != Validarfreq(form9A.cmbAntenaUtilizada1.Text))
                        {
                            MessageBox.Show("Asegúrese que el rango de frecuencias de la antena (FO-DRE-02) seleccionada coincida con el rango del sistema (FO-DRE-10) en el Circuito" + (i + 1), "ERROR FRECUENCIAS", MessageBoxButton.OK, MessageBoxImage.Error);
                            form9A.cmbAntenaUtilizada1.Text = "";
                            antenasCompatibles = false;
                        }
                    }
                }
                // Both operands are plain booleans, so & gives the same result as &&. In validate
                // mode with no saved records this block does nothing and no message appears.
                if (antenasCompatibles & validando)
                {
                    if (Persistencia.Lista9A.Count != 0)
                    {
                        var alerta = new List<string>();
                        // Required fields are checked on the saved records, not on the tabs, so
                        // unsaved edits are not seen. Only the distance box and the two power
                        // boxes get highlighted in the tab.
                        for (var r = 0; r < Persistencia.Lista9A.Count; r++)
                        {
                            var lr9A = Persistencia.Lista9A[r];
                            var f9A = (Formato9A) ((TabItem) tbCtrlForma9A.Items[r]).Content;
                            if (lr9A.BandaFrecuencia == string.Empty)
                            {
                                alerta.Add("El rango de frecuencias del Sistema " + (r + 1));
                            }
                            if (lr9A.TipoOperacion == string.Empty)
                            {
                                alerta.Add("El tipo de operación del Sistema " + (r + 1));
                            }
                            if (lr9A.NDistanciaEnlace == string.Empty)
                            {
                                alerta.Add("La distancia del enlace del Sistema " + (r + 1));
                                f9A.txtDistanciaEnlace.Background = Brushes.LightGoldenrodYellow;
                            }
                            if (lr9A.MaxPotenciaSalida1 == string.Empty)
                            {
                                alerta.Add("La potencia F1 del Sistema " + (r + 1));
                                f9A.txtPmaxima1.Background = Brushes.LightGoldenrodYellow;
                            }
                            if (lr9A.EstructuraAsociada1 == string.Empty)
                            {
                                alerta.Add("La estructura asociada F1 del Sistema " + (r + 1));
                            }
                            if (lr9A.AntenaAsociada1 == string.Empty)
                            {
                                alerta.Add("La antena asociada F1 del Sistema " + (r + 1));
                            }
                            if (lr9A.EquipoUtilizado1 == string.Empty)
                            {
                                alerta.Add("El equipo asociado F1 del Sistema " + (r + 1));
                            }
                            if (lr9A.MaxPotenciaSalida2 == string.Empty)
                            {
                                alerta.Add("La potencia F2 del Sistema " + (r + 1));
                                f9A.txtPmaxima2.Background = Brushes.LightGoldenrodYellow;
                            }
                            if (lr9A.EstructuraAsociada2 == string.Empty)
                            {
                                alerta.Add("La estructura asociada F2 del Sistema " + (r + 1));
                            }
                            if (lr9A.AntenaAsociada2 == string.Empty)
                            {
                                alerta.Add("La antena asociada F2 del Sistema " + (r + 1));
                            }
                            if (lr9A.EquipoUtilizado2 == string.Empty)
                            {
                                alerta.Add("El equipo asociado F2 del Sistema " + (r + 1));
                            }
                        }
                        // Succeeds only when no field is missing. It then locks every tab and
                        // marks every record validated, which Load reads to reopen the form
                        // locked.
                        if (alerta.Count == 0)
                        {
                            for (var al = 0; al < Persistencia.Lista9A.Count; al++)
                            {
                                ((Formato9A) ((TabItem) tbCtrlForma9A.Items[al]).Content).IsEnabled = false;
                                Persistencia.Lista9A[al].Validar = true;
                            }
                            btnValidar.Content = "Habilitar";
                            btnGuardar.IsEnabled = false;
                            btnNuevoForm9A.IsEnabled = false;
                            btnEliminarForm9A.IsEnabled = false;
                            MessageBox.Show("Formulario FO-DRE-10 validado con éxito. Para EDITAR el Formulario presione Habilitar o para SALIR presione el ícono de cerrar.", "Formulario Validado", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                        {
                            // Only the first record's flag is cleared when fields are missing.
                            Persistencia.Lista9A[0].Validar = false;
                            var listatxt = string.Join(Environment.NewLine, alerta.ToArray());
                            MessageBox.Show("Por favor ingrese:" + Environment.NewLine + listatxt + Environment.NewLine + "Si ya lo hizo asegúrese de haber guardado el Formulario", "Error de Validación", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                }
                else if (validando)
                {
                    // Reached when any antenna check failed during this click.
                    Persistencia.Lista9A[0].Validar = false;
                    MessageBox.Show("Por favor llene el Formulario 9A; si ya lo hizó, asegúrese de guardarlo", "Error de Validación", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception)
            {
                // Any exception in the handler ends here, for instance from indexing an empty
                // Persistencia.Lista9A or a tab index with no tab.
                MessageBox.Show("Por favor llene el Formulario 9A; si ya lo hizó, asegúrese de guardarlo");
            }
        }

        /// <summary>
        /// Mouse handler that enables the save button once Comparar detects a change. It never
        /// disables the button; BtnGuardarClick and validation do that.
        /// </summary>
        private void ActivarGuardar(object sender, MouseEventArgs e)
        {
            Comparar();
            if (_hacambiado)
            {
                btnGuardar.IsEnabled = true;
            }
        }
    }
}
