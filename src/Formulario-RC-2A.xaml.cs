/*
 * Drives a WPF window in which each tab holds one structure entry form (Formato2A). It loads
 * entries from the shared Persistencia.Lista2A into tabs, saves the tabs back into that list, and
 * validates or unlocks them. Each tab gets a sequence number, an "S"+n register and three id
 * labels from counters that grow as tabs are added and are rebuilt from fixed starting values when
 * a tab is removed. _auxLista2A keeps one snapshot per tab, and Comparar writes the live fields
 * into those snapshots and reads their HaCambiado flags; the result drives the save button, the
 * save handler and the close prompt. Deleting a tab is refused while any 9A link, 9B circuit or 5A
 * circuit names that structure's register.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using App_Escritorio.Clases;

namespace App_Escritorio
{
    /// <summary>
    /// Lógica de interacción para Formulario-RC-2A.xaml
    /// </summary>
    public partial class Formulario_RC_2A
    {
        /// <summary>
        /// Holds the most recent snapshot built by FuncionMain just before it is added to
        /// _auxLista2A.
        /// </summary>
        private Clase_2A _objeto2A;
        /// <summary>
        /// Id shown in lblIdEstructura of the next new tab. It starts at a fixed value and rises by
        /// one for each created or duplicated tab. RenombrarPestañas recomputes it from that same
        /// starting value.
        /// </summary>
        private int _contadorNuevaEstrucutura = 617627;
        /// <summary>
        /// Same scheme as the counter above, for lblIdSitio.
        /// </summary>
        private int _contadorSitioId = 21592;
        /// <summary>
        /// Same scheme as the counters above, for lblTcsId.
        /// </summary>
        private int _contadorTcsId = 652875;
        /// <summary>
        /// One-based number for the next tab's header, its lblNEstructura and its "S"+n register.
        /// After renumbering it equals the tab count plus one.
        /// </summary>
        private int _tabItemIndex = 1;
        /// <summary>
        /// Tab count, used as the loop bound by RenombrarPestañas and Guarda.
        /// </summary>
        private int _contarPestaña;
        /// <summary>
        /// Unsaved-changes flag. Comparar only ever sets it to true; the save and close paths reset
        /// it.
        /// </summary>
        private bool _hacambiado;
        /// <summary>
        /// Snapshots of the last loaded or saved state, one per tab in tab order. Comparar compares
        /// fields only when this count matches the tab count.
        /// </summary>
        private readonly List<Clase_2A> _auxLista2A = new List<Clase_2A>();
        private readonly Funciones _ayuda = new Funciones();

        public Formulario_RC_2A()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Appends a blank Formato2A tab, numbers it from _tabItemIndex, stamps the three ids from
        /// the counters and then advances every counter. For example, with _tabItemIndex at 3 the
        /// tab is "Estructura 3" with register "S3", and the next call uses 4. FuncionMain also
        /// calls this and then overwrites the id labels with stored values.
        /// </summary>
        public void CrearPestaña()
        {
            var pestaña = new TabItem
            {
                Header = "Estructura " + _tabItemIndex
            };
            tbCtrlEstructura.Items.Add(pestaña);
            // Focusing the TabItem selects it, so the new tab becomes the current one.
            pestaña.Focus();

            // Creates a tab.
            var newForm = new Formato2A();
            pestaña.Content = newForm;
            newForm.lblNEstructura.Content = Convert.ToString(_tabItemIndex);
            newForm.txtRegistroEstructura.Content = "S" + _tabItemIndex;
            newForm.lblIdEstructura.Content = Convert.ToString(_contadorNuevaEstrucutura);
            newForm.lblIdSitio.Content = Convert.ToString(_contadorSitioId);
            newForm.lblTcsId.Content = Convert.ToString(_contadorTcsId);
            _tabItemIndex++;
            _contarPestaña++;
            _contadorNuevaEstrucutura++;
            _contadorSitioId++;
            _contadorTcsId++;
        }

        private void BtnNuevaEstructuraClick(object sender, RoutedEventArgs e)
        {
            CrearPestaña();
        }

        private void BtnEliminarEstructuraClick(object sender, RoutedEventArgs e)
        {
            // There is nothing to delete when no tab is selected.
            if (tbCtrlEstructura.SelectedItem == null) return;

            bool sePuedeEliminar = true;
            var currentTabCtrlEstructura = tbCtrlEstructura.SelectedItem;
            var currentTabEstructura = (Formato2A)((TabItem)currentTabCtrlEstructura).Content;
            // A ContentControl's ToString gives its type name, a colon and a space, then its
            // content. Splitting on spaces therefore leaves the register (such as "S3") at index
            // 1, and that value is compared with the structure references held by the other forms.
            var currentEstrucutura = currentTabEstructura.txtRegistroEstructura.ToString();
            if (currentEstrucutura != null)
            {
                var estructura = currentEstrucutura.Split(' ');
                // Any 9A link that uses the register as either endpoint blocks deletion. The loops
                // keep scanning after a match, which does not change the result.
                foreach (Clase_9A enlace in Persistencia.Lista9A)
                {
                    if (enlace.EstructuraAsociada1 == estructura[1] || enlace.EstructuraAsociada2 == estructura[1])
                    {
                        sePuedeEliminar = false;
                    }
                }
                // In each 9B circuit, both its 9B entries (first associated structure) and its
                // fixed stations (second associated structure) are checked.
                for (int i = 0; i < Persistencia.Circuito9B.Count; i++)
                {
                    foreach (Clase_9B circuito9 in Persistencia.Circuito9B[i].Lista9B)
                    {

                        if (circuito9.EstructuraAsociada1 == estructura[1])
                        {
                            sePuedeEliminar = false;
                        }

                    }
                    foreach (ClaseEstacionesFijas_9B estacionfija in Persistencia.Circuito9B[i].ListaEstacionesFijas9B)
                    {
                        if (estacionfija.EstructuraAsociada2 == estructura[1])
                        {
                            sePuedeEliminar = false;
                        }
                    }

                }
                // A 5A circuit blocks deletion through either a repeater or a fixed station that
                // names the register.
                for (int i = 0; i < Persistencia.Circuitos5A.Count; i++)
                {
                    foreach (Repetidoras_5A rep in Persistencia.Circuitos5A[i].ListaRepetidoras5A)
                    {
                        if (rep.EstructuraAsociadaRepetidora == estructura[1])
                        {
                            sePuedeEliminar = false;
                        }
                    }

                    foreach (Fijas_5A f in Persistencia.Circuitos5A[i].ListaFijas5A)
                    {
                        if (f.EstructuraAsociadaFija == estructura[1])

                        {
                            sePuedeEliminar = false;
                        }
                    }
                }

            }
            if (sePuedeEliminar)
            {
                // Removing a tab leaves a gap in the numbering, so RenombrarPestañas then
                // renumbers the remaining tabs and rebuilds their ids.
                tbCtrlEstructura.Items.Remove(tbCtrlEstructura.SelectedItem);
                RenombrarPestañas();
            }
            else
            {
                MessageBox.Show("Por favor asegúrese de que esta estructura no esta siendo utilizada en los formularios de Radioenlaces");
            }
        }
        //Renombra cada pestaña y vuelve a asignar el id
        private void RenombrarPestañas()
        {
            // Every remaining tab is renumbered from 1, and its three ids are reassigned from the
            // fixed starting values, so ids depend only on position. For example, after removing
            // the second of three tabs, the former third becomes "Estructura 2" with register "S2"
            // and each id equal to its start plus one. Each counter then ends at its start plus
            // two.
            _contarPestaña = tbCtrlEstructura.Items.Count;
            _tabItemIndex = tbCtrlEstructura.Items.Count + 1;
            var temporalLabelID = 617627;
            var temporalLabelIDSitio = 21592;
            var temporalLabelTCSID = 652875;
            for (int i = 0; i < _contarPestaña; i++)
            {
                int n = i + 1;
                ((TabItem)tbCtrlEstructura.Items[i]).Header = "Estructura " + n;
                Formato2A ucItemCTEstructura = (Formato2A)((TabItem)tbCtrlEstructura.Items[i]).Content;
                ucItemCTEstructura.lblNEstructura.Content = Convert.ToString(n);

                string s = ucItemCTEstructura.txtRegistroEstructura.Content.ToString();

                // The register follows the new position, so after a rename every tab's register is
                // "S" plus its number.
                ucItemCTEstructura.txtRegistroEstructura.Content = "S" + n;
                ucItemCTEstructura.lblIdEstructura.Content = Convert.ToString(temporalLabelID);
                ucItemCTEstructura.lblIdSitio.Content = Convert.ToString(temporalLabelIDSitio);
                ucItemCTEstructura.lblTcsId.Content = Convert.ToString(temporalLabelTCSID);
                temporalLabelID++;
                temporalLabelIDSitio++;
                temporalLabelTCSID++;
                tbCtrlEstructura.Items.Refresh();
            }
            //Actualiza los Contadores
            _contadorNuevaEstrucutura = temporalLabelID;
            // The counters resume right after the last reassigned id, so the next new tab
            // continues the sequence.
            _contadorSitioId = temporalLabelIDSitio;
            _contadorTcsId = temporalLabelTCSID;
        }

        private void BtnGuardarEstructuraClick(object sender, RoutedEventArgs e)
        {
            // Comparar fills the snapshots from the tabs. It sets _hacambiado when any snapshot
            // reports a change or when the tab count differs from the snapshot count.
            Comparar();
            if (_hacambiado)
            {
                Guarda();
                _hacambiado = false;
                _auxLista2A.Clear();
                // The snapshots are rebuilt from the freshly saved list with their flags cleared,
                // so the next Comparar measures changes against this save.
                for (int n = 0; n < Persistencia.Lista2A.Count; n++)
                {
                    // Aux copy for saving status
                    _auxLista2A.Add(Persistencia.Copia(Persistencia.Lista2A[n]));
                    _auxLista2A[n].HaCambiado = false;
                    _hacambiado = false;
                }
                MessageBox.Show("Formulario FO-DRE-01 guardado", "Formulario FO-DRE-01", MessageBoxButton.OK, MessageBoxImage.Information);
            }

            // The save button is disabled even when nothing changed. ActivarGuardar enables it
            // again once Comparar finds a change.
            btnGuardarEstructura.IsEnabled = false;
            // The validate button is shown after any save attempt, because FuncionMain leaves it
            // hidden when there are no stored entries.
            btnValidarEstructura.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Handler for the window's Closing event.
        /// </summary>
        private void Cerrar(object sender, CancelEventArgs e)
        {
            //unsaved changes
            Comparar();
            // The prompt appears only when changes exist and the save button is enabled. While the
            // button is disabled, for example right after a save or while validated, the window
            // closes without asking.
            if (_hacambiado && btnGuardarEstructura.IsEnabled)
            {
                var messageBoxText = "El Formulario FO-DRE-01 debe ser guardado. Haga clic en Sí para guardar y salir, No para salir sin guardar los cambios, o en Cancelar para no salir.";
                const string caption = "Formulario FO-DRE-01";
                const MessageBoxButton button = MessageBoxButton.YesNoCancel;
                const MessageBoxImage icon = MessageBoxImage.Warning;
                switch (MessageBox.Show(messageBoxText, caption, button, icon))
                {
                    // Yes saves and then closes. No has no case, so closing goes ahead without
                    // saving. Cancel keeps the window open.
                    case MessageBoxResult.Yes:
                        //yes save
                        Guarda();
                        // Only the flag needs clearing here; the window still closes because
                        // Cancel was not set.
                        _hacambiado = false;
                        break;
                    case MessageBoxResult.Cancel:
                        //cancels closing
                        e.Cancel = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Writes each tab's current field values into the snapshot at the same position, then
        /// reads each snapshot's HaCambiado flag, which this method itself never sets or clears.
        /// </summary>
        public void Comparar()
        {
            var i = 0;
            // 2A
            if (tbCtrlEstructura.Items.Count == _auxLista2A.Count)
            {
                foreach (Clase_2A s in _auxLista2A)
                {
                    var ucs = (Formato2A)((TabItem)tbCtrlEstructura.Items[i]).Content;
                    s.IdEstructura = ucs.lblIdEstructura.Content.ToString();
                    s.SidId = ucs.lblIdSitio.Content.ToString();
                    s.TcsId = ucs.lblTcsId.Content.ToString();
                    s.TipoEstructura = ucs.cmbTipoEstructura.Text;
                    s.AlturaEstructura = ucs.txtAlturaEstructura.Text;
                    s.Provincia = ucs.txtProvinciaEstructura.Text;
                    s.Canton = ucs.cmbCanton.Text;
                    s.Parroquia = ucs.cmbParroquia.Text;
                    s.Localidad = ucs.txtLocalidad.Text;
                    s.NombreNodo = ucs.txtNombreNodo.Text;
                    s.GradoLatitud = ucs.txtLatitudGrados.Text;
                    s.MinutoLatitud = ucs.txtLatitudMinutos.Text;
                    s.SegundoLatitud = ucs.txtLatitudSegundos.Text;
                    s.UbicacionLatitud = ucs.cmbLatitud.Text;
                    s.GradoLongitud = ucs.txtLongitudGrados.Text;
                    s.MinutoLongitud = ucs.txtLongitudMinutos.Text;
                    s.SegundoLongitud = ucs.txtLongitudSegundos.Text;
                    s.RegistroEstructura = ucs.txtRegistroEstructura.Content.ToString();
                    s.CodigoEstructura = ucs.txtCodigoEs.Text;
                    i++;
                    if (s.HaCambiado)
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

        private void Main(object sender, RoutedEventArgs e)
        {
            FuncionMain();
        }

        public void FuncionMain()
        {
            // The validate button stays hidden unless at least one stored entry is loaded below.
            btnValidarEstructura.Visibility = Visibility.Hidden;

            // Rebuilds the tabs from Persistencia.Lista2A. Tab i is read as the tab just created
            // for entry i, so the tab control has to start empty.
            for (int i = 0; i < Persistencia.Lista2A.Count; i++)
            {
                var estructura = Persistencia.Lista2A[i];

                if (i >= 0)
                {
                // Creating the tab advances the counters and stamps fresh ids, which the stored
                // ids below replace. The counters therefore move by one per loaded entry, whatever
                // the stored ids are.
                CrearPestaña();
                }

                Formato2A ucItem = (Formato2A)((TabItem)tbCtrlEstructura.Items[i]).Content;

                ucItem.lblIdEstructura.Content = estructura.IdEstructura;
                ucItem.lblIdSitio.Content = estructura.SidId;
                ucItem.lblTcsId.Content = estructura.TcsId;
                ucItem.cmbTipoEstructura.Text = estructura.TipoEstructura;
                ucItem.txtAlturaEstructura.Text = estructura.AlturaEstructura;
                ucItem.txtProvinciaEstructura.Text = estructura.Provincia;
                ucItem.cmbCanton.Text = estructura.Canton;
                ucItem.cmbParroquia.Text = estructura.Parroquia;
                ucItem.txtLocalidad.Text = estructura.Localidad;
                ucItem.txtNombreNodo.Text = estructura.NombreNodo;
                ucItem.txtLatitudGrados.Text = estructura.GradoLatitud;
                ucItem.txtLatitudMinutos.Text = estructura.MinutoLatitud;
                ucItem.txtLatitudSegundos.Text = estructura.SegundoLatitud;
                ucItem.cmbLatitud.Text = estructura.UbicacionLatitud;
                ucItem.txtLongitudGrados.Text = estructura.GradoLongitud;
                ucItem.txtLongitudMinutos.Text = estructura.MinutoLongitud;
                ucItem.txtLongitudSegundos.Text = estructura.SegundoLongitud;
                ucItem.txtRegistroEstructura.Content = estructura.RegistroEstructura;
                ucItem.txtCodigoEs.Text = estructura.CodigoEstructura;
                

                // A new object built from the stored values becomes this tab's baseline snapshot,
                // so edits in the tab reach it only when Comparar writes them in.
                _objeto2A = new Clase_2A(
                    Persistencia.Lista2A[i].IdEstructura,
                    Persistencia.Lista2A[i].SidId,
                    Persistencia.Lista2A[i].TcsId,
                    Persistencia.Lista2A[i].TipoEstructura,
                    Persistencia.Lista2A[i].AlturaEstructura,
                    Persistencia.Lista2A[i].Provincia,
                    Persistencia.Lista2A[i].Canton,
                    Persistencia.Lista2A[i].Parroquia,
                    Persistencia.Lista2A[i].Localidad,
                    Persistencia.Lista2A[i].NombreNodo,
                    Persistencia.Lista2A[i].GradoLatitud,
                    Persistencia.Lista2A[i].MinutoLatitud,
                    Persistencia.Lista2A[i].SegundoLatitud,
                    Persistencia.Lista2A[i].UbicacionLatitud,
                    Persistencia.Lista2A[i].GradoLongitud,
                    Persistencia.Lista2A[i].MinutoLongitud,
                    Persistencia.Lista2A[i].SegundoLongitud,
                    Persistencia.Lista2A[i].RegistroEstructura,
                    Persistencia.Lista2A[i].CodigoEstructura
                    );

                _auxLista2A.Add(_objeto2A);
                // New snapshots start unchanged, so loading alone does not count as an edit.
                _auxLista2A[i].HaCambiado = false;
                _hacambiado = false;

                // A validated entry locks its own tab. It also locks the editing buttons and turns
                // the validate button into "Habilitar", so one validated entry is enough to lock
                // the buttons for the whole window.
                if (estructura.Validar == true)
                {
                    ucItem.IsEnabled = false;
                    btnValidarEstructura.Content = "Habilitar";
                    btnGuardarEstructura.IsEnabled = false;
                    btnNuevaEstructura.IsEnabled = false;
                    btnEliminarEstructura.IsEnabled = false;
                    btnDuplicarEstructura.IsEnabled = false;
                }
                else
                {
                    estructura.Validar = false;
                }
                // The validate button is shown as soon as any entry is loaded.
                btnValidarEstructura.Visibility = Visibility.Visible;
                // Tabs whose code is longer than three characters stay locked even when not
                // validated. BtnValidarEstructuraClick unlocks only tabs whose code is shorter
                // than four characters, which matches this threshold.
                if (ucItem.txtCodigoEs.Text.Length > 3)
                {
                    ucItem.IsEnabled = false;
                }
            }
        }

        //Guarda las pestañas
        public void Guarda()
        {
            // Rebuilds the shared list from scratch in tab order, so deleted tabs disappear and
            // the stored order follows the tab order. Each entry is a new object built from the
            // current field values.
            Persistencia.Lista2A.Clear();
            _contarPestaña = tbCtrlEstructura.Items.Count;
            for (int i = 0; i < _contarPestaña; i++)
            {
                Clase_2A objeto2A;

                Formato2A ucformato2A = (Formato2A)((TabItem)tbCtrlEstructura.Items[i]).Content;
                objeto2A = new Clase_2A(
                        ucformato2A.lblIdEstructura.Content.ToString(),
                        ucformato2A.lblIdSitio.Content.ToString(),
                        ucformato2A.lblTcsId.Content.ToString(),
                        ucformato2A.cmbTipoEstructura.Text,
                        ucformato2A.txtAlturaEstructura.Text,
                        ucformato2A.txtProvinciaEstructura.Text,
                        ucformato2A.cmbCanton.Text,
                        ucformato2A.cmbParroquia.Text,
                        ucformato2A.txtLocalidad.Text,
                        ucformato2A.txtNombreNodo.Text,
                        ucformato2A.txtLatitudGrados.Text,
                        ucformato2A.txtLatitudMinutos.Text,
                        ucformato2A.txtLatitudSegundos.Text,
                        ucformato2A.cmbLatitud.Text,
                        ucformato2A.txtLongitudGrados.Text,
                        ucformato2A.txtLongitudMinutos.Text,
                        ucformato2A.txtLongitudSegundos.Text,
                        ucformato2A.txtRegistroEstructura.Content.ToString(),
                        ucformato2A.txtCodigoEs.Text
                    );
                Persistencia.Lista2A.Add(objeto2A);
            }
        }

        /// <summary>
        /// Appends a new tab with its own number, register and ids from the counters, then copies
        /// the descriptive and coordinate fields of the selected tab. The code field is not copied,
        /// so the duplicate starts without a code.
        /// </summary>
        private void BtnDuplicarEstructuraClick(object sender, RoutedEventArgs e)
        {
                // Check for no TabItems.
                if (tbCtrlEstructura.Items.Count != 0)
                {
                    // SelectedContent is the Formato2A of the selected tab. It is read before the
                    // new tab is added and focused, so the source is still the original tab.
                    var currentTab = (Formato2A)tbCtrlEstructura.SelectedContent;

                    var pestaña = new TabItem
                    {
                        Header = "Estructura " + _tabItemIndex
                    };
                    tbCtrlEstructura.Items.Add(pestaña);
                    pestaña.Focus();

                    var ucItemCtEstructura = new Formato2A();
                    pestaña.Content = ucItemCtEstructura;

                    ucItemCtEstructura.lblNEstructura.Content = Convert.ToString(_tabItemIndex);
                    ucItemCtEstructura.lblIdEstructura.Content = Convert.ToString(_contadorNuevaEstrucutura);
                    ucItemCtEstructura.lblIdSitio.Content = Convert.ToString(_contadorSitioId);
                    ucItemCtEstructura.lblTcsId.Content = Convert.ToString(_contadorTcsId);
                    _contarPestaña++;
                    _contadorNuevaEstrucutura++;
                    _contadorSitioId++;
                    _contadorTcsId++;
                    
                        // The register comes from _tabItemIndex before it is advanced, so it
                        // matches the header and lblNEstructura of this tab.
                        ucItemCtEstructura.txtRegistroEstructura.Content = "S" + _tabItemIndex;

                    _tabItemIndex++;
                    ucItemCtEstructura.cmbTipoEstructura.Text = currentTab.cmbTipoEstructura.Text;
                    ucItemCtEstructura.txtAlturaEstructura.Text = currentTab.txtAlturaEstructura.Text;
                    ucItemCtEstructura.txtLatitudGrados.Text = currentTab.txtLatitudGrados.Text;
                    ucItemCtEstructura.txtLatitudMinutos.Text = currentTab.txtLatitudMinutos.Text;
                    ucItemCtEstructura.txtLatitudSegundos.Text = currentTab.txtLatitudSegundos.Text;
                    ucItemCtEstructura.cmbLatitud.Text = currentTab.cmbLatitud.Text;
                    ucItemCtEstructura.txtLongitudGrados.Text = currentTab.txtLongitudGrados.Text;
                    ucItemCtEstructura.txtLongitudMinutos.Text = currentTab.txtLongitudMinutos.Text;
                    ucItemCtEstructura.txtLongitudSegundos.Text = currentTab.txtLongitudSegundos.Text;
                    ucItemCtEstructura.txtProvinciaEstructura.IsEditable = true;
                    ucItemCtEstructura.txtProvinciaEstructura.Text = currentTab.txtProvinciaEstructura.Text;
                    ucItemCtEstructura.cmbCanton.Text = currentTab.cmbCanton.Text;
                    ucItemCtEstructura.cmbParroquia.Text = currentTab.cmbParroquia.Text;
                    ucItemCtEstructura.txtNombreNodo.Text = currentTab.txtNombreNodo.Text;
                    ucItemCtEstructura.txtLocalidad.Text = currentTab.txtLocalidad.Text;
                }
        }

        /// <summary>
        /// Toggles between validating and unlocking, based on the button's current caption.
        /// </summary>
        private void BtnValidarEstructuraClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The "Habilitar" caption means the form is validated. Unlocking clears every 2A
                // entry's flag and also clears the validation flag of the first 9A entry and of
                // the first 9B and 5A entry of each circuit.
                if (btnValidarEstructura.Content.ToString() == "Habilitar")
                {
                    Persistencia.Lista2A[0].Validar = false;
                    btnValidarEstructura.Content = "Validar";
                    btnValidarEstructura.Visibility = Visibility.Hidden;
                    btnGuardarEstructura.IsEnabled = true;
                    btnNuevaEstructura.IsEnabled = true;
                    btnDuplicarEstructura.IsEnabled = true;
                    btnEliminarEstructura.IsEnabled = true;

                    for (int i = 0; i < Persistencia.Lista2A.Count; i++)
                    {
                        Formato2A ucItem = (Formato2A)((TabItem)tbCtrlEstructura.Items[i]).Content;
                        Persistencia.Lista2A[i].Validar = false;
                        // Uses the same threshold as FuncionMain: tabs whose code has four or more
                        // characters stay locked.
                        if (ucItem.txtCodigoEs.Text.Length < 4)
                        {
                            ucItem.IsEnabled = true;
                        }
                    }
                    if (Persistencia.Lista9A.Count != 0 && Persistencia.Lista9A[0].Validar)
                    {
                        Persistencia.Lista9A[0].Validar = false;
                    }

                    // Only the first circuit's flag decides whether every circuit's flag is reset.
                    if (Persistencia.Circuito9B.Count != 0 && Persistencia.Circuito9B[0].Lista9B[0].Validar)
                    {
                        for (int i = 0; i < Persistencia.Circuito9B.Count; i++)
                        {
                            Persistencia.Circuito9B[i].Lista9B[0].Validar = false;
                        }

                    }

                    if (Persistencia.Circuitos5A.Count != 0 && Persistencia.Circuitos5A[0].Lista5A[0].Validar)
                    {
                        for (int i = 0; i < Persistencia.Circuitos5A.Count; i++)
                        {
                            Persistencia.Circuitos5A[i].Lista5A[0].Validar = false;
                        }

                    }

                }
                else
                {
                    // Validation checks the saved entries in Persistencia.Lista2A, not the live
                    // fields, so unsaved edits are not seen; the failure message asks the user to
                    // save for that reason.
                    if (Persistencia.Lista2A.Count != 0)
                    {
                        var Mensaje = new List<string>();
                        for (int i = 0; i < Persistencia.Lista2A.Count; i++)
                        {
                            var estructura = Persistencia.Lista2A[i];
                            // Tab i is used only to highlight missing fields in yellow.
                            Formato2A ucItem = (Formato2A)((TabItem)tbCtrlEstructura.Items[i]).Content;

                            if (estructura.AlturaEstructura == string.Empty)
                            {
                                Mensaje.Add("La altura de la Estructura " + (i + 1));
                                ucItem.txtAlturaEstructura.Background = Brushes.LightGoldenrodYellow;
                            }

                            if (estructura.TipoEstructura == string.Empty)
                            {
                                Mensaje.Add("El tipo de Estructura " + (i + 1));
                            }
                            if (estructura.GradoLatitud == string.Empty)
                            {
                                Mensaje.Add("Los grados de la latitud de la Estructura" + (i + 1));
                            }
                            if (estructura.MinutoLatitud == string.Empty)
                            {
                                Mensaje.Add("Los minutos de la Latitud de la Estructura " + (i + 1));
                            }
                            if (estructura.SegundoLatitud == string.Empty)
                            {
                                Mensaje.Add("Los segundos de la Latitud de la Estructura " + (i + 1));
                            }
                            if (estructura.GradoLongitud == string.Empty)
                            {
                                Mensaje.Add("Los grados de la Longitud de la Estructura " + (i + 1));
                            }

                            if (estructura.MinutoLongitud == string.Empty)
                            {
                                Mensaje.Add("Los minutos de la Longitud de la Estructura " + (i + 1));
                            }
                            if (estructura.SegundoLongitud == string.Empty)
                            {
                                Mensaje.Add("Los segundos de la Longitud de la Estructura " + (i + 1));
                            }
                            if (estructura.Provincia == string.Empty)
                            {
                                Mensaje.Add("La provincia de la Estructura " + (i + 1));
                            }
                            if (estructura.Canton == string.Empty)
                            {
                                Mensaje.Add("El cantón de la Estructura " + (i + 1));
                            }
                            if (estructura.Parroquia == string.Empty)
                            {
                                Mensaje.Add("La parroquia de la Estructura " + (i + 1));
                            }
                            // The node name is required only while Persistencia.mdba is set.
                            if (Persistencia.mdba)
                            {
                                if (estructura.NombreNodo == string.Empty)
                                {
                                    Mensaje.Add("El nombre del nodo de la Estructura " + (i + 1));
                                    ucItem.txtNombreNodo.Background = Brushes.LightGoldenrodYellow;
                                }
                            }
                            if (estructura.Localidad == string.Empty)
                            {
                                Mensaje.Add("La localidad de la Estructura " + (i + 1));
                                ucItem.txtLocalidad.Background = Brushes.LightGoldenrodYellow;
                            }

                        }

                        // With no missing fields, every tab is locked and flagged as validated.
                        // The editing buttons stay disabled until "Habilitar" is pressed.
                        if (Mensaje.Count == 0)
                        {
                            for (int i = 0; i < Persistencia.Lista2A.Count; i++)
                            {
                                Formato2A ucItem = (Formato2A)((TabItem)tbCtrlEstructura.Items[i]).Content;
                                ucItem.IsEnabled = false;
                                Persistencia.Lista2A[i].Validar = true;
                            }

                            btnValidarEstructura.Content = "Habilitar";
                            btnGuardarEstructura.IsEnabled = false;
                            btnNuevaEstructura.IsEnabled = false;
                            btnDuplicarEstructura.IsEnabled = false;
                            btnEliminarEstructura.IsEnabled = false;
                            MessageBox.Show("Formulario FO-DRE-01 validado con éxito. Para EDITAR el Formulario presione Habilitar o para SALIR presione el ícono de cerrar.", "Formulario Validado", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                        {
                            // On failure, only the first entry's flag is cleared.
                            Persistencia.Lista2A[0].Validar = false;
                            // The missing items are listed one per line under a single prompt.
                            var concatenarMensaje = string.Join(Environment.NewLine, Mensaje.ToArray());
                            MessageBox.Show("Por favor ingrese:" + Environment.NewLine + concatenarMensaje + Environment.NewLine + "Si ya lo hizo asegúrese de haber guardado el Formulario", "Error de Validación", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                    else
                    {
                        Persistencia.Lista2A[0].Validar = false;
                        MessageBox.Show("Por favor llene las estructuras; si ya lo hizó, asegurese de guardarlas", "Error de Validación", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            catch (Exception)
            {
                // Any exception in either branch ends here with a generic message. Flags and
                // buttons changed before the exception keep their new state.
                MessageBox.Show("Asegúrese de crear y guardar las estructuras", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        //Metodo para activar el evento boton guarda cuando el cursor pase por la pestañas de la ventana
        private void ActivarGuardar(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Runs on mouse movement over the tabs, so each pass rewrites every snapshot. It can
            // enable the save button but never disables it.
            Comparar();
            if (_hacambiado == true)
            {
                btnGuardarEstructura.IsEnabled = true;
            }
        }
    }
}
