/*
 * Code-behind for a WPF user control that edits a fixed station linked to a central station. It
 * fills three combo boxes from the shared Persistencia.Lista2A, Lista3A and Lista4A lists, shows
 * the ids of the chosen records, and filters keystrokes. It also checks the entered power against
 * the equipment's maximum and a limit derived from antenna gain and frequency range. EFC and AFC
 * carry the central station's structure and antenna, so they must be set before the antenna combo
 * changes or Calcular runs. Calcular stores distance, azimuth and elevation in fields and writes
 * them into the matching Lista3A records.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using App_Escritorio.Clases;
using System.Text.RegularExpressions;
using System.Globalization;

namespace App_Escritorio
{
    /// <summary>
    /// Interaction logic for EstacionesFijas9B.xaml
    /// </summary>
    public partial class EstacionesFijas9B : UserControl
    {
        /// <summary>
        /// Backing field for EFC; Calcular matches it against RegistroEstructura to find the
        /// central structure.
        /// </summary>
        private string _esFC;
        /// <summary>
        /// Backing field for AFC; compared by antenna code in the polarization check and in
        /// Calcular's reverse update.
        /// </summary>
        private string _antFC;
        /// <summary>
        /// Results of the last Calcular run; they persist between calls, so a run that finds no
        /// matching structure pair reuses the previous values when writing to Lista3A.
        /// </summary>
        private double _resuldis;
        private double _azimuth;
        private double _elevacion;

        /// <summary>
        /// Shared helper that supplies the distance, azimuth and elevation calculations used by
        /// CalcularDistancias and Calcular.
        /// </summary>
        readonly Funciones ayuda = new Funciones();
        /// <summary>
        /// Not readonly because the Estructuras setter can replace it; a replaced list is not the
        /// one the combo box is bound to until CargarCombo runs again.
        /// </summary>
        List<string> _estructuras = new List<string>();
        /// <summary>
        /// Bound once as ItemsSource by CargarCombo; SeleccionarAntenas and SeleccionarEquipos
        /// clear and refill these same instances.
        /// </summary>
        readonly List<string> _antenas = new List<string>();
        readonly List<string> _equipos = new List<string>();

        public EstacionesFijas9B()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Propiedad que almacena la estacion fija central durante el cambio de pestaña en el wizard (Reenviar)
        /// </summary>
        public string EFC
        {
            get
            {
                return _esFC;
            }
            set
            {
                _esFC = value;
            }
        }

        /// <summary>
        /// Propiedad que almacena la antena perteneciente a la estacion fija central durante el cambio de pestaña en el wizard (Reenviar)
        /// </summary>
        public string AFC
        {
            get
            {
                return _antFC;
            }
            set
            {
                _antFC = value;
            }
        }

        /// <summary>
        /// Propiedad que almacena la lista de estructuras incrustadas en el 9B
        /// </summary>

        public List<string> Estructuras
        {
            get { return _estructuras; }
            set { _estructuras = value; }
        }

        /// <summary>
        /// Metodo que evalua las teclas presionadas en los textbox
        /// </summary>
        private void EvaluarTeclasPresionadas(object sender, TextCompositionEventArgs e)
        {
            // Convert.ToChar requires e.Text to be exactly one character; the value is its
            // character code.
            var valor = Convert.ToInt32(Convert.ToChar(e.Text));

            // Codes 48 to 57 are the digits '0' to '9'; 44 is the comma and 46 the period, so only
            // digits and either decimal separator get through.
            if (valor >= 48 && valor <= 57)
            {
                e.Handled = false;
            }
            else
            if (valor == 44)
            {
                e.Handled = false;
            }
            else
                if (valor == 46)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }

            // The length limits are reapplied on every keystroke; they only cap typed input, not
            // text set from code.
            txtDistCentralFija.MaxLength = 4;
            txtPmax.MaxLength = 6;
        }

        /// <summary>
        /// Metodo para seleccionar las estructuras de la tabla 2ASitio y añadirlas a txtEstructAsociada
        /// </summary>
        public void SeleccionarEstructuras()
        {
            // Clearing first keeps repeated calls from adding the same RegistroEstructura again;
            // list order follows Persistencia.Lista2A.
            _estructuras.Clear();
            foreach (var registro in Persistencia.Lista2A)
            {
                _estructuras.Add(registro.RegistroEstructura);
            }
        }

        /// <summary>
        /// Método para actualizar las estructuras antres de añadirlas a la tabla
        /// </summary>
        /// <param name="id"></param>
        public void ActualizarEstructuras(string id)
        {
            // Every record is scanned without stopping, so with duplicate RegistroEstructura
            // values the last match sets the labels; with no match the labels keep their previous
            // content.
            foreach (var registro in Persistencia.Lista2A)
            {
                if (registro.RegistroEstructura == id)
                {
                    lblAdAdIdSi.Content = registro.IdEstructura;
                    lblSidSidId.Content = registro.SidId;
                    lblTcsId.Content = registro.TcsId;
                }
            }
        }

        public void CalcularDistancias(string idEa, string idEb)
        {
            // These defaults are used when an id is not found, so the distance is computed against
            // an empty record instead of throwing here; for repeated ids the last match wins.
            var estructura1 = new Clase_2A();
            var estructura2 = new Clase_2A();

            foreach (var registro2A in Persistencia.Lista2A)
            {
                if (registro2A.RegistroEstructura == idEa)
                {
                    estructura1 = registro2A;
                }
            }

            foreach (var registro2A in Persistencia.Lista2A)
            {
                if (registro2A.RegistroEstructura == idEb)
                {
                    estructura2 = registro2A;
                }
            }

            // The double is formatted with the current culture, unlike Calcular, which uses the
            // invariant culture.
            txtDistCentralFija.Text = ayuda.CalcularDistancias(estructura1, estructura2).ToString();
        }

        /// <summary>
        /// Metodo para seleccionar la informacion de las antenas y añadirlas a la lista de antenas
        /// </summary>
        public void SeleccionarAntenas()
        {
            // Rebuilt from scratch so the antenna combo lists each Lista3A Codigo once per record,
            // in list order.
            _antenas.Clear();
            foreach (var registro3A in Persistencia.Lista3A)
            {
                _antenas.Add(registro3A.Codigo);
            }

        }

        /// <summary>
        /// Metodo para actualizar la informacion de la antena
        /// </summary>
        public void ActualizarAntenas(string id)
        {
            foreach (var registro3A in Persistencia.Lista3A)
            {
                if (id == registro3A.Codigo)
                {
                    // Shows IdMarca of the last record whose Codigo equals id; nothing changes
                    // when no record matches.
                    lblEanId.Content = registro3A.IdMarca;
                }
            }

        }

        /// <summary>
        /// Metodo para seleccionar la información de los equipos y añadirlas a la lista de equipos
        /// </summary>
        public void SeleccionarEquipos()
        {
            _equipos.Clear();
            foreach (var registro4A in Persistencia.Lista4A)
            {
                _equipos.Add(registro4A.NEquipo);
            }
        }
        // fin del metodo

        /// <summary>
        /// Evento que carga todos los combobox
        /// </summary>
        private void CargarCombo(object sender, RoutedEventArgs e)
        {
            // The three lists are refilled before binding so the combo boxes show the current
            // persisted records each time this handler runs.
            SeleccionarEstructuras();
            SeleccionarAntenas();
            SeleccionarEquipos();
            txtEstrucAsociada.ItemsSource = _estructuras;
            txtAntenaAsociada.ItemsSource = _antenas;
            txtEquipoUtilizado.ItemsSource = _equipos;

            // The id labels are hidden but still receive content from ActualizarEstructuras and
            // ActualizarAntenas.
            lblAdAdIdSi.Visibility = Visibility.Hidden;
            lblSidSidId.Visibility = Visibility.Hidden;
            lblTcsId.Visibility = Visibility.Hidden;
            lblEanId.Visibility = Visibility.Hidden;
            lblLeqNum.Visibility = Visibility.Hidden;
            lblEqpId.Visibility = Visibility.Hidden;
        }
        // fin del evento

        /// <summary>
        /// Evento para actualizar las Estructura Asociadas
        /// </summary>
        private void TxtEstrucAsociadaSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Any change of structure invalidates a previously shown distance.
            txtDistCentralFija.Text = "";
            try
            {
                // With no selection SelectedItem is null, ToString throws, and the catch asks for
                // the structure again.
                ActualizarEstructuras(txtEstrucAsociada.SelectedItem.ToString());

                // Each added item is compared with the combo's Text, which can still hold the
                // previous value during the selection change.
                foreach (string item in e.AddedItems)
                {
                    if (item != txtEstrucAsociada.Text)
                    {
                        txtDistCentralFija.Text = "";
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Ingrese nuevamente la estructura asociada");
            }
        }

        /// <summary>
        /// Evento para actualizar las antenas
        /// </summary>
        private void TxtAntenaAsociadaSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The power limit depends on the antenna, so the entered power is discarded when the
            // antenna changes.
            txtPmax.Text = "";
            try
            {
                ActualizarAntenas(txtAntenaAsociada.SelectedItem.ToString());
                foreach (string item in e.AddedItems)
                {
                    // ValidarPolarizacion returns true when the polarizations differ, so this
                    // warns when the new antenna's polarization does not match the central antenna
                    // AFC.
                    if (ValidarPolarizacion(AFC, item))
                    {
                        MessageBox.Show("Asegúrese de ingresar la misma polarización en las Antenas");
                        txtAntenaAsociada.Text = "";
                    }
                    // Choosing the same code as the central antenna is rejected as well; both
                    // checks can fire for one item.
                    if (AFC == item)
                    {
                        MessageBox.Show("Asegúrese de ingresar antenas diferentes");
                        txtAntenaAsociada.Text = "";
                    }

                }

            }
            catch (Exception)
            {
                MessageBox.Show("Ingrese la antena en la estación fija-central");
            }
        }

        public bool ValidarPolarizacion(string antena1, string antena2)
        {
            // An antenna code missing from Lista3A keeps the empty string, so two unknown codes
            // count as the same polarization and return false.
            string polarizacion1 = "";
            string polarizacion2 = "";
            bool distintas = false;
            foreach (var registro3A in Persistencia.Lista3A)
            {
                if (antena1 == registro3A.Codigo)
                {
                    polarizacion1 = registro3A.Polarizacion;
                }
                if (antena2==registro3A.Codigo)
                {
                    polarizacion2 = registro3A.Polarizacion;
                }
            }

            // Returns true for mismatch; e.g. one antenna with "V" and the other with "H" gives
            // true, while "V" and "V" gives false.
            if (polarizacion1 != polarizacion2)
            {
                distintas= true;
            }

            return distintas;
        }

        /// <summary>
        /// Metodo para calcular la distancia, azimut y elevacion de ambas estaciones del sistema
        /// </summary>
        private void Calcular()
        {
            try
            {

                foreach (var clase2A in Persistencia.Lista2A)
                {
                    // The outer loop finds the central structure named by EFC; the inner loop
                    // finds the structure typed in txtEstrucAsociada, so nothing is computed
                    // unless both exist in Lista2A.
                    if (_esFC == clase2A.RegistroEstructura)
                    {
                        foreach (var clase2A1 in Persistencia.Lista2A)
                        {
                            if (clase2A1.RegistroEstructura == txtEstrucAsociada.Text)
                            {
                                _resuldis = ayuda.CalcularDistancias(clase2A, clase2A1);

                                _azimuth = ayuda.Azimut(clase2A, clase2A1);

                                // Elevation uses the distance just computed plus both antenna
                                // codes, so the distance must be calculated first.
                                _elevacion = ayuda.Elevacion(_resuldis, clase2A,clase2A1, _antFC, txtAntenaAsociada.Text);

                                // Distance above 100 only triggers a warning; the values are still
                                // stored and shown.
                                if (_resuldis > 100)
                                {
                                    MessageBox.Show("La distancia entre las estaciones es superior a 100KM.  Verifique", "ADVERTENCIA: DISTANCIA SUPERIOR A 100KM");
                                }

                                // Formatting with the invariant culture makes a NaN result read
                                // exactly "NaN", which the check below relies on.
                                txtDistCentralFija.Text = _resuldis.ToString(CultureInfo.InvariantCulture);

                                if (txtDistCentralFija.Text !=string.Empty)
                                {
                                    txtDistCentralFija.IsEnabled = false;
                                }

                                // A NaN distance clears the text and zeroes azimuth and elevation,
                                // so the zeroes are what gets written into Lista3A below.
                                if (txtDistCentralFija.Text == "NaN")
                                {
                                    MessageBox.Show("No se ha calculado la distancia, el azimut y el ángulo de elevación, verifique que no está usando las mismas antenas o estructuras.", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                                    txtDistCentralFija.Text = "";
                                    _azimuth = 0;
                                    _elevacion = 0;
                                }

                                if (txtDistCentralFija.Text != string.Empty)
                                {
                                    MessageBox.Show("Se ha calculado la distancia, el azimut y el ángulo de elevación");
                                }

                            }
                        }

                        // The associated antenna's record receives the forward azimuth and
                        // elevation as text in the current culture.
                        for (int i = 0; i < Persistencia.Lista3A.Count; i++)
                        {
                            if (txtAntenaAsociada.Text == Persistencia.Lista3A[i].Codigo)
                            {
                                Persistencia.Lista3A[i].Azimut = _azimuth.ToString();
                                Persistencia.Lista3A[i].Angulo = _elevacion.ToString();
                            }
                        }

                        // For the F1 indicative, the central antenna gets the reverse direction:
                        // azimuth 30 becomes 210, 200 becomes 20, and elevation 2.5 becomes -2.5.
                        if (txtIndicativo.Text == "F1")
                        {
                            for (int j = 0; j < Persistencia.Lista3A.Count; j++)
                            {
                                if (_antFC == Persistencia.Lista3A[j].Codigo)
                                {


                                    // This changes the _azimuth and _elevacion fields themselves,
                                    // so they hold the reverse values after this block.
                                    if (_azimuth > 180)
                                    {
                                        _azimuth = _azimuth - 180;
                                    }
                                    else
                                        _azimuth = _azimuth + 180;

                                    _elevacion = _elevacion * -1;

                                    Persistencia.Lista3A[j].Azimut = _azimuth.ToString();
                                    Persistencia.Lista3A[j].Angulo = _elevacion.ToString();

                                }
                            }

                        }

                    }
                }


            }
            catch (Exception)
            {
                // Any exception during lookup or calculation lands here and clears the associated
                // structure, forcing a new selection.
                MessageBox.Show("Asegúrese de seleccionar las estructuras para este enlace y de completar correctamente los datos de las estructuras y de las antenas, con el fin de realizar los calculos de distancia, azimut y ángulo de elevación", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                txtEstrucAsociada.Text = "";
            }
        }

        /// <summary>
        /// Metodo para extraer la ganancia expresada en dBi
        /// </summary>
        /// <param name="ganancia"></param>
        /// <returns></returns>
        private double GananciaDBI(string ganancia)
        {
            double expresadaDbi = 0;

            try
            {
                // Gain text is read as a number and a unit separated by a space; e.g. "15 dbd"
                // becomes 15 + 2.15 = 17.15 dBi, while "15 dbi" stays 15.
                string[] palabras = ganancia.Split(' ');
                // An empty gain returns 0 with no message; a gain with no unit makes palabras[1]
                // throw, shows the message and also returns 0.
                if (ganancia != "")
                {
                    if (palabras[1] == "dbd")
                    {
                        expresadaDbi = Convert.ToDouble(palabras[0].Replace(".", ",")) + 2.15;
                    }
                    else
                    {
                        expresadaDbi = Convert.ToDouble(palabras[0].Replace(".", ","));
                    }

                }
            }
            catch (Exception)
            {
                MessageBox.Show("Asegúrese de que la antena tenga ganancia.");
            }
            return expresadaDbi;
        }

        /// <summary>
        /// Metodo para validar si el valor replicado es num o no
        /// </summary>
        /// <param name="texto"></param>
        /// <returns></returns>
        private bool ValidarSiesNum(string texto)
        {
            bool estatus = false;
            // True means invalid: the pattern matches when any character other than a digit,
            // period or comma is present, e.g. "12a" returns true and shows a warning.
            if (Regex.IsMatch(texto, @"[^0-9.,]+"))
            {
                MessageBox.Show("Ingrese un número válido", "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                estatus = true;

            }

            return estatus;
        }

        /// <summary>
        /// Metodo para analizar si la potencia es acorde con lo estipulado en la resolucion
        /// </summary>
        private void AnalizarPotencia(object sender, RoutedEventArgs e)
        {
            // Stays 0 if the text is empty or fails to parse, and that 0 is what is compared with
            // the equipment maximum.
            double entrada = 0;

            try
            {

                if (txtPmax.Text != string.Empty)
                {
                    // Normalizes the entry by parsing it, with period replaced by comma, and
                    // writing it back in the current culture's format.
                    entrada = double.Parse(txtPmax.Text.Replace(".", ","));

                    txtPmax.Text = entrada.ToString();
                }

            }
            catch (Exception)
            {
                MessageBox.Show("Ingrese una potencia válida", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);

            }

            // The checks below run in sequence and each failure clears txtPmax, but later checks
            // still run in the same call.
            try
            {
                if (txtPmax.Text != string.Empty)
                {

                    if (ValidarSiesNum(txtPmax.Text))
                    {

                        MessageBox.Show("Ingrese un número válido de Potencia", "Error Potencia", MessageBoxButton.OK, MessageBoxImage.Warning);
                        txtPmax.Text = "";
                    }

                    if (txtAntenaAsociada.Text == string.Empty)
                    {
                        MessageBox.Show("Ingrese la antena asociada");
                        txtPmax.Text = "";
                    }

                    if (txtEquipoUtilizado.Text == string.Empty)
                    {
                        MessageBox.Show("Ingrese el equipo asociado ");
                        txtPmax.Text = "";
                    }

                    if (txtAntenaAsociada.Text != string.Empty && txtEquipoUtilizado.Text != string.Empty)
                    {
                        foreach (var registro4A in Persistencia.Lista4A)
                        {
                            if (txtEquipoUtilizado.Text == registro4A.NEquipo)
                            {
                                // The equipment's Potencia string is parsed the same way as the
                                // entry and acts as an upper bound on entrada.
                                double maxPotenciaEq = double.Parse(registro4A.Potencia.Replace(".", ","));
                                if (entrada > maxPotenciaEq)
                                {
                                    MessageBox.Show("Ingrese una potencia inferior a la Máxima Potencia del Equipo");
                                    txtPmax.Text = "";
                                }
                                else
                                {
                                    foreach (var registro3A in Persistencia.Lista3A)
                                    {
                                        // Antennas with an empty Ganancia are skipped, so no
                                        // regulatory limit is applied to them.
                                        if (txtAntenaAsociada.Text == registro3A.Codigo && registro3A.Ganancia != string.Empty)
                                        {
                                            var expresadaDbi = GananciaDBI(registro3A.Ganancia);
                                            var validarPotencia = new ValidarPotencia();
                                            // The limit from ValidarPotencia.Calcular for the
                                            // antenna's frequency range and dBi gain is divided by
                                            // 1000 and then compared and shown in W.
                                            double potenciaMaxima = validarPotencia.Calcular(registro3A.RangoFrecuencias, (decimal)expresadaDbi) / 1000;
                                            if (float.Parse(txtPmax.Text.Replace(".", ",")) > potenciaMaxima)
                                            {
                                                // The "#.#####" format rounds to at most five
                                                // decimals and omits a leading zero, e.g. 0.123456
                                                // shows as .12346.
                                                MessageBox.Show("Por favor ingrese una potencia inferior a " + potenciaMaxima.ToString("#.#####") + " W");
                                                txtPmax.Text = "";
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
                txtPmax.Text = "";
            }
        }

        /// <summary>
        /// Evento para evaluar las letras ingresadas
        /// </summary>
        private void EvaluarAMIE(object sender, TextCompositionEventArgs e)
        {
            // The character code is matched against char constants, which convert implicitly to
            // int in the case labels.
            var valor = Convert.ToInt32(Convert.ToChar(e.Text));    // se transforma el valor a numero ASCII

            switch (valor)
            {
                case 'A':
                    e.Handled = false;
                    break;
                case 'E':
                    e.Handled = false;
                    break;
                case 'I':
                    e.Handled = false;
                    break;
                case 'M':
                    e.Handled = false;
                    break;
                default:
                    e.Handled = true;
                    break;
            }

            // Limits the field to a single letter.
            txtAC.MaxLength = 1;
        }
        // fin del evento

        /// <summary>
        /// Evento que calcula la distancia, el angulo de elevacion y el azimuth
        /// </summary>
        private void BtnCalcularClick(object sender, RoutedEventArgs e)
        {
            // All work and error reporting happens in Calcular.
            Calcular();
        }
        // fin del evento

        private void EvaluarDistancia(object sender, TextCompositionEventArgs e)
        {
            // Marks every typed character as handled, so the attached control accepts no keyboard
            // text; its content comes only from code.
            e.Handled = true;
        }

        /// <summary>
        /// Evento para borrar la potencia existente en la ventana de potencia
        /// </summary>
        private void BlanquearPotencia(object sender, SelectionChangedEventArgs e)
        {
            // Clears any entered power when the selection changes, so it has to be entered and
            // checked again against the new selection.
            txtPmax.Text = "";
        }
    }
}
