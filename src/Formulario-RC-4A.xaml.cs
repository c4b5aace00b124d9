/*
 * Backs a WPF window that edits a list of equipment records, one tab per record, each tab holding
 * a Formato4A control. On load, Main builds a tab for every entry in Persistencia.Lista4A and
 * keeps a separate snapshot list, _auxLista4A, as the baseline for change detection. Comparar
 * copies the tab fields into that snapshot and sets _hacambiado when an entry reports HaCambiado
 * or the tab count differs. Saving rebuilds Persistencia.Lista4A from the tabs in order and
 * refreshes the snapshot, so tab index i and list index i are expected to match. Validation reads
 * the saved list and locks the tabs when every required field is filled. Deletion is refused while
 * records in the other forms name the equipment.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using App_Escritorio.Clases;
using System.IO;
using System.Windows.Documents;
using System.Windows.Media;
using System.Net.Security;

namespace App_Escritorio
{
    public partial class Formulario_RC_4A : Window   
    {
        /// <summary>
        /// Helper whose RemoverCaracteres cleans each piece of downloaded text in MostrarEquipo.
        /// </summary>
        readonly Funciones _ayuda = new Funciones();
        /// <summary>
        /// Web client whose DownloadDataCompleted event is wired to MostrarEquipo in Main; the same
        /// instance lives as long as the window.
        /// </summary>
        private readonly System.Net.WebClient _clienteEquipo = new System.Net.WebClient();
        /// <summary>
        /// Replaced on every completed download; it wraps the downloaded bytes in memory.
        /// </summary>
        StreamReader _readerEquipo;
        /// <summary>
        /// Brand strings filled by MostrarEquipo and handed as MARCAS to every control made by
        /// CrearPestaña, so controls created before a download completes get the list in whatever
        /// state it is in at that moment.
        /// </summary>
        readonly List<string> _mensajeEquipo = new List<string>();
        /// <summary>
        /// Read once from the appSettings key "direccionIP" when the window is constructed.
        /// </summary>
        private readonly string direccionIP = System.Configuration.ConfigurationSettings.AppSettings["direccionIP"];
        /// <summary>
        /// Holds the most recently built baseline entry in Main before it is added to _auxLista4A.
        /// </summary>
        private Clases.Clase_4A _objeto4A;
        /// <summary>
        /// Tab count; reset from tbCtrlEquipo.Items.Count by RenombrarPestañas and Guarda.
        /// </summary>
        private int _contarPestaña;
        /// <summary>
        /// Number for the next new tab, used in both its header "Equipo n" and its code "En"; kept
        /// at tab count plus one.
        /// </summary>
        private int _contarTabItem = 1;
        /// <summary>
        /// Next equipment id shown in lblEqpId. Ids are numbered upward from this start value, one
        /// per tab, and RenombrarPestañas renumbers them from the same start.
        /// </summary>
        private int _contarEquipo = 1022431;
        /// <summary>
        /// Baseline copies of the saved records, one per tab in the same order; Comparar writes the
        /// current tab fields into these to detect edits.
        /// </summary>
        private readonly List<Clases.Clase_4A> _auxLista4A = new List<Clases.Clase_4A>();
        /// <summary>
        /// Dirty flag. Comparar only ever sets it to true; it is cleared after a save in
        /// BtnGuardarEquipoClick, in Cerrar and when Main loads.
        /// </summary>
        private bool _hacambiado;

        public Formulario_RC_4A()
        {
            InitializeComponent();
        }

        //CREA UNA PESTAÑA NUEVA
        private void CrearPestaña()
        {

            // New tabs always go to the end, so the header number is the current count plus one
            // whenever the counters are in step.
            TabItem tabItem4A = new TabItem
            {
                Header = "Equipo " + _contarTabItem
            };

            tbCtrlEquipo.Items.Add(tabItem4A);
            // Focusing the new tab makes it the selected tab, which the delete and duplicate
            // buttons act on.
            tabItem4A.Focus();
            Formato4A usercontrol = new Formato4A {MARCAS = _mensajeEquipo};
            tabItem4A.Content = usercontrol;
            // All three counters advance together below; e.g. with two tabs the new one gets
            // "Equipo 3", "E3" and the start id plus 2.
            usercontrol.txtNEquipo.Text = "E" + _contarTabItem;
            usercontrol.lblEqpId.Content = Convert.ToString(_contarEquipo);
            _contarPestaña += 1;
            _contarTabItem += 1;
            _contarEquipo += 1;
        }

        private void BtnNuevoEquipoClick(object sender, RoutedEventArgs e)
        {
            CrearPestaña();
        }

        private void MostrarEquipo(object sender, System.Net.DownloadDataCompletedEventArgs e)
        {
            // A failed download is ignored and leaves the brand list unchanged; the cursor is also
            // left as it was.
            if (e.Error != null) return;
            Cursor = Cursors.Arrow;
            _readerEquipo = new StreamReader(new MemoryStream(e.Result));
            string page = _readerEquipo.ReadToEnd();
            // Splits the response on the three-character sequence quote, comma, quote, so a text
            // like "A","B" yields pieces that still carry the outer quotes; RemoverCaracteres is
            // applied to each piece before it is stored.
            string[] split = page.Split(new[] {"\",\""}, StringSplitOptions.None);
            foreach (string texto in split)
            {
                string textoMarca = _ayuda.RemoverCaracteres(string.Format("{0}", texto));
                // Entries are appended, so a second completed download adds to the list rather
                // than replacing it.
                _mensajeEquipo.Add(textoMarca);
            }
        }

        private void RenombrarPestañas()
        {

            // Called after a tab is removed; renumbers every remaining tab from 1 and resets the
            // counters. E.g. deleting the second of three tabs leaves "Equipo 1"/E1 with the start
            // id and "Equipo 2"/E2 with the start id plus 1, and the next new tab becomes "Equipo
            // 3" with the start id plus 2.
            _contarPestaña = tbCtrlEquipo.Items.Count;
            _contarTabItem = (tbCtrlEquipo.Items.Count) + 1;
            int idEquipo = 1022431;
            for (int i = 0; i < _contarPestaña; i++)
            {
                //renombra la pestaña
                int j = i + 1;
                ((TabItem)tbCtrlEquipo.Items[i]).Header = "Equipo " + j;
                // Every tab's Content is assumed to be a Formato4A; any other content makes this
                // cast throw.
                Formato4A format = (Formato4A)((TabItem)tbCtrlEquipo.Items[i]).Content;
                format.txtNEquipo.Text = "E" + j;
                format.lblEqpId.Content = Convert.ToString(idEquipo);
                idEquipo++;
                tbCtrlEquipo.Items.Refresh();
            }
            // idEquipo has gone one past the last tab, which is exactly the id the next new tab
            // should take.
            _contarEquipo = idEquipo;
        }

        private void BtnEliminarEquipoClick(object sender, RoutedEventArgs e)
        {
            try
            {
                bool sePuedeEliminar = true;
                // With no selected tab, SelectedItem is null and this line throws, which sends
                // control to the catch block below.
                Formato4A format = (Formato4A)((TabItem)tbCtrlEquipo.SelectedItem).Content;
                // The equipment is identified to other forms by its "En" code, so the usage checks
                // below compare against txtNEquipo.
                string nombre = format.txtNEquipo.Text;

                if (nombre != null)
                {
                    // Any match in the 9A list, the 9B circuits and fixed stations, or the 5A
                    // repeaters, fixed, mobile or portable stations blocks the deletion; the loops
                    // keep scanning after a match, but one match is enough.
                    foreach (Clases.Clase_9A item in Persistencia.Lista9A)
                    {
                        if (item.EquipoUtilizado1 == nombre || item.EquipoUtilizado2 == nombre)
                        {
                            sePuedeEliminar = false;
                        }
                    }
                    for (int i = 0; i < Persistencia.Circuito9B.Count; i++)
                    {
                        foreach (Clases.Clase_9B item in Persistencia.Circuito9B[i].Lista9B)
                        {
                            if (item.EquipoUtilizado1 == nombre)
                            {
                                sePuedeEliminar = false;
                            }
                        }
                        foreach (Clases.ClaseEstacionesFijas_9B item in Persistencia.Circuito9B[i]
                            .ListaEstacionesFijas9B)
                        {
                            if (item.EquipoUtilizado2 == nombre)
                            {
                                sePuedeEliminar = false;
                            }
                        }
                    }
                    for (int i = 0; i < Persistencia.Circuitos5A.Count; i++)
                    {
                        foreach (Clases.Repetidoras_5A item in Persistencia.Circuitos5A[i].ListaRepetidoras5A)
                        {
                            if (item.EquipoUtilizadoRepetidora == nombre)
                            {
                                sePuedeEliminar = false;
                            }
                        }
                        foreach (Clases.Fijas_5A item in Persistencia.Circuitos5A[i].ListaFijas5A)
                        {
                            if (item.EquipoUtilizadoFija == nombre)
                            {
                                sePuedeEliminar = false;
                            }
                        }
                        foreach (Clases.Moviles_5A item in Persistencia.Circuitos5A[i].ListaMoviles5A)
                        {
                            if (item.EquipoUtilizadoMovil == nombre)
                            {
                                sePuedeEliminar = false;
                            }
                        }
                        foreach (Clases.Portatiles_5A item in Persistencia.Circuitos5A[i].ListaPortatiles5A)
                        {
                            if (item.EquipoUtilizadoPortatil == nombre)
                            {
                                sePuedeEliminar = false;
                            }
                        }
                    }
                }
                if (sePuedeEliminar)
                {
                    // RenombrarPestañas must follow the removal, otherwise the headers, E-codes,
                    // ids and counters would keep a gap where the removed tab was.
                    tbCtrlEquipo.Items.Remove(tbCtrlEquipo.SelectedItem);
                    RenombrarPestañas();
                }
                else
                {
                    MessageBox.Show("Por favor asegúrese de que esta estructura no esta siendo utilizada en los formularios de Radioenlaces");
                }
            }
            catch
            {
                // Any exception in the block above ends here, and the selected item is removed and
                // the tabs renumbered without the usage check having finished.
                tbCtrlEquipo.Items.Remove(tbCtrlEquipo.SelectedItem);
                RenombrarPestañas();
            }
        }

        private void BtnGuardarEquipoClick(object sender, RoutedEventArgs e)
        {
            // Comparar decides whether anything needs saving; with no change only the buttons
            // below are updated.
            Comparar();
            if (_hacambiado)
            {
                Guarda();
                _hacambiado = false;
                _auxLista4A.Clear();
                // The snapshot is rebuilt from copies made by Persistencia.Copia, so later edits
                // in the tabs are compared against the saved state and not against the saved
                // objects themselves.
                for (int i = 0; i < Persistencia.Lista4A.Count; i++)
                {
                    _auxLista4A.Add(Persistencia.Copia(Persistencia.Lista4A[i]));
                    _auxLista4A[i].HaCambiado = false;
                    _hacambiado = false;
                }
                MessageBox.Show("Formulario FO-DRE-04 guardado", "Formulario FO-DRE-04", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            // Save stays disabled until ActivarGuardar sees a change again, and Validar is shown
            // once the form has been saved.
            btnGuardarEquipo.IsEnabled = false;
            btnValidar.Visibility = Visibility.Visible;
        }

        private void Guarda()
        {
            // The saved list is rebuilt from scratch in tab order, so a record's position always
            // follows its tab's position.
            Persistencia.Lista4A.Clear();

            _contarPestaña = tbCtrlEquipo.Items.Count;
            for (int i = 0; i < _contarPestaña; i++)//obtiene todos los elementos unoa uno
            {
               
                Formato4A item = (Formato4A) ((TabItem) tbCtrlEquipo.Items[i]).Content;
                // A tab whose record cannot be built is written to the console and skipped, so the
                // list can end up shorter than the tab count and later tabs then sit at a lower
                // list index than their tab.
                try
                {
                	var clase4A = new Clases.Clase_4A(
                		item.lblEqpId.Content.ToString(),
						item.txtTipoEstacion.Text,
						item.txtCodigoEquipo.Text,
						item.txtNEquipo.Text,
						item.cmbMarcaEquipo.Text,
						item.cmbModeloEquipo.Text,
						item.txtABequipo.Text,
						item.txtSeparaciontxrxEquipo.Text,
						item.txtTipoModulacionEquipo.Text,
						item.txtVtxEquipo.Text,
						item.cmbPotencia.Text,
						item.txtRangoOperacionEquipo.Text,
						item.txtSensibilidadEquipo.Text,
						item.txtMaximaDesvFEquipo.Text
					);
					Persistencia.Lista4A.Add(clase4A);

                }
                catch (Exception exc)
                {
                    Console.WriteLine("Exception: {0}", exc.ToString());
                }
            }
        }



        /// <summary>
        /// Runs when the window is closing; e.Cancel is the only way this handler keeps it open.
        /// </summary>
        private void Cerrar(object sender, CancelEventArgs e)
        {
            Comparar();
            // The prompt only appears when changes exist and the save button is enabled, so a
            // validated form, whose save button is disabled, closes without asking.
            if (_hacambiado && btnGuardarEquipo.IsEnabled)
            {
                MessageBoxResult result = MessageBox.Show("El Formulario FO-DRE-04 debe ser guardado. Haga clic en Sí para guardar y salir, No para salir sin guardar los cambios, o en Cancelar para no salir.", "Formulario FO-DRE-04", MessageBoxButton.YesNoCancel, MessageBoxImage.Exclamation);
                switch (result)
                {
                    case MessageBoxResult.None:
                        break;
                    case MessageBoxResult.OK:
                        break;
                    case MessageBoxResult.Cancel:
                        // Cancel keeps the window open with the edits in place.
                        e.Cancel = true;
                        break;
                    case MessageBoxResult.Yes:
                        // Yes saves through Guarda without refreshing the snapshot or showing the
                        // save message, then lets the window close; No closes without saving.
                        Guarda();
                        _hacambiado = false;
                        break;
                    case MessageBoxResult.No:
                        break;
                }
            }
        }

        public void Comparar()
        {
            int i = 0;
            
            // With equal counts each snapshot entry i is paired with tab i; a different count, as
            // after adding or deleting a tab, counts as a change without comparing fields.
            if (tbCtrlEquipo.Items.Count == _auxLista4A.Count)
            {
                foreach (var item in _auxLista4A)
                {
                    Formato4A format = (Formato4A)((TabItem)tbCtrlEquipo.Items[i]).Content;
                    // The tab values are written into the snapshot entries, and detection then
                    // depends on each entry's HaCambiado flag after these assignments; the
                    // snapshot therefore keeps the latest tab values.
                    item.EqpId = format.lblEqpId.Content.ToString();
                    item.AnchodeBanda = format.txtABequipo.Text;
                    item.RangoOpeeracion = format.txtRangoOperacionEquipo.Text;
                    item.Codigo = format.txtCodigoEquipo.Text;
                    item.Marca = format.cmbMarcaEquipo.Text;
                    item.MaximaDesviacionF = format.txtMaximaDesvFEquipo.Text;
                    item.Modelo = format.cmbModeloEquipo.Text;
                    item.Modulacion = format.txtTipoModulacionEquipo.Text;
                    item.Potencia = format.cmbPotencia.Text;
                    item.Sencibilidad = format.txtSensibilidadEquipo.Text;
                    item.Separaciontxrx = format.txtSeparaciontxrxEquipo.Text;
                    item.Tipo = format.txtTipoEstacion.Text;
                    item.Velocidadtx = format.txtVtxEquipo.Text;
                    
                    i++;
                    if (item.HaCambiado)
                    {
                        _hacambiado = true;
                    }
                }
            }
            else
            {
                _hacambiado = true;
            }
        }

        /// <summary>
        /// Loads the saved records into tabs. Each CrearPestaña call advances the counters, so
        /// after n records the next new tab gets number n+1 and the start id plus n.
        /// </summary>
        private void Main(object sender, RoutedEventArgs e)
        {
            // Subscribing here means each download completion adds to the brand list through
            // MostrarEquipo.
            _clienteEquipo.DownloadDataCompleted += MostrarEquipo;
            // Sets the process-wide certificate rule before any HTTPS request is made by this
            // window.
            InitiateSSLTrust();
            btnValidar.Visibility = Visibility.Hidden;

            for (int i = 0; i < Persistencia.Lista4A.Count; i++)
            {
                Clases.Clase_4A equipo = Persistencia.Lista4A[i];
                if (i >= 0)
                {
                    CrearPestaña();
                }
                // The tab just created is at index i because tabs are created in list order
                // starting from an empty tab control.
                Formato4A format = (Formato4A)((TabItem)tbCtrlEquipo.Items[i]).Content;
                // The stored id replaces the one CrearPestaña generated; txtNEquipo keeps the
                // E-number CrearPestaña gave it, not the stored NEquipo.
                format.lblEqpId.Content = equipo.EqpId;
                format.txtABequipo.Text = equipo.AnchodeBanda;
                format.txtTipoEstacion.Text = equipo.Tipo;
                // The combo boxes are made editable so their Text can hold stored values that may
                // not be among their items.
                format.cmbMarcaEquipo.IsEditable = true;
                format.cmbMarcaEquipo.Text = equipo.Marca;
                format.cmbModeloEquipo.IsEditable = true;
                format.cmbModeloEquipo.Text = equipo.Modelo;
                
                format.txtMaximaDesvFEquipo.Text = equipo.MaximaDesviacionF;
                format.txtTipoModulacionEquipo.Text = equipo.Modulacion;
                format.cmbPotencia.IsEditable = true;
                format.cmbPotencia.Text = equipo.Potencia;
                format.txtSensibilidadEquipo.Text = equipo.Sencibilidad;
                format.txtSeparaciontxrxEquipo.Text = equipo.Separaciontxrx;
                format.txtVtxEquipo.Text = equipo.Velocidadtx;
                format.txtRangoOperacionEquipo.IsEditable = true;
                format.txtRangoOperacionEquipo.Text = equipo.RangoOpeeracion;
                format.txtCodigoEquipo.Text = equipo.Codigo;
               


                // A separate object is built for the snapshot so that edits recorded by Comparar
                // do not touch the saved record.
                _objeto4A = new Clases.Clase_4A(Persistencia.Lista4A[i].EqpId, Persistencia.Lista4A[i].Tipo, 
                    Persistencia.Lista4A[i].Codigo, Persistencia.Lista4A[i].NEquipo, Persistencia.Lista4A[i].Marca, 
                    Persistencia.Lista4A[i].Modelo, Persistencia.Lista4A[i].AnchodeBanda, 
                    Persistencia.Lista4A[i].Separaciontxrx, Persistencia.Lista4A[i].Modulacion, 
                    Persistencia.Lista4A[i].Velocidadtx, Persistencia.Lista4A[i].Potencia, 
                    Persistencia.Lista4A[i].RangoOpeeracion, Persistencia.Lista4A[i].Sencibilidad, 
                    Persistencia.Lista4A[i].MaximaDesviacionF);


                _auxLista4A.Add(_objeto4A);
                _auxLista4A[i].HaCambiado = false;
                _hacambiado = false;
                // A validated record disables its own tab and locks the add, save, delete and
                // duplicate buttons for the whole form.
                if (equipo.Validar)
                {
                    format.IsEnabled = false;
                    btnValidar.Content = "Habilitar";
                    btnGuardarEquipo.IsEnabled = false;
                    btnNuevoEquipo.IsEnabled = false;
                    btnEliminarEquipo.IsEnabled = false;
                    btnDuplicarEquipo.IsEnabled = false;
                }
                else
                {
                    equipo.Validar = false;
                }
                // Validar becomes visible only when at least one saved record exists, since this
                // line runs inside the loop.
                btnValidar.Visibility = Visibility.Visible;

            }
        }

        private void BtnDuplicarEquipoClick(object sender, RoutedEventArgs e)
        {
            // Nothing is duplicated when no tab is selected.
            if (tbCtrlEquipo.SelectedContent == null) return;
            Formato4A usercontrol = (Formato4A) tbCtrlEquipo.SelectedContent;

            TabItem tabItem4A = new TabItem
            {
                Header = "Equipo " + _contarTabItem
            };

            tbCtrlEquipo.Items.Add(tabItem4A);
            tabItem4A.Focus();

            // Unlike CrearPestaña, the new control is not given MARCAS, and it takes the next tab
            // number and id rather than the source's.
            Formato4A crear = new Formato4A();
            tabItem4A.Content = crear;
            crear.txtNEquipo.Text = "E" + _contarTabItem;
            crear.lblEqpId.Content = Convert.ToString(_contarEquipo);
            _contarPestaña += 1;
            _contarTabItem += 1;
            _contarEquipo += 1;
            crear.cmbMarcaEquipo.IsEditable = true;
            crear.cmbModeloEquipo.IsEditable = true;
            crear.txtRangoOperacionEquipo.IsEditable = true;
            crear.cmbPotencia.IsEditable = true;

            // Every field except the id and the E-code is copied from the selected tab.
            crear.txtABequipo.Text = usercontrol.txtABequipo.Text;
            crear.txtRangoOperacionEquipo.Text = usercontrol.txtRangoOperacionEquipo.Text;
            crear.cmbMarcaEquipo.Text = usercontrol.cmbMarcaEquipo.Text;
            crear.txtMaximaDesvFEquipo.Text = usercontrol.txtMaximaDesvFEquipo.Text;
            crear.cmbModeloEquipo.Text = usercontrol.cmbModeloEquipo.Text;
            crear.txtTipoModulacionEquipo.Text = usercontrol.txtTipoModulacionEquipo.Text;
            crear.cmbPotencia.Text = usercontrol.cmbPotencia.Text;
            crear.txtSensibilidadEquipo.Text = usercontrol.txtSensibilidadEquipo.Text;
            crear.txtSeparaciontxrxEquipo.Text = usercontrol.txtSeparaciontxrxEquipo.Text;
            crear.txtTipoEstacion.Text = usercontrol.txtTipoEstacion.Text;
            crear.txtVtxEquipo.Text = usercontrol.txtVtxEquipo.Text;
            crear.txtCodigoEquipo.Text = usercontrol.txtCodigoEquipo.Text;
        }

        private void BtnValidarClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The button text is the mode switch: "Habilitar" means the form is validated and
                // a click unlocks it; any other text means a click validates.
                if (btnValidar.Content.ToString() == "Habilitar")//QUIERE DECIR QUE EL FORMULARIO ESTA VALIDADO
                {
                    // Throws when the saved list is empty, which ends in the catch block message.
                    Persistencia.Lista4A[0].Validar = false;
                    btnValidar.Content = "Validar";
                    btnValidar.Visibility = Visibility.Hidden;
                    btnGuardarEquipo.IsEnabled = true;
                    btnNuevoEquipo.IsEnabled = true;
                    btnDuplicarEquipo.IsEnabled = true;
                    btnEliminarEquipo.IsEnabled = true;

                    for (int i = 0; i < Persistencia.Lista4A.Count; i++)
                    {
                        // Tab i is paired with saved record i, which holds when every tab was
                        // saved by Guarda.
                        Formato4A format = (Formato4A) ((TabItem) tbCtrlEquipo.Items[i]).Content;
                        Persistencia.Lista4A[i].Validar = false;
                        format.IsEnabled = true;
                    }
                    // Unlocking the equipment also clears the validation flag of the first 9A
                    // record.
                    if (Persistencia.Lista9A.Count != 0)
                    {
                        if (Persistencia.Lista9A[0].Validar)
                        {
                            Persistencia.Lista9A[0].Validar = false;
                        }
                    }
                    if (Persistencia.Circuito9B.Count != 0)
                    {
                        // Only the first record of the first 9B circuit is checked; if it is
                        // validated, the first record of every circuit is unlocked. The 5A
                        // circuits below follow the same rule.
                        if (Persistencia.Circuito9B[0].Lista9B[0].Validar)
                        {
                            for (int i = 0; i < Persistencia.Circuito9B.Count; i++)
                            {
                                Persistencia.Circuito9B[i].Lista9B[0].Validar = false;
                            }
                        }
                    }
                    if (Persistencia.Circuitos5A.Count != 0)
                    {
                        if (Persistencia.Circuitos5A[0].Lista5A[0].Validar)
                        {
                            for (int i = 0; i < Persistencia.Circuitos5A.Count; i++)
                            {
                                Persistencia.Circuitos5A[i].Lista5A[0].Validar = false;
                            }
                        }
                    }

                }
                else//SI NO
                {
                    // Validation reads the saved records, not the tabs, so unsaved edits are not
                    // seen; the error message therefore asks the user to save.
                    if (Persistencia.Lista4A.Count != 0)
                    {
                        List<string> errores = new List<string>();
                        for (int i = 0; i < Persistencia.Lista4A.Count; i++)
                        {
                            Clases.Clase_4A equipo = Persistencia.Lista4A[i];
                            Formato4A format = (Formato4A) ((TabItem) tbCtrlEquipo.Items[i]).Content;
                            
                            // Only empty strings count as missing; a value of only spaces passes.
                            // Code, bandwidth, power and modulation also get their field
                            // highlighted; the highlight is not cleared here when the field is
                            // later filled.
                            if (equipo.Marca == "")
                            {
                                errores.Add("La marca del Equipo " + (i + 1));
                            }
                            if (equipo.Modelo == "")
                            {
                                errores.Add("El modelo del Equipo " + (i + 1));
                            }
                            if (equipo.Codigo == "")
                            {
                                errores.Add("El Indicativo de Estación" + (i + 1));
                                format.txtCodigoEquipo.Background =Brushes.LightGoldenrodYellow;
                            }
                            if (equipo.AnchodeBanda == "")
                            {
                                errores.Add("El ancho de banda del Equipo" + (i + 1));
                                format.txtABequipo.Background = Brushes.LightGoldenrodYellow;
                            }
                            if (equipo.Tipo == "")
                            {
                                errores.Add("El tipo de Estación" + (i + 1));
                            }
                            if (equipo.Potencia == "")
                            {
                                errores.Add("La potencia del Equipo " + (i + 1));
                                format.cmbPotencia.Background = Brushes.LightGoldenrodYellow;
                            }
                            if (equipo.Modulacion == "")
                            {
                                errores.Add("La modulación del Equipo " + (i + 1));
                                format.txtTipoModulacionEquipo.Background = Brushes.LightGoldenrodYellow;
                            }
                        }
                        // On success every tab is disabled and every record marked validated, and
                        // the button switches to "Habilitar" for the next click.
                        if (errores.Count == 0)//SI EN LOS EQUIPOS NO HAY ERRORES
                        {
                            for (int i = 0; i < Persistencia.Lista4A.Count; i++)
                            {
                                Formato4A format = (Formato4A)((TabItem)tbCtrlEquipo.Items[i]).Content;
                                format.IsEnabled = false;
                                Persistencia.Lista4A[i].Validar = true;
                            }
                           
                            btnValidar.Content = "Habilitar";
                            btnGuardarEquipo.IsEnabled = false;
                            btnNuevoEquipo.IsEnabled = false;
                            btnDuplicarEquipo.IsEnabled = false;
                            btnEliminarEquipo.IsEnabled = false;

                            MessageBox.Show("Formulario Validado con éxito", "Formulario Validado", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        }
                        else//SI EN LOS EQUIPOS HAY ERRORES
                        {
                            // On failure only the first record's flag is cleared, and the missing
                            // items are listed one per line; e.g. an empty brand and model on the
                            // second tab give "La marca del Equipo 2" and "El modelo del Equipo
                            // 2".
                            Persistencia.Lista4A[0].Validar = false;
                            String res = string.Join(Environment.NewLine, errores.ToArray());
                            MessageBox.Show("Por favor ingrese:" + Environment.NewLine + res +
                                            Environment.NewLine +
                                            "Si ya lo hizo asegúrese de haber guardado el Formulario", "Error de Validación", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                    else//SI NO HAY EQUIPOS
                    {
                        MessageBox.Show("Por favor llene los equipos; si ya lo hizó, asegurese de guardarlos", "Error de Validación", MessageBoxButton.OK, MessageBoxImage.Error);
                    }

                }
            }
            catch (Exception)
            {
                // Reached when any step above throws, such as indexing an empty list or a tab that
                // does not exist.
                MessageBox.Show("Asegúrese de crear y guardar EQUIPOS", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Replaces the global ServicePointManager certificate callback with one that accepts a
        /// server certificate only when no SSL policy errors were reported; being process-wide, it
        /// applies to every later request that uses ServicePointManager, not just this window's
        /// client.
        /// </summary>
        public static void InitiateSSLTrust()
        {
            try
            {
                System.Net.ServicePointManager.ServerCertificateValidationCallback =
                    (remitente, certificado, cadena, errores) => errores == SslPolicyErrors.None;
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Mouse handler that turns the save button on as soon as Comparar finds a change; it never
        /// turns it back off, which is left to BtnGuardarEquipoClick.
        /// </summary>
        private void ActivarGuardar(object sender, MouseEventArgs e)
        {
            Comparar();
            if (_hacambiado)
            {
                btnGuardarEquipo.IsEnabled = true;
            }
        }
    }
}
