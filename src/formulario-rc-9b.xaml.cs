/*
 * Manages a window of numbered tabs, each holding a Formato9B control for one system plus a stack
 * of EstacionesFijas9B controls for its fixed stations, and moves their values to and from the
 * shared Persistencia.Circuito9B list. Main rebuilds the tabs from that list and keeps a separate
 * snapshot in _auxCircuito9B. Comparar copies the controls into that snapshot and sets _hacambiado
 * from the objects' HaCambiado flags; the save button, the close prompt and ActivarGuardar all act
 * on that flag. Guarda rewrites Persistencia.Circuito9B from the controls, and the save handler
 * then rebuilds the snapshot from it. BtnValidarClick checks the saved list rather than the
 * controls, and either locks every tab or lists the missing fields; the same button later unlocks
 * them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using App_Escritorio.Clases;
using App_Escritorio.Controles_Personalizados;


namespace App_Escritorio
{
    /// <summary>
    ///     Interaction logic for formulario-rc-9b.xaml
    /// </summary>
    public partial class FormularioRc9B : Window
    {
        readonly Funciones ayuda = new Funciones();
        /// <summary>
        /// _objeto9B and _estacionesFijas9B only hold the object built most recently while Main
        /// loads each circuit; each one is added to the snapshot right after it is built.
        /// </summary>
        private Clase_9B _objeto9B;
        private ClaseEstacionesFijas_9B _estacionesFijas9B;
        /// <summary>
        /// _contarPestaña counts tabs. CrearPestaña increments it, and RenombrarPestañas and Guarda
        /// reset it to the tab count. _contarTabItem is the header number the next created tab will
        /// get.
        /// </summary>
        private int _contarPestaña;
        private int _contarTabItem = 1;
        /// <summary>
        /// Unsaved-changes flag. Comparar only ever sets it to true; it returns to false in Main,
        /// after a save, and after answering Yes on close.
        /// </summary>
        private bool _hacambiado;
        /// <summary>
        /// Value shown in a new tab's lblEqpId1. It grows by one per created tab and is recomputed
        /// by RenombrarPestañas after a delete.
        /// </summary>
        private int eqp_id = 1022431;

        /// <summary>
        /// Points only to the control of the latest created tab; other tabs are reached through
        /// tbCtrlForma9B.Items.
        /// </summary>
        private Formato9B _form9B;

        /// <summary>
        /// Snapshot of the circuits as last loaded or saved, kept in tab order. Comparar writes
        /// current control values into it by index, so entry i must correspond to tab i.
        /// </summary>
        readonly List<Circuito9B> _auxCircuito9B = new List<Circuito9B>();

        public FormularioRc9B()
        {
            InitializeComponent();
        }

        /// <summary>
        ///     Método para crear las pestañas
        /// </summary>
        public void CrearPestaña()
        {
            // The header is the running counter, so the first tab of a fresh window is 1; after
            // deletions RenombrarPestañas keeps the headers contiguous.
            var pestaña = new TabItem {Header = _contarTabItem};
            tbCtrlForma9B.Items.Add(pestaña);
            pestaña.Focus();

            //ingresa el contrl de usuario en cada pestaña
            _form9B = new Formato9B
            {
                cbxHabilitarFC = {Visibility = Visibility.Hidden},
                lblEqpId1 = {Content = eqp_id}
            };

            // The control was built with its fixed-station checkbox hidden, which Main makes
            // visible only for tabs loaded from saved data. Its eqp label takes the current
            // counter, e.g. the third tab created in a fresh window shows 1022433.
            pestaña.Content = _form9B;
            // The system name follows the header number, e.g. tab 2 gets SM2; Main overwrites it
            // with the saved name when loading.
            _form9B.txtnSistema.Text = "SM" + _contarTabItem;

            // All three counters advance together, so the next tab gets the following header, SM
            // number and eqp id.
            _contarPestaña++;
            _contarTabItem++;
            eqp_id++;
        }

        /// <summary>
        /// Adds an empty tab; its data reaches Persistencia only when Guarda runs.
        /// </summary>
        private void BtnNuevaForma9BClick(object sender, RoutedEventArgs e)
        {
            CrearPestaña();
        }

        /// <summary>
        ///     Al dar clic en el botón eliminar, se elimina la pestaña
        /// </summary>

        private void BtnEliminarForma9BClick(object sender, RoutedEventArgs e)
        {
            // Only an OK answer removes the selected tab; Cancel leaves everything unchanged.
            var result = MessageBox.Show("¿Desea eliminar el Formulario FO-DRE-11 actual?", "ELIMINAR FO-DRE-11",
                MessageBoxButton.OKCancel, MessageBoxImage.Question);
            if (result != MessageBoxResult.OK) return;
            // Removing a tab does not touch _auxCircuito9B, so the tab count no longer matches the
            // snapshot and Comparar will report a change.
            tbCtrlForma9B.Items.Remove(tbCtrlForma9B.SelectedItem);
            // Without renumbering, the remaining tabs would keep their old headers, SM names and
            // eqp ids.
            RenombrarPestañas();
        }

        /// <summary>
        ///     Método que actualiza el header de las pestañas
        /// </summary>
        private void RenombrarPestañas()
        {
            // Recomputes every tab from its position. For three tabs after deleting the second,
            // the two that remain become headers 1 and 2, SM1 and SM2, with eqp ids 1022431 and
            // 1022432; _contarTabItem becomes 3 and eqp_id becomes 1022433. Any SM name or eqp id
            // loaded from saved data is replaced.
            _contarPestaña = tbCtrlForma9B.Items.Count;
            _contarTabItem = tbCtrlForma9B.Items.Count+1;
            int aux_eqp_id = 1022431;
            for (int i = 0; i < _contarPestaña; i++)
            {
                var contador = i + 1;
                ((TabItem)tbCtrlForma9B.Items[i]).Header = contador;
                var contenido = (Formato9B)((TabItem)tbCtrlForma9B.Items[i]).Content;
                contenido.txtnSistema.Text = "SM" + contador;
                contenido.lblEqpId1.Content = aux_eqp_id;
                aux_eqp_id++;
                // Refreshing the item view makes the new header values show.
                tbCtrlForma9B.Items.Refresh();
            }
            eqp_id = aux_eqp_id;

        }

        /// <summary>
        /// Event handler that fills the window from Persistencia.Circuito9B: one tab per saved
        /// circuit, with the system fields taken from Lista9B[0] and one station control per saved
        /// fixed station. It also builds the _auxCircuito9B snapshot and locks any circuit that was
        /// saved as validated.
        /// </summary>
        private void Main(object sender, RoutedEventArgs e)
        {
            Persistencia.pm = true;
            Persistencia.pp = false;

            // With no saved circuits the validate button stays hidden; the loop below shows it
            // again once a circuit is loaded.
            btnValidar.Visibility = Visibility.Hidden;

            for (int circuito9b = 0; circuito9b < Persistencia.Circuito9B.Count; circuito9b++)
            {

                if (circuito9b >= 0)
                {
                    // Tab index circuito9b is read below, so tabs and circuits must be created in
                    // step from index 0.
                    CrearPestaña();
                }

                ClaseEstacionesFijas_9B estacionesFijas;
                var circuito = new Circuito9B();

                // precargaLista is the same list object as circuito.Lista9B, so adding through
                // either name fills both; the same holds for precargaListaFijas and
                // ListaEstacionesFijas9B.
                var precargaLista = new List<Clase_9B>();
                circuito.Lista9B = precargaLista;

                var precargaListaFijas = new List<ClaseEstacionesFijas_9B>();
                circuito.ListaEstacionesFijas9B = precargaListaFijas;

                // Only the first entry of Lista9B is read; each saved circuit is expected to hold
                // its system data there.
                var cir9B = Persistencia.Circuito9B[circuito9b].Lista9B[0];

                //precarga la información guardada en cada control
                var contenido = (Formato9B)((TabItem)tbCtrlForma9B.Items[circuito9b]).Content;
                // The saved values overwrite what CrearPestaña set, including the SM name and,
                // further down, the eqp id label.
                contenido.cmbTipoOperacion.Text = cir9B.TipoOperacion;
                contenido.cmbFrecuencias.Text = cir9B.BandaFrecuencia;
                contenido.txtnSistema.Text = cir9B.NSistema;
                contenido.lblFijas.Content = cir9B.NEstacionesPorSistema;
                contenido.txtIndicativo1.Text = cir9B.Indicativo1;
                contenido.txtac1.Text = cir9B.Ac1;

                // The combo boxes are made editable so that Text can show a saved value. The
                // structure and antenna boxes are then disabled so they cannot be changed, while
                // the equipment box stays enabled.
                contenido.cmbEstructuraUtilizada.IsEditable = true;
                contenido.cmbEstructuraUtilizada.Text = cir9B.EstructuraAsociada1;
                contenido.cmbEstructuraUtilizada.IsEnabled = false;

                contenido.lblAdId1.Content = cir9B.Ad_Id_1;
                contenido.lblSidId1.Content = cir9B.Sid_Id_1;
                contenido.lblTcsId1.Content = cir9B.Tcs_Id_1;

                contenido.cmbAntenaUtilizada.IsEditable = true;
                contenido.cmbAntenaUtilizada.Text = cir9B.AntenaAsociada1;
                contenido.lblEanId1.Content = cir9B.Ean_Id_1;
                contenido.txtPotenciaMaxSalida.Text = cir9B.MaxPotenciaSalida1;
                contenido.cmbAntenaUtilizada.IsEnabled = false;

                contenido.cmbEquipoUtilizado.IsEditable = true;
                contenido.cmbEquipoUtilizado.Text = cir9B.EquipoUtilizado1;
                contenido.lblEqpId1.Content = cir9B.Eqp_Id_1;
                contenido.cmbEquipoUtilizado.IsEnabled = true;

                // lblFijas holds the station count as text, e.g. "3" gives "Existen 3 estaciones
                // en el Sistema"; the station loop below parses that same text.
                contenido.lblEstporSistema.Content = "Existen " + cir9B.NEstacionesPorSistema + " estaciones en el Sistema";

                contenido.cbxHabilitarFC.Visibility = Visibility.Visible;



                // The snapshot entry is a new Clase_9B built from the saved fields, so Comparar
                // writes into this object and not into the one held by Persistencia.
                _objeto9B = new Clase_9B(Persistencia.Circuito9B[circuito9b].Lista9B[0].NSistema, Persistencia.Circuito9B[circuito9b].Lista9B[0].NEstacionesPorSistema, Persistencia.Circuito9B[circuito9b].Lista9B[0].BandaFrecuencia,
                    Persistencia.Circuito9B[circuito9b].Lista9B[0].TipoOperacion, Persistencia.Circuito9B[circuito9b].Lista9B[0].Indicativo1, Persistencia.Circuito9B[circuito9b].Lista9B[0].Ac1,
                    Persistencia.Circuito9B[circuito9b].Lista9B[0].EstructuraAsociada1, Persistencia.Circuito9B[circuito9b].Lista9B[0].Ad_Id_1, Persistencia.Circuito9B[circuito9b].Lista9B[0].Sid_Id_1, Persistencia.Circuito9B[circuito9b].Lista9B[0].Tcs_Id_1, 
                    Persistencia.Circuito9B[circuito9b].Lista9B[0].AntenaAsociada1, Persistencia.Circuito9B[circuito9b].Lista9B[0].Ean_Id_1,
                    Persistencia.Circuito9B[circuito9b].Lista9B[0].MaxPotenciaSalida1, Persistencia.Circuito9B[circuito9b].Lista9B[0].EquipoUtilizado1, Persistencia.Circuito9B[circuito9b].Lista9B[0].Eqp_Id_1);

                circuito.Lista9B.Add(_objeto9B);
                // The flag is cleared right after building so that loading alone does not count as
                // an edit; Comparar reads it later to decide whether anything changed.
                circuito.Lista9B[0].HaCambiado = false;
                precargaLista[0].HaCambiado = false;
                _hacambiado = false;

                // An empty count skips the stations, and a non-numeric one makes int.Parse throw.
                // The loop reads one saved station per counted entry, so ListaEstacionesFijas9B
                // must hold at least that many.
                if (contenido.lblFijas.Content.ToString() != string.Empty)
                {

                    for (int fijas9B = 0; fijas9B < int.Parse(contenido.lblFijas.Content.ToString()); fijas9B++)
                    {

                        var estacionesFijas9B = new EstacionesFijas9B();

                        estacionesFijas = Persistencia.Circuito9B[circuito9b].ListaEstacionesFijas9B[fijas9B];
                        // EFC and AFC are copied straight from the saved station, and Guarda reads
                        // them back from the control when it rebuilds the station.
                        estacionesFijas9B.EFC = estacionesFijas.EstructuraFc;
                        estacionesFijas9B.AFC = estacionesFijas.AntenaFc;


                        //Precarga la información guardada en la arquitectura
                        estacionesFijas9B.lblLeqNum.Content = estacionesFijas.LeqNum;
                        estacionesFijas9B.txtIndicativo.Text = estacionesFijas.Indicativo2;
                        estacionesFijas9B.txtAC.Text = estacionesFijas.Ac2;

                        //Buscamos los id de la estructura
                        estacionesFijas9B.txtEstrucAsociada.Text = estacionesFijas.EstructuraAsociada2;
                        estacionesFijas9B.lblAdAdIdSi.Content = estacionesFijas.Ad_Id2;
                        estacionesFijas9B.lblSidSidId.Content = estacionesFijas.Sid_Id2;
                        estacionesFijas9B.lblTcsId.Content = estacionesFijas.Tcs_Id2;

                        //Buscamos el id de la antena
                        estacionesFijas9B.txtAntenaAsociada.Text = estacionesFijas.AntenaAsociada2;
                        estacionesFijas9B.lblEanId.Content = estacionesFijas.Ean_Id2;


                        estacionesFijas9B.txtPmax.Text = estacionesFijas.MaxPotenciaSalida2;
                        estacionesFijas9B.txtEquipoUtilizado.Text = estacionesFijas.EquipoUtilizado2;
                        estacionesFijas9B.lblEqpId.Content = estacionesFijas.Eqp_Id2;
                        estacionesFijas9B.txtDistCentralFija.Text = estacionesFijas.DistanciaCentralFija;

                        //agrega los UserControls al Stackpanel
                        contenido.stakPanelEstaFijas.Children.Add(estacionesFijas9B);


                        // As with the system, the snapshot gets a separate station object built
                        // from the saved values, and its flag is cleared once it has been added.
                        _estacionesFijas9B = new ClaseEstacionesFijas_9B(Persistencia.Circuito9B[circuito9b].ListaEstacionesFijas9B[fijas9B].LeqNum, Persistencia.Circuito9B[circuito9b].ListaEstacionesFijas9B[fijas9B].Indicativo2,
                            Persistencia.Circuito9B[circuito9b].ListaEstacionesFijas9B[fijas9B].Ac2, Persistencia.Circuito9B[circuito9b].ListaEstacionesFijas9B[fijas9B].EstructuraAsociada2, Persistencia.Circuito9B[circuito9b].ListaEstacionesFijas9B[fijas9B].Ad_Id2, 
                            Persistencia.Circuito9B[circuito9b].ListaEstacionesFijas9B[fijas9B].Sid_Id2, Persistencia.Circuito9B[circuito9b].ListaEstacionesFijas9B[fijas9B].Tcs_Id2, Persistencia.Circuito9B[circuito9b].ListaEstacionesFijas9B[fijas9B].AntenaAsociada2, Persistencia.Circuito9B[circuito9b].ListaEstacionesFijas9B[fijas9B].Ean_Id2,
                            Persistencia.Circuito9B[circuito9b].ListaEstacionesFijas9B[fijas9B].MaxPotenciaSalida2, Persistencia.Circuito9B[circuito9b].ListaEstacionesFijas9B[fijas9B].EquipoUtilizado2, 
                            Persistencia.Circuito9B[circuito9b].ListaEstacionesFijas9B[fijas9B].Eqp_Id2, Persistencia.Circuito9B[circuito9b].ListaEstacionesFijas9B[fijas9B].DistanciaCentralFija, Persistencia.Circuito9B[circuito9b].ListaEstacionesFijas9B[fijas9B].EstructuraFc, Persistencia.Circuito9B[circuito9b].ListaEstacionesFijas9B[fijas9B].AntenaFc);



                        circuito.ListaEstacionesFijas9B.Add(_estacionesFijas9B);
                        circuito.ListaEstacionesFijas9B[fijas9B].HaCambiado = false;
                        precargaListaFijas[fijas9B].HaCambiado = false;
                        _hacambiado = false;

                    }
                }

                // Snapshot entries are appended in circuit order, which keeps _auxCircuito9B[i]
                // aligned with tab i.
                _auxCircuito9B.Add(circuito);

                // A circuit saved as validated loads locked: its tab is disabled, the validate
                // button reads Habilitar, and adding, deleting and saving are turned off.
                if (cir9B.Validar)
                {
                    contenido.IsEnabled = false;
                    btnValidar.Content = "Habilitar";
                    btnNuevoForm9B.IsEnabled = false;
                    btnEliminarForm9B.IsEnabled = false;
                    btnGuardar.IsEnabled = false;
                }
                else
                {
                    cir9B.Validar = false;
                }
                btnValidar.Visibility = Visibility.Visible;

                contenido.lblFijas.Visibility = Visibility.Visible;
                contenido.lblEstporSistema.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        ///     Metodo para guardar la información ingresada en las pestañas y Controles personalizados dentro de ellas
        /// </summary>
        private void Guarda()
        {
            // Rebuilds Persistencia.Circuito9B from scratch, one circuit per tab in tab order,
            // after dropping everything saved earlier.
            _contarPestaña = tbCtrlForma9B.Items.Count;
            Persistencia.Circuito9B?.Clear();
            // Station ids are numbered across the whole form, not per tab. With two tabs of 2 and
            // 3 stations, leq numbers run from 2768860 to 2768864 and eqp ids from 1022631 to
            // 1022635; the LeqNum and Eqp_Id2 values shown in the controls are not reused.
            var eqp_id_aux = 1022631;
            var leqNum_aux = 2768860;

            for (int i = 0; i < _contarPestaña; i++)
            {
                var circuito = new Circuito9B();
                var precargaLista = new List<Clase_9B>();
                circuito.Lista9B = precargaLista;

                //leyendo los datos ingresados en las pestañas y añadiéndolos a la lista
                var contenido = (Formato9B)((TabItem)tbCtrlForma9B.Items[i]).Content;

                //Autocompletar los labels que no tiene información
                if (contenido.lblTcsId1.Content.ToString() == string.Empty)
                {
                    // When the structure ids are still empty, they are looked up by the structure
                    // text in Persistencia.Lista2A. The loop does not stop at a match, so the last
                    // matching entry wins; with no match the labels stay empty.
                    foreach (var objetoEstructuras in Persistencia.Lista2A)
                    {
                        if (objetoEstructuras.RegistroEstructura == contenido.cmbEstructuraUtilizada.Text)
                        {
                            contenido.lblAdId1.Content = objetoEstructuras.IdEstructura;
                            contenido.lblSidId1.Content = objetoEstructuras.SidId;
                            contenido.lblTcsId1.Content = objetoEstructuras.TcsId;
                        }
                    }
                }
                if (contenido.lblEanId1.Content.ToString() == string.Empty)
                {
                    // The same lookup, for the antenna id, against the codes in
                    // Persistencia.Lista3A.
                    foreach (var objetoAntenas in Persistencia.Lista3A)
                    {
                        if (contenido.cmbAntenaUtilizada.Text == objetoAntenas.Codigo)
                        {
                            contenido.lblEanId1.Content = objetoAntenas.IdMarca;
                        }
                    }
                }

                // The system object is built from what the controls show now, including any ids
                // just filled in. Unlike the stations, the system's own eqp id is taken from
                // lblEqpId1.
                Clase_9B objeto9B = new Clase_9B(contenido.txtnSistema.Text, contenido.lblFijas.Content.ToString(), contenido.cmbFrecuencias.Text,
                    contenido.cmbTipoOperacion.Text, contenido.txtIndicativo1.Text, contenido.txtac1.Text, contenido.cmbEstructuraUtilizada.Text,
                    contenido.lblAdId1.Content.ToString(), contenido.lblSidId1.Content.ToString(), contenido.lblTcsId1.Content.ToString(), contenido.cmbAntenaUtilizada.Text,
                    contenido.lblEanId1.Content.ToString(), contenido.txtPotenciaMaxSalida.Text, contenido.cmbEquipoUtilizado.Text, 
                    contenido.lblEqpId1.Content.ToString());


                circuito.Lista9B.Add(objeto9B);

                var precargaListaFijas = new List<ClaseEstacionesFijas_9B>();
                circuito.ListaEstacionesFijas9B = precargaListaFijas;

                if (contenido.lblFijas.Content.ToString() != string.Empty)
                {

                    // Station controls are read by position in the stack panel, so the panel must
                    // hold at least as many children as the count in lblFijas.
                    for (int j = 0; j < int.Parse(contenido.lblFijas.Content.ToString()); j++)
                    {

                        var ctrlUsuario = (EstacionesFijas9B)contenido.stakPanelEstaFijas.Children[j];

                        //Autocompletar los labels que no tiene información
                        if (ctrlUsuario.lblTcsId.Content.ToString() == string.Empty)
                        {
                            foreach (var objetoEstructuras in Persistencia.Lista2A)
                            {
                                if (objetoEstructuras.RegistroEstructura == ctrlUsuario.txtEstrucAsociada.Text)
                                {
                                    ctrlUsuario.lblAdAdIdSi.Content = objetoEstructuras.IdEstructura;
                                    ctrlUsuario.lblSidSidId.Content = objetoEstructuras.SidId;
                                    ctrlUsuario.lblTcsId.Content = objetoEstructuras.TcsId;
                                }
                            }
                        }
                        if (ctrlUsuario.lblEanId.Content.ToString() == string.Empty)
                        {
                            foreach (var objetoAntenas in Persistencia.Lista3A)
                            {
                                if (ctrlUsuario.txtAntenaAsociada.Text == objetoAntenas.Codigo)
                                {
                                    ctrlUsuario.lblEanId.Content = objetoAntenas.IdMarca;
                                }
                            }
                        }








                        // The station is stored with the running leq and eqp counters instead of
                        // the values shown in its labels.
                        var estacionesFijas = new ClaseEstacionesFijas_9B(leqNum_aux.ToString(), ctrlUsuario.txtIndicativo.Text, ctrlUsuario.txtAC.Text,
                            ctrlUsuario.txtEstrucAsociada.Text, ctrlUsuario.lblAdAdIdSi.Content.ToString(), ctrlUsuario.lblSidSidId.Content.ToString(), ctrlUsuario.lblTcsId.Content.ToString(),
                            ctrlUsuario.txtAntenaAsociada.Text, ctrlUsuario.lblEanId.Content.ToString(),
                            ctrlUsuario.txtPmax.Text,
                            ctrlUsuario.txtEquipoUtilizado.Text, eqp_id_aux.ToString(), ctrlUsuario.txtDistCentralFija.Text, ctrlUsuario.EFC, ctrlUsuario.AFC);

                        circuito.ListaEstacionesFijas9B.Add(estacionesFijas);
						leqNum_aux++;
                        eqp_id_aux++;
                    }
                }
                Persistencia.Circuito9B.Add(circuito);
            }

        }


        /// <summary>
        ///     Al intentar cerrar la ventana se pregunta si se desea guardar
        /// </summary>
        private void Cerrar(object sender, CancelEventArgs e)
        {
            // Handler for the window closing. Comparar refreshes _hacambiado first, and the prompt
            // appears only when there are changes and saving is still enabled, so a locked or
            // just-saved form closes without asking.
            Comparar();
            //comparar el número de pestañas
            if (_hacambiado && btnGuardar.IsEnabled)
            {

                var respuesta = MessageBox.Show("El Formulario FO-DRE-11 debe ser guardado. Haga clic en Sí para guardar y salir, No para salir sin guardar los cambios, o en Cancelar para no salir.",
                "Formulario FO-DRE-11",
                MessageBoxButton.YesNoCancel, MessageBoxImage.Exclamation);

                    // Cancel keeps the window open, Yes saves and then lets it close, and No falls
                    // through so it closes without saving.
                    switch (respuesta)
                    {
                        case MessageBoxResult.Cancel:
                            e.Cancel = true;
                            break;
                        case MessageBoxResult.Yes:
                            Guarda();
                            _hacambiado = false;
                            break;
                    }
             }
        }


        /// <summary>
        /// Decides whether the form differs from the snapshot. A different tab count counts as a
        /// change outright. Otherwise each tab's values are written into the matching snapshot
        /// objects, and the result comes from their HaCambiado flags rather than from comparing
        /// strings here. It never resets _hacambiado to false.
        /// </summary>
        private void Comparar()
        {
            try
            {
                int i = 0;
                if (tbCtrlForma9B.Items.Count == _auxCircuito9B.Count)
                {
                    foreach (var objeto9B in _auxCircuito9B)
                    {
                        //leyendo los datos ingresados en las pestañas y añadiéndolos a la clase
                        var contenido = (Formato9B)((TabItem)tbCtrlForma9B.Items[i]).Content;
                        // Tabs and snapshot entries are paired by position through i.
                        objeto9B.Lista9B[0].TipoOperacion = contenido.cmbTipoOperacion.Text;
                        objeto9B.Lista9B[0].BandaFrecuencia = contenido.cmbFrecuencias.Text;
                        objeto9B.Lista9B[0].NSistema = contenido.txtnSistema.Text;
                        objeto9B.Lista9B[0].NEstacionesPorSistema = contenido.lblFijas.Content.ToString();
                        objeto9B.Lista9B[0].Indicativo1 = contenido.txtIndicativo1.Text;
                        objeto9B.Lista9B[0].Ac1 = contenido.txtac1.Text;
                        objeto9B.Lista9B[0].EstructuraAsociada1 = contenido.cmbEstructuraUtilizada.Text;
                        objeto9B.Lista9B[0].Ad_Id_1 = contenido.lblAdId1.Content.ToString();
                        objeto9B.Lista9B[0].Sid_Id_1 = contenido.lblSidId1.Content.ToString();
                        objeto9B.Lista9B[0].Tcs_Id_1 = contenido.lblTcsId1.Content.ToString();
                        objeto9B.Lista9B[0].AntenaAsociada1 = contenido.cmbAntenaUtilizada.Text;
                        objeto9B.Lista9B[0].Ean_Id_1 = contenido.lblEanId1.Content.ToString();
                        objeto9B.Lista9B[0].MaxPotenciaSalida1 = contenido.txtPotenciaMaxSalida.Text;
                        objeto9B.Lista9B[0].EquipoUtilizado1 = contenido.cmbEquipoUtilizado.Text;
                        objeto9B.Lista9B[0].Eqp_Id_1 = contenido.lblEqpId1.Content.ToString();

                        if (_auxCircuito9B[i].Lista9B[0].HaCambiado)
                        {
                            _hacambiado = true;
                        }

                        // Only stations that exist in the snapshot are visited, and eight station
                        // fields are copied; a station control past the snapshot count is not
                        // read.
                        for (int j = 0; j < _auxCircuito9B[i].ListaEstacionesFijas9B.Count; j++)
                        {
                            var ctrlUsuario = (EstacionesFijas9B)contenido.stakPanelEstaFijas.Children[j];


                            _auxCircuito9B[i].ListaEstacionesFijas9B[j].Ac2 = ctrlUsuario.txtAC.Text;
                            _auxCircuito9B[i].ListaEstacionesFijas9B[j].Indicativo2 = ctrlUsuario.txtIndicativo.Text;
                            _auxCircuito9B[i].ListaEstacionesFijas9B[j].EstructuraAsociada2 = ctrlUsuario.txtEstrucAsociada.Text;
                            _auxCircuito9B[i].ListaEstacionesFijas9B[j].Tcs_Id2 = ctrlUsuario.lblTcsId.Content.ToString();
                            _auxCircuito9B[i].ListaEstacionesFijas9B[j].AntenaAsociada2 = ctrlUsuario.txtAntenaAsociada.Text;
                            _auxCircuito9B[i].ListaEstacionesFijas9B[j].EquipoUtilizado2 = ctrlUsuario.txtEquipoUtilizado.Text;
                            _auxCircuito9B[i].ListaEstacionesFijas9B[j].DistanciaCentralFija = ctrlUsuario.txtDistCentralFija.Text;
                            _auxCircuito9B[i].ListaEstacionesFijas9B[j].MaxPotenciaSalida2 = ctrlUsuario.txtPmax.Text;


                            if (_auxCircuito9B[i].ListaEstacionesFijas9B[j].HaCambiado)
                            {
                                _hacambiado = true;
                            }
                        }

                        i++;
                    }

                }
                else
                {
                    _hacambiado = true;
                }
            }
            catch (Exception e1)
            {
                // Any exception, such as a missing stack panel child or a failed cast, is written
                // to the console, and _hacambiado keeps whatever value it had, so the caller goes
                // on with that value.
                Console.WriteLine("Exception: {0}", e1);
            }
        }

        /// <summary>
        /// Saves only when Comparar reports a change. After Guarda, the snapshot is rebuilt from
        /// Persistencia.Copia of each saved circuit with all flags cleared, so the next comparison
        /// starts from the saved state.
        /// </summary>
        private void BtnGuardarClick(object sender, RoutedEventArgs e)
        {
            Comparar();

            if (_hacambiado)
            {
                Guarda();
                _hacambiado = false;

                _auxCircuito9B.Clear();
                for (int i = 0; i < Persistencia.Circuito9B.Count; i++)
                {
                    _auxCircuito9B.Add(Persistencia.Copia(Persistencia.Circuito9B[i]));
                    _auxCircuito9B[i].Lista9B[0].HaCambiado = false;
                    for (int j = 0; j < _auxCircuito9B[i].ListaEstacionesFijas9B.Count; j++)
                    {
                        _auxCircuito9B[i].ListaEstacionesFijas9B[j].HaCambiado = false;
                    }
                    _hacambiado = false;
                }           
                 MessageBox.Show("Formulario FO-DRE-11 guardado", "Formulario FO-DRE-11",
                MessageBoxButton.OK, MessageBoxImage.Information);

            }
            // The save button is disabled even when nothing was saved; ActivarGuardar turns it
            // back on once Comparar detects a change.
            btnGuardar.IsEnabled = false;
            btnValidar.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Looks up the polarization of both antenna codes in Persistencia.Lista3A, with the last
        /// match winning, and returns true when the two differ. An unknown code leaves its value
        /// empty, so one known and one unknown code give true, while two unknown codes give false.
        /// </summary>
        public bool ValidarPolarizacion(string antena1, string antena2)
        {
            string polarizacion1 = "";
            string polarizacion2 = "";
            bool distintas = false;
            foreach (var objetoAntenas in Persistencia.Lista3A)
            {
                if (antena1 == objetoAntenas.Codigo)
                {
                    polarizacion1 = objetoAntenas.Polarizacion;
                }
                if (antena2 == objetoAntenas.Codigo)
                {
                    polarizacion2 = objetoAntenas.Polarizacion;
                }
            }
            if (polarizacion1 != polarizacion2)
            {
                distintas = true;
            }
            return distintas;
        }

        #region ValidarFreq
        /// <summary>
        /// Returns the frequency range of the antenna whose code matches, taking the last match if
        /// several do, or an empty string when none matches.
        /// </summary>
        public string Validarfreq(string antena)
        {
            string freq = "";
            foreach (var objetoAntenas in Persistencia.Lista3A)
            {
                if (antena == objetoAntenas.Codigo)
                {
                    freq = objetoAntenas.RangoFrecuencias;
                }
            }
            return freq;
        }
        #endregion


        /// <summary>
        /// The same button works in two modes, chosen by its text. As Habilitar it unlocks every
        /// tab, clears each circuit's Validar flag and hides itself until the next save, and no
        /// checks run. As Validar it checks the saved circuits, first the antenna frequencies
        /// against each tab, then missing fields and station counts, and it locks the form only
        /// when no problem is found.
        /// </summary>
        private void BtnValidarClick(object sender, RoutedEventArgs e)
        {
            
            bool estaciones = false;
            bool hacer = true;
            bool freq = true;

            try
            {
                if (btnValidar.Content.ToString() == "Habilitar")
                {
                    hacer = false;

                    Persistencia.Circuito9B[0].Lista9B[0].Validar = false;
                    btnValidar.Content = "Validar";
                    btnValidar.Visibility = Visibility.Hidden;

                    //Activamos todos los Usercontrl del formualrio
                    btnNuevoForm9B.IsEnabled = true;
                    btnEliminarForm9B.IsEnabled = true;
                    // Tabs are indexed by the saved circuit count, so there must be at least as
                    // many tabs as saved circuits.
                    for (int i = 0; i < Persistencia.Circuito9B.Count; i++)
                    {
                        Persistencia.Circuito9B[i].Lista9B[0].Validar = false;
                        ((Formato9B)((TabItem)tbCtrlForma9B.Items[i]).Content).IsEnabled = true;
                    }
                }



                if (hacer && Persistencia.Circuito9B.Count != 0)
                {
                    for (int i = 0; i < Persistencia.Circuito9B.Count; i++)
                    {


                        //leyendo los datos ingresados en las pestañas y añadiéndolos a la clase
                        var contenido = (Formato9B)((TabItem)tbCtrlForma9B.Items[i]).Content;
                        // The system band shown in the tab must equal the antenna's range text
                        // exactly. On a mismatch the antenna text is cleared and the later checks
                        // are skipped, but the loop still runs over all tabs, so each mismatching
                        // tab gets its own message.
                        if (contenido.cmbFrecuencias.Text != Validarfreq(contenido.cmbAntenaUtilizada.Text) )
                        {
                            MessageBox.Show("Asegúrese que el rango de frecuencias de la antena (FO-DRE-02) seleccionada coincida con el rango del sistema (FO-DRE-10) en el Circuito" + (i + 1),
                                "ERROR FRECUENCIAS", MessageBoxButton.OK, MessageBoxImage.Error);
                            contenido.cmbAntenaUtilizada.Text = "";
                            freq = false;
                        }
                    }
                }

                if (freq & hacer)
                {
                    if (Persistencia.Circuito9B.Count != 0)
                    {


                        // Missing fields are read from Persistencia.Circuito9B, which changes only
                        // on save, so edits that have not been saved are not seen; this is why the
                        // error message reminds the user to save.
                        List<string> msgCv = new List<string>();
                        for (int i = 0; i < Persistencia.Circuito9B.Count; i++)
                        {
                            var objeto9B = Persistencia.Circuito9B[i].Lista9B[0];

                            //leyendo los datos ingresados en las pestañas y añadiéndolos a la clase
                            var contenido = (Formato9B)((TabItem)tbCtrlForma9B.Items[i]).Content;
                            if (objeto9B.BandaFrecuencia == string.Empty)
                            {
                                msgCv.Add("El rango de frecuencias del Sistema " + (i + 1));
                            }
                            if (objeto9B.TipoOperacion == string.Empty)
                            {
                                msgCv.Add("El tipo de operación del Sistema " + (i + 1));
                            }
                            if (objeto9B.MaxPotenciaSalida1 == string.Empty)
                            {
                                msgCv.Add("La potencia EC1 del Sistema " + (i + 1));
                                // Only the missing power field is highlighted on screen; all other
                                // gaps appear only in the message list.
                                contenido.txtPotenciaMaxSalida.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                            }
                            if (objeto9B.EstructuraAsociada1 == string.Empty)
                            {
                                msgCv.Add("La estructura asociada EC1 del Sistema " + (i + 1));
                            }
                            if (objeto9B.Sid_Id_1 == string.Empty)
                            {
                                // An empty Sid id is reported separately from an empty structure
                                // name, so both messages can appear for the same system.
                                msgCv.Add("Vuelva a seleccionar la estructura asociada EC1 del Sistema " + (i + 1));
                            }
                            if (objeto9B.AntenaAsociada1 == string.Empty)
                            {
                                msgCv.Add("La antena asociada EC1 del Sistema " + (i + 1));
                            }
                            if (objeto9B.Ean_Id_1 == string.Empty)
                            {
                                msgCv.Add("Vuelva a seleccionar la antena asociada EC1 del Sistema " + (i + 1));
                            }
                            if (objeto9B.EquipoUtilizado1 == string.Empty)
                            {
                                msgCv.Add("El equipo asociado EC1 del Sistema " + (i + 1));
                            }





                            // One circuit with fewer than two fixed stations is enough to block
                            // validation. The station message then takes precedence, and the
                            // missing-field list is not shown.
                            if (Persistencia.Circuito9B[i].ListaEstacionesFijas9B.Count < 2)
                            {
                                estaciones = true;
                            }

                            //recorre estaciones fijas
                            for (int j = 0; j < Persistencia.Circuito9B[i].ListaEstacionesFijas9B.Count; j++)
                            {
                                var contenidoFijas = Persistencia.Circuito9B[i].ListaEstacionesFijas9B[j];

                                if (contenidoFijas.MaxPotenciaSalida2 == string.Empty)
                                {
                                    msgCv.Add("La potencia F" + (j + 1) + " del Sistema " + (i + 1));
                                }
                                if (contenidoFijas.DistanciaCentralFija == string.Empty)
                                {
                                    msgCv.Add("La distancia F" + (j + 1) + " del Sistema " + (i + 1));
                                }
                                if (contenidoFijas.EstructuraAsociada2 == string.Empty)
                                {
                                    msgCv.Add("La estructura asociada F" + (j + 1) + " del Sistema " + (i + 1));
                                }
                                if (contenidoFijas.Sid_Id2 == string.Empty)
                                {
                                    msgCv.Add("Vuelva a seleccionar la estructura asociada F" + (j + 1) + " del Sistema " + (i + 1));
                                }
                                if (contenidoFijas.AntenaAsociada2 == string.Empty)
                                {
                                    msgCv.Add("La antena asociada F" + (j + 1) + " del Sistema " + (i + 1));
                                }
                                if (contenidoFijas.Ean_Id2 == string.Empty)
                                {
                                    msgCv.Add("Vuelva a seleccionar la antena asociada F" + (j + 1) + " del Sistema " + (i + 1));
                                }
                                if (contenidoFijas.EquipoUtilizado2 == string.Empty)
                                {
                                    msgCv.Add("El equipo asociado F" + (j + 1) + " del Sistema " + (i + 1));
                                }
                            }
                        }



                        if (estaciones)
                        {
                            MessageBox.Show("Por favor asegúrese de ingresar al menos dos estaciones fijas en cada formualrio 9B");
                        }

                        else if (msgCv.Count == 0)
                        {
                            // On success every tab is disabled and every circuit's Validar flag is
                            // set; Main reads that flag on the next load to open the form locked.
                            for (int i = 0; i < Persistencia.Circuito9B.Count; i++)
                            {
                                //Desarmamos todos los Usercontrl del formualrio
                                ((Formato9B)((TabItem)tbCtrlForma9B.Items[i]).Content).IsEnabled = false;

                                Persistencia.Circuito9B[i].Lista9B[0].Validar = true;
                            }
                            btnValidar.Content = "Habilitar";
                            btnGuardar.IsEnabled = false;
                            btnNuevoForm9B.IsEnabled = false;
                            btnEliminarForm9B.IsEnabled = false;

                            MessageBox.Show("Formulario FO-DRE-11 validado con éxito. Para EDITAR el Formulario presione Habilitar o para SALIR presione el icono de cerrar.",
                                    "Formulario Validado", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                        {
                            // Only the first circuit's Validar flag is cleared here. Each missing
                            // item becomes one line of the message.
                            Persistencia.Circuito9B[0].Lista9B[0].Validar = false;
                            var resultcv = String.Join(Environment.NewLine, msgCv.ToArray());

                            MessageBox.Show("Por favor ingrese:" + Environment.NewLine + resultcv + Environment.NewLine + "Si ya lo hizo asegúrese de haber guardado el Formulario",
                                "Error de Validación", MessageBoxButton.OK, MessageBoxImage.Error);
                        }


                    }
                    else
                    {
                        Persistencia.Circuito9B[0].Lista9B[0].Validar = false;
                        MessageBox.Show("Por favor llene el Formulario 9B; si ya lo hizó, asegúrese de guardarlo",
                        "Error de Validación", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }


            }
            catch (Exception)
            {
                // Any exception in the handler ends in this prompt, for example when a tab index
                // or a circuit index is missing.
                System.Windows.MessageBox.Show("Por favor llene el Formulario 9B; si ya lo hizó, asegúrese de guardarlo");
            }

        }

        /// <summary>
        /// Mouse event handler that turns saving on once Comparar sees a change; it never turns
        /// saving off.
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
