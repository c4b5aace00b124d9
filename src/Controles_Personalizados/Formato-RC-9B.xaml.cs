/*
 * Code-behind for a WPF form that describes a central fixed station and the list of fixed stations
 * generated from it. When the control loads, it fills three combo boxes with structure, antenna
 * and equipment codes read from the Persistencia lists. Selecting entries copies the matching
 * details into labels and checks the antenna's frequency range. The power field is validated
 * against both the equipment's maximum and a limit computed from frequency and antenna gain. Once
 * the central data is complete, NuevaLinea locks those fields and adds numbered EstacionesFijas9B
 * rows to stakPanelEstaFijas. The cbxHabilitarFC checkbox then switches editing between the
 * central fields and the rows.
 */
using App_Escritorio.Clases;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App_Escritorio.Controles_Personalizados
{
    public partial class Formato9B : UserControl
    {
        public Formato9B()
        {
            this.InitializeComponent();
        }

        //listas necesarias para seleccionar dinámicamente los elementos de la base de datos
        List<string> estructuras = new List<string>();
        /// <summary>
        /// Filled by the Seleccionar methods when the control loads, then bound as the combo boxes'
        /// ItemsSource.
        /// </summary>
        List<string> antenas = new List<string>();
        List<string> equipos = new List<string>();

        //instanciar objetos de validaciones
        ValidarPotencia Potencia = new ValidarPotencia();

        /// <summary>
        /// Key filter for numeric text boxes: only the characters '0' to '9', ',' and '.' (ASCII
        /// 48–57, 44 and 46) reach the box, and all other characters are marked handled and
        /// dropped.
        /// </summary>
        void EvaluarTeclasPresionadas(object sender, TextCompositionEventArgs e)
        {
            Int32 NumTecla = Convert.ToInt32(Convert.ToChar(e.Text));
            if ((NumTecla >= 48 && NumTecla <= 57) || NumTecla == 44 || NumTecla == 46)//tecla presionada es número?
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true; //no se escribe nada en el textbox
            }
        }

        void EvaluarAMIE(object sender, TextCompositionEventArgs e)
        {
            Int32 NumTecla = Convert.ToInt32(Convert.ToChar(e.Text));

            if (NumTecla == 65 || NumTecla == 69 || NumTecla == 73 || NumTecla == 77)
            {
                e.Handled = false;
            }

            else
            {
                e.Handled = true; //no se escribe nada en el textbox
            }
            txtac1.MaxLength = 1;
        }

        /// <summary>
        /// Appends the number of stations given in txtEstporSistema, but only when structure,
        /// antenna, equipment and power are all filled in. Those central fields are then locked and
        /// the checkbox that unlocks them is shown.
        /// </summary>
        void NuevaLinea(object sender, RoutedEventArgs e)
        {
            // Se guardan la última posición de las estaciones fijas guardadas
            int ultimoValor = stakPanelEstaFijas.Children.Count;

            if (cmbEstructuraUtilizada.Text != string.Empty && cmbAntenaUtilizada.Text != string.Empty && cmbEquipoUtilizado.Text != string.Empty && txtPotenciaMaxSalida.Text != string.Empty)
            {
                cmbEstructuraUtilizada.IsEnabled = false;
                cmbAntenaUtilizada.IsEnabled = false;
                cmbEquipoUtilizado.IsEnabled = false;
                txtPotenciaMaxSalida.IsEnabled = false;
                cbxHabilitarFC.Visibility = Visibility.Visible;

                if (txtEstporSistema.Value.ToString() != string.Empty)
                {

                    if (txtEstporSistema.Value != null)
                    {
                        // i holds the requested count and j counts up to it. Numbering continues
                        // after the rows already in the panel: with 3 rows and a value of 2, the
                        // new indicatives are F4 and F5.
                        for (int i = (int)txtEstporSistema.Value, j = 0; j < i; j++)
                        {

                            EstacionesFijas9B estacion = new EstacionesFijas9B();
                            estacion.txtIndicativo.Text = "F" + Convert.ToString(j + ultimoValor + 1);
                            // Each new row receives the central station's structure and antenna
                            // text. Later edits reach the rows only through ActualizarNuevaLinea.
                            estacion.EFC = cmbEstructuraUtilizada.Text;
                            estacion.AFC = cmbAntenaUtilizada.Text;

                            stakPanelEstaFijas.Children.Add(estacion);

                        }
                    }
                    MessageBox.Show("Se han creado " + Convert.ToString(txtEstporSistema.Value) +
                        " estaciones fijas", "Estaciones Fijas", MessageBoxButton.OK, MessageBoxImage.Asterisk);

                    // Clearing the count keeps a second click from repeating the same batch
                    // without a new entry.
                    txtEstporSistema.Text = "";
                }
                else MessageBox.Show("Por favor ingrese el número de estaciones fijas a ser creadas",
                        "Estaciones Fijas", MessageBoxButton.OK, MessageBoxImage.Hand);

                // The "+ 1" counts the central station together with the panel rows, so 4 rows are
                // reported as 5 stations in the system.
                lblEstporSistema.Content = "Existen " + Convert.ToString(stakPanelEstaFijas.Children.Count + 1) + " estaciones en el Sistema";
                lblFijas.Content = stakPanelEstaFijas.Children.Count;
            }
            else
            { MessageBox.Show("Antes de ingresar las estaciones fijas asegúrese de llenar toda la información de la estación fija central", "Estaciones Fijas", MessageBoxButton.OK, MessageBoxImage.Hand); }

        }

        //Método para pasar la estructura y la antena de la fija central a las estaciones fijas creadas
        public void ActualizarNuevaLinea()
        {
            // Pushes the current central structure and antenna text into every existing row, and
            // does nothing unless all four central fields are filled in. The cast assumes every
            // panel child is an EstacionesFijas9B.
            int ultimoValor = stakPanelEstaFijas.Children.Count;

            if (cmbEstructuraUtilizada.Text != string.Empty && cmbAntenaUtilizada.Text != string.Empty && cmbEquipoUtilizado.Text != string.Empty && txtPotenciaMaxSalida.Text != string.Empty)
            {
                for (int i = 0; i < ultimoValor; i++)
                {
                    var estacionFija = (EstacionesFijas9B)stakPanelEstaFijas.Children[i];
                    estacionFija.EFC = cmbEstructuraUtilizada.Text;
                    estacionFija.AFC = cmbAntenaUtilizada.Text;
                    stakPanelEstaFijas.Children[i]=estacionFija;
                }
            }
        }

        /// <summary>
        /// Appends each structure's RegistroEstructura in Persistencia.Lista2A order and does not
        /// clear the list first.
        /// </summary>
        public void SeleccionarEstructuras()
        {
            foreach (Clase_2A id in Persistencia.Lista2A)
            {
                estructuras.Add(id.RegistroEstructura);
            }
        }

        /// <summary>
        /// Appends each antenna Codigo from Persistencia.Lista3A, and these codes are later matched
        /// in ActualizarAntenas, Validarfreq and AnalizarPotencia.
        /// </summary>
        public void SeleccionarAntenas()
        {
            foreach (Clase_3A id in Persistencia.Lista3A)
            {
                antenas.Add(id.Codigo);
            }
        }

        //conseguir las codigos anteriormente ingresados en el formato 4A
        public void SeleccionarEquipos()
        {
            // Appends each NEquipo from Persistencia.Lista4A, and AnalizarPotencia later matches
            // these names to find the equipment's maximum power.
            foreach (Clase_4A id in Persistencia.Lista4A)
            {
                equipos.Add(id.NEquipo);
            }
        }

        /// <summary>
        /// Scans every structure with no early exit, so if several share the same
        /// RegistroEstructura, the last match sets the labels.
        /// </summary>
        public void ActualizarEstructuras(string id)
        {
            foreach (Clase_2A Estructura in Persistencia.Lista2A)
            {
                if (Estructura.RegistroEstructura == id)
                {
                    lblAdId1.Content = Estructura.IdEstructura;
                    lblSidId1.Content = Estructura.SidId;
                    lblTcsId1.Content = Estructura.TcsId;
                }
            }
        }

        /// <summary>
        /// Writes the brand id of the antenna whose Codigo matches. With no match, the label keeps
        /// its previous content.
        /// </summary>
        public void ActualizarAntenas(string id)
        {
            foreach (Clase_3A Antena in Persistencia.Lista3A)
            {
                if (id == Antena.Codigo)
                {
                    lblEanId1.Content = Antena.IdMarca;
                }
            }
        }

        #region Eventos de Validación

        /// <summary>
        /// The three lists must be filled before they are assigned as ItemsSource, because a plain
        /// List raises no change notifications. The detail labels start hidden.
        /// </summary>
        void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            SeleccionarEstructuras();
            SeleccionarAntenas();
            SeleccionarEquipos();

            cmbEstructuraUtilizada.ItemsSource = estructuras;
            cmbAntenaUtilizada.ItemsSource = antenas;
            cmbEquipoUtilizado.ItemsSource = equipos;

            lblAdId1.Visibility = Visibility.Hidden;
            lblSidId1.Visibility = Visibility.Hidden;
            lblTcsId1.Visibility = Visibility.Hidden;
            lblEanId1.Visibility = Visibility.Hidden;
            lblEqpId1.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// AddedItems carries the newly selected codes, and the cast to string holds because the
        /// ItemsSource is a list of strings.
        /// </summary>
        private void CmbEstructuraUtilizadaSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            foreach (var ctr in e.AddedItems)
            {
                ActualizarEstructuras((string)ctr);
            }
        }

        private void CmbAntenaUtilizadaSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // The power field is emptied whenever the antenna changes, so the limit that depends
            // on the antenna's gain has to be checked again.
            txtPotenciaMaxSalida.Text = "";
            try
            {
                foreach (var ctr in e.AddedItems)
                {
                    ActualizarAntenas((string)ctr);
                    // A true result means the antenna's stored frequency range differs from the
                    // range chosen in cmbFrecuencias. The antenna text is then blanked so the user
                    // must pick again.
                    if (Validarfreq((string)ctr))
                    {
                        MessageBox.Show("Asegúrese de ingresar el mismo rango de frecuencias en la antena selecciona y en el Formulario FO-DRE-11");
                        cmbAntenaUtilizada.Text = "";
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Ingrese nuevamente la antena asociada");

            }

        }
        /// <summary>
        /// Returns true if any Lista3A entry with this code has a RangoFrecuencias different from
        /// cmbFrecuencias.Text. An unknown code returns false.
        /// </summary>
        public bool Validarfreq(string antena)
        {
            bool val = false;

            foreach (Clase_3A antenas in Persistencia.Lista3A)
            {
                if (antena == antenas.Codigo)
                {
                    if (cmbFrecuencias.Text != antenas.RangoFrecuencias)
                    {
                        val = true;
                    }

                }

            }
            return val;

        }
        /// <summary>
        /// Expects "number unit" separated by a space, e.g. "7 dbd" gives 7 + 2.15 = 9.15 and "5
        /// dbi" gives 5. Only the lowercase "dbd" triggers the conversion. An empty string returns
        /// 0. A missing unit or an unparsable number shows a message and also returns 0.
        /// </summary>
        double GananciaDBI(string ganancia)
        {
            double gananciaEnDbi = 0.0;

            try
            {
                string[] GananciaS = ganancia.Split(' ');

                if (ganancia != "")
                {

                    //Si esta en dbd se le suman 2.15 para pasarla a dbi
                    if (GananciaS[1] == "dbd")
                    {
                        gananciaEnDbi = Convert.ToDouble(GananciaS[0].Replace(".", ",")) + 2.15;

                    }
                    else
                    {
                        gananciaEnDbi = Convert.ToDouble(GananciaS[0].Replace(".", ","));
                    }

                }
            }
            catch (Exception)
            {
                MessageBox.Show("Asegúrese de que la antena tenga ganancia.");
            }
            return gananciaEnDbi;
        }

        /// <summary>
        /// Runs two stages. The first normalises the typed power. The second clears it whenever it
        /// is out of range or required fields are missing. Any exception in the second stage is
        /// logged to the console, shown to the user, and also clears the field.
        /// </summary>
        private void AnalizarPotencia(object sender, RoutedEventArgs e)
        {
            double potencia = 0;
            try
            {
                if (txtPotenciaMaxSalida.Text != string.Empty)
                {
                    // Writing the parsed value back normalises the text, e.g. "2.50" becomes "2,5"
                    // when the current culture uses a comma separator. If parsing fails, potencia
                    // stays 0.
                    potencia = double.Parse(txtPotenciaMaxSalida.Text.Replace(".", ","));
                    txtPotenciaMaxSalida.Text = Convert.ToString(potencia);
                }

            }
            catch (Exception)
            {
                MessageBox.Show("Ingrese una potencia válida");
            }

            try
            {
                if (txtPotenciaMaxSalida.Text != string.Empty)
                {
                    // Each missing selection gets its own message and clears the power. The limit
                    // checks below need all three selections.
                    if (cmbAntenaUtilizada.Text == string.Empty)
                    {
                        MessageBox.Show("Ingrese la antena asociada");
                        txtPotenciaMaxSalida.Text = "";
                    }

                    if (cmbFrecuencias.Text == string.Empty)
                    {
                        MessageBox.Show("Ingrese la frecuencia");
                        txtPotenciaMaxSalida.Text = "";
                    }

                    if (cmbEquipoUtilizado.Text == string.Empty)
                    {
                        MessageBox.Show("Ingrese el equipo asociado ");
                        txtPotenciaMaxSalida.Text = "";
                    }

                    if (cmbAntenaUtilizada.Text != string.Empty && cmbFrecuencias.Text != string.Empty && cmbEquipoUtilizado.Text != string.Empty)
                    {
                        foreach (Clase_4A Equipos in Persistencia.Lista4A)
                        {
                            if (cmbEquipoUtilizado.Text == Equipos.NEquipo)
                            {
                                double potenciaEquipo = double.Parse(Equipos.Potencia.Replace(".", ","));

                                // The first limit is the equipment's own rated power, parsed with
                                // the same period-to-comma replacement. Exceeding it skips the
                                // antenna-based check.
                                if (potencia > potenciaEquipo)
                                {
                                    MessageBox.Show("Ingrese una potencia inferior a la Máxima Potencia del Equipo");
                                    txtPotenciaMaxSalida.Text = "";
                                }
                                else
                                {
                                    foreach (Clase_3A Antenas in Persistencia.Lista3A)
                                    {
                                        // Antennas with an empty Ganancia are skipped, so no
                                        // gain-based limit applies to them.
                                        if (cmbAntenaUtilizada.Text == Antenas.Codigo && Antenas.Ganancia != string.Empty)
                                        {

                                            decimal GananciaAntena = (decimal)GananciaDBI(Antenas.Ganancia);

                                            // Potencia.Calcular takes the frequency text and the
                                            // gain in dBi, and its result is divided by 1000
                                            // before the comparison. The message presents the
                                            // compared value in watts.
                                            double Potenciamaxima = Potencia.Calcular(cmbFrecuencias.Text, GananciaAntena) / 1000;

                                            // The text is parsed again as a float rather than
                                            // reusing potencia, so the value compared is the one
                                            // now in the box.
                                            bool excede = float.Parse(txtPotenciaMaxSalida.Text.Replace(".", ",")) > Potenciamaxima;

                                            if (excede)
                                            {
                                                MessageBox.Show("Por favor ingrese una potencia inferior a " + Potenciamaxima.ToString("#.#####") + " W");
                                                txtPotenciaMaxSalida.Text = "";
                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception: {0}", ex.ToString());
                MessageBox.Show("Ingrese una potencia valida");
                txtPotenciaMaxSalida.Text = "";
            }

        }

        private void CmbEquipoUtilizadoSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            txtPotenciaMaxSalida.Text = "";
        }

        /// <summary>
        /// Unlocks the central fields, hides the checkbox, and removes every row whose
        /// chkSeleccionada is checked. A null (indeterminate) check state counts as not selected,
        /// so the row is kept.
        /// </summary>
        private void BtneliminarClick(object sender, RoutedEventArgs e)
        {
            cbxHabilitarFC.Visibility = Visibility.Hidden;
            cmbEstructuraUtilizada.IsEnabled = true;
            cmbAntenaUtilizada.IsEnabled = true;
            cmbEquipoUtilizado.IsEnabled = true;
            txtPotenciaMaxSalida.IsEnabled = true;
            stakPanelEstaFijas.IsEnabled = true;

            var listaTemp = new List<EstacionesFijas9B>();

                    // Unchecked rows are gathered first and the panel is rebuilt from that list
                    // afterwards, so no children are removed while the loop is still indexing
                    // them.
                    for (int i = 0; i < stakPanelEstaFijas.Children.Count; i++)
                    {
                        var valor = (EstacionesFijas9B)(stakPanelEstaFijas.Children[i]);

                            //Si no tiene chk true los agregamos a una lista
                            if (!(valor.chkSeleccionada.IsChecked == true))
                            {
                                listaTemp.Add(valor);
                            }

                    }
                    //Limpiar Stack
                    stakPanelEstaFijas.Children.Clear();

                    foreach (var item in listaTemp)
                    {
                        stakPanelEstaFijas.Children.Add(item);
                    }

                    //Reorganizar indicador
                    for (int i = 0; i < stakPanelEstaFijas.Children.Count; i++)
                    {
                        ((EstacionesFijas9B)(stakPanelEstaFijas.Children[i])).txtIndicativo.Text = "F" + ((i + 1));
                    }
   
                    // Survivors are renumbered from F1 with no gaps. Unlike NuevaLinea, the label
                    // receives only the bare count plus one for the central station.
                    lblEstporSistema.Content = stakPanelEstaFijas.Children.Count + 1;
                    lblFijas.Content = stakPanelEstaFijas.Children.Count;
        }

        /// <summary>
        /// Restores the same unlocked state as BtneliminarClick, empties the panel, and blanks both
        /// count labels.
        /// </summary>
        private void BtneliminarTodasClick(object sender, RoutedEventArgs e)
        {
            cbxHabilitarFC.Visibility = Visibility.Hidden;
            cmbEstructuraUtilizada.IsEnabled = true;
            cmbAntenaUtilizada.IsEnabled = true;
            cmbEquipoUtilizado.IsEnabled = true;
            txtPotenciaMaxSalida.IsEnabled = true;
            stakPanelEstaFijas.IsEnabled = true;
            stakPanelEstaFijas.Children.Clear();
            lblEstporSistema.Content = "";
            lblFijas.Content = "";
        }

        /// <summary>
        /// Only warns when no frequency range is chosen, and changes no state.
        /// </summary>
        private void AvisarSinFrecuencias(object sender, RoutedEventArgs e)
        {

            if (cmbFrecuencias.Text == string.Empty)
            {
                MessageBox.Show("Por favor ingrese el rango de frecuencias");
            }
        }

        /// <summary>
        /// Every edit resets the power box background to white.
        /// </summary>
        private void txtPotenciaMaxSalida_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtPotenciaMaxSalida.Background = System.Windows.Media.Brushes.White;
        }

        /// <summary>
        /// Unchecking returns the form to row-editing mode: it locks the central fields, enables
        /// creation and the panel, and copies any central changes into the existing rows.
        /// </summary>
        private void cbxHabilitarFC_Unchecked(object sender, RoutedEventArgs e)
        {
            cbxHabilitarFC.Content = "Habilitar Fija Central";
            btnCrear.IsEnabled = true;
            stakPanelEstaFijas.IsEnabled = true;
            cmbEstructuraUtilizada.IsEnabled = false;
            cmbAntenaUtilizada.IsEnabled = false;
            cmbEquipoUtilizado.IsEnabled = false;
            txtPotenciaMaxSalida.IsEnabled = false;
            ActualizarNuevaLinea();
        }

        /// <summary>
        /// Checking enters central-editing mode: it unlocks the central fields and disables row
        /// creation and the panel. The rows are not updated until the box is unchecked again.
        /// </summary>
        private void cbxHabilitarFC_Checked(object sender, RoutedEventArgs e)
        {
            cbxHabilitarFC.Content = "Habilitar Fijas";
            btnCrear.IsEnabled = false;
            stakPanelEstaFijas.IsEnabled = false;
            cmbEstructuraUtilizada.IsEnabled = true;
            cmbAntenaUtilizada.IsEnabled = true;
            cmbEquipoUtilizado.IsEnabled = true;
            txtPotenciaMaxSalida.IsEnabled = true;
        }
        #endregion
    }
}
